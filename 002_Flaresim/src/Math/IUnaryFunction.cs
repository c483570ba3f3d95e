/*
 * Object counterpart of the UnaryFunction delegate: one Eval that maps a double to a double.
 */
using System;

namespace Flaresim.Math
{
    public interface IUnaryFunction
    {
        double Eval(double x);
    }
}
