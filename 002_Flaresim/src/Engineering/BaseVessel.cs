/*
 * Holds the inputs, intermediate values and results for sizing or rating a vessel as public
 * read-write properties over protected fields, with every double starting at
 * Constants.Defines.UNKNOWN. Nozzle diameter and velocity are converted through the circular area
 * π·D²/4. A static correlation gives a maximum gas velocity from liquid and gas properties.
 * CalculateLiquidVolume, CalculateLiquidHeight, DoRating and DoSizing return UNKNOWN or do nothing
 * until a derived vessel overrides them. Head volume and settling velocity are supplied by
 * plugged-in BaseHeadType and BaseSettlingVelocity objects.
 */
using System;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    /// <summary>
    /// Unlike BaseLiquidSeal, results such as TotalCrossSecArea, SufficientCapacity and
    /// VesselVolume have public setters, so callers as well as derived classes can overwrite them.
    /// </summary>
    public abstract class BaseVessel : IBaseVessel
    {
        #region Fields
        //Fields designated as protected to be inherited.
        //Other field designations to be flexible and user decision.
        protected bool mSufficientCapacity = new bool();

        /// <summary>
        /// Any BaseHeadType, such as EllipHeads or FlatHeads, can be assigned through
        /// HeadsLiquidVolumeCalculator to give the liquid volume held in the heads.
        /// </summary>
        protected BaseHeadType mHeadsLiquidVolumeCalculator;
        /// <summary>
        /// Any BaseSettlingVelocity implementation, which converts between droplet size and
        /// settling velocity.
        /// </summary>
        protected BaseSettlingVelocity mSettlingVelocityCalculator;

        protected double mDropletSize = Constants.Defines.UNKNOWN;
        protected double mGasDensity = Constants.Defines.UNKNOWN;
        protected double mGasViscosity = Constants.Defines.UNKNOWN;
        protected double mLiquidDensity = Constants.Defines.UNKNOWN;

        protected double mGasMassFlowRate = Constants.Defines.UNKNOWN;
        protected double mLiquidMassFlowRate = Constants.Defines.UNKNOWN;
        protected double mPumpOutMassFlowRate = Constants.Defines.UNKNOWN;

        protected double mLiquidHoldUpTime = Constants.Defines.UNKNOWN;
        protected double mLiquidLevel = Constants.Defines.UNKNOWN;
        protected double mInitialLiquidLevel = Constants.Defines.UNKNOWN;
        protected double mMaximumAllowedLiquidLevel = Constants.Defines.UNKNOWN;

        protected double mMaxInletNozzleVelocity = Constants.Defines.UNKNOWN;
        protected double mMaxOutletNozzleVelocity = Constants.Defines.UNKNOWN;
        protected double mInletNozzleDiameter = Constants.Defines.UNKNOWN;
        protected double mOutletNozzleDiameter = Constants.Defines.UNKNOWN;

        protected double mVesselLength = Constants.Defines.UNKNOWN;
        protected double mVesselDiameter = Constants.Defines.UNKNOWN;
        protected double mLoverD = Constants.Defines.UNKNOWN;
        protected double mInitialLoverD = Constants.Defines.UNKNOWN;
        protected double mVesselLengthTanTan = Constants.Defines.UNKNOWN;

        protected double mGasFlowPath = Constants.Defines.UNKNOWN;

        protected double mSlopDrainLiquidVolume = Constants.Defines.UNKNOWN;
        protected double mHoldUpLiquidVolume = Constants.Defines.UNKNOWN;
        protected double mPumpOutLiquidVolume = Constants.Defines.UNKNOWN;
        protected double mTotalLiquidVolume = Constants.Defines.UNKNOWN;
        protected double mSolverLiquidVolume = Constants.Defines.UNKNOWN;

        protected double mTotalCrossSecArea = Constants.Defines.UNKNOWN;
        protected double mLiquidCrossSecArea = Constants.Defines.UNKNOWN;
        protected double mGasCrossSecArea = Constants.Defines.UNKNOWN;
        protected double mGasSuperficialVelocity = Constants.Defines.UNKNOWN;

        protected double mDropletSettlingHeight = Constants.Defines.UNKNOWN;
        protected double mSettlingVelocity = Constants.Defines.UNKNOWN;
        protected double mDropletSettlingTime = Constants.Defines.UNKNOWN;

        protected double mMinimumGasFlowPath = Constants.Defines.UNKNOWN;
        protected double mMinimumVesselLength = Constants.Defines.UNKNOWN;

        protected double mExtraTimeLiquidHoldUp = Constants.Defines.UNKNOWN;
        protected double mVesselVolume = Constants.Defines.UNKNOWN;

        #endregion

        #region Properties

        #region Sizing Criteria

        public double DropletSize
        {
            get { return mDropletSize; }
            set { mDropletSize = value; }
        }
        public double GasDensity
        {
            get { return mGasDensity; }
            set { mGasDensity = value; }
        }
        public double GasViscosity
        {
            get { return mGasViscosity; }
            set { mGasViscosity = value; }
        }
        public double LiquidDensity
        {
            get { return mLiquidDensity; }
            set { mLiquidDensity = value; }
        }

        #endregion

        #region Mass Flow Rates

        public double GasMassFlowRate
        {
            get { return mGasMassFlowRate; }
            set { mGasMassFlowRate = value; }
        }
        public double LiquidMassFlowRate
        {
            get { return mLiquidMassFlowRate; }
            set { mLiquidMassFlowRate = value; }
        }
        public double PumpOutMassFlowRate
        {
            get { return mPumpOutMassFlowRate; }
            set { mPumpOutMassFlowRate = value; }
        }

        #endregion

        #region Operating Conditions

        public double LiquidHoldUpTime
        {
            get { return mLiquidHoldUpTime; }
            set { mLiquidHoldUpTime = value; }
        }
        public double LiquidLevel
        {
            get { return mLiquidLevel; }
            set { mLiquidLevel = value; }
        }
        public double InitialLiquidLevel
        {
            get { return mInitialLiquidLevel; }
            set { mInitialLiquidLevel = value; }
        }
        public double MaximumAllowedLiquidLevel
        {
            get { return mMaximumAllowedLiquidLevel; }
            set { mMaximumAllowedLiquidLevel = value; }
        }

        #endregion

        #region Nozzle Diameters
        public double MaxInletNozzleVelocity
        {
            get { return mMaxInletNozzleVelocity; }
            set { mMaxInletNozzleVelocity = value; }
        }
        public double MaxOutletNozzleVelocity
        {
            get { return mMaxOutletNozzleVelocity; }
            set { mMaxOutletNozzleVelocity = value; }
        }
        public double InletNozzleDiameter
        {
            get { return mInletNozzleDiameter; }
            set { mInletNozzleDiameter = value; }
        }
        public double OutletNozzleDiameter
        {
            get { return mOutletNozzleDiameter; }
            set { mOutletNozzleDiameter = value; }
        }

        #endregion

        #region Dimensions && Component Factors
        public double VesselLength
        {
            get { return mVesselLength; }
            set { mVesselLength = value; }
        }
        public double VesselDiameter
        {
            get { return mVesselDiameter; }
            set { mVesselDiameter = value; }
        }
        public double LoverD
        {
            get { return mLoverD; }
            set { mLoverD = value; }
        }
        public double InitialLoverD
        {
            get { return mInitialLoverD; }
            set { mInitialLoverD = value; }
        }
        public double VesselLengthTanTan
        {
            get { return mVesselLengthTanTan; }
            set { mVesselLengthTanTan = value; }
        }
        #endregion

        #region Rating
        public double GasFlowPath
        {
            get { return mGasFlowPath; }
            set { mGasFlowPath = value; }
        }
        public double SlopDrainLiquidVolume
        {
            get { return mSlopDrainLiquidVolume; }
            set { mSlopDrainLiquidVolume = value; }
        }
        public double HoldUpLiquidVolume
        {
            get { return mHoldUpLiquidVolume; }
            set { mHoldUpLiquidVolume = value; }
        }
        public double PumpOutLiquidVolume
        {
            get { return mPumpOutLiquidVolume; }
            set { mPumpOutLiquidVolume = value; }
        }
        public double TotalLiquidVolume
        {
            get { return mTotalLiquidVolume; }
            set { mTotalLiquidVolume = value; }
        }
        public double SolverLiquidVolume
        {
            get { return mSolverLiquidVolume; }
            set { mSolverLiquidVolume = value; }
        }
        public double TotalCrossSecArea
        {
            get { return mTotalCrossSecArea; }
            set { mTotalCrossSecArea = value; }
        }
        public double LiquidCrossSecArea
        {
            get { return mLiquidCrossSecArea; }
            set { mLiquidCrossSecArea = value; }
        }
        public double GasCrossSecArea
        {
            get { return mGasCrossSecArea; }
            set { mGasCrossSecArea = value; }
        }
        public double GasSuperficialVelocity
        {
            get { return mGasSuperficialVelocity; }
            set { mGasSuperficialVelocity = value; }
        }
        public double DropletSettlingHeight
        {
            get { return mDropletSettlingHeight; }
            set { mDropletSettlingHeight = value; }
        }
        public double SettlingVelocity
        {
            get { return mSettlingVelocity; }
            set { mSettlingVelocity = value; }
        }
        public double DropletSettlingTime
        {
            get { return mDropletSettlingTime; }
            set { mDropletSettlingTime = value; }
        }
        public double MinimumGasFlowPath
        {
            get { return mMinimumGasFlowPath; }
            set { mMinimumGasFlowPath = value; }
        }
        public double MinimumVesselLength
        {
            get { return mMinimumVesselLength; }
            set { mMinimumVesselLength = value; }
        }
        /// <summary>
        /// The backing field is initialised with new bool(), that is false, so a vessel reports
        /// insufficient capacity until something sets it.
        /// </summary>
        public bool SufficientCapacity
        {
            get { return mSufficientCapacity; }
            set { mSufficientCapacity = value; }
        }
        public double ExtraTimeLiquidHoldUp
        {
            get { return mExtraTimeLiquidHoldUp; }
            set { mExtraTimeLiquidHoldUp = value; }
        }
        #endregion

        #region Sizing
        public double VesselVolume
        {
            get { return mVesselVolume; }
            set { mVesselVolume = value; }
        }
        #endregion

        public BaseHeadType HeadsLiquidVolumeCalculator
        {
            get { return mHeadsLiquidVolumeCalculator; }
            set { mHeadsLiquidVolumeCalculator = value; }
        }

        public BaseSettlingVelocity SettlingVelocityCalculator
        {
            get{ return mSettlingVelocityCalculator; }
            set{mSettlingVelocityCalculator = value;}
        }

        #endregion

        #region Methods
        /// <summary>
        /// Diameter of a round nozzle carrying the flow at the given velocity, D = √(4Q / (π·v)); Q
        /// 1 and v 20 give about 0.2523. A zero velocity yields infinity and a negative ratio
        /// yields NaN in double arithmetic, and neither reaches the catch.
        /// </summary>
        virtual public double NozzleDiameterFromVelocity(double VolumetricFlowRate, double NozzleVelocity)
        {
            try { return System.Math.Pow(4 * VolumetricFlowRate / (System.Math.PI * NozzleVelocity), .5); }
            catch (Exception ex) { throw new fsexFlaresimException("KOD nozzle diameter calculations failed", ex); }
        }

        /// <summary>
        /// Inverse of NozzleDiameterFromVelocity, v = 4Q / (π·D²); Q 1 through D 0.2523 gives back
        /// about 20, and D 0 gives infinity rather than an exception.
        /// </summary>
        virtual public double NozzleVelocityFromDiameter(double VolumetricFlowRate, double NozzleDiameter)
        {
            try {return 4 * VolumetricFlowRate / (System.Math.PI * System.Math.Pow(NozzleDiameter, 2)); }
            catch (Exception ex) { throw new fsexFlaresimException("KOD nozzle velocity calculations failed", ex); }
        }

        /// <summary>
        /// Base versions return UNKNOWN for any input; a derived vessel overrides them with its own
        /// geometry.
        /// </summary>
        virtual public double CalculateLiquidVolume(double LiquidHeight) { return Constants.Defines.UNKNOWN; }
        virtual public double CalculateLiquidHeight(double Volume) { return Constants.Defines.UNKNOWN; }

        /// <summary>
        /// Empty hooks for derived vessels; the base versions leave every field as it is.
        /// </summary>
        virtual public void DoRating() { }
        virtual public void DoSizing() { }

        /// <summary>
        /// Static, so it needs no vessel instance; the density difference and GRAVCONST enter only
        /// through the property number, which both picks the formula and scales the first branch.
        /// </summary>
        public static double CalculateMaxGasVelocity(double LiquidDensity, double LiquidViscosity, double LiquidSurfaceTension, double GasDensity)
        {
            double PhysicalPropertyNumber = Constants.Defines.UNKNOWN;
            double MaxGasVelocity = Constants.Defines.UNKNOWN;
            try
            {
                // Property number = 0.001·μL / √(ρL·σ·√(σ / (GRAVCONST·(ρL − ρG)))). Equal
                // densities make the inner ratio infinite and the number 0, which takes the first
                // branch and returns 0. A gas density above the liquid density makes it NaN, which
                // fails the test and takes the second branch.
                PhysicalPropertyNumber = (0.001 * LiquidViscosity / System.Math.Pow(LiquidDensity * LiquidSurfaceTension * System.Math.Pow(LiquidSurfaceTension / (Constants.Defines.GRAVCONST * (LiquidDensity - GasDensity)), .5), .5));
                // Values up to and including 0.0667 scale with the number to the 0.8 power; since
                // 1000 × 0.0667^0.8 is about 114.6, both branches give nearly the same velocity at
                // the switch point and the result does not jump there.
                if (PhysicalPropertyNumber <= 0.0667)
                    MaxGasVelocity = 1000 * LiquidSurfaceTension / LiquidViscosity * System.Math.Pow(LiquidDensity / GasDensity, .5) * System.Math.Pow(PhysicalPropertyNumber, .8);
                else
                    MaxGasVelocity = 114.6 * LiquidSurfaceTension / LiquidViscosity * System.Math.Pow(LiquidDensity / GasDensity, .5);
                return MaxGasVelocity;
            }
            catch (Exception ex) { throw new fsexFlaresimException("KOD max gas velocity calculations failed", ex); }
        }
        #endregion
    }
}
