/*
 * A transmissivity model that returns one stored value, 1.0 unless Value is set, for every
 * distance, while recording the span of distances it was asked about.
 */
namespace Flaresim.Engineering
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Constant Transmissivity class
	/// </summary>
	[ComVisible(false)] 
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("59879E9E-316D-46a9-8219-215D15DE09BC")]
	public class ConstantTransmissivity : Flaresim.Engineering.BaseTransmissivity, Flaresim.Engineering.IConstantTransmissivity
	{
		private double mValue = Constants.Defines.UNKNOWN;

		public ConstantTransmissivity()
		{
			mValue = 1.0;
		}

		/// <summary>
		/// Calculate
		/// </summary>
		public override double Calculate(double Dist)
		{
			// Each query widens the inherited minimum and maximum distance range; the returned
			// value does not depend on Dist.
			if (Dist > mMaxDistance)
				mMaxDistance = Dist;
			if (Dist < mMinDistance)
				mMinDistance = Dist;

			return mValue;
		}

		public override void PreCalculate()
		{
			base.PreCalculate();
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
