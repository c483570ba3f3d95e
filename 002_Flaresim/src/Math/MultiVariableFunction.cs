/*
 * Delegate for a real-valued function that takes an array of doubles plus a separate int.
 */
using System;

namespace Flaresim.Math
{
    public delegate double MultiVariableFunction(double[] x, int n);
}
