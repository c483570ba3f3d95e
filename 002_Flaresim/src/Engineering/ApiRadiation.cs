using System;
using Flaresim.Math;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
	#region Interface
	/// <summary>
	/// Interface Definition for the APIRadiation Class.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface IApiRadiation:IBaseMultiPointRadiation
	{
	}
	#endregion

	/// <summary>
	/// This class calculates radiation due to jet fires based on the API spherical 
	/// centre point model.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.Guid("018F2763-66C9-4051-A609-5A5DAB8D6D2E")]
	public class ApiRadiation:BaseMultiPointRadiation, IApiRadiation
	{
		#region Constructors
		public ApiRadiation()
		{
		}
		
		public ApiRadiation(double X,double Y, double Z,
			double Angle1, double Angle2):base(X,Y,Z,  Angle1,  Angle2)
		{
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// This method calculates the incident flux at the given point.
		/// </summary>
		/// <param name="Target">Target Point</param>
		/// <param name="Shields">Shields in the system</param>
		/// <returns>True if the optimum target orientation was found</returns>
		public override bool Calculate(ref Receptor3D Target, 
			ref Shield3DCollection Shields)
		{
			// Starting angles of pi/4 on both axes, with 0.1 rad steps for the minimizer.
			double[] XY = new double[2]{System.Math.PI/4, System.Math.PI/4};
            double[] DelXY = new double[2] { 0.1, 0.1 };
			double[] OptimumAngles = new double[2]{Constants.Defines.UNKNOWN,Constants.Defines.UNKNOWN};
			bool bOptimal=false;
			
			try 
			{
				//Analyse required rotation Angle depending on target type
				if(Target.PlaneOrientation != Receptor3D.Orientation.Max)
				{
					mHeatFlux =	this.CalculateHeatFlux(ref Target, ref Shields);
				}
				else
				{
					//Set shield collection
					mShields = Shields;

					//Set target point
					mTarget = Target;

					//Create heat flux from plane function
					MultiVariableFunction f = new MultiVariableFunction(HeatFluxFromPlaneFunction);

					//Minimize function
					bOptimal = new Minimization(f, 2 , 0.0001, 100).Solve(XY, DelXY, ref OptimumAngles); 

					//Save heat flux value
					mHeatFlux = -f.Invoke(OptimumAngles,2);
									
					//Calculate optimal heat flux
					if(bOptimal)
					{
						//Set target angles
						Target.SetRotation(OptimumAngles[0], OptimumAngles[1]);

						//Calculate heat flux
						mHeatFlux =	this.CalculateHeatFlux(ref Target, ref Shields);
					}
					else
					{
						//Set target angles to (0,0)
						Target.SetRotation(0.0, 0.0);
                        
						//Calculate heat flux
						mHeatFlux =	this.CalculateHeatFlux(ref Target, ref Shields);
					}					
				}
			}
			catch(System.Exception)
			{				
				// Failures are reported as -32767 flux and false, not as an exception.
				mHeatFlux = Constants.Defines.UNKNOWN;
				return false;
			}		

			return bOptimal;
		}//End of Calculate

		/// <summary>
		/// This method clears all the results calculated in the multi point heat
		/// flux calculation.
		/// </summary>
		/// <returns>Status</returns>
		public override bool ClearResults()
		{
			try
			{
				return base.ClearResults();
			}
			catch(System.Exception)
			{
				return false;
			}
		}//End of ClearResults
		
		
		/// <summary>
		/// This method does the following major preparations before performing the radiation 
		/// calculations:
		/// - It checks if all the data required to perform the calcultion are avialable
		/// - It then proceeds to calculate all required parameters/mathematical functions 
		///		that are not likely to change through the different calculation types.
		/// </summary>
		public override bool PreCalculate()
		{						
			try 
			{
				if(!ValidateData())
				{   
					throw new System.InvalidOperationException("Incomplete Data");
				}//End of check if all Data is valid
				//Calcualte parameters for vectors
				mExitVelocityCalc.Calculate(ref mVel, ref mUj, ref mMj, ref mDs, ref mRhoj);

				//Calculate vectors
				this.CreateShapeVectors(mFlameElements);

				//Calculate flame length
				if(FlameLengthCalculator != null)
				{
					FlameLengthCalculator.Calculate(this);
					mFlameLength = FlameLengthCalculator.FlameLength;
				}
				else
				{
					base.CalcFlameShape();
				}
			}
			catch(System.Exception)
			{				
				mHeatFlux = Constants.Defines.UNKNOWN;
				return false;
			}
			return true;
		}//End of PreCalculate
		#endregion


		#region Overridden Methods	[BaseMultiPointRadiation]
		/// <summary>
		/// This method calculates the heat flux at the target point.
		/// </summary>
		/// <param name="Target">Target Point</param>
		/// <param name="Shields">Information about associated shields if any</param>
		/// <returns>Heat flux</returns>
		protected override double CalculateHeatFlux(
			ref Receptor3D Target, ref Shield3DCollection Shields)
		{	
			double Distance=Constants.Defines.UNKNOWN;

			double HeatFlux=Constants.Defines.UNKNOWN;
			double MulFactor=Constants.Defines.UNKNOWN;
			double HeatLoss=Constants.Defines.UNKNOWN;
			double HeatRelease=Constants.Defines.UNKNOWN;

			int MidElements=0;
			double TAU=Constants.Defines.UNKNOWN;
			double Trans=Constants.Defines.UNKNOWN;
			double RatMass=Constants.Defines.UNKNOWN;
			fsePoint MidPoint;
			double CosAlpha=Constants.Defines.UNKNOWN;
			double fhr;

			try 
			{   
				fhr = this.FractionHeatRadiatedCalculator.Calculate();

                HeatFlux = 0;
				// With zero API flame length no radiation is added and the flux stays 0.
				if (!generics.IsZero(this.mFlameLengthApi))
				{
					//Calculate the mid point for thw vector
					MidElements = this.MidPointVector.Length;

					// The radiating point is the single mid point, the central shape vector for an
					// even count, or the central mid point for an odd count.
					if(MidElements == 1)
					{
						MidPoint = new fsePoint(this.MidPointVector[0].Vector);
					}
					else
					{
						if(MidElements%2 == 0)
						{
							MidPoint = new fsePoint(this.ShapeVector[MidElements/2].Vector);
						}
						else
						{
							MidPoint = new fsePoint(this.MidPointVector[MidElements/2].Vector);
						}
					}

					//Calculate distance
					Distance = MidPoint.Distance(Target.Location);

					// Cosine of the angle between the target normal and the line to the flame
					// point scales the flux for target orientation.
					CosAlpha = 
						System.Math.Cos(Target.AngleBetweenNormalAndPoint(MidPoint));

					//Calculate transmissivity for api at the required point
					TAU=
						this.TransmissivityCalculator.Calculate(Distance);

					//Calculate shield transmissivity
					Trans = 
						Shields.Transmissivity(mFlameTemperature, Target.Location, MidPoint);

					// Atmospheric and shield transmissivities combine multiplicatively.
					MulFactor = TAU*Trans;

					HeatRelease = 
						RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0], mMassFlow[1], mHeatingValue[1]);

					// Spherical point source: flux spreads over 4 pi d^2; e.g. 100 MW radiated at
					// 50 m with transmissivity 1 gives about 3.2 kW/m2.
					RatMass = 1/(4*System.Math.PI);

					//Calculate heat released
					HeatLoss = 
						MulFactor*fhr*HeatRelease*RatMass/(Distance*Distance)*CosAlpha;

					
					HeatFlux += HeatLoss;    
				}
			}
			catch(System.Exception ex)
			{				
				// The stored flux is reset to 0 before rethrowing so no stale value remains.
				mHeatFlux = 0;
                throw new fsexFlaresimException("Exception calculating heat flux in API method", ex);
			}
            
			mHeatFlux = HeatFlux;
			return HeatFlux;
		}
		#endregion
	}
}
