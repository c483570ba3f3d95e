/*
 * Gives the liquid volume in the heads as π·D³·HeadCoefficient(h, D)/12, with the coefficient from
 * BaseHeadType; D 2 and coefficient 0.5 give about 1.05.
 */
using System;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    public class EllipHeads : BaseHeadType, IEllipHeads
    {
        public override double CalculateHeadsLiquidVolume(double LiquidHeight, double VesselDiameter)
        {
            try { return System.Math.PI * System.Math.Pow(VesselDiameter, 3) * HeadCoefficient(LiquidHeight, VesselDiameter) / 12; }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception ex) { throw new fsexFlaresimException("KOD heads liquid volume calculation failed", ex); }
        }
    }
}
