/*
 * Gives the Chamberlain fraction of heat radiated, 0.11 + 0.21·exp(−0.00323·JetVelocity), scaled
 * by CorrectionFactor and clamped to MinValue..MaxValue; e.g. JetVelocity 0 gives 0.32 before
 * scaling, and the base value falls toward 0.11 as velocity grows.
 */
using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{

	#region ChamberlainFractionHeatRadiated

    /// <summary>
    /// Fraction of heat radiated for the Chamberlain method
    /// </summary>
    [Guid("39F115DB-20DF-4190-B1A5-FEA30248CDB6")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(false)]
    public class ChamberlainFractionHeatRadiated : BaseFractionHeatRadiated, IChamberlainFractionHeatRadiated
    {
        public ChamberlainFractionHeatRadiated()
		{
		}

		public override double Calculate()
        {
            double vFs = Constants.Defines.UNKNOWN;

            try
            {
                // eq2.25
                vFs = 0.11 + 0.21 * System.Math.Exp (-0.00323 * JetVelocity);
                vFs = vFs * CorrectionFactor;
                // The upper bound is applied before the lower, so if MinValue exceeds MaxValue the
                // result is MinValue.
                vFs = vFs > MaxValue ? MaxValue : vFs;
                vFs = vFs < MinValue ? MinValue : vFs;

            }
            catch (Exception)
            {
                // Any exception returns 1.0, which bypasses the clamp.
                return 1.0;
            }

           return vFs;
        }
	}

	#endregion ChamberlainFractionHeatRadiated

}
