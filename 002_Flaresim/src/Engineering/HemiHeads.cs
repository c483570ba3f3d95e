/*
 * Gives the liquid volume held in hemispherical vessel heads at a given liquid height: the volume
 * of a sphere of the vessel diameter, π·D³/6, scaled by the factor HeadCoefficient returns for
 * that height.
 */
using System;
using Flaresim;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    public class HemiHeads : BaseHeadType, IHemiHeads
    {
        #region Constructors
        public HemiHeads()
        {
        }
        #endregion


        #region Calculation routines
        #region Public methods
        public override double CalculateHeadsLiquidVolume(double LiquidHeight, double VesselDiameter)
        {
            try
            {
                return System.Math.PI * System.Math.Pow(VesselDiameter, 3) * HeadCoefficient(LiquidHeight, VesselDiameter) / 6;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                // Failures other than fsexFlaresimException are wrapped with this message.
                throw new fsexFlaresimException("KOD heads liquid volume calculation failed", ex);
            }
        }

        #endregion
        #endregion


    }
}
