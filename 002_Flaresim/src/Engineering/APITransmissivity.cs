using System;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
	#region Interface
	/// <summary>
	/// Interface for the API transmissivity
	/// </summary>
	[ComVisible(false)]
	[InterfaceType (ComInterfaceType.InterfaceIsDual)]
	public interface IAPITransmissivity:IBaseTransmissivity
	{
		double Humidity{get; set;}
	}
	#endregion

	/// <summary>
	/// API transmissivity, with the distance limited to the range of the correlation.
	/// </summary>
	[ComVisible(false)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("71452C1E-9597-4a11-B228-A4757AFC02AB")]
	public class APITransmissivity:
		BaseTransmissivity, IAPITransmissivity
	{
		#region Private Fields
		private double mHumidity=Constants.Defines.UNKNOWN;
		#endregion

		#region Constructor

		public APITransmissivity()
		{
			//Default humidity
			mHumidity =0;
		}//End of constructor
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
				//Distance to the target point
				aux = (dist < 30.48)?30.49:dist;
				aux = (dist > 164.05)?164.05:aux;
				

				//Transmissivity need to be a fraction between [0,1] thus
				//divide simulated result by simulated distance (30.48)
				//(humidity) expressed in fraction
				if (this.mHumidity == 0)
					throw new DivideByZeroException();
				Ret = 0.79 * System.Math.Pow(1/this.mHumidity,0.0625)*
					System.Math.Pow(30.48/aux, 0.0625);
				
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
	}//End of APITransmissivity

}
