using System;
using Flaresim.Math;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
	/// <summary>
	/// Sizing and rating of vertical KOD vessels.
	/// </summary>
	public class VerticalVessel : BaseVessel, IVerticalVessel
	{
		#region Private Fields

		/// <summary>
		/// Absolute tolerance passed to the Brent root finder when solving for the diameter that
		/// makes the minimum liquid length equal the L/D length.
		/// </summary>
		private const double xacc = 1.0E-10;

		/// <summary>
		/// Hard ceiling on vessel diameter, used both to reject the gas-capacity diameter and as
		/// the upper bound of the root search.
		/// </summary>
		private const double DIAMETER_UPPER_LIMIT = 10.0;
		#endregion
		
		#region Constructors
		public VerticalVessel()
		{
		}

		/// <summary>
		/// Supplies the settling velocity correlation; the parameterless constructor leaves it
		/// unset, so Initialise would fail until one is provided.
		/// </summary>
		public VerticalVessel(BaseSettlingVelocity SettlingVelocityCalculator)
		{
			mSettlingVelocityCalculator = SettlingVelocityCalculator;
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// This method calculates the prperties of a given vertical KOD vessel.
		/// </summary>
		public override void DoRating()
		{
			try 
			{
				Rating();
			}
			catch(fsexFlaresimException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				throw new fsexFlaresimException("Unexpected exception in DoRating", ex);
			}//End of try - catch blocks
		}

		/// <summary>
		/// This method calulates the size of a given vertical KOD vessel.
		/// </summary>
		public override void DoSizing()
		{
			try 
			{
				Sizing();
			}
			catch(fsexFlaresimException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				throw new fsexFlaresimException("Unexpected exception in DoSizng", ex);
			}//End of try - catch blocks
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// This method performs the essential calculations for both sizing and rating:
		/// - Initialise liquid and vapour flow rates
		/// - Calulate default nozzle diameters
		/// - Calulate default nozzle velocities
		/// </summary>
		private void Initialise()
		{
			try 
			{
				double InitLiquidFlow = Constants.Defines.UNKNOWN;
				double InitVapourFlow = Constants.Defines.UNKNOWN;

				mVesselVolume = Constants.Defines.UNKNOWN;

				// The settling velocity calculator must receive the fluid properties before Sizing
				// or Rating asks it for a velocity or a droplet size.
				mSettlingVelocityCalculator.GasDensity = mGasDensity;
				mSettlingVelocityCalculator.GasViscosity = mGasViscosity;
				mSettlingVelocityCalculator.LiquidDensity = mLiquidDensity;

				// Inlet nozzle carries both phases, so its volumetric flow is gas plus liquid; the
				// outlet nozzle below carries gas only.
				InitLiquidFlow = this.mGasMassFlowRate / this.mGasDensity + this.mLiquidMassFlowRate / this.mLiquidDensity;
				InitVapourFlow = this.mGasMassFlowRate / this.mGasDensity;

				//Calulate default inlet nozzle diameter
				if(mInletNozzleDiameter == Constants.Defines.UNKNOWN)
				{
					mInletNozzleDiameter = this.NozzleDiameterFromVelocity(InitLiquidFlow, mMaxInletNozzleVelocity);
				}
				else
				{
					mMaxInletNozzleVelocity = this.NozzleVelocityFromDiameter(InitLiquidFlow, mInletNozzleDiameter);
				}//End of default inlet diameter calculation

				//Calculate default outlet nozzle diameter
				if(mOutletNozzleDiameter == Constants.Defines.UNKNOWN)
				{
					mOutletNozzleDiameter = this.NozzleDiameterFromVelocity(InitVapourFlow, mMaxOutletNozzleVelocity);
				}
				else
				{
					mMaxOutletNozzleVelocity = this.NozzleVelocityFromDiameter(InitVapourFlow, mOutletNozzleDiameter);
				}//End of default outlet nozzle diameter calculation
			}
			catch(fsexFlaresimException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				throw new fsexFlaresimException("KOD initialise routine failed", ex);
			}//End of try - catch blocks
		}

		/// <summary>
		/// This method sizes a vertical KOD vessel.
		/// </summary>
		/// <returns>Recommended vessel diameter</returns>
		public double Sizing()
		{
			//Declarations
			UnaryFunction f = new UnaryFunction(this.CalculateLenErrorForDiameter);
			int ItMax = 1000;
			double DiameterIni = Constants.Defines.UNKNOWN;
			double DiameterMax = Constants.Defines.UNKNOWN;
			BrentRootFinder zbrent = new BrentRootFinder(f, ItMax, xacc);
			double RecommendedDiameter = Constants.Defines.UNKNOWN;

			try
			{	
				//Initialise liquid volumes		
				this.Initialise();

				// Hold-up and pump-out volumes are mass flow times hold-up time over liquid
				// density; e.g. 2 kg/s for 600 s at 800 kg/m3 gives 1.5 m3.
				mHoldUpLiquidVolume = this.mLiquidMassFlowRate * this.mLiquidHoldUpTime / this.mLiquidDensity;
				mPumpOutLiquidVolume = this.mPumpOutMassFlowRate * this.mLiquidHoldUpTime / this.mLiquidDensity;
				
				//Calculate Terminal velocity 
				mSettlingVelocity = 
					mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);
				
				//Calculate minimum area of cross section (sized for gas capacity).
				//and recommended diameter			
				mGasSuperficialVelocity = mSettlingVelocity;
				
				mGasCrossSecArea = this.mGasMassFlowRate / (this.mGasDensity * this.mGasSuperficialVelocity);
				// Diameter from area A = pi D^2 / 4; e.g. an area of 0.785 m2 gives a diameter of
				// 1 m.
				mVesselDiameter = 
					System.Math.Sqrt(4 * mGasCrossSecArea / System.Math.PI);

				//Check if maximum diameter has been excedeed
				if(mVesselDiameter > DIAMETER_UPPER_LIMIT)
				{
					throw new fsexFlaresimException("KOD sizing calculation failed. \nMaximum diameter excedeed");
				}//End of check if maximum diameter has been excedeed

				//Calculate minimum vessel length required for the retention volume of liquid
				this.CalculateLenErrorForDiameter(mVesselDiameter);
				
				//Recalculate vessel diameter if required
				if(mMinimumVesselLength > mVesselLength)
				{
					//Define search bounds
					DiameterIni = mVesselDiameter;
					DiameterMax = DIAMETER_UPPER_LIMIT;

					//Iteratively find the size which satisfies both the gas velocity and the liquid volume 
					RecommendedDiameter = 
						zbrent.Solve(DiameterIni, DiameterMax, false);
					mVesselDiameter = RecommendedDiameter; //Vessel diameter
				}//End of recalculation of vessel diameter
				
				//Calculate cross sectional area of gas and liquid 
				mTotalCrossSecArea = System.Math.PI * mVesselDiameter * mVesselDiameter/4;
				// A vertical vessel shares one full cross section between gas and liquid, so all
				// three areas are equal.
				mGasCrossSecArea = mTotalCrossSecArea;
				mLiquidCrossSecArea = mTotalCrossSecArea;
			
				//Calculate projected vessel length
				mVesselLengthTanTan = mVesselLength;
				
				//Calculate liquid height (in fraction of vessel length) 
				mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume)/mVesselLength;
				
				//Calculate vapour velocity using total vessel gas area.
				mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mTotalCrossSecArea);			
				
				//Sufficient Capacity
				mSufficientCapacity = true;

				//Calculate Vessel volume without liquid heads volume
				mVesselVolume = 
					this.CalculateLiquidVolume(this.mVesselLength) +
					this.mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(
					this.mVesselDiameter, this.mVesselDiameter);

				//Include liquid stored in heads in total liquid volume
				mTotalLiquidVolume += 
					this.mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(
					this.mVesselDiameter, this.mVesselDiameter)/2;

				//Include liquid heads volume in skimmed/drained volume
				mSlopDrainLiquidVolume += 
					this.mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(
					this.mVesselDiameter, this.mVesselDiameter)/2;

				return mVesselDiameter;
			}
			catch(fsexFlaresimException ex)
			{
				// Any failure marks the vessel as lacking capacity before the exception
				// propagates.
				mSufficientCapacity = false;
				throw ex;
			}
			catch
			{
				mSufficientCapacity = false;
				throw new fsexFlaresimException("KOD sizing calculation failed. \nMaximum diameter excedeed");
			}//End of try - catch blocks
		}
		#endregion

		#region Private Helper Methods
		/// <summary>
		/// This method calculate the difference between the minimum required vessel
		/// length and the vessel length provided given a certain diameter.
		/// </summary>
		/// <param name="DiameterRet">Vessel diameter</param>
		/// <returns>Difference between the minimum required vessel (calculated) length and the vessel length provided</returns>
		private double CalculateLenErrorForDiameter(double DiameterRet)
		{
			try 
			{
				//Initialise vessel diameter
				mVesselDiameter = DiameterRet;

				//Initialise vessel length
				mVesselLength = DiameterRet*this.mLoverD;

				// Slop/drain volume is the liquid already present up to the initial level; it
				// depends on the trial length so it is recomputed here each iteration.
				mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel*mVesselLength);

				//Calculate retention liquid volume
				this.mTotalLiquidVolume = this.mHoldUpLiquidVolume + this.mSlopDrainLiquidVolume - this.mPumpOutLiquidVolume;

				//Calculate minimum vessel length
				this.mMinimumVesselLength = this.CalculateLiquidHeight(this.mTotalLiquidVolume)/this.mMaximumAllowedLiquidLevel;

				// Zero at the diameter where the liquid fits exactly below the maximum allowed
				// level; positive means the vessel is too short.
				return this.mMinimumVesselLength - this.mVesselLength;
			}
			catch(fsexFlaresimException ex)
			{
				throw ex;
			}
			catch(System.Exception ex)
			{
				throw new fsexFlaresimException("KOD minimum vessel length calculation failed", ex);
			}//End of try - catch blocks
		}
		#endregion
		
		#region Overridden Methods (BaseVessel)
		/// <summary>
		/// This method calculates the volume of liquid contained in a given height.
		/// </summary>
		/// <param name="LiquidHeight">Liquid height</param>
		/// <returns>Volume of liquid for a given height</returns>
		public override double CalculateLiquidVolume(double LiquidHeight)
		{
			try 
			{
				// Cylinder volume for a height using the current mVesselDiameter, so callers must
				// set the diameter first.
				return System.Math.PI*System.Math.Pow(mVesselDiameter, 2)*LiquidHeight/4;
			}
			catch(fsexFlaresimException ex)
			{
				throw ex;
			}
			catch(System.Exception ex)
			{
				throw new fsexFlaresimException("KOD liquid volume calculation failed", ex);
			}//End of try - catch blocks
		}

		/// <summary>
		/// This method calculates the height of liquid contained in a given volume.
		/// </summary>
		/// <param name="LiquidVolume">Liquid volume</param>
		/// <returns>Height of liquid for a given volume</returns>
		public override double CalculateLiquidHeight(double LiquidVolume)
		{
			try 
			{
				// Inverse of CalculateLiquidVolume; divides by zero if the diameter is zero.
				return 4*LiquidVolume/(System.Math.PI*System.Math.Pow(mVesselDiameter, 2));
			}
			catch(fsexFlaresimException ex)
			{
				throw ex;
			}
			catch(System.Exception ex)
			{
				throw new fsexFlaresimException("KOD liquid height calculation failed", ex);
			}//End of try - catch blocks
		}
		#endregion

		#region Rating non overridden methods
		/// <summary>
		/// This method rates a vertical KOD vessel.
		/// </summary>
		/// <returns>Minimum droplet size</returns>
		public double Rating()
		{
			//Declarations
			double LiquidVolMaxLvl = Constants.Defines.UNKNOWN;
			double LiquidVolTotal = Constants.Defines.UNKNOWN;
			
			try
			{
				//Check inputs
				if(this.mLiquidLevel < this.mInitialLiquidLevel && 
					this.mLiquidLevel != Constants.Defines.UNKNOWN)
				{
					throw new fsexFlaresimException("KOD rating calculation failed. \nInput liquid level cannot be lower than initial liquid level");
				}//End of Check inputs

				//Initialise flow inlet flow rates and nozzle data are complete				
				this.Initialise();

				//Calculate initial liquid volume (before pump out period)
				mSlopDrainLiquidVolume = this.CalculateLiquidVolume(this.mInitialLiquidLevel * this.mVesselLength);	

				// L/D is derived from the given geometry in rating, the reverse of sizing where
				// length is derived from L/D.
				mLoverD = mVesselLength/mVesselDiameter;
				
				mVesselLengthTanTan = mVesselLength;

				//Liquid level (fraction of total height)
				if(mLiquidLevel == Constants.Defines.UNKNOWN)
				{
					//Calculate Hold up liquid volume
					this.mHoldUpLiquidVolume = this.mLiquidMassFlowRate * this.mLiquidHoldUpTime / this.mLiquidDensity;
					
					//Calculate pump out liquid volume
					this.mPumpOutLiquidVolume = this.mPumpOutMassFlowRate * this.mLiquidHoldUpTime / this.mLiquidDensity;
					
					//Calculate total liquid volume (before head volume is accounted for)
					this.mTotalLiquidVolume = mSlopDrainLiquidVolume + this.mHoldUpLiquidVolume - this.mPumpOutLiquidVolume;
					
					//Total liquid volume must be positive
					if(this.mTotalLiquidVolume < 0)
					{
						throw new fsexFlaresimException("KOD rating calculation failed. \nHoldup time cannot be calculated, vessel will empty during the relief");
					}//End of check if total liquid volume is positive

					//Calculate liquid height if liquid volume is less than vessel volume
					if(this.mTotalLiquidVolume <= CalculateLiquidVolume(this.mVesselLength))
					{
						// If the liquid exceeds the vessel volume, mLiquidLevel stays at -32767
						// and capacity is flagged insufficient below.
						mLiquidLevel = this.CalculateLiquidHeight(this.mTotalLiquidVolume)/this.mVesselLength;
					}//End of check if total liquid volume iss less than vessel volume
				}
				else 
				{
					//Check that Pumpout mass flowrate is smaller than liquid in flowrate
					if(this.mPumpOutMassFlowRate >= this.mLiquidMassFlowRate)
					{
						throw new fsexFlaresimException("KOD rating calculation failed. \nHoldup time cannot be calculated, pumpout liquid flow cannot be equal or greater than inlet flow when the liquid level is specified");
					}//End of check that Pumpout mass flowrate is smaller than liquid in flowrate					

					//Calculate total liquid volume (before head volume is accounted for)					
					mTotalLiquidVolume =
						CalculateLiquidVolume(mLiquidLevel * mVesselLength);

					//Caclulate hold up time
					this.mLiquidHoldUpTime = this.mLiquidDensity * (this.mTotalLiquidVolume - this.mSlopDrainLiquidVolume) / (this.mLiquidMassFlowRate - this.mPumpOutMassFlowRate);

					//Calculate pump out liquid volume
					this.mPumpOutLiquidVolume = this.mPumpOutMassFlowRate * this.mLiquidHoldUpTime / this.mLiquidDensity;
					
					//Calculate hold up liquid volume
					this.mHoldUpLiquidVolume = mTotalLiquidVolume - mSlopDrainLiquidVolume + this.mPumpOutLiquidVolume;
				}//End of Liquid level calculation

				LiquidVolMaxLvl = this.CalculateLiquidVolume(this.mMaximumAllowedLiquidLevel * this.mVesselLength);
				LiquidVolTotal = this.CalculateLiquidVolume(this.mVesselLength);

				//Sufficient retention capacity
				if(this.mTotalLiquidVolume <= LiquidVolTotal)
				{
					if(this.mTotalLiquidVolume <= LiquidVolMaxLvl)
					{
						this.mSufficientCapacity = true;
						// Remaining time before the maximum allowed level is reached at the net
						// fill rate.
						this.mExtraTimeLiquidHoldUp = (LiquidVolMaxLvl-this.mTotalLiquidVolume) * 
							this.mLiquidDensity/(this.mLiquidMassFlowRate - this.mPumpOutMassFlowRate);
					}
					else
					{
						this.mSufficientCapacity = false;
						this.mExtraTimeLiquidHoldUp = 0;
					}//End of Sufficient retention capacity

					mMinimumVesselLength =
						CalculateLiquidHeight(mTotalLiquidVolume)/this.mMaximumAllowedLiquidLevel;

					//Calculate gas and total cross section area
					mGasCrossSecArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2)/4;
					mTotalCrossSecArea = mGasCrossSecArea;
					mLiquidCrossSecArea = mGasCrossSecArea;

					//Calculate Gas superficial velocity in vessel
					mGasSuperficialVelocity = this.mGasMassFlowRate / (this.mGasDensity * mGasCrossSecArea);
					
					//Settling velocity
					mSettlingVelocity = mGasSuperficialVelocity;
					
					//Calculate minimum droplet size 
					mDropletSize = 
						mSettlingVelocityCalculator.CalculateDropletSize(mSettlingVelocity);

				}
				else //Check if total liquid volume does not exceed vessel volume
				{
					// Droplet size and areas are left unchanged when the liquid overflows the
					// vessel.
					this.mSufficientCapacity = false;
				}//End of Check if total liquid volume does not exceed vessel volume


				//Calculate Vessel volume without liquid heads volume
				this.mVesselVolume = 
					this.CalculateLiquidVolume(this.mVesselLength) +
					this.mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(
					this.mVesselDiameter, this.mVesselDiameter);

				//Include liquid stored in heads in total liquid volume
				mTotalLiquidVolume += 
					this.mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(
					this.mVesselDiameter, this.mVesselDiameter)/2;

				//Include liquid heads volume in skimmed/drained volume
				mSlopDrainLiquidVolume += 
					this.mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(
					this.mVesselDiameter, this.mVesselDiameter)/2;
       
				//Return minimum droplet size
				return mDropletSize;
			}
			catch(fsexFlaresimException ex)
			{
				throw ex;
			}
			catch(Exception ex)
			{
				throw new fsexFlaresimException("KOD rating calculation failed", ex);
			}//End of try - catch blocks			
		}
		#endregion
	}
}
