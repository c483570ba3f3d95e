/*
 * Delegate that maps one double to a double, with the same signature as IUnaryFunction.Eval.
 */
using System;

namespace Flaresim.Math
{
    public delegate double UnaryFunction(double x);
}
