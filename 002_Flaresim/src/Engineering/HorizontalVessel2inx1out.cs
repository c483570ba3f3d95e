/*
 * Sizes and rates a horizontal vessel, working on fields inherited from BaseVessel. DoSizing
 * solves for whichever of diameter or L/D is unknown. It runs Brent root finders over error
 * functions, and each call to those functions rewrites the shared geometry, liquid-level and
 * gas-velocity fields, so the values left after the last call become the reported results.
 * DoRating takes a fixed diameter and length and works out either liquid level or hold-up time,
 * then spare hold-up time and a droplet size from the settling velocity the gas flow path allows.
 * Liquid volume is a circular-segment area times length plus a heads volume from the injected
 * heads calculator, and liquid height is found from volume by root finding between zero and the
 * diameter.
 */
using System;
using Flaresim.ErrorHandling;
using Flaresim.Math;

namespace Flaresim.Engineering
{
    public class HorizontalVessel2inx1out : BaseVessel, IHorizontalVessel2inx1out
    {
        /// <summary>
        /// Convergence tolerance handed to every BrentRootFinder in this class.
        /// </summary>
        const double xacc = 0.0000000001;
        /// <summary>
        /// Bracket for the diameter solve in Sizing_VesselDiameter; a diameter outside 0.1 to 10
        /// cannot be returned.
        /// </summary>
        const double DIAMETER_LOWER_LIMIT = 0.1;
        const double DIAMETER_UPPER_LIMIT = 10.0;
        /// <summary>
        /// L/D floor applied to the hold-up-based estimate in Sizing_LoverD; the upper value is
        /// both the rejection threshold for that estimate and the top of the L/D solve bracket.
        /// </summary>
        const double LOVERD_LOWER_LIMIT = 1.0;
        const double LOVERD_UPPER_LIMIT = 50.0;
        const double LIQUID_HEIGHT_LOWER_LIMIT = 0.0;

        public HorizontalVessel2inx1out()
            : base()
        {
        }

        /// <summary>
        /// The rating and sizing paths call both calculators, so they must be set before DoRating
        /// or DoSizing runs.
        /// </summary>
        public HorizontalVessel2inx1out(BaseSettlingVelocity SettlingVelocityCalculator, BaseHeadType HeadsLiquidVolumeCalculator)
            : base()
        {
            mSettlingVelocityCalculator = SettlingVelocityCalculator;
            mHeadsLiquidVolumeCalculator = HeadsLiquidVolumeCalculator;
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

        public override void DoSizing()
        {
            try
            {
                // A diameter left at the UNKNOWN sentinel is solved at the given L/D; otherwise an
                // unknown L/D is solved at the given diameter; if neither is unknown there is
                // nothing to size and the call throws.
                if (generics.IsUnknown(mVesselDiameter))
                {
                    Sizing_VesselDiameter();
                }
                else if (generics.IsUnknown(mLoverD))
                {
                    Sizing_LoverD();
                }
                else
                {
                    throw new fsexFlaresimException("Vessel sizing error, both diameter and L/D ratio are unknown");
                }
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

        /// <summary>
        /// Must run before any geometry work, because the gas flow path subtracts the nozzle
        /// diameters set here. For each nozzle, a diameter left UNKNOWN is derived from the
        /// velocity limit; otherwise the velocity is derived from the given diameter.
        /// </summary>
        void Initialise()
        {
            try
            {
                double avgDensity, avgMassFlowRate;
                avgDensity = Constants.Defines.UNKNOWN;
                avgMassFlowRate = Constants.Defines.UNKNOWN;
                mVesselVolume = Constants.Defines.UNKNOWN;

                mSettlingVelocityCalculator.GasDensity = mGasDensity;
                mSettlingVelocityCalculator.GasViscosity = mGasViscosity;
                mSettlingVelocityCalculator.LiquidDensity = mLiquidDensity;

                // Mean of the gas and liquid volumetric flows; for example 10 kg/s gas at 5 kg/m³
                // and 8 kg/s liquid at 800 kg/m³ give (2 + 0.01) / 2 = 1.005 m³/s for the inlet
                // nozzle.
                avgDensity = ((mGasMassFlowRate / mGasDensity) + (mLiquidMassFlowRate / mLiquidDensity)) / 2.0;

                // The outlet nozzle uses gas volumetric flow only; the same gas gives 10 / 5 = 2
                // m³/s.
                avgMassFlowRate = mGasMassFlowRate / mGasDensity;
                
                if (mInletNozzleDiameter == Constants.Defines.UNKNOWN)
                {
                    mInletNozzleDiameter = NozzleDiameterFromVelocity(avgDensity, mMaxInletNozzleVelocity);
                }
                else
                {
                    mMaxInletNozzleVelocity = NozzleVelocityFromDiameter(avgDensity, mInletNozzleDiameter);
                }

                if (mOutletNozzleDiameter == Constants.Defines.UNKNOWN)
                {
                    mOutletNozzleDiameter = NozzleDiameterFromVelocity(avgMassFlowRate, mMaxOutletNozzleVelocity);
                }
                else
                {
                    mMaxOutletNozzleVelocity = NozzleVelocityFromDiameter(avgMassFlowRate, mOutletNozzleDiameter);
                }
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD initialise routine failed", e);
            }
        }

        /// <summary>
        /// Fixed-diameter sizing. It starts from the shortest vessel that holds the liquid between
        /// the initial and maximum levels. If gas needs a longer path than that vessel gives, it
        /// then raises L/D until the required and available gas paths match. Returns the final L/D.
        /// </summary>
        double Sizing_LoverD()
        {
            UnaryFunction function = new UnaryFunction(CalculateGFPErrorForLoverD);
            int ITMAX = 1000;
            double LOF, HOF;
            LOF = Constants.Defines.UNKNOWN;
            HOF = Constants.Defines.UNKNOWN;
            BrentRootFinder solver = new BrentRootFinder(function, ITMAX, xacc);
            double LReturn = Constants.Defines.UNKNOWN;

            try
            {
                Initialise();
                // Volumes that arrive and leave over the hold-up time; for example 16 kg/s liquid
                // for 100 s at 800 kg/m³ is 2 m³.
                mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                // Also writes mVesselLength as a side effect.
                mLoverD = CalculateMinimumLOverD(mVesselDiameter);

                if (mLoverD < LOVERD_LOWER_LIMIT)
                {
                    mLoverD = LOVERD_LOWER_LIMIT;
                }
                if (mLoverD > LOVERD_UPPER_LIMIT)
                {
                    throw new fsexFlaresimException("KOD sizing calculation failed. \nMaximum L/D exceeded");
                }

                // Called only for its side effects: it fills the gas flow path, areas, velocity
                // and settling time read by the test and the code below when no solve is needed.
                CalculateGFPErrorForLoverD(mLoverD);

                // A positive error means the vessel is too short for droplets to settle. Brent's
                // method needs the error to change sign across the bracket, so the vessel must be
                // long enough by L/D 50.
                if (mMinimumGasFlowPath > mGasFlowPath)
                {
                    LOF = mLoverD;
                    HOF = LOVERD_UPPER_LIMIT;
                    LReturn = solver.Solve(LOF, HOF);
                    mLoverD = LReturn;
                }
                mSufficientCapacity = true;
                // With the height equal to the diameter the fractional area is 1, so this is the
                // full vessel volume, heads included.
                mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                // Reported velocity and minimum path use half the gas mass rate and the gas area
                // left by the last error evaluation; the solve itself used the full rate.
                mGasSuperficialVelocity = mGasMassFlowRate / 2.0 / (mGasDensity * mGasCrossSecArea);
                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                // The available path is halved to match the halved velocity reported above.
                mGasFlowPath = mGasFlowPath / 2.0;
                return mLoverD;
            }
            catch (fsexFlaresimException e)
            {
                // The capacity flag is cleared before any failure leaves this method.
                mSufficientCapacity = false;
                throw e;
            }
            catch
            {
                mSufficientCapacity = false;
                throw new fsexFlaresimException("KOD sizing calculation for fixed diameter failed. \nThis is most likely due to an unrealistic required length");
            }
        }

        /// <summary>
        /// Error function for the L/D solve at fixed diameter: required minimum gas flow path minus
        /// the available path; zero means droplets just settle by the outlet. Every call overwrites
        /// the shared geometry and velocity fields.
        /// </summary>
        double CalculateGFPErrorForLoverD(double LoverDRet)
        {
            double Lin = 0.0;
            try
            {

                // Length is set before the liquid volume and height calls because
                // CalculateLiquidVolume and CalculateLiquidHeight read mVesselLength.
                mVesselLength = mVesselDiameter * LoverDRet;
                mVesselLengthTanTan = mVesselDiameter * LoverDRet;
                // Gas path is the tan-tan length less three inlet and one outlet nozzle diameters;
                // for example 6 m with 0.3 m inlet and 0.2 m outlet gives 6 - (0.9 + 0.2) = 4.9 m.
                mGasFlowPath = mVesselLengthTanTan - (3.0 * mInletNozzleDiameter + mOutletNozzleDiameter);
                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * mVesselDiameter);
                // Liquid present at the end of the hold-up time: the initial slop volume plus
                // inflow less pump-out.
                mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                // The level is stored as a fraction of the diameter.
                mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / mVesselDiameter;

                mTotalCrossSecArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2) / 4.0;
                mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * mVesselDiameter);
                mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;
                mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);
                // Droplets fall through the gas space above the liquid surface.
                mDropletSettlingHeight = mVesselDiameter - (mLiquidLevel * mVesselDiameter);

                mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);

                // Time to fall that height, times the gas velocity, is the horizontal distance gas
                // carries a droplet while it settles.
                mDropletSettlingTime = mDropletSettlingHeight / mSettlingVelocity;
                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                Lin = mMinimumGasFlowPath - mGasFlowPath;

                return Lin;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD minimum gas flow path calculation for fixed diameter failed", e);
            }
        }

        /// <summary>
        /// Fixed-L/D sizing. It first finds the diameter whose liquid hold-up needs exactly the
        /// given L/D. If gas then needs a longer path than that vessel gives, it raises the
        /// diameter until the two paths match. Returns the diameter.
        /// </summary>
        double Sizing_VesselDiameter()
        {
            UnaryFunction functionVD = new UnaryFunction(CalculateLoverDErrorForDiameter);
            UnaryFunction functionGFP = new UnaryFunction(CalculateGFPErrorForDiameter);
            int ITMAX = 1000;
            double LOF, HOF;
            LOF = Constants.Defines.UNKNOWN;
            HOF = Constants.Defines.UNKNOWN;
            BrentRootFinder solverVD = new BrentRootFinder(functionVD, ITMAX, xacc);
            BrentRootFinder solverGFP = new BrentRootFinder(functionGFP, ITMAX, xacc);
            double DReturn = Constants.Defines.UNKNOWN;

            try
            {
                Initialise();
                mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                // Saved before the solve because CalculateMinimumLOverD overwrites mLoverD on
                // every call; the error function compares against this copy.
                mInitialLoverD = mLoverD;
                LOF = DIAMETER_LOWER_LIMIT;
                HOF = DIAMETER_UPPER_LIMIT;
                DReturn = solverVD.Solve(LOF, HOF);
                mVesselDiameter = DReturn;
                // Called for its side effects, as in the fixed-diameter path.
                CalculateGFPErrorForDiameter(mVesselDiameter);

                // Brent's method needs a sign change between the current diameter and 10 for this
                // second solve.
                if (mMinimumGasFlowPath > mGasFlowPath)
                {
                    LOF = mVesselDiameter;
                    HOF = DIAMETER_UPPER_LIMIT;
                    DReturn = solverGFP.Solve(LOF, HOF);
                    mVesselDiameter = DReturn;
                }
                mSufficientCapacity = true;
                mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                // Same halved reporting as the fixed-diameter path: half the gas mass rate, and
                // the minimum and available paths to match.
                mGasSuperficialVelocity = mGasMassFlowRate / 2.0 / (mGasDensity * mGasCrossSecArea);
                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                mGasFlowPath = mGasFlowPath / 2.0;
                return mVesselDiameter;
            }
            catch (fsexFlaresimException e)
            {
                mSufficientCapacity = false;
                throw e;
            }
            catch
            {
                mSufficientCapacity = false;
                throw new fsexFlaresimException("KOD sizing calculation for fixed L/D failed. \nThis is most likely due to an unrealistic length required");
            }
        }

        /// <summary>
        /// Error function for the diameter solve at fixed L/D. It has the same form as the
        /// fixed-L/D error, but it first stores the trial diameter in mVesselDiameter.
        /// CalculateLiquidVolume, CalculateLiquidHeight and FractionalLiquidArea read that field
        /// rather than the argument.
        /// </summary>
        double CalculateGFPErrorForDiameter(double DiameterRet)
        {
            double Din = 0.0;

            try
            {
                mVesselDiameter = DiameterRet;
                mVesselLength = DiameterRet * mLoverD;
                mVesselLengthTanTan = DiameterRet * mLoverD;
                mGasFlowPath = mVesselLengthTanTan - (3.0 * mInletNozzleDiameter + mOutletNozzleDiameter);
                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * DiameterRet);
                mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / DiameterRet;

                mTotalCrossSecArea = System.Math.PI * System.Math.Pow(DiameterRet, 2) / 4.0;
                mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * DiameterRet);
                mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;
                mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);
                mDropletSettlingHeight = DiameterRet - (mLiquidLevel * DiameterRet);

                mSettlingVelocity = mSettlingVelocityCalculator.CalculateSettlingVelocity(mDropletSize);

                mDropletSettlingTime = mDropletSettlingHeight / mSettlingVelocity;
                mMinimumGasFlowPath = mGasSuperficialVelocity * mDropletSettlingTime;

                Din = mMinimumGasFlowPath - mGasFlowPath;

                return Din;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD minimum gas flow path calculation for fixed L/D failed", e);
            }
        }

        /// <summary>
        /// Length that holds the net hold-up volume between the initial and maximum liquid levels
        /// at this diameter. The heads volume gained between those levels is taken off first, and
        /// the rest must fit in the cylinder. Writes mVesselDiameter, mVesselLength and mLoverD as
        /// side effects.
        /// </summary>
        double CalculateMinimumLOverD(double VDiameter)
        {
            double H1RetHud = Constants.Defines.UNKNOWN;
            double H4Tot = Constants.Defines.UNKNOWN;
            double Htot = Constants.Defines.UNKNOWN;
            double LiqCSAH = Constants.Defines.UNKNOWN;
            double LiqCSAV = Constants.Defines.UNKNOWN;

            try
            {
                mVesselDiameter = VDiameter;
                H1RetHud = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(mInitialLiquidLevel * VDiameter, VDiameter);
                LiqCSAH = FractionalLiquidArea(mInitialLiquidLevel * VDiameter);
                double H2RetHmx = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(mMaximumAllowedLiquidLevel * VDiameter, VDiameter);
                LiqCSAV = FractionalLiquidArea(mMaximumAllowedLiquidLevel * VDiameter);

                H4Tot = H2RetHmx - H1RetHud;
                Htot = mHoldUpLiquidVolume - mPumpOutLiquidVolume - H4Tot;
                // Cylinder length from net volume over the segment-area band; for example D = 2 m,
                // fractions 0.5 and 1.0 and Htot = π m³ give 4π / (π·4·0.5) = 2 m, so L/D = 1. The
                // maximum level must lie above the initial level for a positive length.
                mVesselLength = (4.0 * Htot) / (System.Math.PI * System.Math.Pow(VDiameter, 2) * (LiqCSAV - LiqCSAH));

                mLoverD = mVesselLength / VDiameter;

                return mLoverD;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD minimum vessel length calculation for fixed diameter failed", e);
            }
        }

        double CalculateLoverDErrorForDiameter(double VDiameter)
        {
            try
            {
                // Zero at the diameter whose minimum L/D equals the fixed L/D saved in
                // mInitialLoverD.
                return mInitialLoverD - CalculateMinimumLOverD(VDiameter);
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD minimum vessel length calculation for fixed diameter failed", e);
            }
        }

        /// <summary>
        /// Liquid volume at a height: heads volume plus the segment fraction times the cylinder
        /// volume; at half the diameter the fraction is 0.5. Reads mVesselDiameter and
        /// mVesselLength, so both must be current.
        /// </summary>
        public override double CalculateLiquidVolume(double LiquidHeight)
        {
            double H3RetHud, LiqCSAsurface;

            try
            {
                H3RetHud = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(LiquidHeight, mVesselDiameter);
                LiqCSAsurface = FractionalLiquidArea(LiquidHeight);

                return H3RetHud + System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mVesselLength * LiqCSAsurface / 4.0;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD liquid volume calculation failed", e);
            }
        }

        /// <summary>
        /// Inverts CalculateLiquidVolume by root finding on height between 0 and the diameter. The
        /// volume must lie between empty and full-vessel volume for the bracket to hold a sign
        /// change.
        /// </summary>
        public override double CalculateLiquidHeight(double Volume)
        {
            UnaryFunction function = new UnaryFunction(CalculateVolErrorForLiquidHeight);
            int ITMAX = 1000;
            double LOF, HOF;
            LOF = Constants.Defines.UNKNOWN;
            HOF = Constants.Defines.UNKNOWN;
            BrentRootFinder solver = new BrentRootFinder(function, ITMAX, xacc);

            // The target is kept in a field because the solver's function takes only the height.
            mSolverLiquidVolume = Volume;

            try
            {
                LOF = 0.0;
                HOF = mVesselDiameter;
                return solver.Solve( LOF, HOF);
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD liquid height calculation failed", e);
            }
        }
        
        /// <summary>
        /// Volume at the trial height minus the target volume in mSolverLiquidVolume.
        /// </summary>
        double CalculateVolErrorForLiquidHeight(double LiqHeightRet)
        {
            double H3RetHud, LiqCSAsurface, Vin;

            try
            {
                H3RetHud = mHeadsLiquidVolumeCalculator.CalculateHeadsLiquidVolume(LiqHeightRet, mVesselDiameter);
                LiqCSAsurface = FractionalLiquidArea(LiqHeightRet);
                Vin = H3RetHud + System.Math.PI * System.Math.Pow(mVesselDiameter, 2) * mVesselLength * LiqCSAsurface / 4.0 - mSolverLiquidVolume;

                return Vin;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD liquid height calculation failed", e);
            }
        }

        /// <summary>
        /// Fraction of the circular cross-section below a liquid height, valid for heights from 0
        /// to the diameter.
        /// </summary>
        double FractionalLiquidArea(double LiquidHeight)
        {
            double Theta = Constants.Defines.UNKNOWN;

            try
            {
                // Theta is half the central angle of the liquid segment. At height D/2, D/h - 1 =
                // 1, so Theta = 2·atan(1) = π/2 and the result is 0.5. At height D the root is 0,
                // 1/0 is infinite, Theta = π and the result is 1. At height 0 Theta is 0 and the
                // result is 0.
                Theta = 2.0 * System.Math.Atan(1.0 /
                        (System.Math.Pow((mVesselDiameter / LiquidHeight) - 1.0, 0.5)));

                return (Theta - System.Math.Sin(Theta) * System.Math.Cos(Theta)) / System.Math.PI;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD fractional liquid area calculation failed", e);
            }
        }

        /// <summary>
        /// Rates a vessel of given diameter and length and returns a droplet size. When the final
        /// liquid volume exceeds the volume at the maximum allowed level, it returns mDropletSize
        /// as it was and clears the capacity flag.
        /// </summary>
        public double Rating()
        {
            double allowedLiquidVol = Constants.Defines.UNKNOWN;
            
            try
            {
                // The comparison only counts when a level was given, hence the sentinel test.
                if ((mLiquidLevel < mInitialLiquidLevel) && (mLiquidLevel!=Constants.Defines.UNKNOWN))
                {
                    throw new fsexFlaresimException("KOD rating calculation failed. \nInput liquid level cannot be lower than initial liquid level");
                }

                // Initialise first; the gas flow path below subtracts the nozzle diameters it
                // sets.
                Initialise();

                mSlopDrainLiquidVolume = CalculateLiquidVolume(mInitialLiquidLevel * mVesselDiameter);
                // Length is an input here, so L/D is derived from it.
                mLoverD = mVesselLength / mVesselDiameter;
                mVesselLengthTanTan = mVesselLength;

                mGasFlowPath = mVesselLengthTanTan - (3.0 * mInletNozzleDiameter + mOutletNozzleDiameter);
                if (mGasFlowPath < 0.0)
                {
                    throw new fsexFlaresimException("KOD rating calculation failed. \nMinimum gas flow path exceeded.");
                }

                // No level given: the level follows from hold-up time. Otherwise, in the branch
                // below, the hold-up time follows from the given level.
                if (mLiquidLevel == Constants.Defines.UNKNOWN)
                {
                    mHoldUpLiquidVolume = mLiquidMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                    mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                    mTotalLiquidVolume = mSlopDrainLiquidVolume + mHoldUpLiquidVolume - mPumpOutLiquidVolume;
                    if (mTotalLiquidVolume < 0.0)
                    {
                        throw new fsexFlaresimException("KOD rating calculation failed. \nHoldup time cannot be calculated, vessel will be empty during the relief");
                    }

                    // The height solve is attempted only when the volume fits a full vessel;
                    // otherwise mLiquidLevel stays UNKNOWN.
                    if (mTotalLiquidVolume <= CalculateLiquidVolume(mVesselDiameter))
                    {
                        mLiquidLevel = CalculateLiquidHeight(mTotalLiquidVolume) / mVesselDiameter;
                    }
                }
                else
                {
                    // The hold-up time below divides by the net inflow, so pump-out must be lower
                    // than inflow.
                    if (mPumpOutMassFlowRate >= mLiquidMassFlowRate)
                    {
                        throw new fsexFlaresimException("KOD rating calculation failed. \nHoldup time cannot be calculated, pumpout liquid flow cannot be equal or greater than inlet flow when the liquid level is specified");
                    }
                    mTotalLiquidVolume = CalculateLiquidVolume(mLiquidLevel * mVesselDiameter);
                    // Time for the net inflow to raise the volume from the slop level to the given
                    // level; for example 800 kg/m³ × 2 m³ / (20 - 4) kg/s = 100 s.
                    mLiquidHoldUpTime = (mLiquidDensity * (mTotalLiquidVolume - mSlopDrainLiquidVolume)) / (mLiquidMassFlowRate - mPumpOutMassFlowRate);
                    mPumpOutLiquidVolume = mPumpOutMassFlowRate * mLiquidHoldUpTime / mLiquidDensity;
                    mHoldUpLiquidVolume = (mTotalLiquidVolume - mSlopDrainLiquidVolume) + mPumpOutLiquidVolume;
                }

                // Capacity test against the volume at the maximum allowed level.
                allowedLiquidVol = CalculateLiquidVolume(mMaximumAllowedLiquidLevel * mVesselDiameter);
                
                if (mTotalLiquidVolume <= allowedLiquidVol)
                {
                    mSufficientCapacity = true;
                    // Spare volume filled by the net inflow; for example 1 m³ × 800 / 16 = 50 s of
                    // extra hold-up.
                    mExtraTimeLiquidHoldUp = (allowedLiquidVol - mTotalLiquidVolume) * mLiquidDensity / (mLiquidMassFlowRate - mPumpOutMassFlowRate);

                    mTotalCrossSecArea = System.Math.PI * System.Math.Pow(mVesselDiameter, 2) / 4.0;
                    mLiquidCrossSecArea = mTotalCrossSecArea * FractionalLiquidArea(mLiquidLevel * mVesselDiameter);
                    mGasCrossSecArea = mTotalCrossSecArea - mLiquidCrossSecArea;
                    mGasSuperficialVelocity = mGasMassFlowRate / (mGasDensity * mGasCrossSecArea);
                    mDropletSettlingHeight = mVesselDiameter - (mLiquidLevel * mVesselDiameter);
                    // The reverse of sizing: the gas path and velocity fix the residence time, and
                    // the settling velocity needed to fall the gas-space height in that time gives
                    // the droplet size.
                    mDropletSettlingTime = mGasFlowPath / mGasSuperficialVelocity;

                    mSettlingVelocity = mDropletSettlingHeight / mDropletSettlingTime;
                    mDropletSize = mSettlingVelocityCalculator.CalculateDropletSize(mSettlingVelocity);

                    mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                    // Reported velocity and gas path are halved after the droplet size has been
                    // found with the full values.
                    mGasSuperficialVelocity = mGasMassFlowRate / 2.0 / (mGasDensity * mGasCrossSecArea);
                    
                    mGasFlowPath = mGasFlowPath / 2.0;
                    return mDropletSize;
                }
                
                mSufficientCapacity = false;
                mVesselVolume = CalculateLiquidVolume(mVesselDiameter);
                return mDropletSize;
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("KOD rating calculation failed", e);
            }
        }
    }
}
