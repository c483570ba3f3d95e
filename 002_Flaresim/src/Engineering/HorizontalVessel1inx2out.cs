/*
 * Sizes or rates a horizontal knock-out vessel by solving mass-balance and droplet-settling
 * equations with Brent root searches. DoSizing solves for whichever of diameter or L/D is unknown,
 * and DoRating checks a fixed vessel and finds the droplet size it can separate. Both paths run
 * Initialise first, which pushes fluid properties into the settling calculator and fills in nozzle
 * data. All methods read and write the shared inherited fields, so liquid volume and height
 * results depend on mVesselDiameter and mVesselLength being set beforehand. Each method passes
 * project exceptions through and wraps any other exception in one.
 */
using System;
using Flaresim.Math;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    public class HorizontalVessel1inx2out : BaseVessel, IHorizontalVessel1inx2out
	{
		/// <summary>
		/// Absolute accuracy passed to every BrentRootFinder in this class.
		/// </summary>
		private const double xacc = 1.0E-10;
		/// <summary>
		/// Bounds of the diameter search in Sizing_VesselDiameter; the second diameter solve also
		/// uses the upper bound.
		/// </summary>
		private const double DIAMETER_LOWER_LIMIT = 0.1;
		private const double DIAMETER_UPPER_LIMIT = 10.0F;
		/// <summary>
		/// A computed minimum L/D below 1 is raised to 1, and one above 50 makes sizing throw; 50
		/// is also the upper bracket of the L/D solve.
		/// </summary>
		private const double LOVERD_LOWER_LIMIT = 1.0f;
		private const double LOVERD_UPPER_LIMIT = 50.0f;
		/// <summary>
		/// Lower bracket of the liquid-height solve; the upper bracket is the vessel diameter.
		/// </summary>
		private const double LIQUID_HEIGHT_LOWER_LIMIT = 0.0F;


        /// <summary>
        /// Assigns neither calculator here, and Initialise and the volume methods dereference both.
        /// </summary>
        public HorizontalVessel1inx2out()
            : base()
		{
		}

		/// <summary>
		/// Injects the droplet settling-velocity model and the heads liquid-volume model used by
		/// every calculation below.
		/// </summary>
		public HorizontalVessel1inx2out(BaseSettlingVelocity SettlingVelocityCalculator, BaseHeadType HeadsLiquidVolumeCalculator)
            : base()
		{
			mSettlingVelocityCalculator = SettlingVelocityCalculator;
			mHeadsLiquidVolumeCalculator = HeadsLiquidVolumeCalculator;
		}

		/// <summary>
		/// Rating's returned droplet size is discarded; callers read the results from the fields it
		/// sets.
		/// </summary>
		public override void DoRating()
		{
            try
            {
                Rating();
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("Unexpected exception in DoRating", Ex));
            }
		}

		/// <summary>
		/// Diameter is checked first, so when both diameter and L/D are unknown, diameter is solved
		/// using whatever mLoverD currently holds.
		/// </summary>
		public override void DoSizing()
		{
            try
            {
                if ((generics.IsUnknown(mVesselDiameter)))
                {
                    Sizing_VesselDiameter();
                }
                else if ((generics.IsUnknown(mLoverD)))
                {
                    Sizing_LoverD();
                }
                else
                {
                    throw new fsexFlaresimException("Vessel sizing error, both diameter and L/D ratio are unknown");
                }
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("Unexpected exception in DoSizing", Ex));
            }
		}

		/// <summary>
		/// Sets the settling calculator's fluid properties and resolves each nozzle from whichever
		/// of diameter or maximum velocity was given. Sizing and rating must call it before any
		/// settling calculation.
		/// </summary>
		private void Initialise()
		{
            try
            {
                double GasFlowRate = Constants.Defines.UNKNOWN;
                double LiquidFlowRate = Constants.Defines.UNKNOWN;

                mVesselVolume = Constants.Defines.UNKNOWN;
                mSettlingVelocityCalculator.GasDensity = mGasDensity;
                mSettlingVelocityCalculator.GasViscosity = mGasViscosity;
                mSettlingVelocityCalculator.LiquidDensity = mLiquidDensity;

                // Inlet nozzle flow is the total volumetric flow of gas plus liquid; the outlet
                // nozzle flow below is half of the gas volumetric flow.
                GasFlowRate = mGasMassFlowRate / mGasDensity + mLiquidMassFlowRate / mLiquidDensity;
                LiquidFlowRate = mGasMassFlowRate / 2 / mGasDensity;

                // A known diameter overwrites the maximum velocity with the actual velocity
                // through that nozzle, and an unknown diameter is derived from the velocity limit.
                if (mInletNozzleDiameter == Constants.Defines.UNKNOWN)
                {
                    mInletNozzleDiameter = NozzleDiameterFromVelocity(GasFlowRate, mMaxInletNozzleVelocity);
                }
                else
                {
                    mMaxInletNozzleVelocity = NozzleVelocityFromDiameter(GasFlowRate, mInletNozzleDiameter);
                }
                if (mOutletNozzleDiameter == Constants.Defines.UNKNOWN)
                {
                    mOutletNozzleDiameter = NozzleDiameterFromVelocity(LiquidFlowRate, mMaxOutletNozzleVelocity);
                }
                else
                {
                    mMaxOutletNozzleVelocity = NozzleVelocityFromDiameter(LiquidFlowRate, mOutletNozzleDiameter);
                }
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD initialise routine failed", Ex));
            }
		}

		/// <summary>
		/// Finds the L/D for a fixed diameter in two stages. First, the shortest vessel that stores
		/// the liquid is found. If that length is too short to let droplets settle, it is
		/// lengthened by root-solving until the minimum gas flow path equals the available path.
		/// </summary>
		private double Sizing_LoverD()
		{
			UnaryFunction f = new UnaryFunction(CalculateGFPErrorForLoverD);

			int ITMAX = 1000;
			double TempLow = Constants.Defines.UNKNOWN;
			double TempHigh = Constants.Defines.UNKNOWN;
			BrentRootFinder BrentFunction = new BrentRootFinder(f, ITMAX, xacc);
			double RootValue = Constants.Defines.UNKNOWN;

            try
            {
                Initialise();

                // Liquid volumes accumulated over the hold-up time, e.g. 2 kg/s × 600 s / 800
                // kg/m³ = 1.5 m³ of hold-up.
                mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;

                // Also sets mVesselLength and mLoverD as side effects, which the following
                // CalculateGFPErrorForLoverD call overwrites.
                mLoverD = CalculateMinimumLOverD(mVesselDiameter);
                if (mLoverD < LOVERD_LOWER_LIMIT)
                {
                    mLoverD = 1.0F;
                }
                if (mLoverD > LOVERD_UPPER_LIMIT)
                {
                    throw (new fsexFlaresimException("KOD sizing calculation failed. \nMaximum L/D exceeded"));
                }

                // Evaluated only for its side effects on the gas flow path and settling fields; a
                // positive error means droplets need a longer path than the vessel offers.
                CalculateGFPErrorForLoverD(mLoverD);
                if (mMinimumGasFlowPath > mGasFlowPath)
                {
                    TempLow = mLoverD;
                    TempHigh = LOVERD_UPPER_LIMIT;
                    // The search runs from the storage-limited L/D up to 50, and the error is
                    // positive at the lower end. After the solve, all intermediate fields hold the
                    // values from the solver's last evaluation.
                    RootValue = BrentFunction.Solve(TempLow, TempHigh, false);
                    mLoverD = RootValue;
                }

                mSufficientCapacity = true;

                // A liquid height equal to the diameter gives a full vessel, so this is the total
                // vessel volume.
                mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                // Reported results use half the gas mass flow and half the flow path, unlike the
                // full values used while solving. The minimum path is recomputed with the halved
                // velocity and the last settling time.
                mGasSuperficialVelocity = mGasMassFlowRate / 2 / (mGasDensity * mGasCrossSecArea);
                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;
                mGasFlowPath = mGasFlowPath / 2;

                return mLoverD;
            }
            catch (fsexFlaresimException Ex)
            {
                mSufficientCapacity = false;
                throw Ex;
            }
            catch
            {
                mSufficientCapacity = false;
                throw (new fsexFlaresimException("KOD sizing calculation for fixed diameter failed. \nThis is most likely due to an unrealistic required length"));
            }
		}

		/// <summary>
		/// Root function for the L/D solve. It rebuilds vessel geometry, liquid level and settling
		/// figures for a trial L/D and returns minimum gas flow path minus available path. Length
		/// must be set before CalculateLiquidVolume and CalculateLiquidHeight run, because both
		/// read mVesselLength.
		/// </summary>
		private double CalculateGFPErrorForLoverD(double LoverDRet)
		{
            try
            {
                mVesselLength = mVesselDiameter * LoverDRet;
                mVesselLengthTanTan = mVesselDiameter * LoverDRet;

                // Available path is the tan-tan length less one inlet and three outlet nozzle
                // diameters, e.g. 6 − (0.3 + 3 × 0.2) = 5.1 m.
                mGasFlowPath = (mVesselLengthTanTan - (mInletNozzleDiameter + 3 * mOutletNozzleDiameter));

                // mInitialLiquidLevel and mLiquidLevel are fractions of the diameter, so they are
                // multiplied by it to get heights and divided by it to get fractions back.
                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * mVesselDiameter);
                mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / mVesselDiameter;

                mTotalCrossSecArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2) / 4;

                mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * mVesselDiameter);
                mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;

                mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);

                // Droplets must fall through the gas space above the liquid. The minimum path is
                // gas velocity × fall time, e.g. 2 m/s × (1.5 m / 0.5 m/s) = 6 m.
                mDropletSettlingHeight = mVesselDiameter - (mLiquidLevel * mVesselDiameter);
                mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);
                mDropletSettlingTime = mDropletSettlingHeight / mSettlingVelocity;

                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                return (mMinimumGasFlowPath - mGasFlowPath);
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD minimum gas flow path calculation for fixed diameter failed", Ex));
            }
		}

		/// <summary>
		/// Finds the diameter for a fixed L/D. First, the diameter at which that L/D exactly stores
		/// the liquid is root-solved. If droplet settling then needs a longer gas path, the
		/// diameter is increased by a second root search between that diameter and the upper limit.
		/// </summary>
		private double Sizing_VesselDiameter()
		{
			UnaryFunction f = new UnaryFunction(CalculateLoverDErrorForDiameter);
			UnaryFunction g = new UnaryFunction(CalculateGFPErrorForDiameter);

			int ITMAX = 1000;
			double TempLow = Constants.Defines.UNKNOWN;
			double TempHigh = Constants.Defines.UNKNOWN;
			BrentRootFinder BrentFunction = new BrentRootFinder(f, ITMAX, xacc);
			BrentRootFinder BrentFunctionGasFlowPath = new BrentRootFinder(g, ITMAX, xacc);
			double RootValue = Constants.Defines.UNKNOWN;

            try
            {
                Initialise();

                mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;

                // The specified L/D is saved because each evaluation of
                // CalculateLoverDErrorForDiameter overwrites mLoverD through
                // CalculateMinimumLOverD.
                mInitialLoverD = mLoverD;

                TempLow = DIAMETER_LOWER_LIMIT;
                TempHigh = DIAMETER_UPPER_LIMIT;
                RootValue = BrentFunction.Solve(TempLow, TempHigh, false);
                mVesselDiameter = RootValue;

                // Uses whatever mLoverD the first solve's last evaluation left, together with the
                // solved diameter, to test whether the gas flow path is long enough.
                CalculateGFPErrorForDiameter(mVesselDiameter);
                if (mMinimumGasFlowPath > mGasFlowPath)
                {
                    TempLow = mVesselDiameter;
                    TempHigh = DIAMETER_UPPER_LIMIT;
                    RootValue = BrentFunctionGasFlowPath.Solve(TempLow, TempHigh, false);
                    mVesselDiameter = RootValue;
                }



                mSufficientCapacity = true;

                // Same reporting step as in Sizing_LoverD: full vessel volume, half gas flow for
                // superficial velocity, and half the flow path.
                mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                mGasSuperficialVelocity = mGasMassFlowRate / 2 / (mGasDensity * mGasCrossSecArea);
                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;
                mGasFlowPath = mGasFlowPath / 2;

                return mVesselDiameter;
            }

            catch (fsexFlaresimException Ex)
            {
                mSufficientCapacity = false;
                throw Ex;
            }
            catch 
            {
                mSufficientCapacity = false;
                throw (new fsexFlaresimException("KOD sizing calculation for fixed L/D failed. \nThis is most likely due to an unrealistic length required"));
            }
		}

		/// <summary>
		/// Root function for the second diameter solve, mirroring CalculateGFPErrorForLoverD. It
		/// also writes the trial diameter into mVesselDiameter first, because
		/// CalculateLiquidVolume, CalculateLiquidHeight and FractionalLiquidArea read that field.
		/// </summary>
		private double CalculateGFPErrorForDiameter(double DiameterRet)
		{
            try
            {
                mVesselDiameter = DiameterRet;
                mVesselLength = DiameterRet * mLoverD;
                mVesselLengthTanTan = DiameterRet * mLoverD;

                mGasFlowPath = (mVesselLengthTanTan - (mInletNozzleDiameter + 3 * mOutletNozzleDiameter));

                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * DiameterRet);
                mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / DiameterRet;

                mTotalCrossSecArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2) / 4;

                mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * DiameterRet);
                mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;

                mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);

                mDropletSettlingHeight = DiameterRet - (mLiquidLevel * DiameterRet);
                mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);
                mDropletSettlingTime = mDropletSettlingHeight / mSettlingVelocity;

                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                return (mMinimumGasFlowPath - mGasFlowPath);
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD minimum gas flow path calculation for fixed L/D failed", Ex));
            }
		}

		/// <summary>
		/// Returns the L/D whose cylindrical shell, together with the heads, holds the net liquid
		/// inflow between the initial and the maximum allowed level. It sets mVesselDiameter,
		/// mVesselLength and mLoverD as side effects.
		/// </summary>
		private double CalculateMinimumLOverD(double VDiameter)
		{
			double InitialTotalLiquidVolume = Constants.Defines.UNKNOWN;
			double NecessaryVolume = Constants.Defines.UNKNOWN;
			double MinVesselLength = Constants.Defines.UNKNOWN;
			double InitialTotalFracLiquidArea = Constants.Defines.UNKNOWN;
			double MaxTotalFracLiquidArea = Constants.Defines.UNKNOWN;

            try
            {
                mVesselDiameter = VDiameter;
                InitialTotalLiquidVolume = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(mInitialLiquidLevel * VDiameter, VDiameter);
                InitialTotalFracLiquidArea = FractionalLiquidArea(mInitialLiquidLevel * VDiameter);

                double MaxTotalLiquidVolume = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(mMaximumAllowedLiquidLevel * VDiameter, VDiameter);
                MaxTotalFracLiquidArea = FractionalLiquidArea(mMaximumAllowedLiquidLevel * VDiameter);

                // The heads supply part of the volume between the two levels. MinVesselLength is
                // the remaining volume the shell must provide, not a length.
                NecessaryVolume = MaxTotalLiquidVolume - InitialTotalLiquidVolume;
                MinVesselLength = mHoldUpLiquidVolume - mPumpOutLiquidVolume - NecessaryVolume;

                // Shell length is the volume over the cross-section slice between levels. For
                // example, 3.1416 m³ with D = 2 m and an area-fraction difference of 0.5 gives 4 ×
                // 3.1416 / (π × 4 × 0.5) = 2 m, so L/D is 1.
                mVesselLength = (4 * MinVesselLength) / (System.Math.PI * System.Math.Pow(VDiameter, 2) * (MaxTotalFracLiquidArea - InitialTotalFracLiquidArea));
                mLoverD = mVesselLength / VDiameter;

                return mLoverD;
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD minimum vessel length calculation for fixed diameter failed", Ex));
            }
		}

		/// <summary>
		/// Root function for the first diameter solve. It is zero where the specified L/D equals
		/// the minimum L/D needed to store the liquid at the trial diameter.
		/// </summary>
		private double CalculateLoverDErrorForDiameter(double VDiameter)
		{
            try
            {
                return (mInitialLoverD - CalculateMinimumLOverD(VDiameter));
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD minimum vessel length calculation for fixed diameter failed", Ex));
            }
		}

		/// <summary>
		/// Liquid volume at a given height is the heads contribution plus the wetted fraction of
		/// the cylinder, using the current mVesselDiameter and mVesselLength.
		/// </summary>
		public override double CalculateLiquidVolume(double LiquidHeight)
		{
            try
            {
                return (mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(LiquidHeight, mVesselDiameter) + (System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mVesselLength * FractionalLiquidArea(LiquidHeight)) / 4);
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD liquid volume calculation failed", Ex));
            }
		}

		/// <summary>
		/// Inverts CalculateLiquidVolume by a root search over heights from 0 to the diameter. The
		/// target volume is passed through the mSolverLiquidVolume field because the delegate takes
		/// a single argument, so the result is in the same units as the diameter.
		/// </summary>
		public override double CalculateLiquidHeight(double Volume)
		{
			UnaryFunction f = new UnaryFunction(CalculateVolErrorForLiquidHeight);

			int ITMAX = 1000;
			double TempLow = Constants.Defines.UNKNOWN;
			double TempHigh = Constants.Defines.UNKNOWN;
			BrentRootFinder BrentFunction = new BrentRootFinder(f, ITMAX, xacc);

			mSolverLiquidVolume = Volume;

            try
            {
                TempLow = LIQUID_HEIGHT_LOWER_LIMIT;
                TempHigh = mVesselDiameter;

                return BrentFunction.Solve(TempLow, TempHigh, false);
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD liquid height calculation failed", Ex));
            }
		}

		/// <summary>
		/// Same formula as CalculateLiquidVolume, offset by the target so that the root is the
		/// matching height.
		/// </summary>
		private double CalculateVolErrorForLiquidHeight(double LiqHeightRet)
		{
            try
            {
                return (mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(LiqHeightRet, mVesselDiameter) + (System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mVesselLength * FractionalLiquidArea(LiqHeightRet)) / 4 - mSolverLiquidVolume);
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD liquid height calculation failed", Ex));
            }
		}

		/// <summary>
		/// Wetted fraction of the circular cross-section at a liquid height. At height 0 the angle
		/// is 0 and the result is 0. At half the diameter, atan(1) gives π/2 and the result is 0.5.
		/// At the full diameter, 1/0 becomes infinity, the angle is π and the result is about 1.
		/// </summary>
		private double FractionalLiquidArea(double LiquidHeight)
		{
			double Teta = Constants.Defines.UNKNOWN;

            try
            {
                Teta = 2 * System.Math.Atan(1 / System.Math.Pow(mVesselDiameter / LiquidHeight - 1, 0.5));
                return ((Teta - System.Math.Sin(Teta) * System.Math.Cos(Teta)) / System.Math.PI);
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD fractional liquid area calculation failed", Ex));
            }
		}


		/// <summary>
		/// Rates a vessel of given diameter and length. It works out the liquid level or the
		/// hold-up time, whichever was not given, then checks the volume against the maximum
		/// allowed level. It returns the droplet size that settles within the gas flow path, or
		/// leaves mDropletSize unchanged when capacity is insufficient.
		/// </summary>
		public double Rating()
		{
			double MaxCalculatedLiquidVolume = Constants.Defines.UNKNOWN;

            try
            {
                if (mLiquidLevel < mInitialLiquidLevel & mLiquidLevel != Constants.Defines.UNKNOWN)
                {
                    throw (new fsexFlaresimException("KOD rating calculation failed. \nInput liquid level cannot be lower than initial liquid level"));
                }

                Initialise();

                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * mVesselDiameter);

                // In rating, the given length is treated as the tan-tan length.
                mLoverD = mVesselLength / mVesselDiameter;

                mVesselLengthTanTan = mVesselLength;

                mGasFlowPath = (mVesselLengthTanTan - (mInletNozzleDiameter + 3 * mOutletNozzleDiameter));

                if (mGasFlowPath < 0)
                {
                    throw (new fsexFlaresimException("KOD rating calculation failed. \nMinimum gas flow path exceeded."));
                }

                // With no level given, the level follows from the hold-up volume. It is only
                // solved when the liquid fits in the full vessel; otherwise mLiquidLevel stays
                // unknown and the capacity check below decides.
                if (mLiquidLevel == Constants.Defines.UNKNOWN)
                {
                    mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                    mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;

                    mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                    if (mTotalLiquidVolume < 0)
                    {
                        throw (new fsexFlaresimException("KOD rating calculation failed. \nHoldup time cannot be calculated, vessel will be empty during the relief"));
                    }
                    if (mTotalLiquidVolume <= CalculateLiquidVolume(mVesselDiameter))
                    {
                        mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / mVesselDiameter;
                    }
                }
                else
                {
                    // The hold-up time divides by the net inflow, so a pump-out equal to or above
                    // the inlet flow would give a zero or negative divisor.
                    if (mPumpOutMassFlowRate >= mLiquidMassFlowRate)
                    {
                        throw (new fsexFlaresimException("KOD rating calculation failed. \nHoldup time cannot be calculated, pumpout liquid flow cannot be equal or greater than inlet flow when the liquid level is specified"));
                    }

                    mTotalLiquidVolume = CalculateLiquidVolume(mLiquidLevel * mVesselDiameter);
                    // Hold-up time is the mass added above the slop level over the net inflow,
                    // e.g. 800 kg/m³ × 1.2 m³ / (2 − 0.4) kg/s = 600 s.
                    mLiquidHoldUpTime = mLiquidDensity * (mTotalLiquidVolume - mSlopDrainLiquidVolume) / (mLiquidMassFlowRate - mPumpOutMassFlowRate);
                    mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                    mHoldUpLiquidVolume = mTotalLiquidVolume - mSlopDrainLiquidVolume + mPumpOutLiquidVolume;
                }

                MaxCalculatedLiquidVolume = CalculateLiquidVolume(mMaximumAllowedLiquidLevel * mVesselDiameter);
                if (mTotalLiquidVolume <= MaxCalculatedLiquidVolume)
                {
                    mSufficientCapacity = true;

                    // Extra time is how long the remaining volume up to the maximum level takes to
                    // fill at the net inflow.
                    mExtraTimeLiquidHoldUp = ((MaxCalculatedLiquidVolume - mTotalLiquidVolume) * mLiquidDensity) / (mLiquidMassFlowRate - mPumpOutMassFlowRate);
                    mTotalCrossSecArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2) / 4;
                    mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * mVesselDiameter);
                    mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;
                    mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);
                    mDropletSettlingHeight = mVesselDiameter - (mLiquidLevel * mVesselDiameter);
                    // Rating reverses the sizing logic. Gas residence time over the full flow path
                    // sets the settling time, the required settling velocity follows from the
                    // settling height, and the settling model turns that velocity into a droplet
                    // size.
                    mDropletSettlingTime = mGasFlowPath / mGasSuperficialVelocity;
                    mSettlingVelocity = mDropletSettlingHeight / mDropletSettlingTime;
                    mDropletSize = mSettlingVelocityCalculator.CalculateDropletSize(mSettlingVelocity);

                    mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                    // Reporting step matching the sizing paths: half gas flow for superficial
                    // velocity and half the flow path, applied after the droplet size is computed
                    // from the full values.
                    mGasSuperficialVelocity = mGasMassFlowRate / 2 / (mGasDensity * mGasCrossSecArea);
                    mGasFlowPath = mGasFlowPath / 2;

                    return mDropletSize;
                }
                else
                {
                    mSufficientCapacity = false;
                    mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                    return mDropletSize;
                }
            }
            catch (fsexFlaresimException Ex)
            {
                throw Ex;
            }
            catch (Exception Ex)
            {
                throw (new fsexFlaresimException("KOD rating calculation failed", Ex));
            }
		}
	}
}
