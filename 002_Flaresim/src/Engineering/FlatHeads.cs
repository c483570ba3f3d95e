/*
 * These heads add no liquid volume: any height and diameter return 0.
 */
namespace Flaresim.Engineering
{
    public class FlatHeads : BaseHeadType, IFlatHeads
    {
        public override double CalculateHeadsLiquidVolume(double LiquidHeight, double VesselDiameter)
        {
            return 0;
        }
    }
}
