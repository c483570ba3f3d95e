/*
 * Holds one Gaussian dispersion study for a case: the source type (combustion gas or flared
 * fluid), the pollutants to track, and either a northing/easting grid for contours or a single
 * downwind line. Calculate builds one DispersionCalc per tip that is active for calculation, then
 * sums the concentration from every calculator at each grid cell or line point into _plotResults
 * or into per-pollutant line arrays listed in _results. Settings are value objects whose change
 * callbacks (NotifySourceType, NotifyCalcType, NotifyExternalFile, NotifyReferencePoint) keep the
 * enum fields, the pollutant table and the overlay image in step. A saved study is restored by
 * XmlRead followed by RecallFixUp and written by XmlSave. The remaining methods export contours to
 * CSV, XML or a layer script and serve the isopleth and case study interfaces.
 */
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Flaresim.Engineering;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimImage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Flaresim
{
    public class fswGDisp :
        fswObj,
        IGraphics,
        IIsopleth,
        ICaseStudy
    {
        /// <summary>
        /// One row of the pollutant table: a name, a mass-concentration limit that this class
        /// creates with value 0 and bounds 0 to 1, and a flag marking the pollutant as selected.
        /// Contour mode needs exactly one selected row; line mode needs one or more.
        /// </summary>
        public class PolLimit
        {
            public string Pollutant { get; set; }
            public dimnumber Limit { get; set; }
            public boolvalue UseLimit { get; set; }
        }

        /// <summary>
        /// Pairs a pollutant name with its computed concentrations. In contour mode this is a
        /// two-dimensional grid and is the same instance as _plotResults; in line mode each
        /// pollutant gets its own one-dimensional array.
        /// </summary>
        public class DispResults
        {
            public string PolName { get; set; }
            public dnumResultArray Results { get; set; }
        }

        /// <summary>
        /// Shared by all instances and only ever incremented, so each dispersion created in the
        /// process gets a distinct key, even after others have been deleted.
        /// </summary>
        static int _createCount = 0;

        #region Instance variables

        /// <summary>
        /// Data window, created on first use by ViewData and dropped by Delete; UpdateView
        /// refreshes it only while it is visible and not minimised.
        /// </summary>
        viewGDisp _gDispView = null;
        viewIsoCustomise2 _isoCustomise = null;
        viewIsoZoom2 _isoZoom = null;
        /// <summary>
        /// Graphic report window; ShowGraphicReport closes any existing one before opening a new
        /// one, and ClosedGraphicReport clears the reference.
        /// </summary>
        viewGraphicReport2 _gReportView = null;

        /// <summary>
        /// One calculator per tip that was active for calculation and initialised successfully
        /// during the last Calculate; CalcContours and CalcLine add up the contributions of every
        /// entry at each point.
        /// </summary>
        List<DispersionCalc> _dcList;

        //priority plot variables
        string _sortOrder = "ByIndex";

        //update variables
        fswIsoPlotOptions _plotOptions;
        /// <summary>
        /// Built over the northing and easting axes and _plotResults; SetupPlotTable points it at
        /// the new array whenever it has to replace _plotResults.
        /// </summary>
        contour _contour;               //contour plot results

        //plot information
        fswGridAxis _plotAxis1 = null;        //for the final contour plot, x axis
        /// <summary>
        /// The plot axes are separate copies of the grid axes, refreshed by UpdatePlotDims whenever
        /// a grid axis value changes; the isopleth interface hands these out through GetPlotAxis1
        /// and GetPlotAxis2.
        /// </summary>
        fswGridAxis _plotAxis2 = null;        //for the final contour plot, y axis

        //dispersion details        
        globals.fswDispSourceType _dispSource;
        /// <summary>
        /// Text form of _dispSource with the choices "CombustionGas" and "FlaredFluid";
        /// NotifySourceType maps a change back onto the enum.
        /// </summary>
        stringvalue _sourceTypeString;

        globals.fswDispCalcType _dispType;
        /// <summary>
        /// Text form of _dispType with the choices "Contour" and "DownwindLine"; NotifyCalcType
        /// maps a change back onto the enum.
        /// </summary>
        stringvalue _calcTypeString;

        /// <summary>
        /// Elevation used as the evaluation height in both contour and line calculations, a length
        /// bounded to -10000..10000.
        /// </summary>
        dimnumber _offset;              //offset (height) from 0
        fswGridAxis _axisN;             //northing axis
        fswGridAxis _axisE;             //easting axis
        /// <summary>
        /// Created without change callbacks, so editing the downwind axis does not touch the plot
        /// axes; it is only used by line mode.
        /// </summary>
        fswGridAxis _axisDW;            //down wind distance axis

        /// <summary>
        /// Rebuilt by LoadPollutantLimits from fluid compositions and combustion products. The
        /// position in this list is the index used by GetPollutantName, GetPollutantUse and
        /// SetPollutantUse.
        /// </summary>
        List<PolLimit> _polLimits;      //list of pollutants

        /// <summary>
        /// Null stands for the case origin. NotifyTipOrigin resolves it from _originTipString by
        /// name, and DeletedObject resets it when its tip is removed.
        /// </summary>
        fswTip _originTip;              //tip used to define the line origin
        stringvalue _originTipString;   //origin for downwind plot

        /// <summary>
        /// Grid of northing point count by easting point count; in contour mode the single
        /// DispResults entry holds this same instance.
        /// </summary>
        dnumResultArray _plotResults;   //the concentrations for each calculation

        /// <summary>
        /// Changing it through ResultDisplay refreshes the whole view; NotifyCalcType sets it back
        /// to 0 directly.
        /// </summary>
        int _resultDisplay;

        /// <summary>
        /// Cleared by Calculate and ClearResults and refilled by Calculate or XmlRead.
        /// </summary>
        List<DispResults> _results;     //results for each selected pollutant

        #endregion

        #region Constructor

        /// <summary>
        /// Sets up every value object with defaults and change callbacks, builds the pollutant
        /// table from the case, sizes the result grid from the northing and easting point counts
        /// and marks the case dirty. The overlay and graphic report fields are declared further
        /// down the class but are created here, before anything reads them.
        /// </summary>
        public fswGDisp(fswObj TheCase)
            : base(TheCase)
        {
            _createCount++;
            // The key uses the running count, while the display name comes from the collection, so
            // the two can differ.
            _key = "Dispersion " + _createCount.ToString();
            _name = GetCase().GDispersions.GetNewName();

            _dispSource = globals.fswDispSourceType.dstCombGas;

            // The second argument lists the allowed values separated by '|'; NotifySourceType
            // fires when the value changes.
            _sourceTypeString = new stringvalue(this, "CombustionGas", "CombustionGas|FlaredFluid", NotifySourceType);

            _dispType = globals.fswDispCalcType.dctContour;
            _calcTypeString = new stringvalue(this, "Contour", "Contour|DownwindLine", NotifyCalcType);

            _polLimits = new List<PolLimit>();
            // Called only after _polLimits exists and _dispSource is set, because combustion
            // products are added only for combustion-gas sources.
            LoadPollutantLimits();

            unitmanagermain theUnits = fswFlaresim.UnitMgr;

            // Offset starts at zero, bounded to plus or minus 10000.
            _offset = new dimnumber(this, theUnits.Length, 0, -10000, 10000);

            // The grid axes call PlotDimUpdate for number changes and PlotDimUpdateI for integer
            // point-count changes; both mirror the axes into the plot axes.
            _axisN = new fswGridAxis(this, PlotDimUpdate, PlotDimUpdateI);
            _axisN.Title = "Northing";

            _axisE = new fswGridAxis(this, PlotDimUpdate, PlotDimUpdateI);
            _axisE.Title = "Easting";

            _axisDW = new fswGridAxis(this);
            _axisDW.Title = "Downwind";
            // The downwind axis defaults to 100 to 1000 over 37 points, a step of (1000 - 100) /
            // (37 - 1) = 25, with both ends bounded to 100..20000.
            _axisDW.MinValue.Value = 100;
            _axisDW.MinValue.Lower = 100;
            _axisDW.MinValue.Upper = 20000;
            _axisDW.MaxValue.Value = 1000;
            _axisDW.MaxValue.Lower = 100;
            _axisDW.MaxValue.Upper = 20000;
            _axisDW.NumPoints.Value = 37;

            _originTip = null;
            // Choices are the case tips plus an "Origin" entry, which leaves _originTip null.
            _originTipString = new stringvalue(this, "Origin", GetCase().Tips, NotifyTipOrigin);
            _originTipString.SetObjectChoices("Origin");

            // Plot axes are created without change callbacks and start as copies of the grid axes.
            _plotAxis1 = new fswGridAxis(this, false);
            _plotAxis1.Copy(_axisN);

            _plotAxis2 = new fswGridAxis(this, false);
            _plotAxis2.Copy(_axisE);

            // Initial colours come from preferences slot 4; SetupPlotTable later switches to slot
            // 6 for trace volume fraction, or back to 4 for mass concentration, whenever the
            // result quantity changes.
            _plotOptions = new fswIsoPlotOptions(this, fswFlaresim.Preferences.PlotOptions[4]);

            // This must exist before SetupPlotTable runs, because SetupPlotTable calls
            // InVolumeConc to choose the result quantity.
            _gaussianDispersionDisplay = new stringvalue(this, "Mass Concentration", "Mass Concentration|Trace Volume Fraction");

            //result display: 0 for results not shown, 1 for results shown
            _resultDisplay = 0;

            _dcList = new List<DispersionCalc>();

            // Creates _plotResults. _contour is still null at this point, so the rebind inside
            // SetupPlotTable is skipped.
            SetupPlotTable(_axisN.NumPoints.Value, _axisE.NumPoints.Value);

            _results = new List<DispResults>();
            // Built after SetupPlotTable so that it receives a non-null result array.
            _contour = new contour(_axisN, _axisE, _plotResults, _plotOptions);

            //intialise the olay variables
            _olayFileAxis1 = new fswGridAxis(this, false);
            // Overlay axes copy the grid layout, but their limits are set to UNKNOWN so
            // OverlayIsDimensioned reports false until an image is placed.
            _olayFileAxis1.Copy(_axisN);
            _olayFileAxis1.MinValue.Value = Constants.Defines.UNKNOWN;
            _olayFileAxis1.MaxValue.Value = Constants.Defines.UNKNOWN;

            _olayFileAxis2 = new fswGridAxis(this, false);
            _olayFileAxis2.Copy(_axisE);
            _olayFileAxis2.MinValue.Value = Constants.Defines.UNKNOWN;
            _olayFileAxis2.MaxValue.Value = Constants.Defines.UNKNOWN;

            // Overlay offsets from the reference location, each bounded to plus or minus 5000.
            _olayFileOffset1 = new dimnumber(this, theUnits.Length, 0, -5000, 5000);
            _olayFileOffset2 = new dimnumber(this, theUnits.Length, 0, -5000, 5000);
            // Reference location for the overlay, chosen from the case locations;
            // NotifyReferencePoint resolves the chosen name into _olayReferenceLocation.
            _olayReferenceLocationString = new stringvalue(this, "Origin", GetCase().Locations, NotifyReferencePoint);
            _olayReferenceLocationString.SetObjectChoices();
            // Setting the file name fires NotifyExternalFile, which resets the overlay placement
            // and loads the image.
            _olayExternalFile = new stringvalue(this, "", NotifyExternalFile);

            // A change to either flag only refreshes the data view.
            _olayUseExternalFile = new boolvalue(this, true, UpdateDataView, false);
            _showOverlay = new boolvalue(this, true, UpdateDataView);
            _flaresimOverlayName = new stringvalue(this, "");

            _layoutFile = new stringvalue(this, fswFlaresim.Preferences.GraphLayout);
            // Each choice carries a label and a code separated by ';', and the entries are
            // separated by '|'; the default is B-Spline.
            _GRContourOption = new stringvalue(this, "B-Spline", "Linear;0|Cubic;1|B-Spline;2");
            _useLayoutOpts = new boolvalue(this, false);

            _labelIsos = new boolvalue(this, false);

            // A new dispersion counts as an unsaved change to the case.
            GetCase().IsDirty = true;

            // Registers the case study variables and builds the shared action list if it does not
            // exist yet.
            InitialiseCaseStudy();
        }

        /// <summary>
        /// Duplicates another dispersion's settings into this one. Choice strings carry both value
        /// and status, pollutant rows are rebuilt as new value objects owned by this instance, and
        /// the overlay image is recreated from the source's image. Results, calculators and views
        /// are not copied, so the copy starts without results.
        /// </summary>
        public void Copy(fswGDisp Source)
        {
            _dispSource = Source.SourceType;
            _sourceTypeString.CopyValueAndStatus(Source.SourceTypeString);

            _dispType = Source.CalcType;
            _calcTypeString.CopyValueAndStatus(Source.CalcTypeString);

            _polLimits.Clear();
            // Rows are recreated rather than shared, so edits to the copy leave the source's value
            // objects untouched; a null limit in the source stays null, and only the limit's
            // number is carried over.
            foreach (PolLimit polLimit in Source.Pollutants)
            {
                PolLimit newLimit = new PolLimit();
                newLimit.Pollutant = polLimit.Pollutant;
                if (polLimit.Limit != null)
                    newLimit.Limit = new dimnumber(this,
                        fswFlaresim.UnitMgr.MassConc, polLimit.Limit.Value, 0, 1);
                newLimit.UseLimit = new boolvalue(this, polLimit.UseLimit.Value);
                _polLimits.Add(newLimit);
            }

            // Only the number is copied here, whereas most other settings are copied with their
            // status.
            _offset.Value = Source.Offset.Value;
            _axisN.Copy(Source.AxisNorthing);
            _axisE.Copy(Source.AxisEasting);
            _axisDW.Copy(Source.AxisDownWind);

            _originTipString.CopyValueAndStatus(Source.LineOriginString);
            // Resolves _originTip from the copied name so that the tip reference matches the
            // string.
            NotifyTipOrigin(_originTipString);

            _plotAxis1.Copy(Source.PlotAxis1);
            _plotAxis2.Copy(Source.PlotAxis2);
            _plotOptions.CopyOptDetails(Source.PlotOptions);

            _olayFileAxis1.Copy(Source.OlayFileAxis1);
            _olayFileAxis2.Copy(Source.OlayFileAxis2);
            _olayFileOffset1.CopyValueAndStatus(Source.OlayFileOffset1);
            _olayFileOffset2.CopyValueAndStatus(Source.OlayFileOffset2);

            _olayReferenceLocationString.CopyValueAndStatus(Source.OlayReferenceLocationString);
            _olayReferenceLocation = Source._olayReferenceLocation;
            _olayExternalFile.CopyValueAndStatus(Source.ExternalFile);
            _olayUseExternalFile.CopyValueAndStatus(Source.UseExternalFile);

            _showOverlay.CopyValueAndStatus(Source.ShowOverlay);
            _flaresimOverlayName.CopyValueAndStatus(Source.FlaresimOverlayName);
            if (Source._olayImage != null)
                _olayImage = fswGraphics.CreateImage(this, Source._olayImage);
            if (_olayImage != null)
                _olayImage.Copy(Source._olayImage);

            _layoutFile.CopyValueAndStatus(Source.LayoutFile);
            GRContourOption.CopyValueAndStatus(Source.GRContourOption);
            _useLayoutOpts.CopyValueAndStatus(Source.GRUseLayoutFile);
            _labelIsos.CopyValueAndStatus(Source.GRLabelIsopleths);
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Rejects input that fails validation against the characters "@()" or the 150-character
        /// limit, then normalises it with CheckName. If the result equals, ignoring case, the name
        /// of any dispersion in the case (this one included), the call returns silently, so a
        /// change of letter case alone is also ignored. Otherwise the name changes, the data view
        /// refreshes and the case is told about the rename.
        /// </summary>
        public override void SetName(String Value)
        {
            //validate the input
            if (!generics.ValidateUserInput(Value, "@()", 150))
                return;

            //make sure the name is clean
            string CheckForm = generics.CheckName(Value);

            //check to see if the new name already exists
            foreach (fswGDisp disp in GetCase().GDispersions)
            {
                if (disp.Name.ToLower() == CheckForm.ToLower())
                    return;
            }

            _name = CheckForm;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            GetCase().RenameItem(this);
        }

        /// <summary>
        /// Validates the inputs needed by the current calculation type and stops at the first
        /// problem. It sets Status to a short message and, when WriteStatus is true, also adds an
        /// error naming this dispersion to the case. Contour needs known point counts, minima and
        /// maxima on both grid axes, a known offset and exactly one selected pollutant. Line needs
        /// the same for the downwind axis and at least one selected pollutant. Any other
        /// calculation type passes without checks.
        /// </summary>
        public override bool IsReady(bool WriteStatus)
        {
            bool retval = true;

            if (_dispType == globals.fswDispCalcType.dctContour)
            {
                //require the grid information
                if (_axisN.NumPoints.IsUnknown)
                {
                    Status = _axisN.Title + ":Unknown Number of Points";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Number of Points",
                                Name, _axisN.Title)));
                    return false;
                }
                if (_axisN.MinValue.IsUnknown)
                {
                    Status = _axisN.Title + ":Unknown Minimum";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Minimum",
                                Name, _axisN.Title)));
                    return false;
                }
                if (_axisN.MaxValue.IsUnknown)
                {
                    Status = _axisN.Title + ":Unknown Maximum";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Maximum",
                                Name, _axisN.Title)));
                    return false;
                }
                if (_axisE.NumPoints.IsUnknown)
                {
                    Status = _axisE.Title + ":Unknown Number of Points";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Number of Points",
                                Name, _axisE.Title)));
                    return false;
                }
                if (_axisE.MinValue.IsUnknown)
                {
                    Status = _axisE.Title + ":Unknown Minimum";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Minimum",
                                Name, _axisE.Title)));
                    return false;
                }
                if (_axisE.MaxValue.IsUnknown)
                {
                    Status = _axisE.Title + ":Unknown Maximum";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Maximum",
                                Name, _axisE.Title)));
                    return false;
                }

                if (_offset.IsUnknown)
                {
                    Status = "Unknown Offset ";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}:Unknown Offset", Name)));
                    return false;
                }

                int Nominated = 0;
                foreach (PolLimit polLim in _polLimits)
                {
                    if (polLim.UseLimit.Value)
                        Nominated++;
                }

                // Exactly one is required: zero or two selected pollutants both fail, because a
                // contour grid holds a single pollutant.
                if (Nominated != 1)
                {
                    Status = "Require One Selected Pollutant";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}:Require One Selected Pollutant", Name)));
                    return false;
                }
            }
            else if (_dispType == globals.fswDispCalcType.dctLine)
            {
                //require the grid information
                if (_axisDW.NumPoints.IsUnknown)
                {
                    Status = _axisDW.Title + ":Unknown Number of Points";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Number of Points",
                                Name, _axisDW.Title)));
                    return false;
                }
                if (_axisDW.MinValue.IsUnknown)
                {
                    Status = _axisDW.Title + ":Unknown Minimum";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Minimum",
                                Name, _axisDW.Title)));
                    return false;
                }
                if (_axisDW.MaxValue.IsUnknown)
                {
                    Status = _axisDW.Title + ":Unknown Maximum";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}, {1}:Unknown Maximum",
                                Name, _axisDW.Title)));
                    return false;
                }

                if (_offset.IsUnknown)
                {
                    Status = "Unknown Offset ";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}:Unknown Offset", Name)));
                    return false;
                }

                int Nominated = 0;
                foreach (PolLimit polLim in _polLimits)
                {
                    if (polLim.UseLimit.Value)
                        Nominated++;
                }

                // Line mode draws one curve per selected pollutant, so any count above zero is
                // accepted.
                if (Nominated == 0)
                {
                    Status = "Require Selected Pollutant(s)";

                    if (WriteStatus)
                        GetCase().AddErrorMessage(new fswError(
                            fswErrorEnum.eError,
                            string.Format("{0}:Require Selected Pollutant(s)", Name)));
                    return false;
                }
            }

            // Reached only when every check for the chosen type has passed.
            return retval;
        }

        /// <summary>
        /// Deactivating discards the results and the owner's results; CalcCount then returns 0
        /// while this dispersion stays inactive.
        /// </summary>
        public override void Ignore()
        {
            _isactive.Value = false;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Activating also discards results, so the case has to recalculate before anything is
        /// shown.
        /// </summary>
        public override void Activate()
        {
            _isactive.Value = true;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Hides the data window and closes the report window, then removes this item from the
        /// case's dispersion collection by key before the base deletion runs.
        /// </summary>
        public override void Delete()
        {
            if (_gDispView != null)
            {
                _gDispView.Hide();
                _gDispView = null;
            }

            if (_gReportView != null)
            {
                _gReportView.Close();
                _gReportView = null;
            }

            GetCase().GDispersions.Remove(Key);
            base.Delete();
        }

        /// <summary>
        /// Creates the data window on first use. When an existing window is hidden or minimised,
        /// all four sections are refreshed before it is shown, because UpdateView skips windows in
        /// that state.
        /// </summary>
        public override Control ViewData()
        {
            if (_gDispView == null)
            {
                _gDispView = new viewGDisp(this);
                _fswView = _gDispView;
            }
            else
            {
                if (!_gDispView.Visible || _gDispView.WindowState == FormWindowState.Minimized)
                {
                    _gDispView.UpdateReferences();
                    _gDispView.UpdateData();
                    _gDispView.UpdateResults();
                    _gDispView.UpdateStatus();
                }
            }

            _gDispView.Show();

            return _fswView;
        }

        /// <summary>
        /// Does nothing while the case is calculating. The data window is refreshed only when
        /// visible and not minimised, section by section as Scope selects (uvAll covers every
        /// section). The report window is redrawn on result changes whenever it exists.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (GetCase().IsCalculating)
                return;

            if (_gDispView != null
                && _gDispView.Visible
                && _gDispView.WindowState != FormWindowState.Minimized)
            {
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences)
                    _gDispView.UpdateReferences();

                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
                    _gDispView.UpdateData();

                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
                    _gDispView.UpdateResults();

                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
                    _gDispView.UpdateStatus();
            }
            if (_gReportView != null)
            {
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
                    _gReportView.RefreshGraphicReport();
            }
        }

        /// <summary>
        /// Skipped while the case is recalling a file. Results are dropped only while they are
        /// marked as ok, so repeated calls do not clear them again. With Local set, the result grid
        /// is resized to the current axes, status refreshes go to this view, the dispersion list
        /// and the owner, and the owner is asked to clear its own results with Local false.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall)
                return;

            if (_resultsok)
            {
                _resultsok = false;
                _dcList.Clear();
                _plotResults.ClearResults();
                _results.Clear();
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            }

            if (Local)
            {
                // The grid is resized even when no results existed, so new point counts are in
                // place before the next calculation.
                SetupPlotTable(_axisN.NumPoints.Value, _axisE.NumPoints.Value);
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                GetCase().GDispersions.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                GetCase().GDispersions.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);

                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        /// <summary>
        /// Reacts to objects added to the case: a new tip refreshes the origin choices, a new
        /// component becomes an unselected pollutant row, and a new stack or reference point
        /// refreshes the overlay reference choices. Types are compared exactly, so derived types do
        /// not match.
        /// </summary>
        public override void AddedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(Flaresim.fswTip))
            {
                _originTipString.SetObjectChoices("Origin");
            }
            else if (TheObj.GetType() == typeof(fswComponent))
            {
                AddPollutant((fswComponent)TheObj);
            }
            else if (TheObj.GetType() == typeof(Flaresim.fswStack)
                || TheObj.GetType() == typeof(Flaresim.fswRPoint))
            {
                _olayReferenceLocationString.SetObjectChoices();
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
        }

        /// <summary>
        /// A deleted tip that was the line origin makes the origin fall back to "Origin". A deleted
        /// component or fluid rebuilds the whole pollutant table, which keeps selections whose
        /// names still exist. For a stack or reference point, the current reference is kept if it
        /// is still offered and otherwise reset to "Origin".
        /// </summary>
        public override void DeletedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(Flaresim.fswTip))
            {
                _originTipString.SetObjectChoices("Origin");

                if ((object)_originTip == TheObj)
                {
                    LineOriginString.Value = "Origin";
                    _originTip = null;
                }

                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
            else if (TheObj.GetType() == typeof(fswComponent) || TheObj.GetType() == typeof(fswFluid))
            {
                LoadPollutantLimits();

                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
            else if (TheObj.GetType() == typeof(Flaresim.fswStack)
                || TheObj.GetType() == typeof(Flaresim.fswRPoint))
            {
                string Chosen = _olayReferenceLocationString.Value;
                _olayReferenceLocationString.SetObjectChoices();

                // An empty string from GetChoice means the previously chosen location is no longer
                // among the choices.
                if (_olayReferenceLocationString.GetChoice(Chosen) == string.Empty)
                    _olayReferenceLocationString.ValidateString("Origin", false);

                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }

        /// <summary>
        /// Keeps the displayed names in step after a rename. The origin string is rewritten from
        /// the current tip's name, and the overlay reference string changes only when the renamed
        /// stack's base location or reference point's location is the object in use, compared by
        /// reference.
        /// </summary>
        public override void RenamedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == typeof(Flaresim.fswTip))
            {
                _originTipString.SetObjectChoices("Origin");
                _originTipString.Value = _originTip == null ? "Origin" : _originTip.Name;
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
            else if (TheObj.GetType() == typeof(Flaresim.fswStack))
            {
                _olayReferenceLocationString.SetObjectChoices();
                if ((object)((Flaresim.fswStack)TheObj).BaseLocation == (object)_olayReferenceLocation)
                    _olayReferenceLocationString.Value = ((Flaresim.fswStack)TheObj).BaseLocation.Name;
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
            else if (TheObj.GetType() == typeof(Flaresim.fswRPoint))
            {
                _olayReferenceLocationString.SetObjectChoices();
                if ((object)((Flaresim.fswRPoint)TheObj).Location == (object)_olayReferenceLocation)
                    _olayReferenceLocationString.Value = ((Flaresim.fswRPoint)TheObj).Location.Name;
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            }
        }
        #endregion

        #region Public properties

        public viewGDisp DispView
        {
            get { return _gDispView; }
        }

        #region Dispersion variables and results
        public dimnumber Offset
        {
            get { return _offset; }
        }

        public fswGridAxis AxisNorthing
        {
            get { return _axisN; }
        }

        public fswGridAxis AxisEasting
        {
            get { return _axisE; }
        }
        public fswGridAxis AxisDownWind
        {
            get { return _axisDW; }
        }

        public fswGridAxis PlotAxis1
        {
            get { return _plotAxis1; }
        }

        public fswGridAxis PlotAxis2
        {
            get { return _plotAxis2; }
        }
        public fswIsoPlotOptions PlotOptions
        {
            get { return _plotOptions; }
        }

        public viewIsoCustomise2 IsoCustomise
        {
            get { return _isoCustomise; }
            set { _isoCustomise = value; }
        }

        public viewIsoZoom2 IsoZoom
        {
            get { return _isoZoom; }
            set { _isoZoom = value; }
        }

        /// <summary>
        /// Inactive dispersions report 0. Contour reports the northing point count, line reports
        /// the number of selected pollutants, and any other type reports 0.
        /// </summary>
        public int CalcCount
        {
            get
            {
                if (!_isactive.Value)
                    return 0;

                if (_dispType == globals.fswDispCalcType.dctContour)
                    return _axisN.NumPoints.Value;

                if (_dispType == globals.fswDispCalcType.dctLine)
                {
                    int Nominated = 0;
                    foreach (PolLimit polLim in _polLimits)
                    {
                        if (polLim.UseLimit.Value)
                            Nominated++;
                    }
                    return Nominated;
                }

                return 0;
            }
        }

        public stringvalue LineOriginString
        {
            get { return _originTipString; }
        }

        public globals.fswDispSourceType SourceType
        {
            get { return _dispSource; }
        }

        public stringvalue SourceTypeString
        {
            get { return _sourceTypeString; }
        }

        public globals.fswDispCalcType CalcType
        {
            get { return _dispType; }
        }

        public stringvalue CalcTypeString
        {
            get { return _calcTypeString; }
        }
        #endregion

        #region Pollutant routines

        /// <summary>
        /// An index at or past the end returns an empty string instead of throwing.
        /// </summary>
        public string GetPollutantName(int Idx)
        {
            if (Idx < _polLimits.Count)
                return _polLimits[Idx].Pollutant;
            return "";
        }

        /// <summary>
        /// An index at or past the end returns null.
        /// </summary>
        public dimnumber GetPollutantLimit(int Idx)
        {
            if (Idx < _polLimits.Count)
                return _polLimits[Idx].Limit;
            return null;
        }

        /// <summary>
        /// An index at or past the end reads as not selected.
        /// </summary>
        public bool GetPollutantUse(int Idx)
        {
            if (Idx < _polLimits.Count)
                return _polLimits[Idx].UseLimit.Value;
            return false;
        }

        /// <summary>
        /// Acts only when the index is in range and the flag really changes. In contour mode,
        /// selecting a pollutant clears every other row so that at most one stays selected;
        /// deselecting leaves the others as they are. Any change clears results and refreshes the
        /// data view.
        /// </summary>
        public void SetPollutantUse(int Idx, bool newValue)
        {
            if (Idx < _polLimits.Count
                && _polLimits[Idx].UseLimit.Value != newValue)
            {
                _polLimits[Idx].UseLimit.SpecifiedValue = newValue;
                if (_dispType == globals.fswDispCalcType.dctContour && newValue)
                {
                    //Only one pollutant is allowed for contours, set all others to false
                    for (int i = 0; i < _polLimits.Count; i++)
                    {
                        if (i != Idx)
                            _polLimits[i].UseLimit.Value = false;
                    }
                }
                ClearResults(true);
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        public int PollutantCount
        {
            get { return _polLimits.Count; }
        }

        public List<PolLimit> Pollutants
        {
            get { return _polLimits; }
        }
        #endregion

        #region Results

        /// <summary>
        /// Only a real change triggers the full refresh.
        /// </summary>
        public int ResultDisplay
        {
            get
            {
                return _resultDisplay;
            }
            set
            {
                if (value != _resultDisplay)
                {
                    _resultDisplay = value;
                    UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                }
            }
        }

        public int GetResultCount
        {
            get { return _results.Count; }
        }

        /// <summary>
        /// An index at or past the end returns an empty string.
        /// </summary>
        public string GetResultName(int Idx)
        {
            if (Idx < _results.Count)
                return _results[Idx].PolName;
            return "";
        }

        /// <summary>
        /// An index at or past the end returns null.
        /// </summary>
        public dnumResultArray GetResultArray(int Idx)
        {
            if (Idx < _results.Count)
                return _results[Idx].Results;
            return null;
        }

        /// <summary>
        /// The same array as ContourResults and GetIsoValues(0).
        /// </summary>
        public dnumResultArray PlotResults
        {
            get { return _plotResults; }
        }

        #endregion

        #region Update
        public contour Contour
        {
            get { return _contour; }
        }

        public dnumResultArray ContourResults
        {
            get { return _plotResults; }
        }

        #endregion        
        #endregion

        #region Overlay graphic

        #region Variables

        fswGridAxis _olayFileAxis1;
        fswGridAxis _olayFileAxis2;
        dimnumber _olayFileOffset1;
        dimnumber _olayFileOffset2;

        fswLocation _olayReferenceLocation = null;      //reference location for the overlay image
        stringvalue _olayReferenceLocationString;       //reference location for the overlay image
        stringvalue _olayExternalFile;      //string containing name of .emf and .jpg files
        boolvalue _olayUseExternalFile;     //flag indicating whether to use the .emf files
        boolvalue _showOverlay;             //show the plot overlay
        stringvalue _flaresimOverlayName;   //name of Flaresim overlay object
        stringvalue _gaussianDispersionDisplay;                 //choose the concentration type to display on the contours

        //image loaded image
        fswImage _olayImage = null;
        #endregion

        #region Public properties

        public dimnumber OlayFileOffset1
        {
            get { return _olayFileOffset1; }
        }

        public dimnumber OlayFileOffset2
        {
            get { return _olayFileOffset2; }
        }

        public stringvalue OlayReferenceLocationString
        {
            get { return _olayReferenceLocationString; }
        }

        public fswGridAxis OlayFileAxis1
        {
            get { return _olayFileAxis1; }
        }

        public fswGridAxis OlayFileAxis2
        {
            get { return _olayFileAxis2; }
        }

        public boolvalue UseExternalFile
        {
            get { return _olayUseExternalFile; }
        }

        public stringvalue ExternalFile
        {
            get { return _olayExternalFile; }
        }

        /// <summary>
        /// Puts the overlay axes back to copies of the grid axes and sets both offsets to zero with
        /// default-fixed status, so the overlay becomes fully dimensioned again.
        /// </summary>
        public void ResetOlayDetails()
        {
            _olayFileAxis1.Copy(_axisN);
            _olayFileAxis2.Copy(_axisE);
            _olayFileOffset1.Value = 0.0;
            _olayFileOffset1.Status = globals.StatusEnum.dnsFixDefault;
            _olayFileOffset2.Value = 0.0;
            _olayFileOffset2.Status = globals.StatusEnum.dnsFixDefault;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        #endregion
        #endregion

        /// <summary>
        /// Sizes the contour grid to size1 by size2 in the quantity chosen by the display mode. If
        /// the current array already has that quantity, it is resized in place and the plot options
        /// are kept. Otherwise a new array replaces it, the contour is pointed at it, and the plot
        /// options reset to the preferences for that quantity. For example, switching the display
        /// to Trace Volume Fraction makes the quantities differ, so any colour edits are replaced
        /// by slot 6.
        /// </summary>
        public void SetupPlotTable(int size1, int size2)
        {
            quantity theQuantity;
            int ColourIndex;

            // Trace volume fraction uses colour slot 6 and mass concentration uses slot 4.
            if (InVolumeConc())
            {
                theQuantity = fswFlaresim.UnitMgr.TraceVolumeConc;
                ColourIndex = 6;
            }
            else
            {
                theQuantity = fswFlaresim.UnitMgr.MassConc;
                ColourIndex = 4;
            }

            if (_plotResults != null && _plotResults.Quantity.Equals(theQuantity))
            {
                //rejig the array
                _plotResults.ReDim(size1, size2);
            }
            else
            {
                _plotResults = new dnumResultArray(this, theQuantity, size1, size2);
                if (_contour != null)
                {
                    _contour.SetResults(_plotResults);
                }

                fswIsoPlotOptions newDefault =
                    fswFlaresim.Preferences.PlotOptions[ColourIndex];
                _plotOptions.CopyOptDetails(newDefault);
            }
        }

        /// <summary>
        /// Returns a new one-dimensional array of size points, following the same quantity rule as
        /// SetupPlotTable; each call gives a separate array, so each pollutant in line mode has its
        /// own.
        /// </summary>
        public dnumResultArray LinePlotArray(int size)
        {
            quantity theQuantity;

            if (InVolumeConc())
            {
                theQuantity = fswFlaresim.UnitMgr.TraceVolumeConc;
            }
            else
            {
                theQuantity = fswFlaresim.UnitMgr.MassConc;
            }

            return new dnumResultArray(this, theQuantity, size);
        }

        #region Public properties

        public boolvalue ShowOverlay
        {
            get { return _showOverlay; }
        }

        public stringvalue FlaresimOverlayName
        {
            get { return _flaresimOverlayName; }
        }

        public stringvalue GaussianDispersionDisplay
        {
            get { return _gaussianDispersionDisplay; }
        }

        public fswImage OlayImage
        {
            get { return _olayImage; }
        }

        /// <summary>
        /// True only when both overlay axes have known minimum and maximum values and both offsets
        /// are known; NotifyExternalFile and RecallFixUp set these to UNKNOWN when the image
        /// changes or is missing.
        /// </summary>
        public bool OverlayIsDimensioned
        {
            get
            {
                if (_olayFileAxis1.MinValue.IsUnknown
                    || _olayFileAxis1.MaxValue.IsUnknown)
                    return false;
                if (_olayFileAxis2.MinValue.IsUnknown
                    || _olayFileAxis2.MaxValue.IsUnknown)
                    return false;
                if (_olayFileOffset1.IsUnknown
                    || _olayFileOffset2.IsUnknown)
                    return false;

                return true;
            }
        }

        #endregion

        #region Graphical report details
        stringvalue _layoutFile;       //graphical report file name

        #endregion

        #region Public properties
        public stringvalue LayoutFile
        {
            get { return _layoutFile; }
        }

        /// <summary>
        /// A value containing a backslash is used as a full path. Otherwise the bare name is
        /// appended to the application folder path and the Flaresim app folder by plain
        /// concatenation, so any separators must come from those two parts.
        /// </summary>
        public string LayoutFileFull
        {
            get
            {
                if (_layoutFile.Value.Contains("\\"))
                    return _layoutFile.Value;
                else
                    return fswFlaresim.AppFolderPath + globals.FSWAppFolder + _layoutFile.Value;
            }
        }

        public stringvalue GRContourOption
        {
            get { return _GRContourOption; }
        }

        #endregion

        #region Graphic report variables

        stringvalue _GRContourOption;   //Linear, Cubic, B-Spline
        boolvalue _useLayoutOpts;       //flag to use gp_layout options, otherwise Flaresim graphic report options
        boolvalue _labelIsos;           //GR option to label the isos

        #endregion

        #region Properties

        public boolvalue GRUseLayoutFile
        {
            get { return _useLayoutOpts; }
        }

        public boolvalue GRLabelIsopleths
        {
            get { return _labelIsos; }
        }

        #endregion

        #region Data routines
        /// <summary>
        /// Callbacks wired to the northing and easting axes in the constructor; both ignore the
        /// sender and copy every axis setting.
        /// </summary>
        public void PlotDimUpdate(dimnumber Sender)
        {
            UpdatePlotDims();
        }

        public void PlotDimUpdateI(intnumber Sender)
        {
            UpdatePlotDims();
        }

        /// <summary>
        /// Resolves the chosen name against the case tips; the sender argument is not used.
        /// </summary>
        private void NotifyTipOrigin(stringvalue S)
        {
            _originTip = GetCase().Tips.GetTipName(_originTipString.Value);
        }

        /// <summary>
        /// Unrecognised text falls back to combustion gas. The pollutant table is rebuilt because
        /// combustion products are offered only for combustion-gas sources; selections whose names
        /// survive the rebuild are kept.
        /// </summary>
        private void NotifySourceType(stringvalue S)
        {
            switch (_sourceTypeString.Value)
            {
                case "CombustionGas":
                    _dispSource = globals.fswDispSourceType.dstCombGas;
                    break;
                case "FlaredFluid":
                    _dispSource = globals.fswDispSourceType.dstFluid;
                    break;
                default:
                    _dispSource = globals.fswDispSourceType.dstCombGas;
                    break;
            }

            //axes will have changed units
            LoadPollutantLimits();
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// Unrecognised text falls back to contour. The result display is reset to 0 directly,
        /// bypassing the ResultDisplay setter, and then the data view is refreshed. Pollutant
        /// selections are not trimmed, so switching to contour with several pollutants selected
        /// makes IsReady fail until only one remains.
        /// </summary>
        private void NotifyCalcType(stringvalue S)
        {
            switch (_calcTypeString.Value)
            {
                case "Contour":
                    _dispType = globals.fswDispCalcType.dctContour;
                    break;
                case "DownwindLine":
                    _dispType = globals.fswDispCalcType.dctLine;
                    break;
                default:
                    _dispType = globals.fswDispCalcType.dctContour;
                    break;
            }

            _resultDisplay = 0;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// Mirrors title, point count and limits from the northing and easting axes into the plot
        /// axes value by value, then refreshes references and results so that the plot picks up the
        /// new extents.
        /// </summary>
        private void UpdatePlotDims()
        {
            _plotAxis1.Title = _axisN.Title;
            _plotAxis1.NumPoints.Value = _axisN.NumPoints.Value;
            _plotAxis1.MinValue.Value = _axisN.MinValue.Value;
            _plotAxis1.MaxValue.Value = _axisN.MaxValue.Value;

            _plotAxis2.Title = _axisE.Title;
            _plotAxis2.NumPoints.Value = _axisE.NumPoints.Value;
            _plotAxis2.MinValue.Value = _axisE.MinValue.Value;
            _plotAxis2.MaxValue.Value = _axisE.MaxValue.Value;

            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }

        /// <summary>
        /// Always opens a fresh report window, closing the previous one first.
        /// </summary>
        public void ShowGraphicReport()
        {
            if (_gReportView != null)
            {
                _gReportView.Close();
            }

            _gReportView = new viewGraphicReport2(this);
            _gReportView.Show();
        }

        /// <summary>
        /// Clears the reference so that UpdateView no longer refreshes a closed report.
        /// </summary>
        public void ClosedGraphicReport()
        {
            _gReportView = null;
        }

        void UpdateDataView(boolvalue Sender)
        {
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// Runs when the overlay file name changes. The old placement is discarded first: overlay
        /// axis limits and offsets become UNKNOWN and the reference goes back to "Origin". An empty
        /// name clears the image. Otherwise the image is loaded, and an image whose ImageName is
        /// empty counts as a failed load, which clears both the image and the file name. Library
        /// exceptions clear them quietly; other exceptions clear them and are rethrown wrapped. The
        /// data view refreshes in every case.
        /// </summary>
        private void NotifyExternalFile(stringvalue S)
        {
            try
            {
                _olayFileAxis1.MinValue.Value = Constants.Defines.UNKNOWN;
                _olayFileAxis1.MaxValue.Value = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MinValue.Value = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MaxValue.Value = Constants.Defines.UNKNOWN;
                _olayReferenceLocationString.Value = "Origin";
                _olayReferenceLocation = GetCase().Locations.GetPointName(_olayReferenceLocationString.Value);
                _olayFileOffset1.Value = Constants.Defines.UNKNOWN;
                _olayFileOffset2.Value = Constants.Defines.UNKNOWN;

                if (_olayExternalFile.Value == "")
                    _olayImage = null;
                else
                {
                    _olayImage = fswGraphics.CreateImage(this, _olayExternalFile.Value, true);
                    if (_olayImage.ImageName == "")
                    {
                        _olayImage = null;
                        _olayExternalFile.Value = "";
                    }
                }
            }
            catch (fsexFlaresimException)
            {
                _olayImage = null;
                _olayExternalFile.Value = "";
            }
            catch (Exception e)
            {
                _olayImage = null;
                _olayExternalFile.Value = "";
                throw new fsexFlaresimException("Unable to open image", e);
            }
            finally
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        /// <summary>
        /// Resolves the chosen location name into the object used by GetImageProperties, then
        /// refreshes everything.
        /// </summary>
        private void NotifyReferencePoint(stringvalue S)
        {
            _olayReferenceLocation = GetCase().Locations.GetPointName(_olayReferenceLocationString.Value);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }
        #endregion

        #region Pollutant routines

        /// <summary>
        /// Rebuilds the pollutant table from scratch while keeping the user's selections. Selected
        /// rows are set aside first. Each component of each fluid with a composition is then added
        /// once, because AddPollutant skips names already present. For combustion-gas sources the
        /// combustion products are appended, except oxygen, nitrogen, argon and names already
        /// listed. New rows start with a zero limit.
        /// </summary>
        private void LoadPollutantLimits()
        {
            List<PolLimit> TempPolLimits = new List<PolLimit>();

            foreach (PolLimit polLim in _polLimits)
            {
                // Only selected rows are set aside, since the selection flag is the only thing
                // restored afterwards.
                if (polLim.UseLimit.Value)
                    TempPolLimits.Add(polLim);
            }

            _polLimits.Clear();

            //start with known fluid
            foreach (fswFluid fluid in GetCase().Fluids)
            {
                if (fluid.HasComposition)
                {
                    foreach (fswComposition.fswX aX in fluid.Composition.CompList)
                    {
                        AddPollutant(aX.Comp);
                    }
                }
            }

            if (_dispSource == globals.fswDispSourceType.dstCombGas)
            {
                //add the combustion products now
                foreach (fswComponents.CombustionAtom ca
                    in GetCase().Components.GetCombustionAtomList())
                {
                    // Oxygen, nitrogen and argon are left out of the combustion products offered
                    // as pollutants, and so is a product the fluids have already listed.
                    if (ca.ProductName == "Oxygen"
                        || ca.ProductName == "Nitrogen"
                        || ca.ProductName == "Argon"
                        || _polLimits.Exists(l => l.Pollutant == ca.ProductName))
                    {
                        //don't include
                    }
                    else
                    {
                        PolLimit aPolLim = new PolLimit();
                        aPolLim.Pollutant = ca.ProductName;
                        aPolLim.Limit = new dimnumber(this,
                            fswFlaresim.UnitMgr.MassConc, 0, 0, 1);
                        aPolLim.UseLimit = new boolvalue(this, false);
                        _polLimits.Add(aPolLim);
                    }
                }
            }

            //reset any previous selected pollutants
            foreach (PolLimit polLim in TempPolLimits)
            {
                // Example: if CO2 was selected and a fluid still lists it, the new CO2 row is
                // selected again; if CO2 came only from combustion and the source is now the
                // flared fluid, that selection is dropped.
                if (polLim.UseLimit.Value)
                {
                    PolLimit found = _polLimits.Find(l => l.Pollutant == polLim.Pollutant);
                    if (found != null)
                        found.UseLimit.Value = true;
                }
            }
        }

        /// <summary>
        /// Adds an unselected row with a zero limit unless a row with the same name already exists,
        /// then refreshes the data view.
        /// </summary>
        private void AddPollutant(fswComponent theComp)
        {
            PolLimit newLimit;
            foreach (PolLimit pollLimit in _polLimits)
            {
                if (pollLimit.Pollutant == theComp.Name)
                    return;
            }

            newLimit = new PolLimit();
            newLimit.Pollutant = theComp.Name;
            newLimit.Limit = new dimnumber(this,
                fswFlaresim.UnitMgr.MassConc, 0, 0, 1);
            newLimit.UseLimit = new boolvalue(this, false);
            _polLimits.Add(newLimit);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// Removes a component's row only when no fluid other than theFluid still contains the
        /// component. Removing a selected row also clears results, since the next calculation would
        /// no longer include that pollutant.
        /// </summary>
        private void RemovePollutant(fswComponent theComp, fswFluid theFluid)
        {
            //see if another fluid contains this pollutant
            foreach (fswFluid fluid in GetCase().Fluids)
            {
                if ((object)fluid != (object)theFluid && fluid.HasComposition)
                {
                    foreach (fswComposition.fswX ffX in fluid.Composition.CompList)
                    {
                        if (theComp.Name == ffX.Comp.Name)
                        {
                            //found another fluid containing the pollutant, don't delete
                            return;
                        }
                    }
                }
            }

            PolLimit DelPolLim = null;
            foreach (PolLimit pollLim in _polLimits)
            {
                if (pollLim.Pollutant == theComp.Name)
                {
                    DelPolLim = pollLim;
                    break;
                }
            }

            if (DelPolLim != null)
            {
                _polLimits.Remove(DelPolLim);
                if (DelPolLim.UseLimit.Value)
                    ClearResults(true);
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }
        #endregion

        #region Export

        /// <summary>
        /// Draws one solid XY series, 2 thick, per entry in _results, with x running from the
        /// downwind minimum to the maximum in equal steps in interface units. Colours cycle through
        /// the first ten contour colours of the plot options, so an eleventh pollutant reuses the
        /// first colour. The y axis label uses the interface unit of _plotResults.
        /// </summary>
        public void CreateLineChart(C1Chart TheChart)
        {
            TheChart.Reset();

            TheChart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            TheChart.BackColor = Color.White;

            ChartDataSeriesCollection DataSeriesCollection = TheChart.ChartGroups[0].ChartData.SeriesList;
            DataSeriesCollection.Clear();

            double ChartX1 = _axisDW.MinValue.InterfaceValue;
            // Example: 100 to 1000 over 37 points gives dX = 900 / 36 = 25, so x runs 100, 125,
            // ..., 1000.
            double dX = (_axisDW.MaxValue.InterfaceValue - ChartX1) / (_axisDW.NumPoints.Value - 1);

            int i = 0;
            foreach (DispResults disp in _results)
            {
                ChartDataSeries ChartSeries = DataSeriesCollection.AddNewSeries();

                ChartSeries.LineStyle.Color = _plotOptions.Contour[i].Colour;
                ChartSeries.LineStyle.Pattern = LinePatternEnum.Solid;
                ChartSeries.LineStyle.Thickness = 2;
                ChartSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                ChartSeries.Label = disp.PolName;

                ChartSeries.PointData.Length = disp.Results.Dimension1;
                // Switches the stored values to interface units before they are read, so the y
                // values match the unit shown on the axis.
                disp.Results.SetInterfaceUnit();        //set up the results for plotting
                for (int k = 0; k < disp.Results.Dimension1; k++)
                {
                    ChartSeries.X[k] = ChartX1 + dX * k;
                    ChartSeries.Y[k] = disp.Results[k];
                }

                i++;
                if (i >= 10)
                    i = 0;
            }

            #region Draw axis titles

            Axis aXAxis = TheChart.ChartArea.AxisX;
            aXAxis.Text = "Downwind Distance [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
            aXAxis.AnnoFormat = FormatEnum.NumberGeneral;
            aXAxis.GridMajor.Visible = true;

            Axis aYAxis = TheChart.ChartArea.AxisY;
            aYAxis.Text = "Concentration [" + _plotResults.Quantity.InterfaceUnit.Symbol + "]";
            aYAxis.AnnoFormat = FormatEnum.NumberGeneral;
            aYAxis.GridMajor.Visible = true;
            TheChart.Legend.Visible = true;
            #endregion
        }

        /// <summary>
        /// Hands this dispersion and the isopleth index to the plot generator; any exception is
        /// swallowed and reported as false.
        /// </summary>
        public bool ExportIsoFile(int IsoIndex, bool UseGridAxis, string FileName)
        {
            try
            {
                fswPlotGen plotGenerator = new fswPlotGen();
                plotGenerator.SetInfo(this, IsoIndex, UseGridAxis);
                return plotGenerator.GenPlot(FileName);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Lays the line results out as a table: column 0 holds downwind distances, row 0 holds
        /// pollutant names, and cell (0, 0) holds the concentration unit. The grid has NDown + 1
        /// rows and one column per result plus one, to make room for the headers. Missing or empty
        /// results become blank columns.
        /// </summary>
        public void UpdateResults_LineTable(C1FlexGrid TheGrid)
        {
            int NDown = AxisDownWind.NumPoints.Value;            //number of points
            int NVars = GetResultCount;         //number of contents
            double x1 = AxisDownWind.MinValue.InterfaceValue;
            double x2 = AxisDownWind.MaxValue.InterfaceValue;

            TheGrid.Cols.DefaultSize = (int)(80 * grids.ColSizeRatio);
            grids.UpdateRowSize(TheGrid);

            TheGrid.Rows.Count = NDown + 1;
            TheGrid.Rows.Fixed = 0;
            TheGrid.Rows.Frozen = 1;

            TheGrid.Cols.Count = NVars + 1;
            TheGrid.Cols.Fixed = 0;
            TheGrid.Cols.Frozen = 1;

            //insert X Axis
            double DownD = (x2 - x1) / (NDown - 1);
            // Uses the same equal spacing as the chart, rounded by SigFig for display.
            for (int i = 0; i < NDown; i++)
            {
                TheGrid[i + 1, 0] = generics.SigFig(x1 + i * DownD);
                CellRange cR = TheGrid.GetCellRange(i + 1, 0);
                cR.Style = grids.TableHeaderStyle;
            }

            //the names of the pollutants
            for (int i = 0; i < NVars; i++)
            {
                TheGrid[0, i + 1] = GetResultName(i);
                CellRange cR = TheGrid.GetCellRange(0, i + 1);
                cR.Style = grids.TableHeaderStyle;
            }

            //the results
            for (int i = 0; i < NVars; i++)
            {
                dnumResultArray therslt = GetResultArray(i);
                if (therslt == null || therslt.IsEmpty)
                {
                    for (int j = 0; j < NDown; j++)
                    {
                        TheGrid[j + 1, i + 1] = "";
                    }
                }
                else
                {
                    //ensure the units are set
                    therslt.SetInterfaceUnit();
                    string theUnit = therslt.CurrentUnitText;
                    // Written for each non-empty result, so the last one written is the one that
                    // remains.
                    TheGrid[0, 0] = theUnit;
                    CellRange cR = TheGrid.GetCellRange(0, 0);
                    cR.Style = grids.TableHeaderStyle;

                    for (int j = 0; j < NDown; j++)
                    {
                        grids.UpdateResult(TheGrid, j + 1, i + 1, therslt, j, theUnit, "sigfig");
                    }
                }
            }
        }

        #endregion

        #region Xml routines

        /// <summary>
        /// Restores a dispersion from its GDispersion element. Source and Type are read with
        /// notification so the enum fields and pollutant table follow. The grid, line, pollutant,
        /// result, plot option, overlay and graphic report sections are each optional. Saved
        /// results are accepted only when their point counts match the axes read earlier; otherwise
        /// ResultsOk becomes false. Library exceptions mark results not ok and propagate; any other
        /// exception is wrapped as a file error.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                _name = (string)El.Attribute("Name");
                _isactive.XmlRead(El, "Active", true, true);

                // Reading the source with notification rebuilds the pollutant table, which the
                // Pollutants section below then replaces when present.
                _sourceTypeString.XmlReadAndNotify(El, "Source", true);
                _calcTypeString.XmlReadAndNotify(El, "Type", true);

                XElement El1 = El.Element("ContourPlotData");
                if (El1 != null)
                {
                    // When both sections exist, the downwind section's Height is read last and is
                    // the value kept.
                    _offset.XmlRead(El1, "Height", true);
                    XElement AxisEl = El1.Element("NorthingAxis");
                    if (AxisEl != null)
                    {
                        _axisN.Title = AxisEl.Attribute("Name").Value;
                        _axisN.MinValue.XmlRead(AxisEl, "MinAxis", true);
                        _axisN.MaxValue.XmlRead(AxisEl, "MaxAxis", true);
                        _axisN.NumPoints.XmlRead(AxisEl, "NbrOfPoints", true);
                    }
                    AxisEl = El1.Element("EastingAxis");
                    if (AxisEl != null)
                    {
                        _axisE.Title = AxisEl.Attribute("Name").Value;
                        _axisE.MinValue.XmlRead(AxisEl, "MinAxis", true);
                        _axisE.MaxValue.XmlRead(AxisEl, "MaxAxis", true);
                        _axisE.NumPoints.XmlRead(AxisEl, "NbrOfPoints", true);
                    }
                    // The element is only tested for presence here; the value itself is read from
                    // the parent element under the same name.
                    AxisEl = El1.Element("GaussianDispersionDisplay");
                    if (AxisEl != null)
                    {
                        _gaussianDispersionDisplay.XmlRead(El1, "GaussianDispersionDisplay", true);
                    }
                }

                El1 = El.Element("DownwindLinePlotData");
                if (El1 != null)
                {
                    _offset.XmlRead(El1, "Height", true);
                    _originTipString.XmlRead(El1, "LineOrigin", true);
                    XElement AxisEl = El1.Element("DownwindAxis");
                    if (AxisEl != null)
                    {
                        _axisDW.Title = AxisEl.Attribute("Name").Value;
                        _axisDW.MinValue.XmlRead(AxisEl, "MinAxis", true);
                        _axisDW.MaxValue.XmlRead(AxisEl, "MaxAxis", true);
                        _axisDW.NumPoints.XmlRead(AxisEl, "NbrOfPoints", true);
                    }
                }

                El1 = El.Element("Pollutants");
                if (El1 != null)
                {
                    // Rows from the file replace the table built by the constructor and by the
                    // source notification.
                    _polLimits.Clear();
                    IEnumerable<XElement> POL = from p in El1.Elements("Pollutant")
                                                select p;
                    foreach (XElement POL1 in POL)
                    {
                        PolLimit newPolLim = new PolLimit();
                        newPolLim.Pollutant = POL1.Attribute("Name").Value;
                        newPolLim.Limit = new dimnumber(this,
                            fswFlaresim.UnitMgr.MassConc, 0, 0, 1);
                        newPolLim.UseLimit = new boolvalue(this, false);
                        // Any Use text other than exactly "True" leaves the pollutant unselected;
                        // a missing Use attribute throws and ends up wrapped as a file error.
                        if (POL1.Attribute("Use").Value == "True")
                            newPolLim.UseLimit.Value = true;
                        else
                            newPolLim.UseLimit.Value = false;

                        //add the limit to the collection
                        _polLimits.Add(newPolLim);
                    }
                }

                _resultsok = generics.ReadBoolean(El, "ResultsOk", _resultsok);
                if (_resultsok)
                {
                    if (_dispType == globals.fswDispCalcType.dctContour)
                    {
                        XElement contEl = El.Element("ContourResults");
                        if (contEl == null)
                            throw new fsexFileException(
                                string.Format("Dispersion {0}:Expected contour results not found", Name));
                        // The ResultDisplay element is required once contour results are present.
                        _resultDisplay = Convert.ToInt32(contEl.Element("ResultDisplay").Value);
                        XElement C1El = contEl.Element("PlotAxis1");
                        if (C1El != null)
                        {
                            _plotAxis1.Title = C1El.Attribute("Name").Value;
                            _plotAxis1.MinValue.XmlRead(C1El, "MinAxis", true);
                            _plotAxis1.MaxValue.XmlRead(C1El, "MaxAxis", true);
                            _plotAxis1.NumPoints.XmlRead(C1El, "NbrOfPoints", true);
                        }
                        C1El = contEl.Element("PlotAxis2");
                        if (C1El != null)
                        {
                            _plotAxis2.Title = C1El.Attribute("Name").Value;
                            _plotAxis2.MinValue.XmlRead(C1El, "MinAxis", true);
                            _plotAxis2.MaxValue.XmlRead(C1El, "MaxAxis", true);
                            _plotAxis2.NumPoints.XmlRead(C1El, "NbrOfPoints", true);
                        }
                        C1El = contEl.Element("Pollutant");
                        if (C1El == null)
                        {
                            _resultsok = false;
                        }
                        else
                        {
                            string PolName = C1El.Attribute("Name").Value;
                            IEnumerable<XElement> PTS =
                                                   from pr in C1El.Elements("Result")
                                                   select pr;
                            int n1 = _axisN.NumPoints.Value;
                            int n2 = _axisE.NumPoints.Value;
                            // Example: 21 by 21 grid axes need 441 Result elements; any other
                            // count leaves the grid unfilled and ResultsOk false.
                            if (PTS.Count() != n1 * n2)
                            {
                                _resultsok = false;
                            }
                            else
                            {
                                // Sized from the input axes; each Result then writes its cell at
                                // A1, A2 with the value C.
                                SetupPlotTable(n1, n2);
                                foreach (XElement ptEl in PTS)
                                {
                                    int i = Convert.ToInt32(ptEl.Attribute("A1").Value);
                                    int j = Convert.ToInt32(ptEl.Attribute("A2").Value);
                                    // Values were written in calculation units by XmlSave.
                                    _plotResults[i, j] = generics.ReadFileDbl(ptEl.Attribute("C").Value);
                                }

                                DispResults newRes = new DispResults();
                                newRes.PolName = PolName;
                                newRes.Results = _plotResults;
                                // The single contour result holds _plotResults, as it does after
                                // Calculate.
                                _results.Add(newRes);
                            }

                        }
                    }
                    else if (_dispType == globals.fswDispCalcType.dctLine)
                    {
                        XElement contEl = El.Element("DownwindLineResults");
                        if (contEl == null)
                            throw new fsexFileException(
                                string.Format("Dispersion {0}:Expected downwind line results not found", Name));
                        _resultDisplay = Convert.ToInt32(contEl.Element("ResultDisplay").Value);


                        IEnumerable<XElement> POLS = from pl in contEl.Elements("Pollutant")
                                                     select pl;
                        foreach (XElement pol in POLS)
                        {
                            string PolName = pol.Attribute("Name").Value;
                            IEnumerable<XElement> PTS =
                                                   from pr in pol.Elements("Result")
                                                   select pr;
                            int n1 = _axisDW.NumPoints.Value;
                            // Each pollutant is checked separately, so one bad count sets
                            // ResultsOk false while the other pollutants are still added.
                            if (PTS.Count() != n1)
                            {
                                _resultsok = false;
                            }
                            else
                            {
                                dnumResultArray line = LinePlotArray(n1);
                                foreach (XElement ptEl in PTS)
                                {
                                    int i = Convert.ToInt32(ptEl.Attribute("A1").Value);
                                    line[i] = generics.ReadFileDbl(ptEl.Attribute("C").Value);
                                }
                                DispResults newRes = new DispResults();
                                newRes.PolName = PolName;
                                newRes.Results = line;
                                _results.Add(newRes);
                            }

                        }
                    }
                }

                El1 = El.Element("ContourPlot");
                if (El1 != null)
                {
                    quantity ValUnit;
                    // The quantity for the option values follows the display mode read from
                    // ContourPlotData above.
                    if (InVolumeConc())
                        ValUnit = fswFlaresim.UnitMgr.TraceVolumeConc;
                    else
                        ValUnit = fswFlaresim.UnitMgr.MassConc;

                    _plotOptions.XmlRead(El1, ValUnit, 0.0, 1.0);

                }

                El1 = El.Element("Overlay");
                if (El1 != null)
                {
                    // External overlays restore file, axes, offsets, reference, visibility and any
                    // embedded image. Other types are read only for files older than version 5,
                    // keeping the overlay name for RecallFixUp to convert.
                    if (El1.Attribute("Type").Value == "External")
                    {
                        _olayUseExternalFile.Value = true;
                        _olayExternalFile.XmlRead(El1, "File", true);
                        XElement axEl = El1.Element("OverlayAxis1");
                        if (axEl != null)
                        {
                            _olayFileAxis1.Title = generics.ReadString(axEl, "Title", "");
                            _olayFileAxis1.MinValue.XmlRead(axEl, "MinDim", true);
                            _olayFileAxis1.MaxValue.XmlRead(axEl, "MaxDim", true);
                        }
                        axEl = El1.Element("OverlayAxis2");
                        if (axEl != null)
                        {
                            _olayFileAxis2.Title = generics.ReadString(axEl, "Title", "");
                            _olayFileAxis2.MinValue.XmlRead(axEl, "MinDim", true);
                            _olayFileAxis2.MaxValue.XmlRead(axEl, "MaxDim", true);
                        }
                        _olayFileOffset1.XmlRead(El1, "OverlayOffset1", true);
                        _olayFileOffset2.XmlRead(El1, "OverlayOffset2", true);

                        _olayReferenceLocationString.XmlRead(El1, "OverlayReferenceLocation", true);
                        _showOverlay.XmlRead(El1, "ShowOverlay", true, false);
                        XElement imgEl = El1.Element("FlaresimImage");
                        if (imgEl != null)
                        {
                            _olayImage = fswGraphics.CreateImage(this, imgEl);
                            if (_olayImage != null)
                                _olayImage.XmlRead(imgEl);
                        }

                    }
                    else
                    {
                        if (GetCase().FileVersionRead < 5)
                        {
                            _olayUseExternalFile.DefaultedValue = false;
                            _flaresimOverlayName.XmlRead(El1, "OverlayName", true);
                            _showOverlay.XmlRead(El1, "ShowOverlay", true, false);
                        }
                    }
                }

                El1 = El.Element("GraphicReport");
                if (El1 != null)
                {
                    _layoutFile.XmlRead(El1, "LayoutFile", true);
                    _GRContourOption.XmlRead(El1, "ContourType", true);
                    // From file version 3 on, both flags are read normally; older files store
                    // LabelCurve as a 0 or non-zero element and have no layout flag.
                    if (GetCase().FileVersionRead >= 3)
                    {
                        _labelIsos.XmlRead(El1, "LabelCurve", true, false);
                        _useLayoutOpts.XmlRead(El1, "UseLayoutOptions", true, false);
                    }
                    else if (Convert.ToInt32(El1.Element("LabelCurve").Value) == 0)
                        _labelIsos.Value = false;
                    else
                        _labelIsos.Value = true;
                }
            }
            catch (fsexFlaresimException ffe)
            {
                _resultsok = false;
                // Results are marked not ok before the error leaves, so a partially read
                // dispersion shows no results.
                throw ffe;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading Dispersion Object", e);
            }
        }

        /// <summary>
        /// Resolves names read by XmlRead into case objects. It finds the origin tip, converts an
        /// older overlay object into an external file with that overlay's axes and zero offsets,
        /// searches for the external file, defaults an empty reference to "Origin" and resolves it.
        /// When there is no file, or the loaded image has an empty name, the image is dropped and
        /// the overlay dimensions revert to UNKNOWN; otherwise the image runs its own fix-up.
        /// </summary>
        public void RecallFixUp()
        {
            NotifyTipOrigin(_originTipString);
            //Overlay variables
            if (_flaresimOverlayName.Value != "")
            {
                fswOverlay fswO = GetCase().Overlays.GetOverlayName(_flaresimOverlayName.Value);
                if (fswO != null)
                {
                    _olayFileAxis1.Copy(fswO.Axis1);
                    _olayFileAxis2.Copy(fswO.Axis2);
                    _olayFileOffset1.Value = 0;
                    _olayFileOffset2.Value = 0;
                }
                if (fswO != null)
                {
                    _olayExternalFile.Value = fswO.ConvertFromMetaDraw();
                    _olayUseExternalFile.Value = true;
                }
            }
            // The search result replaces the stored file name.
            if (_olayUseExternalFile.Value && _olayExternalFile.Value != "")
                _olayExternalFile.Value = generics.SearchForFile(GetCase(), _olayExternalFile.Value);
            if (_olayReferenceLocationString.Value == "")
                _olayReferenceLocationString.ValidateString("Origin", false);
            _olayReferenceLocation = GetCase().Locations.GetPointName(_olayReferenceLocationString.Value);
            if (_olayExternalFile.Value == "")
            {
                _olayImage = null;
                _olayFileAxis1.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileAxis1.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileAxis2.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileOffset1.DefaultedValue = Constants.Defines.UNKNOWN;
                _olayFileOffset2.DefaultedValue = Constants.Defines.UNKNOWN;
            }
            else
            {
                // An image restored from the file is reused; otherwise one is loaded from the file
                // name.
                if (_olayImage == null)
                    _olayImage = fswGraphics.CreateImage(this, _olayExternalFile.Value, false);
                if (_olayImage.ImageName == "")
                {
                    _olayImage = null;
                    _olayExternalFile.Value = "";
                    _olayFileAxis1.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileAxis1.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileAxis2.MinValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileAxis2.MaxValue.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileOffset1.DefaultedValue = Constants.Defines.UNKNOWN;
                    _olayFileOffset2.DefaultedValue = Constants.Defines.UNKNOWN;
                }
                else
                {
                    _olayImage.RecallFixUp();
                }
            }


        }
        /// <summary>
        /// Writes the dispersion under caseEl. Grid and downwind line settings are always written,
        /// whatever the type. Results are written only when ResultsOk is set: for contour, the
        /// first result's point list; for line, every result. In both cases a JPEG is saved into
        /// FolderName and referenced by file name. Plot options, overlay and graphic report
        /// settings follow.
        /// </summary>
        public void XmlSave(string FolderName, XElement caseEl)
        {
            try
            {
                XElement El = new XElement("GDispersion", new XAttribute("Name", _name));
                _isactive.XmlSave(El, "Active");
                _sourceTypeString.XmlSave(El, "Source");
                _calcTypeString.XmlSave(El, "Type");

                XElement El1 = new XElement("ContourPlotData");
                _offset.XmlSave(El1, "Height");
                XElement AxisEl = new XElement("NorthingAxis", new XAttribute("Name", _axisN.Title));
                _axisN.MinValue.XmlSave(AxisEl, "MinAxis");
                _axisN.MaxValue.XmlSave(AxisEl, "MaxAxis");
                _axisN.NumPoints.XmlSave(AxisEl, "NbrOfPoints");
                El1.Add(AxisEl);
                AxisEl = new XElement("EastingAxis", new XAttribute("Name", _axisE.Title));
                _axisE.MinValue.XmlSave(AxisEl, "MinAxis");
                _axisE.MaxValue.XmlSave(AxisEl, "MaxAxis");
                _axisE.NumPoints.XmlSave(AxisEl, "NbrOfPoints");
                El1.Add(AxisEl);
                El.Add(El1);

                XElement El1Line = new XElement("DownwindLinePlotData");
                _offset.XmlSave(El1Line, "Height");
                // The origin is written as the tip name or "Origin", matching the choices offered
                // on reading.
                if (_originTip == null)
                    El1Line.Add(new XElement("LineOrigin", "Origin"));
                else
                    El1Line.Add(new XElement("LineOrigin", _originTip.Name));
                AxisEl = new XElement("DownwindAxis", new XAttribute("Name", _axisDW.Title));
                _axisDW.MinValue.XmlSave(AxisEl, "MinAxis");
                _axisDW.MaxValue.XmlSave(AxisEl, "MaxAxis");
                _axisDW.NumPoints.XmlSave(AxisEl, "NbrOfPoints");
                El1Line.Add(AxisEl);
                El.Add(El1Line);


                #region Plot type and method
                // Written into ContourPlotData, where XmlRead looks for it; El1 is already
                // attached to El, so adding to it still reaches the output.
                _gaussianDispersionDisplay.XmlSave(El1, "GaussianDispersionDisplay");
                #endregion

                //pollutants
                XElement POLS = new XElement("Pollutants");
                foreach (PolLimit polLim in _polLimits)
                {
                    AxisEl = new XElement("Pollutant", new XAttribute("Name", polLim.Pollutant));
                    // Use is written as the text "True" or "False", the exact form XmlRead
                    // compares against.
                    if (polLim.UseLimit.Value)
                        AxisEl.Add(new XAttribute("Use", "True"));
                    else
                        AxisEl.Add(new XAttribute("Use", "False"));
                    POLS.Add(AxisEl);
                }
                El.Add(POLS);

                generics.SaveBoolean(El, "ResultsOk", _resultsok);
                if (_resultsok)
                {
                    // Image file names use the checked form of the name.
                    string SafeName = generics.CheckName(Name);
                    if (_dispType == globals.fswDispCalcType.dctContour)
                    {
                        XElement El2 = new XElement("ContourResults");
                        El2.Add(new XElement("ResultDisplay", _resultDisplay));
                        AxisEl = new XElement("PlotAxis1", new XAttribute("Name", _plotAxis1.Title));
                        _plotAxis1.MinValue.XmlSave(AxisEl, "MinAxis");
                        _plotAxis1.MaxValue.XmlSave(AxisEl, "MaxAxis");
                        _plotAxis1.NumPoints.XmlSave(AxisEl, "NbrOfPoints");
                        El2.Add(AxisEl);
                        AxisEl = new XElement("PlotAxis2", new XAttribute("Name", _plotAxis2.Title));
                        _plotAxis2.MinValue.XmlSave(AxisEl, "MinAxis");
                        _plotAxis2.MaxValue.XmlSave(AxisEl, "MaxAxis");
                        _plotAxis2.NumPoints.XmlSave(AxisEl, "NbrOfPoints");
                        El2.Add(AxisEl);
                        if (_results.Count > 0)
                        {
                            AxisEl = new XElement("Pollutant", new XAttribute("Name", _results[0].PolName));
                            // Values switch to calculation units before saving, so reading them
                            // back does not depend on the display units.
                            _plotResults.SetToCalculationUnit();
                            double x1, dx;
                            double y1, dy;
                            x1 = _axisN.MinValue.Value;
                            // X1 and X2 record the grid coordinates of each cell; XmlRead uses
                            // only A1, A2 and C.
                            dx = (_axisN.MaxValue.Value - x1) / (_axisN.NumPoints.Value - 1);
                            y1 = _axisE.MinValue.Value;
                            dy = (_axisE.MaxValue.Value - y1) / (_axisE.NumPoints.Value - 1);
                            for (int i = 0; i < _axisN.NumPoints.Value; i++)
                            {
                                double x = x1 + dx * i;
                                for (int j = 0; j < _axisE.NumPoints.Value; j++)
                                {
                                    double y = y1 + dy * j;
                                    AxisEl.Add(new XElement("Result",
                                        new XAttribute("C", generics.SaveFileValue(_plotResults[i, j])),
                                        new XAttribute("A1", i.ToString()),
                                        new XAttribute("A2", j.ToString()),
                                        new XAttribute("X1", generics.SaveFileValue(x)),
                                        new XAttribute("X2", generics.SaveFileValue(y))));
                                }
                            }
                            El2.Add(AxisEl);
                        }

                        string ContentFile = "GDContour";
                        string Addr = FolderName + "\\" + ContentFile + " " + SafeName + ".jpg";
                        // If the contour image cannot be generated, an error graphic is written at
                        // the same path so that the referenced file exists.
                        if (!ExportIsoFile(0, true, Addr))
                            fswPlotGen.CreateErrorGraphic("Contour Plot", Addr);

                        El2.Add(new XElement("GDContour", ContentFile + " " + SafeName + ".jpg"));

                        El.Add(El2);
                    }
                    else if (_dispType == globals.fswDispCalcType.dctLine)
                    {
                        XElement El2 = new XElement("DownwindLineResults");
                        El2.Add(new XElement("ResultDisplay", _resultDisplay));

                        foreach (DispResults results in _results)
                        {
                            AxisEl = new XElement("Pollutant",
                                new XAttribute("Name", results.PolName));
                            results.Results.SetToCalculationUnit();
                            double x1, dx;
                            x1 = _axisDW.MinValue.Value;
                            dx = (_axisDW.MaxValue.Value - x1) / (_axisDW.NumPoints.Value - 1);
                            for (int i = 0; i < _axisDW.NumPoints.Value; i++)
                            {
                                double x = x1 + dx * i;
                                AxisEl.Add(new XElement("Result",
                                    new XAttribute("C", generics.SaveFileValue(results.Results[i])),
                                    new XAttribute("A1", i.ToString()),
                                    new XAttribute("X1", generics.SaveFileValue(x))));
                            }
                            El2.Add(AxisEl);
                        }

                        // The chart is built off-screen with the same method the data view uses
                        // and saved at the global image size.
                        C1Chart TheChart = new C1Chart();
                        CreateLineChart(TheChart);
                        string Addr = FolderName + "\\GDLNChart " + SafeName + ".jpg";
                        TheChart.SaveImage(Addr, System.Drawing.Imaging.ImageFormat.Jpeg,
                            new Size(globals.ImageWidth, globals.ImageHeight));
                        XElement imgEl = new XElement("LinePlot", "GDLNChart " + SafeName + ".jpg");
                        El2.Add(imgEl);

                        El.Add(El2);
                    }
                }

                XElement El3 = new XElement("ContourPlot");
                _plotOptions.XmlSave(El3);
                El.Add(El3);

                XElement El4 = new XElement("Overlay");
                // With no external file in use, the Overlay element is written empty.
                if (_olayUseExternalFile.Value)
                {
                    El4.Add(new XAttribute("Type", "External"));
                    El4.Add(new XElement("File", _olayExternalFile.Value));
                    XElement axEl = new XElement("OverlayAxis1");
                    axEl.Add(new XElement("Title", _olayFileAxis1.Title));
                    _olayFileAxis1.MinValue.XmlSave(axEl, "MinDim");
                    _olayFileAxis1.MaxValue.XmlSave(axEl, "MaxDim");
                    El4.Add(axEl);
                    axEl = new XElement("OverlayAxis2");
                    axEl.Add(new XElement("Title", _olayFileAxis2.Title));
                    _olayFileAxis2.MinValue.XmlSave(axEl, "MinDim");
                    _olayFileAxis2.MaxValue.XmlSave(axEl, "MaxDim");
                    El4.Add(axEl);
                    _olayFileOffset1.XmlSave(El4, "OverlayOffset1");
                    _olayFileOffset2.XmlSave(El4, "OverlayOffset2");
                    _olayReferenceLocationString.XmlSave(El4, "OverlayReferenceLocation");
                    _showOverlay.XmlSave(El4, "ShowOverlay");
                    if (_olayImage != null)
                        _olayImage.XmlSave(El4);
                }

                El.Add(El4);

                XElement El5 = new XElement("GraphicReport");
                _layoutFile.XmlSave(El5, "LayoutFile");
                _GRContourOption.XmlSave(El5, "ContourType");
                _labelIsos.XmlSave(El5, "LabelCurve");
                _useLayoutOpts.XmlSave(El5, "UseLayoutOptions");

                El.Add(El5);
                caseEl.Add(El);
            }
            catch (fsexFlaresimException ffe)
            {
                throw ffe;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error saving GDisp", e);
            }
        }
        #endregion

        /// <summary>
        /// Contour only: returns false for other types, for empty results, or when the contour
        /// cannot be rebuilt. Writes a header with the name, first result's pollutant and offset,
        /// then each contour section as its value followed by easting, northing pairs, then the
        /// stack and tip segments of active tips whose coordinates are known. Any exception gives
        /// false.
        /// </summary>
        public bool SaveToCSV(string FileName)
        {
            try
            {
                if (_dispType != globals.fswDispCalcType.dctContour)
                    return false;

                fswIsoPlotOptions theOpts = _plotOptions;
                contour theContour = _contour;
                dnumResultArray PlotResults = _plotResults;
                fswIsoPlotOptions.isoContour[] theIsoList = _plotOptions.Contour;
                string itemType = "Dispersion";

                if (PlotResults.IsEmpty)
                    return false;

                // A stale contour is rebuilt first; a negative return from UpdateAll means the
                // rebuild failed.
                if (!theContour.IsOk)
                {
                    if (theContour.UpdateAll() < 0)
                        return false;
                }

                //Save the points
                StreamWriter fs = new StreamWriter(FileName, false);
                fs.WriteLine("\"Points List,{0}\"", Name);
                fs.WriteLine("\"{0}\"", GetResultName(0));
                fs.WriteLine("\"{0} = {1:G} [{2}]\"", "Elevation Offset",
                    _offset.InterfaceValue, _offset.InterfaceUnitSymbol);
                contour.conSection TheSection = theContour.FirstSection;
                while (TheSection != null)
                {
                    fs.WriteLine("\"{0} Curve, No. Points = \", {1:N}",
                        itemType, TheSection.Npts.ToString());
                    fs.WriteLine("\"{0} [{1}]\",\"{2} [{3}]\",\"{4} [{5}]\"",
                       itemType, PlotResults.CurrentUnitText,
                       _axisE.Title, _offset.InterfaceUnitSymbol,
                       _axisN.Title, _offset.InterfaceUnitSymbol);
                    for (int i = 0; i < TheSection.Npts; i++)
                    {
                        fs.WriteLine("{0}, {1}, {2}",
                            generics.SaveFileValue(TheSection.ContourValue),
                            generics.SaveFileValue(TheSection.Axis2Values[i]),
                            generics.SaveFileValue(TheSection.Axis1Values[i]));
                    }

                    TheSection = theContour.NextSection;
                }

                double x1 = 0.0;
                double y1 = 0.0;
                double x2 = 0.0;
                double y2 = 0.0;

                foreach (fswTip tip in GetCase().Tips)
                {
                    if (tip.IsActive)
                    {
                        fswStack tipStack = tip.OnStack;
                        // The stack segment runs from the base to the end of the stack; AbsY goes
                        // in the easting column and AbsX in the northing column, matching the
                        // header order.
                        if (!(tipStack.BaseLocation.AbsY.IsUnknown) && !(tipStack.EndOfStack.AbsY.IsUnknown))
                        {
                            x1 = tipStack.BaseLocation.AbsY.InterfaceValue;
                            y1 = tipStack.BaseLocation.AbsX.InterfaceValue;

                            x2 = tipStack.EndOfStack.AbsY.InterfaceValue;
                            y2 = tipStack.EndOfStack.AbsX.InterfaceValue;

                            fs.WriteLine("\"Stack - {0}\"", tipStack.Name);
                            fs.WriteLine("\"{0} [{1}]\",\"{2} [{3}]\"",
                                _axisE.Title, _axisE.MinValue.InterfaceUnitSymbol,
                                _axisN.Title, _axisN.MinValue.InterfaceUnitSymbol);

                            fs.WriteLine("{0:G}, {1:G}", x1, y1);
                            fs.WriteLine("{0:G}, {1:G}", x2, y2);
                        }
                        // The tip segment runs from the end of the stack to the end of the tip.
                        if (!(tip.EndOfTip.AbsY.IsUnknown) && !(tipStack.EndOfStack.AbsY.IsUnknown))
                        {
                            x1 = tipStack.EndOfStack.AbsY.InterfaceValue;
                            y1 = tipStack.EndOfStack.AbsX.InterfaceValue;

                            x2 = tip.EndOfTip.AbsY.InterfaceValue;
                            y2 = tip.EndOfTip.AbsX.InterfaceValue;

                            fs.WriteLine("\"Tip - {0}\"", tip.Name);
                            fs.WriteLine("\"{0} [{1}]\",\"{2} [{3}]\"",
                                _axisE.Title, _axisE.MinValue.InterfaceUnitSymbol,
                                _axisN.Title, _axisN.MinValue.InterfaceUnitSymbol);

                            fs.WriteLine("{0:G}, {1:G}", x1, y1);
                            fs.WriteLine("{0:G}, {1:G}", x2, y2);
                        }
                    }
                }

                fs.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the same content as SaveToCSV as an XML document: a ContourDetails element with
        /// unit and axis attributes, one ContourSection per section holding CPoint X (easting) and
        /// Y (northing), then Stack and Tip segments for active tips. Returns false under the same
        /// conditions as the CSV export.
        /// </summary>
        public bool SaveToXml(string FileName)
        {
            try
            {
                if (_dispType != globals.fswDispCalcType.dctContour)
                    return false;

                fswIsoPlotOptions theOpts = _plotOptions;
                contour theContour = _contour;
                dnumResultArray PlotResults = _plotResults;
                fswIsoPlotOptions.isoContour[] theIsoList = _plotOptions.Contour;
                string itemType = "Dispersion";

                if (PlotResults.IsEmpty)
                    return false;

                if (!theContour.IsOk)
                {
                    if (theContour.UpdateAll() < 0)
                        return false;
                }

                // Create the xml document containing the results
                XDocument XmlDoc = new XDocument(
                    new XDeclaration("1.0", "ISO-8859-1", "yes"),
                    new XElement("ContourResults"));

                // A shortcut to the root element
                XElement Root = XmlDoc.Root;

                //Save the points
                XElement theRslts = new XElement("ContourDetails");
                theRslts.Add(new XAttribute("Type", itemType));
                theRslts.Add(new XAttribute("Name", Name));
                theRslts.Add(new XAttribute("Pollutant", GetResultName(0)));
                theRslts.Add(new XAttribute("Offset", generics.SaveFileValue(_offset.InterfaceValue)));
                theRslts.Add(new XAttribute("PositionUnit", _offset.InterfaceUnitSymbol));
                theRslts.Add(new XAttribute("ContourUnit", PlotResults.CurrentUnitText));
                theRslts.Add(new XAttribute("XAxis", _axisE.Title));
                theRslts.Add(new XAttribute("YAxis", _axisN.Title));

                // Sections are walked with FirstSection and NextSection until null, as in the
                // other exports.
                contour.conSection TheSection = theContour.FirstSection;

                while (TheSection != null)
                {
                    XElement sectionEL = new XElement("ContourSection",
                        new XAttribute("Number", TheSection.ContourNum.ToString()),
                        new XAttribute("Value", generics.SaveFileValue(TheSection.ContourValue)),
                        new XAttribute("NPts", TheSection.Npts.ToString()));

                    for (int i = 0; i < TheSection.Npts; i++)
                    {
                        XElement ptEl = new XElement("CPoint",
                            new XAttribute("X", generics.SaveFileValue(TheSection.Axis2Values[i])),
                            new XAttribute("Y", generics.SaveFileValue(TheSection.Axis1Values[i])));
                        sectionEL.Add(ptEl);
                    }
                    theRslts.Add(sectionEL);

                    TheSection = theContour.NextSection;

                }

                double x1 = 0.0;
                double y1 = 0.0;
                double x2 = 0.0;
                double y2 = 0.0;

                foreach (fswTip tip in GetCase().Tips)
                {
                    if (tip.IsActive)
                    {
                        fswStack tipStack = tip.OnStack;
                        if (!(tipStack.BaseLocation.AbsY.IsUnknown) && !(tipStack.EndOfStack.AbsY.IsUnknown))
                        {
                            x1 = tipStack.BaseLocation.AbsY.InterfaceValue;
                            y1 = tipStack.BaseLocation.AbsX.InterfaceValue;
                            x2 = tipStack.EndOfStack.AbsY.InterfaceValue;
                            y2 = tipStack.EndOfStack.AbsX.InterfaceValue;

                            XElement stackEl = new XElement("Stack",
                                new XAttribute("Name", tipStack.Name));
                            stackEl.Add(new XElement("Base",
                                new XAttribute("X", generics.SaveFileValue(x1)),
                                new XAttribute("Y", generics.SaveFileValue(y1))));
                            stackEl.Add(new XElement("End",
                                new XAttribute("X", generics.SaveFileValue(x2)),
                                new XAttribute("Y", generics.SaveFileValue(y2))));
                            theRslts.Add(stackEl);
                        }
                        if (!(tip.EndOfTip.AbsY.IsUnknown) && !(tipStack.EndOfStack.AbsY.IsUnknown))
                        {
                            x1 = tipStack.EndOfStack.AbsY.InterfaceValue;
                            y1 = tipStack.EndOfStack.AbsX.InterfaceValue;

                            x2 = tip.EndOfTip.AbsY.InterfaceValue;
                            y2 = tip.EndOfTip.AbsX.InterfaceValue;

                            XElement stackEl = new XElement("Tip",
                                new XAttribute("Name", tip.Name));
                            stackEl.Add(new XElement("Base",
                                new XAttribute("X", generics.SaveFileValue(x1)),
                                new XAttribute("Y", generics.SaveFileValue(y1))));
                            stackEl.Add(new XElement("End",
                                new XAttribute("X", generics.SaveFileValue(x2)),
                                new XAttribute("Y", generics.SaveFileValue(y2))));
                            theRslts.Add(stackEl);
                        }
                    }
                }

                Root.Add(theRslts);

                XmlDoc.Save(FileName);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the contour as a drawing command script. A new layer starts whenever a section's
        /// contour value differs from the previous one; it is named pollutant_value, coloured 10,
        /// 30, 50, ... and labelled at the section's first point. Each section becomes a pline of
        /// its points, and the script ends with _stopscript. Example: values 0.1, 0.1, 0.5 give two
        /// layers, coloured 10 and 30.
        /// </summary>
        public bool SaveToScript(string FileName)
        {
            try
            {
                if (_dispType != globals.fswDispCalcType.dctContour)
                    return false;

                fswIsoPlotOptions theOpts = _plotOptions;
                contour theContour = _contour;
                dnumResultArray PlotResults = _plotResults;
                fswIsoPlotOptions.isoContour[] theIsoList = _plotOptions.Contour;
                string ContentNames = GetResultName(0);

                if (PlotResults.IsEmpty)
                    return false;

                if (!theContour.IsOk)
                {
                    if (theContour.UpdateAll() < 0)
                        return false;
                }
                //Save the points
                StreamWriter fs = new StreamWriter(FileName, false);
                double prevContour = 0.0;
                int LayerCount = 0;
                contour.conSection TheSection = theContour.FirstSection;
                while (TheSection != null)
                {
                    double currContour = TheSection.ContourValue;
                    if (generics.IsDifferent(prevContour, currContour))
                    {
                        //this is a new layer
                        string layerName = string.Format("{0}_{1}",
                            ContentNames, generics.ExtendedFormatDbl(currContour, "sigfig"));
                        fs.WriteLine("Layer");
                        fs.WriteLine("New");
                        fs.WriteLine(layerName);
                        fs.WriteLine("Make");
                        fs.WriteLine(layerName);
                        fs.WriteLine("Color");
                        fs.WriteLine("{0:F0}", 10 + LayerCount * 20);
                        fs.WriteLine();
                        fs.WriteLine();
                        fs.WriteLine("TEXT");
                        fs.WriteLine("{0:G},{1:G}",
                            generics.SaveFileValue(TheSection.Axis2Values[0]),
                            generics.SaveFileValue(TheSection.Axis1Values[0]));
                        fs.WriteLine();
                        fs.WriteLine();
                        fs.WriteLine("{0} [{1}]", layerName, PlotResults.CurrentUnitText);
                        prevContour = currContour;
                        LayerCount++;
                    }
                    fs.WriteLine("pline");
                    for (int i = 0; i < TheSection.Npts; i++)
                    {
                        fs.WriteLine("{0}, {1}",
                            generics.SaveFileValue(TheSection.Axis2Values[i]),
                            generics.SaveFileValue(TheSection.Axis1Values[i]));
                    }

                    fs.WriteLine();
                    TheSection = theContour.NextSection;
                }
                fs.WriteLine("_stopscript");
                fs.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Isopleth Interface
        /// <summary>
        /// Passes the requested bounds to the image through temporaries and copies back whatever
        /// the image returns. Returns false with no image, when either overlay axis is not ready,
        /// or on any exception.
        /// </summary>
        public bool GetOverlayPicture(ref double Xmin, ref double Xmax,
            ref double Ymin, ref double Ymax, System.IO.MemoryStream Buffer)
        {
            try
            {
                double TXmin = Xmin;
                double TXmax = Xmax;
                double TYmin = Ymin;
                double TYmax = Ymax;

                if (_olayImage == null)
                    return false;

                if (!_olayFileAxis1.IsReady || !_olayFileAxis2.IsReady)
                    return false;

                bool ret = _olayImage.GetOverlayPicture(ref TXmin, ref TXmax, ref TYmin, ref TYmax, Buffer);
                Xmin = TXmin;
                Xmax = TXmax;
                Ymin = TYmin;
                Ymax = TYmax;
                return ret;
            }
            catch (Exception e)
            {
                fsexFlaresimException ffe = new fsexFlaresimException("Dispersion:GetOverlayPictureException", e);

                return false;
            }
        }

        /// <summary>
        /// Pushes the current reference location into the image, shows the image's placement
        /// wizard, then pulls the placement back.
        /// </summary>
        public void ViewOverlayWizard()
        {
            if (_olayImage != null)
            {
                SetImageData();
                _olayImage.ViewData();
                GetImageData();
            }
        }

        /// <summary>
        /// When the image's reference differs from this dispersion's, it is switched and the
        /// image's location is cleared, so old offsets are not applied against a new reference.
        /// </summary>
        void SetImageData()
        {
            _olayImage.ReferenceLocationString.SetObjectChoices();
            if (_olayImage.ReferenceLocationString.Value !=
                _olayReferenceLocationString.Value)
            {
                _olayImage.ReferenceLocationString.ValidateString(
                    _olayReferenceLocationString.Value, false);
                _olayImage.ClearLocation();
            }
        }

        /// <summary>
        /// Only an OK result is applied: the overlay axes run from 0 to the image's axis sizes,
        /// reference and offsets come from the image, and results are cleared.
        /// </summary>
        void GetImageData()
        {
            if (_olayImage.WizardResult == DialogResult.OK)
            {
                _olayFileAxis1.MinValue.DefaultedValue = 0;
                _olayFileAxis1.MaxValue.CopyValueAndStatus(_olayImage.Axis1);
                _olayFileAxis2.MinValue.DefaultedValue = 0;
                _olayFileAxis2.MaxValue.CopyValueAndStatus(_olayImage.Axis2);
                _olayReferenceLocationString.ValidateString(
                    _olayImage.ReferenceLocationString.Value, false);
                _olayFileOffset1.CopyValueAndStatus(_olayImage.Location1);
                _olayFileOffset2.CopyValueAndStatus(_olayImage.Location2);
                ClearResults(true);
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        /// <summary>
        /// Checks readiness and wind speed (below 0.0001 gives a warning and false), then rebuilds
        /// _dcList from each tip that is active for calculation and whose calculator initialises.
        /// Contour mode prepares one result for the first selected pollutant, sharing _plotResults;
        /// line mode prepares a fresh array for each selected pollutant. Library and unexpected
        /// errors are reported to the case and give false.
        /// </summary>
        public bool Calculate()
        {
            bool ret_val = false;

            try
            {
                if (!IsReady())
                {
                    return false;
                }

                fswEnvironment theEnv = GetCase().CalcOptions.ActiveEnvironment;

                if (theEnv.WindSpeed.Value < 0.0001)
                {
                    GetCase().AddErrorMessage(
                        new fswError(fswErrorEnum.eWarning,
                            "Cannot calculate Gaussian dispersion for 0 wind speed"));
                    return false;
                }

                _results.Clear();
                _plotResults.ClearResults();

                _dcList.Clear();
                foreach (fswTip aTip in GetCase().Tips)
                {
                    if (aTip.IsActiveForCalc)
                    {
                        DispersionCalc dspCalc = new DispersionCalc(aTip, theEnv, _dispSource);
                        if (dspCalc.Initialise())
                        {
                            _dcList.Add(dspCalc);
                        }
                    }
                }

                if (_dispType == globals.fswDispCalcType.dctContour)
                {
                    foreach (PolLimit polLim in _polLimits)
                    {
                        if (polLim.UseLimit.Value)
                        {
                            DispResults dp = new DispResults();
                            dp.PolName = polLim.Pollutant;
                            SetupPlotTable(_axisN.NumPoints.Value, _axisE.NumPoints.Value);
                            dp.Results = _plotResults;
                            _results.Add(dp);
                            // Stops at the first selected pollutant, since a contour grid holds
                            // one pollutant.
                            break;
                        }
                    }

                    ret_val = CalcContours();
                }
                else if (_dispType == globals.fswDispCalcType.dctLine)
                {
                    foreach (PolLimit polLim in _polLimits)
                    {
                        if (polLim.UseLimit.Value)
                        {
                            DispResults dp = new DispResults();
                            dp.PolName = polLim.Pollutant;
                            dp.Results = LinePlotArray(_axisDW.NumPoints.Value);
                            _results.Add(dp);
                        }
                    }

                    ret_val = CalcLine();
                }


                return ret_val;
            }
            catch (fsexFlaresimException ffe)
            {
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, ffe.Message));
                return false;
            }
            catch (Exception)
            {
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                    string.Format("Unexpected exception calculating Dispersion {0}", Name)));
                return false;
            }
        }

        /// <summary>
        /// Fills cell (i, j) at northing X = x1 + i*dx and easting Y = y1 + j*dy with the sum of
        /// every calculator's concentration at the offset height. Each value is converted to trace
        /// volume fraction first when that display is chosen. The calculator receives easting
        /// before northing. Example: northing -500 to 500 over 11 points gives dx = 100, so row 3
        /// lies at X = -200.
        /// </summary>
        private bool CalcContours()
        {
            //perform all the calculations
            double x1 = _axisN.MinValue.Value;
            double dx = (_axisN.MaxValue.Value - x1) / (_axisN.NumPoints.Value - 1);
            double y1 = _axisE.MinValue.Value;
            double dy = (_axisE.MaxValue.Value - y1) / (_axisE.NumPoints.Value - 1);
            double Y = 0.0;
            double X = 0.0;
            // Read once, so every cell uses the same height.
            double height = _offset.Value;  //store as fixed value

            try
            {
                foreach (DispResults dp in _results)
                {
                    for (int i = 0; i < _axisN.NumPoints.Value; i++)
                    {
                        X = x1 + i * dx;
                        for (int j = 0; j < _axisE.NumPoints.Value; j++)
                        {
                            Y = y1 + j * dy;
                            double result = 0;
                            double dummy = 0;
                            foreach (DispersionCalc dc in _dcList)
                            {
                                dummy = dc.CalculateConcentrationAt(dp.PolName, Y, X, height);
                                if (InVolumeConc())
                                    dummy = dc.CalculateTraceVolumeFraction(dp.PolName, dummy);
                                result += dummy;
                            }
                            dp.Results[i, j] = result;
                        }
                    }
                }

                return true;
            }
            catch (Exception)
            {
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                    string.Format("Calculating contours for dispersion {0} : ", Name)));
                return false;
            }
        }

        /// <summary>
        /// Sets each calculator's line offsets relative to the end of the origin tip, or (0, 0)
        /// when there is none, passing AbsY before AbsX as the other methods do. It then fills each
        /// pollutant's array with the summed downwind concentration at x1 + i*dx. A calculator that
        /// rejects the offsets stops the calculation with false.
        /// </summary>
        private bool CalcLine()
        {
            try
            {
                //set the axial locations relative to the line origin
                double originX = 0.0;
                double originY = 0.0;

                if (_originTip != null)
                {
                    fswLocation l = _originTip.EndOfTip;
                    originX = l.AbsY.Value;
                    originY = l.AbsX.Value;
                }

                foreach (DispersionCalc dc in _dcList)
                {
                    if (!dc.CalculateLineOffsets(originX, originY))
                        return false;
                }

                double x1 = _axisDW.MinValue.Value;
                double dx = (_axisDW.MaxValue.Value - x1) / (_axisDW.NumPoints.Value - 1);
                double offset = _offset.Value;
                double result;

                foreach (DispResults dp in _results)
                {
                    for (int i = 0; i < _axisDW.NumPoints.Value; i++)
                    {
                        double PosX = x1 + i * dx;
                        result = 0.0;
                        double dummy = 0.0;
                        foreach (DispersionCalc dc in _dcList)
                        {
                            dummy = dc.CalculateDWConcentration(dp.PolName, PosX, offset);
                            if (InVolumeConc())
                                dummy = dc.CalculateTraceVolumeFraction(dp.PolName, dummy);
                            result += dummy;
                        }
                        dp.Results[i] = result;
                    }
                }

                return true;
            }
            catch
            {
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                    string.Format("Calculating line plot for dispersion {0} : ", Name)));
                return false;
            }
        }

        public string Axis1Label
        {
            get { return _axisN.Title; }
        }

        public string Axis2Label
        {
            get { return _axisE.Title; }
        }

        /// <summary>
        /// Places the overlay image in plot coordinates. Width comes from the easting overlay axis
        /// range and height from the northing one. Each corner coordinate is the reference position
        /// minus the offset measured from the overlay axis minimum. Example: reference AbsY 200,
        /// offset2 50 and overlay axis2 minimum 0 give ImageXMin = 200 - 50 = 150.
        /// </summary>
        public bool GetImageProperties(ref double ImageXMin, ref double ImageYMin,
            ref double ImageWidth, ref double ImageHeight)
        {
            if (!_axisN.IsReady || !_axisE.IsReady)
                return false;

            if (_olayReferenceLocation == null)
                return false;
            double ReferenceX = 0.0;
            double ReferenceY = 0.0;
            _olayReferenceLocation.CalculateAbsCoordinates(false);
            ReferenceX = _olayReferenceLocation.AbsX.CalculationValue;
            ReferenceY = _olayReferenceLocation.AbsY.CalculationValue;

            ImageWidth = _olayFileAxis2.Range;
            ImageHeight = _olayFileAxis1.Range;

            double OffsetY = _olayFileOffset1.CalculationValue - _olayFileAxis1.MinValue.CalculationValue;
            double OffsetX = _olayFileOffset2.CalculationValue - _olayFileAxis2.MinValue.CalculationValue;
            ImageXMin = ReferenceY - OffsetX;
            ImageYMin = ReferenceX - OffsetY;
            return true;
        }

        /// <summary>
        /// Only isopleth index 0 exists; any other index gives null.
        /// </summary>
        public fswGridAxis GetPlotAxis1(int IsoIndex)
        {
            if (IsoIndex != 0)
                return null;
            return _plotAxis1;
        }

        public fswGridAxis GetPlotAxis2(int IsoIndex)
        {
            if (IsoIndex != 0)
                return null;
            return _plotAxis2;
        }

        public string IsoTitle(int IsoIndex)
        {
            if (IsoIndex != 0)
                return "";
            return "Dispersion";
        }

        public fswIsoPlotOptions GetIsoOptions(int IsoIndex)
        {
            if (IsoIndex != 0)
                return null;
            return _plotOptions;
        }

        public dnumResultArray GetIsoValues(int IsoIndex)
        {
            if (IsoIndex != 0)
                return null;
            return _plotResults;
        }

        public contour GetIsoContour(int IsoIndex)
        {
            if (IsoIndex != 0)
                return null;
            return _contour;
        }

        /// <summary>
        /// Compares against the exact choice text, so any other value means mass concentration.
        /// </summary>
        public bool InVolumeConc()
        {
            if (_gaussianDispersionDisplay.Value == "Trace Volume Fraction")
                return true;
            return false;
        }

        public string GridOffsetString
        {
            get
            {
                return "Elevation Offset";
            }
        }

        /// <summary>
        /// Copies the new options to every other dispersion in the case that uses the same
        /// concentration display, so mass and trace volume colour schemes stay separate; IsoIndex
        /// is not used.
        /// </summary>
        public void UpdateAllOptions(fswIsoPlotOptions NewOpts, int IsoIndex)
        {
            foreach (fswGDisp Disp in GetCase().GDispersions)
            {
                if ((object)Disp != this && InVolumeConc() == Disp.InVolumeConc())
                {
                    Disp.PlotOptions.CopyOptDetails(NewOpts);
                    Disp.UpdateView(null, globals.fswUpdateViewEnum.uvResults);
                }
            }
        }

        public fswGridAxis Axis1
        {
            get
            {
                return _axisN;
            }
        }

        public fswGridAxis Axis2
        {
            get
            {
                return _axisE;
            }
        }

        public globals.fswGridOrientation GridOrientation
        {
            get
            {
                return globals.fswGridOrientation.goXY;
            }
        }

        public double DownwindDistance(fseVector P)
        {
            return Constants.Defines.UNKNOWN;  //not implemented
        }

        public fseVector FindInterceptPoint(fseVector p1, fseVector p2)
        {
            return null;    //not implemented
        }

        public bool GetPlotFlame(int IsoIndex)
        {
            return false;
        }

        public int GetIsoCode(int IsoIndex)
        {
            return 4;
        }
        #endregion

        #region ICaseStudy Interface

        //variable lists
        List<csVarWrapper> _csInputVars = null;
        /// <summary>
        /// Created by InitialiseCaseStudy, which the constructor calls, so these are null only
        /// before construction completes.
        /// </summary>
        List<csVarWrapper> _csInputRangeVars = null;
        List<csVarWrapper> _csResultVars = null;

        //action lists
        static List<csActionOption> _csActionOptions = null;

        public List<csVarWrapper> GetInputVars
        {
            get
            {
                return _csInputVars;
            }
        }

        public List<csVarWrapper> GetInputRangeVars
        {
            get
            {
                return _csInputRangeVars;
            }
        }

        public List<csVarWrapper> GetResultVars
        {
            get
            {
                return _csResultVars;
            }
        }

        public List<csActionOption> GetActionOptions
        {
            get
            {
                return _csActionOptions;
            }
        }

        public string SortOrder
        {
            get
            {
                return _sortOrder;
            }
        }

        /// <summary>
        /// Only stores the sort type; nothing here reorders any list.
        /// </summary>
        public void Sort(string SortType)
        {
            _sortOrder = SortType;
        }

        /// <summary>
        /// Offers the display choice as an input variable with code 1 and as a result variable with
        /// code 2.
        /// </summary>
        public void InitialiseCaseStudy()
        {
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();

            #region Add Input Variables
            _csInputVars.Add(new csVarWrapper("Gaussian Dispersion Display",
                _gaussianDispersionDisplay, 1));
            #endregion

            #region Add Result Variables
            _csResultVars.Add(new csVarWrapper("Gaussian Dispersion Display",
                _gaussianDispersionDisplay, 2));
            #endregion


            InitialiseActions();
        }

        /// <summary>
        /// Built once and shared by all dispersions; each action lists its parameters and file
        /// formats separated by '|'.
        /// </summary>
        static void InitialiseActions()
        {
            if (_csActionOptions == null)
            {
                _csActionOptions = new List<csActionOption>();

                _csActionOptions.Add(new csActionOption("Save Plot",
                    "Contour|Downwind", "jpg|bmp|png|emf|pdf"));
                _csActionOptions.Add(new csActionOption("Save Table",
                    "Contour|Downwind", "xls|csv|txt"));
                _csActionOptions.Add(new csActionOption("Save Graphic Report",
                    "Contour", "jpg|bmp|png|emf|pdf"));
            }
        }

        /// <summary>
        /// A root ending in a backslash is treated as a folder and used as is; otherwise '_' joins
        /// it to the file name. Example: root "run1", file "plot" and option "png" give
        /// "run1_plot.png". Unknown actions do nothing.
        /// </summary>
        public void RunAction(string SaveRoot, csAction TheAction)
        {
            string preRoot = SaveRoot.EndsWith("\\") ? SaveRoot : SaveRoot + "_";

            switch (TheAction.Action)
            {
                default:
                    break;
                case "Save Plot":
                    CSSavePlot(preRoot, TheAction);
                    break;
                case "Save Table":
                    CSSaveTable(preRoot, TheAction);
                    break;
                case "Save Graphic Report":
                    CSSaveGReport(preRoot, TheAction);
                    break;
            }
        }

        /// <summary>
        /// Contour plots go through the isopleth exporter; downwind plots build the chart
        /// off-screen and save it in the format named by the option.
        /// </summary>
        private void CSSavePlot(string SaveRoot, csAction TheAction)
        {
            string Adr = SaveRoot + TheAction.FileName + "." + TheAction.Option;
            C1Chart aChart;

            switch (TheAction.Parameter)
            {
                case "Contour":
                    ExportIsoFile(0, true, Adr);
                    break;
                case "Downwind":
                    aChart = new C1Chart();
                    CreateLineChart(aChart);
                    grids.SaveChart(aChart, Adr, TheAction.Option);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Contour tables are laid out by a result table over the grid axes; downwind tables use
        /// UpdateResults_LineTable on a fresh grid.
        /// </summary>
        private void CSSaveTable(string SaveRoot, csAction TheAction)
        {
            string Adr = SaveRoot + TheAction.FileName + "." + TheAction.Option;
            viewResultTable aTable;
            C1FlexGrid TheGrid;

            switch (TheAction.Parameter)
            {
                case "Contour":
                    aTable = new viewResultTable();
                    aTable.SetDesc("Dispersion");
                    aTable.UpdateResults(_axisN, _axisE, _plotResults);
                    grids.SaveGrid(Adr, TheAction.Option, aTable.TheTable);
                    break;
                case "Downwind":
                    TheGrid = new C1FlexGrid();
                    UpdateResults_LineTable(TheGrid);
                    grids.SaveGrid(Adr, TheAction.Option, TheGrid);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves the isopleth report for index 0, using the full layout file path.
        /// </summary>
        private void CSSaveGReport(string SaveRoot, csAction TheAction)
        {
            graphicReport2 TheReport = new graphicReport2();
            string Adr = SaveRoot + TheAction.FileName + "." + TheAction.Option;
            TheReport.SaveIsoplethReport(Adr, this, 0, LayoutFileFull);
        }
        #endregion
    }
}
