using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using C1.Win.C1Chart;

using Flaresim.Engineering;
using Flaresim.ErrorHandling;
using Flaresim.Math;

namespace Flaresim
{
    /// <summary>
    /// A receptor point of a case: a location with a receiving surface (emissivity, absorbtivity,
    /// mass, heat capacity, loss to absorbing area ratio, start temperature) and optional limits.
    /// Results are the radiation, noise, surface temperature and jet concentration from all active
    /// tips, the dynamic (time) results and the wind rose results.
    /// </summary>
    public class fswRPoint : fswObj, ICaseStudy
    {
        private static int _createCount = 0;
        private const double STEFANBOLTZMANN = 5.670374e-8;     // W/m2.K4
        private const int NUMWRRESULTS = 6;                    // radiation, temperature, noise, noise A, average noise, wind speed

        private viewRPointDyn _dynView = null;
        private Flaresim.FlaresimImage.viewGraphicReport2 _gReportView = null;

        private fswLocation _location;
        private string _locationString = "";                   // recall only
        private Receptor3D _receptor;
        private boolvalue _expertMode;
        private globals.fswPointOrientation _orientation;
        private stringvalue _orientationString;
        private stringvalue _localEnvironment;
        private string _colourName;

        // surface properties
        private dimnumber _emissivity;
        private dimnumber _absorbtivity;
        private dimnumber _massPerUnitArea;
        private dimnumber _cp;
        private dimnumber _areaRatio;
        private dimnumber _initialTemperature;

        // limits
        private dimnumber _maxRadiation;
        private dimnumber _maxAverageNoise;
        private dimnumber _maxNoise;
        private dimnumber _maxNoiseA;
        private dimnumber _maxTemperature;
        private dimnumber _observedRadiation;

        // results
        private dimnumber _radiation;
        private dimnumber _averageNoise;
        private dimnumber _noise;
        private dimnumber _noiseA;
        private dimnumber _temperature;
        private dimnumber _concentration;

        // dynamics
        private int _numTimeSteps;
        private double _timeStep;
        private double _dynT;                  // temperature carried from one step to the next
        private stringvalue _plotVar;
        private dnumResultArray _drTime;
        private dnumResultArray _drRadiation;
        private dnumResultArray _drTemperature;
        private dnumResultArray _drNoise;
        private dnumResultArray _drNoiseA;
        private dnumResultArray _drNoiseAvg;
        private dnumResultArray _drConcentration;
        private dnumResultArray _drTDU;

        // wind rose: [speed, direction] for the speed array, [direction] for speed by direction
        private dnumResultArray[] _wraResults;
        private dnumResultArray[] _wrdResults;
        private int _numWRA;
        private bool _hasWRA;
        private bool _hasWRD;
        private fswIsoPlotOptions _plotOption;
        private stringvalue _layoutFile;

        // case study
        private List<csVarWrapper> _csInputVars;
        private List<csVarWrapper> _csInputRangeVars;
        private List<csVarWrapper> _csResultVars;
        private static List<csActionOption> _csActionOptions;
        private string _sortOrder;

        /// <summary>
        /// NewLocation adds the point's location to the case's locations, as for a point the user
        /// adds. Points read from file take their location in RecallFixUp; working points (grids,
        /// sterile area) keep a location of their own outside the list.
        /// </summary>
        public fswRPoint(fswObj TheCase, bool NewLocation) : base(TheCase)
        {
            // The count is static across all cases, so keys are numbered in order of creation for
            // the whole run and never reused.
            _createCount++;
            _key = "Point " + _createCount.ToString();
            fswCase Case = (fswCase)TheCase;
            _name = Case.RPoints.GetNewName();
            _colourName = Case.RPoints.GetNewColourName();

            fswLocations TheLocations = Case.Locations;
            // The location starts at the case's origin point.
            _location = new fswLocation(this, _key, _name, TheLocations.GetPointName("Origin"));
            if (NewLocation)
            {
                // Only a new user point goes into the case's locations. Working points keep theirs
                // outside the list.
                TheLocations.Add(_location, true);
                Case.IsDirty = true;
            }
            _receptor = new Receptor3D();

            unitmanagermain U = fswFlaresim.UnitMgr;
            // This follows the case's expert mode and is reset from it again in RecallFixUp.
            _expertMode = new boolvalue(this, Case.CalcOptions.ExpertMode.Value, UpdateExpertModeOptions);
            _orientation = globals.fswPointOrientation.poNone;
            _orientationString = new stringvalue(this, "None", "None;0|Northing-Easting;1|Northing-Elevation;2|Easting-Elevation;3|Maximum;4", NotifyOrientation);
            _localEnvironment = new stringvalue(this, "Global", Case.Environments, null);
            // The choices are "Global" followed by the case's environments.
            _localEnvironment.SetObjectChoices("Global");

            _emissivity = new dimnumber(this, U.Fraction, 0.7, 0, 1);
            _absorbtivity = new dimnumber(this, U.Fraction, 0.7, 0, 1);
            _massPerUnitArea = new dimnumber(this, U.MassPerArea, 10.0, 1.0e-6, 1.0e5);
            _cp = new dimnumber(this, U.MassCP, 500.0, 1.0, 1.0e5);
            _areaRatio = new dimnumber(this, U.UnitLess, 2, 1.0e-4, 10000);
            // Unknown means the point starts at the air temperature.
            _initialTemperature = new dimnumber(this, U.Temperature, Constants.Defines.UNKNOWN, 1, 2000);

            _maxRadiation = new dimnumber(this, U.Radiation, Constants.Defines.UNKNOWN, 0, 1.0e9);
            _maxAverageNoise = new dimnumber(this, U.Noise, Constants.Defines.UNKNOWN, 0, 200);
            _maxNoise = new dimnumber(this, U.Noise, Constants.Defines.UNKNOWN, 0, 200);
            _maxNoiseA = new dimnumber(this, U.Noise, Constants.Defines.UNKNOWN, 0, 200);
            _maxTemperature = new dimnumber(this, U.Temperature, Constants.Defines.UNKNOWN, 1, 5000);
            _observedRadiation = new dimnumber(this, U.Radiation, Constants.Defines.UNKNOWN, 0, 1.0e9);

            _radiation = new dimnumber(this, U.Radiation, Constants.Defines.UNKNOWN, -1.0e9, 1.0e9);
            _averageNoise = new dimnumber(this, U.Noise, Constants.Defines.UNKNOWN, -1000, 1000);
            _noise = new dimnumber(this, U.Noise, Constants.Defines.UNKNOWN, -1000, 1000);
            _noiseA = new dimnumber(this, U.Noise, Constants.Defines.UNKNOWN, -1000, 1000);
            _temperature = new dimnumber(this, U.Temperature, Constants.Defines.UNKNOWN, 0, 1.0e5);
            _concentration = new dimnumber(this, U.MoleFraction, Constants.Defines.UNKNOWN, 0, 1);

            _numTimeSteps = 0;
            _timeStep = Constants.Defines.UNKNOWN;
            _plotVar = new stringvalue(this, "Radiation", "Radiation|Temperature|Noise|NoiseA|Average Noise|Concentration|TDU", NotifyPlotVar, false);
            _drTime = new dnumResultArray(this, U.Time, 1);
            _drRadiation = new dnumResultArray(this, U.Radiation, 1);
            _drTemperature = new dnumResultArray(this, U.Temperature, 1);
            _drNoise = new dnumResultArray(this, U.Noise, 1);
            _drNoiseA = new dnumResultArray(this, U.Noise, 1);
            _drNoiseAvg = new dnumResultArray(this, U.Noise, 1);
            _drConcentration = new dnumResultArray(this, U.MoleFraction, 1);
            _drTDU = new dnumResultArray(this, U.TDU, 1);

            _numWRA = 0;
            _hasWRA = false;
            _hasWRD = false;
            _plotOption = new fswIsoPlotOptions(this, fswFlaresim.Preferences.PlotOptions[5]);
            _layoutFile = new stringvalue(this, fswFlaresim.Preferences.GraphLayout);

            InitialiseCaseStudy();
        }

        public void Copy(fswRPoint Source)
        {
            // The reference point is set before the coordinates, and the polar form is then
            // recomputed from them.
            _location.ReferencePoint = Source.Location.ReferencePoint;
            _location.X.CopyValueAndStatus(Source.Location.X);
            _location.Y.CopyValueAndStatus(Source.Location.Y);
            _location.Z.CopyValueAndStatus(Source.Location.Z);
            _location.UpdatePolarFromCartesian(null);

            _orientationString.CopyValueAndStatus(Source.OrientationString);
            // Called directly so that _orientation follows the copied string.
            NotifyOrientation(_orientationString);
            _localEnvironment.CopyValueAndStatus(Source.LocalEnvironment);

            // Inputs and limits are copied. Results are not, so the copy must be calculated.
            _emissivity.CopyValueAndStatus(Source.Emissivity);
            _absorbtivity.CopyValueAndStatus(Source.Absorbtivity);
            _massPerUnitArea.CopyValueAndStatus(Source.MassPerUnitArea);
            _cp.CopyValueAndStatus(Source.CP);
            _areaRatio.CopyValueAndStatus(Source.AreaRatio);
            _initialTemperature.CopyValueAndStatus(Source.InitialTemperature);

            _maxRadiation.CopyValueAndStatus(Source.MaxRadiation);
            _maxAverageNoise.CopyValueAndStatus(Source.MaxAverageNoise);
            _maxNoise.CopyValueAndStatus(Source.MaxNoise);
            _maxNoiseA.CopyValueAndStatus(Source.MaxNoiseA);
            _maxTemperature.CopyValueAndStatus(Source.MaxTemperature);
            _observedRadiation.CopyValueAndStatus(Source.ObservedRadiation);

            _plotVar.CopyValueAndStatus(Source.PlotVar);
            _plotOption.CopyOptDetails(Source.PlotOption);
            _layoutFile.CopyValueAndStatus(Source.LayoutFile);
        }

        #region Generic Methods

        public override void SetName(string Value)
        {
            // Invalid names and names of other points (ignoring case) are refused silently.
            if (!generics.ValidateUserInput(Value, "@()", 150))
                return;
            // The check is made on the cleaned name. Other points' names compare without regard to
            // case, so "P1" and "p1" cannot both exist.
            string NewValue = generics.CheckName(Value);
            foreach (fswRPoint P in GetCase().RPoints)
            {
                if (P != this && P.Name.ToLower() == NewValue.ToLower())
                    return;
            }
            _name = NewValue;
            // The location is renamed too. The file links point and location by this name.
            _location.SetName(NewValue);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            // The case is told after the name is in place.
            GetCase().RenameItem(this);
        }

        public override bool IsReady(bool WriteStatus)
        {
            // A location that is not ready passes its status on to the point.
            if (!_location.IsReady(WriteStatus))
            {
                Status = _location.Status;
                return false;
            }
            if (_emissivity.IsUnknown)
                return NotReady(WriteStatus, "Unknown Emissivity");
            if (_absorbtivity.IsUnknown)
                return NotReady(WriteStatus, "Unknown Absorbtivity");
            // Mass and heat capacity are not required, because Transient falls back to the steady
            // temperature without them.
            if (_areaRatio.IsUnknown)
                return NotReady(WriteStatus, "Unknown Area Ratio");
            return true;
        }

        private bool NotReady(bool WriteStatus, string Message)
        {
            Status = Message;
            if (WriteStatus)
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:{1}", Name, Message)));
            return false;
        }

        public override void Ignore()
        {
            _isactive.Value = false;
            // Any results no longer match the point's state, both when it is ignored and when it
            // is activated.
            ClearResults(true);
            GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        public override void Activate()
        {
            _isactive.Value = true;
            ClearResults(true);
            GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        public override void Delete()
        {
            // Views are closed before the results and location go, so they do not refer to a
            // deleted point.
            if (_dynView != null)
            {
                _dynView.Hide();
                _dynView = null;
            }
            if (_gReportView != null)
            {
                _gReportView.Close();
                _gReportView = null;
            }
            if (_isactive.Value)
                ClearResults(true);
            _location.Delete();
            // The point is removed by key, before the base class deletes it.
            GetCase().RPoints.Remove(Key);
            base.Delete();
        }

        /// <summary>
        /// The point's inputs and results are edited in the points table (viewRPoints); with
        /// dynamic calculations on, the point's own dynamics window is shown instead.
        /// </summary>
        public override Control ViewData()
        {
            // Without dynamic calculations, the shared points table is the view.
            if (!GetCase().CalcOptions.DynamicsCalcs.Value)
            {
                _fswView = GetCase().RPoints.ViewData();
                return _fswView;
            }
            if (_dynView == null)
            {
                _dynView = new viewRPointDyn(this);
            }
            else if (!_dynView.Visible || _dynView.WindowState == FormWindowState.Minimized)
            {
                _dynView.UpdateData();
                _dynView.UpdateResults();
            }
            _dynView.Show();
            _fswView = _dynView;
            return _fswView;
        }

        public void CloseDynView()
        {
            _dynView = null;
        }

        public void ShowGraphicReport()
        {
            // Only one graphic report is open per point.
            if (_gReportView != null)
                _gReportView.Close();
            _gReportView = new Flaresim.FlaresimImage.viewGraphicReport2(this);
            _gReportView.Show();
        }

        public void ClosedGraphicReport()
        {
            _gReportView = null;
        }

        /// <summary>
        /// The point's data show in the points table, so that is refreshed, as are the dynamics
        /// window and graphic report when open.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // No redraw takes place while the case is calculating.
            if (GetCase().IsCalculating)
                return;
            // A hidden or minimized dynamics window is skipped. ViewData refreshes it when it is
            // shown again.
            if (_dynView != null && _dynView.Visible && _dynView.WindowState != FormWindowState.Minimized)
            {
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
                    _dynView.UpdateData();
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
                    _dynView.UpdateResults();
            }
            if (_gReportView != null && (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults))
                _gReportView.RefreshGraphicReport();
            // Only the point held in the case's list under this key refreshes the points table.
            if (GetCase().RPoints.GetRPoint(Key) == this)
                GetCase().RPoints.UpdateView(this, Scope);
        }

        /// <summary>
        /// Results loaded during recall are kept. A local change also clears the case's results.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            // During recall the loaded results stay in place.
            if (GetCase().InRecall)
                return;
            // Only valid results are reset, so a repeated clear does no extra view updates.
            if (_resultsok)
            {
                _radiation.Value = Constants.Defines.UNKNOWN;
                _averageNoise.Value = Constants.Defines.UNKNOWN;
                _noise.Value = Constants.Defines.UNKNOWN;
                _noiseA.Value = Constants.Defines.UNKNOWN;
                _temperature.Value = Constants.Defines.UNKNOWN;
                _concentration.Value = Constants.Defines.UNKNOWN;
                DynamicsClearResults();
                _hasWRA = false;
                _hasWRD = false;
                _numWRA = 0;
                _resultsok = false;
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            }
            // The owner is told, and has its results cleared, only for a change made at this
            // point.
            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        public override void AddedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(fswEnvironment))
                _localEnvironment.SetObjectChoices("Global");
        }

        public override void DeletedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(fswEnvironment))
            {
                string chosen = _localEnvironment.Value;
                _localEnvironment.SetObjectChoices("Global");
                // When the chosen environment no longer exists, the point falls back to "Global".
                if (_localEnvironment.GetChoice(chosen) == "")
                    _localEnvironment.ValidateString("Global", false);
            }
        }

        public override void RenamedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(fswEnvironment))
                _localEnvironment.SetObjectChoices("Global");
        }

        private void UpdateExpertModeOptions(boolvalue Sender)
        {
            // Leaving expert mode puts the receiving plane back to "None".
            if (!_expertMode.Value && _orientation != globals.fswPointOrientation.poNone)
                _orientationString.ValidateString("None", false);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        private void NotifyOrientation(stringvalue S)
        {
            switch (_orientationString.Value)
            {
                case "Northing-Easting":
                    _orientation = globals.fswPointOrientation.poXY;
                    break;
                case "Northing-Elevation":
                    _orientation = globals.fswPointOrientation.poXZ;
                    break;
                case "Easting-Elevation":
                    _orientation = globals.fswPointOrientation.poYZ;
                    break;
                case "Maximum":
                    _orientation = globals.fswPointOrientation.poMax;
                    break;
                default:
                    _orientation = globals.fswPointOrientation.poNone;
                    break;
            }
        }

        private void NotifyPlotVar(stringvalue S)
        {
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        #endregion

        #region Properties

        public fswLocation Location { get { return _location; } }
        public boolvalue ExpertMode { get { return _expertMode; } }
        public globals.fswPointOrientation Orientation { get { return _orientation; } }
        public stringvalue OrientationString { get { return _orientationString; } }
        public stringvalue LocalEnvironment { get { return _localEnvironment; } }

        public string ColourName
        {
            get { return _colourName; }
            set { _colourName = value; }
        }

        public dimnumber Emissivity { get { return _emissivity; } }
        public dimnumber Absorbtivity { get { return _absorbtivity; } }
        public dimnumber MassPerUnitArea { get { return _massPerUnitArea; } }
        public dimnumber CP { get { return _cp; } }
        public dimnumber AreaRatio { get { return _areaRatio; } }
        public dimnumber InitialTemperature { get { return _initialTemperature; } }

        public dimnumber MaxRadiation { get { return _maxRadiation; } }
        public dimnumber MaxAverageNoise { get { return _maxAverageNoise; } }
        public dimnumber MaxNoise { get { return _maxNoise; } }
        public dimnumber MaxNoiseA { get { return _maxNoiseA; } }
        public dimnumber MaxTemperature { get { return _maxTemperature; } }
        public dimnumber ObservedRadiation { get { return _observedRadiation; } }

        /// <summary>
        /// True when any limit is set, so stack sizing must respect this point.
        /// </summary>
        public bool SizingLimitDefined
        {
            get
            {
                // The observed radiation is not a sizing limit.
                return !_maxRadiation.IsUnknown || !_maxAverageNoise.IsUnknown || !_maxNoise.IsUnknown ||
                       !_maxNoiseA.IsUnknown || !_maxTemperature.IsUnknown;
            }
        }

        public dimnumber Radiation { get { return _radiation; } }
        public dimnumber AverageNoise { get { return _averageNoise; } }
        public dimnumber Noise { get { return _noise; } }
        public dimnumber NoiseA { get { return _noiseA; } }
        public dimnumber Temperature { get { return _temperature; } }
        public dimnumber Concentration { get { return _concentration; } }

        public int DynNumTimeSteps { get { return _numTimeSteps; } }
        public dnumResultArray DynTime { get { return _drTime; } }
        public dnumResultArray DynRadiation { get { return _drRadiation; } }
        public dnumResultArray DynTemperature { get { return _drTemperature; } }
        public dnumResultArray DynNoise { get { return _drNoise; } }
        public dnumResultArray DynNoiseA { get { return _drNoiseA; } }
        public dnumResultArray DynNoiseAvg { get { return _drNoiseAvg; } }
        public dnumResultArray DynConcentration { get { return _drConcentration; } }
        public dnumResultArray DynTDU { get { return _drTDU; } }
        public stringvalue PlotVar { get { return _plotVar; } }

        public bool HasWRAResult { get { return _hasWRA; } }
        public bool HasWRDResult { get { return _hasWRD; } }
        public int NumWRA { get { return _numWRA; } }
        public fswIsoPlotOptions PlotOption { get { return _plotOption; } }
        public stringvalue LayoutFile { get { return _layoutFile; } }

        /// <summary>
        /// A value without a backslash is a name inside the application folder.
        /// </summary>
        public string LayoutFileFull
        {
            get
            {
                // For example, "Layout.xml" becomes the application folder path, followed by
                // FSWAppFolder, followed by "Layout.xml".
                return _layoutFile.Value.Contains("\\") ? _layoutFile.Value : fswFlaresim.AppFolderPath + globals.FSWAppFolder + _layoutFile.Value;
            }
        }

        /// <summary>
        /// Wind rose result Idx ([speed, direction]): 0 radiation, 1 temperature, 2 noise,
        /// 3 noise A, 4 average noise, 5 wind speed.
        /// </summary>
        public dnumResultArray GetWRAResult(int Idx)
        {
            // Returns null until a wind rose sweep has run or been read. Idx runs from 0 to 5.
            return _hasWRA ? _wraResults[Idx] : null;
        }

        /// <summary>
        /// Speed-by-direction result Idx ([direction]), indexed as GetWRAResult.
        /// </summary>
        public dnumResultArray GetWRDResult(int Idx)
        {
            return _hasWRD ? _wrdResults[Idx] : null;
        }

        /// <summary>
        /// Highest wind rose radiation, in interface units (the polar plot scale).
        /// </summary>
        public double MaxWRResult
        {
            get
            {
                dnumResultArray rad = _hasWRA ? _wraResults[0] : (_hasWRD ? _wrdResults[0] : null);
                // With no wind rose results, the scale is zero.
                if (rad == null || rad.IsEmpty)
                    return 0.0;
                // Values are compared in calculation units and converted only once, at the end.
                rad.SetToCalculationUnit();
                double max = Constants.Defines.UNKNOWN;
                foreach (double v in rad.Values)
                {
                    if (!generics.IsUnknown(v) && v > max)
                        max = v;
                }
                return generics.IsUnknown(max) ? 0.0 : dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Radiation, max);
            }
        }

        #endregion

        #region Calculation

        /// <summary>
        /// The environment the point sees: the case's active one, or its own local choice.
        /// </summary>
        private fswEnvironment GetEnvironment()
        {
            fswCase Case = GetCase();
            // A local name that no longer matches an environment falls back to the case's active
            // one.
            if (_localEnvironment.Value != "Global")
            {
                fswEnvironment env = Case.Environments.GetEnvironmentName(_localEnvironment.Value);
                if (env != null)
                    return env;
            }
            return Case.CalcOptions.ActiveEnvironment;
        }

        /// <summary>
        /// Takes the absolute coordinates as they stand and sets the receiving plane. Locations
        /// must have their absolute coordinates calculated before.
        /// </summary>
        public bool PreCalculate()
        {
            try
            {
                _receptor.PlaneOrientation = generics.PointOrientationTo3D(_orientation);
                // The rotation is reset, so only the plane orientation sets the receiving
                // direction.
                _receptor.SetRotation(0.0, 0.0);
                Update3DLocation();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Update3DLocation()
        {
            _receptor.Location = new fsePoint(_location.AbsX.Value, _location.AbsY.Value, _location.AbsZ.Value);
        }

        /// <summary>
        /// Moves a working point to absolute coordinates (northing, easting, elevation).
        /// </summary>
        public void UpdateLocation(double X, double Y, double Z)
        {
            // Only the absolute coordinates change. X, Y and Z keep their entered values.
            _location.AbsX.Value = X;
            _location.AbsY.Value = Y;
            _location.AbsZ.Value = Z;
            Update3DLocation();
        }

        /// <summary>
        /// Radiation, noise and the steady surface temperature at the point.
        /// </summary>
        public void Calculate(Shield3DCollection Sh3DColl)
        {
            // Radiation comes first because the temperature is solved from _radiation. Noise does
            // not depend on either.
            CalculateRadiation(Sh3DColl);
            CalculateNoise(Sh3DColl);
            CalculateTemperature();
            _resultsok = true;
        }

        /// <summary>
        /// Sum of the fluxes of all active tips (tips whose method fails add nothing), plus solar
        /// radiation when the environment uses it, less the wind chill allowance when the case
        /// uses it.
        /// </summary>
        public void CalculateRadiation(Shield3DCollection Sh3DColl)
        {
            double q = 0.0;
            foreach (fswTip tip in GetCase().Tips)
            {
                if (!tip.IsActiveForCalc)
                    continue;
                double f = tip.CalculateHeatFlux(_receptor, Sh3DColl);
                if (!generics.IsUnknown(f))
                    q += f;
            }
            fswEnvironment env = GetEnvironment();
            if (env.UseSolarRadiation.Value && !env.SolarRadiation.IsUnknown)
                q += env.SolarRadiation.Value;
            if (GetCase().CalcOptions.WindChill.Value)
                q -= env.WindChill(_location.AbsZ.Value);
            // Unknown tip fluxes are left out of the sum. The result can be negative when the wind
            // chill allowance exceeds the gains.
            _radiation.CalculationValue = q;
        }

        /// <summary>
        /// Octave band sound pressure at the point from each active tip's sound power spectrum:
        /// Lp = Lw - 20 log10(r) - 10.99 (spherical spreading from the tip end), less air
        /// attenuation when the case applies it, less 10 log10 of the shields' noise
        /// transmissivity. Noise is the energy sum of the bands, NoiseA the A-weighted sum (IEC
        /// 61672 weighting at the band frequencies) and AverageNoise the energy mean of the bands.
        /// The environment's background noise is added to each when it is used.
        /// </summary>
        public void CalculateNoise(Shield3DCollection Sh3DColl)
        {
            int nb = globals.FRQCOUNT;
            double[] band = new double[nb];
            double[] freq = new double[nb];
            bool any = false;
            bool attenuate = GetCase().CalcOptions.AttenuateNoise.Value;

            foreach (fswTip tip in GetCase().Tips)
            {
                if (!tip.IsActiveForCalc)
                    continue;
                fsePoint src = new fsePoint(tip.EndOfTip.AbsX.Value, tip.EndOfTip.AbsY.Value, tip.EndOfTip.AbsZ.Value);
                // The distance is floored at 0.01 so that log10 never sees zero.
                double r = System.Math.Max(src.Distance(_receptor.Location), 0.01);
                double shield = Sh3DColl == null ? 1.0 : Sh3DColl.NoiseTransmissivity(src, _receptor.Location);
                // A shield that passes no noise takes the tip out, since log10 of zero
                // transmissivity has no value.
                if (shield <= 0.0)
                    continue;
                dnumResultArray pwl = tip.NoiseSpectrum;
                pwl.SetToCalculationUnit();
                for (int i = 0; i < nb; i++)
                {
                    freq[i] = tip.GetFrequency(i).Value;
                    if (generics.IsUnknown(pwl[i]))
                        continue;
                    // Spherical spreading: 10 log10(4 pi) = 10.99. For example, Lw 150 dB at 100 m
                    // gives 150 - 40 - 10.99 = 99.01 dB before attenuation and shielding.
                    double lp = pwl[i] - 20.0 * System.Math.Log10(r) - 10.99 + 10.0 * System.Math.Log10(shield);
                    if (attenuate)
                        lp -= EngineeringSupport.NoiseAirAttenuation(freq[i], r);
                    // Bands are summed as energies across tips, so two equal sources add 3 dB.
                    band[i] += System.Math.Pow(10.0, 0.1 * lp);
                    any = true;
                }
            }

            double noise = Constants.Defines.UNKNOWN, noiseA = Constants.Defines.UNKNOWN, noiseAvg = Constants.Defines.UNKNOWN;
            // With no known band from any active tip, all three noise results stay unknown.
            if (any)
            {
                double sum = 0.0, sumA = 0.0;
                for (int i = 0; i < nb; i++)
                {
                    sum += band[i];
                    sumA += band[i] * System.Math.Pow(10.0, 0.1 * AWeighting(freq[i]));
                }
                if (sum > 0.0)
                {
                    noise = 10.0 * System.Math.Log10(sum);
                    // The energy mean of the bands lies 10 log10(nb) below the total, for example
                    // 9.03 dB below it for eight bands.
                    noiseAvg = 10.0 * System.Math.Log10(sum / nb);
                }
                if (sumA > 0.0)
                    noiseA = 10.0 * System.Math.Log10(sumA);
            }
            fswEnvironment env = GetEnvironment();
            if (env.UseBackgroundNoise.Value && !env.Noise.IsUnknown)
            {
                noise = EngineeringSupport.NoiseSummation1(noise, env.Noise.Value);
                noiseA = EngineeringSupport.NoiseSummation1(noiseA, env.Noise.Value);
                noiseAvg = EngineeringSupport.NoiseSummation1(noiseAvg, env.Noise.Value);
            }
            _noise.CalculationValue = noise;
            _noiseA.CalculationValue = noiseA;
            _averageNoise.CalculationValue = noiseAvg;
        }

        /// <summary>
        /// A-weighting in dB at frequency F (Hz), IEC 61672-1: 20 log10(RA(F)) + 2.00.
        /// </summary>
        public static double AWeighting(double F)
        {
            double f2 = F * F;
            double ra = 148693636.0 * f2 * f2 /
                        ((f2 + 424.36) * System.Math.Sqrt((f2 + 11599.29) * (f2 + 544496.41)) * (f2 + 148693636.0));
            // The 2.00 dB term brings the weighting to about 0 dB at 1000 Hz.
            return 20.0 * System.Math.Log10(ra) + 2.00;
        }

        /// <summary>
        /// Net heat gain per unit absorbing area at surface temperature T:
        /// a q - AR (e sigma (T^4 - Ta^4) + h (T - Ta)).
        /// </summary>
        private double HeatBalance(double T, double Q, double Ta, double H)
        {
            // For example, with a = 0.7, q = 5000, AR 2, e 0.7 and h 10 at T = Ta, only the
            // absorbed 3500 W/m2 remains.
            return _absorbtivity.Value * Q -
                   _areaRatio.Value * (_emissivity.Value * STEFANBOLTZMANN * (System.Math.Pow(T, 4) - System.Math.Pow(Ta, 4)) + H * (T - Ta));
        }

        /// <summary>
        /// Convective coefficient from the case's wind function: A1 v^B1 + C1 up to the transition
        /// speed, A2 v^B2 + C2 above it, v being the wind at the point's elevation expressed in the
        /// function's speed unit.
        /// </summary>
        private double WindFunction(fswEnvironment Env)
        {
            fswCalcOptions co = GetCase().CalcOptions;
            quantity vel = fswFlaresim.UnitMgr.Velocity;
            double v = Env.GetWindVelocity(_location.AbsZ.Value);
            double vu = dimnumber.ToSpecifiedUnits(vel, co.HTCWindSpeedUnit.Value, v);
            // The transition test uses the speed in calculation units. The power laws use the
            // speed converted to the function's unit.
            if (v <= co.HTCTransitionWindSpeed.Value)
                return co.HTC1_A.Value * System.Math.Pow(vu, co.HTC1_B.Value) + co.HTC1_C.Value;
            return co.HTC2_A.Value * System.Math.Pow(vu, co.HTC2_B.Value) + co.HTC2_C.Value;
        }

        /// <summary>
        /// Steady surface temperature: the root of the heat balance, found by Brent's method
        /// between the air temperature and the temperature at which radiation (or convection) alone
        /// would lose the absorbed heat.
        /// </summary>
        public void CalculateTemperature()
        {
            _temperature.CalculationValue = SteadyTemperature();
        }

        private double SteadyTemperature()
        {
            try
            {
                if (_radiation.IsUnknown)
                    return Constants.Defines.UNKNOWN;
                fswEnvironment env = GetEnvironment();
                double q = _radiation.Value;
                double ta = env.Temperature.Value;
                double h = WindFunction(env);
                double loss = _areaRatio.Value * _emissivity.Value * STEFANBOLTZMANN;
                double gain = _absorbtivity.Value * q;
                if (generics.IsZero(gain))
                    return ta;
                double lo, hi;
                if (gain > 0.0)
                {
                    lo = ta;
                    hi = double.MaxValue;
                    if (loss > 0.0)
                        hi = System.Math.Pow(gain / loss + System.Math.Pow(ta, 4), 0.25);
                    if (h > 0.0)
                        hi = System.Math.Min(hi, ta + gain / (_areaRatio.Value * h));
                    if (hi == double.MaxValue)
                        return Constants.Defines.UNKNOWN;
                }
                else
                {
                    hi = ta;
                    lo = 1.0;
                    // A net loss (for example, when the wind chill allowance makes q negative)
                    // cools the surface below the air temperature. If the balance is still
                    // negative at 1 K, the result is held at that floor.
                    if (HeatBalance(lo, q, ta, h) < 0.0)
                        return lo;
                }
                // The search runs for up to 200 iterations, to within 1e-6 K.
                BrentRootFinder rf = new BrentRootFinder(delegate (double T) { return HeatBalance(T, q, ta, h); }, 200, 1.0e-6);
                return rf.Solve(lo, hi, false);
            }
            catch (Exception)
            {
                return Constants.Defines.UNKNOWN;
            }
        }

        /// <summary>
        /// Surface temperature after the case's exposure time under the present radiation,
        /// starting from the initial temperature (the air temperature when unset): m cp dT/dt =
        /// heat balance, integrated by fourth-order Runge-Kutta.
        /// </summary>
        public void CalculateTemperatureCurve()
        {
            fswEnvironment env = GetEnvironment();
            // An unknown initial temperature starts the surface at the air temperature.
            double t0 = _initialTemperature.IsUnknown ? env.Temperature.Value : _initialTemperature.Value;
            _temperature.CalculationValue = Transient(t0, GetCase().CalcOptions.ExposureTime.Value);
        }

        /// <summary>
        /// One dynamic time step: the temperature moves on from the previous step over one step
        /// length under the present radiation. Step 0 is the initial temperature.
        /// </summary>
        public void CalculateTemperatureInc()
        {
            // When no step length is set, or the time results are empty, the carried temperature
            // is returned unchanged.
            double t = (generics.IsUnknown(_timeStep) || _drTime.IsEmpty) ? _dynT : Transient(_dynT, _timeStep);
            _temperature.CalculationValue = t;
        }

        private double Transient(double T0, double Time)
        {
            try
            {
                if (_radiation.IsUnknown || generics.IsUnknown(T0))
                    return Constants.Defines.UNKNOWN;
                double mcp = _massPerUnitArea.Value * _cp.Value;
                // Without a heat capacity the surface responds at once, so it takes the steady
                // temperature.
                if (_massPerUnitArea.IsUnknown || _cp.IsUnknown || mcp <= 0.0)
                    return SteadyTemperature();
                // A zero or negative time leaves the start temperature as it is.
                if (Time <= 0.0)
                    return T0;

                fswEnvironment env = GetEnvironment();
                double q = _radiation.Value;
                double ta = env.Temperature.Value;
                double h = WindFunction(env);
                // Steps of a fifth of the fastest time constant keep the integration accurate.
                double tss = SteadyTemperature();
                // When the steady temperature cannot be found, the start temperature stands in its
                // place for the step size.
                double tmax = System.Math.Max(System.Math.Max(T0, ta), generics.IsUnknown(tss) ? T0 : tss);
                double rate = _areaRatio.Value * (4.0 * _emissivity.Value * STEFANBOLTZMANN * System.Math.Pow(tmax, 3) + System.Math.Max(h, 0.0));
                // The loss rate grows with temperature, so it is taken at the hottest temperature
                // the surface can reach. The step length is then a fifth of the fastest time
                // constant mcp / rate. For example, with mcp = 10 x 500 = 5000, AR 2, e 0.7, tmax
                // 400 K and h 10, the rate is 2 x (10.16 + 10) = 40.3. An exposure of 600 s then
                // takes ceil(600 x 40.3 / 1000) = 25 steps.
                int n = rate > 0.0 ? (int)System.Math.Ceiling(Time * rate / (0.2 * mcp)) : 1;
                // At least one step, and at most 100000, however stiff the surface.
                n = System.Math.Max(1, System.Math.Min(n, 100000));
                double dt = Time / n;
                double T = T0;
                for (int i = 0; i < n; i++)
                {
                    double k1 = HeatBalance(T, q, ta, h) / mcp;
                    double k2 = HeatBalance(T + 0.5 * dt * k1, q, ta, h) / mcp;
                    double k3 = HeatBalance(T + 0.5 * dt * k2, q, ta, h) / mcp;
                    double k4 = HeatBalance(T + dt * k3, q, ta, h) / mcp;
                    T += dt * (k1 + 2.0 * k2 + 2.0 * k3 + k4) / 6.0;
                }
                return T;
            }
            catch (Exception)
            {
                return Constants.Defines.UNKNOWN;
            }
        }

        /// <summary>
        /// Sum of the jet dispersion concentrations of the active tips at the point.
        /// </summary>
        public void CalculateConcentration()
        {
            double c = 0.0;
            bool any = false;
            foreach (fswTip tip in GetCase().Tips)
            {
                if (!tip.IsActiveForCalc)
                    continue;
                double v = tip.CalculateConcentration(this);
                if (!generics.IsUnknown(v))
                {
                    c += v;
                    any = true;
                }
            }
            // When no active tip gives a value, the result is unknown rather than zero.
            _concentration.CalculationValue = any ? c : Constants.Defines.UNKNOWN;
        }

        /// <summary>
        /// The one fluid fed to the active tips, or "" when there are none or several.
        /// </summary>
        public string LELActiveFluid()
        {
            List<string> names = new List<string>();
            foreach (fswTip tip in GetCase().Tips)
            {
                if (tip.IsActiveForCalc && tip.PrimaryFluid != null && !names.Contains(tip.PrimaryFluid.Name))
                    names.Add(tip.PrimaryFluid.Name);
            }
            // With none or several fluids there is no single LEL, and the lookup below finds no
            // fluid.
            return names.Count == 1 ? names[0] : "";
        }

        /// <summary>
        /// The concentration as a percentage of the active fluid's lower explosive limit (%).
        /// </summary>
        public double CalculateApproachToLEL(bool AddError)
        {
            fswFluid fluid = GetCase().Fluids.GetFluidName(LELActiveFluid());
            if (fluid == null || _concentration.IsUnknown || fluid.LEL.IsUnknown || fluid.LEL.Value <= 0.0)
            {
                if (AddError)
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Point {0} : approach to LEL needs one active fluid with a known LEL", Name)));
                return Constants.Defines.UNKNOWN;
            }
            // For example, a concentration of 0.01 against an LEL of 0.05, both as fractions,
            // gives 20%.
            return 100.0 * _concentration.Value / fluid.LEL.Value;
        }

        /// <summary>
        /// The point's value for an isopleth legend, in interface units; -32767 when unknown.
        /// </summary>
        public double GetRpointValue(string Desc)
        {
            switch (Desc)
            {
                case "Radiation":
                    return _radiation.InterfaceValue;
                case "Noise":
                    return _noise.InterfaceValue;
                case "NoiseA":
                    return _noiseA.InterfaceValue;
                case "Average Noise":
                    return _averageNoise.InterfaceValue;
                case "Temperature":
                    return _temperature.InterfaceValue;
                case "Concentration":
                    return _concentration.InterfaceValue;
                case "Approach to LEL":
                    // The percentage goes through the percent unit, like the other values shown in
                    // interface units.
                    return dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Percent, CalculateApproachToLEL(false));
                default:
                    return Constants.Defines.UNKNOWN;
            }
        }

        #endregion

        #region Wind rose

        /// <summary>
        /// Stores the results of wind speed I (of the environment's list) and direction J (of 16).
        /// The first case of the sweep sizes the arrays.
        /// </summary>
        public void SaveWindSpeedResults(fswEnvironment Env, int I, int J)
        {
            // The arrays are re-sized only on the first speed and direction. A sweep must
            // therefore start at I = 0, J = 0, and it discards the earlier wind rose results.
            if (I == 0 && J == 0)
            {
                _numWRA = Env.WRWindSpeedSize;
                _wraResults = NewWRArrays(_numWRA, 16);
                _hasWRA = true;
            }
            StoreWR(_wraResults, I, J, Env.WindSpeed.Value);
        }

        /// <summary>
        /// Stores the results of direction J (of 16) with the direction's own wind speed.
        /// </summary>
        public void SaveWindDirnResults(fswEnvironment Env, int J)
        {
            // Direction 0 starts a new set of speed-by-direction results.
            if (J == 0)
            {
                _wrdResults = NewWRArrays(16, 0);
                _hasWRD = true;
            }
            StoreWR(_wrdResults, J, -1, Env.WindSpeed.Value);
        }

        private dnumResultArray[] NewWRArrays(int D1, int D2)
        {
            unitmanagermain U = fswFlaresim.UnitMgr;
            // The quantity order matches GetWRAResult's indices and sWRTags. All three must hold
            // NUMWRRESULTS entries.
            quantity[] q = { U.Radiation, U.Temperature, U.Noise, U.Noise, U.Noise, U.Velocity };
            dnumResultArray[] res = new dnumResultArray[NUMWRRESULTS];
            for (int k = 0; k < NUMWRRESULTS; k++)
                res[k] = D2 > 0 ? new dnumResultArray(this, q[k], D1, D2) : new dnumResultArray(this, q[k], D1);
            return res;
        }

        private void StoreWR(dnumResultArray[] Res, int I, int J, double Speed)
        {
            // This reads the present results, so it must run after the point is calculated for
            // that wind. The order must match sWRTags and the quantities in NewWRArrays.
            double[] v = { _radiation.Value, _temperature.Value, _noise.Value, _noiseA.Value, _averageNoise.Value, Speed };
            for (int k = 0; k < NUMWRRESULTS; k++)
            {
                // A negative J marks the one-dimensional speed-by-direction arrays.
                if (J < 0)
                    Res[k][I] = v[k];
                else
                    Res[k][I, J] = v[k];
            }
        }

        /// <summary>
        /// Draws the wind rose plot and its legend to fill the drawing surface, laid out by the
        /// point's plot options on the preference plot size (mm).
        /// </summary>
        public void CreatePolarPlot(Graphics G, bool ClearBackground)
        {
            if (ClearBackground)
                G.Clear(Color.White);
            RectangleF area = G.VisibleClipBounds;
            coordinateMapper page = new coordinateMapper();
            // Page coordinates in mm run upwards from the bottom. The top and bottom are swapped,
            // so larger mm values map higher on the drawing surface.
            page.SetSourceExtents(0.0, fswFlaresim.Preferences.PlotYSize, fswFlaresim.Preferences.PlotXSize, 0.0);
            page.SetSinkExtents(area.Left, area.Top, area.Right, area.Bottom);
            coordinateMapper cmPlot = new coordinateMapper();
            coordinateMapper cmLegend = new coordinateMapper();
            cmPlot.SetSinkExtents(page.SinkX(_plotOption.PlotArea.XMin), page.SinkY(_plotOption.PlotArea.YMin),
                                  page.SinkX(_plotOption.PlotArea.XMax), page.SinkY(_plotOption.PlotArea.YMax));
            cmLegend.SetSinkExtents(page.SinkX(_plotOption.LegendArea.XMin), page.SinkY(_plotOption.LegendArea.YMin),
                                    page.SinkX(_plotOption.LegendArea.XMax), page.SinkY(_plotOption.LegendArea.YMax));

            Flaresim.FlaresimImage.polarPlot2 plot = new Flaresim.FlaresimImage.polarPlot2(this, cmPlot);
            plot.UpdateAxes(G);
            plot.PlotResults(G);
            Flaresim.FlaresimImage.polarLegend2 legend = new Flaresim.FlaresimImage.polarLegend2(this, cmLegend);
            legend.PlotOptions = _plotOption;
            legend.DrawLegend(G, _plotOption, null);
        }

        /// <summary>
        /// The same plot on a PDF page of XSize by YSize points.
        /// </summary>
        public void CreatePolarPlotPDF(WebSupergoo.ABCpdf13.Drawing.Graphics G, int XSize, int YSize)
        {
            coordinateMapper page = new coordinateMapper();
            page.SetSourceExtents(0.0, fswFlaresim.Preferences.PlotYSize, fswFlaresim.Preferences.PlotXSize, 0.0);
            // The PDF page is filled from its top-left corner, XSize by YSize.
            page.SetSinkExtents(0.0, 0.0, XSize, YSize);
            coordinateMapper cmPlot = new coordinateMapper();
            coordinateMapper cmLegend = new coordinateMapper();
            cmPlot.SetSinkExtents(page.SinkX(_plotOption.PlotArea.XMin), page.SinkY(_plotOption.PlotArea.YMin),
                                  page.SinkX(_plotOption.PlotArea.XMax), page.SinkY(_plotOption.PlotArea.YMax));
            cmLegend.SetSinkExtents(page.SinkX(_plotOption.LegendArea.XMin), page.SinkY(_plotOption.LegendArea.YMin),
                                    page.SinkX(_plotOption.LegendArea.XMax), page.SinkY(_plotOption.LegendArea.YMax));

            Flaresim.FlaresimImage.polarPlot2pdf plot = new Flaresim.FlaresimImage.polarPlot2pdf(this, cmPlot);
            plot.UpdateAxes(G);
            plot.PlotResults(G);
            Flaresim.FlaresimImage.polarLegend2pdf legend = new Flaresim.FlaresimImage.polarLegend2pdf(this, cmLegend);
            legend.PlotOptions = _plotOption;
            legend.DrawLegend(G, _plotOption, null);
        }

        #endregion

        #region Dynamics

        private void DynamicsClearResults()
        {
            _numTimeSteps = 0;
            _timeStep = Constants.Defines.UNKNOWN;
            _drTime.ClearResults();
            _drRadiation.ClearResults();
            _drTemperature.ClearResults();
            _drNoise.ClearResults();
            _drNoiseA.ClearResults();
            _drNoiseAvg.ClearResults();
            _drConcentration.ClearResults();
            _drTDU.ClearResults();
        }

        /// <summary>
        /// Sizes the results for the case's time steps (steps + 1 times from 0 to the exposure
        /// time) and starts the temperature at the initial temperature.
        /// </summary>
        public bool DynamicsStart()
        {
            try
            {
                fswCalcOptions co = GetCase().CalcOptions;
                // The results hold one more entry than steps, for time zero. For example, 600 s
                // over 10 steps gives 11 times: 0, 60, and so on up to 600 s.
                _numTimeSteps = co.TimeSteps.Value + 1;
                _timeStep = co.ExposureTime.Value / co.TimeSteps.Value;
                _drTime.ReDim(_numTimeSteps);
                _drRadiation.ReDim(_numTimeSteps);
                _drTemperature.ReDim(_numTimeSteps);
                _drNoise.ReDim(_numTimeSteps);
                _drNoiseA.ReDim(_numTimeSteps);
                _drNoiseAvg.ReDim(_numTimeSteps);
                _drConcentration.ReDim(_numTimeSteps);
                _drTDU.ReDim(_numTimeSteps);
                // The carried temperature starts at the initial temperature, or at the air
                // temperature when that is unknown.
                _dynT = _initialTemperature.IsUnknown ? GetEnvironment().Temperature.Value : _initialTemperature.Value;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores step Idx. The thermal dose accumulates (q/1000)^(4/3) dt by the trapezoidal rule
        /// over the steps.
        /// </summary>
        public bool DynamicsGetResults(int Idx)
        {
            try
            {
                // Time is rebuilt from the step index, so step Idx always falls at Idx times the
                // step length.
                _drTime[Idx] = Idx * _timeStep;
                _drRadiation[Idx] = _radiation.Value;
                _drTemperature[Idx] = _temperature.Value;
                _drNoise[Idx] = _noise.Value;
                _drNoiseA[Idx] = _noiseA.Value;
                _drNoiseAvg[Idx] = _averageNoise.Value;
                _drConcentration[Idx] = _concentration.Value;
                double dose = 0.0;
                // Step 0 starts the dose at zero.
                if (Idx > 0)
                {
                    double q0 = System.Math.Max(_drRadiation[Idx - 1], 0.0);
                    double q1 = System.Math.Max(_radiation.Value, 0.0);
                    // Radiation is floored at zero for the dose, so a net loss from the wind chill
                    // allowance adds nothing. Each interval adds the mean of the dose rates at its
                    // two ends: if step Idx-1 gives a and step Idx gives b, the total rises by (a
                    // + b) / 2.
                    dose = _drTDU[Idx - 1] + 0.5 * (EngineeringSupport.TDU(q0, _timeStep) + EngineeringSupport.TDU(q1, _timeStep));
                }
                _drTDU[Idx] = dose;
                // The temperature stored here is where CalculateTemperatureInc starts the next
                // step. That makes CalculateTemperatureInc followed by DynamicsGetResults the
                // required order within a step.
                _dynT = _temperature.Value;
                _resultsok = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DynamicsFinish()
        {
            return true;
        }

        /// <summary>
        /// Maps a plot variable name to its dynamic results; null for any other name.
        /// </summary>
        public dnumResultArray GetResults(string PlotVariable)
        {
            switch (PlotVariable)
            {
                case "Radiation":
                    return _drRadiation;
                case "Temperature":
                    return _drTemperature;
                case "Noise":
                    return _drNoise;
                case "NoiseA":
                    return _drNoiseA;
                case "Average Noise":
                    return _drNoiseAvg;
                case "Concentration":
                    return _drConcentration;
                case "TDU":
                // "Thermal Dose" is accepted as another name for the TDU results.
                case "Thermal Dose":
                    return _drTDU;
                default:
                    return null;
            }
        }

        public void CreateDynPlot(C1Chart TheChart)
        {
            TheChart.Reset();
            dnumResultArray res = GetResults(_plotVar.Value);
            // Nothing is drawn without dynamic results or for an unknown plot variable. The chart
            // is still reset.
            if (_numTimeSteps == 0 || res == null)
                return;

            TheChart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
            TheChart.BackColor = Color.White;
            ChartDataSeriesCollection theSeries = TheChart.ChartGroups.Group0.ChartData.SeriesList;
            theSeries.Clear();
            ChartDataSeries theData = theSeries.AddNewSeries();
            theData.Label = _plotVar.Value;
            theData.LineStyle.Color = generics.GetAColor(0);
            theData.SymbolStyle.Shape = SymbolShapeEnum.None;
            theData.PointData.Length = _numTimeSteps;
            theData.LineStyle.Thickness = 2;

            // Both arrays switch to interface units before reading, so the axes show display
            // units.
            _drTime.SetInterfaceUnit();
            res.SetInterfaceUnit();
            int n = 0;
            for (int i = 0; i < _numTimeSteps; i++)
            {
                // Unknown values are left out, and the points that remain are packed from the
                // start.
                if (!generics.IsUnknown(res[i]))
                {
                    theData.X[n] = _drTime[i];
                    theData.Y[n] = res[i];
                    n++;
                }
            }

            Axis theAxis = TheChart.ChartArea.AxisY;
            theAxis.AnnoFormat = FormatEnum.DecimalAutoSignificant;
            theAxis.Text = _plotVar.Value + " - " + res.CurrentUnitText;
            theAxis = TheChart.ChartArea.AxisX;
            theAxis.AnnoFormat = FormatEnum.DecimalAutoSignificant;
            theAxis.Text = "Time - " + _drTime.CurrentUnitText;

            TheChart.Legend.Visible = false;
            TheChart.Header.Text = Name;
            TheChart.Header.Visible = true;
            TheChart.Header.Compass = CompassEnum.North;
            TheChart.Header.Location = new Point(-1, -1);
        }

        #endregion

        #region IO

        public void XmlRead(XElement El)
        {
            try
            {
                _name = El.Attribute("Name").Value;
                _isactive.XmlRead(El, "Active", true, true);
                XElement loc = El.Element("Location");
                if (loc == null)
                    throw new fsexFileException("Unable to find ReceptorPoint:Location");
                // Only the location's name is kept here. It is bound to the case's location in
                // RecallFixUp.
                _locationString = loc.Value;

                XElement det = El.Element("Details");
                if (det == null)
                    throw new fsexFileException("Unable to find ReceptorPoint:Details");
                // Reading with notification makes _orientation follow the stored string.
                _orientationString.XmlReadAndNotify(det, "Orientation", true);
                _localEnvironment.XmlRead(det, "LocalEnvironment", true);
                _colourName = generics.ReadString(det, "Colour", _colourName);
                _emissivity.XmlRead(det, "Emissivity", true);
                _absorbtivity.XmlRead(det, "Absorbtivity", true);
                _massPerUnitArea.XmlRead(det, "MassPerArea", true);
                _cp.XmlRead(det, "MassCp", true);
                _areaRatio.XmlRead(det, "AreaRatio", true);
                _initialTemperature.XmlRead(det, "InitialTemperature", true);

                // Limits are optional in the file, and missing ones stay unknown.
                XElement lim = El.Element("Limits");
                if (lim != null)
                {
                    _maxRadiation.XmlRead(lim, "MaxRadiation", true);
                    _maxAverageNoise.XmlRead(lim, "MaxAverageNoise", true);
                    _maxNoise.XmlRead(lim, "MaxNoise", true);
                    _maxNoiseA.XmlRead(lim, "MaxNoiseA", true);
                    _maxTemperature.XmlRead(lim, "MaxTemperature", true);
                    _observedRadiation.XmlRead(lim, "ObservedRadiation", true);
                }

                _resultsok = generics.ReadBoolean(El, "ResultsOk", false);
                XElement res = El.Element("Results");
                // Results are taken only when the file says they are valid and holds them.
                // Otherwise the point starts without results.
                if (_resultsok && res != null)
                {
                    _radiation.XmlRead(res, "Radiation", false);
                    _averageNoise.XmlRead(res, "AverageNoise", false);
                    _noise.XmlRead(res, "Noise", false);
                    _noiseA.XmlRead(res, "NoiseA", false);
                    _temperature.XmlRead(res, "Temperature", false);
                    _concentration.XmlRead(res, "Concentration", false);
                    XmlReadWindRose(El.Element("WindRose"));
                    XmlReadDynamics(El.Element("Dynamics"));
                }
                else
                {
                    _resultsok = false;
                }

                // Plot options and the layout file are read even when there are no results.
                XElement plot = El.Element("WindRosePlot");
                if (plot != null)
                    _plotOption.XmlRead(plot, fswFlaresim.UnitMgr.Radiation, 0, 1.0e9);
                XElement rep = El.Element("GraphicReport");
                if (rep != null)
                    _layoutFile.XmlRead(rep, "LayoutFile", true);
            }
            catch (fsexFlaresimException ex)
            {
                // File errors keep their own message. Any other error is wrapped as a reading
                // error.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Receptor Point", ex);
            }
        }

        private void XmlReadWindRose(XElement El)
        {
            if (El == null)
                return;
            XElement wra = El.Element("SpeedArray");
            if (wra != null)
            {
                // The speed count sizes the array before the items fill it by their S and D
                // indices.
                _numWRA = generics.ExtendedExtractInt(wra.Attribute("NumSpeeds").Value);
                _wraResults = NewWRArrays(_numWRA, 16);
                foreach (XElement r in wra.Elements("WR"))
                    ReadWRItem(_wraResults, r, generics.ExtendedExtractInt(r.Attribute("S").Value), generics.ExtendedExtractInt(r.Attribute("D").Value));
                _hasWRA = true;
            }
            XElement wrd = El.Element("SpeedByDirection");
            if (wrd != null)
            {
                _wrdResults = NewWRArrays(16, 0);
                foreach (XElement r in wrd.Elements("WR"))
                    ReadWRItem(_wrdResults, r, generics.ExtendedExtractInt(r.Attribute("D").Value), -1);
                _hasWRD = true;
            }
        }

        /// <summary>
        /// The attribute names of the six wind rose results in the file. Their order is the result
        /// index order.
        /// </summary>
        private static readonly string[] sWRTags = { "R", "T", "N", "NA", "AN", "V" };

        private void ReadWRItem(dnumResultArray[] Res, XElement R, int I, int J)
        {
            for (int k = 0; k < NUMWRRESULTS; k++)
            {
                double v = generics.ReadFileDbl(R.Attribute(sWRTags[k]).Value);
                if (J < 0)
                    Res[k][I] = v;
                else
                    Res[k][I, J] = v;
            }
        }

        private void XmlReadDynamics(XElement El)
        {
            if (El == null)
                return;
            _numTimeSteps = generics.ExtendedExtractInt(El.Attribute("NumTimeSteps").Value);
            _timeStep = generics.ExtendedExtractDbl(El.Attribute("TimeStep").Value);
            _plotVar.XmlRead(El, "PlotVariable", true);
            dnumResultArray[] arrays = { _drTime, _drRadiation, _drTemperature, _drNoise, _drNoiseA, _drNoiseAvg, _drConcentration, _drTDU };
            foreach (dnumResultArray a in arrays)
                a.ReDim(_numTimeSteps);
            // Items are matched to time steps in file order.
            IEnumerable<XElement> items = El.Elements("DynRes");
            // Each time step must have exactly one DynRes element.
            if (items.Count() != _numTimeSteps)
                throw new fsexFileException("Inconsistency reading receptor point dynamic results");
            // Same tags and array order as XmlSaveDynamics. Both lists must change together.
            string[] tags = { "T", "R", "Temp", "N", "NA", "AN", "C", "TDU" };
            int i = 0;
            foreach (XElement item in items)
            {
                for (int k = 0; k < arrays.Length; k++)
                    arrays[k][i] = generics.ReadFileDbl(item.Attribute(tags[k]).Value);
                i++;
            }
        }

        /// <summary>
        /// Binds the location read by name and takes ownership of it; the case-study lists are
        /// rebuilt to refer to it.
        /// </summary>
        public void RecallFixUp()
        {
            if (_locationString == "")
                throw new fsexFileException(string.Format("Fixup error in Receptor Point {0}: location undefined", _name));
            fswLocation loc = GetCase().Locations.GetPointName(_locationString);
            if (loc == null)
                throw new fsexFileException(string.Format("Fixup error in Receptor Point {0} referencing {1}", _name, _locationString));
            _location = loc;
            // The location was read with its own owner. From here, the point owns it.
            _location.ResetOwner(this);
            // Absolute coordinates are calculated here so that PreCalculate finds them ready.
            _location.CalculateAbsCoordinates(false);
            _expertMode.CalculationValue = GetCase().CalcOptions.ExpertMode.Value;
            _localEnvironment.SetObjectChoices("Global");
            // The wrappers built in the constructor refer to the constructor's location, so they
            // are rebuilt for the bound one.
            InitialiseCaseStudy();
        }

        /// <summary>
        /// FolderName is where the wind rose plot image is written, next to the case file.
        /// </summary>
        public void XmlSave(string FolderName, XElement caseEl)
        {
            try
            {
                XElement El = new XElement("ReceptorPoint", new XAttribute("Name", _name));
                _isactive.XmlSave(El, "Active");
                El.Add(new XElement("Location", _location.Name));

                XElement det = new XElement("Details");
                _orientationString.XmlSave(det, "Orientation");
                _localEnvironment.XmlSave(det, "LocalEnvironment");
                det.Add(new XElement("Colour", _colourName));
                _emissivity.XmlSave(det, "Emissivity");
                _absorbtivity.XmlSave(det, "Absorbtivity");
                _massPerUnitArea.XmlSave(det, "MassPerArea");
                _cp.XmlSave(det, "MassCp");
                _areaRatio.XmlSave(det, "AreaRatio");
                _initialTemperature.XmlSave(det, "InitialTemperature");
                El.Add(det);

                XElement lim = new XElement("Limits");
                _maxRadiation.XmlSave(lim, "MaxRadiation");
                _maxAverageNoise.XmlSave(lim, "MaxAverageNoise");
                _maxNoise.XmlSave(lim, "MaxNoise");
                _maxNoiseA.XmlSave(lim, "MaxNoiseA");
                _maxTemperature.XmlSave(lim, "MaxTemperature");
                _observedRadiation.XmlSave(lim, "ObservedRadiation");
                El.Add(lim);

                generics.SaveBoolean(El, "ResultsOk", _resultsok);
                // Results go out only while valid, matching XmlRead, which reads them only when
                // ResultsOk is true.
                if (_resultsok)
                {
                    XElement res = new XElement("Results");
                    _radiation.XmlSave(res, "Radiation");
                    _averageNoise.XmlSave(res, "AverageNoise");
                    _noise.XmlSave(res, "Noise");
                    _noiseA.XmlSave(res, "NoiseA");
                    _temperature.XmlSave(res, "Temperature");
                    _concentration.XmlSave(res, "Concentration");
                    El.Add(res);
                    XmlSaveWindRose(El, FolderName);
                    XmlSaveDynamics(El);
                }

                // Plot options and layout are saved with or without results.
                XElement plot = new XElement("WindRosePlot");
                _plotOption.XmlSave(plot);
                El.Add(plot);
                XElement rep = new XElement("GraphicReport");
                _layoutFile.XmlSave(rep, "LayoutFile");
                El.Add(rep);

                caseEl.Add(El);
            }
            catch (fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving Receptor Point", ex);
            }
        }

        private void XmlSaveWindRose(XElement El, string FolderName)
        {
            if (!_hasWRA && !_hasWRD)
                return;
            XElement wr = new XElement("WindRose");
            if (_hasWRA)
            {
                XElement wra = new XElement("SpeedArray", new XAttribute("NumSpeeds", _numWRA));
                for (int i = 0; i < _numWRA; i++)
                    for (int j = 0; j < 16; j++)
                        wra.Add(WRItem(_wraResults, i, j, new XAttribute("S", i), new XAttribute("D", j)));
                wr.Add(wra);
            }
            if (_hasWRD)
            {
                XElement wrd = new XElement("SpeedByDirection");
                for (int j = 0; j < 16; j++)
                    wrd.Add(WRItem(_wrdResults, j, -1, new XAttribute("D", j)));
                wr.Add(wrd);
            }
            El.Add(wr);

            // The plot image goes beside the case, as the grids' charts do.
            string plotName = "WRChart " + generics.CheckName(Name) + ".jpg";
            // When plotting fails, an error graphic is written under the same name, so the
            // WindRoseChart entry below always names a written file.
            if (!Flaresim.FlaresimImage.fswPlotGen.GenPolarPlot(this, FolderName + "\\" + plotName))
                Flaresim.FlaresimImage.fswPlotGen.CreateErrorGraphic("Wind Rose Plot", FolderName + "\\" + plotName);
            El.Add(new XElement("WindRoseChart", plotName));
        }

        private XElement WRItem(dnumResultArray[] Res, int I, int J, params XAttribute[] Index)
        {
            XElement item = new XElement("WR", Index);
            for (int k = 0; k < NUMWRRESULTS; k++)
            {
                // The file holds calculation units whatever units are shown on screen.
                Res[k].SetToCalculationUnit();
                item.Add(new XAttribute(sWRTags[k], generics.SaveFileValue(J < 0 ? Res[k][I] : Res[k][I, J])));
            }
            return item;
        }

        private void XmlSaveDynamics(XElement El)
        {
            // With no dynamic run there is nothing to write. XmlReadDynamics then finds no
            // Dynamics element.
            if (_numTimeSteps == 0)
                return;
            XElement dyn = new XElement("Dynamics",
                new XAttribute("NumTimeSteps", _numTimeSteps),
                new XAttribute("TimeStep", generics.SaveFileValue(_timeStep)));
            _plotVar.XmlSave(dyn, "PlotVariable");
            dnumResultArray[] arrays = { _drTime, _drRadiation, _drTemperature, _drNoise, _drNoiseA, _drNoiseAvg, _drConcentration, _drTDU };
            // Must match the tags read in XmlReadDynamics, in the same order.
            string[] tags = { "T", "R", "Temp", "N", "NA", "AN", "C", "TDU" };
            foreach (dnumResultArray a in arrays)
                a.SetToCalculationUnit();
            for (int i = 0; i < _numTimeSteps; i++)
            {
                XElement item = new XElement("DynRes");
                for (int k = 0; k < arrays.Length; k++)
                    item.Add(new XAttribute(tags[k], generics.SaveFileValue(arrays[k][i])));
                dyn.Add(item);
            }
            El.Add(dyn);
        }

        #endregion

        #region Case study

        public List<csVarWrapper> GetInputVars { get { return _csInputVars; } }
        public List<csVarWrapper> GetInputRangeVars { get { return _csInputRangeVars; } }
        public List<csVarWrapper> GetResultVars { get { return _csResultVars; } }
        public List<csActionOption> GetActionOptions { get { return _csActionOptions; } }
        public string SortOrder { get { return _sortOrder; } }

        /// <summary>
        /// "ByAlpha" or "ByIndex"; anything else sorts by index.
        /// </summary>
        public void Sort(string SortType)
        {
            // Asking for the present order does nothing.
            if (SortType == _sortOrder)
                return;
            IComparer<csVarWrapper> cmp = SortType == "ByAlpha" ? (IComparer<csVarWrapper>)new csWrapperCompare() : new csWrapperCompareIdx();
            _csInputVars.Sort(cmp);
            _csInputRangeVars.Sort(cmp);
            _csResultVars.Sort(cmp);
            // Any type other than "ByAlpha" is stored as "ByIndex".
            _sortOrder = SortType == "ByAlpha" ? "ByAlpha" : "ByIndex";
        }

        /// <summary>
        /// The wrappers refer to the live values, the location's included, so this runs again
        /// once the location is bound after a recall.
        /// </summary>
        public void InitialiseCaseStudy()
        {
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();

            // The numbers give the "ByIndex" order.
            _csInputVars.Add(new csVarWrapper("Active", _isactive, 1));
            _csInputVars.Add(new csVarWrapper("Location Northing", _location.X, 2));
            _csInputVars.Add(new csVarWrapper("Location Easting", _location.Y, 3));
            _csInputVars.Add(new csVarWrapper("Location Elevation", _location.Z, 4));
            _csInputVars.Add(new csVarWrapper("Emissivity", _emissivity, 5));
            _csInputVars.Add(new csVarWrapper("Absorbtivity", _absorbtivity, 6));
            _csInputVars.Add(new csVarWrapper("Mass Per Area", _massPerUnitArea, 7));
            _csInputVars.Add(new csVarWrapper("Mass Cp", _cp, 8));
            _csInputVars.Add(new csVarWrapper("Area Ratio", _areaRatio, 9));
            _csInputVars.Add(new csVarWrapper("Initial Temperature", _initialTemperature, 10));
            _csInputVars.Add(new csVarWrapper("Max Radiation", _maxRadiation, 11));
            _csInputVars.Add(new csVarWrapper("Max Average Noise", _maxAverageNoise, 12));
            _csInputVars.Add(new csVarWrapper("Max Noise", _maxNoise, 13));
            _csInputVars.Add(new csVarWrapper("Max Noise A", _maxNoiseA, 14));
            _csInputVars.Add(new csVarWrapper("Max Temperature", _maxTemperature, 15));
            _csInputVars.Add(new csVarWrapper("Observed Radiation", _observedRadiation, 16));
            _csInputVars.Add(new csVarWrapper("Orientation", _orientationString, 17, true, false));
            _csInputVars.Add(new csVarWrapper("Local Environment", _localEnvironment, 18));

            _csResultVars.Add(new csVarWrapper("Radiation", _radiation, 1));
            _csResultVars.Add(new csVarWrapper("Average Noise", _averageNoise, 2));
            _csResultVars.Add(new csVarWrapper("Noise", _noise, 3));
            _csResultVars.Add(new csVarWrapper("Noise A", _noiseA, 4));
            _csResultVars.Add(new csVarWrapper("Temperature", _temperature, 5));
            _csResultVars.Add(new csVarWrapper("Concentration", _concentration, 6));

            // The range list is built from the sorted inputs, so it starts in alphabetical order
            // too.
            _csInputVars.Sort(new csWrapperCompare());
            _csResultVars.Sort(new csWrapperCompare());
            foreach (csVarWrapper cs in _csInputVars)
            {
                // Only doubles can take a range.
                if (cs.VarType == csVarTypeEnum.csvtDNum)
                    _csInputRangeVars.Add(cs);
            }
            _sortOrder = "ByAlpha";
            InitialiseActions();
        }

        private static void InitialiseActions()
        {
            // The action list is static and shared by all points, so it is built only once.
            if (_csActionOptions == null)
            {
                _csActionOptions = new List<csActionOption>();
                _csActionOptions.Add(new csActionOption("Save Plot", "Wind Rose", "jpg|bmp|png|emf|pdf"));
                _csActionOptions.Add(new csActionOption("Save Point Summary Table", "Summary", "xls|csv|txt"));
            }
        }

        /// <summary>
        /// A root ending in a backslash is a folder; otherwise "_" joins it as a file-name prefix.
        /// </summary>
        public void RunAction(string SaveRoot, csAction TheAction)
        {
            // For example, "Study" with file name "Wind Rose" and option "png" gives "Study_Wind
            // Rose.png". A root ending in a backslash gives a file in that folder instead.
            string Path = SaveRoot.EndsWith("\\") ? SaveRoot : SaveRoot + "_";
            switch (TheAction.Action)
            {
                case "Save Plot":
                    // Without wind rose results, no plot file is written.
                    if (_hasWRA || _hasWRD)
                        Flaresim.FlaresimImage.fswPlotGen.GenPolarPlot(this, Path + TheAction.FileName + "." + TheAction.Option);
                    break;
                case "Save Point Summary Table":
                    GetCase().RPoints.CSSaveSummary(Path, TheAction);
                    break;
            }
        }

        #endregion
    }
}
