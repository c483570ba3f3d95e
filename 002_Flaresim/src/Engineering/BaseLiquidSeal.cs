/*
 * Holds the inputs and calculated results for a liquid seal drum, and supplies the shared
 * calculations on which derived classes build DoRating and DoSizing; both do nothing here. Static
 * helpers convert seal pressure drop to seal depth and vacuum capacity to dip-leg height, and
 * back, through the hydrostatic product density × GRAVCONST. Dip-leg liquid volume is either a
 * plain cylinder or a shorter cylinder plus an elbow section. Elbow volume comes from trapezoidal
 * integration of CalculateElbowSection. Elbow height from volume is found by a root search over
 * that volume function, with private solver fields carrying extra inputs into the one-argument
 * delegates.
 */
using System;
using Flaresim.Math;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    public abstract class BaseLiquidSeal : IBaseLiquidSeal
    {
        #region Fields
        //Fields designated as protected to be inherited.
        //Other field designations to be flexible and allow user decision.
        protected double mVesselLength = Constants.Defines.UNKNOWN;
        protected double mVesselDiameter = Constants.Defines.UNKNOWN;
        protected double mLoverD = Constants.Defines.UNKNOWN;
        protected double mVesselLengthTanTan = Constants.Defines.UNKNOWN;

        protected double mSealDP = Constants.Defines.UNKNOWN;
        protected double mUSVacuumCapacity = Constants.Defines.UNKNOWN;
        protected double mSealDepth = Constants.Defines.UNKNOWN;
        protected double mDipLegHeight = Constants.Defines.UNKNOWN;
        protected double mDistDipLegtoDrumBot = Constants.Defines.UNKNOWN;
        protected double mDisSpaceMultiplier = Constants.Defines.UNKNOWN;

        protected double mHeaderDiameter = Constants.Defines.UNKNOWN;
        protected double mHeaderWallThickness = Constants.Defines.UNKNOWN;
        protected bool mElbowCritEnabled = false;
        protected double mElbowRadius = Constants.Defines.UNKNOWN;
        /// <summary>
        /// Set by ElbowLiquidVolumeCalculator to ElbowRadius + HeaderWallThickness + HeaderDiameter
        /// / 2 and read by CalculateElbowSection; ElbowRadius 0.3, wall 0.01 and diameter 0.2 give
        /// 0.41.
        /// </summary>
        protected double mR = Constants.Defines.UNKNOWN;
        /// <summary>
        /// Set by ElbowLiquidVolumeCalculator to HeaderDiameter / 2, without the wall thickness.
        /// </summary>
        protected double mr = Constants.Defines.UNKNOWN;
        protected bool mHeaderOnTop = true;

        protected bool mDropletCritEnabled = false;
        protected double mDropletSize = Constants.Defines.UNKNOWN;
        protected double mGasDensity = Constants.Defines.UNKNOWN;
        protected double mLiquidDensity = Constants.Defines.UNKNOWN;
        protected double mGasViscosity = Constants.Defines.UNKNOWN;
        protected double mGasMassFlowRate = Constants.Defines.UNKNOWN;

        protected double mInletNozzleDiameter = Constants.Defines.UNKNOWN;
        protected double mOutletNozzleDiameter = Constants.Defines.UNKNOWN;
        protected double mFractDistInNoztoVtan = Constants.Defines.UNKNOWN;

        //Calculated variables
        protected double mVesselLiquidHeight = Constants.Defines.UNKNOWN;
        protected double mLiquidLevel = Constants.Defines.UNKNOWN;

        protected double mVesselLiquidVolume = Constants.Defines.UNKNOWN;
        protected double mElbowLiquidVolume = Constants.Defines.UNKNOWN;
        protected double mElbowLiquidHeight = Constants.Defines.UNKNOWN;
        protected double mElbowLHtoHeaderBot = Constants.Defines.UNKNOWN;
        protected double mDipLegVolume = Constants.Defines.UNKNOWN;
        protected double mAvailLiqVolforDL = Constants.Defines.UNKNOWN;
        protected double mDipLegLiquidHeight = Constants.Defines.UNKNOWN;
        protected double mHeaderCrossSecArea = Constants.Defines.UNKNOWN;

        protected double mVesselTotalCrossSecArea = Constants.Defines.UNKNOWN;
        protected double mMinGasFlowArea = Constants.Defines.UNKNOWN;
        protected double mGasFlowArea = Constants.Defines.UNKNOWN;

        protected double mMinGasSpaceHeight = Constants.Defines.UNKNOWN;
        protected double mGasSpaceHeight = Constants.Defines.UNKNOWN;

        protected double mMinVesselLength = Constants.Defines.UNKNOWN;
        protected double mMinVesselDiameter = Constants.Defines.UNKNOWN;
        protected bool mSufficientSize = false;

        protected double mGasSuperficialVelocity = Constants.Defines.UNKNOWN;
        protected double mDropletSettlingHeight = Constants.Defines.UNKNOWN;
        protected double mSettlingVelocity = Constants.Defines.UNKNOWN;
        protected double mDropletSettlingTime = Constants.Defines.UNKNOWN;

        //Var reported in the Flaresim output report, but actual not used for sizing
        protected double mMinimumGasFlowPath = Constants.Defines.UNKNOWN;
        protected double mGasFlowPath = Constants.Defines.UNKNOWN;

        /// <summary>
        /// Any BaseHeadType, such as EllipHeads or FlatHeads, can be placed here through
        /// HeadsLiquidCalculator.
        /// </summary>
        protected BaseHeadType mHeadsLiquidCalculator;
        protected BaseSettlingVelocity mSettlingVelocityCalculator;

        /// <summary>
        /// Target volume subtracted inside ElbowLiquidVolumeCalculator so that function returns a
        /// residual; it is 0 until ElbowLiquidHeightCalculator sets it, and being private and
        /// assigned nowhere else it keeps the last target for all later calls.
        /// </summary>
        private double SolverElbowLiquidVolume = 0;
        /// <summary>
        /// Carries mR − mr − ElbowLH from ElbowLiquidVolumeCalculator into CalculateElbowSection,
        /// which as a UnaryFunction receives only the integration variable y.
        /// </summary>
        private double SolverHeightParameter = 0;

        #endregion

        #region Properties
        #region Dimensions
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
        public double VesselLengthTanTan
        {
            get { return mVesselLengthTanTan; }
        }
        #endregion

        #region Operating Conditions
        public double SealDP
        {
            get { return mSealDP; }
            set { mSealDP = value; }
        }
        public double USVacuumCapacity
        {
            get { return mUSVacuumCapacity; }
            set { mUSVacuumCapacity = value; }
        }
        public double SealDepth
        {
            get { return mSealDepth; }
            set { mSealDepth = value; }
        }
        public double DipLegHeight
        {
            get { return mDipLegHeight; }
            set { mDipLegHeight = value; }
        }
        public double DistDipLegtoDrumBot
        {
            get { return mDistDipLegtoDrumBot; }
            set { mDistDipLegtoDrumBot = value; }
        }
        public double DisSpaceMultiplier
        {
            get { return mDisSpaceMultiplier; }
            set { mDisSpaceMultiplier = value; }
        }
        #endregion

        #region Header Parameters && Elbow Criteria
        public double HeaderDiameter
        {
            get { return mHeaderDiameter; }
            set { mHeaderDiameter = value; }
        }
        public double HeaderWallThickness
        {
            get { return mHeaderWallThickness; }
            set { mHeaderWallThickness = value; }
        }
        public bool ElbowCritEnabled
        {
            get { return mElbowCritEnabled; }
            set { mElbowCritEnabled = value; }
        }
        public double ElbowRadius
        {
            get { return mElbowRadius; }
            set { mElbowRadius = value; }
        }
        public bool HeaderOnTop
        {
            get { return mHeaderOnTop; }
            set { mHeaderOnTop = value; }
        }
        #endregion

        #region Sizing Criteria
        public bool DropletCritEnabled
        {
            get { return mDropletCritEnabled; }
            set { mDropletCritEnabled = value; }
        }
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
        public double LiquidDensity
        {
            get { return mLiquidDensity; }
            set { mLiquidDensity = value; }
        }
        public double GasViscosity
        {
            get { return mGasViscosity; }
            set { mGasViscosity = value; }
        }
        public double GasMassFlowRate
        {
            get { return mGasMassFlowRate; }
            set { mGasMassFlowRate = value; }
        }
        #endregion

        #region Nozzle Diameters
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
        public double FractDistInNoztoVtan
        {
            get { return mFractDistInNoztoVtan; }
            set { mFractDistInNoztoVtan = value; }
        }
        #endregion

        /// <summary>
        /// The only calculated result here with a public setter; the others are read-only and
        /// change only through their protected fields.
        /// </summary>
        public double VesselLiquidHeight
        {
            get { return mVesselLiquidHeight; }
            set { mVesselLiquidHeight = value; }
        }
        public double VesselLiquidVolume
        {
            get { return mVesselLiquidVolume; }
        }
        public double DipLegVolume
        {
            get { return mDipLegVolume; }
        }
        public double DipLegLiquidHeight
        {
            get { return mDipLegLiquidHeight; }
        }
        public double HeaderCrossSecArea
        {
            get { return mHeaderCrossSecArea; }
        }
        public double VesselTotalCrossSecArea
        {
            get { return mVesselTotalCrossSecArea; }
        }
        public double MinGasFlowArea
        {
            get { return mMinGasFlowArea; }
        }
        public double GasFlowArea
        {
            get { return mGasFlowArea; }
        }
        public double MinGasSpaceHeight
        {
            get { return mMinGasSpaceHeight; }
        }
        public double GasSpaceHeight
        {
            get { return mGasSpaceHeight; }
        }
        public double MinVesselLength
        {
            get { return mMinVesselLength; }
        }
        public double MinVesselDiameter
        {
            get { return mMinVesselDiameter; }
        }
        public bool SufficientSize
        {
            get { return mSufficientSize; }
        }
        public double GasSuperficialVelocity
        {
            get { return mGasSuperficialVelocity; }
        }
        public double DropletSettlingHeight
        {
            get { return mDropletSettlingHeight; }
        }
        public double SettlingVelocity
        {
            get { return mSettlingVelocity; }
        }
        public double DropletSettlingTime
        {
            get { return mDropletSettlingTime; }
        }
        public double MinimumGasFlowPath
        {
            get { return mMinimumGasFlowPath; }
        }
        public double GasFlowPath
        {
            get { return mGasFlowPath; }
        }

        public BaseHeadType HeadsLiquidCalculator
        {
            get { return mHeadsLiquidCalculator; }
            set { mHeadsLiquidCalculator = value; }
        }
        public BaseSettlingVelocity SettlingVelocityCalculator
        {
            get { return mSettlingVelocityCalculator; }
            set { mSettlingVelocityCalculator = value; }
        }

        #endregion

        #region Methods

        //Calculation methods for formerly hidden Sel-Y modelling variables
        //These are static so can be accessed independent of instance
        public static double SealDepthFromSealDP(double LiquidDensity, double SealDP)
        {
            // Depth = SealDP / (LiquidDensity × GRAVCONST), the inverse of SealDPFromSealDepth;
            // SealDP 2000 at density 1000 gives 2 / GRAVCONST. A zero density yields infinity or
            // NaN in double arithmetic rather than an exception, so the catch does not fire for
            // it.
            try { return SealDP / (LiquidDensity * Constants.Defines.GRAVCONST); }
            catch (Exception ex) { throw new fsexFlaresimException("Liquid seal depth calculations failed", ex); }
        }
        public static double SealDPFromSealDepth(double LiquidDensity, double SealDepth)
        {
            // Pressure of the seal column, depth × density × GRAVCONST; passing the result back
            // into SealDepthFromSealDP returns the original depth.
            try { return SealDepth * LiquidDensity * Constants.Defines.GRAVCONST; }
            catch (Exception ex) { throw new fsexFlaresimException("Liquid seal pressure drop calculations failed", ex); }
        }
        public static double SealDipLegHeightFromUSVacuumCapacity(double LiquidDensity, double USVacuumCapacity)
        {
            // Same hydrostatic relation as SealDepthFromSealDP, giving the liquid column that
            // balances the vacuum capacity; USVacuumCapacityFromDipLegHeight is its inverse.
            try { return USVacuumCapacity / (LiquidDensity * Constants.Defines.GRAVCONST); }
            catch (Exception ex) { throw new fsexFlaresimException("Seal dipleg height calculations failed", ex); }
        }
        public static double USVacuumCapacityFromDipLegHeight(double LiquidDensity, double DipLegHeight)
        {
            try { return DipLegHeight * LiquidDensity * Constants.Defines.GRAVCONST; }
            catch (Exception ex) { throw new fsexFlaresimException("Seal US vacuum capacity calculations failed", ex); }
        }

        public double DipLegVolumeCalculatorNoElbow(double LiquidDensity, double DipLegHeight, double HeaderDiameter)
        {
            // Straight cylinder of the header bore, π·D²/4 × height; D 0.2 and height 3 give about
            // 0.0942.
            try { return System.Math.PI * System.Math.Pow(HeaderDiameter, 2) / 4 * DipLegHeight; }
            catch (Exception ex) { throw new fsexFlaresimException("Seal dipleg liquid volume calculations failed", ex); }
        }
        public double DipLegVolumeCalculatorWithElbow(double LiquidDensity, double DipLegHeight, double HeaderDiameter, double ElbowLHtoHeaderBot)
        {
            try
            {
                // Runs first so mElbowLiquidVolume, mR and mr hold values for this
                // ElbowLHtoHeaderBot; its residual return value is discarded and only the stored
                // volume is used below.
                ElbowLiquidVolumeCalculator(ElbowLHtoHeaderBot);
                // The straight part is shortened by the elbow height, and its area comes from the
                // mHeaderDiameter field; D 0.2, DipLegHeight 3 and ElbowLHtoHeaderBot 0.5 give
                // about 0.0785 plus the elbow volume.
                return System.Math.PI * System.Math.Pow(mHeaderDiameter, 2) / 4 * (DipLegHeight - ElbowLHtoHeaderBot) + mElbowLiquidVolume;
            }
            catch (Exception ex) { throw new fsexFlaresimException("Seal dipleg liquid volume calculations failed", ex); }
        }
        public double ElbowLiquidVolumeCalculator(double ElbowLH)
        {
            // The integrand is bound as a one-argument delegate, which is why mR, mr and
            // SolverHeightParameter must be set in fields below before qtrap runs.
            UnaryFunction func = new UnaryFunction(CalculateElbowSection);
            double lower = Constants.Defines.UNKNOWN;
            double upper = Constants.Defines.UNKNOWN;
            int N = 20; double e = 0.00001;
            var L = new TrapezoidalIntegration(func, lower, upper, N, e);

            double result = Constants.Defines.UNKNOWN;
            try
            {
                mR = ElbowRadius + mHeaderWallThickness + mHeaderDiameter / 2;
                mr = HeaderDiameter / 2;
                // Vertical offset read by the section formula: mR 0.41, mr 0.1 and ElbowLH 0.2
                // give 0.11, and it reaches 0 when ElbowLH equals mR − mr.
                SolverHeightParameter = mR - mr - ElbowLH;
                // Values that generics.IsZero accepts as zero are snapped to exactly 0 before the
                // integrand reads them.
                if (generics.IsZero(SolverHeightParameter)) SolverHeightParameter = 0;

                // The integrand depends on y only through y², so integrating from 0 to mr and
                // doubling covers the full width −mr to mr; its leading term alone would give
                // π²·mR·mr²/2, about 0.0247 for mR 0.5 and mr 0.1, and ElbowDifference is
                // subtracted from that.
                mElbowLiquidVolume = 2 * L.qtrap(func, 0 * mr, 1 * mr, N, e);
                // Returns volume minus SolverElbowLiquidVolume so ElbowLiquidHeightCalculator can
                // search for its zero; with that target at 0 the return is just the volume, and an
                // exact zero becomes 1e-10.
                result = mElbowLiquidVolume - SolverElbowLiquidVolume;
                if (result == 0) result = 0.0000000001;
                return result;
            }
            catch (Exception ex) { throw new fsexFlaresimException("Elbow volume calculations failed", ex); }
        }
        
        /// <summary>
        /// Integrand at horizontal offset y, built on the chord half-height √(mr² − y²); it needs
        /// mR, mr and SolverHeightParameter set beforehand and |y| ≤ mr, since a larger |y| makes
        /// the square roots NaN.
        /// </summary>
        private double CalculateElbowSection(double y)
        {
            double y1t = Constants.Defines.UNKNOWN, y1b = Constants.Defines.UNKNOWN,
                   y2t = Constants.Defines.UNKNOWN, y2b = Constants.Defines.UNKNOWN;
            double th1t = Constants.Defines.UNKNOWN,
                   th2t = Constants.Defines.UNKNOWN, th2b = Constants.Defines.UNKNOWN;
            double m2t = Constants.Defines.UNKNOWN, m2b = Constants.Defines.UNKNOWN;
            double c1 = Constants.Defines.UNKNOWN;
            try
            {
                // Top pair: y1t and y2t feed an angle θ = 2·atan(1/√(y2/y1 − 1)), and (θ −
                // sinθ·cosθ)/(2π) scales the area π·y2²/4 of a circle of diameter y2.
                y1t = mr + System.Math.Sqrt(System.Math.Pow(mr, 2) - System.Math.Pow(y, 2)) + SolverHeightParameter;
                y2t = 2 * mR + 2 * System.Math.Sqrt(System.Math.Pow(mr, 2) - System.Math.Pow(y, 2));
                th1t = 2 * System.Math.Atan(1 / System.Math.Sqrt((y2t / y1t - 1)));
                c1 = (th1t - System.Math.Sin(th1t) * System.Math.Cos(th1t)) * 0.5 / System.Math.PI;
                m2t = System.Math.PI / 4 * System.Math.Pow(y2t, 2);

                // Bottom pair uses the same formula with the chord height subtracted; when y1b is
                // 0 the ratio is infinite and the angle comes out 0 in double arithmetic instead
                // of throwing.
                y1b = y1t - 2 * System.Math.Sqrt(System.Math.Pow(mr, 2) - System.Math.Pow(y, 2));
                y2b = 2 * mR - 2 * System.Math.Sqrt(System.Math.Pow(mr, 2) - System.Math.Pow(y, 2));
                th2t = 2 * System.Math.Atan(1 / System.Math.Sqrt((y2b / y1b - 1)));
                th2b = (th2t - System.Math.Sin(th2t) * System.Math.Cos(th2t)) * 0.5 / System.Math.PI;
                m2b = System.Math.PI / 4 * System.Math.Pow(y2b, 2);

                // At y = mr the chord height is 0, so the top and bottom pairs coincide,
                // ElbowDifference is 0 and the integrand falls to 0 at the pipe wall.
                double ElbowDifference = c1 * m2t - th2b * m2b;
                return System.Math.PI * mR * System.Math.Sqrt(System.Math.Pow(mr, 2) - System.Math.Pow(y, 2)) - ElbowDifference;
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception ex) { throw new fsexFlaresimException("Elbow section calculation failed", ex); }
        }
        public virtual double ElbowLiquidHeightCalculator(double ElbowLV)
        {
            UnaryFunction func = new UnaryFunction(ElbowLiquidVolumeCalculator);
            double minLimit = Constants.Defines.UNKNOWN;
            double maxLimit = Constants.Defines.UNKNOWN;
            int maxIterations = 1000; double eps = 0.0000000001;
            BrentRootFinder Solver = new BrentRootFinder(func, maxIterations, eps);

            try
            {
                // Setting the target first turns ElbowLiquidVolumeCalculator into volume minus
                // ElbowLV, whose root is the wanted height; the target stays set afterwards and
                // shifts the return value, though not mElbowLiquidVolume, of later direct calls.
                SolverElbowLiquidVolume = ElbowLV;
                minLimit = 0.0000000001;
                // The search is bracketed between 1e-10 and mElbowLHtoHeaderBot, which must
                // already hold a positive height since it starts as UNKNOWN; every trial height
                // also overwrites mR, mr, SolverHeightParameter and mElbowLiquidVolume.
                maxLimit = mElbowLHtoHeaderBot;
                return Solver.Solve(minLimit, maxLimit, false);
            }
            catch (fsexFlaresimException ex) { throw ex; }
            catch (Exception ex) { throw new fsexFlaresimException("Elbow liquid height calculation failed", ex); }
        }

        public static double CalculateSealDrumLiquidHeight(double SealDepth, double DistDipLegtoDrumBot)
        {
            // Seal depth plus the gap below the dip-leg end; depth 0.3 and gap 0.15 give 0.45.
            try { return SealDepth + DistDipLegtoDrumBot; }
            catch (Exception ex) { throw new fsexFlaresimException("Seal drum liquid height calculations failed", ex); }
        }
        #endregion

        /// <summary>
        /// Empty hooks for derived seals; until overridden, the calculated fields keep their
        /// UNKNOWN starting values.
        /// </summary>
        virtual public void DoRating() { }
        virtual public void DoSizing() { }
    }
}
