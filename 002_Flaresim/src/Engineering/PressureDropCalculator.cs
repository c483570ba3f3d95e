/*
 * Computes static and total pressure at four points of a flare tip (tip outlet, tip inlet, seal
 * inlet, stack inlet), working backward from the exit toward the stack. Callers set inputs through
 * the properties, call Calculate with the furthest element they need, then read results through
 * GetElementPressure and the Get accessors. Calculate picks one of three paths: a placeholder
 * result for WellTest and Combined HP/LP tips, an all-atmospheric result for zero mass flow, or
 * the full CalculateProfile march. CalculateProfile gets fluid properties from the thermo object
 * at each trial pressure and solves each stage by fixed-point iteration, feeding each element's
 * pressures into the next.
 */
using System;

using Flaresim;

namespace Flaresim.Engineering
{
    public class PressureDropCalculator
    {
        /// <summary>
        /// Values double as indices into m_Pressures and run from exit to stack, so
        /// CalculateProfile stops after the requested element by comparing Element with &lt;=.
        /// </summary>
        public enum PressureElement : int
        {
            TIPOUTLET = 0,
            TIPINLET = 1,
            SEALINLET = 2,
            STACKINLET = 3
        }

        public enum PressureType : int
        {
            STATIC = 0,
            TOTAL = 1
        }

        #region "Constants"

        /// <summary>
        /// Length of m_Pressures, one slot per PressureElement value.
        /// </summary>
        private const int c_Elements = 4;
        /// <summary>
        /// Pass limit for every fixed-point loop in CalculateProfile; a loop that reaches it
        /// without meeting m_PresTol ends the calculation early.
        /// </summary>
        private const int c_IterMax = 1000;
        /// <summary>
        /// Sentinel for an unset or not-yet-calculated value; inputs are compared against it to
        /// choose defaults, such as ExitLoss falling back to 1 or a missing PresSpec falling back
        /// to atmospheric pressure.
        /// </summary>
        private const double c_EMPTY = -32767d;

        #endregion

        private bool m_AdiaCorrection = false;

        /// <summary>
        /// These three are defaults only; CalculateProfile overwrites them from the case's
        /// calculation options before it iterates.
        /// </summary>
        private double m_PresTol = 0.1;
        private int m_RiserElements = 40;
        private int m_TipElements = 4;

        private double m_AtmopshericPressure = c_EMPTY;
        private double m_CalcEffectiveOpening = c_EMPTY;
        private double m_CalcJetMach = c_EMPTY;
        private double m_CalcCriticalPres = c_EMPTY;
        private double m_Contraction = c_EMPTY;
        private double m_ContractionSpec = c_EMPTY;
        private double m_CpCv = c_EMPTY;
        private double m_EffectiveOpening = c_EMPTY;
        private double m_ExitLoss = c_EMPTY;
        private double m_MassFlow = c_EMPTY;
        private double m_MolWt = c_EMPTY;
        private double m_Pc = c_EMPTY;
        private double m_PresRef = c_EMPTY;
        private double m_PresSpec = c_EMPTY;
        private double m_RiserDiameter = c_EMPTY;
        private double m_Roughness = c_EMPTY;
        private string m_SealType = string.Empty;
        private double m_StackLength = c_EMPTY;
        private double m_Tc = c_EMPTY;
        private double m_Temp = c_EMPTY;
        private double m_TipDiameter = c_EMPTY;
        private double m_TipLength = c_EMPTY;
        private string m_TipType = string.Empty;
        private double m_Visc = c_EMPTY;
        private bool m_Zfactor = false;
        private int m_Burners = 0;
        private bool m_CalcOpening = false;
        private bool m_CalcIsCritical = false;
        private double m_CalcTemp = c_EMPTY;
        private string m_DPCurveInterpolationBasis = string.Empty;

        /// <summary>
        /// Indexed by PressureElement; Static and Total stay c_EMPTY until an element is
        /// calculated.
        /// </summary>
        private PressureHolder[] m_Pressures;
        private double m_DpRefT = c_EMPTY;
        private double m_DPRefMw = c_EMPTY;
        private FlaresimThermo.thermoBase m_Thermo = null;
        private fswTip m_Tip = null;
        /// <summary>
        /// Clear resets both curve flags to false, so they must be set after Clear (and after
        /// construction) to take effect.
        /// </summary>
        private bool m_useTipDPCurve = false;
        private bool m_useSealDPCurve = false;
        private double[] m_DPCurveTipDPdata = null;
        private double[] m_DPCurveSealDPdata = null;
        private double[] m_DPCurveFlowData = null;
        /// <summary>
        /// Rebuilt on every lookup from the current curve arrays, so changes to those arrays apply
        /// on the next calculation.
        /// </summary>
        private Math.InterpBase _TipDpCurve = null;
        private Math.InterpBase _SealDpCurve = null;

        private struct PressureHolder
        {
            public double Static;
            public double Total;
        }

        /// <summary>
        /// Owner supplies the seal diameter basis and the tip name used in choke warnings; the
        /// pressure array is sized and cleared here, so every slot starts at c_EMPTY.
        /// </summary>
        public PressureDropCalculator(fswTip Owner)
        {
            m_Tip = Owner;

            m_Pressures = new PressureHolder[c_Elements];
            this.Clear();

            return;
        }


        public bool AdiaCorrection
        {
            get { return m_AdiaCorrection; }
            set { m_AdiaCorrection = value; }
        }

        public double AtmosphericPressure
        {
            get { return m_AtmopshericPressure; }
            set { m_AtmopshericPressure = value; }
        }

        public int Burners
        {
            get { return m_Burners; }
            set { m_Burners = value; }
        }

        public bool CalcOpening
        {
            get { return m_CalcOpening; }
            set { m_CalcOpening = value; }
        }

        /// <summary>
        /// Returns false only when an exception escapes. CalculateProfile returns early without
        /// throwing when a loop fails to converge, so a true result does not by itself mean that
        /// every requested element was filled.
        /// </summary>
        public bool Calculate(PressureElement Element)
        {
            bool result = false;

            try
            {
                // Tip type is tested before mass flow, so these two types get the placeholder
                // result even at zero flow.
                if (m_TipType == @"WellTest") {
                    this.CalculateAsUnknown();

                } else if (m_TipType == @"Combined HP/LP") {
                    this.CalculateAsUnknown();

                } else if (m_MassFlow == 0) {
                    this.ZeroFlowCalculation();

                } else {
                    this.CalculateProfile(Element);
                }

                result = true;

            } catch (Exception) {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Resets the pressures and calculated outputs but keeps the inputs; it also switches both
        /// DP-curve flags off.
        /// </summary>
        public bool Clear()
        {
            int i = 0;
            int UBound = 0;
            bool result = false;

            try
            {
                UBound = m_Pressures.Length;
                for (i = 0; (i <= (UBound - 1)); i++) {
                    m_Pressures[i].Static = c_EMPTY;
                    m_Pressures[i].Total = c_EMPTY;
                }
                m_Contraction = c_EMPTY;
                m_CalcEffectiveOpening = c_EMPTY;
                m_CalcJetMach = c_EMPTY;
                m_CalcCriticalPres = c_EMPTY;
                m_CalcIsCritical = false;

                m_useTipDPCurve = false;
                m_useSealDPCurve = false;

                result = true;

            } catch (Exception) {
                result = false;
            }
            return result;
        }

        public string DPCurveInterpolationBasis
        {
            get { return m_DPCurveInterpolationBasis; }
            set { m_DPCurveInterpolationBasis = value; }
        }

        public double ContractionSpec
        {
            get { return m_ContractionSpec; }
            set { m_ContractionSpec = value; }
        }

        public double CpCv
        {
            get { return m_CpCv; }
            set { m_CpCv = value; }
        }

        public double EffectiveOpening
        {
            get { return m_EffectiveOpening; }
            set { m_EffectiveOpening = value; }
        }

        public double ExitLoss
        {
            get { return m_ExitLoss; }
            set { m_ExitLoss = value; }
        }

        public double GetContraction()
        {
            return m_Contraction;

        }

        public double GetEffectiveOpening()
        {
            return m_CalcEffectiveOpening;
        }

        /// <summary>
        /// An element value outside the array raises IndexOutOfRangeException, which the catch
        /// turns into c_EMPTY.
        /// </summary>
        public double GetElementPressure(PressureElement elem,
            PressureType type)
        {
            double result = c_EMPTY;
            try
            {
                if ((type == PressureType.STATIC)) {
                    result = m_Pressures[(int)elem].Static;
                } else {
                    result = m_Pressures[(int)elem].Total;
                }

            } catch (Exception) {
                result = c_EMPTY;
            }
            return result;
        }

        public double GetJetMach()
        {
            return m_CalcJetMach;

        }

        public double MassFlow
        {
            get { return m_MassFlow; }
            set { m_MassFlow = value; }
        }

        public double MolWt
        {
            get { return m_MolWt; }
            set { m_MolWt = value; }
        }

        public double Pc
        {
            get { return m_Pc; }
            set { m_Pc = value; }
        }

        public double PresRef
        {
            get { return m_PresRef; }
            set { m_PresRef = value; }
        }

        public double PresSpec
        {
            get { return m_PresSpec; }
            set { m_PresSpec = value; }
        }

        public double RiserDiameter
        {
            get { return m_RiserDiameter; }
            set { m_RiserDiameter = value; }
        }

        public double Roughness
        {
            get { return m_Roughness; }
            set { m_Roughness = value; }
        }

        public string SealType
        {
            get { return m_SealType; }
            set { m_SealType = value; }
        }

        public double StackLength
        {
            get { return m_StackLength; }
            set { m_StackLength = value; }
        }

        public FlaresimThermo.thermoBase ThermoObject
        {
            get { return m_Thermo; }
            set { m_Thermo = value; }
        }

        public double Tc
        {
            get { return m_Tc; }
            set { m_Tc = value; }
        }

        public double Temp
        {
            get { return m_Temp; }
            set { m_Temp = value; }
        }

        public double GetCalcTemp()
        {
            return m_CalcTemp;
        }

        public double TipDiameter
        {
            get { return m_TipDiameter; }
            set { m_TipDiameter = value; }
        }

        public double TipLength
        {
            get { return m_TipLength; }
            set { m_TipLength = value; }
        }

        public string TipType
        {
            get { return m_TipType; }
            set { m_TipType = value; }
        }

        public double Visc
        {
            get { return m_Visc; }
            set { m_Visc = value; }
        }

        public bool ZfactorMethod
        {
            get { return m_Zfactor; }
            set { m_Zfactor = value; }
        }

        public bool useTipDPCurve
        {
            get { return m_useTipDPCurve; }
            set { m_useTipDPCurve = value; }
        }

        public bool useSealDPCurve
        {
            get { return m_useSealDPCurve; }
            set { m_useSealDPCurve = value; }
        }

        public double DpRefT
        {
            get { return m_DpRefT; }
            set { m_DpRefT = value; }
        }

        public double DPRefMw
        {
            get { return m_DPRefMw; }
            set { m_DPRefMw = value; }
        }

        public double[] DPCurveTipDPData
        {
            get { return m_DPCurveTipDPdata; }
            set { m_DPCurveTipDPdata = value; }
        }

        public double[] DPCurveSealDPData
        {
            get { return m_DPCurveSealDPdata; }
            set { m_DPCurveSealDPdata = value; }
        }

        public double[] DPCurveFlowData
        {
            get { return m_DPCurveFlowData; }
            set { m_DPCurveFlowData = value; }
        }

        /// <summary>
        /// Produces a placeholder result with no hydraulics: contraction 1, temperature passed
        /// through, and the effective opening defaulting to 1 when it is to be calculated and none
        /// was given.
        /// </summary>
        private void CalculateAsUnknown()
        {
            int i = 0;

            m_Pressures[0].Static = m_AtmopshericPressure;
            m_Pressures[1].Static = m_AtmopshericPressure;
            // The loop starts at 1, so afterwards only the tip outlet static holds atmospheric
            // pressure; elements 1 to 3 are c_EMPTY and the tip outlet total is left as it was.
            for (i = 1; (i <= (c_Elements - 1)); i++) {
                m_Pressures[i].Static = c_EMPTY;
                m_Pressures[i].Total = c_EMPTY;
            }

            m_CalcTemp = m_Temp;
            m_Contraction = 1;
            if (m_CalcOpening &
              (m_EffectiveOpening == c_EMPTY)) {
                m_EffectiveOpening = 1;
            }

            m_CalcEffectiveOpening = m_EffectiveOpening;
        }

        /// <summary>
        /// A given ContractionSpec takes precedence; otherwise the coefficient follows from the
        /// ratio of open area to full flow area. Example: ratio 1 gives 1/(1+0) = 1, and ratio 0.5
        /// gives 1/(1+sqrt(0.205)) ≈ 0.688.
        /// </summary>
        private void CalculateContraction(double areaopening,
            double areatip)
        {
            double con = c_EMPTY;
            double t0 = c_EMPTY;

            if (!(m_ContractionSpec == c_EMPTY)) {
                con = m_ContractionSpec;

            } else {
                t0 = (areaopening / areatip);
                con = (1 / (1 + System.Math.Sqrt((0.41 * (1 - t0)))));
            }

            m_Contraction = con;

        }

        /// <summary>
        /// Any basis other than exactly "Linear" gives spline interpolation; the flow data is the
        /// x-axis and the mass flow is the lookup value.
        /// </summary>
        private double GetDpCurveTipInletDP(double mass)
        {
            if (this.DPCurveInterpolationBasis == "Linear") {
                this._TipDpCurve = new Math.InterpLinear(this.DPCurveFlowData, this.DPCurveTipDPData);
            } else {
                this._TipDpCurve = new Math.InterpSpline(this.DPCurveFlowData, this.DPCurveTipDPData);
            }

            return _TipDpCurve.interp(mass);
        }

        /// <summary>
        /// Same scheme as the tip curve, sharing the flow axis but reading the seal DP column.
        /// </summary>
        private double GetDpCurveSealDP(double mass)
        {
            if (this.DPCurveInterpolationBasis == "Linear") {
                this._SealDpCurve = new Math.InterpLinear(this.DPCurveFlowData, this.DPCurveSealDPData);
            } else {
                this._SealDpCurve = new Math.InterpSpline(this.DPCurveFlowData, this.DPCurveSealDPData);
            }

            return _SealDpCurve.interp(mass);
        }

        /// <summary>
        /// Marches from the tip outlet to the requested element, storing each element in
        /// m_Pressures before moving on; later stages also read locals left by earlier ones
        /// (density, velocity, pin, pstatic). Each stage is a fixed-point loop that refreshes
        /// density and sonic velocity at the trial pressure through UpdateTipProps, and reaching
        /// c_IterMax without meeting m_PresTol returns at once.
        /// </summary>
        private void CalculateProfile(PressureElement Element)
        {
            double tiparea = c_EMPTY;
            double riserarea = c_EMPTY;
            double tipflowarea = c_EMPTY;
            double theta = c_EMPTY;
            double con = c_EMPTY;
            double cp = c_EMPTY;
            double relax = c_EMPTY;
            double sealdp = c_EMPTY;
            double sealdia = c_EMPTY;
            double tipflowdia = c_EMPTY;
            double qsealstd = c_EMPTY;
            bool error = false;
            int i = 0;
            double lossfactor = c_EMPTY;
            double dhstep = c_EMPTY;
            int j = 0;
            double exitloss = c_EMPTY;
            double mach = c_EMPTY;
            double massflow = c_EMPTY;
            double mw = c_EMPTY;
            double pout = c_EMPTY;
            double pexit = c_EMPTY;
            double chokepres = c_EMPTY;
            double pin = c_EMPTY;
            double pold = c_EMPTY;
            double ptipexit = c_EMPTY;
            double pstatic = c_EMPTY;
            double ptotal = c_EMPTY;
            double pref = c_EMPTY;
            double density = c_EMPTY;
            double elemdens = c_EMPTY;
            double densold = c_EMPTY;
            double densavg = c_EMPTY;
            double opening = c_EMPTY;
            double sonicvel = c_EMPTY;
            double temp = c_EMPTY;
            double proptemp = c_EMPTY;
            double exittemp = c_EMPTY;
            double dp = c_EMPTY;
            double velocity = c_EMPTY;
            double velo = c_EMPTY;
            double veloold = c_EMPTY;
            double veloavg = c_EMPTY;
            double visc = c_EMPTY;
            bool linefriction = false;

            mw = m_MolWt;
            massflow = m_MassFlow;
            temp = m_Temp;
            cp = m_CpCv;
            // Viscosity is taken once, at the reference pressure and inlet temperature, and reused
            // for every Reynolds number below.
            visc = m_Thermo.Viscosity(m_PresRef, m_Temp);
            //Get Global Values
            fswCase CaseObj = m_Thermo.TheFluid.GetCase();
            m_PresTol = CaseObj.CalcOptions.PressureTolerance.Value;
            m_TipElements = CaseObj.CalcOptions.TipElements.Value;
            m_RiserElements = CaseObj.CalcOptions.RiserElements.Value;

            // When a fixed opening is supplied, the reported calculated opening is set to 1.
            if (!m_CalcOpening &
                !(m_EffectiveOpening == c_EMPTY)) {
                m_CalcEffectiveOpening = 1;
            }
            // Total flow area of all burners; tipflowdia is the single-pipe diameter with that
            // area. Example: diameter 0.2 with 4 burners gives tipflowdia = 0.2 × sqrt(4) = 0.4.
            tipflowarea = ((System.Math.PI / 4) * m_TipDiameter * m_TipDiameter * m_Burners);
            tiparea = (tipflowarea * m_EffectiveOpening);

            riserarea = ((System.Math.PI / 4) * m_RiserDiameter * m_RiserDiameter);

            tipflowdia = System.Math.Sqrt((4 * tipflowarea / System.Math.PI));

            // Sets m_Contraction before the exit loop uses it; with CalcOpening the loop
            // recomputes it on each pass.
            this.CalculateContraction(tiparea, tipflowarea);

            // Without a specified exit pressure, the exit is solved against atmospheric pressure;
            // otherwise the specified pressure is taken directly as the tip outlet static.
            if ((m_PresSpec == c_EMPTY)) {
                pexit = m_AtmopshericPressure;
                m_Thermo.UpdateTipProps(pexit, true, out proptemp, out density, out sonicvel);

                pref = pexit;
                if ((m_ExitLoss == c_EMPTY)) {
                    exitloss = 1;
                } else {
                    exitloss = m_ExitLoss;
                }
                // error stays true unless the loop converges; every loop below is guarded the same
                // way.
                error = true;

                pold = pexit;
                pin = pold;
                for (i = 0; (i <= (c_IterMax - 1)); i++) {
                    m_Thermo.UpdateTipProps(pin, false, out proptemp, out density, out sonicvel);

                    // When the opening is to be calculated, velocity is fixed just above sonic and
                    // the open area is solved from continuity. With a contraction spec the opening
                    // is clamped to [0.0001, 1]; otherwise SolveOpening returns an opening
                    // consistent with the contraction formula.
                    if (m_CalcOpening) {
                        velocity = (sonicvel * 1.00001);
                        if (!(m_ContractionSpec == c_EMPTY)) {
                            tiparea = massflow / (density * m_Contraction * velocity);
                            opening = tiparea / tipflowarea;
                            if ((opening < 0)) {
                                m_CalcEffectiveOpening = 0.0001;
                                tiparea = (tipflowarea * 0.0001);
                            } else if ((opening > 1)) {
                                m_CalcEffectiveOpening = 1;
                                tiparea = tipflowarea;
                            } else {
                                m_CalcEffectiveOpening = opening;
                            }
                            m_Contraction = m_ContractionSpec;

                        } else {
                            opening = this.SolveOpening(massflow / (density * velocity * tipflowarea));
                            tiparea = (tipflowarea * opening);
                            con = (1 / (1 + System.Math.Sqrt((0.41 * (1 - opening)))));
                            m_CalcEffectiveOpening = opening;
                            m_Contraction = con;
                        }

                    } else {
                        // Fixed opening: velocity follows from continuity through the contracted
                        // open area.
                        velocity = massflow / (density * tiparea * m_Contraction);
                    }
                    mach = (velocity / sonicvel);

                    // Total pressure upstream of the exit is the reference pressure plus an
                    // exit-loss velocity head; the static pressure is then recovered from it.
                    ptotal = (pref + (0.5 * exitloss * density * velocity * velocity));

                    pin = FlaresimThermo.thermoBase.BasicStaticPres(ptotal, density, velocity);

                    if (System.Math.Abs((pold - pin)) < m_PresTol) {
                        error = false;
                        break;
                    }

                    // Above Mach 0.5 only half the step is taken. Example: pold 100000 and a new
                    // pin of 110000 at Mach 0.6 give 105000.
                    if ((mach > 0.5)) {
                        relax = 0.5;
                    } else {
                        relax = 1;
                    }
                    pin = (pold + (relax * (pin - pold)));

                    pold = pin;

                }
                if (error) {
                    return;
                }

                error = true;
                // For a supersonic result the static pressure is raised until the recomputed Mach
                // number reaches 1; each pass multiplies by sqrt(mach), which leaves pressure
                // unchanged only at Mach 1.
                pout = (mach * pin);
                if ((mach > 1)) {
                    for (i = 0; (i <= (c_IterMax - 1)); i++) {
                        pin = pout;
                        m_Thermo.UpdateTipProps(pin, false, out proptemp, out density, out sonicvel);
                        velocity = massflow / (density * tiparea * m_Contraction);
                        mach = velocity / sonicvel;

                        pout = (pin * System.Math.Sqrt(mach));

                        if ((System.Math.Abs((pout - pin)) < m_PresTol)) {
                            error = false;
                            break;
                        }
                    }
                } else if (((mach < 1) & (m_TipType == "Sonic"))) {
                    error = false;
                }

                ptipexit = pin;
                exittemp = proptemp;
            } else {
                ptipexit = m_PresSpec;
                pin = ptipexit;
                m_Thermo.UpdateTipProps(ptipexit, true, out proptemp, out density, out sonicvel);

                exittemp = proptemp;
                velocity = massflow / (density * tiparea * m_Contraction);
            }

            // Tip outlet results; a TIPOUTLET request stops here.
            m_Pressures[0].Static = ptipexit;
            m_Pressures[0].Total = FlaresimThermo.thermoBase.BasicTotalPres(ptipexit, density, velocity);
            m_CalcTemp = exittemp;

            if (Element <= PressureElement.TIPOUTLET) {
                return;
            }

            // Nozzle model for the tip inlet: the loss comes from the effective-to-full area
            // ratio. Example: tiparea × contraction / tipflowarea = 0.5 gives theta² = 0.5 and a
            // lossfactor of 0.25.
            if (!this.useTipDPCurve) {
                //Tip inlet using nozzle
                theta = System.Math.Sqrt(((tiparea * m_Contraction) / tipflowarea));
                lossfactor = (0.5 * (1 - (theta * theta)));
                densold = density;
                veloold = velocity;
                pref = FlaresimThermo.thermoBase.BasicTotalPres(pin, density, velocity);
                error = true;
                pout = pin;
                // Solves the static pressure at full flow area whose total equals the outlet total
                // plus the nozzle loss; the loss is evaluated with the outlet density and velocity
                // held fixed.
                for (i = 0; (i <= (c_IterMax - 1)); i++) {
                    pin = pout;
                    m_Thermo.UpdateTipProps(pin, false, out proptemp, out density, out sonicvel);
                    velocity = massflow / (density * tipflowarea);
                    mach = velocity / sonicvel;

                    ptotal = (pref + (0.5 * lossfactor * densold * veloold * veloold));
                    pout = FlaresimThermo.thermoBase.BasicStaticPres(ptotal, density, velocity);

                    if ((System.Math.Abs((pout - pin)) < m_PresTol)) {
                        error = false;
                        break;
                    }
                    pin = pout;
                }
                if (error) {
                    return;
                }
                m_CalcIsCritical = false;
                m_CalcCriticalPres = EngineeringSupport.CriticalPres(m_AtmopshericPressure, cp);
                if ((pout > m_CalcCriticalPres)) {
                    m_CalcIsCritical = true;
                }

                m_CalcIsCritical = false;
                m_CalcCriticalPres = EngineeringSupport.CriticalPres(m_Pressures[0].Static, cp);
                if ((pout > m_CalcCriticalPres)) {
                    m_CalcIsCritical = true;
                }

                // Critical flow (pout above the critical pressure for the tip outlet static) takes
                // the jet Mach number from the pressure ratio; otherwise it is velocity over sonic
                // speed at the exit pressure and temperature.
                if (m_CalcIsCritical) {
                    m_CalcJetMach = EngineeringSupport.JetMachNumber(cp, pout, m_Pressures[0].Static);
                } else {
                    density = m_Thermo.MassDensity(ptipexit, exittemp);
                    velocity = massflow / (density * tiparea * m_Contraction);
                    sonicvel = m_Thermo.SpeedOfSound(ptipexit, exittemp);
                    m_CalcJetMach = (velocity / sonicvel);
                }
                elemdens = density;

                //pipe from tip exit to inlet
                error = true;
                // Friction along the tip length is split into m_TipElements equal segments, each
                // adding a velocity head times f·L/D for one segment. Example: f 0.02, length 3,
                // diameter 0.3 and 4 segments give dhstep = 0.02 × 10 / 4 = 0.05.
                for (j = 0; (j <= (m_TipElements - 1)); j++) {
                    densold = elemdens;
                    veloold = massflow / (elemdens * tipflowarea);
                    velo = massflow / (elemdens * tipflowarea);
                    pref = ptotal;
                    error = true;
                    dhstep = EngineeringSupport.FrictionFactor(EngineeringSupport.Reynolds(elemdens, tipflowdia, velo, visc), m_Roughness, tipflowdia) * m_TipLength / tipflowdia / m_TipElements;
                    pin = ((0.5 * dhstep * elemdens * velo * velo) + pref);
                    // Each segment iterates with density and velocity averaged between its two
                    // ends, re-evaluating properties at the static pressure implied by the trial
                    // total.
                    for (i = 0; (i <= (c_IterMax - 1)); i++) {
                        pstatic = FlaresimThermo.thermoBase.BasicStaticPres(pin, elemdens, velo);

                        m_Thermo.UpdateTipProps(pstatic, false, out proptemp, out elemdens, out sonicvel);
                        velo = massflow / (elemdens * tipflowarea);
                        densavg = (0.5 * (elemdens + densold));
                        veloavg = (0.5 * (velo + veloold));
                        dhstep = EngineeringSupport.FrictionFactor(EngineeringSupport.Reynolds(densavg, tipflowdia, veloavg, visc), m_Roughness, tipflowdia) * m_TipLength / tipflowdia / m_TipElements;

                        ptotal = ((0.5 * dhstep * densavg * veloavg * veloavg) + pref);

                        if ((System.Math.Abs((ptotal - pin)) < m_PresTol)) {
                            error = false;
                            break;
                        }
                        pin = ptotal;

                    }
                    if (error) {
                        return;
                    }

                    // The converged total becomes the downstream reference for the next segment.
                    ptotal = pin;

                }

            } else {
                //Get dp from curve
                elemdens = density;
                // Curve branch: the curve gives the total-pressure rise at this mass flow, and the
                // loop finds the static pressure at full flow area that matches that total.
                velo = massflow / (elemdens * tipflowarea);
                ptotal = (m_Pressures[0].Total + this.GetDpCurveTipInletDP(massflow));

                error = true;
                pout = ptotal;
                for (i = 0; (i <= (c_IterMax - 1)); i++) {
                    pstatic = pout;
                    m_Thermo.UpdateTipProps(pstatic, false, out proptemp, out density, out sonicvel);
                    velocity = massflow / (density * tipflowarea);
                    mach = velocity / sonicvel;

                    pout = FlaresimThermo.thermoBase.BasicStaticPres(ptotal, density, velocity);

                    if ((System.Math.Abs((pout - pstatic)) < m_PresTol)) {
                        error = false;
                        break;
                    }
                    pstatic = pout;
                }
                if (error) {
                    return;
                }
            }

            m_Pressures[1].Static = pstatic;
            m_Pressures[1].Total = ptotal;
            // A difference below the tolerance is snapped to the outlet value, so iteration noise
            // does not show up as a tiny drop.
            if (System.Math.Abs((m_Pressures[0].Static - m_Pressures[1].Static)) < m_PresTol) {
                m_Pressures[1].Static = m_Pressures[0].Static;
            }

            if (Element <= PressureElement.TIPINLET) {
                return;
            }

            // linefriction records whether the tip-to-riser transition changes pressure; it later
            // decides whether the seal inlet static has to be re-solved.
            linefriction = true;
            if (((System.Math.Abs((m_RiserDiameter - tipflowdia)) < 0.000000000001))) {
                // Riser ID = Pipe ID therefore pin = pout, no error checking needed.
                pref = m_Pressures[1].Total;
                ptotal = m_Pressures[1].Total;
                linefriction = false;
            } else if ((m_RiserDiameter > tipflowdia)) {
                //Pipe into a square entrance
                theta = System.Math.Sqrt((tipflowarea / riserarea));
                lossfactor = (0.5 * (1 - (theta * theta)));
                pref = m_Pressures[1].Total;
                ptotal = (pref + (0.5 * lossfactor * elemdens * velo * velo));

            } else if ((m_RiserDiameter < tipflowdia)) {
                //Pipe into a larger pipe or "sonic diffuser"
                pref = m_Pressures[1].Total;
                // Riser narrower than the tip: the first loop finds the riser static pressure at
                // which Mach reaches 1. That choke pressure then acts as a floor while the loss (1
                // − area ratio)² is applied. Example: area ratio 0.5 gives exitloss 0.25.
                theta = (riserarea / tipflowarea);
                exitloss = ((1 - theta) * (1 - theta));
                error = true;
                pold = pstatic;
                pin = pold;
                pout = pstatic;
                for (i = 0; (i <= (c_IterMax - 1)); i++) {
                    pin = pout;
                    m_Thermo.UpdateTipProps(pin, false, out proptemp, out density, out sonicvel);
                    velocity = massflow / (density * riserarea);
                    mach = velocity / sonicvel;
                    pout = pin * System.Math.Sqrt(mach);

                    if (System.Math.Abs(pout - pin) < m_PresTol) {
                        error = false;
                        break;
                    }
                }
                if (error) {
                    return;
                }
                chokepres = pout;

                error = true;
                pout = pstatic;
                for (i = 0; (i <= (c_IterMax - 1)); i++) {
                    pin = pout;
                    m_Thermo.UpdateTipProps(pin, false, out proptemp, out density, out sonicvel);
                    velocity = massflow / (density * riserarea);
                    ptotal = (pref + (0.5 * exitloss * density * velocity * velocity));
                    pin = FlaresimThermo.thermoBase.BasicStaticPres(ptotal, density, velocity);

                    // Static pressure is not allowed below the choke pressure.
                    if ((pin < chokepres)) {
                        pin = chokepres;
                    }
                    if ((System.Math.Abs((pold - pin)) < m_PresTol)) {
                        error = false;
                        pout = pin;
                        break;
                    }

                    if ((mach > 0.5)) {
                        relax = 0.5;
                    } else {
                        relax = 1;
                    }
                    pin = (pold + (relax * (pin - pold)));

                    pold = pin;
                }
                if (error) {
                    return;
                }
                ptotal = FlaresimThermo.thermoBase.BasicTotalPres(pin, density, velocity);
            }
            // "Tip" selects the tip diameter and any other basis the riser diameter. The choke
            // check only adds a warning to the case; the calculation carries on.
            sealdia = (m_Tip.SealDiameterBasis.Value == "Tip" ? m_TipDiameter : m_RiserDiameter);
            if (this.CheckSealChoke(pin, sealdia)) {
                m_Thermo.TheFluid.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning,
                    string.Format("Tip: {0}. Choke flow within seal. Seal pressure drop correlations not valid for choke flow.", m_Tip.Name)));
            }
            // From here, the seal diameter, per-burner flow and temperature are scaled by fixed
            // factors into the form the seal correlations take.
            sealdia = sealdia * 39.37;

            qsealstd = (((m_MassFlow / m_Burners) * 2.2046) * 3600);

            // Calculation of dp over GLV
            dp = 3.08 * qsealstd * System.Math.Sqrt(temp * 1.8 / mw);
            // Built-in correlations share the form 0.0361·(dp / k / d²)², with a different k for
            // each seal type. The molecular types double d first, which makes d² four times
            // larger. "None" gives no drop, and one scaling factor is applied after the switch.
            if (!this.useSealDPCurve) {
                switch (m_SealType) {
                    case "None":
                        sealdp = 0;
                        break;
                    case "Fluidic 1":
                        sealdp = 0.0361 * System.Math.Pow((dp / 975.5 / sealdia / sealdia), 2);
                        break;
                    case "Fluidic 2":
                        sealdp = 0.0361 * System.Math.Pow((dp / 780.4 / sealdia / sealdia), 2);
                        break;
                    case "Fluidic 3":
                        sealdp = 0.0361 * System.Math.Pow((dp / 684.6 / sealdia / sealdia), 2);
                        break;
                    case "Molecular 1":
                        sealdia = 2 * sealdia;
                        sealdp = 0.0361 * System.Math.Pow((dp / 842 / sealdia / sealdia), 2);
                        break;
                    case "Molecular 2":
                        sealdia = 2 * sealdia;
                        sealdp = 0.0361 * System.Math.Pow((dp / 4745 / sealdia / sealdia), 2);
                        break;
                }
                sealdp = 6893.223960846488 * sealdp;
            } else {
                // The seal drop from the curve is used as returned, without the scaling factor
                // applied to the correlation results.
                sealdp = this.GetDpCurveSealDP(m_MassFlow);
            }

            // Seal inlet total is the pressure after the transition plus the seal drop.
            m_Pressures[2].Total = (ptotal + sealdp);
            // With no transition loss and no seal drop the total is unchanged, so the tip inlet
            // static is reused; otherwise the static pressure is re-solved from the new total.
            if ((!linefriction) & (sealdp == 0)) {
                pin = m_Pressures[1].Static;
            } else {
                error = true;
                ptotal = m_Pressures[2].Total;

                pout = ptotal;
                for (i = 0; (i <= (c_IterMax - 1)); i++) {
                    pin = pout;
                    m_Thermo.UpdateTipProps(pin, false, out proptemp, out density, out sonicvel);
                    velocity = massflow / (density * tipflowarea);
                    mach = velocity / sonicvel;

                    pout = FlaresimThermo.thermoBase.BasicStaticPres(ptotal, density, velocity);

                    if ((System.Math.Abs((pout - pin)) < m_PresTol)) {
                        error = false;
                        break;
                    }
                    pin = pout;
                }
                if (error) {
                    return;
                }
            }

            m_Pressures[2].Static = pin;
            // Same snapping to the previous element as at the tip inlet.
            if ((System.Math.Abs((m_Pressures[1].Static - m_Pressures[2].Static)) < m_PresTol)) {
                m_Pressures[2].Static = m_Pressures[1].Static;
            }

            if (Element <= PressureElement.SEALINLET) {
                return;
            }


            //Start Stack Here
            elemdens = density;
            // Stack friction uses the same segment scheme as the tip pipe, over StackLength at
            // riser diameter with m_RiserElements segments, starting from the seal inlet total.
            ptotal = m_Pressures[2].Total;
            error = true;
            for (j = 0; (j <= (m_RiserElements - 1)); j++) {
                densold = elemdens;
                veloold = massflow / (elemdens * riserarea);
                velo = massflow / (elemdens * riserarea);
                pref = ptotal;
                error = true;
                dhstep = EngineeringSupport.FrictionFactor(EngineeringSupport.Reynolds(elemdens, m_RiserDiameter, velo, visc), m_Roughness, m_RiserDiameter) * m_StackLength / m_RiserDiameter / m_RiserElements;
                pin = ((0.5 * dhstep * elemdens * velo * velo) + pref);
                for (i = 0; (i <= (c_IterMax - 1)); i++) {
                    pstatic = FlaresimThermo.thermoBase.BasicStaticPres(pin, elemdens, velo);
                    m_Thermo.UpdateTipProps(pstatic, false, out proptemp, out elemdens, out sonicvel);
                    velo = massflow / (elemdens * riserarea);
                    densavg = (0.5 * (elemdens + densold));
                    veloavg = (0.5 * (velo + veloold));
                    dhstep = EngineeringSupport.FrictionFactor(EngineeringSupport.Reynolds(densavg, m_RiserDiameter, veloavg, visc), m_Roughness, m_RiserDiameter) * m_StackLength / m_RiserDiameter / m_RiserElements;
                    ptotal = ((0.5 * dhstep * densavg * veloavg * veloavg) + pref);
                    if ((System.Math.Abs((ptotal - pin)) < m_PresTol)) {
                        error = false;
                        break;
                    }
                    pin = ptotal;
                }
                if (error) {
                    return;
                }
                ptotal = pin;

            }
            // Stack inlet static comes from the last segment's final trial pressure.
            m_Pressures[3].Static = pstatic;
            m_Pressures[3].Total = ptotal;
        }

        /// <summary>
        /// Finds the opening x whose effective area x·C(x) equals af, where C is the contraction
        /// formula and af is the required fraction of full area. Squaring x − af =
        /// af·sqrt(0.41(1−x)) gives x² + (0.41af² − 2af)x + 0.59af² = 0, and the larger root is
        /// taken. Example: af 0.5 gives x ≈ 0.681 and C ≈ 0.734, product 0.500; af 1 gives x = 1.
        /// </summary>
        private double SolveOpening(double af)
        {
            double wb = c_EMPTY;
            double wc = c_EMPTY;
            double functionResult = c_EMPTY;

            if ((af > 1)) {
                //Need a result of some sort - just to get past it
                functionResult = 1;
            } else if ((af < 0.000001)) {
                functionResult = 0.00000061;
            } else {
                wb = ((0.41 * af * af) - (2 * af));

                wc = (0.59 * af * af);
                functionResult = (((-1 * wb) + System.Math.Sqrt((wb * wb - 4 * wc))) / 2);
            }

            return functionResult;
        }

        /// <summary>
        /// With no flow, every element sits at atmospheric pressure, static and total. Only the
        /// contraction is still worked out from the opening, and m_CalcEffectiveOpening keeps its
        /// previous value.
        /// </summary>
        private void ZeroFlowCalculation()
        {
            double tiparea = c_EMPTY;
            double tipflowarea = c_EMPTY;
            int i = 0;

            for (i = 0; (i <= (c_Elements - 1)); i++) {
                m_Pressures[i].Static = m_AtmopshericPressure;
                m_Pressures[i].Total = m_AtmopshericPressure;
            }

            if (m_CalcOpening &
                (m_EffectiveOpening == c_EMPTY)) {
                m_EffectiveOpening = 1;
            }

            tipflowarea = ((System.Math.PI / 4) * m_TipDiameter * m_TipDiameter * m_Burners);
            tiparea = (tipflowarea * m_EffectiveOpening);

            this.CalculateContraction(tiparea, tipflowarea);
        }

        /// <summary>
        /// Gets fluid properties at the given pressure; the second and third outputs fill the
        /// density and sonic-velocity slots used in the other UpdateTipProps calls. Reports choke
        /// when the per-burner mass flow over density times seal area exceeds that sonic velocity.
        /// </summary>
        private bool CheckSealChoke(double Pout, double DSeal)
        {
            double _GST = EngineeringSupport.CalcSealArea(m_SealType, DSeal);
            double _d, _c, _fp;

            m_Thermo.UpdateTipProps(Pout, false, out _d, out _c, out _fp);
            return ((m_MassFlow / m_Burners) / (_c * _GST)) > _fp;
        }
    }
}
