using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
	/// <summary>
	/// API transmissivity without the distance limits, capped at 1.
	/// </summary>
	[ComVisible(false)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("F79CE8C4-2FBD-43c3-8802-EED95C3C1E6A")]
	public class APINoLimitsTransmissivity:
		BaseTransmissivity, IAPITransmissivity
	{
		#region Private Fields
		private double mHumidity=Constants.Defines.UNKNOWN;
		#endregion

		#region Constructor

		public APINoLimitsTransmissivity()
		{
			//Default humidity  = 0
			mHumidity =0;
		}
		#endregion

		#region IAPITransmissivity Implementation
		/// <summary>
		/// This method calculates the transmissivity.
		/// </summary>
		/// <param name="dist">Distance to target (m)</param>		
		/// <returns>Transmissivity [0,1]</returns>
		public override double Calculate(double dist)
		{
			double aux=0;
			double Ret=0;
			//Calculate transmissivity
			try
			{
				//Distance to the target point when < 30.48 m the equation will go beyond 
				//the limits of transmissivity.
				aux = (dist <= 0.0001)?0.0001:dist;

				//Transmissivity need to be a fraction between [0,1] thus
				//divide simulated result by simulated distance (30.48)
				//(humidity) expressed in fraction
				Ret = 0.79*System.Math.Pow(1/mHumidity,0.0625)*System.Math.Pow(30.48/aux, 0.0625);
				
				//Transmissivity can never be greater than [0,1]
             	Ret=(Ret <= 1)?Ret:1;
			
				//Record max and min distance
				mMaxDistance = (dist > mMaxDistance)?dist:mMaxDistance;
				mMinDistance = (dist < mMinDistance)?dist:mMinDistance;
			}
			catch(Exception)
			{
				// -32767 signals failure to the caller instead of throwing.
				Ret=Constants.Defines.UNKNOWN;
			}
			return Ret;		
		}//End of Method Calculate

		/// <summary>
		/// Gets or sets the humidity[0,1].
		/// </summary>
		public double Humidity
		{
			get
			{
				return mHumidity;
			}
			set
			{
				mHumidity = value;
			}
		}//End of Property Humidity
		
		/// <summary>
		/// It determines if there are all necessary data provided 
		/// to do the calculation. If some data are missing it raises
		/// an Exception trap.
		/// </summary>
		public override void PreCalculate()
		{
			base.PreCalculate ();
		}//End of Method PreCalculate
		#endregion
	}//End of APINoLimitsTransmissivity

}
