/*
 * Holds the case-wide calculation settings: radiation and noise methods, flame element settings,
 * buoyancy defaults, heat-transfer coefficients, stack sizing, emissions defaults, the
 * fitting-calculation selection and pressure solver settings. Each setting is a value object
 * (stringvalue, dimnumber, intnumber or boolvalue), and many are built with a callback into this
 * class that pushes the global value down to tips, receptor points, grids and other case objects.
 * Four object selections (active environment, stack to size, fitting tip, fitting point) are each
 * kept as a pointer and as a name string. XmlRead restores only the strings, so RecallFixUp must
 * run afterwards to resolve the pointers against the case collections. AddedObject, DeletedObject
 * and RenamedObject keep choice lists and pointers in step as case objects come and go, and the
 * ICaseStudy members expose selected values to case studies.
 */
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Flaresim
{
    /// <summary>
    /// Built with its parent object; the constructor calls GetCase() several times to fill choice
    /// lists, so the parent chain must already reach a case when this object is created.
    /// </summary>
    public class fswCalcOptions : fswObj, ICaseStudy
    {
        // fswObj Class for protection or storage of calculation option selections.
        // The calculation options are considered part of the Case. Owner is supposed to be fswCase
        // Calculation options have two functions
        // 1) Select a given set of options where user choices  are available
        // 2) Identify defaults for scalable values such as Buoyancy which will apply to fswTip objects

        // Controlled by one form viewCaseOptions_Click
        // Viewform has references for each of the editable boxes

        private viewCalcOptions _optionView;
        /// <summary>
        /// UI item
        /// string values for calculation method
        /// </summary>
        private stringvalue _calculationMethod;
        /// <summary>
        /// Descriptor for the selected calculation method. NotifyRadiationMethod and RecallFixUp
        /// refresh it, and WorkingFlameElementCount and WorkingElementPosition read it to choose
        /// between the user value and the method default.
        /// </summary>
        private RadiationInfo _radiationMethodInfo;
        /// <summary>
        /// UI item
        /// string values for noise prediction method
        /// </summary>
        private stringvalue _noiseMethod;
        /// <summary>
        /// UI item
        /// Integer value 1-100 for the number of flame elements to use in radiation prediction for Multipoint methods
        /// </summary>
        private intnumber _flameElementCount;
        /// <summary>
        /// Method-supplied flame element count with status dnsFixInput; WorkingFlameElementCount
        /// returns it instead of the user count when the method does not use multiple elements.
        /// </summary>
        private intnumber _defFlameElementCount;
        /// <summary>
        /// UI item
        /// Dimension (%) value from 0 -100 for the Lee multipoint point position on the flame
        /// </summary>
        private dimnumber _elementPosition;
        /// <summary>
        /// Method-supplied element position with status dnsFixInput; WorkingElementPosition returns
        /// it when the method has no variable element position.
        /// </summary>
        private dimnumber _defElementPosition;
        /// <summary>
        /// UI item
        /// The 'default' buoyancy to be applied to Tip buoyancy calculations
        /// </summary>
        //default tip buoyancy
        private dimnumber _pipeBouyancy;
        /// <summary>
        /// Exposed as SonicBuoyancy and saved under Buoyancy/Sonic.
        /// </summary>
        private dimnumber _sonicBouyancy;
        /// <summary>
        /// Exposed as WellTestBuoyancy but saved and read under the XML name "Liquid".
        /// </summary>
        private dimnumber _liquidBouyancy;
        // Option selections (pointers to option values)
        /// <summary>
        /// UI item
        /// TRUE if user setting expert mode
        /// This status is also appended to the fswTip objects in the current fswCase.
        /// </summary>
        private boolvalue _expertMode;
        private boolvalue _attenuateNoise;
        private boolvalue _adiabaticTempCorr;
        private boolvalue _RKZFactor;
        private boolvalue _useSolarRadiation;
        private boolvalue _useWindChill;
        private boolvalue _useBackgroundNoise;
        private boolvalue _doJetDispersion;
        private boolvalue _doGaussianDispersion;
        private boolvalue _doDynamics;
        private boolvalue _doCaseStudies;
        /// <summary>
        /// Null until resolved from _activeEnvironmentString; while it stays null IsReady reports
        /// the case as not ready.
        /// </summary>
        private fswEnvironment _activeEnvironment;
        /// <summary>
        /// Name of the active environment; its choices come from the case's Environments
        /// collection, and the empty string means nothing is selected.
        /// </summary>
        private stringvalue _activeEnvironmentString;
        /// <summary>
        /// UI item
        /// The lower level concentration at which the 'Jet' method will stop projecting the flame (JetLimit)
        /// </summary>
        private dimnumber _dispMinConc;
        /// <summary>
        /// One of the two choices "Short" or "Long".
        /// </summary>
        private stringvalue _dispAveraging;
        // Dimensions values required to calculate the Wind function (HTC) for each fswRPoint object in the fswCase
        private dimnumber _HTC1_A;
        private dimnumber _HTC1_B;
        private dimnumber _HTC1_C;
        private dimnumber _HTC2_A;
        private dimnumber _HTC2_B;
        private dimnumber _HTC2_C;
        /// <summary>
        /// Exposed as HTCTransitionWindSpeed and saved as HeatTransfer/WindSpeed.
        /// </summary>
        private dimnumber _HTCWindSpeed;
        /// <summary>
        /// Choices come from the velocity unit list of the unit manager; starts as "m/s".
        /// </summary>
        private stringvalue _HTC_WindSpeedUnit;
        private dimnumber _exposureTime;
        /// <summary>
        /// Integer from 1 to 1000, default 50, saved alongside ExposureTime under HeatTransfer.
        /// </summary>
        private intnumber _exposureTimeSteps;
        /// <summary>
        /// UI item
        /// When set not null calculation method is stack length sizing to fulfil all receptor point criteria for the stack pointed to
        /// </summary>
        private fswStack _stackToBeSized;
        /// <summary>
        /// Name of the stack to size; the value "None" is what NotifyStackToSize treats as no
        /// sizing.
        /// </summary>
        private stringvalue _stackToSizeString;
        private dimnumber _stackMinLength;
        private dimnumber _stackMaxLength;
        /// <summary>
        /// Sizing result; UNKNOWN until a sizing run sets it, and reset to UNKNOWN by ClearResults.
        /// </summary>
        private dimnumber _stackCalcLength;
        private stringvalue _combGasMethod;
        /// <summary>
        /// Choosing a basis makes NotifyNOxBasis build a new _NOxRate in that basis's units, so the
        /// basis must be set before a rate value.
        /// </summary>
        private stringvalue _NOxBasis;
        /// <summary>
        /// Replaced, not updated, on every NOx basis change; read NOxRate afresh after a basis
        /// change rather than keeping an older reference.
        /// </summary>
        private dimnumber _NOxRate;
        /// <summary>
        /// Same basis/rate pairing as NOx, handled by NotifyCOBasis.
        /// </summary>
        private stringvalue _COBasis;
        private dimnumber _CORate;
        /// <summary>
        /// Same basis/rate pairing as NOx, handled by NotifyHCBasis.
        /// </summary>
        private stringvalue _HCBasis;
        private dimnumber _HCRate;
        private dimnumber _combEfficiency;
        private boolvalue _useCombEffForHeatRelease;
        private dimnumber _hydrocarbonEfficiency;
        private dimnumber _aromaticEfficiency;
        private dimnumber _COCH4Ratio;
        private dimnumber _H2SEfficiency;
        // For Fitting calcs
        private fswTip _fittingTip;
        /// <summary>
        /// Tip name for the fitting calculation; NotifyFittingTip and RecallFixUp resolve it into
        /// _fittingTip.
        /// </summary>
        private stringvalue _fittingTipString;
        private fswRPoint _fittingPoint;
        /// <summary>
        /// Receptor point name for fitting; "&lt;All Active&gt;" makes RunFittingCalc use every
        /// active point instead of one.
        /// </summary>
        private stringvalue _fittingPointString;
        private dimnumber _fittingResult;
        private dimnumber _fittingError;
        /// <summary>
        /// Rebuilt by each RunFittingCalc call; null before the first run.
        /// </summary>
        private List<fswRPoint> _fittingPoints;

        /// <summary>
        /// Solver settings saved under PressureOptions; files without that element keep these
        /// constructor defaults.
        /// </summary>
        private dimnumber _pressureTolerance;
        private intnumber _tipElements;
        private intnumber _riserElements;

        private dimnumber _sizingWindSpeed; //used only for sonic noise rating and selection of stack to be sized
        private dimnumber _sizingWindDirection;     // Wind direction for this calculation radians
        /// <summary>
        /// Case-study variable lists built by InitialiseCaseStudy and reordered by Sort.
        /// </summary>
        private List<csVarWrapper> _csInputVars;
        private List<csVarWrapper> _csInputRangeVars;
        private List<csVarWrapper> _csResultVars;
        /// <summary>
        /// Null until Sort is first called, even though InitialiseCaseStudy leaves the lists in
        /// alphabetical order.
        /// </summary>
        private string _sortOrder;

        public fswCalcOptions(fswObj Parent)
            : base(Parent)
        {
            // Key and name are both "CalcOptions".
            _key = "CalcOptions";
            _name = _key;
            unitmanagermain TheUnits = fswFlaresim.UnitMgr;
            // "Brzustowski" is the starting method; later changes call NotifyRadiationMethod.
            _calculationMethod = new stringvalue(this, "Brzustowski", fswFlaresim.RadiationMethodsText, NotifyRadiationMethod);
            // Looked up here as well, so the Working accessors have a descriptor before any method
            // change happens.
            _radiationMethodInfo = fswFlaresim.GetRadiationMethodInfo(_calculationMethod.Value);
            // Defaults to 50 % within 0 to 100 %, marked dnsFixInput below.
            _defElementPosition = new dimnumber(this, TheUnits.Percent, 50, 0, 100);
            _defElementPosition.Status = globals.StatusEnum.dnsFixInput;
            // The user position starts at the same 50 % and pushes each change to "Global" tips
            // through NotifyElementPositionChanged.
            _elementPosition = new dimnumber(this, TheUnits.Percent, 50, 0, 100, NotifyElementPositionChanged);
            // User flame element count, 1 by default, allowed range 1 to 100.
            _flameElementCount = new intnumber(this, 1, 1, 100, NotifyFlameElementCountChanged);
            _defFlameElementCount = new intnumber(this, 1, 1, 100);
            _defFlameElementCount.Status = globals.StatusEnum.dnsFixInput;
            _noiseMethod = new stringvalue(this, "Spectrum", fswFlaresim.NoiseMethodsText);
            _expertMode = new boolvalue(this, false, UpdateExpertMode);
            _attenuateNoise = new boolvalue(this, true);
            _adiabaticTempCorr = new boolvalue(this, false);
            _RKZFactor = new boolvalue(this, true);
            _useSolarRadiation = new boolvalue(this, false);
            _useWindChill = new boolvalue(this, false, UpdateWindChill);
            _useBackgroundNoise = new boolvalue(this, false);
            _doJetDispersion = new boolvalue(this, false);
            _doGaussianDispersion = new boolvalue(this, false, NotifyGaussian);
            _doDynamics = new boolvalue(this, false, NotifyDynamics);
            _doCaseStudies = new boolvalue(this, true, NotifyCaseStudy);
            _pipeBouyancy = new dimnumber(this, TheUnits.Velocity, 3.048, 0.0, 30.0);
            _sonicBouyancy = new dimnumber(this, TheUnits.Velocity, 4.572, 0.0, 30.0);
            _liquidBouyancy = new dimnumber(this, TheUnits.Velocity, 0.03048, 0.0, 30.0);
            _activeEnvironment = null;
            // Starts empty, so IsReady fails until an environment is chosen or read from file.
            _activeEnvironmentString = new stringvalue(this, "", GetCase().Environments, NotifyActiveEnvironment);
            _dispMinConc = new dimnumber(this, TheUnits.MoleFraction, 0.00001, 0.00001, 1);
            _dispAveraging = new stringvalue(this, "Short", "Short|Long");
            _HTC1_A = new dimnumber(this, TheUnits.HTC, 1.25, -10.0, 100.0);
            _HTC1_B = new dimnumber(this, TheUnits.UnitLess, 1, -1.0, 10.0);
            _HTC1_C = new dimnumber(this, TheUnits.HTC, 4.54, -10.0, 100.0);
            _HTC2_A = new dimnumber(this, TheUnits.HTC, 3.28, -10.0, 100.0);
            _HTC2_B = new dimnumber(this, TheUnits.UnitLess, 0.75, -1.0, 10.0);
            _HTC2_C = new dimnumber(this, TheUnits.HTC, 0.0, -10.0, 100.0);
            _HTC_WindSpeedUnit = new stringvalue(this, "m/s", fswFlaresim.UnitMgr.Velocity.FlexGridText);
            _HTCWindSpeed = new dimnumber(this, TheUnits.Velocity, 4.572, 0.0, 100);
            _exposureTimeSteps = new intnumber(this, 50, 1, 1000);
            _exposureTime = new dimnumber(this, TheUnits.Time, 900.0, 0.0, 1000000.0);
            _stackToBeSized = null;
            // Starts at "None", so a new case is not in sizing mode.
            _stackToSizeString = new stringvalue(this, "None", GetCase().Stacks, NotifyStackToSize);
            // Rebuilds the stack choices with "None" passed in, the same string the sizing logic
            // treats as no stack.
            _stackToSizeString.SetObjectChoices("None");
            _stackMinLength = new dimnumber(this, TheUnits.Length, 0, 0, 900);
            _stackMaxLength = new dimnumber(this, TheUnits.Length, 400, 0, 900);
            // Upper bound 500 here, while the min and max length inputs allow up to 900.
            _stackCalcLength = new dimnumber(this, TheUnits.Length, Constants.Defines.UNKNOWN, 0, 500);
            _sizingWindSpeed = new dimnumber(this, TheUnits.Velocity, 0.0, 0.0, 100.0);
            _sizingWindDirection = new dimnumber(this, TheUnits.PlaneAngle, 0.0, -360.0, 360.0);
            _combGasMethod = new stringvalue(this, "Emissions-V5.2", fswFlaresim.CombGasMethodText, NotifyCombGasMethod);
            _NOxBasis = new stringvalue(this, "Mass/Heat Release", fswFlaresim.NOxBasisText, NotifyNOxBasis);
            _COBasis = new stringvalue(this, "Mass/Heat Release", fswFlaresim.COBasisText, NotifyCOBasis);
            _HCBasis = new stringvalue(this, "Mass/Heat Release", fswFlaresim.HCBasisText, NotifyHCBasis);
            // Combustion efficiency is limited to 90 to 100 %.
            _combEfficiency = new dimnumber(this, fswFlaresim.UnitMgr.Percent, 100, 90, 100, NotifyCombustionEfficiency);
            _useCombEffForHeatRelease = new boolvalue(this, false, NotifyUseCombEffForHeatRelease);
            _hydrocarbonEfficiency = new dimnumber(this, fswFlaresim.UnitMgr.Percent, 0.05, 0, 10, NotifyHydrocarbonEfficiency);
            _aromaticEfficiency = new dimnumber(this, fswFlaresim.UnitMgr.Percent, 0.5, 0, 10, NotifyAromaticEfficiency);
            _COCH4Ratio = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, 2.6, 0.1, 10, NotifyCOCH4Ratio);
            _H2SEfficiency = new dimnumber(this, fswFlaresim.UnitMgr.Percent, 67.0, 0, 100, NotifyH2SEfficiency);
            // Must follow creation of the basis and efficiency objects: SetDefaultEmissions calls
            // the basis handlers, which are what first create _NOxRate, _CORate and _HCRate.
            // Expert mode is still false here, so no tips are touched.
            SetDefaultEmissions(false);                 // EPA values, default prior to XmlRead
            _fittingTip = null;
            // Starts empty, so no fitting tip is selected.
            _fittingTipString = new stringvalue(this, "", GetCase().Tips, NotifyFittingTip);
            _fittingPoint = null;
            // Defaults to all active receptor points.
            _fittingPointString = new stringvalue(this, "<All Active>", GetCase().RPoints, NotifyFittingPoint);
            _fittingPointString.SetObjectChoices("<All Active>");
            // Fitting result lies between 0 and 1 and starts UNKNOWN.
            _fittingResult = new dimnumber(this, TheUnits.UnitLess, Constants.Defines.UNKNOWN, 0, 1);
            _fittingError = new dimnumber(this, TheUnits.UnitLess, Constants.Defines.UNKNOWN, -1000000000000, 1000000000000);
            _pressureTolerance = new dimnumber(this, TheUnits.DeltaP, 0.1, 0.000001, 10.0);
            _tipElements = new intnumber(this, 4, 2, 100);
            _riserElements = new intnumber(this, 40, 2, 10000);

            // Runs last because the case-study wrappers take the value objects created above.
            InitialiseCaseStudy();

        }

        //Status
        public override bool IsReady(bool WriteStatus)
        {
            // The active environment is the only readiness condition checked; Status is always
            // set, and the case error list only gets an entry when WriteStatus is true.
            if(_activeEnvironment == null)
            {
                Status = "Active Environment Not Set";
                if (WriteStatus)
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Active Environment Not Set", Name)));
                return false;
            }
            return true;
        }

        //View
        public override Control ViewData()
        {
            // The view is created on first request and also stored in the base _fswView.
            if (_optionView == null)
            {
                _optionView = new viewCalcOptions(this);
                _fswView = _optionView;
            }
            else
            {
                // UpdateView skips hidden or minimised views, so a view being brought back is
                // fully refreshed here before showing it.
                if (!_optionView.Visible || _optionView.WindowState == FormWindowState.Minimized)
                {
                    _optionView.UpdateReferences();
                    _optionView.UpdateData();
                    _optionView.UpdateResults();
                    _optionView.UpdateStatus();
                }
            }
            _optionView.Show();

            return _fswView;
        }
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // No view has been opened yet, so nothing to refresh.
            if (_optionView == null)
                return;
            // View refreshes are suppressed while the case is calculating.
            if (GetCase().IsCalculating)
                return;
            // Hidden or minimised views are skipped; ViewData refreshes them when shown again.
            if (!_optionView.Visible || (_optionView.WindowState == FormWindowState.Minimized))
                return;
            // uvAll passes each of the four tests below, so it refreshes references, data, results
            // and status in that order.
            if((Scope == globals.fswUpdateViewEnum.uvAll)||(Scope == globals.fswUpdateViewEnum.uvReferences))
            {
                _optionView.UpdateReferences();
            }
            if((Scope == globals.fswUpdateViewEnum.uvAll)||(Scope == globals.fswUpdateViewEnum.uvData))
            {
                _optionView.UpdateData();
            }
            if((Scope == globals.fswUpdateViewEnum.uvAll)||(Scope == globals.fswUpdateViewEnum.uvResults))
            {
                _optionView.UpdateResults();
            }
            if((Scope == globals.fswUpdateViewEnum.uvAll)||(Scope == globals.fswUpdateViewEnum.uvStatus))
            {
                _optionView.UpdateStatus();
            }
        }

        public override void ClearResults(bool Local)
        {
            // Results are left alone while the case is recalling.
            if (GetCase().InRecall) return;
            // _resultsok guards the reset so the results view is only refreshed once after results
            // become stale; XmlRead sets it true.
            if (_resultsok)
            {
                // The three sizing results go back to UNKNOWN.
                _stackCalcLength.CalculationValue = Constants.Defines.UNKNOWN;
                _sizingWindDirection.CalculationValue = Constants.Defines.UNKNOWN;
                _sizingWindSpeed.CalculationValue = Constants.Defines.UNKNOWN;

                UpdateView(this, globals.fswUpdateViewEnum.uvResults);

                _resultsok = false;
            }
            // Only a local clear refreshes status and passes the clear up to the owner, with false
            // so the owner's call is not treated as local.
            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        public override void AddedObject(fswObj TheObj)
        {
            // Tests the exact runtime type by name, so an object of a derived type takes none of
            // these branches.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                // A new stack only changes the stack choice list; the current selection is kept.
                _stackToSizeString.SetObjectChoices("None");      // Resets
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswEnvironment"))
            {
                // A new environment rebuilds the choices and refreshes references as well as data,
                // since the view uses references.
                _activeEnvironmentString.SetObjectChoices();
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);     // References are used for View
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswTip"))
            {
                // A new tip only widens the fitting tip choices.
                _fittingTipString.SetObjectChoices();
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswRPoint"))
            {
                // A new receptor point is added to the fitting choices, with "<All Active>" kept
                // as an option.
                _fittingPointString.SetObjectChoices("<All Active>");
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
                return;
            } 
        }
        public override void DeletedObject(fswObj TheObj)
        {
            // On deletion each branch rebuilds its choice list and, if the deleted object was the
            // one selected, drops the pointer and falls back to that list's no-selection value.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                _stackToSizeString.SetObjectChoices("None");      // Resets
                if (_stackToBeSized == TheObj)
                {
                    // The no-selection value for sizing is "None", so sizing mode ends.
                    _stackToSizeString.Value = "None";
                    _stackToBeSized = null;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswEnvironment"))
            {
                _activeEnvironmentString.SetObjectChoices();    // Resets None etc
                if(_activeEnvironment == TheObj)
                {
                    // Clearing the environment makes IsReady fail until another is chosen.
                    _activeEnvironmentString.Value = "";
                    _activeEnvironment = null;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswTip"))
            {
                _fittingTipString.SetObjectChoices();
                if (_fittingTip == TheObj)
                {
                    // The fitting tip falls back to the empty selection, which RunFittingCalc
                    // rejects.
                    _fittingTip = null;
                    _fittingTipString.Value = "";
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswRPoint"))
            {
                _fittingPointString.SetObjectChoices("<All Active>");
                if (_fittingPoint == TheObj)
                {
                    _fittingPoint = null;
                    // The fitting point falls back to all active points.
                    _fittingPointString.Value = "<All Active>";
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return;
            }
        }
        public override void RenamedObject(fswObj TheObj)
        {
            // On rename each branch rebuilds the choices and rewrites the stored name from the
            // live pointer, so the saved name follows the rename.
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                _stackToSizeString.SetObjectChoices("None"); // Resets
                // Only updated when the renamed stack is the one being sized.
                if (_stackToBeSized == TheObj)
                {
                    _stackToSizeString.Value = _stackToBeSized.Name;
                } 
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswEnvironment"))
            {
                _activeEnvironmentString.SetObjectChoices();
                // The name is rewritten whenever an environment is active, whichever environment
                // was renamed.
                if (_activeEnvironment != null)
                {
                    _activeEnvironmentString.Value = _activeEnvironment.Name;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswTip"))
            {
                _fittingTipString.SetObjectChoices();
                // The name is rewritten whenever a fitting tip is selected, whichever tip was
                // renamed.
                if (_fittingTip != null)
                {
                    _fittingTipString.Value = _fittingTip.Name;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                return;
            }
            if (TheObj.GetType() == Type.GetType("Flaresim.fswRPoint"))
            {
                _fittingPointString.SetObjectChoices("<All Active>");
                // The name is rewritten whenever a single fitting point is selected; with "<All
                // Active>" the pointer is null and the string is left as it is.
                if (_fittingPoint != null)
                {
                    _fittingPointString.Value = _fittingPoint.Name;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
                return;
            }
        }

        // Accessors
        public boolvalue ExpertMode
        {
            get { return _expertMode; }
        }
        public boolvalue AttenuateNoise
        {
            get { return _attenuateNoise; }
        }
        public boolvalue AdiabaticTempCorr
        {
            get { return _adiabaticTempCorr; }
        }
        public boolvalue RKZFactor
        {
            get { return _RKZFactor; }
        }
        public boolvalue SolarRadiation
        {
            get { return _useSolarRadiation; }
        }
        public boolvalue WindChill
        {
            get { return _useWindChill; }
        }
        public boolvalue BackgroundNoise
        {
            get { return _useBackgroundNoise; }
        }
        public boolvalue JetDispersion
        {
            get { return _doJetDispersion; }
        }
        public boolvalue GaussianDispersion
        {
            get { return _doGaussianDispersion;}
        }
        public boolvalue DynamicsCalcs
        {
            get { return _doDynamics; }
        }
        public boolvalue CaseStudyCalcs
        { 
            get { return _doCaseStudies; } 
        }
        // Accessor items
        public dimnumber PipeBuoyancy
        {
            get { return _pipeBouyancy; }
        }
        public dimnumber SonicBuoyancy
        {
            get { return _sonicBouyancy; }
        }
        public dimnumber WellTestBuoyancy
        {
            get { return _liquidBouyancy; }
        }
        public dimnumber ExposureTime
        {
            get { return _exposureTime; }
        }
        public intnumber TimeSteps
        {
            get { return _exposureTimeSteps; }
        }
        public fswStack StackToBeSized
        {
            get { return _stackToBeSized; }
            // Sets both pointer and name together; a null stack is stored as "None".
            set
            {
                _stackToBeSized = value;
                // Uses SpecifiedValue rather than Value, unlike the notify path.
                _stackToSizeString.SpecifiedValue = (value == null) ? "None" : value.Name;
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }
        public stringvalue SizingStackString
        {
            get { return _stackToSizeString; }
        }
        /// <summary>
        /// True exactly when a stack to size is selected; RunFittingCalc refuses to run in this
        /// mode.
        /// </summary>
        public bool SizingMode
        {
            get
            {
                if (_stackToBeSized == null)
                    return false;
                else
                    return true;
            }
        }
        public dimnumber StackMinLength
        {
            get { return _stackMinLength; }
        }
        public dimnumber StackMaxLength
        {
            get { return _stackMaxLength; }
        }
        public dimnumber StackCalcLength
        {
            get { return _stackCalcLength; }
        }
        public dimnumber SizingWindDirection
        {
            get { return _sizingWindDirection; }
        }
        public dimnumber SizingWindSpeed
        {
            get { return _sizingWindSpeed; }
        }
        /// <summary>
        /// Returns the user count only for methods with multiple flame elements; otherwise the
        /// method's fixed default, so a single-element method ignores any user count.
        /// </summary>
        public intnumber WorkingFlameElementCount
        {
            get
            {
                if(_radiationMethodInfo.MultipleFlameElements)
                    return _flameElementCount;
                else
                    return _defFlameElementCount;
            }
        }
        /// <summary>
        /// Returns the user position only for methods with a variable element position; otherwise
        /// the method default.
        /// </summary>
        public dimnumber WorkingElementPosition
        {
            get
            {
                if(_radiationMethodInfo.VariableElementPosition)
                    return _elementPosition;
                else
                    return _defElementPosition;
            }
        }
        /// <summary>
        /// The raw user count, whatever the current method.
        /// </summary>
        public intnumber UserFlameElementCount
        {
            get{return _flameElementCount;}
        }
        /// <summary>
        /// The raw user position, whatever the current method.
        /// </summary>
        public dimnumber UserElementPosition
        {
            get{return _elementPosition;}
        }
        // Dimension accessors
        public dimnumber HTC1_A
        {
            get { return _HTC1_A; }
        }
        public dimnumber HTC1_B
        {
            get { return _HTC1_B; }
        }
        public dimnumber HTC1_C
        {
            get { return _HTC1_C; }
        }
        public dimnumber HTC2_A
        {
            get { return _HTC2_A; }
        }
        public dimnumber HTC2_B
        {
            get { return _HTC2_B; }
        }
        public dimnumber HTC2_C
        {
            get { return _HTC2_C; }
        }
        public dimnumber HTCTransitionWindSpeed
        {
            get { return _HTCWindSpeed; }
        }

        /////////////////////
        public stringvalue HTCWindSpeedUnit
        {
            get { return _HTC_WindSpeedUnit; }
        }
        public RadiationInfo RadiationMethodInfo
        {
            get { return _radiationMethodInfo; }
        }
        public stringvalue RadiationMethodString
        {
            get { return _calculationMethod; }
        }
        public stringvalue NoiseMethodString
        {
            get { return _noiseMethod; }
        }
        public stringvalue ActiveEnvironmentString
        {
            get { return _activeEnvironmentString; }
        }
        public fswEnvironment ActiveEnvironment
        {
            get { return _activeEnvironment; }
            // Setting a different environment calls its Activate first; setting the same one again
            // skips activation and only stores the pointer.
            set
            {
                if (value != _activeEnvironment)
                    value.Activate();       // Causes all other environments to ignore
                _activeEnvironment = value;         // Stores pointer
            }
        }

        public dimnumber JetDispersionStopConcentration
        {
            get { return _dispMinConc; }
        }
        public stringvalue JetDispersionAveraging
        {
            get { return _dispAveraging; }
        }
        public stringvalue CombGasMethod
        {
            get { return _combGasMethod; }
        }
        public stringvalue NOxBasis
        {
            get { return _NOxBasis; }
        }
        public dimnumber NOxRate
        {
            get { return _NOxRate; }
        }
        public stringvalue COBasis
        {
            get { return _COBasis; }
        }
        public dimnumber CORate
        {
            get { return _CORate; }
        }
        public stringvalue HCBasis
        {
            get { return _HCBasis; }
        }
        public dimnumber HCRate
        {
            get { return _HCRate; }
        }
        public dimnumber CombustionEfficiency
        {
            get { return _combEfficiency; }
        }
        public boolvalue UseCombEffForHeatRelease
        {
            get { return _useCombEffForHeatRelease; }
        }
        public dimnumber HydrocarbonEfficiency
        {
            get { return _hydrocarbonEfficiency; }
        }
        public dimnumber AromaticEfficiency
        {
            get { return _aromaticEfficiency; }
        }
        public dimnumber COCH4Ratio
        {
            get { return _COCH4Ratio; }
        }
        public dimnumber H2SEfficiency
        {
            get { return _H2SEfficiency; }
        }
        
        public fswTip FittingTip
        {
            get { return _fittingTip; }
        }
        public stringvalue FittingTipString
        {
            get { return _fittingTipString; }
        }
        public stringvalue FittingPointString
        {
            get { return _fittingPointString; }
        }
        public List<fswRPoint> FittingPointList
        {
            get { return _fittingPoints; }
        }

        public dimnumber FittingResult
        { get { return _fittingResult; } }
        public dimnumber FittingError
        { get { return _fittingError; } }

        public dimnumber PressureTolerance
        { get { return _pressureTolerance; } }
        public intnumber TipElements
        { get { return _tipElements; } }
        public intnumber RiserElements
        { get { return _riserElements; } }

        // Notifications
        private void NotifyRadiationMethod(stringvalue S)
        {
            // Re-reads the descriptor for the new method name, then refreshes the fixed defaults
            // for both count and position.
            _radiationMethodInfo = fswFlaresim.GetRadiationMethodInfo(_calculationMethod.Value);
            _defFlameElementCount.FixedValue = _radiationMethodInfo.DefaultFlameElements;
            if (_radiationMethodInfo.MultipleFlameElements)
            {
                // Only a count still at dnsFixDefault takes the new method's default; a count the
                // user entered survives the method change.
                if (_flameElementCount.Status == globals.StatusEnum.dnsFixDefault)
                    _flameElementCount.FixedDefault = _radiationMethodInfo.DefaultFlameElements;
            }


            _defElementPosition.FixedValue = _radiationMethodInfo.DefaultElementPosition;
            if (_radiationMethodInfo.VariableElementPosition)
            {
                // Same rule for position: only a dnsFixDefault value follows the new method.
                if(_elementPosition.Status == globals.StatusEnum.dnsFixDefault)
                    _elementPosition.FixedDefaultValue = _radiationMethodInfo.DefaultElementPosition;
            }

            // Tips whose own method is "Global" take the new descriptor; tips with their own
            // method are left as they are.
            foreach (fswTip TheTip in GetCase().Tips)
            {
                if (TheTip.RadiationMethodString.Value == "Global")
                    TheTip.RadiationMethodInfo = _radiationMethodInfo;
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        private void NotifyActiveEnvironment(stringvalue S)
        {
            // An unknown name leaves the current environment pointer unchanged.
            fswEnvironment E = GetCase().Environments.GetEnvironmentName(_activeEnvironmentString.Value);
            if (E != null)
                ActiveEnvironment = E;
        }
        private void NotifyStackToSize(stringvalue S)
        {
            // "None" switches sizing off on the stack currently being sized; any other name
            // switches it on for that stack. The _stackToBeSized pointer itself is not assigned
            // here.
            if (_stackToSizeString.Value == "None")
            {
                if (_stackToBeSized != null)
                {
                    _stackToBeSized.SizeMe(false);            // Switch sizing off
                }
            }
            else
            {
                // A name with no matching stack is ignored.
                fswStack NextStack = GetCase().Stacks.GetStackName(_stackToSizeString.Value);
                if (NextStack != null)
                {
                    NextStack.SizeMe(true);
                }
            }
        }

        private void NotifyFittingTip(stringvalue S)
        {
            // The lookup result is stored even when it is null, for example for the empty name.
            _fittingTip = GetCase().Tips.GetTipName(_fittingTipString.Value);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        private void NotifyFittingPoint(stringvalue S)
        {
            // For "<All Active>" the lookup finds no point, so the pointer is left null.
            _fittingPoint = GetCase().RPoints.GetRPointName(_fittingPointString.Value);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        private void NotifyNOxBasis(stringvalue S) {
            // Each basis builds a fresh UNKNOWN rate in its own units: mass per heat, per mass or
            // per mole within 0 to 100, or mass flow within 0 to 1000 for the Sintef and Shore
            // methods. An unlisted basis keeps the previous rate object.
            switch (_NOxBasis.Value) {
                case "Mass/Heat Release":
                    _NOxRate = new dimnumber(this, fswFlaresim.UnitMgr.MassHeat, Constants.Defines.UNKNOWN, 0, 100, NotifyNOxValue);
                    break;
                case "Mass/Mass Flare Fluid":
                    _NOxRate = new dimnumber(this, fswFlaresim.UnitMgr.MassMass, Constants.Defines.UNKNOWN, 0, 100, NotifyNOxValue);
                    break;
                case "Mass/Moles Flare Fluid":
                    _NOxRate = new dimnumber(this, fswFlaresim.UnitMgr.MassMole, Constants.Defines.UNKNOWN, 0, 100, NotifyNOxValue);
                    break;
                case "Sintef Method":
                    _NOxRate = new dimnumber(this, fswFlaresim.UnitMgr.MassFlow, Constants.Defines.UNKNOWN, 0, 1000, NotifyNOxValue);
                    break;
                case "Shore Method":
                    _NOxRate = new dimnumber(this, fswFlaresim.UnitMgr.MassFlow, Constants.Defines.UNKNOWN, 0, 1000, NotifyNOxValue);
                    break;
            }

            // In expert mode, a tip whose basis and rate are both unspecified takes the global
            // basis and runs its own basis handler so its rate is rebuilt in matching units.
            if (_expertMode.Value) {        // Update any Tips that use defaults
                foreach (fswTip CurrTip in GetCase().Tips) { 
                    if ((CurrTip.NOxBasis.Status != globals.StatusEnum.dnsSpecified) && (CurrTip.NOxRate.Status != globals.StatusEnum.dnsSpecified)) {
                        // Uses Default NOx or Uses selected value
                        CurrTip.NOxBasis.Value = _NOxBasis.Value;
                        CurrTip.NotifyNOxBasis(CurrTip.NOxBasis);
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        /// <summary>
        /// Only in expert mode, the global rate is copied to tips that share the same basis and
        /// have specified neither basis nor rate.
        /// </summary>
        private void NotifyNOxValue(dimnumber N) {
            if (_expertMode.Value) {        // Update any Tips that use defaults
                foreach (fswTip CurrTip in GetCase().Tips) {
                    // A matching basis is required because a rate in one basis's units has no
                    // meaning in another.
                    if ((CurrTip.NOxBasis.Value == _NOxBasis.Value) &&          // Basis is identical
                        (CurrTip.NOxBasis.Status!= globals.StatusEnum.dnsSpecified)  &&   
                        (CurrTip.NOxRate.Status != globals.StatusEnum.dnsSpecified))
                                                                                // Uses Default NOx or Uses selected value
                    {
                        CurrTip.NOxRate.Value = _NOxRate.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        private void NotifyCOBasis(stringvalue S) {
            // CO has only the three ratio bases; any other value keeps the previous rate object.
            switch (_COBasis.Value) {
                case "Mass/Heat Release":
                    _CORate = new dimnumber(this, fswFlaresim.UnitMgr.MassHeat, Constants.Defines.UNKNOWN, 0, 100, NotifyCOValue);
                    break;
                case "Mass/Mass Flare Fluid":
                    _CORate = new dimnumber(this, fswFlaresim.UnitMgr.MassMass, Constants.Defines.UNKNOWN, 0, 100, NotifyCOValue);
                    break;
                case "Mass/Moles Flare Fluid":
                    _CORate = new dimnumber(this, fswFlaresim.UnitMgr.MassMole, Constants.Defines.UNKNOWN, 0, 100, NotifyCOValue);
                    break;
            }
            // Same expert-mode handling as NOx: tips with unspecified basis and rate take the
            // global basis and rebuild their rate.
            if (_expertMode.Value) {        // Update any Tips that use defaults
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if ((CurrTip.COBasis.Status != globals.StatusEnum.dnsSpecified) && (CurrTip.CORate.Status != globals.StatusEnum.dnsSpecified)) {   
                        CurrTip.COBasis.Value = _COBasis.Value;
                        CurrTip.NotifyCOBasis(CurrTip.COBasis);
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }

        }
        /// <summary>
        /// Copies the CO rate only to tips with the same basis and no specified basis or rate.
        /// </summary>
        private void NotifyCOValue(dimnumber N) {
            if (_expertMode.Value) {        // Update any Tips that use defaults
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if ((CurrTip.COBasis.Value == _COBasis.Value) &&          // Basis is identical
                        (CurrTip.COBasis.Status != globals.StatusEnum.dnsSpecified) &&   
                        (CurrTip.CORate.Status != globals.StatusEnum.dnsSpecified)) {
                                                                                   // Uses Default NOx or Uses selected value
                        CurrTip.CORate.Value = _CORate.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        private void NotifyHCBasis(stringvalue S) {
            // HC also accepts "Sintef Method", which uses mass per heat units like the first case.
            switch (_HCBasis.Value) {
                case "Mass/Heat Release":
                    _HCRate = new dimnumber(this, fswFlaresim.UnitMgr.MassHeat, Constants.Defines.UNKNOWN, 0, 100, NotifyHCValue);
                    break;
                case "Mass/Mass Flare Fluid":
                    _HCRate = new dimnumber(this, fswFlaresim.UnitMgr.MassMass, Constants.Defines.UNKNOWN, 0, 100, NotifyHCValue);
                    break;
                case "Mass/Moles Flare Fluid":
                    _HCRate = new dimnumber(this, fswFlaresim.UnitMgr.MassMole, Constants.Defines.UNKNOWN, 0, 100, NotifyHCValue);
                    break;
                case "Sintef Method":
                    _HCRate = new dimnumber(this, fswFlaresim.UnitMgr.MassHeat, Constants.Defines.UNKNOWN, 0, 100, NotifyHCValue);
                    break;
            }
            // Same expert-mode handling as NOx: tips with unspecified basis and rate take the
            // global basis and rebuild their rate.
            if (_expertMode.Value) {        // Update any Tips that use defaults
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if ((CurrTip.HCBasis.Status != globals.StatusEnum.dnsSpecified) && (CurrTip.HCRate.Status != globals.StatusEnum.dnsSpecified)) {   
                        CurrTip.HCBasis.Value = _HCBasis.Value;
                        CurrTip.NotifyHCBasis(CurrTip.HCBasis);
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }

        }
        /// <summary>
        /// Copies the HC rate only to tips with the same basis and no specified basis or rate.
        /// </summary>
        private void NotifyHCValue(dimnumber N) {
            if (_expertMode.Value) {        // Update any Tips that use defaults
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if ((CurrTip.HCBasis.Value == _HCBasis.Value) &&          // Basis is identical
                        (CurrTip.HCBasis.Status != globals.StatusEnum.dnsSpecified) &&   
                        (CurrTip.HCRate.Status != globals.StatusEnum.dnsSpecified)) {
                                                                                   // Uses Default NOx or Uses selected value
                        CurrTip.HCRate.Value = _HCRate.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }

        /// <summary>
        /// Each of these handlers copies the global value to every tip whose own value is not
        /// dnsSpecified, and only in expert mode; otherwise tips are not touched.
        /// </summary>
        private void NotifyCombGasMethod(stringvalue S)
        {
            if (_expertMode.Value) {
                foreach (fswTip CurrTip in GetCase().Tips)
                {
                    if (CurrTip.CombGasMethod.Status != globals.StatusEnum.dnsSpecified)
                    {
                        CurrTip.CombGasMethod.Value = _combGasMethod.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the global combustion efficiency to tips that have not specified their own, in
        /// expert mode only.
        /// </summary>
        private void NotifyCombustionEfficiency(dimnumber N)
        {
            if (_expertMode.Value) {
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if (CurrTip.CombustionEfficiency.Status != globals.StatusEnum.dnsSpecified)
                    {
                        CurrTip.CombustionEfficiency.Value = _combEfficiency.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the global heat-release flag to tips that have not specified their own, in expert
        /// mode only.
        /// </summary>
        private void NotifyUseCombEffForHeatRelease(boolvalue B)
        {
            if (_expertMode.Value) {
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if (CurrTip.UseCombEffForHeatRelease.Status != globals.StatusEnum.dnsSpecified)
                    {
                        CurrTip.UseCombEffForHeatRelease.Value = _useCombEffForHeatRelease.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the global hydrocarbon efficiency to tips that have not specified their own, in
        /// expert mode only.
        /// </summary>
        private void NotifyHydrocarbonEfficiency(dimnumber N)
        {
            if (_expertMode.Value) {
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if (CurrTip.HydrocarbonEfficiency.Status != globals.StatusEnum.dnsSpecified)
                    {
                        CurrTip.HydrocarbonEfficiency.Value = _hydrocarbonEfficiency.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the global aromatic efficiency to tips that have not specified their own, in
        /// expert mode only.
        /// </summary>
        private void NotifyAromaticEfficiency(dimnumber N)
        {
            if (_expertMode.Value) {
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if (CurrTip.AromaticEfficiency.Status != globals.StatusEnum.dnsSpecified)
                    {
                        CurrTip.AromaticEfficiency.Value = _aromaticEfficiency.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the global H2S efficiency to tips that have not specified their own, in expert
        /// mode only.
        /// </summary>
        private void NotifyH2SEfficiency(dimnumber N)
        {
            if (_expertMode.Value) {
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if (CurrTip.H2SEfficiency.Status != globals.StatusEnum.dnsSpecified)
                    {
                        CurrTip.H2SEfficiency.Value = _H2SEfficiency.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the global CO/CH4 ratio to tips that have not specified their own, in expert mode
        /// only.
        /// </summary>
        private void NotifyCOCH4Ratio(dimnumber N)
        {
            if (_expertMode.Value) {
                foreach (fswTip CurrTip in GetCase().Tips) {
                    if (CurrTip.COCH4Ratio.Status != globals.StatusEnum.dnsSpecified)
                    {
                        CurrTip.COCH4Ratio.Value = _COCH4Ratio.Value;
                        CurrTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                    }
                }
            }
        }
        

        /////////////////////////////////
        // Actions
        /////////////////////////////////
        /// <summary>
        /// May only be called by fswFlaresim
        /// </summary>
        public void ActivateEnvironment(fswEnvironment NewActiveEnv)
        {
            // Pointer and name are stored together so they agree after activation.
            _activeEnvironment = NewActiveEnv;
            _activeEnvironmentString.Value = NewActiveEnv.Name;

            // Every other environment in the case is told to ignore itself, so exactly one stays
            // active.
            foreach (fswEnvironment E in GetCase().Environments)
            {
                if (E != NewActiveEnv)
                    E.Ignore();
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
            // The case view is refreshed with the new environment as the source.
            if (NewActiveEnv != null) GetCase().UpdateView(NewActiveEnv, globals.fswUpdateViewEnum.uvData);
        }

        
        
        
        // Expert mode handler (not that the fswCase retains its own expert mode status)
        private void UpdateExpertMode(boolvalue Sender)
        {
            // Expert mode >> the environment dimension can now set individually within each Tip
            // Expert mode fswEnvironment is used as a default in the tips. Expert mode override this with the tip environment
            foreach (fswTip TheTip in GetCase().Tips)
            {
                // Each tip, receptor point and grid gets the global expert flag through
                // ValidateBoolValue.
                TheTip.ExpertMode.ValidateBoolValue(_expertMode.YesNo);
            }
            // For points
            foreach (fswRPoint TheRP in GetCase().RPoints)
            {
                TheRP.ExpertMode.ValidateBoolValue(_expertMode.YesNo);
            }
            // For grids
            foreach (fswRGrid TheGrid in GetCase().RGrids)
            {
                TheGrid.ExpertMode.ValidateBoolValue(_expertMode.YesNo);
            }
        }
        private void UpdateWindChill(boolvalue Sender)
        {
            // Only switching the option on asks for confirmation; switching it off is accepted at
            // once.
            if (_useWindChill.Value)
            {
                // Any answer other than Yes resets the flag to false; a re-entry caused by that
                // reset finds the value false and asks nothing.
                if (MessageBox.Show("Windchill is an option that is no longer recommended and is retained in Flaresim only for support of old cases. Are you sure you wish to enable it?", "Are you sure", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    _useWindChill.Value = false;
            }
        }

        /// <summary>
        /// Pushes the user position to every "Global" tip as a fixed value, using the calculation
        /// value rather than the display value.
        /// </summary>
        private void NotifyElementPositionChanged(dimnumber Sender)
        {
            foreach (fswTip TheTip in GetCase().Tips)
            {
                if (TheTip.RadiationMethodString.Value == "Global")
                {
                    TheTip.ElementPosition.FixedValue = _elementPosition.CalculationValue;
                    TheTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                }
            }
        }
        /// <summary>
        /// Pushes the user flame element count to every "Global" tip as a fixed value.
        /// </summary>
        private void NotifyFlameElementCountChanged(intnumber Sender)
        {
            foreach (fswTip TheTip in GetCase().Tips)
            {
                if (TheTip.RadiationMethodString.Value == "Global")
                {
                    TheTip.FlameElementCount.FixedValue = _flameElementCount.CalculationValue;
                    TheTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                }
            }
        }

        /// <summary>
        /// These three handlers change no data; they only refresh the views of the objects whose
        /// display depends on the flag.
        /// </summary>
        private void NotifyGaussian(boolvalue S)
        {
            foreach (fswGDisp GD in GetCase().GDispersions)
            {
                GD.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }
        private void NotifyDynamics(boolvalue S)
        {
            foreach (fswTip Tip in GetCase().Tips)
            {
                Tip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }
        private void NotifyCaseStudy(boolvalue S)
        {
            foreach (fswCaseStudy CS in GetCase().CaseStudies)
            {
                CS.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        /// <summary>
        /// Sets default flare emissions based on EPA recomendations
        /// </summary>
        public void SetDefaultEmissions(bool Update) { // Set Defaults Emissions
            // The bases are set first, and their handlers create the rate objects, so the rate
            // values below have an object to go into.
            _NOxBasis.FixedDefaultedValue = "Mass/Heat Release";
            _COBasis.FixedDefaultedValue = "Mass/Heat Release";
            _HCBasis.FixedDefaultedValue = "Mass/Heat Release";
            NotifyNOxBasis(_NOxBasis);
            NotifyCOBasis(_COBasis);
            NotifyHCBasis(_HCBasis);
            // Rates are set through Value and their handlers called by hand, so in expert mode
            // matching tips receive them straight away.
            _NOxRate.Value = 2.923473E-11;
            NotifyNOxValue(_NOxRate);
            _CORate.Value = 1.589964E-10;
            NotifyCOValue(_CORate);
            _HCRate.Value = 6.01608E-11; // kg/MW.s = 6.02E-05	kg/MJ
            NotifyHCValue(_HCRate);

            _combGasMethod.FixedDefaultedValue = "Emissions-V5.2";
            NotifyCombGasMethod(_combGasMethod);
            // The efficiency defaults equal the constructor's percent figures divided by 100: 100
            // gives 1.0, 0.05 gives 0.0005, 0.5 gives 0.005 and 67 gives 0.67.
            _combEfficiency.FixedDefaultValue = 1.0;
            NotifyCombustionEfficiency(_combEfficiency);
            _useCombEffForHeatRelease.FixedDefaultValue = false;
            NotifyUseCombEffForHeatRelease(_useCombEffForHeatRelease);
            _hydrocarbonEfficiency.FixedDefaultValue = 0.0005;
            NotifyHydrocarbonEfficiency(_hydrocarbonEfficiency);
            _aromaticEfficiency.FixedDefaultValue = 0.005;
            NotifyAromaticEfficiency(_aromaticEfficiency);
            _H2SEfficiency.FixedDefaultValue = 0.67;
            NotifyH2SEfficiency(_H2SEfficiency);
            this._COCH4Ratio.FixedDefaultValue = 2.6;
            NotifyCOCH4Ratio(_COCH4Ratio);

            // The constructor passes false because no view exists at that point.
            if (Update)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }

        }
        //File Handling
        /// <summary>
        /// Reads file, but does not reference any other fsw-Objects nor set defaults.
        /// Process must reference to other objects before results are obtained
        /// </summary>
        public void XmlRead(XElement caseEl)
        {
            try
            {
                XElement calcOptionEl = caseEl.Element("CalculationOptions");
                // A missing CalculationOptions element stops the read with a file exception.
                if (calcOptionEl == null) throw new fsexFileException("Error locating <CalculationOptions>");

                // Read first, because the rate handlers called later in this method only pass
                // values to tips when expert mode is on.
                _expertMode.XmlRead(calcOptionEl, "ExpertMode", true, false);

                _calculationMethod.XmlRead(calcOptionEl, "Method", true);
                try
                {
                    // An empty method after the read is taken as an older method name. "m.point
                    // brz" and "api" are mapped without regard to case, and any other old name
                    // leaves the method empty.
                    if (_calculationMethod.Value == "")
                    {
                        // Do a naming transition from versions 4 - 5.2
                        string oldValue = calcOptionEl.Element("Method").Value;
                        if (oldValue.ToLower() == "m.point brz")
                            _calculationMethod.Value = "Multipoint Brzustowski";
                        else if (oldValue.ToLower() == "api")
                            _calculationMethod.Value = "Flaresim API";
                    } 
                }
                catch
                { 
                }

                _flameElementCount.XmlRead(calcOptionEl, "FlameElementCount", true);
                _elementPosition.XmlRead(calcOptionEl, "ElementPosition", true);
                _noiseMethod.XmlRead(calcOptionEl, "NoiseMethod", true);

                // Files older than version 3 keep these flags in this element; newer files do not
                // have them read here.
                if (GetCase().FileVersionRead < 3)
                { //< 4.2.10182
                    _useSolarRadiation.XmlRead(calcOptionEl, "UseSolarRadiation", true, false);
                    _useBackgroundNoise.XmlRead(calcOptionEl, "UseBackGroundNoise", true, false);

                    //Leave old data in calcOptionEl in case Case is saved again
                }

                _useWindChill.XmlRead(calcOptionEl, "UseWindChill", true, false);
                _attenuateNoise.XmlRead(calcOptionEl, "AttenuateNoise", true, true);
                _adiabaticTempCorr.XmlRead(calcOptionEl, "AdiabaticTempCorrection", true, false);
                _RKZFactor.XmlRead(calcOptionEl, "RKZFactor", true, true);
                // Dispersion flags exist only from version 3; older files keep the constructor's
                // false.
                if (GetCase().FileVersionRead >= 3)    //>=4.2.10182
                {
                    _doJetDispersion.XmlRead(calcOptionEl, "JetDispersion", true, false);
                    _doGaussianDispersion.XmlRead(calcOptionEl, "GaussianDispersion", true, false);
                }
                _doDynamics.XmlRead(calcOptionEl, "DoDynamics", true, false);
                _doCaseStudies.XmlRead(calcOptionEl, "DoCaseStudies", true, true);

                // Sizing etc not referenced

                XElement buoyancy = calcOptionEl.Element("Buoyancy");
                // Buoyancy and HeatTransfer are required; EmissionData, Fitting and
                // PressureOptions are optional, and their absence leaves the defaults in place.
                if (buoyancy == null) throw new fsexFileException("Unable to find CalcOptions:Buoyancy");
                _pipeBouyancy.XmlRead(buoyancy, "Pipe", true);
                _liquidBouyancy.XmlRead(buoyancy, "Liquid", true);
                _sonicBouyancy.XmlRead(buoyancy, "Sonic", true);
                // Only the names are read here; RecallFixUp turns them into object pointers.
                _activeEnvironmentString.XmlRead(calcOptionEl, "ActiveEnvironment", true);
                _stackToSizeString.XmlRead(calcOptionEl, "StackToBeSized", true);

                _stackMinLength.XmlRead(calcOptionEl, "MinimumStackLength", true);
                _stackMaxLength.XmlRead(calcOptionEl, "MaximumStackLength", true);
                _stackCalcLength.XmlRead(calcOptionEl, "CalculatedStackLength", false);

                _sizingWindDirection.XmlRead(calcOptionEl, "SizingWindDirection", false);
                _sizingWindSpeed.XmlRead(calcOptionEl, "SizingWindSpeed", false);
                if (GetCase().FileVersionRead >= 3)    //>=4.2.10182
                {
                    _dispMinConc.XmlRead(calcOptionEl, "JetDispersionStopConcentration", true);
                    _dispAveraging.XmlRead(calcOptionEl, "JetDispersionAveraging", true);
                }

                XElement HTC = calcOptionEl.Element("HeatTransfer");
                if (HTC == null) throw new fsexFileException("Unable to find CalcOptions:HeatTransfer");
                _HTC1_A.XmlRead(HTC, "c1A", true);
                _HTC1_B.XmlRead(HTC, "c1B", true);
                _HTC1_C.XmlRead(HTC, "c1C", true);
                _HTC2_A.XmlRead(HTC, "c2A", true);
                _HTC2_B.XmlRead(HTC, "c2B", true);
                _HTC2_C.XmlRead(HTC, "c2C", true);
                _HTCWindSpeed.XmlRead(HTC, "WindSpeed", true);
                _HTC_WindSpeedUnit.XmlRead(HTC, "WindSpeedUnit", true);
                _exposureTime.XmlRead(HTC, "ExposureTime", true);
                _exposureTimeSteps.XmlRead(HTC, "ExposureTimeSteps", true);

                // Emissions read
                XElement EmissionData = calcOptionEl.Element("EmissionData");
                if (EmissionData != null) { // NEW EmissionData
                    // The basis is read with notification so the rate object is rebuilt in the
                    // right units before the rate value is read into it.
                    _NOxBasis.XmlReadAndNotify(EmissionData, "NOXBasis", true);
                    _NOxRate.XmlRead(EmissionData, "NOXRate", true);
                    // Read rates are pushed to matching tips by hand, since the read is not done
                    // with notification.
                    NotifyNOxValue(_NOxRate);

                    _COBasis.XmlReadAndNotify(EmissionData, "COBasis", true);
                    _CORate.XmlRead(EmissionData, "CORate", true);
                    NotifyCOValue(_CORate);

                    _HCBasis.XmlReadAndNotify(EmissionData, "HCBasis", true);
                    _HCRate.XmlRead(EmissionData, "HCRate", true);
                    NotifyHCValue(_HCRate);

                    // This must go in to allow fswTip and fswCalcOptions to interoperate
                    // Unclear why this is neccessary for expert mode values but caculation fails
                    calcOptionEl.Add(EmissionData);
                    // Files with version code 50200 or higher carry the extra emission values;
                    // older ones are marked "Emissions-preV5.2" and keep the other defaults.
                    if (GetCase().CaseSummary.FileVersionCode >= 50200)
                    {
                        _combGasMethod.XmlRead(EmissionData, "CombustionGasMethod", true);
                        _useCombEffForHeatRelease.XmlRead(EmissionData, "UseCombEffForHeatRelease", true);
                        _combEfficiency.XmlRead(EmissionData, "CombustionEfficiency", true);
                        _hydrocarbonEfficiency.XmlRead(EmissionData, "HydrocarbonEfficiency", true);
                        _aromaticEfficiency.XmlRead(EmissionData, "AromaticEfficiency", true);
                        _COCH4Ratio.XmlRead(EmissionData, "COCH4Ratio", true);
                        _H2SEfficiency.XmlRead(EmissionData, "H2SEfficiency", true);
                    }
                    else
                    {
                        _combGasMethod.FixedDefaultedValue = "Emissions-preV5.2";
                    }
                }

                XElement fittingEL = calcOptionEl.Element("Fitting");
                // Fitting selections are read as names only; RecallFixUp resolves them.
                if (fittingEL != null) {
                    _fittingTipString.XmlRead(fittingEL, "FittingTip", true);
                    _fittingPointString.XmlRead(fittingEL, "FittingPoint", true);
                    _fittingResult.XmlRead(fittingEL, "FittingResult", false);
                    _fittingError.XmlRead(fittingEL, "FittingError", false);
                }

                XElement pressures = calcOptionEl.Element("PressureOptions");
                if (pressures != null)
                {
                    _pressureTolerance.XmlRead(pressures, "PressureTolerance", true);
                    _tipElements.XmlRead(pressures, "TipElements", true);
                    _riserElements.XmlRead(pressures, "RiserElements", true);
                }

                // Marks results as present, so the next ClearResults resets the stored sizing
                // results.
                _resultsok = true;
            }
            catch (fsexFlaresimException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Calculate Options", ex);
            }
        }

        /// <summary>
        /// Used when the objects need fixing up after being referenced through Recall
        /// </summary>
        public void RecallFixUp()
        {
            try
            {
                _radiationMethodInfo = fswFlaresim.GetRadiationMethodInfo(_calculationMethod.Value);
                _defFlameElementCount.FixedValue = _radiationMethodInfo.DefaultFlameElements;
                _defElementPosition.FixedValue = _radiationMethodInfo.DefaultElementPosition;

                // Values left at dnsFixInput become dnsFixDefault, the status
                // NotifyRadiationMethod checks before replacing a count or position with a new
                // method's default.
                if (_flameElementCount.Status == globals.StatusEnum.dnsFixInput)
                    _flameElementCount.Status = globals.StatusEnum.dnsFixDefault;
                if (_elementPosition.Status == globals.StatusEnum.dnsFixInput)
                    _elementPosition.Status = globals.StatusEnum.dnsFixDefault;
                _activeEnvironmentString.SetObjectChoices();
                // Goes through the ActiveEnvironment setter, so the found environment is also
                // activated.
                ActiveEnvironment = GetCase().Environments.GetEnvironmentName(_activeEnvironmentString.Value);
                _stackToSizeString.SetObjectChoices("None");
                // Re-applies the sizing switch to the stack named in the file.
                NotifyStackToSize(_stackToSizeString);
                _fittingTipString.SetObjectChoices();
                // Names with no match leave null pointers.
                _fittingTip = GetCase().Tips.GetTipName(_fittingTipString.Value);
                _fittingPointString.SetObjectChoices("<All Active>");
                _fittingPoint = GetCase().RPoints.GetRPointName(_fittingPointString.Value);
            }
            catch (Exception ex)
            {
                // Every failure here is reported as a file exception.
                throw new fsexFileException("Unknown error processing Calculation Options", ex);
            }
        }

        public void XmlSave(XElement caseEl)
        {
            //Save only, source of the save is the Owner
            try
            {
                XElement calcOptionEl = new XElement("CalculationOptions");
                _calculationMethod.XmlSave(calcOptionEl, "Method");
                // Saves the working values, so a single-element method writes its method default
                // rather than the user count; RecallFixUp later treats these as defaults.
                WorkingFlameElementCount.XmlSave(calcOptionEl, "FlameElementCount");
                WorkingElementPosition.XmlSave(calcOptionEl, "ElementPosition");
                _noiseMethod.XmlSave(calcOptionEl, "NoiseMethod");
                // Solar radiation and background noise flags are not written; XmlRead reads them
                // only from files older than version 3.
                _useWindChill.XmlSave(calcOptionEl, "UseWindChill");
                _attenuateNoise.XmlSave(calcOptionEl, "AttenuateNoise");
                _adiabaticTempCorr.XmlSave(calcOptionEl, "AdiabaticTempCorrection");
                _RKZFactor.XmlSave(calcOptionEl, "RKZFactor");
                _expertMode.XmlSave(calcOptionEl, "ExpertMode");
                _doJetDispersion.XmlSave(calcOptionEl, "JetDispersion");
                _doGaussianDispersion.XmlSave(calcOptionEl, "GaussianDispersion");
                _doDynamics.XmlSave(calcOptionEl, "DoDynamics");
                _doCaseStudies.XmlSave(calcOptionEl, "DoCaseStudies");
                
                XElement Buoyancy = new XElement("Buoyancy");
                _pipeBouyancy.XmlSave(Buoyancy, "Pipe");
                _liquidBouyancy.XmlSave(Buoyancy, "Liquid");
                _sonicBouyancy.XmlSave(Buoyancy, "Sonic");
                calcOptionEl.Add(Buoyancy);

                _activeEnvironmentString.XmlSave(calcOptionEl, "ActiveEnvironment");
                _stackToSizeString.XmlSave(calcOptionEl, "StackToBeSized");

                _stackMinLength.XmlSave(calcOptionEl, "MinimumStackLength");
                _stackMaxLength.XmlSave(calcOptionEl, "MaximumStackLength");
                _stackCalcLength.XmlSave(calcOptionEl, "CalculatedStackLength");

                _sizingWindDirection.XmlSave(calcOptionEl, "SizingWindDirection");
                _sizingWindSpeed.XmlSave(calcOptionEl, "SizingWindSpeed");
                _dispMinConc.XmlSave(calcOptionEl, "JetDispersionStopConcentration");
                _dispAveraging.XmlSave(calcOptionEl, "JetDispersionAveraging");

                XElement HTC = new XElement("HeatTransfer");
                _HTC1_A.XmlSave(HTC, "c1A");
                _HTC1_B.XmlSave(HTC, "c1B");
                _HTC1_C.XmlSave(HTC, "c1C");
                _HTC2_A.XmlSave(HTC, "c2A");
                _HTC2_B.XmlSave(HTC, "c2B");
                _HTC2_C.XmlSave(HTC, "c2C");
                _HTCWindSpeed.XmlSave(HTC, "WindSpeed");
                _HTC_WindSpeedUnit.XmlSave(HTC, "WindSpeedUnit");
                _exposureTime.XmlSave(HTC, "ExposureTime");
                _exposureTimeSteps.XmlSave(HTC, "ExposureTimeSteps");

                calcOptionEl.Add(HTC);

                // EmissionData is always written, so files saved here go through the emissions
                // branch of XmlRead.
                XElement EmissionData = new XElement("EmissionData"); 
                _NOxBasis.XmlSave(EmissionData, "NOXBasis");
                _NOxRate.XmlSave(EmissionData, "NOXRate");
                _COBasis.XmlSave(EmissionData, "COBasis");
                _CORate.XmlSave(EmissionData, "CORate");
                _HCBasis.XmlSave(EmissionData, "HCBasis");
                _HCRate.XmlSave(EmissionData, "HCRate");

                _combGasMethod.XmlSave(EmissionData, "CombustionGasMethod");
                _useCombEffForHeatRelease.XmlSave(EmissionData, "UseCombEffForHeatRelease");
                _combEfficiency.XmlSave(EmissionData, "CombustionEfficiency");
                _hydrocarbonEfficiency.XmlSave(EmissionData, "HydrocarbonEfficiency");
                _aromaticEfficiency.XmlSave(EmissionData, "AromaticEfficiency");
                _COCH4Ratio.XmlSave(EmissionData, "COCH4Ratio");
                _H2SEfficiency.XmlSave(EmissionData, "H2SEfficiency");
                // Child elements are written in a different order from the read, which looks each
                // one up by name.
                calcOptionEl.Add(EmissionData);

                XElement fittingEL = new XElement("Fitting");
                _fittingTipString.XmlSave(fittingEL, "FittingTip");
                _fittingPointString.XmlSave(fittingEL, "FittingPoint");
                _fittingResult.XmlSave(fittingEL, "FittingResult");
                _fittingError.XmlSave(fittingEL, "FittingError");
                calcOptionEl.Add(fittingEL);

                XElement pressures = new XElement("PressureOptions");
                _pressureTolerance.XmlSave(pressures, "PressureTolerance");
                _tipElements.XmlSave(pressures, "TipElements");
                _riserElements.XmlSave(pressures, "RiserElements");
                calcOptionEl.Add(pressures);

                // The finished element is appended to the case element passed in.
                caseEl.Add(calcOptionEl);
            }
            catch (fsexFlaresimException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving Calculate Options", ex);
            }
        }

        /// <summary>
        /// Returns true when no stack is being sized or the sizing setup is valid. Otherwise the
        /// problem becomes a terminal case error and false is returned.
        /// </summary>
        public bool CheckSizing()
        {
            try
            {
                // Without a stack to size there is nothing to check.
                if (_stackToBeSized == null)
                    return true;
                // Stack to size exists
                if (!_stackToBeSized.IsActive)
                    throw new fsexFlaresimException(string.Format("Stack {0} selected for sizing is inactive", _stackToBeSized.Name));
                // At least one active receptor point or grid must have a sizing limit defined.
                bool foundActive = false;
                //Check whether at least one RP or grid has a sizing criteria defined
                foreach (fswRPoint RP in GetCase().RPoints)
                {
                    if (RP.IsActive && RP.SizingLimitDefined)
                        foundActive = true;
                }
                foreach (fswRGrid RG in GetCase().RGrids)
                {
                    if (RG.IsActive && RG.SizingLimitDefined)
                        foundActive = true;
                }
                if (!foundActive)
                    throw new fsexFlaresimException("At least one active Receptor Point must have sizing criteria defined");
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, not only the two raised above, is logged as terminal.
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eTerminal, ex.Message));
            }
            return false;
        }
        //Fitting Calc
        /// <summary>
        /// Sets up a calculation which fits the selected tip to the selected receptor point, where the receptor point is observed to be at a radiation
        /// level. Default method is to find the 'best' FFactor which matches the observed radiation level for all active receptor points. The measurement
        /// state should be with the sonic tip minimum speed set below Mach 1, and the flare may need to point at the receptor points
        /// Unless a specific receptor point is chosen, the calculation will start with the ration of total radiation at all points to the total radiation
        /// observed at all points.
        /// </summary>
        public void RunFittingCalc()
        {
            try
            {
                // Fitting cannot run in sizing mode.
                if (_stackToBeSized != null)
                    throw new fsexFlaresimException("Stack sizing must be disabled for the fitting calculation");

                if ((_fittingTip == null) || (!_fittingTip.IsActive))
                    throw new fsexFlaresimException("A tip must be selected for the fitting calculation");
                // The tip's FFactor method must be exactly "User Specified".
                if (_fittingTip.FFactorMethodString.Value != "User Specified")
                    throw new fsexFlaresimException("FFactor method for selected tip must be set to User Specified");

                // Rebuilt on every run; if a check below fails, the list may hold only some
                // points.
                _fittingPoints = new List<fswRPoint>();
                // All active points: each must have an observed radiation, and at least one must
                // be active.
                if (_fittingPointString.Value == "<All Active>")
                {
                    foreach(fswRPoint RP in GetCase().RPoints)
                    {
                        if (RP.IsActive)
                        {
                            _fittingPoints.Add(RP);
                            if (RP.ObservedRadiation.IsUnknown)
                                throw new fsexFlaresimException(string.Format("Receptor Point {0} : Observed radiation value not set",RP.Name));
                        }
                    }
                    if (_fittingPoints.Count == 0)
                        throw new fsexFlaresimException("At least one active receptor point required for fitting calculation");
                }
                else {
                    // A single named point must exist, be active and have an observed radiation.
                    fswRPoint RP = GetCase().RPoints.GetRPointName(_fittingPointString.Value);
                    if (RP == null)
                        throw new fsexFlaresimException(string.Format("Selected receptor point {0} not found",_fittingPointString.Value));
                    if((!RP.IsActive)||(RP.ObservedRadiation.IsUnknown))
                        throw new fsexFlaresimException(string.Format("Selected receptor point {0} must be active with a specified Observed radiation value set",RP.Name));
                    _fittingPoints.Add(RP);
                }
                // Starts the case calculation with true; it only runs when every check above
                // passed.
                GetCase().Calculate(true);
            }
            catch (Exception ex)
            {
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eTerminal, ex.Message));
            }
        }

        /// <summary>
        /// Same gating as UpdateView: no progress update without a visible, non-minimised view.
        /// </summary>
        public void UpdateFittingProgress()
        {
            if (_optionView == null)
                return;
            if (!_optionView.Visible || (_optionView.WindowState == FormWindowState.Minimized))
                return;
            _optionView.UpdateFittingProgress();
        }
        #region ICaseStudy interface members
        public List<csVarWrapper> GetInputVars
        {
            get { return _csInputVars; }
        }

        public List<csVarWrapper> GetInputRangeVars
        {
            get { return _csInputRangeVars; }
        }

        public List<csVarWrapper> GetResultVars
        {
            get { return _csResultVars; }
        }
        public List<csActionOption> GetActionOptions
        {
            // No action options are provided.
            get
            {
                return null;
            }
        }

        public string SortOrder
        {
            get { return _sortOrder; }
        }
        public void Sort(string SortType)
        {
            // Requesting the current order does nothing; an unknown type falls back to index
            // order.
            if (SortType != _sortOrder)
            {
                switch (SortType)
                {
                    case "ByIndex":
                        _csInputVars.Sort(new csWrapperCompareIdx());
                        _csInputRangeVars.Sort(new csWrapperCompareIdx());
                        _csResultVars.Sort(new csWrapperCompareIdx());
                        _sortOrder = "ByIndex";
                        break;
                    case "ByAlpha":
                        _csInputVars.Sort(new csWrapperCompare());
                        _csInputRangeVars.Sort(new csWrapperCompare());
                        _csResultVars.Sort(new csWrapperCompare());
                        _sortOrder = "ByAlpha";
                        break;
                    default:
                        _csInputVars.Sort(new csWrapperCompareIdx());
                        _csInputRangeVars.Sort(new csWrapperCompareIdx());
                        _csResultVars.Sort(new csWrapperCompareIdx());
                        _sortOrder = "ByIndex";
                        break;
                }
            }
        }


        public void InitialiseCaseStudy()
        {
            // Fresh lists each call, so repeated calls do not duplicate entries.
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();
            // The third argument is the index used by csWrapperCompareIdx for "ByIndex" ordering;
            // the numbers need not be contiguous.
            _csInputVars.Add(new csVarWrapper("Active Environment", _activeEnvironmentString, 3));
            _csInputVars.Add(new csVarWrapper("Calculation Method", _calculationMethod, 1));
            _csInputVars.Add(new csVarWrapper("Flame Element Number", _flameElementCount, 2));
            _csInputVars.Add(new csVarWrapper("Flame Element Position", _elementPosition, 25));
            _csInputVars.Add(new csVarWrapper("Noise Method", _noiseMethod, 20));
            _csInputVars.Add(new csVarWrapper("Buoyancy Pipe", _pipeBouyancy, 21));
            _csInputVars.Add(new csVarWrapper("Buoyancy Sonic", _sonicBouyancy, 22));
            _csInputVars.Add(new csVarWrapper("Buoyancy Welltest", _liquidBouyancy, 23));
            _csInputVars.Add(new csVarWrapper("Stack To Size", _stackToSizeString, 4));
            _csInputVars.Add(new csVarWrapper("Stack Min. Length", _stackMinLength, 5));
            _csInputVars.Add(new csVarWrapper("Stack Max. Length", _stackMaxLength, 6));
            _csInputVars.Add(new csVarWrapper("Exposure Time Steps", _exposureTimeSteps, 10));
            _csInputVars.Add(new csVarWrapper("Exposure Time", _exposureTime, 11));

            _csInputVars.Add(new csVarWrapper("Pressure Tolerance", _pressureTolerance, 30));
            _csInputVars.Add(new csVarWrapper("Pressure Elements Tip", _tipElements, 31));
            _csInputVars.Add(new csVarWrapper("Pressure Elements Riser", _riserElements, 32));

            _csInputVars.Add(new csVarWrapper("Expert Mode", _expertMode, 50, false, true));
            _csInputVars.Add(new csVarWrapper("Use Wind Chill", _useWindChill, 51));
            _csInputVars.Add(new csVarWrapper("Run Jet Dispersion", _doJetDispersion, 52));
            _csInputVars.Add(new csVarWrapper("Run Dynamics", _doDynamics, 53));
            _csInputVars.Add(new csVarWrapper("Use Atm. Noise Attenuation", _attenuateNoise, 54));
            _csInputVars.Add(new csVarWrapper("Run Gaussian Dispersion", _doGaussianDispersion, 55));
            _csInputVars.Add(new csVarWrapper("Run Case Studies", _doCaseStudies, 56));


            

            // Result variables are the three sizing results that ClearResults resets.
            _csResultVars.Add(new csVarWrapper("Stack Length", _stackCalcLength,1));
            _csResultVars.Add(new csVarWrapper("Sizing Wind Speed", _sizingWindSpeed,2));
            _csResultVars.Add(new csVarWrapper("Sizing Wind Direction", _sizingWindDirection,3));
            
            // Lists start in alphabetical order, though _sortOrder is not set, so a first
            // Sort("ByAlpha") still sorts again.
            _csInputVars.Sort(new csWrapperCompare());
            _csResultVars.Sort(new csWrapperCompare());
            // Range variables are the input variables of dimnumber type, taken after sorting so
            // they share the input order.
            foreach (csVarWrapper V in _csInputVars)
            {
                if (V.VarType == csVarTypeEnum.csvtDNum)
                    _csInputRangeVars.Add(V);
            }
        }


        /// <summary>
        /// Has an empty body, matching GetActionOptions returning null.
        /// </summary>
        public void RunAction(string SaveRoot, csAction TheAction)
        { }
        #endregion ICaseStudy interface members
    }
}
