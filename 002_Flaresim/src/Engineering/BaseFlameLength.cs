using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{

	/// <summary>
	/// This is the base class for calculation of flame length used by the API 521 class.
	/// </summary>
	public abstract class BaseFlameLength : IBaseFlameLength
	{
		#region Instance Fields
		protected double mHeatRelease;
		protected double mFlameLength;
		#endregion

		#region Constructor
		public BaseFlameLength()
		{
			// -32767 marks length and heat release as not yet calculated.
			mFlameLength = Constants.Defines.UNKNOWN;
			mHeatRelease = Constants.Defines.UNKNOWN;
		}
		#endregion
		#region Instance Methods
		/// <summary>
		/// This method calculates the length of the fire. This method 
		/// will always be overridden in the derived classes and will determine the correlation
		/// that will be utilized to determine the flame length.
		/// </summary>
		/// <param name="RadObj">An instance of radiation calculation.</param>
		/// <returns>bool</returns>
		public virtual bool Calculate(IRadiation RadObj)
		{
			return false;
		}//End of Calculate
		#endregion

		#region Public Methods
		/// <summary>
		/// Gets and sets the flame length.
		/// </summary>
		public double FlameLength
		{
			get
			{
				return mFlameLength;
			}
			set
			{
				mFlameLength = value;
			}
		}//End of FlameLength Property
		
		/// <summary>
		/// Stores the value of the calculated heat release.
		/// </summary>
		public double HeatRelease
		{
			get
			{
				return mHeatRelease;
			}
			set
			{
				mHeatRelease = value;
			}
		}//End of HeatRelease Property
		#endregion
	}//End of BaseFlameLength
}//End of Namespace
