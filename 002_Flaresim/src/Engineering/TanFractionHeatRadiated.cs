/*
 * Estimates the fraction of heat radiated as 0.048 times the square root of the molecular weight,
 * scaled by a correction factor and clamped to a configured range.
 */
namespace Flaresim.Engineering
{
    using Flaresim.ErrorHandling;
    using System;
    using System.Runtime.InteropServices;

    [Guid("F76F98DD-0A0A-4af8-B871-65DCFB776128"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(false)]
    public class TanFractionHeatRadiated : BaseFractionHeatRadiated, ITanFractionHeatRadiated
    {
        public TanFractionHeatRadiated()
        {
        }

        public override double Calculate()
        {
            double FracQ = Constants.Defines.UNKNOWN;

            try
            {
                FracQ = 0.048 * Math.Sqrt(MolWt);
                FracQ = FracQ * CorrectionFactor;
                // The upper limit is applied first, so if MinValue exceeds MaxValue the result is
                // MinValue; e.g. MolWt 16 and factor 1 give 0.192 before clamping.
                FracQ = FracQ > MaxValue ? MaxValue : FracQ;
                FracQ = FracQ < MinValue ? MinValue : FracQ;
            }
            catch (Exception ex)
            {
                // On any exception the fraction falls back to 1.
                return 1;
            }

            return FracQ;
        }
    }
}
