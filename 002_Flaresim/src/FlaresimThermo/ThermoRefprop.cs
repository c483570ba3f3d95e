/*
 * Computes fluid properties for Flaresim by calling the REFPROP native library through P/Invoke.
 * StartThermo gathers every component used by REFPROP fluids and active drums in a case into a
 * shared master list. It loads their files into the library whenever that list changes, then locks
 * the library to the case until EndThermo clears the lock. PreCalculate builds this object's
 * mole-fraction vector indexed by the master list, and InitialiseFluid flashes at reference
 * conditions to store enthalpy, entropy, Cp/Cv and critical values. Most property methods then run
 * a fresh flash at the requested pressure and temperature. Library error codes become
 * fsexThermoException, other failures are wrapped, and error text is kept in a shared character
 * buffer.
 */
#region Using directives

using Flaresim.ErrorHandling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

#endregion

namespace Flaresim.FlaresimThermo
{
    /// <summary>
    /// Class to interface Flaresim with REFPROP
    /// </summary>
    public class thermoRefprop : thermoBase
    {
        /// <summary>
        /// Upper bound on distinct components across all REFPROP users in a case. StartThermo
        /// rejects a larger master list before SETUPdll is called, so 21 components fail setup.
        /// </summary>
        private const Int32 NCMAX = 20;
        private const Int32 FILENAMELEN = 255;
        private const Int32 REFLEN = 3;
        /// <summary>
        /// Length passed with every error-message buffer. The buffers are ERRORLEN + 1 characters,
        /// so a trailing null fits and ExtractString can find the end of the text.
        /// </summary>
        private const Int32 ERRORLEN = 255;
        private const Int32 FLUIDNAMELEN = 5121;
        /// <summary>
        /// Folder holding the component files, joined with each component's file name to build the
        /// list passed to SETUPdll. It is static, so every new instance resets it.
        /// </summary>
        private static string fpath;
        /// <summary>
        /// Sentinel compared against the Cp returned at reference conditions. When Cp equals it, Cp
        /// and Cp/Cv are stored as unknown.
        /// </summary>
        private const double NORESULT = -9.99998E+6;
        /// <summary>
        /// Components in the order they were passed to SETUPdll. A component's index here is its
        /// slot in every composition array given to or returned by the library, so _z, _liq and
        /// _vap are all sized and ordered from this list.
        /// </summary>
        private static List<fswComponent> _masterCompList; //List of all components in all fluids
        /// <summary>
        /// Shared error buffer written by the library and by the catch blocks. Because it is
        /// static, its text reflects the most recent failure of any instance.
        /// </summary>
        private static char[] _herr;

        //Member variables
        private int _flashCode;
        /// <summary>
        /// Percent value between 0 and 100. With temperature correction on, it blends isenthalpic
        /// (0) and isentropic (100) expansion from the reference state.
        /// </summary>
        private dimnumber _isentropicEff;
        /// <summary>
        /// Holds "Vapour", "Dew Point", "Two Phase", "Bubble Point" or "Liquid" as set by SetState
        /// from the reference flash. IsVapour reads it.
        /// </summary>
        private stringvalue _fluidState;
        private dimnumber _vapourFraction;
        private viewThermoRefprop _theView;
        private viewThermoRefpropDrum _theDrumView;
        private stringvalue _flashMethod;

        /// <summary>
        /// Overall mole fractions for this object, indexed by the master component list. Entries
        /// for components that belong only to other fluids stay zero.
        /// </summary>
        private double[] _z;
        /// <summary>
        /// Liquid and vapour compositions overwritten by each flash. TransportProps and
        /// ExTransportProps read them straight after their flash to get phase molar masses and
        /// phase transport properties.
        /// </summary>
        private double[] _liq;
        private double[] _vap;
        /// <summary>
        /// Reference-state results from InitialiseFluid. AdiabaticTemp and UpdateTipProps start the
        /// expansion from the stored enthalpy and entropy, so InitialiseFluid must run before them.
        /// </summary>
        private double _refEnthalpy;
        private double _refEntropy;
        private double _refCp;
        private double _refCpCv;
        private double _refDensity;
        /// <summary>
        /// Critical temperature and pressure from CRITP, or from CalcCriticals when CRITP fails.
        /// EstimateTc and EstimatePc return them.
        /// </summary>
        private double _tc;
        private double _pc;
        /// <summary>
        /// Reference temperature and pressure for the reference flash. _pref is the fluid's
        /// reference pressure divided by 1000, the same scaling every other call applies to
        /// pressure.
        /// </summary>
        private double _tref;
        private double _pref;
        /// <summary>
        /// Target enthalpy cached by UpdateTipProps when CalcOutEnthalpy is true and reused when it
        /// is false.
        /// </summary>
        private double _outEnthalpy;

        #region DLLS and dll functions

        //Declarations for each Refprop function used

        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void SETUPdll(
            ref Int32 NC,
            string HFILES,
            string HFMIX,
            string HRF,
            [In, Out] ref Int32 Ierr,
            [In, Out] char[] HERR,
            Int32 L1,
            Int32 L2,
            Int32 L3,
            Int32 L4
            );

        /// <summary>
        /// Flash at given temperature and pressure. Callers read q as vapour quality, with values
        /// above 1 or below 0 taken as single-phase vapour or liquid; x and y receive liquid and
        /// vapour mole fractions in master-list order, and ln is the error buffer length.
        /// </summary>
        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void TPFLSHdll(
            ref Double t, 
            ref Double p, 
            Double[] z, 
            out Double D, 
            out Double Dl, 
            out Double Dv, 
            [Out] Double[] x, 
            [Out] Double[] y,
            out Double q,
            out Double e,
            out Double h, 
            out Double s, 
            out Double Cv, 
            out Double Cp, 
            out Double w, 
            ref Int32 ierr, 
            [Out] char[] herr,
            Int32 ln
            );

        /// <summary>
        /// Flash at given pressure and enthalpy. AdiabaticTemp and UpdateTipProps use its
        /// temperature output as the temperature after expansion.
        /// </summary>
        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void PHFLSHdll(
            ref Double p,
            ref Double h,
            Double[] z,
            out Double t,
            out Double D,
            out Double Dl,
            out Double Dv,
            [Out] Double[] x,
            [Out] Double[] y,
            out Double q,
            out Double e,
            out Double s,
            out Double Cv,
            out Double Cp,
            out Double w,
            ref Int32 ierr,
            [Out] char[] herr,
            Int32 ln
            );

        /// <summary>
        /// Flash at given pressure and entropy, used to find the isentropic enthalpy and
        /// temperature after expansion from the reference state.
        /// </summary>
        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void PSFLSHdll(
            ref Double p,
            ref Double s,
            Double[] z,
            out Double t,
            out Double D,
            out Double Dl,
            out Double Dv,
            [Out] Double[] x,
            [Out] Double[] y,
            out Double q,
            out Double e,
            out Double h,
            out Double Cv,
            out Double Cp,
            out Double w,
            ref Int32 ierr,
            [Out] char[] herr,
            Int32 ln
            );

        /// <summary>
        /// Critical point of the mixture. EntryPoint maps the managed name CRITP onto the library
        /// export CRITPdll.
        /// </summary>
        [DllImport("Refprop.dll", EntryPoint = "CRITPdll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void CRITP(
            Double[] x,
            out Double tcrit,
            out Double pcrit,
            out Double Dcrit,
            ref Int32 ierr,
            [Out] char[] herr,
            Int32 ln
            );

        /// <summary>
        /// Viscosity and thermal conductivity at a temperature, molar density and composition.
        /// Callers pass the density and composition of a single phase.
        /// </summary>
        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void TRNPRPdll(
            ref Double t,
            ref Double d,
            Double[] x,
            out Double eta,
            out Double tcx,
            ref Int32 ierr,
            [Out] char[] herr,
            Int32 ln
            );

        /// <summary>
        /// Surface tension from coexisting liquid and vapour densities and compositions, so it is
        /// only called for two-phase results.
        /// </summary>
        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void SURTENdll(
            ref Double t,
            ref Double dl,
            ref Double dv,
            Double[] x,
            Double[] y,
            out Double sigma,
            ref Int32 ierr,
            [Out] char[] herr,
            Int32 ln);

        /// <summary>
        /// Derived properties at a temperature and molar density. It takes no error code or message
        /// arguments, so Zfactor checks only the flash that precedes it.
        /// </summary>
        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void THERM2dll(
            ref Double t,
            ref Double d,
            Double[] x,
            out Double p,
            out Double e,
            out Double h,
            out Double s,
            out Double cv,
            out Double cp,
            out Double w,
            out Double Z,
            out Double hjt,
            out Double A,
            out Double G,
            out Double xkappa,
            out Double beta,
            out Double dPdrho,
            out Double d2PdD2,
            out Double dPT,
            out Double drhodT,
            out Double drhodP,
            out Double d2PT2,
            out Double d2PdTD,
            out Double spare3,
            out Double spare4);

        /// <summary>
        /// Selects the property model for later library calls. The setting is held in the library
        /// rather than in this object, so each property method passes _flashCode to it again before
        /// flashing.
        /// </summary>
        [DllImport("Refprop.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern void PREOSdll(ref Int32 I);

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="TheFluid"></param>
        public thermoRefprop(fswFluid TheFluid)
            : base(TheFluid)
        {
            // Isentropic efficiency starts at 0, which is pure isenthalpic expansion. Vapour
            // fraction starts unknown within 0 to 1, and the flash method defaults to "PR" with
            // "Nist" as the other choice.
            _isentropicEff = new dimnumber(TheFluid, fswFlaresim.UnitMgr.Percent, 0, 0, 100);
            _vapourFraction = new dimnumber(TheFluid, fswFlaresim.UnitMgr.Fraction, Constants.Defines.UNKNOWN, 0, 1);
            _flashMethod = new stringvalue(TheFluid, "PR", "PR|Nist");
            _fluidState = new stringvalue(TheFluid, "");
            // These statics are reset by every constructor, so they always hold the latest
            // instance's values. The mixture file and reference-state code are passed to SETUPdll.
            _herr = new char[256];
            _hfmix = System.Windows.Forms.Application.StartupPath + @"\fluids\HMX.BNC";
            fpath = System.Windows.Forms.Application.StartupPath + @"\fluids\";
            _hrf = "DEF";
            // Registers this object's variables with the owner's case-study lists, so the fields
            // above must be created first.
            InitThermoVars();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="TheObj"></param>
        public thermoRefprop(fswObj TheObj)
            : base(TheObj)
        {
            // Same initialisation for owners given as a general object. When no fluid is set,
            // InitThermoVars registers only the flash method and vapour fraction.
            _isentropicEff = new dimnumber(TheObj, fswFlaresim.UnitMgr.Percent, 0, 0, 100);
            _vapourFraction = new dimnumber(TheObj, fswFlaresim.UnitMgr.Fraction, Constants.Defines.UNKNOWN, 0, 1);
            _flashMethod = new stringvalue(TheObj, "PR", "PR|Nist");
            _fluidState = new stringvalue(TheObj, "");
            _herr = new char[256];
            _hfmix = System.Windows.Forms.Application.StartupPath + @"\fluids\HMX.BNC";
            fpath = System.Windows.Forms.Application.StartupPath + @"\fluids\";
            _hrf = "DEF";
            InitThermoVars();
        }

        #region Properties

        //Only want one REFPROP calculation at a time.
        private static string _caseLock = "";
        /// <summary>
        /// Name of the case that currently holds REFPROP, or empty when free. StartThermo takes it
        /// and EndThermo releases it, so one case at a time uses the shared library setup.
        /// </summary>
        public static string CaseLock
        {
            get { return _caseLock; }
            set { _caseLock = value; }
        }
        //Only call Setup is fluid definition has changed
        private static int _nc = 0;
        /// <summary>
        /// Concatenated file list from the last SETUPdll that did not fail. StartThermo compares
        /// against it to skip reloading an unchanged set of fluids.
        /// </summary>
        private static string _fluidDefinition = "";
        private static string _hfmix = "";
        private static string _hrf = "";
        /// <summary>
        /// Error code shared by all library calls. Most call sites reset it to 0 first, so a value
        /// left by an earlier call is not read as a new failure.
        /// </summary>
        private static int _ierr = 0;


        public dimnumber IsentropicEfficiency
        {
            get { return _isentropicEff; }
        }

        public stringvalue FluidState
        {
            get { return _fluidState; }
        }

        public stringvalue FlashMethod
        {
            get { return _flashMethod; }
        }

        public dimnumber VapourFraction
        {
            get { return _vapourFraction; }
        }

        #endregion

        #region Virtual methods

        //Virtual methods

        public override double GetVmgEnthalpy(double Pres, double Temp)
        {
            // Returns NaN for any input.
            return double.NaN;
        }

        public override double GetVmgCp(double Pres, double Temp)
        {
            return double.NaN;
        }

        public override string MethodName
        {
            get { return "REFPROP"; }
        }

        public override bool CalculatesCPCV
        {
            get { return true; }
        }

        public override bool CalculatesCriticals
        {
            get { return true; }
        }

        public override bool CalculatesTransportProperties
        {
            get { return true; }
        }

        public override bool Is2PhaseMethod
        {
            get { return true; }
        }

        public override bool IsVapour
        {
            // True only for superheated vapour and dew point. A two-phase fluid counts as not
            // vapour even at a high vapour fraction.
            get { return ((_fluidState.Value == "Vapour") || (_fluidState.Value == "Dew Point")); }
        }

        public override void InitThermoVars()
        {
            ClearOldThermoVars();

            //Input Vars
            if (_fluid != null)
            {
                // A fluid exposes temperature correction, isentropic efficiency and flash method
                // as case-study inputs, and fluid state and vapour fraction as results.
                _fluid.GetInputVars.Add(new csVarWrapper("Thermo Correct Temperatures", _useTempCorrection, 100, false, true));
                _fluid.GetInputVars.Add(new csVarWrapper("Thermo Isentropic Efficiency", _isentropicEff, 101, false, true));
                _fluid.GetInputVars.Add(new csVarWrapper("Thermo Flash Method", _flashMethod, 102, false, true));
                _fluid.GetResultVars.Add(new csVarWrapper("Thermo Fluid State", _fluidState, 100, false, true));
                _fluid.GetResultVars.Add(new csVarWrapper("Thermo Vapour Fraction", _vapourFraction, 101, false, true));
            }
            else
            {
                if (_compOwner != null)
                {
                    // For a non-fluid owner only the flash method and vapour fraction are exposed,
                    // and the owner must implement ICaseStudy or the cast throws.
                    ICaseStudy theCS = (ICaseStudy)_compOwner;
                    theCS.GetInputVars.Add(new csVarWrapper("Thermo Flash Method", _flashMethod, 102, false, true));
                    theCS.GetResultVars.Add(new csVarWrapper("Thermo Vapour Fraction", _vapourFraction, 101, false, true));
                }
            }
        }

        public override void Copy(thermoBase Source)
        {
            try
            {
                // If Source is another thermo type the cast throws and the empty catch ends the
                // copy. Any failure leaves the fields not yet copied unchanged.
                thermoRefprop source = (thermoRefprop)Source;
                _isentropicEff.CopyValueAndStatus(source.IsentropicEfficiency);
                _vapourFraction.CopyValueAndStatus(source.VapourFraction);
                _flashMethod.CopyValueAndStatus(source.FlashMethod);
                _fluidState.CopyValueAndStatus(source.FluidState);
            }
            catch
            {
            }
        }

        public override bool IsReady(bool WriteStatus)
        {
            // Only the owner's composition is checked, and the owner must implement IComposition.
            // On failure the owner's status is set and, when WriteStatus is true, an error is
            // added to the case.
            if (!((IComposition)_compOwner).HasComposition)
            {
                _compOwner.Status = "Requires Composition";
                if (WriteStatus)
                {
                    _theCase.AddErrorMessage(new fswError(fswErrorEnum.eError,
                         string.Format("REFPROP method requires composition for object {0}", _compOwner.Name)));
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        public override void ClearResults(bool Local)
        {
            // With Local false nothing is cleared. The fluid's stored Cp/Cv, criticals, state and
            // vapour fraction are reset only when the owner is a fluid.
            if (Local)
            {
                _refCpCv = Constants.Defines.UNKNOWN;
                _refEnthalpy = Constants.Defines.UNKNOWN;
                _refEntropy = Constants.Defines.UNKNOWN;
                _refCp = Constants.Defines.UNKNOWN;
                _pc = Constants.Defines.UNKNOWN;
                _tc = Constants.Defines.UNKNOWN;
                if (_fluid != null)
                {
                    _fluid.CpCv.CalculationValue = Constants.Defines.UNKNOWN;
                    _fluid.PC.CalculationValue = Constants.Defines.UNKNOWN;
                    _fluid.TC.CalculationValue = Constants.Defines.UNKNOWN;
                    _fluidState.CalculationValue = "";
                    _vapourFraction.CalculationValue = Constants.Defines.UNKNOWN;
                }
            }
        }


        /// <summary>
        /// Returns a specific view for the data input requirements for the 
        /// REFPROP thermo method.
        /// </summary>
        /// <returns>View containing data input requirements</returns>
        public override Control ViewData()
        {
            // Created on first request and reused afterwards.
            if (_theView == null)
            {
                _theView = new viewThermoRefprop(this);
            }
            return _theView;
        }

        public override void UpdateView(globals.fswUpdateViewEnum Scope)
        {
            if (_theView != null)
            {
                if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvData))
                {
                    _theView.UpdateData();
                }
                if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvResults))
                {
                    _theView.UpdateResults();
                }
            }
            // The drum view is refreshed with data for every scope, including results-only
            // updates.
            if (_theDrumView != null)
            {
                _theDrumView.UpdateData();
            }
        }

        public override System.Windows.Forms.Control ViewDrumData()
        {
            if (_theDrumView == null)
            {
                _theDrumView = new viewThermoRefpropDrum(this);
            }
            return _theDrumView;
        }

        public override bool PreCalculate()
        {
            try
            {
                // Takes the shared REFPROP lock and reloads the library if the component set
                // changed. Without this step the master list used below could belong to another
                // case.
                if (!StartThermo(_theCase))
                {
                    return false;
                }
                // "PR" gives 2 and "Nist" gives 0.
                _flashCode = ((_flashMethod.Value == "PR")) ? 2 : 0;
                // All three arrays are sized from the master list, so the library sees one slot
                // per loaded component in setup order.
                _z = new double[GetMasterCompCount()];
                _vap = new double[GetMasterCompCount()];
                _liq = new double[GetMasterCompCount()];
                //Zero to begin with
                for (int c = 0; c < GetMasterCompCount(); c++)
                {
                    _z[c] = 0;
                    _vap[c] = 0;
                    _liq[c] = 0;
                }
                IComposition theFluid = (IComposition)_compOwner;
                if (theFluid != null)
                {
                    foreach (fswComposition.fswX comp in theFluid.Composition.CompList)
                    {
                        // Maps each component of this composition to its master-list slot. A
                        // component missing from the list gives -1, the assignment then throws,
                        // and the general catch turns that into false.
                        int it = GetMasterCompIndex(comp.Comp);
                        if (theFluid.Composition.CompositionBasis == globals.fswBasis.bMole)
                        {
                            _z[it] = comp.Frac.Value;
                        }
                        else
                        {
                            // Converts mass fraction to mole fraction with x = w·M_mix/M_i. For
                            // example, w = 0.5, mixture molar mass 20 and component molar mass 16
                            // give x = 0.625.
                            _z[it] = comp.Frac.Value * theFluid.Composition.MoleWt.Value / comp.Comp.MoleWt.Value;
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (fsexThermoException)
            {
                return false;
            }
            catch (Exception e)
            {
                // Failures reach the caller only through the false return. The message of an
                // unexpected exception is copied into _herr, padded with nulls to the buffer size.
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                return false;
            }
        }

        public override bool InitialiseFluid()
        {
            try
            {
                // Reference conditions are the fluid's temperature and reference pressure.
                _tref = _fluid.Temperature.Value;
                _pref = _fluid.RefPressure.Value / 1000;
                // Model selection comes before the flash because it is library-wide state.
                PREOSdll(ref _flashCode);
                _ierr = 0;
                double d, dl, dv, q, e, h, s, cv, cp, w;
                TPFLSHdll(ref _tref, ref _pref, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                        string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _fluid.Name);
                }
                else
                {
                    _refEnthalpy = h;
                    _refEntropy = s;
                    SetState(q);
                    // Cp/Cv uses the ideal-gas relation Cv = Cp − R with R = 8.31446 J/(mol K).
                    // For example, Cp = 35 gives 35/26.69 ≈ 1.31.
                    if (cp != NORESULT)
                    {
                        _refCp = cp;
                        _refCpCv = _refCp / (_refCp - 8.31446);
                    }
                    else
                    {
                        _refCp = Constants.Defines.UNKNOWN;
                        _refCpCv = Constants.Defines.UNKNOWN;
                    }
                    // Molar density times the fluid's molar mass gives mass density.
                    _refDensity = d * _fluid.MoleWt.Value;
                    double tc, pc, dc;
                    //For CO2 with N2 the calc fails
                    CRITP(_z, out tc, out pc, out dc, ref _ierr, _herr, ERRORLEN);
                    // CRITP reuses _ierr, which is still 0 because the flash above succeeded. When
                    // CRITP reports an error, the composition-weighted estimates from
                    // CalcCriticals are used instead.
                    if (_ierr != 0)
                    {
                        CalcCriticals(out _pc, out _tc);
                    }
                    else
                    {
                        _pc = pc * 1000; //MPa to kPa
                        _tc = tc;        //K
                    }
                    // Written to the fluid's calculation values so the rest of the fluid sees
                    // REFPROP's Cp/Cv and criticals.
                    _fluid.CpCv.CalculationValue = _refCpCv;
                    _fluid.PC.CalculationValue = _pc;
                    _fluid.TC.CalculationValue = _tc;
                    return true;
                }
            }
            catch (fsexThermoException)
            {
                return false;
            }
            catch (Exception e)
            {
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                return false;
            }
        }

        public override bool PostCalculate()
        {
            // Releases the case lock taken in PreCalculate so another case can set up REFPROP.
            EndThermo();
            return true;
        }

        public override double AdiabaticTemp(double Pres)
        {
            double retval;
            try
            {
                // Without temperature correction the expanded fluid keeps the reference
                // temperature whatever the pressure.
                if (!_useTempCorrection.Value)
                {
                    retval = _tref;
                }
                else
                {
                    double refTemp = Constants.Defines.UNKNOWN;
                    double rd, dl, dv, q, e, h, s, cv, cp, w, p;
                    p = Pres / 1000;
                    Double outEnthalpy = 0;
                    PREOSdll(ref _flashCode);
                    // Efficiency 0 means isenthalpic expansion. The target enthalpy is the
                    // reference enthalpy, and no entropy flash is needed.
                    if (_isentropicEff.Value == 0)
                    {
                        outEnthalpy = _refEnthalpy;
                    }
                    else
                    {
                        _ierr = 0;
                        PSFLSHdll(ref p, ref _refEntropy, _z, out refTemp, out rd, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out w, ref _ierr, _herr, ERRORLEN);
                        if (_ierr != 0)
                        {
                            throw new fsexThermoException("REFPROP",
                                 string.Format("PSFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                        }
                        else
                        {
                            // Blends isentropic and isenthalpic results: a factor of 1 gives the
                            // isentropic enthalpy h and 0 gives the reference enthalpy. For
                            // example, reference 1000, h 800 and factor 0.5 give 900.
                            outEnthalpy = _refEnthalpy - (_refEnthalpy - h) * _isentropicEff.CalculationValue;
                        }
                    }
                    // At 100 percent the isentropic flash temperature is the answer and the
                    // enthalpy flash is skipped.
                    if (_isentropicEff.Value == 100)
                    {
                        retval = refTemp;
                    }
                    else
                    {
                        _ierr = 0;
                        // Finds the temperature at the target pressure and enthalpy.
                        PHFLSHdll(ref p, ref outEnthalpy, _z, out refTemp, out rd, out dl, out dv, _liq, _vap, out q, out e, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                        if (_ierr != 0)
                        {
                            throw new fsexThermoException("REFPROP",
                                 string.Format("PSFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                        }
                        retval = refTemp;
                    }
                }
            }
            catch (fsexThermoException Ex)
            {
                // Thermo exceptions pass through unchanged. Other exceptions are wrapped after
                // their message is stored in _herr.
                throw Ex;
            }
            catch (Exception e)
            {
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                throw new fsexFlaresimException("REFPROP: Unexpected error:", e);
            }
            return retval;
        }

        public override double EstimatePc()
        {
            // Returns the value stored by InitialiseFluid, or unknown after ClearResults(true).
            return _pc;
        }

        public override double EstimateTc()
        {
            return _tc;
        }

        public override double MassDensity(double Pres, double Temp)
        {
            try
            {
                // Temp is copied to a local that is passed by reference to the library.
                double temp = Temp;
                double d, dl, dv, q, e, h, s, cv, cp, w, p;
                p = Pres / 1000;
                PREOSdll(ref _flashCode);
                _ierr = 0;
                TPFLSHdll(ref temp, ref p, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                         string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                }
                else
                {
                    // Uses the molar mass of the whole fluid, so in two phases this is the overall
                    // mass density.
                    return d * _fluid.MoleWt.Value;
                }
            }
            catch (fsexThermoException Ex)
            {
                throw Ex;
            }
            catch (Exception e)
            {
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override double VapourFractionAt(double Pres, double Temp)
        {
            try
            {
                double temp = Temp;
                double d, dl, dv, q, e, h, s, cv, cp, w, p;
                p = Pres / 1000;
                PREOSdll(ref _flashCode);
                _ierr = 0;
                TPFLSHdll(ref temp, ref p, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                         string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                }
                // Quality outside 0 to 1 marks single-phase states, so it is clamped. A value
                // below 0 (liquid) becomes 0, and a value above 1 (vapour) becomes 1.
                if (q > 1)
                {
                    q = 1;
                }
                if (q < 0)
                {
                    q = 0;
                }
                return q;
            }
            catch (fsexThermoException Ex)
            {
                throw Ex;
            }
            catch (Exception e)
            {
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override double Viscosity(double Pres, double Temp)
        {
            double dummy, vdens, ldens, vvisc;
            // Delegates to TransportProps and keeps only the vapour viscosity, which stays unknown
            // when the fluid is all liquid.
            TransportProps(Pres, Temp, out dummy, out vdens, out ldens, out vvisc);
            return vvisc;
        }

        public override double SpecificHeat(double Pres, double Temp)
        {
            try
            {
                double temp = Temp;
                double d, dl, dv, q, e, h, s, cv, cp, w, p;
                p = Pres / 1000;
                PREOSdll(ref _flashCode);
                _ierr = 0;
                TPFLSHdll(ref temp, ref p, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                         string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                }
                // Quality must be strictly greater than 1, so a fluid exactly at its dew point (q
                // = 1) is rejected along with two-phase and liquid states.
                if (q > 1.0)  //No liquid present
                {
                    // Molar Cp (J/mol K) is divided by molar mass (g/mol) and multiplied by 1000 to give J/kg K.
                    return cp / _fluid.MoleWt.Value * 1000;
                }
                else
                {
                    throw new fsexThermoException("REFPROP",
                         "Cannot calculate Cp, liquid present", _compOwner.Name);
                }
            }
            catch (fsexThermoException Ex)
            {
                throw Ex;
            }
            catch (Exception e)
            {
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override double SpeedOfSound(double Pres, double Temp)
        {
            try
            {
                double temp = Temp;
                double d, dl, dv, q, e, h, s, cv, cp, w, p;
                p = Pres / 1000;
                PREOSdll(ref _flashCode);
                _ierr = 0;
                TPFLSHdll(ref temp, ref p, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                         string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                }
                // As with SpecificHeat, only superheated vapour is accepted.
                if (q > 1.0)  //No liquid present
                {
                    return w;
                }
                else
                {
                    throw new fsexThermoException("REFPROP",
                         "Cannot calculate speed of sound, liquid present", _compOwner.Name);
                }
            }
            catch (fsexThermoException Ex)
            {
                throw Ex;
            }
            catch (Exception e)
            {
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override double Zfactor(double Pres, double Temp)
        {
            try
            {
                double d, dl, dv, q, e, h, s, cv, cp, w, Z, hjt, a, g, xkappa, beta, dpdrho, d2pdd, dpt, drhodt, drhodp, d2pt2, d2ptd, S3, S4, p;
                p = Pres / 1000;
                PREOSdll(ref _flashCode);
                _ierr = 0;
                TPFLSHdll(ref Temp, ref p, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                         string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                }
                // Evaluated at the molar density from the flash above. p is overwritten here but
                // not used afterwards, and only Z is returned.
                THERM2dll(ref Temp, ref d, _z, out p, out e, out h, out s, out cv, out cp, out w, out Z, out hjt, out a, out g, out xkappa, out beta,
                    out dpdrho, out d2pdd, out dpt, out drhodt, out drhodp, out d2pt2, out d2ptd, out S3, out S4);
                return Z;
            }
            catch (fsexThermoException Ex)
            {
                throw Ex;
            }
            catch (Exception e)
            {
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override void TransportProps(double Pres, double Temp, out double VapourFraction, out double VapourDensity,
            out double LiquidDensity, out double VapourViscosity)
        {
            try
            {
                double q = 0;
                double d, dl, dv, e, h, s, cv, cp, w, p;
                p = Pres / 1000;
                PREOSdll(ref _flashCode);
                _ierr = 0;
                TPFLSHdll(ref Temp, ref p, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                         string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                }
                // Outputs default to unknown so a quantity for an absent phase stays unknown.
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                // Both branches run for any quality from 0 to 1 inclusive, so at a bubble or dew
                // point both densities are set.
                if (q <= 1.0)  //Liquid exists
                {
                    // Each phase density uses that phase's own molar mass from its composition
                    // array. For example, x = [0.6, 0.4] with molar masses 16 and 30 gives 21.6.
                    LiquidDensity = dl * CalculateMoleWeight(_liq);
                }
                if (q >= 0.0) //Vapour exists
                {
                    VapourDensity = dv * CalculateMoleWeight(_vap);
                    _ierr = 0;
                    Double vvisc, vtc;
                    // Viscosity is evaluated at the vapour density and vapour composition from
                    // this flash.
                    TRNPRPdll(ref Temp, ref dv, _vap, out vvisc, out vtc, ref _ierr, _herr, ERRORLEN);
                    if (_ierr != 0)
                    {
                        throw new fsexThermoException("REFPROP",
                             string.Format("TRNPRPdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                    }
                    // Scales the library viscosity by one millionth, so 11.2 becomes 1.12E-05.
                    VapourViscosity = vvisc / 1.0E+6;

                }
                if (q > 1.0)
                {
                    VapourFraction = 1;
                }
                else
                {
                    if (q < 0.0)
                    {
                        VapourFraction = 0;
                    }
                    else
                    {
                        VapourFraction = q;
                    }
                }
            }
            catch (fsexThermoException Ex)
            {
                // Outputs are reset to unknown before the exception propagates.
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                throw Ex;
            }
            catch (Exception e)
            {
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override void ExTransportProps(double Pres, double Temp,
            out double VapourFraction, out double VapourDensity,
            out double LiquidDensity, out double VapourViscosity,
            out double LiquidViscosity, out double SurfaceTension)
        {
            try
            {
                double q = 0;
                double d, dl, dv,
                    e, h, s, cv, cp, w, p;
                // Set to unknown first so each quantity stays unknown unless its phase is present.
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                LiquidViscosity = Constants.Defines.UNKNOWN;
                SurfaceTension = Constants.Defines.UNKNOWN;
                p = Pres / 1000;
                PREOSdll(ref _flashCode);
                _ierr = 0;
                TPFLSHdll(ref Temp, ref p, _z, out d, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                if (_ierr != 0)
                {
                    throw new fsexThermoException("REFPROP",
                         string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                }
                // Clamped to 0 to 1 as in VapourFractionAt.
                if (q > 1.0)
                {
                    VapourFraction = 1.0;
                }
                else
                {
                    if (q < 0.0)
                    {
                        VapourFraction = 0.0;
                    }
                    else
                    {
                        VapourFraction = q;
                    }
                }
                if (q <= 1.0)  //Liquid exists
                {
                    LiquidDensity = dl * CalculateMoleWeight(_liq);
                }
                if (q >= 0.0) //Vapour exists
                {
                    VapourDensity = dv * CalculateMoleWeight(_vap);
                }
                if (q >= 0.0) //Vapour exists
                {
                    _ierr = 0;
                    Double vvisc, vtc;
                    TRNPRPdll(ref Temp, ref dv, _vap, out vvisc, out vtc, ref _ierr, _herr, ERRORLEN);

                    if (_ierr != 0)
                    {
                        throw new fsexThermoException("REFPROP",
                             string.Format("TRNPRPdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                    }
                    else
                    {
                        VapourViscosity = vvisc / 1.0E+6;
                    }
                }
                if (q <= 1.0) //Liquid exists
                {
                    _ierr = 0;
                    Double lvisc, vtc;
                    // Uses the liquid density and composition. vtc, the thermal conductivity, is
                    // discarded.
                    TRNPRPdll(ref Temp, ref dl, _liq, out lvisc, out vtc, ref _ierr, _herr, ERRORLEN);
                    if (_ierr != 0)
                    {
                        throw new fsexThermoException("REFPROP",
                             string.Format("TRNPRPdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                    }
                    else
                    {
                        LiquidViscosity = lvisc / 1.0E+6;
                    }
                }
                // Surface tension needs both phases, so it is computed only for strictly two-phase
                // quality. At a bubble or dew point it stays unknown.
                if ((q < 1.0) && (q > 0.0))   //Two phase
                {
                    Double sigma;
                    SURTENdll(ref Temp, ref dl, ref dv, _liq, _vap, out sigma, ref _ierr, _herr, ERRORLEN);
                    if (_ierr != 0)
                    {
                        new fsexThermoException("REFPROP",
                             string.Format("SURTENdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                    }
                    else
                    {
                        SurfaceTension = sigma;
                    }
                }
            }
            catch (fsexThermoException Ex)
            {
                // Here the outputs keep whatever was set before the failure, while the general
                // catch below resets them all to unknown.
                throw Ex;
            }
            catch (Exception e)
            {
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                LiquidViscosity = Constants.Defines.UNKNOWN;
                SurfaceTension = Constants.Defines.UNKNOWN;
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override void UpdateTipProps(double Pres, bool CalcOutEnthalpy, out double Temp,
           out double MassDensity, out double SonicVelocity)
        {
            try
            {
                double outTemp = Constants.Defines.UNKNOWN;
                double rd = Constants.Defines.UNKNOWN, dl, dv, q = Constants.Defines.UNKNOWN, e, h, s, cv, cp, w = Constants.Defines.UNKNOWN;
                Double outEnthalpy = Constants.Defines.UNKNOWN;
                // Pressure is scaled by 1000 for the library, and the liquid message reports this
                // scaled value.
                Double p = Pres / 1000;
                Temp = Constants.Defines.UNKNOWN;
                MassDensity = Constants.Defines.UNKNOWN;
                SonicVelocity = Constants.Defines.UNKNOWN;
                PREOSdll(ref _flashCode);
                // Without temperature correction the tip is flashed at the reference temperature
                // and the new pressure.
                if (!_useTempCorrection.Value)
                {
                    outTemp = _tref;
                    _ierr = 0;
                    TPFLSHdll(ref outTemp, ref p, _z, out rd, out dl, out dv, _liq, _vap, out q, out e, out h, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                    if (_ierr != 0)
                    {
                        throw new fsexThermoException("REFPROP",
                             string.Format("TPFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                    }
                }
                else
                {
                    // When true, the target enthalpy is computed from the reference state and
                    // cached. When false, the value cached by an earlier call is reused, so the
                    // first call after InitialiseFluid must pass true.
                    if (CalcOutEnthalpy)
                    {
                        if (_isentropicEff.Value == 0)
                        {
                            outEnthalpy = _refEnthalpy;
                        }
                        else
                        {
                            _ierr = 0;
                            PSFLSHdll(ref p, ref _refEntropy, _z, out outTemp, out rd, out dl, out dv, _liq, _vap, out q, out e, out h, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                            if (_ierr != 0)
                            {
                                throw new fsexThermoException("REFPROP",
                                     string.Format("PSFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                            }
                            else
                            {
                                outEnthalpy = _refEnthalpy - (_refEnthalpy - h) * _isentropicEff.CalculationValue;
                            }
                        }
                        _outEnthalpy = outEnthalpy;
                    }
                    else
                    {
                        outEnthalpy = _outEnthalpy;
                    }
                    _ierr = 0;
                    // With temperature correction, the tip temperature always comes from a
                    // pressure–enthalpy flash on the target enthalpy.
                    PHFLSHdll(ref p, ref outEnthalpy, _z, out outTemp, out rd, out dl, out dv, _liq, _vap, out q, out e, out s, out cv, out cp, out w, ref _ierr, _herr, ERRORLEN);
                    if (_ierr != 0)
                    {
                        throw new fsexThermoException("REFPROP",
                             string.Format("PSFLSHdll, Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)), _compOwner.Name);
                    }
                }
                // Any quality below 1 at the tip, two-phase or liquid, is rejected. Only dew point
                // or superheated vapour give results.
                if (q < 1)
                {
                    throw new fsexThermoException("REFPROP",
                       string.Format("Liquid detected, pressure {0:E} kPa", p), _compOwner.Name);
                }
                Temp = outTemp;
                // Density and sonic velocity come from whichever flash ran last on this path.
                MassDensity = rd * _fluid.MoleWt.Value;
                SonicVelocity = w;
            }
            catch (fsexThermoException Ex)
            {
                Temp = Constants.Defines.UNKNOWN;
                MassDensity = Constants.Defines.UNKNOWN;
                SonicVelocity = Constants.Defines.UNKNOWN;
                throw Ex;
            }
            catch (Exception e)
            {
                Temp = Constants.Defines.UNKNOWN;
                MassDensity = Constants.Defines.UNKNOWN;
                SonicVelocity = Constants.Defines.UNKNOWN;
                _herr = string.Format("REFPROP: Unexpected error: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                throw new fsexFlaresimException("REFPROP: Unexpected error", e);
            }
        }

        public override bool StartThermo(fswCase TheCase)
        {
            try
            {
                // An empty lock means REFPROP is free. The component set for this case is
                // gathered, and the lock is taken after setup.
                if (CaseLock == "")
                {
                    // Gathering fluids, then knock-out drums, then seal drums fixes the component
                    // order. The file list is built in the same order, so a master-list index
                    // matches the position passed to SETUPdll.
                    List<fswComponent> theList = new List<fswComponent>();
                    StringBuilder fileList = new StringBuilder();
                    //Establish the file list and master component list
                    foreach (fswFluid feed in TheCase.Fluids)
                    {
                        // Only fluids set to REFPROP with a composition and a ready state
                        // contribute components.
                        if ((feed.ThermoMethod.Value == "REFPROP") && feed.HasComposition && feed.IsReady())
                        {
                            foreach (fswComposition.fswX comp in feed.Composition.CompList)
                            {
                                // A component without a REFPROP file name aborts the setup. The
                                // general catch below turns this into a false return with the
                                // message in _herr.
                                if (comp.Comp.RefPropFile.Value == "")
                                {
                                    throw new fsexThermoException("REFPROP",
                                        string.Format("Component {0} not available in Refprop", comp.Comp.Name),
                                        feed.Name);
                                }
                                else
                                {
                                    // Components are matched by Key, so a component shared by
                                    // several fluids is added once: methane in two fluids gives
                                    // one entry.
                                    if (theList.FindIndex(c => c.Key == comp.Comp.Key) < 0)
                                    {
                                        theList.Add(comp.Comp);
                                        fileList.Append(fpath + comp.Comp.RefPropFile.Value + "|");
                                    }
                                }
                            }
                        }
                    }
                    // Drums contribute only when active, set to REFPROP and ready.
                    foreach (fswKODrum fds in TheCase.KODrums)
                    {
                        if (fds.IsActive && (fds.PropertyMethod.Value == "REFPROP") && fds.HasComposition && fds.IsReady())
                        {
                            foreach (fswComposition.fswX comp in fds.Composition.CompList)
                            {
                                if (comp.Comp.RefPropFile.Value == "")
                                {
                                    throw new fsexThermoException("REFPROP",
                                        string.Format("Component {0} not available in Refprop", comp.Comp.Name),
                                        fds.Name);
                                }
                                else
                                {
                                    if (theList.FindIndex(c => c.Key == comp.Comp.Key) < 0)
                                    {
                                        theList.Add(comp.Comp);
                                        fileList.Append(fpath + comp.Comp.RefPropFile.Value + "|");
                                    }
                                }
                            }
                        }
                    }
                    foreach (fswSealDrum sds in TheCase.SealDrums)
                    {
                        if (sds.IsActive && (sds.PropertyMethod.Value == "REFPROP") && sds.HasComposition && sds.IsReady())
                        {
                            foreach (fswComposition.fswX comp in sds.Composition.CompList)
                            {
                                if (comp.Comp.RefPropFile.Value == "")
                                {
                                    throw new fsexThermoException("REFPROP",
                                        string.Format("Component {0} not available in Refprop", comp.Comp.Name),
                                        sds.Name);
                                }
                                else
                                {
                                    if (theList.FindIndex(c => c.Key == comp.Comp.Key) < 0)
                                    {
                                        theList.Add(comp.Comp);
                                        fileList.Append(fpath + comp.Comp.RefPropFile.Value + "|");
                                    }
                                }
                            }
                        }
                    }
                    // Checked before setup so the library is never given more than NCMAX files.
                    if (theList.Count > NCMAX)
                    {
                        throw new fsexThermoException("REFPROP",
                                "Maximum number of components (20) exceeded");
                    }
                    // _nc is updated on every call, but the master list is replaced only when the
                    // file list changed. With an unchanged list, the previous master list is kept.
                    _nc = theList.Count;
                    // Comparing the file-list text detects any change in the component set or its
                    // order.
                    if (fileList.ToString() != _fluidDefinition)
                    {
                        _fluidDefinition = fileList.ToString();
                        _masterCompList = theList;
                        _ierr = 0;
                        int nc = _nc;
                        string fileString = fileList.ToString();
                        // SETUPdll is called only when the concatenated file list differs from the
                        // last one, because the loaded fluid set is held statically inside the
                        // library and shared by every instance; a failed setup clears the stored
                        // list so that the next call sets up again. The trailing length arguments
                        // are the fixed buffer lengths the library expects for each string.
                        SETUPdll(ref nc, fileString, _hfmix, _hrf, ref _ierr, _herr, fileString.Length + 1, ERRORLEN, REFLEN, ERRORLEN);
                        // Code -117 is accepted: setup proceeds and an information message says
                        // binary pair data are being estimated. Any other nonzero code fails
                        // setup.
                        if ((_ierr != 0) && (_ierr != -117))
                        {
                            _fluidDefinition = "";
                            throw new fsexThermoException("REFPROP",
                                string.Format("Error code:{0}, {1}", _ierr.ToString(), ExtractString(_herr)));
                        }
                        if (_ierr == -117)
                        {
                            TheCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "REFPROP: Estimating unknown binary pair data"));
                        }
                    }
                    // The lock is taken only after setup succeeds, so a failure leaves REFPROP
                    // free.
                    CaseLock = TheCase.Name;
                    return true;
                }
                else
                {
                    // Re-entry by the same case succeeds without rebuilding. Another case gets
                    // false, with the holder's name in _herr.
                    if (CaseLock == TheCase.Name)
                    {
                        return true;
                    }
                    else
                    {
                        _herr = string.Format("Unable to initialise Refprop, in use by {0}", CaseLock).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including the thermo exceptions thrown above, becomes a false
                // return with its message in _herr.
                _herr = string.Format("Error initialising Refprop: {0}", e.Message).PadRight(ERRORLEN + 1, '\0').ToCharArray();
                return false;
            }
        }

        public override bool EndThermo()
        {
            // Clears the lock regardless of which case holds it.
            CaseLock = "";
            return true;
        }


        public void setpr(int code)
        {
            // Sets the model directly without changing _flashCode. Property methods pass
            // _flashCode to PREOSdll again before flashing, so this setting lasts only until the
            // next such call.
            PREOSdll(ref code);
        }


        #endregion

        #region Class Methods

        /// <summary>
        /// This method returns the component index in the master list for use when setting
        /// up TP flash.
        /// </summary>
        /// <param name="Comp">Component to find</param>
        /// <returns>Component index</returns>
        public static int GetMasterCompIndex(fswComponent Comp)
        {
            // Returns -1 for a component not in the list. _masterCompList is null until
            // StartThermo first sets up the library, so calling earlier throws.
            return (_masterCompList.FindIndex(c => c.Key == Comp.Key));
        }

        public static int GetMasterCompCount()
        {
            // PreCalculate uses this count to size the composition arrays, so it reflects the last
            // file list passed to SETUPdll.
            return (_masterCompList.Count);
        }

        /// <summary>
        /// Sets the vapour fraction and fluid state.
        /// </summary>
        /// <param name="Q">Quality, fraction vapour</param>
        private void SetState(double Q)
        {
            // Quality above 1 or below 0 marks single-phase vapour or liquid, and exactly 1 or 0
            // marks a dew or bubble point. For example, Q = 0.4 gives "Two Phase" with fraction
            // 0.4.
            if (Q > 1)
            {
                _vapourFraction.CalculationValue = 1;
                _fluidState.CalculationValue = "Vapour";
                return;
            }
            if (Q == 1)
            {
                _vapourFraction.CalculationValue = 1;
                _fluidState.CalculationValue = "Dew Point";
                return;
            }
            if (Q < 0)
            {
                _vapourFraction.CalculationValue = 0;
                _fluidState.CalculationValue = "Liquid";
                return;
            }
            if (Q == 0)
            {
                _vapourFraction.CalculationValue = 0;
                _fluidState.CalculationValue = "Bubble Point";
                return;
            }
            //Must be two phase so record actual fraction
            _vapourFraction.CalculationValue = Q;
            _fluidState.CalculationValue = "Two Phase";
            return;
        }

        private double CalculateMoleWeight(double[] X)
        {
            // Arrays of a different length return unknown rather than indexing past the master
            // list.
            if (X.Count() != _masterCompList.Count)
            {
                return Constants.Defines.UNKNOWN;
            }
            double mw = 0;
            for (int i = 0; i < X.Count(); i++)
            {
                // Molar mass is the sum of x_i·M_i over the master list, with slots in setup
                // order.
                mw += X[i] * _masterCompList[i].MoleWt.Value;
            }
            return mw;
        }

        private string ExtractString(char[] Input)
        {
            string x = new string(Input);
            int itemp = x.IndexOf('\0');
            // Returns the characters before the first null, or the whole buffer when there is no
            // null.
            return (itemp < 0) ? x : (x.Substring(0, itemp));
        }

        /// <summary>
        /// Calculate pseudocritical properties
        /// </summary>
        /// <param name="PC">Critical pressure</param>
        /// <param name="TC">Critical temperature (K)</param>
        public void CalcCriticals(out double PC, out double TC)
        {
            // Fallback used when CRITP fails. The criticals are mole-fraction-weighted averages of
            // component values: 0.7 of a 190 K component and 0.3 of a 305 K component give 224.5
            // K.
            fswComposition comp = _fluid.Composition;
            double mw = comp.MoleWt.CalculationValue;
            double pc = 0;
            double tc = 0;
            for (int i = 0; i < comp.Count; i++)
            {
                fswComponent theComp = comp.GetComponent(i);
                double frac = comp.GetFraction(i).Value;
                if (comp.CompositionBasis == globals.fswBasis.bMole)
                {
                    pc += frac * theComp.PC.Value;
                    tc += frac * theComp.TC.Value;
                }
                else
                {
                    // Mass fractions are converted with w·M_mix/M_i, as in PreCalculate, before
                    // weighting.
                    pc += frac * mw * theComp.PC.Value / theComp.MoleWt.Value;
                    tc += frac * mw * theComp.TC.Value / theComp.MoleWt.Value;
                }
            }
            PC = pc;
            TC = tc;
        }
        #endregion

        #region Saving and Loading

        public override void XmlRead(XElement El)
        {
            // Uses the same element names that XmlSave writes, so the two lists must stay in step.
            _useTempCorrection.XmlRead(El, "UseTempCorrection", true);
            _isentropicEff.XmlRead(El, "IsentropicEfficiency", true);
            _flashMethod.XmlRead(El, "FlashMethod", true);
            _vapourFraction.XmlRead(El, "VapourFraction", false);
            _fluidState.XmlRead(El, "FluidState", false);
        }

        public override void XmlSave(XElement El)
        {
            // Results such as vapour fraction and fluid state are saved along with the inputs.
            _useTempCorrection.XmlSave(El, "UseTempCorrection");
            _isentropicEff.XmlSave(El, "IsentropicEfficiency");
            _flashMethod.XmlSave(El, "FlashMethod");
            _vapourFraction.XmlSave(El, "VapourFraction");
            _fluidState.XmlSave(El, "FluidState");
        }

        #endregion
    }
}
