using System;
using System.Runtime.InteropServices;
using fswConstants = Flaresim.Constants.Defines;

namespace Flaresim.Engineering
{
    /// <summary>
    /// Base of the radiation methods: the tip, ambient and flow inputs, the pluggable exit
    /// velocity, fraction radiated, flame length and transmissivity calculators, and the flux
    /// result. Subclasses build the flame in PreCalculate and give the flux at a receptor in
    /// CalculateHeatFlux.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("2078D494-C511-46BE-91A6-19590D0E14C7")]
    public abstract class Radiation : ObjectBase, IRadiation
    {
        protected fswTip mTip;
        protected double mAirTemperature = fswConstants.UNKNOWN;
        protected double mAtmPressure = fswConstants.UNKNOWN;
        protected double mCpCv = fswConstants.UNKNOWN;
        protected double mFlameTemperature = fswConstants.UNKNOWN;
        protected double mInletPressure = fswConstants.UNKNOWN;
        protected double mInletTemperature = fswConstants.UNKNOWN;
        protected double mLengthFactor = 1.0;
        protected double mMolWt = fswConstants.UNKNOWN;
        protected double mTipAngle = 0.0;
        /// <summary>
        /// Radians from horizontal, so the default of pi/2 is a vertical tip.
        /// </summary>
        protected double mTipOrientation = System.Math.PI / 2.0;
        protected double mWindAngle = 0.0;
        protected double mWindSpeed = 0.0;
        protected int mFlameElements = 1;
        protected double mFlameLength = fswConstants.UNKNOWN;
        protected double mHeatFlux = fswConstants.UNKNOWN;
        /// <summary>
        /// Index 0 is the primary stream, index 1 the secondary stream of a combined HP/LP tip.
        /// </summary>
        protected double[] mMassFlow;
        protected double[] mHeatingValue;
        protected fsePoint mTipLocation;
        protected BaseExitVelocity mExitVelocityCalc;
        protected BaseFractionHeatRadiated mFractionHeatRadiatedCalc;
        protected BaseFlameLength mFlameLengthCalc;
        protected BaseTransmissivity mTransmissivityCalc;
        protected Shield3DCollection mShields;
        /// <summary>
        /// The receptor being searched over by HeatFluxFromPlaneFunction.
        /// </summary>
        protected Receptor3D mTarget;

        public Radiation()
        {
            CommonConstructor();
            // The parameterless form puts the tip at the origin.
            mTipLocation = new fsePoint();
        }

        /// <param name="X">Tip X location</param>
        /// <param name="Y">Tip Y location</param>
        /// <param name="Z">Tip Z location</param>
        /// <param name="Angle1">Tip orientation (angle to horizontal)</param>
        /// <param name="Angle2">Tip angle (from north)</param>
        public Radiation(double X, double Y, double Z, double Angle1, double Angle2)
        {
            CommonConstructor();
            mTipLocation = new fsePoint(X, Y, Z);
            mTipOrientation = Angle1;
            mTipAngle = Angle2;
        }

        private void CommonConstructor()
        {
            // Both stream slots start UNKNOWN. Only the primary is required by ValidateData, so a
            // single-stream tip may leave the secondary slot UNKNOWN.
            mMassFlow = new double[] { fswConstants.UNKNOWN, fswConstants.UNKNOWN };
            mHeatingValue = new double[] { fswConstants.UNKNOWN, fswConstants.UNKNOWN };
            // Only the exit velocity calculator has a default. The fraction radiated and
            // transmissivity calculators stay null until assigned, so ValidateData fails until
            // they are set.
            mExitVelocityCalc = new ConstantExitVelocity();
        }

        #region abstract members

        public abstract bool Calculate(ref Receptor3D Target, ref Shield3DCollection Shields);

        public abstract bool PreCalculate();

        public abstract fsePoint FlameEnd { get; }

        public abstract fsePoint FlameStart { get; }

        protected abstract double CalculateHeatFlux(ref Receptor3D Target, ref Shield3DCollection Shields);

        #endregion

        /// <summary>
        /// Only the flux is reset. The flame length and all inputs keep their values, so a repeat
        /// Calculate can reuse a flame that has already been built.
        /// </summary>
        public virtual bool ClearResults()
        {
            mHeatFlux = fswConstants.UNKNOWN;
            return true;
        }

        /// <summary>
        /// True when any active shield section lies across the flame, from its start to its end.
        /// </summary>
        public virtual bool CheckShieldIntercept()
        {
            // Any exception while testing, including one from a subclass's FlameStart or FlameEnd,
            // is reported as no intercept.
            try
            {
                // Without a shield collection, nothing can lie across the flame.
                if (mShields == null)
                    return false;
                return mShields.CheckIntercept(FlameStart, FlameEnd);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// No method asks for input beyond the properties.
        /// </summary>
        public virtual bool GetAdditionalInput()
        {
            // False tells the caller that there is no extra input step for this method.
            return false;
        }

        /// <summary>
        /// Minimisation target for the Max receptor orientation: the receptor plane is turned to
        /// the angles X[0], X[1] and the negated flux is returned.
        /// </summary>
        protected double HeatFluxFromPlaneFunction(double[] X, int N)
        {
            // mTarget must be set before the search starts. It is rotated in place, so after the
            // search it keeps the last angles tried. The rotation changes the normal only for Max
            // and User orientations.
            mTarget.SetRotation(X[0], X[1]);
            // The flux is negated because the search minimises, so the least value found is the
            // greatest flux.
            return -CalculateHeatFlux(ref mTarget, ref mShields);
        }

        /// <summary>
        /// The calculators, the tip location and the primary stream must be set.
        /// </summary>
        protected virtual bool ValidateData()
        {
            // The flame length calculator is not required here, so subclasses that need it must
            // check it themselves.
            if (mExitVelocityCalc == null || mFractionHeatRadiatedCalc == null || mTransmissivityCalc == null)
                return false;
            if (mTipLocation == null)
                return false;
            // Only stream 0 is checked. An UNKNOWN secondary stream passes.
            if (generics.IsUnknown(mMassFlow[0]) || generics.IsUnknown(mHeatingValue[0]))
                return false;
            return true;
        }

        #region properties

        public fswTip Tip
        {
            get { return mTip; }
            set { mTip = value; }
        }

        public double AirTemperature
        {
            get { return mAirTemperature; }
            set { mAirTemperature = value; }
        }

        public double AtmPressure
        {
            get { return mAtmPressure; }
            set { mAtmPressure = value; }
        }

        public double CpCv
        {
            get { return mCpCv; }
            set { mCpCv = value; }
        }

        public BaseExitVelocity ExitVelocityCalculator
        {
            get { return mExitVelocityCalc; }
            set { mExitVelocityCalc = value; }
        }

        public int FlameElements
        {
            get { return mFlameElements; }
            set { mFlameElements = value; }
        }

        /// <summary>
        /// Read-only. Subclasses set it while building the flame.
        /// </summary>
        public double FlameLength
        {
            get { return mFlameLength; }
        }

        public double FlameTemperature
        {
            get { return mFlameTemperature; }
            set { mFlameTemperature = value; }
        }

        public BaseFractionHeatRadiated FractionHeatRadiatedCalculator
        {
            get { return mFractionHeatRadiatedCalc; }
            set { mFractionHeatRadiatedCalc = value; }
        }

        public BaseFlameLength FlameLengthCalculator
        {
            get { return mFlameLengthCalc; }
            set { mFlameLengthCalc = value; }
        }

        /// <summary>
        /// Read-only. Stays UNKNOWN until a subclass has calculated a flux or after ClearResults.
        /// </summary>
        public double HeatFlux
        {
            get { return mHeatFlux; }
        }

        /// <summary>
        /// The array itself is returned, so callers set stream values by writing elements. The
        /// array is never replaced after construction.
        /// </summary>
        public double[] HeatingValue
        {
            get { return mHeatingValue; }
        }

        public double InletPressure
        {
            get { return mInletPressure; }
            set { mInletPressure = value; }
        }

        public double InletTemperature
        {
            get { return mInletTemperature; }
            set { mInletTemperature = value; }
        }

        public double LengthFactor
        {
            get { return mLengthFactor; }
            set { mLengthFactor = value; }
        }

        /// <summary>
        /// Same two-slot array as HeatingValue, written through its elements.
        /// </summary>
        public double[] MassFlow
        {
            get { return mMassFlow; }
        }

        public double MolWt
        {
            get { return mMolWt; }
            set { mMolWt = value; }
        }

        public double TipAngle
        {
            get { return mTipAngle; }
            set { mTipAngle = value; }
        }

        public fsePoint TipLocation
        {
            get { return mTipLocation; }
            set { mTipLocation = value; }
        }

        public double TipOrientation
        {
            get { return mTipOrientation; }
            set { mTipOrientation = value; }
        }

        public BaseTransmissivity TransmissivityCalculator
        {
            get { return mTransmissivityCalc; }
            set { mTransmissivityCalc = value; }
        }

        public double WindAngle
        {
            get { return mWindAngle; }
            set { mWindAngle = value; }
        }

        public double WindSpeed
        {
            get { return mWindSpeed; }
            set { mWindSpeed = value; }
        }

        /// <summary>
        /// Null means no shields. CheckShieldIntercept then returns false, and
        /// HeatFluxFromPlaneFunction passes the null on to CalculateHeatFlux.
        /// </summary>
        public Shield3DCollection ShieldCollection
        {
            get { return mShields; }
            set { mShields = value; }
        }

        #endregion
    }
}
