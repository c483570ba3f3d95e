/*
 * Estimates how fast a liquid droplet falls through gas, and the reverse, with three regimes:
 * Stokes, intermediate and Newton. Each call first recomputes the three regime size limits from
 * the GasViscosity, GasDensity and LiquidDensity members and stores them in shared fields. It then
 * picks the regime whose range holds the size or the candidate size. Those three properties must
 * be set before either method runs; the seal class does this in InitSettlingVelocity. A size or
 * velocity that fits no range raises an fsexFlaresimException.
 */
using System;
using Flaresim;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    public class GPSASettlingVelocity : BaseSettlingVelocity, IGPSASettlingVelocity
    {
        #region Private Constants
        /// <summary>
        /// Smallest droplet size any regime accepts; a smaller size makes CalculateSettlingVelocity
        /// throw.
        /// </summary>
        private const double DROPLET_SIZE_LOWER_LIMIT = 5.0e-6;

        #endregion
        #region Private Variables
        /// <summary>
        /// Upper size limits of the three regimes. Both methods rewrite them at the start of each
        /// call and read them only within that call.
        /// </summary>
        private double MaxDropletSizeStokes = Constants.Defines.UNKNOWN;
        private double MaxDropletSizeIntermediate = Constants.Defines.UNKNOWN;
        private double MaxDropletSizeNewton = Constants.Defines.UNKNOWN;
        #endregion


        #region Constructors
        public GPSASettlingVelocity()
        {

        }

        #endregion


        #region Public Methods
        /// <summary>
        /// Returns the settling velocity for a droplet size, choosing the formula by comparing the
        /// size with the limits computed at the start of the call.
        /// </summary>
        public override double CalculateSettlingVelocity(double DropletSize)
        {
            double SettlingVelocity = Constants.Defines.UNKNOWN;

            //simple workaround to avoid being out of the range because of precision
            if (System.Math.Abs(DROPLET_SIZE_LOWER_LIMIT- DropletSize) < 1e-12)
                DropletSize = DROPLET_SIZE_LOWER_LIMIT;

            // All three limits are multiples of one factor K = (GasViscosity² /
            // (g·GasDensity·(LiquidDensity − GasDensity)))^0.33. So the intermediate limit is
            // about 13.2 times the Stokes limit (0.435 / 0.033), and the Newton limit is about
            // 54.3 times the intermediate one (23.64 / 0.435).
            try
            {
                //Calculate Droplet Limits
                MaxDropletSizeStokes = 0.033 * System.Math.Pow(((System.Math.Pow(GasViscosity, 2)) / (Constants.Defines.GRAVCONST * GasDensity * (LiquidDensity - GasDensity))), 0.33);
                MaxDropletSizeIntermediate = 0.435 * System.Math.Pow(((System.Math.Pow(GasViscosity, 2)) / (Constants.Defines.GRAVCONST * GasDensity * (LiquidDensity - GasDensity))), 0.33);
                // The range checks below do not overlap: each upper bound is inclusive and the
                // next lower bound exclusive. A size exactly equal to the Stokes limit therefore
                // uses the Stokes formula, and at most one branch assigns the velocity.
                MaxDropletSizeNewton = 23.64 * System.Math.Pow(((System.Math.Pow(GasViscosity, 2)) / (Constants.Defines.GRAVCONST * GasDensity * (LiquidDensity - GasDensity))), 0.33);

                //Calculate settling velocity
                //Stokes
                if (DROPLET_SIZE_LOWER_LIMIT <= DropletSize && DropletSize <= MaxDropletSizeStokes)
                    SettlingVelocity = 9810.0 * System.Math.Pow(DropletSize, 2.0) * (LiquidDensity - GasDensity) / (18.0 * GasViscosity);

                //Intermediate
                if (MaxDropletSizeStokes < DropletSize && DropletSize <= MaxDropletSizeIntermediate)
                    SettlingVelocity = 2.94 * System.Math.Pow(Constants.Defines.GRAVCONST, 0.71) * System.Math.Pow(DropletSize, 1.14) * System.Math.Pow(LiquidDensity - GasDensity, 0.71) / (System.Math.Pow(GasDensity, 0.29) * System.Math.Pow(GasViscosity, 0.43));

                //Newton
                if (MaxDropletSizeIntermediate < DropletSize && DropletSize <= MaxDropletSizeNewton)
                    SettlingVelocity = 1.74 * System.Math.Pow(Constants.Defines.GRAVCONST * DropletSize * (LiquidDensity - GasDensity) / GasDensity, 0.5);

                // The value stays Defines.UNKNOWN only when the size fits none of the three ranges,
                // below 5 microns or above the Newton limit; a NaN limit from rhoL <= rhoG also
                // ends here because every comparison with NaN is false.
                if (SettlingVelocity == Constants.Defines.UNKNOWN)
                    throw new fsexFlaresimException("Settling velocity calculation failed. \nInput droplet size is outside the range of the GPSA method applicability");

                return SettlingVelocity;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                // Failures other than fsexFlaresimException, such as arithmetic errors, are
                // wrapped with this message; the out-of-range exception above passes through as it
                // is.
                throw new fsexFlaresimException("Settling velocity calculation failed", ex);
            }
        }

        /// <summary>
        /// Inverts each regime's velocity formula for the given velocity, giving three candidate
        /// sizes, and keeps the candidate that falls inside its own regime's range.
        /// </summary>
        public override double CalculateDropletSize(double SettlingVelocity)
        {
            double DropletSizeStokes = Constants.Defines.UNKNOWN;
            double DropletSizeIntermediate = Constants.Defines.UNKNOWN;
            double DropletSizeNewton = Constants.Defines.UNKNOWN;
            double DropletSize = Constants.Defines.UNKNOWN;

            //simple workaround to avoid being out of the range because of precision
            if (System.Math.Abs(DROPLET_SIZE_LOWER_LIMIT - this.DropletSize) < 1e-12)
                this.DropletSize = DROPLET_SIZE_LOWER_LIMIT;

            try
            {

                //Calculate Droplet Limits
                MaxDropletSizeStokes = 0.033 * System.Math.Pow(((System.Math.Pow(GasViscosity, 2)) / (Constants.Defines.GRAVCONST * GasDensity * (LiquidDensity - GasDensity))), 0.33);
                MaxDropletSizeIntermediate = 0.435 * System.Math.Pow(((System.Math.Pow(GasViscosity, 2)) / (Constants.Defines.GRAVCONST * GasDensity * (LiquidDensity - GasDensity))), 0.33);
                // Same limits as in CalculateSettlingVelocity; each candidate below is tested only
                // against its own regime's bounds.
                MaxDropletSizeNewton = 23.64 * System.Math.Pow(((System.Math.Pow(GasViscosity, 2)) / (Constants.Defines.GRAVCONST * GasDensity * (LiquidDensity - GasDensity))), 0.33);

                //Calclate Droplet size
                //Stokes
                DropletSizeStokes = System.Math.Pow(18.0 * GasViscosity * SettlingVelocity / (9810.0 * (LiquidDensity - GasDensity)), 0.5);

                //Intermediate
                DropletSizeIntermediate = System.Math.Pow(System.Math.Pow(GasDensity, 0.29) * System.Math.Pow(GasViscosity, 0.43) * SettlingVelocity / (2.94 * System.Math.Pow(Constants.Defines.GRAVCONST, 0.71) * System.Math.Pow(LiquidDensity - GasDensity, 0.71)), 1 / 1.14);
                //Newton
                DropletSizeNewton = GasDensity * (System.Math.Pow(SettlingVelocity, 2)) / (1.74 * 1.74 * Constants.Defines.GRAVCONST * (LiquidDensity - GasDensity));

                //Check for answers within valid range
                if (DROPLET_SIZE_LOWER_LIMIT <= DropletSizeStokes && DropletSizeStokes <= MaxDropletSizeStokes)
                    DropletSize = DropletSizeStokes;

                // The checks run in Stokes, intermediate, Newton order, so if more than one
                // candidate lies in its own range, the last match wins.
                if (MaxDropletSizeStokes < DropletSizeIntermediate && DropletSizeIntermediate <= MaxDropletSizeIntermediate)
                    DropletSize = DropletSizeIntermediate;

                // The Newton candidate comes from squaring v = 1.74·sqrt(g·D·Δρ/ρG), which gives D
                // = ρG·v² / (1.74²·g·Δρ).
                if (MaxDropletSizeIntermediate < DropletSizeNewton && DropletSizeNewton <= MaxDropletSizeNewton)
                    DropletSize = DropletSizeNewton;

                // The value stays UNKNOWN only when none of the three candidates lands inside its
                // own regime's range.
                if (DropletSize == Constants.Defines.UNKNOWN)
                    throw new fsexFlaresimException("Droplet size calculation failed. \nCalculated settling velocity is outside the range of the GPSA method applicability");

                return DropletSize;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Droplet size calculation failed", ex);
            }
        }
        #endregion

    }
}
