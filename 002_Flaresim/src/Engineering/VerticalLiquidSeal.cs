/*
 * Sizes and rates a vertical liquid seal drum on fields inherited from BaseLiquidSeal. Sizing
 * derives seal depth from the seal pressure drop and dip-leg height from the upstream vacuum
 * capacity. It takes the largest of the minimum diameters from dip-leg liquid hold-up, from a gas
 * area of three header areas and from the droplet criterion, checks it against 10, and sets length
 * from liquid height plus gas space. Rating works from a given drum: seal pressure drop from
 * depth, how much dip-leg liquid the drum can hold, the resulting vacuum capacity, and a
 * size-sufficiency flag. Both paths call Initialise first and Finalise after the main geometry.
 */
using System;
using Flaresim.ErrorHandling;
using Flaresim.Math;

namespace Flaresim.Engineering
{
    public class VerticalLiquidSeal : BaseLiquidSeal, IVerticalLiquidSeal
    {
        const double xacc = 0.0000000001;
        /// <summary>
        /// A sized diameter above this makes Sizing throw.
        /// </summary>
        const double DIAMETER_UPPER_LIMIT = 10.0;

        public VerticalLiquidSeal()
            : base()
        {
        }

        /// <summary>
        /// Only the settling-velocity calculator is supplied here; Finalise also reads
        /// mHeadsLiquidCalculator.
        /// </summary>
        public VerticalLiquidSeal(BaseSettlingVelocity SettlingVelocityCalculator) : base()
        {
            mSettlingVelocityCalculator = SettlingVelocityCalculator;
        }

        public override void DoSizing()
        {
            try
            {
                Sizing();
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unexpected exception in DoSizing", e);
            }
        }

        public override void DoRating()
        {
            try
            {
                Rating();
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unexpected exception in DoRating", e);
            }
        }

        /// <summary>
        /// Sets the elbow-to-header-bottom distance and the header cross-section area that the
        /// dip-leg, gas-area and diameter formulas read, so it must run before them.
        /// </summary>
        void Initialise()
        {
            try
            {
                mElbowLHtoHeaderBot = mElbowRadius + mHeaderWallThickness;
                mHeaderCrossSecArea = (System.Math.PI * System.Math.Pow(mHeaderDiameter, 2)) / 4.0;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Liquid seal initialise routine failed", e);
            }
        }

        /// <summary>
        /// Dip-leg volume from the base-class helpers, with or without the elbow. With the elbow it
        /// recomputes the same distance Initialise sets.
        /// </summary>
        void CalculateDiplegVolume()
        {
            if (!mElbowCritEnabled)
            {
                mDipLegVolume = DipLegVolumeCalculatorNoElbow(mLiquidDensity, mDipLegHeight, mHeaderDiameter);
            }
            else
            {
                mElbowLHtoHeaderBot = mElbowRadius + mHeaderWallThickness;
                mDipLegVolume = DipLegVolumeCalculatorWithElbow(mLiquidDensity, mDipLegHeight, mHeaderDiameter, mElbowLHtoHeaderBot);
            }
        }

        /// <summary>
        /// Pushes gas and liquid properties into the settling calculator before it is asked for a
        /// velocity or droplet size.
        /// </summary>
        void InitSettlingVelocity()
        {
            try
            {
                mSettlingVelocityCalculator.GasDensity = mGasDensity;
                mSettlingVelocityCalculator.GasViscosity = mGasViscosity;
                mSettlingVelocityCalculator.LiquidDensity = mLiquidDensity;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Settling velocity initialise routine failed", e);
            }
        }

        /// <summary>
        /// Returns the sized diameter and also sets the length, minimum gas flow area and, through
        /// Finalise, the derived volumes and heights. Any non-Flaresim failure is replaced by a
        /// generic exception without the original as inner exception.
        /// </summary>
        public double Sizing()
        {
            double MinVesDiaFromDL = Constants.Defines.UNKNOWN, MinVesDiaFromHDR = Constants.Defines.UNKNOWN, MinVesDiaFromDR = Constants.Defines.UNKNOWN, MinHeaderAreaFromVacuumCapacity = Constants.Defines.UNKNOWN, MinHeaderAreaFromGasRate = Constants.Defines.UNKNOWN;

            try
            {
                Initialise();

                mSealDepth = SealDepthFromSealDP(mLiquidDensity, mSealDP);

                mVesselLiquidHeight = CalculateSealDrumLiquidHeight(mSealDepth, mDistDipLegtoDrumBot);

                //DL holdup
                mDipLegHeight =  SealDipLegHeightFromUSVacuumCapacity(mLiquidDensity, mUSVacuumCapacity);
                // For sizing, the dip leg is taken as completely filled with liquid.
                mDipLegLiquidHeight = mDipLegHeight;
                CalculateDiplegVolume();
                if (!mElbowCritEnabled)
                {
                    // Because ((H - s) / s + 1) equals H / s, this is the header diameter times
                    // sqrt(dip-leg height / seal depth); for example 0.5 m × sqrt(3 / 0.75) = 1.0
                    // m.
                    MinVesDiaFromDL = mHeaderDiameter * System.Math.Sqrt(((mDipLegHeight - mSealDepth) / mSealDepth) + 1.0);
                }
                else
                {
                    // The straight dip leg down to the elbow plus the elbow liquid volume, both
                    // spread over the seal depth, give the squared diameter.
                    MinVesDiaFromDL = System.Math.Sqrt(((mDipLegHeight - mElbowLHtoHeaderBot) * System.Math.Pow(mHeaderDiameter, 2) / mSealDepth) + 
                                                    mElbowLiquidVolume / (System.Math.PI / 4.0 * mSealDepth));
                }


                //sizing based on gas cross section area, i.e. header cross section area
                MinHeaderAreaFromVacuumCapacity = 3.0 * mHeaderCrossSecArea;
                // Gas area plus header area; three header areas give sqrt(4·Dh²) = 2·Dh, so a 0.5
                // m header needs a 1.0 m drum.
                MinVesDiaFromHDR =  System.Math.Sqrt(4.0 * MinHeaderAreaFromVacuumCapacity / System.Math.PI + System.Math.Pow(mHeaderDiameter, 2));
                if (mDropletCritEnabled)
                {

                    InitSettlingVelocity();
                    mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);
                    // Gas must rise no faster than the droplet settling velocity, so the needed
                    // area is mass rate over density times that velocity.
                    mGasSuperficialVelocity = mSettlingVelocity;
                    MinHeaderAreaFromGasRate = mGasMassFlowRate / (mGasDensity * mGasSuperficialVelocity);
                    MinVesDiaFromDR = System.Math.Sqrt(4.0 * MinHeaderAreaFromGasRate / System.Math.PI + System.Math.Pow(mHeaderDiameter, 2));
                }
                
                mMinVesselDiameter = System.Math.Max(MinVesDiaFromDL, MinVesDiaFromHDR);
                // When mDropletCritEnabled is false, MinVesDiaFromDR still holds its initial
                // UNKNOWN value here.
                mMinVesselDiameter = System.Math.Max(mMinVesselDiameter, MinVesDiaFromDR);
                

                if (mMinVesselDiameter > DIAMETER_UPPER_LIMIT)
                {
                    throw new fsexFlaresimException("Liquid seal sizing routine failed."+
                                                    "\nMaximum diameter excedeed");
                }

                mMinGasFlowArea = System.Math.Max(MinHeaderAreaFromVacuumCapacity, MinHeaderAreaFromGasRate);
                // Gas space is the multiplier times the diameter, but never below 1.0.
                mMinGasSpaceHeight = System.Math.Max(mDisSpaceMultiplier * mMinVesselDiameter, 1.0);
                // With the header at the side, the length must clear both the dip leg and the
                // liquid plus gas space, plus 1.5 header diameters; with it on top, liquid plus
                // gas space plus 1.5 outlet nozzle diameters.
                if (!mHeaderOnTop)
                {
                    mMinVesselLength = System.Math.Max(mDipLegHeight + mDistDipLegtoDrumBot, mVesselLiquidHeight + mMinGasSpaceHeight) + 1.5 * mHeaderDiameter;
                }
                else
                {
                    mMinVesselLength = mVesselLiquidHeight + mMinGasSpaceHeight + 1.5*mOutletNozzleDiameter ;
                }

                mVesselDiameter = mMinVesselDiameter;
                mVesselLength = mMinVesselLength;

                mSufficientSize = true;
                
                //Finalise
                Finalise();
                
                return mVesselDiameter;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch
            {
                throw new fsexFlaresimException("Liquid seal sizing calculation failed");
            }

        }

        /// <summary>
        /// Derives L/D, liquid volume, level, gas flow area and gas space height from the final
        /// diameter, length and liquid height. Rating relies on it for mGasFlowArea and
        /// mGasSpaceHeight.
        /// </summary>
        void Finalise()
        {
            try
            {
                mVesselLengthTanTan = mVesselLength;
                mLoverD = mVesselLength / mVesselDiameter;
                // Cylinder volume up to the liquid height plus half the heads volume at full
                // diameter.
                mVesselLiquidVolume = CalculateLiquidVolume(mVesselLiquidHeight) + mHeadsLiquidCalculator.CalculateHeadsLiquidVolume(mVesselDiameter, mVesselDiameter) / 2.0;
                mLiquidLevel = mVesselLiquidHeight / mVesselDiameter;
                // The header passes through the drum, so its area is taken off the gas flow area.
                mGasFlowArea = ((System.Math.PI * System.Math.Pow(mVesselDiameter, 2)) / 4.0) - mHeaderCrossSecArea;
                
                if (!mHeaderOnTop)
                {
                    mGasSpaceHeight = mVesselLength - mVesselLiquidHeight - 1.5 * mHeaderDiameter;
                }
                else
                {
                    mGasSpaceHeight = mVesselLength - mVesselLiquidHeight - 1.5 * mOutletNozzleDiameter;
                }
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Liquid seal finalise routine failed", e);
            }
        }

        /// <summary>
        /// Plain vertical cylinder volume up to a height, with no heads.
        /// </summary>
        double CalculateLiquidVolume(double LiquidHeight)
        {

            try
            {
                return System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * LiquidHeight / 4.0;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Liquid seal volume calculation failed", e);
            }
        }

        /// <summary>
        /// Rates a drum of given diameter and length. The dip-leg liquid height is limited by the
        /// drum volume over the seal depth.
        /// </summary>
        public void Rating()
        {
            try
            {

                Initialise();

                mSealDP = SealDPFromSealDepth(mLiquidDensity, mSealDepth);

                CalculateDiplegVolume();


                mVesselLiquidHeight = CalculateSealDrumLiquidHeight(mSealDepth, mDistDipLegtoDrumBot);


                // Same three-header-area rule as sizing.
                mMinGasFlowArea = 3.0 * mHeaderCrossSecArea;


                double LiquidVolume, remainingLiquidVolume;
                LiquidVolume = Constants.Defines.UNKNOWN;
                remainingLiquidVolume = Constants.Defines.UNKNOWN;

                //first calculate the available volume for the diplegs
                mAvailLiqVolforDL = (System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mSealDepth / 4.0);

                // If the drum can hold the whole dip-leg volume, the dip leg is full; otherwise
                // the available volume sets how high liquid stands in it.
                if (mAvailLiqVolforDL >= mDipLegVolume)
                {
                    LiquidVolume = mDipLegVolume;
                    mDipLegLiquidHeight = mDipLegHeight;
                }
                else
                {
                    
                    LiquidVolume = mAvailLiqVolforDL;

                    if (!mElbowCritEnabled)
                    {
                        // Without the elbow, the height is the volume over the header area.
                        mDipLegLiquidHeight = LiquidVolume / (System.Math.PI * System.Math.Pow(mHeaderDiameter, 2) / 4.0);
                    }
                    else
                    {
                        // Volume left after filling the straight section; zero or less means the
                        // liquid stays within that section.
                        remainingLiquidVolume = LiquidVolume - ((mDipLegHeight - mElbowLHtoHeaderBot) * System.Math.PI * System.Math.Pow(mHeaderDiameter, 2) / 4.0);

                        if (remainingLiquidVolume <= 0.0)
                        {
                            mDipLegLiquidHeight = LiquidVolume / (System.Math.PI * System.Math.Pow(mHeaderDiameter, 2) / 4.0);
                        }
                        else
                        {
                            // The rest rises into the elbow, above the straight section.
                            mElbowLiquidHeight = ElbowLiquidHeightCalculator(remainingLiquidVolume);
                            mDipLegLiquidHeight = mElbowLiquidHeight + (mDipLegHeight - mElbowLHtoHeaderBot);
                        }
                    }
                }

                // Must run before the droplet calculation, which reads mGasFlowArea.
                Finalise();

                if (mDropletCritEnabled)
                {
                    InitSettlingVelocity();

                    mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasFlowArea);
                    // Gas velocity is equated to the settling velocity to find the droplet size
                    // that just settles.
                    mSettlingVelocity = mGasSuperficialVelocity;
                    mDropletSize = mSettlingVelocityCalculator.CalculateDropletSize(mSettlingVelocity);
                }

                // The vacuum capacity follows from the liquid height actually in the dip leg.
                mUSVacuumCapacity = USVacuumCapacityFromDipLegHeight(mLiquidDensity, mDipLegLiquidHeight);

                mMinGasSpaceHeight = System.Math.Max(mDisSpaceMultiplier * mVesselDiameter, 1.0);

                // Sufficient only if the dip leg fills completely, gas area reaches three header
                // areas and gas space meets its minimum.
                if (mAvailLiqVolforDL >= mDipLegVolume &&
                    mGasFlowArea >= mMinGasFlowArea &&
                    mGasSpaceHeight >= mMinGasSpaceHeight)
                {
                    mSufficientSize = true;
                }
                else
                {
                    mSufficientSize = false;
                }
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Liquid seal rating calculation failed", e);
            }
        }

    }
}
