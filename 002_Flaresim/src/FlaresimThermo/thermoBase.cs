/*
 * Provides the abstract base for a thermodynamic method bound to a fluid or another case object,
 * together with static correlations that any method can call. Subclasses supply the property
 * calculations, the setup and teardown calls, the data-sheet views and the XML persistence. The
 * base holds the owning fluid, the owner object and the case, plus option flags stored as
 * boolvalue objects owned by that fluid or object. ClearOldThermoVars strips "Thermo" variables
 * from the owner's case-study lists, and Dispose resets the fluid's molecular weight and LHV to
 * unknown. The static helpers keep no state and work only from their arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq;

namespace Flaresim.FlaresimThermo
{
    /// <summary>
    /// A thermodynamic basis.  Could be a fluid package or some ideal expression
    /// </summary>
    public abstract class thermoBase : IDisposable
    {
        #region Fields

        /// <summary>
        /// Fluid this method belongs to; null when the method was built from a general fswObj.
        /// </summary>
        protected fswFluid _fluid;
        /// <summary>
        /// Owner of the component data; it is the fluid itself in the fluid constructor, and
        /// ClearOldThermoVars casts it to ICaseStudy.
        /// </summary>
        protected fswObj _compOwner;
        /// <summary>
        /// Case of the owner, taken from GetCase at construction.
        /// </summary>
        protected fswCase _theCase;
        /// <summary>
        /// Option flag owned by the fluid or object passed to the constructor, created as false.
        /// </summary>
        public boolvalue _useTempCorrection;
        /// <summary>
        /// Backs UseCustomCompSelect; created as false by both constructors.
        /// </summary>
        public boolvalue _useCustomCompSelect;

        /// <summary>
        /// Oils may define their own hydraulic characteristics and
        /// a flash method.
        /// </summary>
        public boolvalue _hideFlashMethodOptions;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.  Create a standard thermodynamic calculation.
        /// </summary>
        /// <param name="TheFluid">Fluid using the calculations.</param>
        public thermoBase(fswFluid TheFluid)
        {
            // The fluid fills both the fluid slot and the owner slot, so TheFluid and TheObject
            // return the same instance.
            this._fluid = TheFluid;
            this._compOwner = TheFluid;
            this._theCase = TheFluid.GetCase();
            // Each flag is owned by the fluid and starts false.
            _useTempCorrection = new boolvalue(TheFluid, false);
            _useCustomCompSelect = new boolvalue(TheFluid, false);
            _hideFlashMethodOptions = new boolvalue(TheFluid, false);
        }

        /// <summary>
        /// Builds a method for a non-fluid owner: TheFluid stays null, and _hideFlashMethodOptions
        /// is not created here, so HideFlashMethodOptions returns null unless the public field is
        /// set later.
        /// </summary>
        public thermoBase(fswObj TheObject)
        {
            // With no fluid, Dispose skips its property resets.
            this._fluid = null;
            this._compOwner = TheObject;
            this._theCase = TheObject.GetCase();
            _useTempCorrection = new boolvalue(TheObject, false);
            _useCustomCompSelect = new boolvalue(TheObject, false);
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// All thermo must be able to be set up
        /// </summary>
        /// <param name="TheCase"></param>
        /// <returns></returns>
        public abstract bool StartThermo(fswCase TheCase);

        /// <summary>
        /// Counterpart of StartThermo.
        /// </summary>
        public abstract bool EndThermo();

        public abstract void InitThermoVars();

        public abstract void Copy(thermoBase Source);

        /// <summary>
        /// Display name of the method; SpecificHeatFromComp compares it to pick a Cp route, and the
        /// welltest view passes it to its header text.
        /// </summary>
        public abstract string MethodName { get; }

        /// <summary>
        /// WriteStatus selects whether the readiness check also reports its status.
        /// </summary>
        public abstract bool IsReady(bool WriteStatus);

        /// <summary>
        /// Local is passed through to the subclass unchanged.
        /// </summary>
        public abstract void ClearResults(bool Local);

        /// <summary>
        /// Needed for drawing the electronic data sheet.
        /// </summary>
        /// <returns></returns>
        public abstract Control ViewData();

        /// <summary>
        /// Drum counterpart of ViewData.
        /// </summary>
        public abstract Control ViewDrumData();

        /// <summary>
        /// Removes every case-study variable whose Description starts with "Thermo" from the
        /// owner's input, range-input and result lists. An owner that does not implement ICaseStudy
        /// makes the cast throw; a null owner gives null and nothing is removed.
        /// </summary>
        public void ClearOldThermoVars()
        {
            ICaseStudy FlaresimObj = (ICaseStudy)_compOwner;
            if (FlaresimObj != null)
            {
                // Walks each list from the end so that removing item k leaves items 0..k-1 at
                // their indices and none is skipped.
                for (int loopa = FlaresimObj.GetInputVars.Count(); loopa > 0; loopa--)
                {
                    csVarWrapper VarObj = FlaresimObj.GetInputVars[loopa - 1];
                    if (VarObj.Description.StartsWith("Thermo"))
                    {
                        FlaresimObj.GetInputVars.Remove(VarObj);
                    }
                }
                for (int loopa = FlaresimObj.GetInputRangeVars.Count(); loopa > 0; loopa--)
                {
                    csVarWrapper VarObj = FlaresimObj.GetInputRangeVars[loopa - 1];
                    if (VarObj.Description.StartsWith("Thermo"))
                    {
                        FlaresimObj.GetInputRangeVars.Remove(VarObj);
                    }
                }
                for (int loopa = FlaresimObj.GetResultVars.Count(); loopa > 0; loopa--)
                {
                    csVarWrapper VarObj = FlaresimObj.GetResultVars[loopa - 1];
                    if (VarObj.Description.StartsWith("Thermo"))
                    {
                        FlaresimObj.GetResultVars.Remove(VarObj);
                    }
                }
            }
        }

        /// <summary>
        /// Needed for drawing the electronic data sheet.
        /// </summary>
        public abstract void UpdateView(globals.fswUpdateViewEnum Scope);

        /// <summary>
        /// Recalculate the fluid composition data
        /// </summary>
        /// <returns></returns>
        public abstract bool PreCalculate();
        /// <summary>
        /// Initialise a fluid package's thermodynamic data
        /// </summary>
        /// <returns></returns>
        public abstract bool InitialiseFluid();
        /// <summary>
        /// Tidy up after a fluid package's main routine is complete
        /// </summary>
        /// <returns></returns>
        public abstract bool PostCalculate();

        /// <summary>
        /// Return the adiabatic temperature for the fluid in question.  Must handle high temperature pressure - dependent cp.
        /// </summary>
        /// <param name="Pres">Pressure, Pa</param>
        /// <returns></returns>
        public abstract double AdiabaticTemp(double Pres);
        /// <summary>
        /// Return the enthalpy of the fluid.
        /// </summary>
        /// <param name="Pres">Pressure, Pa</param>
        /// <param name="Temp">Temperature, C</param>
        /// <returns></returns>
        public abstract double GetVmgEnthalpy(double Pres, double Temp);
        /// <summary>
        /// Return the specifc heat of the fluid
        /// </summary>
        /// <param name="Pres">Pressure, Pa</param>
        /// <param name="Temp">Temperature, C</param>
        /// <returns></returns>
        public abstract double GetVmgCp(double Pres, double Temp);

        /// <summary>
        /// Calculate the critical pressures of the thermodynameic
        /// </summary>
        public abstract double EstimatePc();
        /// <summary>
        /// Calculate the critical temperatures of the thermodynameic
        /// </summary>
        /// <returns></returns>
        public abstract double EstimateTc();

        /// <summary>
        /// Return the mass density of the fluid.  Must handle 2-phase fluids correctly.
        /// </summary>
        /// <param name="Pres">Pressure, Pa.</param>
        /// <param name="Temp">Temperature, C.</param>
        /// <returns></returns>
        public abstract double MassDensity(double Pres, double Temp);
        /// <summary>
        /// Calculate the vapour fraction of the fluid.  Must handle liquids and solids.
        /// </summary>
        /// <param name="Pres">Pressure, Pa.</param>
        /// <param name="Temp">Temperature, C.</param>
        /// <returns>Vapour fraction</returns>
        public abstract double VapourFractionAt(double Pres, double Temp);
        /// <summary>
        /// Calculate the dynamic viscosity of the fluid in cP.
        /// </summary>
        /// <param name="Pres">Pressure, Pa.</param>
        /// <param name="Temp">Temperature, C.</param>
        /// <returns></returns>
        public abstract double Viscosity(double Pres, double Temp);
        /// <summary>
        /// Calculate the specific heat of the fluid in kJ/kg K.
        /// </summary>
        /// <param name="Pres">Pressure, Pa.</param>
        /// <param name="Temp">Temperature, C.</param>
        /// <returns></returns>
        public abstract double SpecificHeat(double Pres, double Temp);
        /// <summary>
        /// Calculate the sonic velocity of the fluid.  Must handle 2-phase fluids and calculate a "mixture velocity".
        /// </summary>
        /// <param name="Pres">Pressure, Pa.</param>
        /// <param name="Temp">Temperature, C.</param>
        /// <returns></returns>
        public abstract double SpeedOfSound(double Pres, double Temp);
        /// <summary>
        /// Calculate the gassiness of the fluid.  May be a dummy function on non - PR thermo packages and dashed on pipeline spreadsheets.
        /// </summary>
        /// <param name="Pres">Pressure, Pa.</param>
        /// <param name="Temp">Temperature, C.</param>
        /// <returns></returns>
        public abstract double Zfactor(double Pres, double Temp);
        /// <summary>
        /// Calculate all the thermo stuff.  Must handle 2 - phase fluids.
        /// </summary>
        /// <param name="Pres">Pressure, Pa.</param>
        /// <param name="CalcOutEnthalpy">Calculate outlet enthalpy</param>
        /// <param name="Temp">Temperature, C.</param>
        /// <param name="MassDensity">Calculate mass density.</param>
        /// <param name="SonicVelocity">Velocity</param>
        public abstract void UpdateTipProps(double Pres, bool CalcOutEnthalpy, out double Temp, out double MassDensity, out double SonicVelocity);

        /// <summary>
        /// Return basic data about vapour and liquid transport properties
        /// </summary>
        /// <param name="Pres">Pressure, Pa</param>
        /// <param name="Temp">Temperature, C</param>
        /// <param name="VapourFraction">Vapour fraction</param>
        /// <param name="VapourDensity">Vapour density, kg/m3</param>
        /// <param name="LiquidDensity">Liquid density, kg/m3</param>
        /// <param name="VapourViscosity">Vapour viscosity, cP</param>
        public abstract void TransportProps(
            double Pres,
            double Temp,
            out double VapourFraction,
            out double VapourDensity,
            out double LiquidDensity,
            out double VapourViscosity);
        /// <summary>
        /// Same outputs as TransportProps plus liquid viscosity and surface tension.
        /// </summary>
        public abstract void ExTransportProps(
            double Pres,
            double Temp,
            out double VapourFraction,
            out double VapourDensity,
            out double LiquidDensity,
            out double VapourViscosity,
            out double LiquidViscosity,
            out double SurfaceTension);

        /// <summary>
        /// Read the thermodynamics data from an xml fragment.
        /// </summary>
        /// <param name="El">The thermo element of an xml fragment</param>
        public abstract void XmlRead(XElement El);

        /// <summary>
        /// Save the thermodynamics data to an xml element.
        /// </summary>
        /// <param name="El">The thermo element of an xml fragment</param>
        public abstract void XmlSave(XElement El);

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Resets the fluid's MoleWt and LHV to UNKNOWN, but only when their status is dnsFixInput
        /// or dnsCalculated; values with any other status are left alone.
        /// </summary>
        public virtual void Dispose()
        {
            if (this._fluid != null)
            {
                if (this._fluid.MoleWt.Status == globals.StatusEnum.dnsFixInput ||this._fluid.MoleWt.Status == globals.StatusEnum.dnsCalculated)
                    this._fluid.MoleWt.Value = Constants.Defines.UNKNOWN;
                if (this._fluid.LHV.Status == globals.StatusEnum.dnsFixInput ||this._fluid.LHV.Status == globals.StatusEnum.dnsCalculated)
                    this._fluid.LHV.Value = Constants.Defines.UNKNOWN;
            }
        }

        /// <summary>
        /// Default for methods without their own component list: the add is refused.
        /// </summary>
        public virtual bool AddComponent(string compName)
        {
            return false;
        }

        /// <summary>
        /// Default reports success without changing anything.
        /// </summary>
        public virtual bool DeleteComponent(fswComponent TheComp)
        {
            return true;
        }

        /// <summary>
        /// No-op by default.
        /// </summary>
        public virtual void SelectComponent(fswComposition Comp, bool Adding)
        {
        }

        #endregion

        #region Standard Equations

        /// <summary>
        /// Isentropic temperature at Pres from a reference state: T = Tref / (Pref/Pres)^((k-1)/k).
        /// Example: Tref 300, Pref 2e5, Pres 1e5, k 1.4 gives 300 / 2^0.2857 = 300 / 1.219 ≈ 246.1.
        /// Temperatures must be absolute for the ratio to hold.
        /// </summary>
        public static double AdiabaticTempFlaresim(double Pref, double Tref, double Pres, double CpCv)
        {
            return Tref / System.Math.Pow(Pref / Pres, (CpCv - 1) / CpCv);
        }

        /// <summary>
        /// Method 0 interpolates linearly in the eight-point table; any other Method uses the
        /// polynomial / power-law correlation. Example, Method 0 with MolWt 20: the search stops at
        /// i = 2 (30.1 ≥ 20), the slope is (48.79e5 - 46.04e5) / 14.1 ≈ 19503.5 per unit of MW, and
        /// the result is 48.79e5 - 19503.5 × 10.1 ≈ 46.82e5.
        /// </summary>
        public static double EstimatePcFromMW(double MolWt, int Method)
        {
            double Slope = Constants.Defines.UNKNOWN;
            int i;
            double Pc = Constants.Defines.UNKNOWN;
            double mw2 = Constants.Defines.UNKNOWN;
            double mw3 = Constants.Defines.UNKNOWN;
            double mw4 = Constants.Defines.UNKNOWN;
            double mw5 = Constants.Defines.UNKNOWN;
            double[] MolWtTable = { 2, 16, 30.1, 44.1, 58.1, 72.2, 86.2, 100 };
            double PcRatio = Constants.Defines.UNKNOWN;
            double[] PcTable = { 12.97E05, 46.04E05, 48.79E05, 42.49E05, 37.96E05, 33.68E05, 30.30E05, 27.35E05 };
            double result = Constants.Defines.UNKNOWN;
            double PseudoVR = Constants.Defines.UNKNOWN;

            if (Method == 0)
            {
                // Clamping MolWt to 2..100 keeps the search inside the table: at 100 it stops on
                // the last entry and never reads past index 7.
                MolWt = (MolWt < 2) ? 2 : MolWt;
                MolWt = (MolWt > 100) ? 100 : MolWt;
                i = 0;
                do
                {
                    // The do-while steps i to at least 1 before testing, so i-1 is never negative;
                    // MolWt 2 interpolates between entries 0 and 1 and returns PcTable[0].
                    i += 1;
                } while (MolWtTable[i] < MolWt);
                Slope = (PcTable[i] - PcTable[i - 1]) / (MolWtTable[i] - MolWtTable[i - 1]);
                // Intercept of the line through the two bracketing points, so Slope * MolWt + Pc
                // reproduces both table values at their ends.
                Pc = PcTable[i] - Slope * MolWtTable[i];
                result = Slope * MolWt + Pc;
            }
            else
            {
                // Powers of MolWt are computed once for the polynomial branches; they are unused
                // above 120.
                mw2 = MolWt * MolWt;
                mw3 = mw2 * MolWt;
                mw4 = mw2 * mw2;
                mw5 = mw2 * mw3;
                // Both correlations switch from a polynomial to an exponential form at MolWt 120,
                // with no blending between the two.
                if (MolWt < 120)
                {
                    PcRatio = 3.17432 + 8.39659 * MolWt - 0.10822 * mw2 + 0.00101 * mw3 - 0.000004896 * mw4 + 0.000000008438 * mw5;
                }
                else
                {
                    PcRatio = System.Math.Exp(0.6358 * System.Math.Log(MolWt) + 2.951);
                }
                if (MolWt < 120)
                {
                    PseudoVR = 0.05196 + 0.01509 * MolWt - 0.0001329 * mw2 + 0.0000005369 * mw3 - 0.0000000007808 * mw4;
                }
                else
                {
                    PseudoVR = 0.82 - 0.6178 * System.Math.Exp(-MolWt / 37.83) - 0.1649 * System.Math.Exp(-MolWt / 175.3);
                }
                // Combines the two correlated quantities; the final factor of 100000 scales the
                // result.
                result = 5.5303E07 * System.Math.Pow(PcRatio, -2.3125) * System.Math.Pow(PseudoVR, 2.3201) * 100000;
            }
            return result;
        }

        /// <summary>
        /// Mirrors EstimatePcFromMW with the Tc table and a different final power law, using the
        /// same MolWt clamp, table search and 120 split. For example, Method 0 with MolWt 16 lands
        /// exactly on the second entry and returns 190.8.
        /// </summary>
        public static double EstimateTcFromMW(double MolWt, int Method)
        {
            double Slope = Constants.Defines.UNKNOWN;
            int i;
            double Tc = Constants.Defines.UNKNOWN;
            double mw2 = Constants.Defines.UNKNOWN;
            double mw3 = Constants.Defines.UNKNOWN;
            double mw4 = Constants.Defines.UNKNOWN;
            double mw5 = Constants.Defines.UNKNOWN;
            double[] MolWtTable = { 2, 16, 30.1, 44.1, 58.1, 72.2, 86.2, 100 };
            double TcRatio = Constants.Defines.UNKNOWN;
            double[] TcTable = { 33.4, 190.8, 305.6, 370.1, 425.2, 469.8, 507.6, 540.4 };
            double result = Constants.Defines.UNKNOWN;
            double PseudoVR = Constants.Defines.UNKNOWN;

            if (Method == 0)
            {
                MolWt = (MolWt < 2) ? 2 : MolWt;
                MolWt = (MolWt > 100) ? 100 : MolWt;
                i = 0;
                do
                {
                    i += 1;
                } while (MolWtTable[i] < MolWt);
                Slope = (TcTable[i] - TcTable[i - 1]) / (MolWtTable[i] - MolWtTable[i - 1]);
                Tc = TcTable[i] - Slope * MolWtTable[i];
                result = Slope * MolWt + Tc;
            }
            else
            {
                mw2 = MolWt * MolWt;
                mw3 = mw2 * MolWt;
                mw4 = mw2 * mw2;
                mw5 = mw2 * mw3;
                if (MolWt < 120)
                {
                    // Same polynomial as the ratio in EstimatePcFromMW; only the final combination
                    // differs.
                    TcRatio = 3.17432 + 8.39659 * MolWt - 0.10822 * mw2 + 0.00101 * mw3 - 0.000004896 * mw4 + 0.000000008438 * mw5;
                }
                else
                {
                    TcRatio = System.Math.Exp(0.6358 * System.Math.Log(MolWt) + 2.951);
                }
                if (MolWt < 120)
                {
                    PseudoVR = 0.05196 + 0.01509 * MolWt - 0.0001329 * mw2 + 0.0000005369 * mw3 - 0.0000000007808 * mw4;
                }
                else
                {
                    PseudoVR = 0.82 - 0.6178 * System.Math.Exp(-MolWt / 37.83) - 0.1649 * System.Math.Exp(-MolWt / 175.3);
                }
                // Tc from the same two correlated quantities with their own exponents; no scale
                // factor is applied.
                result = 19.0623 * System.Math.Pow(TcRatio, 0.58848) * System.Math.Pow(PseudoVR, 0.35960);
            }
            return result;
        }

        /// <summary>
        /// Sonic velocity c = sqrt(k·P/ρ). Example: k 1.4, P 101325 Pa, ρ 1.2265 kg/m3 gives
        /// sqrt(115658) ≈ 340 m/s. Abs keeps Sqrt from returning NaN when an input is negative.
        /// </summary>
        public static double SpeedOfSoundFlaresim(double CpCv, double Pres, double Rho)
        {
            return System.Math.Sqrt(System.Math.Abs(CpCv * Pres / Rho));
        }

        /// <summary>
        /// Air is treated as an ideal gas with molecular weight 29: at 101325 Pa and 288.15 K this
        /// gives about 1.2265 kg/m3.
        /// </summary>
        public static double AirDensity(double Pres, double Temp)
        {
            return IdealGasDensity(Pres, Temp, 29.0);
        }

        public static double IdealGasDensity(double Pres, double Temp, double MolWt)
        {
            // Ideal-gas density ρ = P·MW/(R·T) with R = 8.31446 J/mol K; the 0.001 converts MW
            // from g/mol to kg/mol, so Pres is in Pa and Temp must be absolute.
            return (Pres * MolWt * 0.001) / (8.31446 * Temp);
        }

        public static double BasicStaticPres(double TotalPres, double Rho, double Vel)
        {
            // Subtracts the incompressible dynamic pressure ½ρv² from the total pressure;
            // BasicTotalPres adds it back.
            return TotalPres - (0.5 * Rho * Vel * Vel);
        }

        public static double BasicTotalPres(double StaticPres, double Rho, double Vel)
        {
            return StaticPres + (0.5 * Rho * Vel * Vel);
        }

        public static double FlowingTempFromStagnationTemp(double Temp, double CpCv, double Mach)
        {
            // Isentropic relation T_static = T_total / (1 + (k-1)/2·M²), written with a factor of
            // 2 cleared. Example: k 1.4, M 1 divides by 1.2. StagnationTempFromFlowingTemp is the
            // exact inverse.
            return 2 * Temp / (2 + (CpCv - 1) * Mach * Mach);
        }

        public static double StagnationTempFromFlowingTemp(double Temp, double CpCv, double Mach)
        {
            return Temp * (2 + (CpCv - 1) * Mach * Mach) / 2;
        }

        /// <summary>
        /// Isentropic static pressure P = P0 / (1 + (k-1)/2·M²)^(k/(k-1)). Mach above 1 is treated
        /// as 1, so the largest divisor is 1.2^3.5 ≈ 1.893 for k 1.4. k must differ from 1, or the
        /// exponent divides by zero.
        /// </summary>
        public static double StaticPres(double TotalPres, double Mach, double CpCv)
        {
            if (Mach > 1.0)
            {
                Mach = 1.0;
            }
            return TotalPres / System.Math.Pow(1 + 0.5 * (CpCv - 1) * Mach * Mach, CpCv / (CpCv - 1));
        }

        /// <summary>
        /// Inverse of StaticPres, with the same Mach cap at 1.
        /// </summary>
        public static double TotalPres(double StaticPres, double Mach, double CpCv)
        {
            if (Mach > 1.0)
            {
                Mach = 1.0;
            }
            return StaticPres * System.Math.Pow(1 + 0.5 * (CpCv - 1) * Mach * Mach, CpCv / (CpCv - 1));
        }

        /// <summary>
        /// Mixture Cp as a forward difference of the enthalpy polynomial over a 0.1 degree step,
        /// unless the composition's thermo object reports the method name tested below, in which
        /// case its GetVmgCp is used. Any exception yields UNKNOWN; an empty composition on the
        /// difference path gives 0.
        /// </summary>
        public static double SpecificHeatFromComp(fswComposition Comp, double Temp, double Pres)
        {
            double result = 0.0;
            double Tmin = 0.0;
            double TotalMW = 0.0;
            double CpResult = Constants.Defines.UNKNOWN;

            try
            {
                // Mixture molecular weight, Σ x_i·MW_i, is needed only to turn mole fractions into
                // mass fractions.
                if (Comp.CompositionBasis == globals.fswBasis.bMole)
                {
                    for (int c = 0; c < Comp.Count; c++)
                    {
                        TotalMW += Comp.GetFraction(c).Value * Comp.GetComponent(c).MoleWt.Value;
                    }
                }

                if (Comp.ThermoObject != null && Comp.ThermoObject.MethodName == "Symmetry Fluids Engine")
                {
                    CpResult = Comp.ThermoObject.GetVmgCp(Pres, Temp);
                }
                else
                {
                    for (int c = 0; c < Comp.Count; c++)
                    {
                        // The enthalpies are per unit mass, so mole fractions become mass
                        // fractions, x_i * MW_i / MW_mix, as in fswFluid.CalculateEnthalpyAtT.
                        double fpc = 0;
                        if (Comp.CompositionBasis == globals.fswBasis.bMole)
                        {
                            fpc = Comp.GetFraction(c).Value * Comp.GetComponent(c).MoleWt.Value / TotalMW;
                        }
                        else
                        {
                            fpc = Comp.GetFraction(c).Value;
                        }
                        // Coefficients 2..7 multiply Temp^(i-2). The i = 2 term is constant and
                        // cancels in the difference, so the sum equals H(T+0.1) - H(T) weighted by
                        // each mass fraction.
                        for (int i = 2; i < 8; i++)
                        {
                            Tmin = System.Math.Pow(Temp + 0.1, (i - 2)) - System.Math.Pow(Temp, (i - 2));
                            result += fpc * Comp.GetComponent(c).GetEnthalpy(i).Value * Tmin;
                        }
                    }

                    // Dividing by the 0.1 step gives the slope dH/dT.
                    CpResult = result / 0.1;
                }
            }
            catch (Exception)
            {
                CpResult = Constants.Defines.UNKNOWN;
            }

            return CpResult;
        }

        /// <summary>
        /// Real-gas density ρ = P·MW/(Z·R·T) with R = 8315.1 J/kmol K, so MW is kg/kmol and Temp is
        /// absolute; Z comes from ZfactorFlaresim with the same pressure, temperature and critical
        /// values.
        /// </summary>
        public static double MassDensityFlaresim(double Pres, double MW, double Temp, double PC, double TC, bool ZfOpt)
        {
            return Pres * MW / (ZfactorFlaresim(Pres, Temp, PC, TC, ZfOpt) * 8315.1 * Temp);
        }

        /// <summary>
        /// Returns a compressibility factor. With Method false it uses a reduced-property
        /// correlation clamped to 0.4..1.1. With Method true it solves the cubic Z³ - Z² + (A - B -
        /// B²)Z - AB = 0 and clamps the chosen root to 0.4..2.0. Pc, Tc and Pres must share units,
        /// and Temp and Tc must both be absolute.
        /// </summary>
        public static double ZfactorFlaresim(double Pres, double Temp, double Pc, double Tc, bool Method)
        {
            double a = 0, b = 0, c = 0, d = 0, e = 0;
            int i;
            double w = 0.0, y = 0.0, z = 0.0;
            double j = 0, k = 0, m = 0, n = 0, o = 0, gas_const = 0;
            // Unused root slots keep -1e10 so they never win the largest-root search below.
            double[] zreal = new double[3] { -1.0E+10, -1.0E+10, -1.0E+10 };
            double x;

            if (Method == false)
            {
                j = Pres / Pc;
                m = Temp / Tc;
                // Z = 1 + 0.0703·(Pr/Tr)·(1.6 - 6/Tr²). Example: Pr 1, Tr 2 gives 1 +
                // 0.0703·0.5·0.1 ≈ 1.0035.
                o = 1.0 + 0.0703 * j / m * (1.6 - 6.0 / m / m);
                o = (o > 1.1) ? 1.1 : o;
                o = (o < 0.4) ? 0.4 : o;
            }
            else
            {
                gas_const = 8314.46;
                // The cubic's coefficients depend on Tc^2.5 and, through y, on Temp^2.5, giving
                // the dimensionless A (y) and B (d).
                x = 0.42748 * gas_const * gas_const * System.Math.Pow(Tc, 2.5) / Pc;
                b = 0.08664 * gas_const * Tc / Pc;
                y = x * Pres / (gas_const * Temp * (gas_const * Temp) * System.Math.Sqrt(Temp));
                d = Pres * b / (gas_const * Temp);
                // a, n and o are the coefficients of Z², Z and Z⁰. c and b then become the p and q
                // of the depressed cubic in t = Z - a/3, and e = p³/27 + q²/4 is Cardano's
                // discriminant.
                a = -1.0;
                n = y - d - d * d;
                o = -y * d;
                c = (3.0 * n - a * a) / 3.0;
                b = (2.0 * a * a * a - 9.0 * a * n + 27.0 * o) / 27.0;
                e = c * c * c / 27.0 + b * b / 4.0;
                if (e > 0.0)
                {
                    // e > 0 has one real root; the cube root of w is taken on its absolute value
                    // with the sign restored, because Math.Pow returns NaN for a negative base
                    // with a fractional exponent.
                    j = System.Math.Pow(-0.5 * b + System.Math.Sqrt(e), 0.333333333333333);
                    w = -0.5 * b - System.Math.Sqrt(e);
                    if (w > 0.0)
                    {
                        k = System.Math.Pow(w, 0.333333333333333);
                    }
                    else
                    {
                        k = -(System.Math.Pow(System.Math.Abs(w), 0.333333333333333));
                    }
                    z = j + k;
                    zreal[0] = z - a / 3.0;
                }
                else if (e == 0.0)
                {
                    // e = 0 gives a repeated root, stored in both the second and third slots.
                    j = System.Math.Pow(-0.5 * b + System.Math.Sqrt(e), 0.333333333333333);
                    w = -0.5 * b - System.Math.Sqrt(e);
                    if (w > 0.0)
                    {
                        k = System.Math.Pow(w, 0.333333333333333);
                    }
                    else
                    {
                        k = -(System.Math.Pow(System.Math.Abs(w), 0.333333333333333));
                    }
                    z = j + k;
                    zreal[0] = z - a / 3.0;
                    z = -0.5 * (j + k);
                    zreal[1] = z - a / 3.0;
                    zreal[2] = zreal[1];
                }
                else
                {
                    // e < 0 gives three real roots by the trigonometric method, each offset by
                    // 2π/3; the sign in the Acos argument follows the sign of q.
                    for (i = 0; i <= 2; i++)
                    {
                        if (b > 0.0)
                        {
                            m = System.Math.Acos(-System.Math.Sqrt(b * b / 4.0 / (-c * c * c / 27.0)));
                        }
                        else
                        {
                            m = System.Math.Acos(System.Math.Sqrt(b * b / 4.0 / (-c * c * c / 27.0)));
                        }
                        z = 2.0 * System.Math.Sqrt(-c / 3.0) * System.Math.Cos(m + 2.0943951023931953 * i);
                        zreal[i] = z - a / 3.0;
                    }
                }
                // Picks the largest real root not above 2.0. If every root exceeds 2.0, o stays at
                // -1e10 and the clamp below turns it into 0.4.
                o = -1.0E+10;
                for (i = 0; i <= 2; i++)
                {
                    if ((zreal[i] > o) && (zreal[i] <= 2.0))
                    {
                        o = zreal[i];
                    }
                }
                o = (o > 2.0) ? 2.0 : o;
                o = (o < 0.4) ? 0.4 : o;
            }
            return o;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Exposes the flag object itself, so callers read or set its Value directly.
        /// </summary>
        public boolvalue UseTempCorrection {
            get
            {
                return _useTempCorrection;
            }
        }

        public boolvalue HideFlashMethodOptions
        {
            get
            {
                return _hideFlashMethodOptions;
            }
        }

        /// <summary>
        /// Capability flags that default to false; methods that provide the matching calculation
        /// override them.
        /// </summary>
        public virtual bool CalculatesCPCV
        {
            get
            {
                return false;
            }
        }

        public virtual bool CalculatesCriticals
        {
            get
            {
                return false;
            }
        }

        public virtual bool CalculatesTransportProperties
        {
            get
            {
                return false;
            }
        }

        public virtual bool HasCustomCompSelect
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the stored flag.
        /// </summary>
        public virtual bool UseCustomCompSelect
        {
            get
            {
                return this._useCustomCompSelect.Value;
            }

            set
            {
                this._useCustomCompSelect.Value = false;
            }
        }

        public virtual bool Is2PhaseMethod
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Defaults to a vapour-only method.
        /// </summary>
        public virtual bool IsVapour
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Null when the method was built from a general fswObj.
        /// </summary>
        public fswFluid TheFluid
        {
            get
            {
                return _fluid;
            }
        }

        /// <summary>
        /// The fluid in the fluid constructor, otherwise the object passed in.
        /// </summary>
        public fswObj TheObject
        {
            get
            {
                return _compOwner;
            }
        }

        #endregion

    }
}
