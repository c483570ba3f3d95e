/*
 * Evaluates the polynomial through the mm points starting at the given index by Neville's scheme,
 * with correction arrays c and d; dy keeps the last correction added.
 */
using System;
using Flaresim.ErrorHandling;

namespace Flaresim.Math
{
    public class InterpPoly : InterpBase
    {
        private double dy;

        public InterpPoly(double[] XV, double[] YV, int M)
            : base(XV, YV, M)
        {
            dy = 0;
        }

        public override double rawinterp(int JL, double X)
        {
            int i, m, ns = 0;
            double y, den, dif, dift, ho, hp, w;

            double[] c = new double[mm];
            double[] d = new double[mm];
            dif = System.Math.Abs(X - xx[JL]);

            for (i = 0; i < mm; ++i)
            {
                if ((dift = System.Math.Abs(X - xx[JL + i])) < dif)
                {
                    ns = i;
                    dif = dift;
                }
                c[i] = yy[JL + i];
                d[i] = yy[JL + i];
            }
            // The y of the tabulated point nearest X is the first estimate.
            y = yy[JL + ns];
            ns = ns - 1;
            for (m = 1; m < mm; m++)
            {
                for (i = 0; i < mm - m; i++)
                {
                    ho = xx[JL + i] - X;
                    hp = xx[JL + i + m] - X;
                    w = c[i + 1] - d[i];
                    // Equal x values in the window make this divisor zero, so the routine throws.
                    if ((den = ho - hp) == 0)
                    {
                        throw new fsexFlaresimException("Poly_interp error");
                    }
                    den = w / den;
                    d[i] = hp * den;
                    c[i] = ho * den;
                }
                double previousY = y;
                // Adds c[ns + 1], or d[ns] and then lowers ns, depending on 2(ns + 1) against the
                // mm - m entries left.
                dy = ((2 * (ns + 1) < (mm - m)) ? c[ns + 1] : d[ns--]);
               y = previousY + dy;

            }
            return y;
        }
    }
}
