using System;

namespace Flaresim.Math
{
    /// <summary>
    /// Downhill simplex minimisation of a function of N variables (Nelder and Mead, Computer
    /// Journal 7 (1965) 308; the form of Numerical Recipes' amoeba).
    /// </summary>
    public class Minimization
    {
        private const double TINY = 1.0e-10;
        private MultiVariableFunction mFunction;
        private int mN;
        private double mTolerance;
        private int mMaxIterations;

        public Minimization(MultiVariableFunction F, int N, double Tolerance, int MaxIterations)
        {
            mFunction = F;
            mN = N;
            mTolerance = Tolerance;
            mMaxIterations = MaxIterations;
        }

        /// <summary>
        /// Starts from a simplex made of Start and Start moved by Step[i] along each axis i.
        /// Result receives the best point found. Returns true when the spread of function values
        /// over the simplex falls within the fractional tolerance before the iteration limit.
        /// </summary>
        public bool Solve(double[] Start, double[] Step, ref double[] Result)
        {
            int n = mN;
            // The simplex has n+1 vertices of n coordinates; y[i] caches the function value at
            // p[i], so each vertex is evaluated only when it moves.
            double[][] p = new double[n + 1][];
            double[] y = new double[n + 1];
            for (int i = 0; i <= n; i++)
            {
                p[i] = new double[n];
                // Start and Step need at least n entries and Start is copied, not changed; e.g.
                // n=2, Start (0,0), Step (1,2) gives vertices (0,0), (1,0) and (0,2).
                Array.Copy(Start, p[i], n);
                if (i > 0)
                    p[i][i - 1] += Step[i - 1];
                y[i] = mFunction(p[i], n);
            }

            bool converged = false;
            int ilo = 0;
            for (int iter = 0; iter < mMaxIterations; iter++)
            {
                int ihi, inhi;
                ilo = 0;
                // N must be at least 1, since y[1] is read to seed the worst and second-worst
                // indices.
                if (y[0] > y[1]) { ihi = 0; inhi = 1; } else { ihi = 1; inhi = 0; }
                for (int i = 0; i <= n; i++)
                {
                    if (y[i] <= y[ilo]) ilo = i;
                    if (y[i] > y[ihi]) { inhi = ihi; ihi = i; }
                    else if (y[i] > y[inhi] && i != ihi) inhi = i;
                }
                // Relative spread between best and worst; TINY keeps the division finite when both
                // values are zero, e.g. values 1.0 and 1.001 give about 0.001.
                double rtol = 2.0 * System.Math.Abs(y[ihi] - y[ilo]) / (System.Math.Abs(y[ihi]) + System.Math.Abs(y[ilo]) + TINY);
                if (rtol < mTolerance)
                {
                    converged = true;
                    break;
                }

                // Reflect the worst point through the centroid of the others, then expand or
                // contract depending on how the reflected point compares.
                double ytry = Amotry(p, y, n, ihi, -1.0);
                // The reflected point beat the best vertex, so the next call moves it on as far
                // again in the same direction.
                if (ytry <= y[ilo])
                {
                    Amotry(p, y, n, ihi, 2.0);
                }
                else if (ytry >= y[inhi])
                {
                    double ysave = y[ihi];
                    // The reflection is still worse than the second-worst, so try a point halfway
                    // between the worst vertex and the centroid of the others.
                    ytry = Amotry(p, y, n, ihi, 0.5);
                    if (ytry >= ysave)
                    {
                        // Shrink the whole simplex towards the best point.
                        for (int i = 0; i <= n; i++)
                        {
                            if (i == ilo) continue;
                            for (int j = 0; j < n; j++)
                                p[i][j] = 0.5 * (p[i][j] + p[ilo][j]);
                            y[i] = mFunction(p[i], n);
                        }
                    }
                }
            }

            // The loop can end on the iteration limit just after a vertex moved, so the best
            // vertex is found again instead of reusing ilo.
            ilo = 0;
            for (int i = 1; i <= n; i++)
                if (y[i] < y[ilo]) ilo = i;
            // A null or too short Result is replaced with a new array, which is why it is passed
            // by ref.
            if (Result == null || Result.Length < n)
                Result = new double[n];
            Array.Copy(p[ilo], Result, n);
            return converged;
        }

        /// <summary>
        /// Moves the worst point through the face of the simplex by the factor Fac and keeps it
        /// when it is better.
        /// </summary>
        private double Amotry(double[][] p, double[] y, int n, int ihi, double Fac)
        {
            double[] ptry = new double[n];
            // This gives ptry = centroid*(1-Fac) + worst*Fac, where the centroid excludes the
            // worst point: Fac -1 reflects, 2 extends the reflected point, 0.5 moves halfway in.
            double fac1 = (1.0 - Fac) / n;
            double fac2 = fac1 - Fac;
            for (int j = 0; j < n; j++)
            {
                double sum = 0.0;
                for (int i = 0; i <= n; i++)
                    sum += p[i][j];
                ptry[j] = sum * fac1 - p[ihi][j] * fac2;
            }
            double ytry = mFunction(ptry, n);
            // Only an improvement replaces the vertex, so y[ihi] never rises here; the trial value
            // is returned either way for the caller's comparison.
            if (ytry < y[ihi])
            {
                y[ihi] = ytry;
                Array.Copy(ptry, p[ihi], n);
            }
            return ytry;
        }
    }
}
