/*
 * Static formulas for flare radiation inputs: heat release from mass flow and heating value, flame
 * length by tip type and burner count, and a buoyancy term chosen by tip type and radiation
 * method. Each function wraps its arithmetic in try/catch and returns 0 if an exception is raised.
 * A tip type that is not recognised gives 0 as its base value.
 */
using System;

using Flaresim;

namespace Flaresim.Engineering
{
    public static class RadiationHelper
    {
        private const double c_EMPTY = -32767d;

        #region " HeatRelease Functions "

        /// <summary>
        /// Power-law fit on heat release. Example: 1e8 gives 0.00331 × 1e8^0.4776 ≈ 21.9.
        /// MultiPointFlameLength builds the Pipe and WellTest lengths on it.
        /// </summary>
        public static double ApiFlameLength(double heatrelease)
        {
            double functionResult = c_EMPTY;
            try
            {
                functionResult = (0.00331 * System.Math.Pow(heatrelease, 0.4776));
            }
            catch (Exception) {
                functionResult = 0;
            }
            return functionResult;
        }

        /// <summary>
        /// Picks the pipe, sonic or well value by tip type, with Combined HP/LP sharing the sonic
        /// one. The "Flaresim API" method then replaces that choice with 54·mach³·0.3048; for
        /// example, mach 0.5 gives about 2.06. Other methods add 0.9144 for air or steam assist on
        /// every type except WellTest, including an unknown type whose base value is 0.
        /// </summary>
        public static double FlameBuoyancy(double pipe, double sonic, double well, string tiptype, string radmethod, string assistfluid, double mach)
        {
            double functionResult = c_EMPTY;

            
            try
            {
                switch (tiptype)
                {
                    case "Pipe":
                        functionResult = pipe;
                        break;
                    case "Sonic":
                        functionResult = sonic;

                        break;
                    case "WellTest":
                        functionResult = well;
                        break;
                    case "Combined HP/LP":
                        functionResult = sonic;
                        break;
                    default:
                        functionResult = 0;
                        break;
                }

                if (radmethod == "Flaresim API")
                {
                    functionResult = 54 * (System.Math.Pow(mach, 3)) * 0.3048;
                }
                else
                {
                    if ((assistfluid == "Air") | (assistfluid == "Steam"))
                    {
                        if (tiptype != "WellTest")
                        {
                            functionResult = functionResult + 0.9144;
                        }
                    }
                }
            }
            catch (Exception)
            {
                functionResult = 0;
            }
            return functionResult;
        }

        public static double HeatRelease(double mass, double lhv)
        {
            double tempmass = c_EMPTY;
            double temphhv = c_EMPTY;
            double functionResult = c_EMPTY;
            try
            {
                // A negative mass or heating value counts as 0, so the result is never negative.
                tempmass = ((mass >= 0) ? mass : 0);
                temphhv = ((lhv >= 0) ? lhv : 0);
                functionResult = (tempmass * temphhv);
            }
            catch (Exception) {
                functionResult = 0;
            }
            return functionResult;
        }

        /// <summary>
        /// Sums two streams, each clamped as in the single-stream overload. Example: (2, 50) and
        /// (−1, 40) give 100.
        /// </summary>
        public static double HeatRelease(double mass1, double lhv1, double mass2, double lhv2)
        {
            double tempmass1 = c_EMPTY;
            double temphhv1 = c_EMPTY;
            double tempmass2 = c_EMPTY;
            double temphhv2 = c_EMPTY;
            double functionResult = c_EMPTY;

            try
            {
                tempmass1 = ((mass1 >= 0) ? mass1 : 0);
                temphhv1 = ((lhv1 >= 0) ? lhv1 : 0);
                tempmass2 = ((mass2 >= 0) ? mass2 : 0);
                temphhv2 = ((lhv2 >= 0) ? lhv2 : 0);
                functionResult = (tempmass1 * temphhv1) + (tempmass2 * temphhv2);
            }
            catch (Exception) {
                functionResult = 0;
            }
            return functionResult;
        }

        /// <summary>
        /// Pipe and WellTest divide the API length by sqrt(burners), so 4 burners halve it. Sonic
        /// uses a single-burner fit for one burner and a per-burner square-root law otherwise.
        /// Combined HP/LP always uses the single-burner fit, whatever the burner count.
        /// </summary>
        public static double MultiPointFlameLength(double heatrelease, string tiptype, int burners)
        {
            double functionResult = c_EMPTY;
            try
            {
                switch (tiptype)
                {
                    case "Pipe":
                        functionResult = ApiFlameLength(heatrelease) / System.Math.Sqrt(burners);
                        break;
                    case "Sonic":
                        if (burners == 1)
                        {
                            functionResult = 0.00241 * System.Math.Pow(heatrelease, 0.46);
                        }
                        else
                        {
                            functionResult = 0.00129 * System.Math.Sqrt(heatrelease / burners);
                        }

                        break;
                    case "WellTest":
                        functionResult = ApiFlameLength(heatrelease) / System.Math.Sqrt(burners);
                        break;
                    case "Combined HP/LP":
                        functionResult = 0.00241 * System.Math.Pow(heatrelease, 0.46);
                        break;
                    default:
                        functionResult = 0.0;
                        break;
                }
            }
            catch (Exception)
            {
                functionResult = 0.0;
            }
            return functionResult;
        }

        #endregion
    }
}
