/*
 * Works out the exit state of a flare tip's gas jet for the Chamberlain model. PreCalculate does
 * the work and stores velocity, Mach number, density, source diameter and jet velocity in
 * inherited fields. Calculate only copies those stored values out, so PreCalculate must run first.
 * The fluid, case options and environment come from the fswTip given to the constructor, and exit
 * temperature, sonic speed, volume flow, the choked flag and start velocity are written back onto
 * that tip. A choke check at inlet pressure seeds a Mach iteration at ambient pressure, and any
 * exception sets four of the results to UNKNOWN.
 */
using System;
using System.Runtime.InteropServices;
using Flaresim.FlaresimThermo;

namespace Flaresim.Engineering
{

    #region ChamberlainExitVelocity

    [Guid("4575A163-ADE3-4b80-8607-2E846C4C3F2A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(false)]
    public class ChamberlainExitVelocity: BaseExitVelocity, IChamberlainExitVelocity
    {
        #region fields

        /// <summary>
        /// Source of fluid, options and burner geometry, and target of the intermediate results; it
        /// stays null with the parameterless constructor, so it must be set before PreCalculate or
        /// IsChoked is used.
        /// </summary>
        private fswTip mTip; 
        
        #endregion fields

        #region constructors

        /// <overloads>
        /// Initialises a new instance of the <see cref="ChamberlainExitVelocity">ChamberlainExitVelocity</see>
        /// class to the default values.
        /// </overloads>
        /// <summary>
        /// Initialises a new instance of the <see cref="ChamberlainExitVelocity">ChamberlainExitVelocity</see>
        /// class to the default values.
        /// </summary>
        public ChamberlainExitVelocity()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="ChamberlainExitVelocity">ChamberlainExitVelocity</see>
        /// class to the supplied values.
        /// </summary>
        /// <param name="TheTip">The tip</param>
        public ChamberlainExitVelocity(fswTip TheTip)
        {
            mTip = TheTip;
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Accepts references to the calculated values
        /// </summary>
        /// <param name="Velocity">Reference to external Velocity</param>
        /// <param name="JetVelocity">Reference to external JetVelocity</param>
        /// <param name="MachNo">Reference to external MachNo</param>
        /// <param name="Diameter">Reference to external Diameter</param>
        /// <param name="Density">Reference to external Density</param>
        public override void Calculate(ref double Velocity, ref double JetVelocity,
            ref double MachNo, ref double Diameter, ref double Density)
        {
            // Only returns what PreCalculate stored; Diameter receives the computed source
            // diameter mSourceDiam, not the geometric tip diameter.
            Velocity = mVelocity;
            JetVelocity = mJetVelocity;
            MachNo = mMachNo;
            Density = mDensity;
            Diameter = mSourceDiam;
        }

        public override bool IsChoked
        {
            // Reads the flag that PreCalculate sets on the tip, so it reflects the last
            // PreCalculate run.
            get {return mTip.ExitChoked;}
        }

        public override void PreCalculate()
        {
            double vFC = 0.0;
            double vDA0 = 0.0;
            double vDENSA = 0.0;
            fswEnvironment vEnv = null;
            double vXPXI = 0.0;
            double vBIGX = 0.0;
            fswFluid vFluid = null;
            double vRM = 0.0;
            int vLPI = 0;
            double vBIGMT = 0.0;
            double vTT = 0.0;
            double vFM = 0.0;
            double vTJO = 0.0;
            double vP0 = 0.0;
            double vTC = 0.0;
            double vT = 0.0;
            double vCS1 = 0.0;
            double vC26 = 0.0;
            double vM1 = 0.0;
            double vM2 = 0.0;
            double vVI = 0.0;
            double vVE = 0.0;
            double vSmCpL = 0.0;
            double vRHOE = 0.0;

            try
            {
                fswCalcOptions vOptions = mTip.GetCase().CalcOptions;
                vEnv = vOptions.ActiveEnvironment;
                vFluid = mTip.PrimaryFluid;
                bool vAATC = vOptions.AdiabaticTempCorr.Value;
                vTC = vFluid.PC.Value;
                // vTJO starts from the fluid's TC value and feeds only the first pass of the
                // choked loop, after which that loop overwrites it.
                vTJO = vFluid.TC.Value;
                vP0 = mInletPressure;
                // When no inlet pressure is known, the fluid's reference pressure is used for the
                // inlet-stage properties.
                if (vP0 == Constants.Defines.UNKNOWN) 
                    vP0 = vFluid.RefPressure.CalculationValue;

                thermoBase vSpecies = vFluid.ThermoObject;
                vT = vSpecies.AdiabaticTemp(vP0);
                mTip.ExitTemperature.CalculationValue = vT;
                mDensity = vSpecies.MassDensity(vP0, vT);
                mTip.Sonic.CalculationValue = vSpecies.SpeedOfSound(vP0, vT);          
                // Volume flow is mass flow over density at inlet conditions, e.g. 10 kg/s at 5
                // kg/m³ gives 2 m³/s.
                mTip.VolumeFlow.CalculationValue = mMassFlow / mDensity;

                // Total open area of all burners: one circle of mDiameter scaled by the opening
                // fraction and the burner count, e.g. d = 0.5 m, opening 1, count 1 gives about
                // 0.196 m².
                vFC = System.Math.PI / 4 * mDiameter * mDiameter * mTip.BurnerOpening.CalculationValue * mTip.BurnerCount.Value;
                // Diameter of a single circle with the same total area (0.196 m² gives back 0.5
                // m); vDA0 keeps this value for both Mach loops.
                mSourceDiam = System.Math.Sqrt(4.0 * vFC / System.Math.PI);
                vDA0 = mSourceDiam;

                // vDENSA holds a velocity here, volume flow over open area, e.g. 2 / 0.196 ≈ 10.2
                // m/s.
                vDENSA = mTip.VolumeFlow.Value / vFC;
                // Faster than a known sonic speed means a choked exit: velocity is capped at
                // sonic, Mach is 1, and the source diameter is recomputed from the volume flow at
                // that velocity.
                if (vDENSA > mTip.Sonic.Value && !mTip.Sonic.IsUnknown) 
                {
                    mVelocity = mTip.Sonic.Value;
                    mMachNo =  1.0; 
                    mSourceDiam = System.Math.Sqrt(1.2732395447351628 * mTip.VolumeFlow.Value / mVelocity);
                    mTip.ExitChoked = true;
                }
                else if (!mTip.Sonic.IsUnknown) 
                {
                    mVelocity = vDENSA;
                     mMachNo =  mVelocity / mTip.Sonic.Value;
                    mTip.ExitChoked = false;
                } 
                else
                {
                    // With an unknown sonic speed the superficial velocity is still used, but Mach
                    // stays UNKNOWN and the exit is not marked choked.
                    mVelocity = vDENSA;
                     mMachNo =  Constants.Defines.UNKNOWN;
                    mTip.ExitChoked = false;
                }

                // The second stage works at environment pressure, so vP0 and vT now describe
                // ambient rather than inlet conditions.
                vP0 = vEnv.Pressure.CalculationValue;
                vT = vSpecies.AdiabaticTemp(vP0);
                
                vBIGX = 0.001 * vFluid.MoleWt.CalculationValue;
                vCS1 = System.Math.Sqrt(vFluid.CpCv.CalculationValue * Constants.Defines.RGAS * vT / vBIGX);

                // CpCv minus one, used in both Mach formulas below.
                vRM = vFluid.CpCv.CalculationValue - 1;
                vDENSA = vSpecies.MassDensity(vP0, vT);
                vC26 = vSpecies.SpeedOfSound(vP0, vT);
                // Velocity the flow would have at ambient density through the same open area;
                // comparing it with the ambient sound speed selects one of the two iterations.
                vFM =  mMassFlow / vDENSA / vFC;

                if (vFM > vC26 && vC26 != Constants.Defines.UNKNOWN)
                {
                    // Both loops start from the Mach number of the inlet stage (1 when choked) and
                    // keep vBIGMT fixed at the ambient adiabatic temperature.
                    vM2 = mMachNo;
                    vBIGMT = vT;
                    // Stops once two successive Mach estimates differ by at most 0.0001; after 100
                    // passes the last vM1 is used as it stands.
                    for (vLPI = 0; vLPI < 100; vLPI ++)
                    {
                        vXPXI = thermoBase.StagnationTempFromFlowingTemp(vBIGMT,vFluid.CpCv.CalculationValue,vM2);

                        vTT = 3.6713 * mMassFlow / (vDA0 * vDA0) * 
                            System.Math.Sqrt(vTJO/(vFluid.CpCv.CalculationValue*vBIGX));
                        // vTJO is refreshed from this pass's stagnation temperature, so vTT on the
                        // next pass uses it one step late.
                        vTJO = 2 * vXPXI / (1 + 36.223E-6 * mMassFlow / (vDA0 * vDA0) * 
                            System.Math.Sqrt(vXPXI/(vFluid.CpCv.CalculationValue*vBIGX)));	

                        vM1 = System.Math.Sqrt(((vFluid.CpCv.CalculationValue + 1) * System.Math.Pow(vTT / vP0, vRM / vFluid.CpCv.CalculationValue) - 2) / vRM);
                        if (System.Math.Abs(vM1 - vM2) <= 0.0001) 
                            break;
                        vM2 = vM1;
                    }
                    // Jet velocity is Mach times the ideal-gas sound speed sqrt(CpCv·RGAS·T/M) at
                    // vBIGMT.
                    vVE = vM1 * System.Math.Sqrt(vFluid.CpCv.CalculationValue * Constants.Defines.RGAS * vBIGMT / vBIGX);

                    vSmCpL = System.Math.Sqrt(4 * mMassFlow / (System.Math.PI * vP0 * vM1) * 
                        System.Math.Sqrt(Constants.Defines.RGAS * vBIGMT / (vBIGX * vFluid.CpCv.CalculationValue)));

                    // Jet density comes from the ideal-gas law at ambient pressure and vBIGMT, not
                    // from the thermo object used earlier.
                    vRHOE = 	thermoBase.IdealGasDensity(vP0,vBIGMT,vFluid.MoleWt.CalculationValue); 
                    mTip.StartVelocity.CalculationValue = vVE;
                }
                else
                {
                    vM2 = mMachNo;
                    vBIGMT = vT;
                    for (vLPI = 0; vLPI < 100; vLPI ++)
                    {
                    vXPXI = 	thermoBase.StagnationTempFromFlowingTemp(vBIGMT,vFluid.CpCv.CalculationValue,vM2);

                    vVI = 36.223E-6 * mMassFlow / (vDA0 * vDA0) * 
                        System.Math.Sqrt(vXPXI/(vFluid.CpCv.CalculationValue*vBIGX));

                    // Closed form for Mach from vVI; e.g. vRM = 0.3, vVI = 1 gives sqrt((sqrt(1.6)
                    // − 1)/0.3) ≈ 0.94.
                    vM1 = System.Math.Sqrt((System.Math.Sqrt(1 + 2 * vRM * vVI * vVI) - 1) / vRM);	

                    if (System.Math.Abs(vM1 - vM2) <= 0.0001) 
                        break;
                    vM2 = vM1;
                    } 
                    vVE = vM1 * System.Math.Sqrt(vFluid.CpCv.CalculationValue * Constants.Defines.RGAS * vBIGMT / vBIGX);

                    vSmCpL = System.Math.Sqrt(4 * mMassFlow / (System.Math.PI * vP0 * vM1) * 
                        System.Math.Sqrt(Constants.Defines.RGAS * vBIGMT / (vBIGX * vFluid.CpCv.CalculationValue )));

                    vRHOE = 	thermoBase.IdealGasDensity(vP0,vBIGMT,vFluid.MoleWt.CalculationValue); 
                    mTip.StartVelocity.CalculationValue = vVE;
                }
                // These results replace the inlet-stage velocity, Mach and density set above.
                mDensity = vRHOE;
                mMachNo = vM1;
                mVelocity = vVE;
                // The source diameter is scaled by the square root of jet-to-air density, e.g. a
                // ratio of 0.25 halves it.
                mSourceDiam = vSmCpL * 
                    System.Math.Sqrt(vRHOE / thermoBase.AirDensity(mAtmPres, mAtmTemp));
                // Both branches set StartVelocity before this line, so the jet velocity equals
                // vVE.
                mJetVelocity = mTip.StartVelocity.Value;
            }
            catch (Exception) 
            {
                // mJetVelocity and any tip values written before the failure keep their values.
                mDensity = Constants.Defines.UNKNOWN;
                mVelocity = Constants.Defines.UNKNOWN;
                mMachNo = Constants.Defines.UNKNOWN;
                mSourceDiam = Constants.Defines.UNKNOWN;
            }
        }
        #endregion methods

    }
    #endregion ChamberlainExitVelocity
}
