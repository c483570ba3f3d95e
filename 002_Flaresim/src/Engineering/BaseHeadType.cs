/*
 * Abstract base for vessel head shapes; it stores a vessel diameter and liquid height (both start
 * as UNKNOWN) and leaves the liquid volume in the heads to subclasses, with a shared
 * height-fraction polynomial in HeadCoefficient.
 */
using System;

namespace Flaresim.Engineering
{
    public abstract class BaseHeadType : IBaseHeadType
    {
        public abstract double CalculateHeadsLiquidVolume(double LiquidHeight, double VesselDiameter);

        private double mVesselDiameter = Constants.Defines.UNKNOWN;
        private double mLiquidHeight = Constants.Defines.UNKNOWN;

        public BaseHeadType()
        {
        }

        public double VesselDiameter
        {
            get
            {
                return mVesselDiameter;
            }
            set
            {
                mVesselDiameter = value;
            }
        }

        public double LiquidHeight
        {
            get
            {
                return mLiquidHeight;
            }
            set
            {
                mLiquidHeight = value;
            }
        }

        /// <summary>
        /// Uses its arguments, not the stored properties of the same names.
        /// </summary>
        public virtual double HeadCoefficient(double LiquidHeight, double VesselDiameter)
        {
            try
            {
                // With x = LiquidHeight / VesselDiameter this is x^2 * (3 - 2x): 0 at x = 0, 0.5
                // at x = 0.5, 1 at x = 1. Double division does not throw, so a zero diameter
                // yields a non-finite result rather than reaching the catch.
                return -System.Math.Pow((LiquidHeight / VesselDiameter),2) * (-3 + 2 * (LiquidHeight / VesselDiameter));
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("KOD head coefficient calculation failed", ex);
            }
        }
    }
}
