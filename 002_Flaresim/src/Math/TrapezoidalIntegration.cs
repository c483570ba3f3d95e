using System;

namespace Flaresim.Math
{
    /// <summary>
    /// Integration by the extended trapezoidal rule, halving the step until the estimate changes
    /// by less than a relative tolerance (Numerical Recipes, qtrap/trapzd).
    /// </summary>
    public class TrapezoidalIntegration
    {
        private UnaryFunction mFunction;
        private double mLower;
        private double mUpper;
        private int mMaxSteps;
        private double mTolerance;
        private double mSum;

        public TrapezoidalIntegration(UnaryFunction F, double Lower, double Upper, int MaxSteps, double Tolerance)
        {
            mFunction = F;
            mLower = Lower;
            mUpper = Upper;
            mMaxSteps = MaxSteps;
            mTolerance = Tolerance;
        }

        /// <summary>
        /// Integral of F from A to B. Each of at most MaxSteps refinements doubles the number of
        /// intervals (2^(MaxSteps-1) at the last); the result is accepted when successive
        /// estimates agree to Tolerance relative, or both are zero. Throws ArithmeticException
        /// when the refinements run out first.
        /// </summary>
        public double qtrap(UnaryFunction F, double A, double B, int MaxSteps, double Tolerance)
        {
            double olds = 0.0;
            // Stage j evaluates F at 2^(j-2) new points, so MaxSteps 20 needs about half a million
            // calls in all.
            for (int j = 1; j <= MaxSteps; j++)
            {
                double s = trapzd(F, A, B, j);
                // Five refinements before the test guard against spurious early agreement.
                if (j > 5 && (System.Math.Abs(s - olds) < Tolerance * System.Math.Abs(olds) || (s == 0.0 && olds == 0.0)))
                    return s;
                olds = s;
            }
            throw new ArithmeticException(string.Format("Trapezoidal integration did not converge in {0} steps", MaxSteps));
        }

        public double qtrap()
        {
            return qtrap(mFunction, mLower, mUpper, mMaxSteps, mTolerance);
        }

        /// <summary>
        /// Stage N of the trapezoidal refinement: stage 1 is the two-point rule, each later stage
        /// adds the midpoints of the previous intervals to the running sum.
        /// </summary>
        private double trapzd(UnaryFunction F, double A, double B, int N)
        {
            // mSum carries the estimate between stages, so stages must run in order 1, 2, 3 on the
            // same limits, and one instance runs one integration at a time.
            if (N == 1)
            {
                mSum = 0.5 * (B - A) * (F(A) + F(B));
                return mSum;
            }
            // The number of midpoints added: 1 at stage 2, 2 at stage 3, 4 at stage 4.
            int it = 1 << (N - 2);
            double del = (B - A) / it;
            double x = A + 0.5 * del;
            double sum = 0.0;
            for (int j = 0; j < it; j++, x += del)
                sum += F(x);
            // Averaging with the midpoint sum halves the step: on [0, 1], stage 2 gives 0.25*f(0)
            // + 0.5*f(0.5) + 0.25*f(1), the three-point rule.
            mSum = 0.5 * (mSum + (B - A) * sum / it);
            return mSum;
        }
    }
}
