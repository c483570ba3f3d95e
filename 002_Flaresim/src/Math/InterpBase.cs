/*
 * Finds, for a query X, the start index of a window of mm consecutive points around it and passes
 * it to rawinterp, which subclasses override to compute the value. Hunt walks outward from the
 * previous bracket jsav in doubling steps, then bisects; Locate bisects the whole table. Both
 * store the new bracket in jsav and set cor, which picks the search used on the next call. xx may
 * be ascending or descending.
 */
using System;
using System.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim.Math
{
    public class InterpBase
    {
        /// <summary>
        /// Point count taken from X; yy is read at the same indices, so Y needs at least n entries.
        /// </summary>
        protected int n;
        protected int mm;
        /// <summary>
        /// jsav is the last lower bracket and Hunt's starting point; cor becomes 1 when a new
        /// bracket lies within dj of the previous one.
        /// </summary>
        protected int jsav;
        protected int cor;
        protected int dj;
        protected double[] xx;
        protected double[] yy;

        public InterpBase(double[] X, double[] Y, int M)
        {
            n = X.Count();
            mm = M;
            jsav = 0;
            cor = 0;
            xx = X;
            yy = Y;
            // Integer part of n^0.25, at least 1: n = 100 gives 100^0.25 ≈ 3.16, so 3.
            dj = Equality.MAX(1, (int)System.Math.Pow(n, 0.25));
        }

        public double interp(double X)
        {
            int JLO;
            if (cor == 0)
                JLO = Hunt(X);
            else
                JLO = Locate(X);

            return rawinterp(JLO, X);
        }

        public virtual double rawinterp(int JLO, double X)
        {
            return Constants.Defines.UNKNOWN;
        }

        private int Locate(double X)
        {
            if (n < 2 || mm < 2 || mm > n)
            {
                throw new fsexFlaresimException("Locate size error");
            }
            int ju, jm, jl;
            bool ascnd;

            ascnd = (xx[n - 1] >= xx[0]);

            jl = 0;
            ju = n - 1;

            while (ju - jl > 1)
            {
                jm = (ju + jl) >> 1;
                // Testing against ascnd lets one comparison serve both orders; X outside the table
                // ends with jl = 0 or n - 2.
                if ((X >= xx[jm]) == ascnd)
                {
                    jl = jm;
                }
                else
                {
                    ju = jm;
                }
            }

            cor = (System.Math.Abs(jl - jsav) <= dj) ? 1 : 0;
            jsav = jl;

            // Moves the bracket back by (mm - 2) >> 1 to centre X in the window (1 for mm = 4, 0
            // for mm = 2), then passes the result through Equality.MIN against n - mm and
            // Equality.MAX against 0.
            return Equality.MAX(0, Equality.MIN(n - mm, jl - ((mm - 2) >> 1)));
        }

        private int Hunt(double X)
        {
            int ju, jm, jl;
            int inc = 1;
            int jlo = jsav;

            if (n < 2 || mm < 2 || mm > n)
            {
                throw new fsexFlaresimException("hunt size error");
            }

            bool ascnd = (xx[n - 1] >= xx[0]);

            if (jlo < 0 || jlo > n - 1)
            {
                jlo = 0;
                ju = n - 1;
            }
            else
            {
                // X lies ahead of xx[jlo], so probes double: from jsav = 10, ju tries 11, 13, 17
                // until one passes X or n - 1 is reached.
                if ((X >= xx[jlo]) == ascnd)
                {
                    while (true)
                    {
                        ju = jlo + inc;
                        if (ju >= n - 1)
                        {
                            ju = n - 1;
                            break;
                        }
                        else if ((X < xx[ju]) == ascnd)
                        {
                            break;
                        }
                        else
                        {
                            jlo = ju;
                            inc += inc;
                        }
                    }
                }
                else
                {
                    // X lies behind xx[jlo], so the same doubling runs downward, stopping at 0.
                    ju = jlo;
                    while (true)
                    {
                        jlo = jlo - inc;
                        if (jlo <= 0)
                        {
                            jlo = 0;
                            break;
                        }
                        else if ((X >= xx[jlo]) == ascnd)
                        {
                            break;
                        }
                        else
                        {
                            ju = jlo;
                            inc += inc;
                        }
                    }
                }
            }

            while ((ju - jlo) > 1)
            {
                jm = (ju + jlo) >> 1;
                if ((X >= xx[jm]) == ascnd)
                {
                    jlo = jm;
                }
                else
                {
                    ju = jm;
                }
            }

            cor = (System.Math.Abs(jlo - jsav) <= dj) ? 1 : 0;

            jsav = jlo;

            return Equality.MAX(0, Equality.MIN(n - mm, jlo - ((mm - 2) >> 1)));
        }
        
    }
}
