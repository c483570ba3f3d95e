/*
 * Gives the fraction of heat radiated as a fixed user value, multiplied by the inherited
 * AssistCorrection and HpLpCorrection factors and clamped to the inherited MaxValue and MinValue.
 */
namespace Flaresim.Engineering
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// storage class for ConstantFractionHeatRadiated
	/// </summary>
	[ComVisible(false)] 
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("DF8D3795-D748-481b-9850-B3A38B491900")]
	public class ConstantFractionHeatRadiated : Flaresim.Engineering.BaseFractionHeatRadiated, Flaresim.Engineering.IConstantFractionHeatRadiated
	{
		private double mValue = Constants.Defines.UNKNOWN;

		/// <summary>
		/// constructor
		/// </summary>
		public ConstantFractionHeatRadiated()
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
				// MaxValue is applied before MinValue, so if MinValue exceeds MaxValue the result
				// is MinValue. Example: 0.3 × 1.2 × 1.0 = 0.36, which MaxValue 0.33 cuts to 0.33.
				dbxValue = mValue * AssistCorrection * HpLpCorrection;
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
 
		/// <summary>
		/// storage property
		/// </summary>
		public double Value
		{
			get
			{
				return mValue;
			}
			set
			{
				mValue = value;
			}
		}
	}
}
