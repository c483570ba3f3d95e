/*
 * Gives the fraction of heat radiated as a linear function of the inherited JetVelocity, scaled by
 * CorrectionFactor and clamped to the inherited MaxValue and MinValue.
 */
namespace Flaresim.Engineering
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// storage class for CookFractionHeatRadiated
	/// </summary>
	[ComVisible(false)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("45B68BFA-A8D3-4c3e-952D-0604F35AF11E")]
	public class CookFractionHeatRadiated : Flaresim.Engineering.BaseFractionHeatRadiated, Flaresim.Engineering.ICookFractionHeatRadiated
	{
		/// <summary>
		/// contructor
		/// </summary>
		public CookFractionHeatRadiated()
		{

		}
		
		/// <summary>
		/// calculate
		/// </summary>
		/// <returns>the Fraction Heat radiated</returns>
		public override double Calculate()
		{
			double dbxValue = Constants.Defines.UNKNOWN;

			try
			{
				// Example: JetVelocity 100 gives 0.321 − 0.0418 = 0.2792 before correction. Above
				// about 768 the line goes negative and is raised to MinValue if that is higher.
				dbxValue = 0.321 - 0.000418 * JetVelocity;
				dbxValue *= CorrectionFactor;
				dbxValue = dbxValue > this.MaxValue ? this.MaxValue : dbxValue;
				dbxValue = dbxValue < this.MinValue ? this.MinValue : dbxValue;
			}
			catch(Exception)
			{
				// Any exception returns 1.0 rather than the UNKNOWN sentinel.
				return 1.0;
			}
			return dbxValue;
		}
 
	}
}
