using System;
using Flaresim.Math;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{ 
	/// <summary>
	/// Summary description for HorizontalVessel.
	/// </summary>
	//^---------------------------------------------------------------------^
	//Horizontal Vessel class derived from BaseVessel class
	//^---------------------------------------------------------------------^  
	public class HorizontalVessel : BaseVessel, IHorizontalVessel
    {
        //Constant for the root finder routine.
        const double xacc = 1.0e-10;
        private const double DIAMETER_LOWER_LIMIT = 0.1; //0.1 m is lower than any reasonable size vessel
        private const double DIAMETER_UPPER_LIMIT = 10.0; //10 m is bigger than any reasonable size vessel
        private const double LOVERD_LOWER_LIMIT = 1.0;//Required by code
        private const double LOVERD_UPPER_LIMIT = 50.0;//Completely arbitrary
        private const double LIQUID_HEIGHT_LOWER_LIMIT = 0;
        private double mCylindricalVolume = Constants.Defines.UNKNOWN;

        //^----------------------------------------^
        //Default constructor
        //^----------------------------------------^
        public HorizontalVessel()
            : base()
        { }

        //^----------------------------------------^
        //Alternate constructor
        //^----------------------------------------^
        public HorizontalVessel(BaseSettlingVelocity SettlingVelocityCalculator, BaseHeadType HeadsLiquidVolumeCalculator)
            : base()
        {
            //Instantiate the settling velocity calculation
            mSettlingVelocityCalculator = SettlingVelocityCalculator;

            //Instantiate the heads liquid volume calculator
            mHeadsLiquidVolumeCalculator = HeadsLiquidVolumeCalculator;

        }
		//^---------------------------------------------------------------------^        
		//PUBLIC METHODS
		//^---------------------------------------------------------------------^

		
		//^---------------------------------------------------------------------^
		//This is the method that other classes using this class for rating
		//a vessel should use
		//^---------------------------------------------------------------------^        
        /// <summary>
        /// Top 'public' level function for vessel rating
        /// calls other functions to rate the horizontal vessel
        /// </summary>
        public override void DoRating()
        {
                try 
                {
                    // The droplet size Rating returns is not used here. It is left in
                    // mDropletSize.
                    Rating(); 
                }
                catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
                catch (Exception e) { throw new fsexFlaresimException("Unexpected exception in DoRating", e); }

        }//fn DoRating


		//^---------------------------------------------------------------------^
		//This is the method that other classes using this class for calculating
		//vessel dimensions should use
		//^---------------------------------------------------------------------^        
        public override void DoSizing()
        {
            try
            {

                //If both the diameter and L/D ratios are unknown, bomb out as we cannot do anything
                if (generics.IsUnknown(mVesselDiameter) && generics.IsUnknown(mLoverD))
                {
                    throw new fsexFlaresimException("Vessel sizing error, both diameter and L/D ratio are unknown");
                }

                //If the diameter is unknown, sizing is accomplished by integrating along a fixed L/D ratio
                //taken from a input guess
                if (generics.IsUnknown(mVesselDiameter))
                {
                    Sizing_VesselDiameter();
                }

                //Now if the L/D ratio is unknown, sizing is accomplished by integrating along a fixed diameter
                //again taken from an input guess
                else if (generics.IsUnknown(mLoverD))
                {
                    Sizing_LoverD();
                }

                else
                {
                    // With both values given there is nothing to size. Rating is the path for a
                    // fully specified drum.
                    throw new fsexFlaresimException("Vessel sizing error, both diameter and L/D ratio are specified");
                }

            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("Unexpected exception in DoSizng", e); }

        }//fn DoSizing

		//^---------------------------------------------------------------------^
		//PRIVATE METHODS
		//^---------------------------------------------------------------------^                

        //^--------------------------------------------------------------------^
        //This function initialises the knock out drum rating calculations for
        //the rest of the calculations.
        //^--------------------------------------------------------------------^
        private void Initialise()
        {
            try
            {
                double GasLiquidMassFlowRate = Constants.Defines.UNKNOWN;
                double GasMassFlowRate = Constants.Defines.UNKNOWN;

                //Reset the vessel volume
                mVesselVolume = Constants.Defines.UNKNOWN;

                //update the settling velocity calculator with latest thermo data
                mSettlingVelocityCalculator.GasDensity = mGasDensity;
                mSettlingVelocityCalculator.GasViscosity = mGasViscosity;
                mSettlingVelocityCalculator.LiquidDensity = mLiquidDensity;

                //Work out gas and liquid total volumetric flow
                GasLiquidMassFlowRate = (mGasMassFlowRate / mGasDensity) + (mLiquidMassFlowRate / mLiquidDensity);
                //set the gas volumetric flow from inlet conditions
                GasMassFlowRate = (mGasMassFlowRate / mGasDensity);

                //Work out vessel the nozzle size for inlet nozzle
                //if user has not given a nozzle diameter, calculate it from the maximum velocity
                if (mInletNozzleDiameter == Constants.Defines.UNKNOWN)
                {
                    mInletNozzleDiameter = NozzleDiameterFromVelocity(GasLiquidMassFlowRate, mMaxInletNozzleVelocity);
                }//if
                //otherwise use nozzle size to calculate velocity through it
                else
                {
                    mMaxInletNozzleVelocity = NozzleVelocityFromDiameter(GasLiquidMassFlowRate, mInletNozzleDiameter);
                }//else				


                //Now work out the nozzle size for the gas outlet
                //if user has not given a nozzle diameter, calculate it from the maximum velocity
                if (mOutletNozzleDiameter == Constants.Defines.UNKNOWN)
                {
                    mOutletNozzleDiameter = NozzleDiameterFromVelocity(GasMassFlowRate, mMaxOutletNozzleVelocity);
                }//if
                //otherwise use nozzle size to calculate velocity through it
                else
                {
                    mMaxOutletNozzleVelocity = NozzleVelocityFromDiameter(GasMassFlowRate, mOutletNozzleDiameter);
                }//else	

            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD initialise routine failed", e); }


        }//fn Initialise


        //^-------------------------------------------------------------------------^
        // The function iterates on the L/D ratio for a fixed diameter to arrive at
        // sufficient minimum gas flow path
        //^-------------------------------------------------------------------------^
        private double Sizing_LoverD()
        {
            UnaryFunction LoverDCheck = new UnaryFunction(CalculateGFPErrorForLoverD);
            int maxit = 1000;
            double lower = Constants.Defines.UNKNOWN;
            double upper = Constants.Defines.UNKNOWN;
            BrentRootFinder LoverDRootFinder = new BrentRootFinder(LoverDCheck, maxit, xacc);
            double LoverDCalc = Constants.Defines.UNKNOWN;

            try
            {
                //^------------------------------^
                //INITIALISE
                //^------------------------------^
                Initialise();

                //calculate flow ratos and liquid volume held up in vessel
                mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;

                //start calculations with the minimum L/D, not less than 1 - the minimum for a horizontal vessel
                mLoverD = CalculateMinimumLOverD(mVesselDiameter);
                // A horizontal drum is never given an L/D below 1, even if the holdup needs less.
                if (mLoverD < LOVERD_LOWER_LIMIT)
                {
                    mLoverD = LOVERD_LOWER_LIMIT;
                }
                // If the holdup alone needs more than the L/D upper limit, the root search has no
                // range to search, so sizing stops here.
                if (mLoverD > LOVERD_UPPER_LIMIT)
                {
                    throw new fsexFlaresimException("KOD sizing calculation failed. \n" +
                        "Maximum L/D exceeded");
                }
                // This evaluates at the starting L/D, so the comparison below sees the gas flow
                // path and minimum gas flow path for that L/D.
                CalculateGFPErrorForLoverD(mLoverD);

                //if the error is > 0 we need to do more work
                if (mMinimumGasFlowPath > mGasFlowPath)
                {//error is > 0 
                    //solve for zero error, good L/D ratio				
                    lower = mLoverD;
                    upper = LOVERD_UPPER_LIMIT;
                    LoverDCalc = LoverDRootFinder.Solve(lower, upper, false);
                    mLoverD = LoverDCalc;
                }//if

                mSufficientCapacity = true;
                // This is the total volume with the drum filled to its full diameter.
                mVesselVolume = CalculateLiquidVolume(mVesselDiameter);

                return mLoverD;
            }
            catch (fsexFlaresimException exFlaresim) { mSufficientCapacity = false; throw exFlaresim; }
            catch { mSufficientCapacity = false; throw new fsexFlaresimException("KOD sizing calculation for fixed diameter failed. \n" +
                "This is most likely due to an unrealistic required length"); }
        }//fn Sizing_LoverD



        //^--------------------------------------------------------------------^
        //This function calculates the error in minimum gas flow path (error in LoverD)
        //at a given LoverD
        //^--------------------------------------------------------------------^
        private double CalculateGFPErrorForLoverD(double LoverDRet)
        {
            try
            {
                //^------------------------------^
                //	CHECK LIQUID LEVEL
                //^------------------------------^                	
                mVesselLength = mVesselDiameter * LoverDRet;
                mVesselLengthTanTan = mVesselDiameter * LoverDRet;

                //COMPUTE FRACTIONAL FLOW AREAS TO GET LEVEL				
                //STEP 1, Calculate gas flow path
                //VL_MIN = TT1 - 1.5(D1 + D2)
                mGasFlowPath = mVesselLengthTanTan - (1.5 * (mInletNozzleDiameter + mOutletNozzleDiameter));

                //STEP 2, Calculate Liquid Occupied Area in cross-section
                //QS:Includes area of liquid exiting on HLL and LLL DOWS
                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * mVesselDiameter);

                // The liquid present is the slop drain volume already in the drum, plus the holdup
                // inflow, less what is pumped out over the holdup time.
                mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                // The level is stored as a fraction of the diameter. Later code multiplies it back
                // by the diameter.
                mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / mVesselDiameter;


                mTotalCrossSecArea = (System.Math.PI * (System.Math.Pow(mVesselDiameter, 2))) / 4.0;
                mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * mVesselDiameter);
                mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;
                // The gas flows only through the area above the liquid. As the level rises, the
                // superficial velocity rises.
                mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);

                mDropletSettlingHeight = mVesselDiameter - (mLiquidLevel * mVesselDiameter);

                mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);
                // A zero settling velocity gives an infinite settling time in double arithmetic,
                // not an exception.
                mDropletSettlingTime = mDropletSettlingHeight / mSettlingVelocity;

                // The gas must travel at least this far while a droplet falls the settling height.
                // The error minimum minus actual is positive when the drum is too short.
                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                return (mMinimumGasFlowPath - mGasFlowPath);
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD minimum gas flow path calculation for fixed diameter failed", e); }

        }//fn CalculateGFPErrorForLoverD

        //^-------------------------------------------------------------------------^
        // The function iterates on the diameter for a fixed L/D to arrive at
        // sufficient minimum gas flow path
        //^-------------------------------------------------------------------------^
        private double Sizing_VesselDiameter()
        {
            UnaryFunction DiameterCheck = new UnaryFunction(CalculateLoverDErrorForDiameter);
            UnaryFunction DiameterCheck2 = new UnaryFunction(CalculateGFPErrorForDiameter);

            int maxit = 1000;
            double lower = Constants.Defines.UNKNOWN;
            double upper = Constants.Defines.UNKNOWN;

            BrentRootFinder DiameterRootFinder = new BrentRootFinder(DiameterCheck, maxit, xacc);
            BrentRootFinder DiameterRootFinder2 = new BrentRootFinder(DiameterCheck2, maxit, xacc);

            double DiameterCalc = Constants.Defines.UNKNOWN;
            try
            {
                //^------------------------------^
                //INITIALISE
                //^------------------------------^
                Initialise();

                //^------------------------------^
                //CALCULATE REQUIRED VESSEL L/D
                //^------------------------------^

                //calculate flow ratos and liquid volume held up in vessel
                mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                // CalculateMinimumLOverD overwrites mLoverD on every call. The input L/D is saved
                // here first so the diameter error function has a fixed target.
                mInitialLoverD = mLoverD;

                //^------------------------------^
                //SOLVE FOR VESSEL DIAMETER
                //^------------------------------^                
                lower = DIAMETER_LOWER_LIMIT;
                upper = DIAMETER_UPPER_LIMIT;
                // The first solve finds the diameter whose liquid holdup needs exactly the input
                // L/D. Brent's method needs the error to change sign between 0.1 m and 10 m. Any
                // failure is rethrown as a sizing failure and leaves mSufficientCapacity false.
                DiameterCalc = DiameterRootFinder.Solve(lower, upper, false);
                mVesselDiameter = DiameterCalc;

                // This evaluates again at the solved diameter so the gas flow path fields belong
                // to that diameter and not to the last point the solver tried.
                CalculateGFPErrorForDiameter(mVesselDiameter);

                //if the error is > 0 we need to do more work
                if (mMinimumGasFlowPath > mGasFlowPath)
                {//error is > 0 
                    //solve for zero error, good vessel diameter
                    lower = mVesselDiameter;
                    upper = DIAMETER_UPPER_LIMIT;
                    DiameterCalc = DiameterRootFinder2.Solve(lower, upper, false);
                    mVesselDiameter = DiameterCalc;

                }//if

                mSufficientCapacity = true;
                mVesselVolume = CalculateLiquidVolume(mVesselDiameter);

                return mVesselDiameter;
            }
            catch (fsexFlaresimException exFlaresim) { mSufficientCapacity = false; throw exFlaresim; }
            catch { mSufficientCapacity = false; throw new fsexFlaresimException("KOD sizing calculation for fixed L/D failed. \n" +
                "This is most likely due to an unrealistic length required"); }

        }//fn Sizing_VesselDiameter




        //^--------------------------------------------------------------------^
        //This function calculates the error in minimum gas flow path (error in diameter)
        //at a given diameter
        //^--------------------------------------------------------------------^
        private double CalculateGFPErrorForDiameter(double DiameterRet)
        {
            try
            {
                // The error functions write the diameter, length, level and velocities into fields
                // on every call. After a solve these fields hold values from the last trial point.
                mVesselDiameter = DiameterRet;

                //^------------------------------^
                //	CHECK LIQUID LEVEL
                //^------------------------------^                	
                mVesselLength = DiameterRet * mLoverD;
                mVesselLengthTanTan = DiameterRet * mLoverD;

                //COMPUTE FRACTIONAL FLOW AREAS TO GET LEVEL				
                //STEP 1, Calculate gas flow path
                //VL_MIN = TT1 - 1.5(D1 + D2)
                mGasFlowPath = mVesselLengthTanTan - (1.5 * (mInletNozzleDiameter + mOutletNozzleDiameter));

                //STEP 2, Calculate Liquid Occupied Area in cross-section
                //QS:Includes area of liquid exiting on HLL and LLL DOWS
                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * DiameterRet);

                mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / DiameterRet;

                mTotalCrossSecArea = (System.Math.PI * (System.Math.Pow(DiameterRet, 2))) / 4.0;
                mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * DiameterRet);
                mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;
                mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);

                mDropletSettlingHeight = DiameterRet - (mLiquidLevel * DiameterRet);

                mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);
                mDropletSettlingTime = mDropletSettlingHeight / mSettlingVelocity;

                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                return (mMinimumGasFlowPath - mGasFlowPath);
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD minimum gas flow path calculation for fixed L/D failed", e); }

        }//fn CalculateGFPErrorForDiameter

        //^--------------------------------------------------------------------^
        //This function calculates the minimum Length to Diameter ratio of the 
        //vessel needed to hold the liquid holdup volume between the initial
        //liquid level and the maximum allowed liquid level
        //^--------------------------------------------------------------------^
        private double CalculateMinimumLOverD(double VDiameter)
        {
            double HeadVolume = Constants.Defines.UNKNOWN;
            double NetLiquidVolume = Constants.Defines.UNKNOWN;
            double VesselLength = Constants.Defines.UNKNOWN;

            double InitialLiquidAreaFraction = Constants.Defines.UNKNOWN;
            double HighLiquidAreaFraction = Constants.Defines.UNKNOWN;

            try
            {

                //assign current value for diameter to mDiameter

                mVesselDiameter = VDiameter;

                //Calculate the volume occupied by the liquid in the dished heads at HL = NLL
                HeadVolume = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(mInitialLiquidLevel * VDiameter, VDiameter);

                //Calculate the fraction of the cylindrical area occupied at initial liquid level
                InitialLiquidAreaFraction = FractionalLiquidArea(mInitialLiquidLevel * VDiameter);

                //Calculate the volume occupied by liquid in the heads at HL = HLL
                double HLLVolume = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(mMaximumAllowedLiquidLevel * VDiameter, VDiameter);

                //Calculate the fraction of the cylindrical area occupied when HL = HLL				
                HighLiquidAreaFraction = FractionalLiquidArea(mMaximumAllowedLiquidLevel * VDiameter);

                //Now this is weird, but we may have to assume that the vessel has two neaeshells, one for LLL which
                //goes all the way to the rear end tangent, and inlude the volume of the heads in that and therefore
                //subtract the headvolume at LLL.  Then the cylindrical region goes all the way up to HHL
                //and therefore contains all the holdup volume.

                //Calculate the net volume of liquid held above the base of the full dished head

                NetLiquidVolume = HLLVolume - HeadVolume;

                //Now use the specified holdup time to calulate net liquid in permiter of cylindrical section
                mCylindricalVolume = mHoldUpLiquidVolume - mPumpOutLiquidVolume - NetLiquidVolume;

                //Integrate permiter liquid holdup volume
                VesselLength = (4.0 * mCylindricalVolume) /
                    (System.Math.PI * System.Math.Pow(VDiameter, 2) * (HighLiquidAreaFraction - InitialLiquidAreaFraction));

                mVesselLength = VesselLength;

                //Calculate LoverD and then RETURN a value for LoverD
                mLoverD = mVesselLength / VDiameter;

                return mLoverD;
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD minimum vessel length calculation for fixed diameter failed", e); }


        }//fn CalculateMinimumLOverD


        //^--------------------------------------------------------------------^
        //This function calculates the error in the L/D ratio based on a given
        //diameter
        //^--------------------------------------------------------------------^
        private double CalculateLoverDErrorForDiameter(double VDiameter)
        {
            try
            {
                //Return an error of the L/D ratio
                return (mInitialLoverD - CalculateMinimumLOverD(VDiameter));
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD minimum vessel length calculation for fixed diameter failed", e); }


        }//fn CalculateLoverDErrorForDiameter

        //^------------------------------------------------------------------^
        //This function calculates the liquid volume based on an input level.
        //^------------------------------------------------------------------^
        public override double CalculateLiquidVolume(double LiquidHeight)
        {

            double HeadVolume = Constants.Defines.UNKNOWN;
            double CylindricalVolume = Constants.Defines.UNKNOWN;
            double FractionalLevel = Constants.Defines.UNKNOWN;

            try
            {
                FractionalLevel = FractionalLiquidArea(LiquidHeight);
                HeadVolume = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(LiquidHeight, mVesselDiameter);
                // The cylinder volume is π·D²·L·f/4, where f is the liquid area fraction. The head
                // volume is added on top.
                CylindricalVolume = (System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mVesselLength * FractionalLevel) / 4.0;
                return (HeadVolume + CylindricalVolume);
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD liquid volume calculation failed", e); }

        }//fn CalculateLiquidVolume

        //^------------------------------------------------------------------^
        //This function calculates the liquid height based on an input volume.
        //^------------------------------------------------------------------^
        public override double CalculateLiquidHeight(double Volume)
        {
            UnaryFunction LiqCheck = new UnaryFunction(CalculateVolErrorForLiquidHeight);
            int maxit = 1000;
            double lower = Constants.Defines.UNKNOWN;
            double upper = Constants.Defines.UNKNOWN;
            BrentRootFinder LiquidRootFinder = new BrentRootFinder(LiqCheck, maxit, xacc);
            double LiqCalc = Constants.Defines.UNKNOWN;

            // The error callback reads the target volume from this field, so it must be set before
            // Solve.
            mSolverLiquidVolume = Volume;
            try
            {
                lower = LIQUID_HEIGHT_LOWER_LIMIT;
                // The level is bracketed between empty and full, 0 to D. A target volume outside
                // the drum's full volume gives no sign change.
                upper = mVesselDiameter;
                LiqCalc = LiquidRootFinder.Solve(lower, upper, false);

                return LiqCalc;
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD liquid height calculation failed", e); }


        }//fn CalculateLiquidHeight

        //^------------------------------------------------------------------^
        //This function calculates the error in liquid volume at a given
        //liquid height compared to the volume being solved for.
        //^------------------------------------------------------------------^
        private double CalculateVolErrorForLiquidHeight(double LiqHeightRet)
        {
            double HeadVolume = Constants.Defines.UNKNOWN;
            double CylindricalVolume = Constants.Defines.UNKNOWN;

            try
            {
                HeadVolume = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(LiqHeightRet, mVesselDiameter);

                CylindricalVolume = (System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mVesselLength * FractionalLiquidArea(LiqHeightRet)) / 4.0;
                return (HeadVolume + CylindricalVolume - mSolverLiquidVolume);
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD liquid height calculation failed", e); }
        }//fn CalculateVolErrorForLiquidHeight

        //^----------------------------------------------------------------^
        //This function calculates the fractional area of the vessel 
        //occupied by the liquid in the cylindrical part.
        //^----------------------------------------------------------------^
        private double FractionalLiquidArea(double LiquidHeight)
        {
            double theta = Constants.Defines.UNKNOWN;
            try
            {
                // The fraction uses the half-angle theta = 2·atan(1/√(D/h − 1)) and returns (θ −
                // sinθ·cosθ)/π. At h = D/2, D/h − 1 = 1, so θ = π/2 and the result is 0.5. At h =
                // D the root is 0, 1/0 gives infinity in double arithmetic, θ = π and the result
                // is 1. At h = 0, D/h is infinity, θ = 0 and the result is 0. Heights above D make
                // the root NaN.
                theta = 2.0 * System.Math.Atan(1.0 / System.Math.Pow((mVesselDiameter / LiquidHeight) - 1.0, 0.5));
                return ((theta - (System.Math.Sin(theta) * System.Math.Cos(theta))) / System.Math.PI);
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD fractional liquid area calculation failed", e); }

        }//fn FractionalLiquidArea



        //^-------------------------------------------------------------------------^
        // The function calculates the required parameters for a given vessel size:
        // Liquid Level
        // Gas flow path
        // Gas superficial velocity
        // Maximum settling velocity
        //^-------------------------------------------------------------------------^
        public double Rating()
        {
            double HLLVolume = Constants.Defines.UNKNOWN;
            double FullVolume = Constants.Defines.UNKNOWN;
            try
            {
            //^------------------------------^
            //INITIALISE
            //^------------------------------^
            //Check that the liquid level is not less than the initial liquid level
            if (mLiquidLevel < mInitialLiquidLevel && mLiquidLevel != Constants.Defines.UNKNOWN)
            {
                throw new fsexFlaresimException("KOD rating calculation failed. \n" +
                    "Input liquid level cannot be lower than initial liquid level");
            }

            Initialise();

                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * mVesselDiameter);

                // In rating, the length and diameter are inputs, and L/D and tangent length follow
                // from them.
                mLoverD = mVesselLength / mVesselDiameter;
                mVesselLengthTanTan = mVesselLength;

                //COMPUTE FRACTIONAL FLOW AREAS TO GET LEVEL				
                //STEP 1, Calculate gas flow path
                //VL_MIN = TT1 - 1.5(D1 + D2)
                mGasFlowPath = mVesselLengthTanTan - (1.5 * (mInletNozzleDiameter + mOutletNozzleDiameter));

                // A negative path means the nozzle allowances are longer than the drum.
                if (mGasFlowPath < 0.0)
                {
                    throw new fsexFlaresimException("KOD rating calculation failed. \n" +
                        "Minimum gas flow path exceeded.");
                }

                //if level not specified need to calculate it
                if (mLiquidLevel == Constants.Defines.UNKNOWN)
                {
                    mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                    mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;

                    mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;

                    // A negative total means pump-out drains more than the drum and the inflow
                    // supply over the holdup time.
                    if (mTotalLiquidVolume < 0.0)
                    {
                        throw new fsexFlaresimException("KOD rating calculation failed. \n" +
                            "Holdup time cannot be calculated, vessel will be empty during the relief");
                    }

                    // The level is solved only when the liquid fits in a full drum. Otherwise
                    // mLiquidLevel keeps its unset value and the overfill branch below handles it.
                    if (mTotalLiquidVolume <= CalculateLiquidVolume(mVesselDiameter))
                        mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / mVesselDiameter;
                }

                //otherwise calculate the holdup time
                else
                {
                    // This guard keeps the holdup time denominator below positive. Equal flows
                    // would divide by zero, and larger pump-out would give a negative time.
                    if (mPumpOutMassFlowRate >= mLiquidMassFlowRate)
                    {
                        throw new fsexFlaresimException("KOD rating calculation failed. \n" +
                            "Holdup time cannot be calculated, pumpout liquid flow cannot be equal or greater than inlet flow when the liquid level is specified");
                    }
                    mTotalLiquidVolume = CalculateLiquidVolume(mLiquidLevel * mVesselDiameter);
                    // Holdup time = ρ·(V at level − V slop)/(net inflow mass rate). For example,
                    // 800 kg/m³·(3 − 1) m³/(10 − 2) kg/s = 200 s.
                    mLiquidHoldUpTime = mLiquidDensity * (mTotalLiquidVolume - mSlopDrainLiquidVolume) / (mLiquidMassFlowRate - mPumpOutMassFlowRate);

                    //calculate the PumpOutLiquidVolume using the normal holdup time
                    mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;

                    //now we can calcuate the holdup liquid volume
                    mHoldUpLiquidVolume = mTotalLiquidVolume - mSlopDrainLiquidVolume + mPumpOutLiquidVolume;
                }

                   // Calculate the liquid volume at which the vessel is considered 100% full;
                   FullVolume = CalculateLiquidVolume(mMaximumAllowedLiquidLevel * mVesselDiameter);
                    

                    //Calculate the liquid volume of the completely filled vessel
			        HLLVolume = CalculateLiquidVolume(mVesselDiameter);

                //check the vessel is not overfilled, so that a meaningless
                //answer is presented.
                if (mTotalLiquidVolume <= HLLVolume )
                {
                    if (mTotalLiquidVolume <= FullVolume)
                    {
                        mSufficientCapacity = true;
                        //Now calculate how long the pump can maintain level above HLL when HLC = 100%
                        mExtraTimeLiquidHoldUp = ( FullVolume - mTotalLiquidVolume) * mLiquidDensity / (mLiquidMassFlowRate - mPumpOutMassFlowRate);
                    }
                    else
                    {
                        mSufficientCapacity = false;
                        mExtraTimeLiquidHoldUp = 0.0;
                    }
			

			        mTotalCrossSecArea = (System.Math.PI * (System.Math.Pow(mVesselDiameter, 2))) / 4.0;
			        mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * mVesselDiameter);
			        mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;
			        mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);

			        mDropletSettlingHeight = mVesselDiameter - (mLiquidLevel * mVesselDiameter);
			        // Rating runs the sizing relation backwards. The time the gas spends on the
			        // flow path is path divided by superficial velocity. For example, 4.25 m at 2
			        // m/s gives 2.125 s.
			        mDropletSettlingTime = mGasFlowPath/mGasSuperficialVelocity;
			        // A droplet must fall the whole gas space in that time to be caught. A 1.5 m
			        // settling height over 2.125 s needs about 0.71 m/s.
			        mSettlingVelocity = mDropletSettlingHeight / mDropletSettlingTime;
        			
			        // The droplet size comes from the required settling velocity, so it is the
			        // smallest droplet this drum removes.
			        mDropletSize = mSettlingVelocityCalculator.CalculateDropletSize(mSettlingVelocity);

           		}
                    else
                    {//vessels overfilled
                        mSufficientCapacity = false;
                    }

                    mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                    return mDropletSize;
            }
            catch (fsexFlaresimException exFlaresim) { throw exFlaresim; }
            catch (Exception e) { throw new fsexFlaresimException("KOD rating calculation failed", e); }

        }//fn Rating

    }//cls
}//ns
