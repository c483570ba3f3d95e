/*
 * Computes the terminal settling velocity of a liquid droplet in gas from its diameter, and the
 * reverse, using a correlation on a dimensionless group named Re, built from gas density, liquid
 * density, gas viscosity and the cube of the diameter. CalculateSettlingVelocity evaluates the
 * correlation directly and rejects Re outside 10 to 10^6. CalculateDropletSize brackets the
 * diameter by inverting Re at those two limits, checks the target velocity against the velocities
 * there, and then runs a Brent root finder on CalculateSettlingVelocityFunction. The target
 * velocity passes to that function through mInternalSettlingVelocity, so it must be stored before
 * the solver runs.
 */
using System;

namespace Flaresim.Engineering
{
    public class APISettlingVelocity: BaseSettlingVelocity, IAPISettlingVelocity
    {
        /// <summary>
        /// Convergence tolerance handed to BrentRootFinder.
        /// </summary>
        const double xacc = 1.0e-10;
        /// <summary>
        /// Accepted range of log10(Re), from 1 to 6, i.e. Re from 10 to 10^6.
        /// </summary>
        const double LOG10_CRE2_LOWER_LIMIT = 1.0;
        const double LOG10_CRE2_UPPER_LIMIT = 6.0;
        /// <summary>
        /// The same Re limits in linear form, used to bracket diameters; CRE2_LOWER_LIMIT (10) also
        /// serves as the base of every 10^polynomial in this class.
        /// </summary>
        const double CRE2_LOWER_LIMIT = 10;
        const double CRE2_UPPER_LIMIT = 1000000;
        /// <summary>
        /// Target velocity shared between CalculateDropletSize and the objective function; each
        /// CalculateDropletSize call overwrites it.
        /// </summary>
        private double mInternalSettlingVelocity;

        public APISettlingVelocity()
            : base()
        {
        }

        public override double CalculateSettlingVelocity(double DropletSize)
        {
            double Re = Constants.Defines.UNKNOWN;
            double Cre2 = Constants.Defines.UNKNOWN;

            try
            {
                // Re grows with the cube of the diameter, so doubling DropletSize multiplies Re by
                // 8; equal densities give Re = 0, whose Log10 is negative infinity and fails the
                // check below.
                Re = 13100000 * GasDensity * System.Math.Pow(DropletSize, 3) * (LiquidDensity - GasDensity) / System.Math.Pow(GasViscosity, 2);

                if(System.Math.Log10(Re) < LOG10_CRE2_LOWER_LIMIT || System.Math.Log10(Re) > LOG10_CRE2_UPPER_LIMIT)
                {
                    throw new Flaresim.ErrorHandling.fsexFlaresimException("Settling velocity calculation failed. \nInput droplet size is outside the range of the API method applicability");
                }
                // Cre2 is 10 raised to a cubic in log10(Re); for Re = 1000 the cubic is -0.1377 +
                // 1.2609 - 3.579 + 2.8549 = 0.3991, so Cre2 is about 2.51.
                Cre2 = System.Math.Pow(CRE2_LOWER_LIMIT,
                                - 0.0051 * System.Math.Pow(System.Math.Log10(Re), 3) +
                                0.1401 * System.Math.Pow(System.Math.Log10(Re), 2) -
                                1.193 * System.Math.Log10(Re) +
                                2.8549);

                // Velocity is the square root of the ratio, so it scales as sqrt(DropletSize /
                // Cre2).
                return System.Math.Pow(39.24 * DropletSize * (LiquidDensity - GasDensity) / (3 * GasDensity * Cre2), 0.5);
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                // The range error is rethrown as is so its message is kept; other exceptions are
                // wrapped below.
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("Settling velocity calculation failed", ex);
            }
        }

        public override double CalculateDropletSize(double SettlingVelocity)
        {
            // Est. Upper and lower bounds of solution
            // Solve Non-linear eqn.
            // Return Result.
            Flaresim.Math.UnaryFunction func = new Flaresim.Math.UnaryFunction(CalculateSettlingVelocityFunction);
            // Upper bound on solver iterations.
            int ITMAX = 1000;
            double Cre2Bound = Constants.Defines.UNKNOWN;
            double DLower = Constants.Defines.UNKNOWN;
            double DUpper = Constants.Defines.UNKNOWN;
            double VLower = Constants.Defines.UNKNOWN;
            double VUpper = Constants.Defines.UNKNOWN;
            Flaresim.Math.BrentRootFinder iteration = new Flaresim.Math.BrentRootFinder(func, ITMAX, xacc);
            //-----------------------------------------------------------------------------
            double Root = Constants.Defines.UNKNOWN;
            // Must be set before Solve, since every function evaluation subtracts it.
            mInternalSettlingVelocity = SettlingVelocity;
            //-----------------------------------------------------------------------------
            try
            {
                Cre2Bound = CRE2_LOWER_LIMIT;
                // Inverts the Re formula: d = cube root(Re * viscosity^2 / (13100000 * GasDensity
                // * (LiquidDensity - GasDensity))), here with Re = 10.
                DLower = System.Math.Pow(Cre2Bound * System.Math.Pow(GasViscosity, 2) / (13100000 * GasDensity * (LiquidDensity - GasDensity)), 0.3333333333333333);
                // At Re = 10 the cubic is -0.0051 + 0.1401 - 1.193 + 2.8549 = 1.7969, so Cre2 is
                // about 62.6.
                VLower = System.Math.Pow(39.24 * DLower * (LiquidDensity - GasDensity) / (3 * GasDensity *
                System.Math.Pow(CRE2_LOWER_LIMIT,
                - 0.0051 * System.Math.Pow(System.Math.Log10(Cre2Bound), 3) +
                0.1401 * System.Math.Pow(System.Math.Log10(Cre2Bound), 2) -
                1.193 * System.Math.Log10(Cre2Bound) +
                2.8549)), 0.5);

                Cre2Bound = CRE2_UPPER_LIMIT;
                DUpper = System.Math.Pow(Cre2Bound * System.Math.Pow(GasViscosity, 2) / (13100000 * GasDensity * (LiquidDensity - GasDensity)), 0.3333333333333333);
                // At Re = 10^6 the cubic is -1.1016 + 5.0436 - 7.158 + 2.8549 = -0.3611, so Cre2
                // is about 0.435, giving a much higher velocity at DUpper.
                VUpper = System.Math.Pow(39.24 * DUpper * (LiquidDensity - GasDensity) / (3 * GasDensity *
                System.Math.Pow(CRE2_LOWER_LIMIT,
                - 0.0051 * System.Math.Pow(System.Math.Log10(Cre2Bound), 3) +
                0.1401 * System.Math.Pow(System.Math.Log10(Cre2Bound), 2) -
                1.193 * System.Math.Log10(Cre2Bound) +
                2.8549)), 0.5);

                // Both limits are inclusive; a velocity outside [VLower, VUpper] has no diameter
                // inside the method's Re range.
                if ((SettlingVelocity >= VLower) && (SettlingVelocity <= VUpper))
                {
                    Root = iteration.Solve(DLower, DUpper, false);
                }
                else
                {
                    throw new Flaresim.ErrorHandling.fsexFlaresimException("Settling velocity is outside the range of the API method. \nDroplet size calculation failed");
                }
                return Root;
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("Droplet size calculation failed", ex);
            }
        }

        /// <summary>
        /// Objective for the root finder: the same velocity correlation with Re recomputed inline
        /// from DropRet, minus the stored target, so it is zero at the sought diameter.
        /// </summary>
        private double CalculateSettlingVelocityFunction(double DropRet)
        {
            try
            {
                return System.Math.Pow(39.24 * DropRet * (LiquidDensity - GasDensity) / (3 * GasDensity *
                System.Math.Pow(CRE2_LOWER_LIMIT,
                - 0.0051 * System.Math.Pow(System.Math.Log10(13100000* GasDensity * System.Math.Pow(DropRet, 3) * (LiquidDensity - GasDensity) / System.Math.Pow(GasViscosity, 2)), 3) +
                0.1401 * System.Math.Pow(System.Math.Log10(13100000 * GasDensity * System.Math.Pow(DropRet, 3) * (LiquidDensity - GasDensity) / System.Math.Pow(GasViscosity, 2)), 2) -
                1.193 * System.Math.Log10(13100000 * GasDensity * System.Math.Pow(DropRet, 3) * (LiquidDensity - GasDensity) / System.Math.Pow(GasViscosity, 2)) +
                2.8549)), 0.5) - mInternalSettlingVelocity;
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("Droplet size calculation failed", ex);
            }
        }


    }
}
