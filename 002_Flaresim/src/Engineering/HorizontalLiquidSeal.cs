/*
 * Sizes or rates a horizontal liquid seal drum whose liquid feeds a dip leg of header diameter.
 * Sizing turns mSealDP and mUSVacuumCapacity into seal depth and dip-leg height. It then uses
 * Brent root finding for the smallest diameter leaving enough gas flow area, and a length that
 * holds the dip-leg liquid and, when enabled, lets droplets settle. Rating takes a given diameter,
 * length and seal depth and reports dip-leg liquid height, vacuum capacity, droplet size and
 * whether the drum is large enough. Both paths share member fields that helpers read and
 * overwrite, so FractionalLiquidArea and the heads calls depend on mVesselDiameter being set
 * first.
 */
using System;

using Flaresim;
using Flaresim.Math;
using Flaresim.Engineering;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    public class HorizontalLiquidSeal : BaseLiquidSeal, IHorizontalLiquidSeal
    {
        #region Private constants
        /// <summary>
        /// Absolute tolerance passed to both Brent root finders.
        /// </summary>
        private const double xacc = 1.0e-10;
        /// <summary>
        /// Diameter bracket for the root searches; Sizing throws when the solved diameter exceeds
        /// the upper end.
        /// </summary>
        private const double DIAMETER_LOWER_LIMIT = 0.100;
        private const double DIAMETER_UPPER_LIMIT = 10.0;
        #endregion
        #region Constructors
        public HorizontalLiquidSeal()
            : base()
        {
        }
        /// <summary>
        /// Supplies the settling velocity calculator used when droplet checks are on. It also
        /// supplies the heads calculator used by every length and liquid volume calculation in both
        /// Sizing and Rating.
        /// </summary>
        public HorizontalLiquidSeal(BaseSettlingVelocity SettlingVelocityCalculator, BaseHeadType HeadsLiquidCalculator)
            : base()
        {
            mSettlingVelocityCalculator = SettlingVelocityCalculator;
            mHeadsLiquidCalculator = HeadsLiquidCalculator;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Runs Sizing and wraps unexpected exceptions; the diameter Sizing returns is dropped,
        /// since all results stay in the member fields.
        /// </summary>
        public override void DoSizing()
        {
            try
            {
                Sizing();
            }

            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception in DoSizing", ex);
            }
        }

        public override void DoRating()
        {
            try
            {
                Rating();
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception in DoRating", ex);
            }
        }
        #endregion

        #region Private Methods

        #region Calculation routines
        /// <summary>
        /// Sets geometry both Sizing and Rating need first: the elbow height above the header
        /// bottom and the minimum gas flow area of three header cross-sections. For example, a 0.5
        /// m header gives 0.196 m² and a minimum of 0.589 m².
        /// </summary>
        private void Initialise()
        {
            try
            {
                mElbowLHtoHeaderBot = mElbowRadius + mHeaderWallThickness;

                mHeaderCrossSecArea = System.Math.Pow(mHeaderDiameter, 2) * System.Math.PI / 4.0;
                mMinGasFlowArea = 3.0 * mHeaderCrossSecArea;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal initialise routine failed", ex);
            }
        }

        /// <summary>
        /// Picks the dip-leg volume formula by the elbow flag; the elbow version reads
        /// mElbowLHtoHeaderBot, so Initialise must run before this.
        /// </summary>
        private void CalculateDiplegVolume()
        {
            if (generics.GetTrueFalse(mElbowCritEnabled) == "False")
            {
                mDipLegVolume = DipLegVolumeCalculatorNoElbow(mLiquidDensity, mDipLegHeight, mHeaderDiameter);
            }
            else
            {
                mDipLegVolume = DipLegVolumeCalculatorWithElbow(mLiquidDensity, mDipLegHeight, mHeaderDiameter, mElbowLHtoHeaderBot);
            }
        }

        /// <summary>
        /// Copies the fluid properties into the settling velocity calculator, whose regime limits
        /// depend on them; it runs before each settling velocity or droplet size call.
        /// </summary>
        private void InitSettlingVelocity()
        {
            //initialise the settling velocity calculator class
            try
            {
                mSettlingVelocityCalculator.GasDensity = mGasDensity;
                mSettlingVelocityCalculator.GasViscosity = mGasViscosity;
                mSettlingVelocityCalculator.LiquidDensity = mLiquidDensity;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Settling velocity initialise routine failed", ex);
            }
        }

        /// <summary>
        /// Seal depth and liquid height must be set before the diameter search, because every
        /// root-finder evaluation reads mVesselLiquidHeight through FractionalLiquidArea.
        /// </summary>
        public double Sizing()
        {
            UnaryFunction GAErrorForDiameter = CalculateGAErrorForDiameter;
            UnaryFunction LErrorForDiameter = CalculateLErrorForDiameter;
            int MAXITR = 1000;
            double x1 = Constants.Defines.UNKNOWN;
            double x2 = Constants.Defines.UNKNOWN;
            // The two error functions overwrite mVesselDiameter and other fields on every trial,
            // so after each solve those fields hold the last trial until set again below.
            BrentRootFinder mBrentRootFinderDiameter = new BrentRootFinder(GAErrorForDiameter, MAXITR, xacc);
            BrentRootFinder mBrentRootFinderLength = new BrentRootFinder(LErrorForDiameter, MAXITR, xacc);
            double VesselDiam = Constants.Defines.UNKNOWN;

            try
            {
                Initialise();

                mSealDepth = BaseLiquidSeal.SealDepthFromSealDP(mLiquidDensity, mSealDP);

                mDipLegHeight = BaseLiquidSeal.SealDipLegHeightFromUSVacuumCapacity(mLiquidDensity, mUSVacuumCapacity);

                mDipLegLiquidHeight = mDipLegHeight;

                mVesselLiquidHeight = BaseLiquidSeal.CalculateSealDrumLiquidHeight(mSealDepth, mDistDipLegtoDrumBot);
                CalculateDiplegVolume();

                //bracket range for volume
                x1 = System.Math.Max(mVesselLiquidHeight, DIAMETER_LOWER_LIMIT);
                // The lower bound is raised to at least the liquid height, because
                // FractionalLiquidArea gives NaN for a diameter below it.
                x2 = DIAMETER_UPPER_LIMIT;

                //calculate minimum vessel diameter
                //Minimum requried diameter
                mMinVesselDiameter = mBrentRootFinderDiameter.Solve(x1, x2, false);

                if (mMinVesselDiameter > DIAMETER_UPPER_LIMIT)
                    throw new fsexFlaresimException("Liquid seal initialise routine failed. \nMaximum diameter excedeed");

                //calculate L  and L calculation
                mMinVesselLength = CalculateMinVesselLength(mMinVesselDiameter);

                mVesselDiameter = mMinVesselDiameter;
                mVesselLength = mMinVesselLength;

                // With a target L/D, if the minimum length exceeds D·L/D, the diameter is raised
                // until the required length equals D·L/D; otherwise the length is stretched to
                // D·L/D. For example, D = 1.2 m, L/D = 3 and a minimum length of 2.8 m give a
                // length of 3.6 m.
                if (!generics.IsUnknown(mLoverD))
                {
                    if (mMinVesselLength > mMinVesselDiameter * mLoverD)
                    {
                        x1 = mVesselDiameter;
                        x2 = DIAMETER_UPPER_LIMIT;
                        VesselDiam = mBrentRootFinderLength.Solve(x1, x2, false);
                        mVesselDiameter = VesselDiam;
                    }
                    else
                    {
                        mVesselLength = mMinVesselDiameter * mLoverD;
                    }

                }

                // Recomputed from the final dimensions, so it holds the actual ratio whether or
                // not a target was given.
                mLoverD = mVesselLength / mVesselDiameter;

                // Sizing sets this true unconditionally, since the dimensions were chosen to meet
                // the limits.
                mSufficientSize = true;

                Finalise();

                //everything else is as per rating calculation
                return mVesselDiameter;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            //catches exceptions from root finder
            catch
            {
                // Any other exception, including one the root finder raises, is reported as an
                // exceeded maximum diameter.
                throw new fsexFlaresimException("Liquid seal sizing calculation failed. \nMaximum diameter excedeed");
            }
        }

        /// <summary>
        /// Error function for the diameter search: gas area above the liquid minus the minimum gas
        /// flow area, zero when the gas space equals three header cross-sections. It stores the
        /// trial diameter first because FractionalLiquidArea reads mVesselDiameter.
        /// </summary>
        private double CalculateGAErrorForDiameter(double DiameterRet)
        {
            try
            {
                mVesselDiameter = DiameterRet;
                //cross sectional area of vessel
                mVesselTotalCrossSecArea = System.Math.PI * System.Math.Pow(DiameterRet, 2) / 4.0;

                return mVesselTotalCrossSecArea * (1.0 - FractionalLiquidArea(mVesselLiquidHeight)) - mMinGasFlowArea;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal minimum vessel diameter calculation failed", ex);
            }
        }

        /// <summary>
        /// Returns the shortest tangent length for the trial diameter that meets the liquid holding
        /// rule and, when enabled, the droplet settling rule.
        /// </summary>
        private double CalculateMinVesselLength(double VesselDiameter)
        {
            double velSectionArea = Constants.Defines.UNKNOWN;
            double vesselHeadLiquidVolume = Constants.Defines.UNKNOWN;
            double tempDbl = Constants.Defines.UNKNOWN;
            double packagingLength = Constants.Defines.UNKNOWN;
            double tempLengthDbl = Constants.Defines.UNKNOWN;

            try
            {
                //calc L each time a new D is bracketed instead of successive functional substitution
                velSectionArea = System.Math.PI * System.Math.Pow(VesselDiameter, 2) / 4.0 * (FractionalLiquidArea(mVesselLiquidHeight) - FractionalLiquidArea(mDistDipLegtoDrumBot));
                vesselHeadLiquidVolume = mHeadsLiquidCalculator.CalculateHeadsLiquidVolume(mVesselLiquidHeight, mVesselDiameter) - mHeadsLiquidCalculator.CalculateHeadsLiquidVolume(mDistDipLegtoDrumBot, mVesselDiameter);

                // Cylinder length whose liquid between the dip-leg bottom and the normal level,
                // plus the heads' share, fills the dip leg. For example, a dip-leg volume of 2.0
                // m³, head volume of 0.4 m³ and section area of 0.8 m² give 2.0 m.
                tempDbl = (mDipLegVolume - vesselHeadLiquidVolume) / velSectionArea;

                // The gas must travel far enough for a droplet of mDropletSize to fall through the
                // gas space. For example, a superficial velocity of 2 m/s, settling height of 1.5
                // m and settling velocity of 0.5 m/s give 3 s and a 6 m flow path.
                if (mDropletCritEnabled)
                {
                    InitSettlingVelocity();

                    mGasFlowArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2) / 4.0 * (1.0 - FractionalLiquidArea(mVesselLiquidHeight));
                    mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasFlowArea);
                    mDropletSettlingHeight = mVesselDiameter - mVesselLiquidHeight;

                    mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);

                    mDropletSettlingTime = mDropletSettlingHeight / mSettlingVelocity;

                    mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;
                    mGasFlowPath = mMinimumGasFlowPath;

                    packagingLength = mMinimumGasFlowPath;
                }

                // When the settling path governs, the nozzle allowances (half the inlet and 1.5
                // times the outlet diameter) are added to it. Otherwise the larger of the liquid
                // length and the padded path is taken. Either result is divided by one minus the
                // inlet-nozzle fraction, so 2.0 m with a fraction of 0.2 becomes 2.5 m.
                if (packagingLength > tempDbl)
                {
                    tempLengthDbl = (packagingLength + 0.5 * mInletNozzleDiameter + 1.5 * mOutletNozzleDiameter) / (1.0 - mFractDistInNoztoVtan);
                }
                else
                {
                    // Without a settling path, only the nozzle allowances compete with the liquid
                    // length; for example, a 0.3 m inlet and 0.2 m outlet give 0.45 m, so a 2.0 m
                    // liquid length governs.
                    if (!generics.IsUnknown(packagingLength))
                    {
                        double numerator = packagingLength + 0.5 * mInletNozzleDiameter + 1.5 * mOutletNozzleDiameter;
                        tempLengthDbl = System.Math.Max(tempDbl, numerator);
                    }
                    else
                    {
                        double numerator = 0.5 * mInletNozzleDiameter + 1.5 * mOutletNozzleDiameter;
                        tempLengthDbl = System.Math.Max(tempDbl, numerator);
                    }
                    tempLengthDbl /= (1.0 - mFractDistInNoztoVtan);
                }
                return tempLengthDbl;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal minimum vessel length calculation failed", ex);
            }
        }

        /// <summary>
        /// Error function for the L/D search: required minimum length minus D·L/D, zero when both
        /// lengths agree. It also stores the trial diameter and both lengths in the member fields.
        /// </summary>
        private double CalculateLErrorForDiameter(double DiameterRet)
        {
            try
            {
                mVesselDiameter = DiameterRet;
                mMinVesselDiameter = mVesselDiameter;
                mVesselLength = DiameterRet * mLoverD;
                mMinVesselLength = CalculateMinVesselLength(mVesselDiameter);

                return mMinVesselLength - mVesselLength;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal minimum vessel length calculation failed", ex);
            }
        }

        /// <summary>
        /// Fraction of the circular cross-section below a liquid height. At height D/2, theta is
        /// π/2 and the fraction 0.5. At height D, 1/0 gives infinity, so theta is π and the
        /// fraction 1. Heights above mVesselDiameter give NaN from the square root of a negative
        /// number.
        /// </summary>
        private double FractionalLiquidArea(double LiquidHeight)
        {
            double theta = Constants.Defines.UNKNOWN;

            try
            {
                theta = 2.0 * System.Math.Atan(1.0 / System.Math.Pow(mVesselDiameter / LiquidHeight - 1.0, 0.5));
                return (theta - System.Math.Sin(theta) * System.Math.Cos(theta)) / System.Math.PI;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal fractional liquid area calculation failed", ex);
            }
        }

        /// <summary>
        /// Derives reported results from the final diameter and length, so it must run after both
        /// are settled; Rating's droplet step reads the mGasFlowArea set here.
        /// </summary>
        private void Finalise()
        {
            try
            {
                mVesselLengthTanTan = mVesselLength;

                mVesselLiquidVolume = CalculateLiquidVolume(mVesselLiquidHeight);
                mLiquidLevel = mVesselLiquidHeight / mVesselDiameter;

                mGasFlowArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2) / 4.0 * (1.0 - FractionalLiquidArea(mVesselLiquidHeight));
                mGasSpaceHeight = mVesselDiameter - mVesselLiquidHeight;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal finalise routine failed", ex);
            }
        }

        /// <summary>
        /// Total liquid volume: the heads' volume plus the cylinder cross-section times length
        /// times the fractional liquid area.
        /// </summary>
        private double CalculateLiquidVolume(double LiquidHeight)
        {
            try
            {
                return mHeadsLiquidCalculator.CalculateHeadsLiquidVolume(LiquidHeight, mVesselDiameter) + System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mVesselLength * FractionalLiquidArea(LiquidHeight) / 4.0;
            }
            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal liquid volume calculation failed", ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Checks a drum of given diameter, length and seal depth; it overwrites mSealDP and
        /// mLoverD from those inputs.
        /// </summary>
        public void Rating()
        {
            try
            {
                Initialise();

                //----------Calculate volumes-----------
                mSealDP = BaseLiquidSeal.SealDPFromSealDepth(mLiquidDensity, mSealDepth);
                mVesselLiquidHeight = BaseLiquidSeal.CalculateSealDrumLiquidHeight(mSealDepth, mDistDipLegtoDrumBot);
                mLoverD = mVesselLength / mVesselDiameter;

                CalculateDiplegVolume();

                //----------Calculate available liquid volume to DipLeg-----------
                double vesselVolume = Constants.Defines.UNKNOWN;
                double headsVolume = Constants.Defines.UNKNOWN;
                double numerator = Constants.Defines.UNKNOWN;

                //cylindrical section
                vesselVolume = System.Math.PI * System.Math.Pow(VesselDiameter, 2) / 4.0 * mVesselLength * (FractionalLiquidArea(mVesselLiquidHeight) - FractionalLiquidArea(mDistDipLegtoDrumBot));
                //each Head
                headsVolume = mHeadsLiquidCalculator.CalculateHeadsLiquidVolume(mVesselLiquidHeight, mVesselDiameter) - mHeadsLiquidCalculator.CalculateHeadsLiquidVolume(mDistDipLegtoDrumBot, mVesselDiameter);

                // Liquid between the dip-leg bottom and the normal level, in both the cylinder and
                // the heads, that is available to rise into the dip leg.
                mAvailLiqVolforDL = vesselVolume + headsVolume;

                //----------Calculate Deepest point of dipleg----------
                if (mAvailLiqVolforDL >= mDipLegVolume)
                {
                    // With enough liquid, the dip leg fills to its full height.
                    numerator = mDipLegVolume;
                    mDipLegLiquidHeight = mDipLegHeight;
                }
                else
                {
                    // With too little liquid, the height follows from the available volume: a
                    // straight column of header cross-section without an elbow. With an elbow, the
                    // volume left after the straight part goes to ElbowLiquidHeightCalculator.
                    numerator = mAvailLiqVolforDL;

                    if (mElbowCritEnabled == false)
                    {
                        mDipLegLiquidHeight = numerator / (System.Math.PI * 0.25 * System.Math.Pow(mHeaderDiameter, 2));
                    }
                    else
                    {
                        double denominator = numerator - ((mDipLegHeight - mElbowLHtoHeaderBot) * System.Math.PI * 0.25 * System.Math.Pow(mHeaderDiameter, 2));

                        // A zero or negative remainder means the available volume fits within the
                        // straight length, so the straight-column height is used.
                        if (denominator <= 0)
                        {
                            mDipLegLiquidHeight = numerator / (System.Math.PI * 0.25 * System.Math.Pow(mHeaderDiameter, 2));
                        }
                        else
                        {
                            mElbowLiquidHeight = ElbowLiquidHeightCalculator(denominator);
                            mDipLegLiquidHeight = mElbowLiquidHeight + (mDipLegHeight - mElbowLHtoHeaderBot);
                        }
                    }
                }

                // Must run before the droplet step, which reads the mGasFlowArea set in Finalise.
                Finalise();

                if (mDropletCritEnabled)
                {
                    InitSettlingVelocity();

                    mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasFlowArea);
                    mDropletSettlingHeight = mVesselDiameter - mVesselLiquidHeight;

                    // Gas path is the tangent length less the inlet-nozzle fraction and the nozzle
                    // allowances, the reverse of the padding in CalculateMinVesselLength.
                    mGasFlowPath = mVesselLength * (1.0 - mFractDistInNoztoVtan) - 0.5 * mInletNozzleDiameter - 1.5 * mOutletNozzleDiameter;

                    mDropletSettlingTime = mGasFlowPath / mGasSuperficialVelocity;
                    // Settling velocity needed to cross the gas space in the residence time. For
                    // example, a 6 m path at 2 m/s gives 3 s, and 1.5 m over 3 s needs 0.5 m/s,
                    // which the calculator turns into a droplet size.
                    mSettlingVelocity = mDropletSettlingHeight / mDropletSettlingTime;

                    mDropletSize = mSettlingVelocityCalculator.CalculateDropletSize(mSettlingVelocity);

                }
                //----------Calculate US vacuum capacity-----------

                mUSVacuumCapacity = BaseLiquidSeal.USVacuumCapacityFromDipLegHeight(mLiquidDensity, mDipLegLiquidHeight);

                // Sufficient only when the drum holds the whole dip-leg volume and its gas area
                // reaches three header cross-sections.
                if (mAvailLiqVolforDL >= mDipLegVolume && mGasFlowArea >= mMinGasFlowArea)
                    mSufficientSize = true;
                else
                    mSufficientSize = false;
            }

            catch (fsexFlaresimException ex)
            { throw ex; }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Liquid seal rating calculation failed", ex);
            }
        }
    }
}
