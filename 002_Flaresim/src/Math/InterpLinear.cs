/*
 * Interpolates linearly across the two-point bracket from InterpBase, returning the left y when
 * both x values coincide.
 */
namespace Flaresim.Math
{
    public class InterpLinear : InterpBase
    {
        public InterpLinear(double[] XV, double[] YV)
            : base(XV, YV, 2)
        { }

        public override double rawinterp(int J, double X)
        {
            if (xx[J] == xx[J + 1])
                return yy[J];
            else
                return yy[J] + (X - xx[J]) / (xx[J + 1] - xx[J]) * (yy[J + 1] - yy[J]);
        }
    }
}
