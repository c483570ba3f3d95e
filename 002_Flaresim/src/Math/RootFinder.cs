using System;

namespace Flaresim.Math
{
    /// <summary>
    /// Raised when a root finder has no bracket or does not converge. It is a plain exception, not
    /// an fsexFlaresimException, so a search that expects it (for example the sterile area limits)
    /// shows no dialog.
    /// </summary>
    public class RootFinderException : ApplicationException
    {
        public RootFinderException(string Message) : base(Message)
        {
        }
    }

    /// <summary>
    /// Base of the one-variable root finders: the function, the iteration limit and the absolute
    /// tolerance on x.
    /// </summary>
    public abstract class RootFinder
    {
        protected UnaryFunction mFunction;
        protected int mMaxIterations;
        protected double mTolerance;

        protected RootFinder(UnaryFunction F, int MaxIterations, double Tolerance)
        {
            mFunction = F;
            mMaxIterations = MaxIterations;
            mTolerance = Tolerance;
        }

        public double Solve(double X1, double X2)
        {
            return Solve(X1, X2, false);
        }

        /// <summary>
        /// Finds a root between X1 and X2 (either order). With ExpandBracket the interval is
        /// widened outwards until the function changes sign; otherwise an interval without a sign
        /// change throws RootFinderException.
        /// </summary>
        public abstract double Solve(double X1, double X2, bool ExpandBracket);

        /// <summary>
        /// Widens [x1, x2] by 1.6 times its width on the side of the smaller |f| until f changes
        /// sign, for at most the iteration limit.
        /// </summary>
        protected bool Bracket(ref double X1, ref double X2, ref double F1, ref double F2)
        {
            const double Factor = 1.6;
            // A zero-width interval cannot be widened, because every step is a multiple of the
            // distance between the ends.
            if (X1 == X2)
                return false;
            for (int i = 0; i < mMaxIterations; i++)
            {
                // A product of zero counts as bracketed, so an end that is already a root stops
                // the search.
                if (F1 * F2 <= 0.0)
                    return true;
                // Each step makes the interval 2.6 times wider, e.g. [0, 1] moved at X1 becomes
                // [-1.6, 1].
                if (System.Math.Abs(F1) < System.Math.Abs(F2))
                {
                    X1 += Factor * (X1 - X2);
                    F1 = mFunction(X1);
                }
                else
                {
                    X2 += Factor * (X2 - X1);
                    F2 = mFunction(X2);
                }
            }
            // The last widening is still tested, so a sign change found on the final iteration is
            // not lost.
            return F1 * F2 <= 0.0;
        }
    }

    /// <summary>
    /// Brent's method (inverse quadratic interpolation with bisection fallback), as in Brent,
    /// "Algorithms for Minimization without Derivatives" (1973), ch. 4.
    /// </summary>
    public class BrentRootFinder : RootFinder
    {
        public BrentRootFinder(UnaryFunction F, int MaxIterations, double Tolerance)
            : base(F, MaxIterations, Tolerance)
        {
        }

        public override double Solve(double X1, double X2, bool ExpandBracket)
        {
            double a = X1, b = X2, c, d, e, min1, min2;
            double fa = mFunction(a), fb = mFunction(b), fc, p, q, r, s, tol1, xm;

            // Without ExpandBracket, or when widening fails, this throws; the message shows the
            // original X1 and X2, not the widened ends.
            if (fa * fb > 0.0)
            {
                if (!ExpandBracket || !Bracket(ref a, ref b, ref fa, ref fb))
                    throw new RootFinderException(string.Format("Root must be bracketed between {0} and {1}", X1, X2));
            }
            if (fa == 0.0)
                return a;
            if (fb == 0.0)
                return b;

            // With c equal to b the first pass resets c to a, so b and c bracket the root from the
            // start; d and e hold the last and the previous step.
            c = b;
            fc = fb;
            d = e = b - a;
            for (int iter = 0; iter < mMaxIterations; iter++)
            {
                if ((fb > 0.0 && fc > 0.0) || (fb < 0.0 && fc < 0.0))
                {
                    // Rename a, b, c so that b and c bracket the root again.
                    c = a;
                    fc = fa;
                    e = d = b - a;
                }
                // b is kept as the end with the smaller |f|, c as the other end of the bracket and
                // a as the previous b.
                if (System.Math.Abs(fc) < System.Math.Abs(fb))
                {
                    a = b;
                    b = c;
                    c = a;
                    fa = fb;
                    fb = fc;
                    fc = fa;
                }
                // tol1 is never below half of mTolerance, e.g. b = 100 and mTolerance 1e-6 give
                // 6e-14 + 5e-7.
                tol1 = 2.0 * 3.0e-16 * System.Math.Abs(b) + 0.5 * mTolerance;
                xm = 0.5 * (c - b);
                if (System.Math.Abs(xm) <= tol1 || fb == 0.0)
                    return b;
                if (System.Math.Abs(e) >= tol1 && System.Math.Abs(fa) > System.Math.Abs(fb))
                {
                    s = fb / fa;
                    // With only two distinct points the step is a secant step; otherwise it uses
                    // inverse quadratic interpolation through a, b and c.
                    if (a == c)
                    {
                        p = 2.0 * xm * s;
                        q = 1.0 - s;
                    }
                    else
                    {
                        q = fa / fc;
                        r = fb / fc;
                        p = s * (2.0 * xm * q * (q - r) - (b - a) * (r - 1.0));
                        q = (q - 1.0) * (r - 1.0) * (s - 1.0);
                    }
                    if (p > 0.0)
                        q = -q;
                    p = System.Math.Abs(p);
                    min1 = 3.0 * xm * q - System.Math.Abs(tol1 * q);
                    min2 = System.Math.Abs(e * q);
                    // The interpolated step is kept only if it stays well inside the bracket and
                    // is under half the step before last; otherwise the method bisects.
                    if (2.0 * p < (min1 < min2 ? min1 : min2))
                    {
                        e = d;
                        d = p / q;
                    }
                    else
                    {
                        d = xm;
                        e = d;
                    }
                }
                else
                {
                    d = xm;
                    e = d;
                }
                a = b;
                fa = fb;
                // The step is never smaller than tol1, so b still moves when the interpolated step
                // shrinks to nothing.
                if (System.Math.Abs(d) > tol1)
                    b += d;
                else
                    b += (xm >= 0.0 ? System.Math.Abs(tol1) : -System.Math.Abs(tol1));
                fb = mFunction(b);
            }
            // Reached only when the iteration limit runs out before the bracket shrinks within
            // tol1.
            throw new RootFinderException(string.Format("No convergence in {0} iterations", mMaxIterations));
        }
    }
}
