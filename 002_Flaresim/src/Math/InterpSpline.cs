/*
 * Cubic spline interpolation: the constructors compute second derivatives y2 at every point once,
 * and rawinterp evaluates the cubic on the two-point bracket using them. An end slope above .99e99
 * gives a zero second derivative at that end; any other value fixes the first derivative there. y2
 * is not recomputed if the caller later changes XV or YV.
 */
using System.Linq;

namespace Flaresim.Math
{
    public class InterpSpline : InterpBase
    {
        protected double[] y2;

        public InterpSpline(double[] XV, double[] YV, double YP1, double YPN)
            : base(XV, YV, 2)
        {
            y2 = new double[XV.Count()];
            sety2(XV, YV, YP1, YPN);
        }

        public InterpSpline(double[] XV, double[] YV)
            : base(XV, YV, 2)
        {
            y2 = new double[XV.Count()];
            sety2(XV, YV, 1e99, 1e99);
        }

        private void sety2(double[] XV, double[] YV, double YP1, double YPN)
        {
            int i, k;
            double p, qn, sig, un;
            // Forward sweep of a tridiagonal solve, keeping its factors in y2 and u, followed by
            // back-substitution from the last point.
            double[] u = new double[n - 1];

            if (YP1 > .99e99)
                y2[0] = u[0] = 0.0;
            else
            {
                y2[0] = -0.5;
                u[0] = (3.0 / (XV[1] - XV[0])) * ((YV[1] - YV[0]) / (XV[1] - XV[0]) - YP1);
            }
            for (i = 1; i < n - 1; ++i)
            {
                // Share of the left interval within [i-1, i+1]; even spacing gives 0.5.
                sig = (XV[i] - XV[i - 1]) / (XV[i + 1] - XV[i - 1]);
                p = sig * y2[i - 1] + 2.0;
                y2[i] = (sig - 1.0) / p;
                u[i] = (YV[i + 1] - YV[i]) / (XV[i + 1] - XV[i]) -
                    (YV[i] - YV[i - 1]) / (XV[i] - XV[i - 1]);
                u[i] = (6.0 * u[i] / (XV[i + 1] - XV[i - 1]) - sig * u[i - 1]) / p;
            }
            if (YPN > .99e99)
                qn = un = 0.0;
            else
            {
                qn = 0.5;
                un = (3.0 / (XV[n - 1] - XV[n - 2])) * (YPN - (YV[n - 1] - YV[n - 2]) /
                        (XV[n - 1] - XV[n - 2]));
            }
            y2[n - 1] = (un - qn * u[n - 2]) / (qn * y2[n - 2] + 1.0);
            for (k = n - 2; k >= 0; k--)
                y2[k] = y2[k] * y2[k + 1] + u[k];
        }

        public override double rawinterp(int JL, double X)
        {
            double b, a, h;

            int klo = JL;
            int khi = JL + 1;
            h = xx[khi] - xx[klo];
            if (h == 0.0)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("Bad input to routine spline");
            }
            // a and b weight the two ends, 1 and 0 at xx[klo], and the y2 terms vanish at both
            // ends so the curve meets the data points.
            a = (xx[khi] - X) / h;
            b = (X - xx[klo]) / h;
            double y = a * yy[klo] + b * yy[khi] + ((a * a * a - a) * y2[klo] + (b * b * b - b) * y2[khi]) * (h * h) / 6.0;
            return y;
        }
    }
}
