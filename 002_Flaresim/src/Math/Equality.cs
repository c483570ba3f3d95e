namespace Flaresim.Math
{
    /// <summary>
    /// Small comparison helpers used by the interpolators and the angle checks.
    /// </summary>
    public static class Equality
    {
        /// <summary>
        /// On equal arguments either value is returned, so the choice of branch makes no difference
        /// for ints.
        /// </summary>
        public static int MAX(int A, int B)
        {
            return A > B ? A : B;
        }

        public static int MIN(int A, int B)
        {
            return A < B ? A : B;
        }

        /// <summary>
        /// True when A and B differ by no more than the absolute tolerance Tol.
        /// </summary>
        public static bool IsSame(double A, double B, double Tol)
        {
            // With Tol zero only exactly equal values match, and a NaN on either side never
            // matches because the comparison is false.
            return System.Math.Abs(A - B) <= Tol;
        }
    }
}
