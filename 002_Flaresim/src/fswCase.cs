/*
 * Holds one open case: it owns every object collection, reads and writes the case as XML, runs
 * calculations on a worker thread and passes change notices to its members. The constructor builds
 * the collections and registers most of them in _notifyList. AddItem, RemoveItem, RenameItem,
 * ClearResults and UpdateAllViews send their notices to every entry of that list. ReadCase checks
 * the root element, reads each section, runs a second RecallFixUp pass and then the version
 * checks, which may request a recalculation at the end. Calculate starts an engine on a separate
 * thread while the calling thread polls a finished event, shows queued errors and progress, and
 * handles a stop request. SaveCase, SaveCaseZip and SaveAsFSZ write the case file, a fluid-only
 * file or archives of the case and its external files.
 */
using forms = System.Windows.Forms;
using WW.Cad.Drawing;
using System.Linq;
using System.Threading;
using Flaresim.FlaresimImage;
using Flaresim.FlaresimThermo;

namespace Flaresim
{
    /// <summary>
    /// Summary description for fswCase.
    /// </summary>
    public class fswCase : fswObj
    {
        #region Private Variables

        /// <summary>
        /// Folder part of the case file, including the trailing backslash, or empty for a new case.
        /// FullName and FolderName append _caseName to it directly.
        /// </summary>
        private string _casePath = "";
        /// <summary>
        /// File name with extension, or "New " plus the key for a case opened from the default
        /// template. The same text is copied into the displayed _name.
        /// </summary>
        private string _caseName = "";
        /// <summary>
        /// Stays true until a real file has been read or the case has been saved. In ReadCase it
        /// decides whether the wizard, the upgrade notice and CloseDefaultNew apply.
        /// </summary>
        private bool _newCase = true;
        /// <summary>
        /// Set by the version checks during ReadCase. If it is still true at the end of the read,
        /// ReadCase runs Calculate(false).
        /// </summary>
        private bool _reqReCalc;
        /// <summary>
        /// Calculate polls this every 100 ms while the worker thread runs and aborts the thread
        /// when it is true. It is reset to false at the start of each run.
        /// </summary>
        private bool _killCalcs;

        /// <summary>
        /// Members that receive the broadcast calls (AddedObject, DeletedObject, RenamedObject,
        /// ClearResults, UpdateView, SetResultsOK, Delete). Locations, overlays and report options
        /// are not in it. The summary and the calculation options sit at the front, and items
        /// passed to AddItem are inserted ahead of everything.
        /// </summary>
        private System.Collections.Generic.List<fswObj> _notifyList;
        private fswWizard _wizard;
        private fswCaseSummary _caseSummary;
        private fswComponents _components;
        private fswLocations _locations;
        private fswEnvironments _environments;
        private fswFluids _fluids;
        private fswStacks _stacks;
        private fswRPoints _rPoints;
        private fswRGrids _rGrids;
        private fswAssistFluids _assistFluids;
        private fswCalcOptions _calcOptions;
        private fswTips _tips;
        private fswShields _shields;
        private fswGDisps _gDispersions;
        private System.Collections.Generic.List<fswReport> _reports;
        private fswReportOpts _reportOpts;
        private fswOverlays _overlays;
        private fswKODrums _koDrums;
        private fswSealDrums _sealDrums;
        private fswNotes _Notes;
        private fswCaseStudies _caseStudies;
        /// <summary>
        /// Errors not yet shown in the case view. AddErrorMessage adds to it and
        /// OutputErrorMessages empties it; _errors keeps the full list without duplicates.
        /// </summary>
        private System.Collections.Generic.Queue<fswError> _errorQueue;
        /// <summary>
        /// Progress values queued by AddProgress under a lock and replayed into the view by
        /// OutputErrorMessages.
        /// </summary>
        private System.Collections.Generic.Queue<int> _progress;
        private fswErrors _errors;

        // View Variables
        private viewCase _caseView;
        /// <summary>
        /// Set by ClearResults on any change, and cleared after a read or a normal save.
        /// </summary>
        private bool _isdirty = false;
        // Recall variables
        private bool _inRecall = false;
        /// <summary>
        /// Re-entrancy guard set by Delete. It also makes ClearResults and RemoveItem return at
        /// once, so members that delete themselves don't trigger further notices.
        /// </summary>
        private bool _inDelete = false;
        /// <summary>
        /// Set by ValidateInputFile from the root element name: the year or digit in the name (e.g.
        /// 2024 or 5), or 2 for a name without one.
        /// </summary>
        private int _fileVersionRead;
        private string _xc;

        // Calculation thread variables
        private bool _isCalculating = false;

        // Lock Name Variable
        private string _lockcode;

        // Case Studies variables
        private bool _inCaseStudy;

        // Calculation thread variables
        private object[] mTaskArgs;
        /// <summary>
        /// The worker thread of the current or last run. Only Calculate uses it, to start the
        /// thread and to abort it.
        /// </summary>
        private Thread mTaskThread;
        /// <summary>
        /// Signalled by CalculateThread in its finally block. Calculate waits on it in 100 ms
        /// slices and resets it before and after each run.
        /// </summary>
        private ManualResetEvent mTaskThreadFinishedEvent = new ManualResetEvent(false);

        // Command Server Variables
        private System.Collections.Generic.List<csVarWrapper> _csInputVars;
        private System.Collections.Generic.List<csVarWrapper> _csInputRangeVars;
        private System.Collections.Generic.List<csVarWrapper> _csResultVars;
        private static System.Collections.Generic.List<csActionOption> _csActionOptions;
        private string _sortOrder;
        #endregion

        #region Constructor & Reconstructor

        /// <summary>
        /// Create new Case, add pre-set items
        /// </summary>
        public fswCase()
        {
            // The key comes from fswFlaresim.NewCaseKey. It also names a case opened from the
            // default template, e.g. "New " plus the key.
            _key = fswFlaresim.NewCaseKey;
            _errorQueue = new System.Collections.Generic.Queue<fswError>();
            _progress = new System.Collections.Generic.Queue<int>();
            _notifyList = new System.Collections.Generic.List<fswObj>();

            _errors = new fswErrors();

            // First the case components
            _components = new fswComponents(this);
            // Each collection is created with this case as owner. Apart from locations and
            // overlays, each is registered for notices in this order.
            _notifyList.Add(_components);
            _locations = new fswLocations(this);
            _environments = new fswEnvironments(this);
            _notifyList.Add(_environments);
            _fluids = new fswFluids(this);
            _notifyList.Add(_fluids);
            _stacks = new fswStacks(this);
            _notifyList.Add(_stacks);
            _rPoints = new fswRPoints(this);
            _notifyList.Add(_rPoints);
            _rGrids = new fswRGrids(this);
            _notifyList.Add(_rGrids);
            _assistFluids = new fswAssistFluids(this);
            _notifyList.Add(_assistFluids);
            _tips = new fswTips(this);
            _notifyList.Add(_tips);
            _shields = new fswShields(this);
            _notifyList.Add(_shields);
            _gDispersions = new fswGDisps(this);
            _notifyList.Add(_gDispersions);
            _overlays = new fswOverlays(this);
            _koDrums = new fswKODrums(this);
            _notifyList.Add(_koDrums);
            _sealDrums = new fswSealDrums(this);
            _notifyList.Add(_sealDrums);
            _caseStudies = new fswCaseStudies(this);
            _notifyList.Add(_caseStudies);
            _Notes = new fswNotes(this);
            _notifyList.Add(_Notes);

            // Add the origin to the locations list

            fswLocation origin = new fswLocation(this, "Origin", "Origin", null);
            // The origin location is added before the library components are read and before any
            // file is loaded, so every case starts with it.
            _locations.Add(origin, true);

            // Library components are read during construction, so every case already holds them
            // before ReadCase runs.
            _components.ReadLibComponents();

            // Now handle the calculation options and inputsummary
            _calcOptions = new fswCalcOptions(this);
            // The calculation options are inserted at index 0, then the summary is inserted ahead
            // of them. The summary is therefore first and the calculation options second in every
            // broadcast.
            _notifyList.Insert(0, _calcOptions);
            _caseSummary = new fswCaseSummary(this);
            _notifyList.Insert(0, _caseSummary);
            // Report options and the report list are kept outside _notifyList, so broadcasts never
            // reach them.
            _reportOpts = new fswReportOpts(this);
            _reports = new System.Collections.Generic.List<fswReport>();

            _wizard = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Expected to end with a backslash whenever it is not empty, because FullName joins it to
        /// the file name with nothing in between.
        /// </summary>
        public string CasePath
        {
            get { return _casePath; }
            set { _casePath = value; }
        }

        /// <summary>
        /// Read-only from outside; only ReadCase and SaveCase change it.
        /// </summary>
        public bool NewCase
        {
            get { return _newCase; }
        }

        /// <summary>
        /// Version checks set this during a read. ReadCase resets it to false when a read starts.
        /// </summary>
        public bool RequireReCalc
        {
            get { return _reqReCalc; }
            set { _reqReCalc = value; }
        }

        public bool InRecall
        {
            get { return _inRecall; }
        }

        /// <summary>
        /// ReadCase resets this to false at the start of every read.
        /// </summary>
        public bool InCaseStudy
        {
            get { return _inCaseStudy; }
            set { _inCaseStudy = value; }
        }

        /// <summary>
        /// Path plus name with no separator added, e.g. "C:\cases\" + "plant.fsw" gives
        /// C:\cases\plant.fsw. A new case gives just its "New " name.
        /// </summary>
        public string FullName
        {
            get { return _casePath + _caseName; }
        }

        public bool IsCalculating
        {
            get { return _isCalculating; }
            set { _isCalculating = value; }
        }

        /// <summary>
        /// Strips the .fsw extension, or failing that the .xml extension, from the full name,
        /// matching case-insensitively: C:\cases\Plant.FSW gives C:\cases\Plant. It returns an
        /// empty string when neither extension occurs. SaveCase creates a folder with this same
        /// stripped name beside the case file.
        /// </summary>
        public string FolderName
        {
            get
            {
                string fullName = _casePath + _caseName;
                int extPos = fullName.ToLower().LastIndexOf(".fsw");
                if (extPos < 0)
                {
                    extPos = fullName.ToLower().LastIndexOf(".xml");
                    if (extPos < 0)
                    {
                        return "";
                    }
                }
                return fullName.Remove(extPos);
            }
        }

        public bool IsDirty
        {
            get { return _isdirty; }
            set { _isdirty = value; }
        }

        public string WorkingEnv
        {
            get { return _xc.ToString(); }
        }

        public int FileVersionRead
        {
            get { return _fileVersionRead; }
        }

        public int BuildNumber
        {
            get
            {
                if (_caseSummary == null)
                {
                    return -1;
                }
                string version = _caseSummary.FileVersion;
                int start = version.LastIndexOf('.') + 1;
                return System.Convert.ToInt32(version.Substring(start));
            }
        }

        public fswReportOpts ReportOptions
        {
            get { return _reportOpts; }
        }

        public string XC
        {
            get { return _xc; }
            set { _xc = value; }
        }

        public viewIsoCustomise2 IsoCustomise
        {
            get { return null; }
        }

        public viewIsoZoom2 IsoZoom
        {
            get { return null; }
        }

        public fswWizard Wizard
        {
            get { return _wizard; }
        }

        public fswErrors Errors
        {
            get { return _errors; }
        }

        /// <summary>
        /// Taken from the saved error list, so it covers errors loaded with the file as well as
        /// errors from runs.
        /// </summary>
        public fswErrorEnum MaxErrorLevel
        {
            get { return _errors.MaxLevel; }
        }

        /// <summary>
        /// Write-only. Setting it to true while Calculate is polling stops the run at the next 100
        /// ms check.
        /// </summary>
        public bool KillCalcs
        {
            set { _killCalcs = value; }
        }

        public string LockCode
        {
            get { return _lockcode; }
            set { _lockcode = value; }
        }

        public fswComponents Components
        {
            get { return _components; }
        }

        public fswEnvironments Environments
        {
            get { return _environments; }
        }

        public fswFluids Fluids
        {
            get { return _fluids; }
        }

        public fswStacks Stacks
        {
            get { return _stacks; }
        }

        public fswTips Tips
        {
            get { return _tips; }
        }

        public fswShields Shields
        {
            get { return _shields; }
        }

        public fswLocations Locations
        {
            get { return _locations; }
        }

        public fswRPoints RPoints
        {
            get { return _rPoints; }
        }

        public fswRGrids RGrids
        {
            get { return _rGrids; }
        }

        public fswGDisps GDispersions
        {
            get { return _gDispersions; }
        }

        public fswAssistFluids AssistFluids
        {
            get { return _assistFluids; }
        }

        public fswKODrums KODrums
        {
            get { return _koDrums; }
        }

        public fswSealDrums SealDrums
        {
            get { return _sealDrums; }
        }

        public fswNotes Notes
        {
            get { return _Notes; }
        }

        public fswCalcOptions CalcOptions
        {
            get { return _calcOptions; }
        }

        public fswCaseSummary CaseSummary
        {
            get { return _caseSummary; }
        }

        public fswOverlays Overlays
        {
            get { return _overlays; }
        }

        public fswCaseStudies CaseStudies
        {
            get { return _caseStudies; }
        }

        #endregion

        #region Delete

        /// <summary>
        /// Tears the case down once. It closes the view unless the call came from the view itself,
        /// deletes the reports, removes the case from fswFlaresim, then deletes each notify-list
        /// member before the base object.
        /// </summary>
        public void Delete(bool FromView)
        {
            // Make sure Components are cleaned out!
            if (_inDelete) return;
            _inDelete = true;
            if (_caseView != null)
            {
                // When FromView is true the view is already closing, so it is not closed again
                // here. The reference is dropped in both cases.
                if (!FromView)
                {
                    _caseView.Close();
                }
                _caseView = null;
            }

            // Always deletes the first report. The loop ends only if each report's Delete takes it
            // out of _reports, as RemoveReport does; otherwise it would delete the same report
            // forever.
            while (_reports.Count > 0)
            {
                _reports[0].Delete(false);
            }

            fswFlaresim.RemoveCase(this);

            // Locations, overlays and report options are not in _notifyList, so this loop does not
            // delete them.
            foreach (fswObj ob in _notifyList)
            {
                ob.Delete();
            }

            base.Delete();
        }

        #endregion

        #region Creation and managament of Reports

        /// <summary>
        /// Creates a report owned by this case, keeps it in _reports and opens its view at once.
        /// </summary>
        public void AddNewReport()
        {
            fswReport _report = new fswReport(this);
            _reports.Add(_report);
            _report.ViewData();
        }

        /// <summary>
        /// Only drops the reference; the report itself is not deleted here.
        /// </summary>
        public void RemoveReport(fswReport Report)
        {
            _reports.Remove(Report);
        }

        #endregion

        #region Creation and Deletion of IsoCustomise and IsoZoom

        /// <summary>
        /// Opens the tool window near the top right of the case view: X = view Left + Width - tool
        /// Width - 5, Y = view Top + 100. A 1000-wide view at Left 0 with a 200-wide tool gives X
        /// 795. Without a case view the tool is shown at its default position and is not registered
        /// as a toolbox.
        /// </summary>
        public viewIsoCustomise2 CreateIsoCustomise()
        {

            viewIsoCustomise2 _isoCustomise = new viewIsoCustomise2();
            if (_caseView != null)
            {
                System.Drawing.Point loc = new System.Drawing.Point();
                loc.X = _caseView.Left + _caseView.Width - _isoCustomise.Width - 5;
                loc.Y = _caseView.Top + 100;
                _isoCustomise.Location = loc;

                _caseView.AddToolBox(_isoCustomise);
            }
            _isoCustomise.Show();
            return _isoCustomise;
        }

        /// <summary>
        /// Removes the form from the case view's toolboxes. The form is not closed here.
        /// </summary>
        public void DeleteIsoCustomise(forms.Form _isoCustomise)
        {
            if (_caseView != null)
            {
                _caseView.RemoveToolBox(_isoCustomise);
            }


            _isoCustomise = null;
        }

        /// <summary>
        /// Uses the same placement rule as CreateIsoCustomise, for the zoom tool.
        /// </summary>
        public viewIsoZoom2 CreateIsoZoom()
        {
            viewIsoZoom2 _isoZoom = new viewIsoZoom2();
            if (_caseView != null)
            {
                System.Drawing.Point loc = new System.Drawing.Point();
                loc.X = _caseView.Left + _caseView.Width - _isoZoom.Width - 5;
                loc.Y = _caseView.Top + 100;
                _isoZoom.Location = loc;

                _caseView.AddToolBox(_isoZoom);
            }
            _isoZoom.Show();
            return _isoZoom;
        }

        public void DeleteIsoZoom(forms.Form _isoZoom)
        {
            if (_caseView != null)
            {
                _caseView.RemoveToolBox(_isoZoom);
            }
            _isoZoom = null;
        }

        #endregion

        #region Wizard Stuff

        /// <summary>
        /// Removes the wizard's form from the case view when both exist, then drops the wizard so
        /// the Wizard property returns null.
        /// </summary>
        public void RemoveWizard()
        {
            if (_wizard != null)
            {
                if (_caseView != null)
                {
                    forms.Form tempView = (forms.Form)_wizard.GetView();
                    _caseView.RemoveFormView(tempView);
                }
                _wizard = null;
            }
        }

        #endregion

        #region Fundamental view thingies
        /// <summary>
        /// Creates the case view on the first call only and also stores it in the base _fswView.
        /// Every call re-parents it to the main window and shows it.
        /// </summary>
        public override forms.Control ViewData()
        {
            if (_caseView == null)
            {
                _caseView = new viewCase(this);
                _fswView = _caseView;
            }
            _caseView.MdiParent = fswFlaresim.MainWindow;
            _caseView.Show();
            return _fswView;
        }

        /// <summary>
        /// Passes a change in another object on to the case view. Notices sent by the case itself
        /// are ignored. Nothing is refreshed while _isCalculating is true; Calculate calls
        /// UpdateAllViews once the run ends.
        /// </summary>
        public override void UpdateView(fswObj Obj, globals.fswUpdateViewEnum Scope)
        {
            if (_caseView != null && Obj != this)
            {
                if (!_isCalculating)
                    _caseView.UpdateView(Obj);
            }
        }

        /// <summary>
        /// Passes the scope to every notify-list member, with the case as the sender.
        /// </summary>
        public void UpdateAllViews(globals.fswUpdateViewEnum Scope)
        {
            foreach (fswObj ob in _notifyList)
            {
                ob.UpdateView(this, Scope);
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Copies plot settings from the global preferences into each grid, dispersion and point,
        /// then refreshes their results views. The preference slots are fixed by position: grid
        /// slots 0 to 2 come from slots 0 to 2, grid slot 3 from slot 7 or 3, dispersions from slot
        /// 6 or 4, and points from slot 5.
        /// </summary>
        public void UpdatePlotPrefs()
        {
            foreach (fswRGrid grd in _rGrids)
            {
                grd.PlotOptions[0].CopyOptDetails(fswFlaresim.Preferences.PlotOptions[0]);
                grd.PlotOptions[1].CopyOptDetails(fswFlaresim.Preferences.PlotOptions[1]);
                grd.PlotOptions[2].CopyOptDetails(fswFlaresim.Preferences.PlotOptions[2]);
                // The fourth grid plot takes preference slot 7 when the grid reports InLELConc,
                // otherwise slot 3.
                if (grd.InLELConc())
                    grd.PlotOptions[3].CopyOptDetails(fswFlaresim.Preferences.PlotOptions[7]);
                else
                    grd.PlotOptions[3].CopyOptDetails(fswFlaresim.Preferences.PlotOptions[3]);
                grd.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            }
            foreach (fswGDisp gds in _gDispersions)
            {
                // Dispersions in volume concentration take preference slot 6; the others take slot
                // 4.
                if (gds.InVolumeConc())
                    gds.PlotOptions.CopyOptDetails(fswFlaresim.Preferences.PlotOptions[6]);
                else
                    gds.PlotOptions.CopyOptDetails(fswFlaresim.Preferences.PlotOptions[4]);
                gds.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            }
            foreach (fswRPoint rpt in _rPoints)
            {
                rpt.PlotOption.CopyOptDetails(fswFlaresim.Preferences.PlotOptions[5]);
                rpt.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            }
        }

        /// <summary>
        /// Asks every stack to run CopySA; nothing else in the case is touched.
        /// </summary>
        public void UpdateStackSA()
        {
            foreach (fswStack stack in _stacks)
            {
                stack.CopySA();
            }
        }
        #endregion

        #region Looking After results status
        /// <summary>
        /// Keeps existing errors when the clear happens during a calculation, so messages raised by
        /// the run survive. Otherwise the errors are cleared together with the results.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (!_isCalculating)
            {
                ClearResults(Local, false);
            }
            else
            {
                ClearResults(Local, true);
            }
        }

        /// <summary>
        /// Marks the case dirty and the results invalid. Members are cleared only when the results
        /// were valid, so calls after the first do no member work. It returns at once while a file
        /// is being read or the case deleted, which keeps a freshly loaded case clean.
        /// </summary>
        public void ClearResults(bool Local, bool PreserveErrors)
        {
            if (_inRecall || _inDelete) return;
            _isdirty = true;
            if (_resultsok)
            {
                foreach (fswObj ob in _notifyList)
                {
                    ob.ClearResults(false);
                }
            }
            _resultsok = false;
            // With PreserveErrors false, both the saved error list and the display queue are
            // emptied.
            if (!PreserveErrors)
            {
                _errors.Clear();
                _errorQueue.Clear();
            }
            if (_caseView != null)
                _caseView.UpdateStatus();
            // Returns keyboard focus to the last focused control recorded by fswFlaresim, after
            // the status update.
            if (fswFlaresim.LastFocus != null)
                fswFlaresim.LastFocus.Focus();
        }

        /// <summary>
        /// Lets each member refresh its own status, then sets _resultsok to true. That lets
        /// ClearResults pass its guard and clear every member, even when the case already held its
        /// results as invalid.
        /// </summary>
        public void ForceClearResults(bool PreserveErrors)
        {
            UpdateResultsStatus();
            _resultsok = true;
            ClearResults(false, PreserveErrors);
        }

        /// <summary>
        /// Asks each member to recompute its own results-ok state; the case's _resultsok is not
        /// changed here.
        /// </summary>
        public void UpdateResultsStatus()
        {
            foreach (fswObj ob in _notifyList)
            {
                ob.SetResultsOK();
            }
        }
        #endregion

        #region Reading and Saving Cases

        /// <summary>
        /// Loads a case file into this already built case and returns false on any failure.
        /// fsexFlaresimException is caught silently; any other exception is wrapped in one that
        /// names the file. The order is: all sections read, a second RecallFixUp pass, then the
        /// version checks, which may set RequireReCalc and start a calculation at the end.
        /// </summary>
        public bool ReadCase(string CaseName)
        {
            _reqReCalc = false;
            _inCaseStudy = false;
            // A path ending in default.fsw, in any letter case, is the template for a new case. It
            // gets the name "New " plus the key and no path, so a later save must choose a file.
            if (CaseName.ToLower().EndsWith("default.fsw"))
            {
                _newCase = true;
                _caseName = "New " + _key;
                _name = _caseName;
                _casePath = "";
            }
            else
            {
                _newCase = false;
                // Splits at the last backslash: C:\cases\plant.fsw gives name plant.fsw and path
                // C:\cases\. With no backslash, slash is -1, so the name is the whole string and
                // the path is empty.
                int slash = CaseName.LastIndexOf('\\');
                _caseName = CaseName.Substring(slash + 1).Trim();
                _name = _caseName;
                _casePath = CaseName.Substring(0, slash + 1);
            }
            try
            {
                // While _inRecall is true, ClearResults does nothing, so reading each section
                // neither marks the case dirty nor clears anything.
                _inRecall = true;
                // Also sets _fileVersionRead from the root element name; the version tests below
                // depend on it.
                System.Xml.Linq.XElement elCase = ValidateInputFile(CaseName, false);
                if (elCase == null)
                {
                    throw new ErrorHandling.fsexFileException(string.Format("File {0} does not seem to be a valid Flaresim input file", CaseName));
                }
                // The summary is read first because reading the components needs its
                // FileVersionCode.
                _caseSummary.XmlRead(elCase);
                _environments.XmlRead(elCase);
                _locations.XmlRead(elCase);
                _components.XmlRead(elCase, _caseSummary.FileVersionCode);
                _stacks.XmlRead(elCase);
                _fluids.XmlRead(elCase, false);
                _assistFluids.XmlRead(elCase);
                _tips.XmlRead(elCase);
                _rPoints.XmlRead(elCase);
                _rGrids.XmlRead(elCase);
                _shields.XmlRead(elCase);
                _calcOptions.XmlRead(elCase);
                // Which sections are read depends on the root version. A version 4 root reads
                // dispersions, overlays, KO drums and notes but not seal drums. Any year-numbered
                // root such as 2024 reads every section except overlays.
                if (FileVersionRead > 2)
                {
                    _gDispersions.XmlRead(elCase);
                    if (FileVersionRead < 5)
                    {
                        _overlays.XmlRead(elCase);
                    }
                }
                if (FileVersionRead > 3)
                {
                    _koDrums.XmlRead(elCase);
                    _Notes.XmlRead(elCase);
                }
                if (FileVersionRead > 4)
                {
                    _sealDrums.XmlRead(elCase);
                }
                // The case's units are read into the global preferences object, not into the case.
                fswFlaresim.Preferences.XmlReadCaseUnit(elCase);
                _reportOpts.XmlRead(elCase, _newCase);
                _errors.XmlRead(elCase);
                // The overlay message applies to summary version codes from 30000 up to, but not
                // including, 50000.
                if (_caseSummary.FileVersionCode >= 30000 && _caseSummary.FileVersionCode < 50000)
                {
                    CheckFlaresimOverlays();
                }
                // Also true for the single-digit root versions, since 2 to 6 are all below 2022: a
                // 2021 root and a version 6 root both show the notice. The message box appears
                // only when the exception class's DialogFlag is set.
                if (!_newCase && FileVersionRead < 2022)
                {
                    string message = "Default display settings have been upgraded to improve the clarity of isopleth plots in the software and in exported files.\n\nTry out these new settings in the Preferences window's Plots tab by clicking on \"Update Existing Grids, Points and Dispersion Object\" button.\n\nThe plot update can be done at any time, however this message will no longer appear once the case is saved in this new version.";
                    string caption = "Improvements on isopleth plots";
                    if (ErrorHandling.fsexFlaresimException.DialogFlag)
                    {
                        forms.MessageBox.Show(message, caption, forms.MessageBoxButtons.OK);
                    }
                }
                // This second pass runs only after every XmlRead call, so each collection gets it
                // with the whole case loaded.
                _calcOptions.RecallFixUp();
                _fluids.RecallFixUp();
                _environments.RecallFixUp();
                _locations.RecallFixUp();
                _components.RecallFixup();
                _stacks.RecallFixUp();
                _rPoints.RecallFixUp();
                _tips.RecallFixUp();
                _rGrids.RecallFixUp();
                _gDispersions.RecallFixUp();
                // For root versions 3 and 4 this matches the overlay read condition. Versions 2
                // and below also run it, although they read no overlays.
                if (FileVersionRead < 5)
                {
                    _overlays.RecallFixUp();
                }
                _koDrums.RecallFixUp();
                _sealDrums.RecallFixUp();
                // Case studies are read after every other section has had its second pass, and
                // only for root versions above 3.
                if (FileVersionRead > 3)
                {
                    _caseStudies.XmlRead(elCase);
                    _caseStudies.RecallFixUp();
                }
                // Results count as present when any tip or any receptor point reports ResultsOK
                // after loading.
                _resultsok = false;
                foreach (fswTip tip in _tips)
                {
                    if (tip.ResultsOK())
                        _resultsok = true;
                }
                foreach (fswRPoint rpt in _rPoints)
                {
                    if (rpt.ResultsOK())
                        _resultsok = true;
                }
                // The version checks run while _inRecall is still true, so their changes neither
                // clear results nor mark the case dirty.
                VersionFixups(_caseSummary.FileVersionCode, elCase);
                _inRecall = false;
                _isdirty = false;
                // The wizard is created only for a new case, and only when the preference asks for
                // it.
                if (_newCase && fswFlaresim.Preferences.UseWizard)
                {
                    _wizard = new fswWizard(this);
                }
                // Opening a real file asks fswFlaresim to close the default new case.
                if (!_newCase)
                {
                    fswFlaresim.CloseDefaultNew();
                }
                // Calculate runs after _inRecall is cleared, so its own ClearResults call takes
                // effect.
                if (_reqReCalc)
                {
                    Calculate(false);
                }
            }
            catch (ErrorHandling.fsexFlaresimException)
            {
                _inRecall = false;
                return false;
            }
            catch (System.Exception e)
            {
                _inRecall = false;
                // The wrapping exception is created but not thrown; the method still returns
                // false.
                new ErrorHandling.fsexFlaresimException(string.Format("Unknown error reading file {0}", CaseName), e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A normal save: afterwards the case carries the new file name.
        /// </summary>
        public bool SaveCase(string CaseName)
        {
            return SaveCase(CaseName, false);
        }

        /// <summary>
        /// Writes either a whole case or, for a .fsf path, a fluid-only file. A case file gets a
        /// sibling folder named after it (its path without the extension), passed to several savers
        /// as baseName. With ForReport true, the summary records the current FullName and the case
        /// keeps its name, dirty flag and recent-file entry. Returns false on any failure.
        /// </summary>
        public bool SaveCase(string CaseName, bool ForReport)
        {
            bool fluidFile = false;
            try
            {
                // Any .fsf found in the lowercased path makes this a fluid file, which uses a
                // different root element from a case file.
                int extPos = CaseName.ToLower().LastIndexOf(".fsf");
                if (extPos > -1)
                {
                    fluidFile = true;
                }
                System.Xml.Linq.XDocument doc;
                if (fluidFile)
                    doc = new System.Xml.Linq.XDocument(new System.Xml.Linq.XDeclaration("1.0", "ISO-8859-1", "yes"), new System.Xml.Linq.XElement("Flaresim2026Fluid"));
                else
                    doc = new System.Xml.Linq.XDocument(new System.Xml.Linq.XDeclaration("1.0", "ISO-8859-1", "yes"), new System.Xml.Linq.XElement("Flaresim2026Case"));

                // A case file path must contain .fsw, or else .xml; extPos then marks where the
                // extension starts.
                if (!fluidFile)
                {
                    extPos = CaseName.ToLower().LastIndexOf(".fsw");
                    if (extPos < 0)
                    {
                        extPos = CaseName.ToLower().LastIndexOf(".xml");
                        if (extPos < 0)
                        {
                            throw new ErrorHandling.fsexFileException("File must be saved as .fsw or .xml");
                        }
                    }
                }
                // D:\Work\Plant.fsw gives baseName D:\Work\Plant; after the slash step below,
                // folder becomes d:\work\ in lower case.
                string baseName = CaseName.Remove(extPos);
                string folder = baseName.ToLower();
                string appFolder = System.IO.Path.GetDirectoryName(forms.Application.ExecutablePath);
                // Case files may not be saved anywhere under the executable's folder. Any path
                // containing "program files" is refused for both kinds of file.
                if (!fluidFile && folder.Contains(appFolder.ToLower()))
                {
                    throw new ErrorHandling.fsexFileException("You are not allowed to change files in installation folder: " + appFolder);
                }
                if (folder.Contains("program files"))
                {
                    throw new ErrorHandling.fsexFileException("No permission to save file " + baseName);
                }
                int slash = folder.LastIndexOf('\\');
                if (slash > -1)
                {
                    folder = folder.Substring(0, slash + 1);
                }
                // A save whose parent folder is the root of drive C is refused; only this exact
                // lowercase string is compared.
                if (folder == "c:\\")
                {
                    throw new ErrorHandling.fsexFileException("No permission to save file " + baseName);
                }
                // Case files use baseName as a folder to create, while fluid files only need their
                // parent folder.
                string saveFolder = baseName;
                if (fluidFile)
                {
                    saveFolder = folder;
                }
                // A missing folder is created without a permission probe; an existing one is
                // probed by HasPermissionToSave.
                System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(saveFolder);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                else if (!HasPermissionToSave(saveFolder))
                {
                    throw new ErrorHandling.fsexFileException("No permission to save changes to " + saveFolder);
                }

                System.Xml.Linq.XElement root = doc.Root;
                if (fluidFile)
                {
                    // The fluid file records the package version reported by thermoVMGIface. A
                    // failure here becomes a file exception and stops the save.
                    try
                    {
                        double pkgVer = thermoVMGIface.GetVMGPkgVer();
                        System.Xml.Linq.XElement elVer = new System.Xml.Linq.XElement("VMGPkgVer", pkgVer.ToString());
                        root.Add(elVer);
                    }
                    catch (System.Exception e)
                    {
                        throw new ErrorHandling.fsexFileException("Error saving VMG Pkg Version", e);
                    }
                }
                else
                {
                    // For a report, the summary keeps the case's current full name rather than the
                    // target file name.
                    if (ForReport)
                        _caseSummary.XmlSave(FullName, root, ForReport);
                    else
                        _caseSummary.XmlSave(CaseName, root, ForReport);
                    _calcOptions.XmlSave(root);
                    _environments.XmlSave(root);
                    _locations.XmlSave(root);
                }
                // Assist fluids, components and fluids are written to both kinds of file;
                // components and fluids are told which kind it is.
                _assistFluids.XmlSave(root);
                if (!fluidFile)
                {
                    _stacks.XmlSave(root);
                    _tips.XmlSave(baseName, root);
                }
                _components.XmlSave(root, fluidFile);
                _fluids.XmlSave(root, fluidFile);
                if (!fluidFile)
                {
                    _rPoints.XmlSave(baseName, root);
                    _rGrids.XmlSave(baseName, root);
                    _shields.XmlSave(root);
                    _gDispersions.XmlSave(baseName, root);
                    _koDrums.XmlSave(root);
                    _sealDrums.XmlSave(root);
                    _Notes.XmlSave(root);
                    _caseStudies.XmlSave(baseName, root);
                    fswFlaresim.Preferences.XmlSaveCaseUnit(root);
                    _reportOpts.XmlSave(root);
                    _errors.XmlSave(root);
                }
                // The case file itself is written last, and only when every section before it
                // succeeded.
                doc.Save(CaseName);
            }
            catch (ErrorHandling.fsexFlaresimException)
            {
                return false;
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException(string.Format("Unexpected error saving file {0}", CaseName), e);
                return false;
            }
            // Bookkeeping for a normal case save only: record the name and time, clear the dirty
            // and new flags, rename the case from the path, rebuild the report and add the file to
            // the recent-file list.
            if (!ForReport && !fluidFile)
            {
                _caseSummary.LastSavedAs = CaseName;
                _caseSummary.SetLastSavedTime();
                _caseSummary.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _isdirty = false;
                _newCase = false;
                int slash = CaseName.LastIndexOf('\\');
                _caseName = CaseName.Substring(slash + 1).Trim();
                _name = _caseName;
                _casePath = CaseName.Substring(0, slash + 1);
                fswReport.BuildReport(_casePath, _name);
                fswFlaresim.UpdateRecentFiles(CaseName);
            }
            return true;
        }

        /// <summary>
        /// Tests write access by creating and deleting a subfolder. If testFolder_ABCD_WXYZ_9876
        /// already exists, _00 is appended until a free name is found. Returns false if creation
        /// throws or the folder is missing after Refresh.
        /// </summary>
        private bool HasPermissionToSave(string folderName)
        {
            bool allowed = true;
            string testName = folderName + "\\testFolder_ABCD_WXYZ_9876";
            System.IO.DirectoryInfo testDir = new System.IO.DirectoryInfo(testName);
            while (testDir.Exists)
            {
                testName += "_00";
                testDir = new System.IO.DirectoryInfo(testName);
            }
            try
            {
                testDir.Create();
                testDir.Refresh();
                if (testDir.Exists)
                    testDir.Delete();
                else
                    allowed = false;
            }
            catch (System.Exception)
            {
                allowed = false;
            }
            return allowed;
        }

        /// <summary>
        /// Zips the saved case file with each non-empty external file of the grids and dispersions,
        /// by their full paths. Any exception gives false, and nothing in the case is changed.
        /// </summary>
        public bool SaveCaseZip(string FileName)
        {
            try
            {
                // The zip file is the case file with its extension changed to .zip.
                C1.C1Zip.C1ZipFile zip = new C1.C1Zip.C1ZipFile(System.IO.Path.ChangeExtension(FileName, ".zip"));
                zip.Entries.Add(FileName);
                foreach (fswRGrid grd in _rGrids)
                {
                    if (grd.ExternalFile.Value != "")
                        zip.Entries.Add(grd.ExternalFile.Value);
                }
                foreach (fswGDisp gds in _gDispersions)
                {
                    if (gds.ExternalFile.Value != "")
                        zip.Entries.Add(gds.ExternalFile.Value);
                }
                zip.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The case is saved into a temporary folder with its external grid and dispersion files,
        /// and the whole folder is zipped. Path, names, dirty and new flags, last saved name and
        /// recent files are restored in finally because SaveCase points the case at the temporary file.
        /// </summary>
        public bool SaveAsFSZ(string ZipFile)
        {
            // Snapshot of the values that SaveCase and the recent-file list change, so the finally
            // block can put them back.
            string oldPath = _casePath;
            string oldName = _caseName;
            string oldDisplayName = _name;
            string oldSavedAs = _caseSummary.LastSavedAs;
            string oldUserFolder = fswFlaresim.RecentFiles.UserFolder;
            string[] oldRecent = fswFlaresim.RecentFiles.Cast<string>().ToArray();
            bool oldDirty = _isdirty;
            bool oldNewCase = _newCase;
            string tempCase = "";
            // Temporary folder under the application data path, named after the case name without
            // its extension (generics.JustName).
            string tempFolder = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "zip" + generics.JustName(_caseName);
            bool saved;
            try
            {
                if (!new System.IO.DirectoryInfo(tempFolder).Exists)
                {
                    System.IO.Directory.CreateDirectory(tempFolder);
                }
                int slash = ZipFile.LastIndexOf("\\");
                string zipName = slash < 0 ? ZipFile : ZipFile.Substring(slash + 1).Trim();
                // The zip name is lowercased and .fsz is replaced by .fsw: C:\out\Plant.FSZ
                // becomes tempFolder\plant.fsw. SaveCase then also creates its sibling folder
                // tempFolder\plant inside the temporary folder.
                tempCase = tempFolder + "\\" + zipName.ToLower().Replace(".fsz", ".fsw");
                saved = SaveCase(tempCase);
                if (saved)
                {
                    foreach (fswRGrid grd in _rGrids)
                    {
                        if (grd.ExternalFile.Value != "")
                        {
                            int pos = grd.ExternalFile.Value.LastIndexOf("\\");
                            string fileName = pos < 0 ? grd.ExternalFile.Value : grd.ExternalFile.Value.Substring(pos + 1);
                            // Copied under its bare file name. File.Copy throws if two external
                            // files share a name, and the catch turns that into false.
                            System.IO.File.Copy(grd.ExternalFile.Value, tempFolder + "\\" + fileName);
                        }
                    }
                    foreach (fswGDisp gds in _gDispersions)
                    {
                        if (gds.ExternalFile.Value != "")
                        {
                            int pos = gds.ExternalFile.Value.LastIndexOf("\\");
                            string fileName = pos < 0 ? gds.ExternalFile.Value : gds.ExternalFile.Value.Substring(pos + 1);
                            System.IO.File.Copy(gds.ExternalFile.Value, tempFolder + "\\" + fileName);
                        }
                    }
                    C1.C1Zip.C1ZipFile zip = new C1.C1Zip.C1ZipFile(ZipFile);
                    // Every file in the temporary folder, subfolders included, goes into the
                    // archive.
                    zip.Entries.AddFolder(tempFolder, "*.*", true);
                    zip.Close();
                }
            }
            catch
            {
                saved = false;
            }
            finally
            {
                _casePath = oldPath;
                _caseName = oldName;
                _name = oldDisplayName;
                _isdirty = oldDirty;
                _newCase = oldNewCase;
                _caseSummary.LastSavedAs = oldSavedAs;
                // Re-adding the old list in order brings back an entry the temporary file evicted.
                fswFlaresim.RecentFiles.RemoveRecentFile(tempCase);
                foreach (string recent in oldRecent)
                    fswFlaresim.RecentFiles.AddRecentFile(recent);
                fswFlaresim.RecentFiles.UserFolder = oldUserFolder;
                // The temporary folder is removed recursively, even after a failed save.
                if (new System.IO.DirectoryInfo(tempFolder).Exists)
                {
                    System.IO.Directory.Delete(tempFolder, true);
                }
            }
            return saved;
        }

        /// <summary>
        /// Returns the root element when it matches one of the known root names, trying the newest
        /// first, or null when none match. A missing file, malformed XML or any other exception is
        /// rethrown as an fsexFlaresimException carrying only the original message. Only case files
        /// update _fileVersionRead, and fluid files accept just the two newest names.
        /// </summary>
        public System.Xml.Linq.XElement ValidateInputFile(string fileName, bool fluidFile = false)
        {
            try
            {
                if (!new System.IO.FileInfo(fileName).Exists)
                {
                    throw new ErrorHandling.fsexFlaresimException(string.Format("File {0} does not exist.", fileName));
                }
                System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(fileName);
                System.Xml.Linq.XElement root = null;
                string[] versions = fluidFile
                    ? new string[] { "2026", "2025" }
                    : new string[] { "2026", "2025", "2024", "2023", "2022", "2021", "6", "5", "4", "3", "" };
                foreach (string ver in versions)
                {
                    string rootName = "Flaresim" + ver + (fluidFile ? "Fluid" : "Case");
                    root = doc.Element(rootName);
                    if (root != null)
                    {
                        if (!fluidFile)
                        {
                            // The root name with no version gets version 2; int.TryParse reads the
                            // others, e.g. 2025 or 4.
                            if (ver != "")
                                int.TryParse(ver, out _fileVersionRead);
                            else
                                _fileVersionRead = 2;
                        }
                        break;
                    }
                }
                return root;
            }
            catch (System.Exception e)
            {
                throw new ErrorHandling.fsexFlaresimException(e.Message);
            }
        }

        #endregion

        #region Add, Remove & Rename an Item, also called from items
        /// <summary>
        /// Clears results after adding the item.
        /// </summary>
        public void AddItem(fswObj TheObj)
        {
            AddItem(TheObj, true);
        }

        /// <summary>
        /// Used during recall where we don't want to clear results immediately
        /// </summary>
        /// <param name="TheObj"></param>
        /// <param name="ClearRes"></param>
        public void AddItem(fswObj TheObj, bool ClearRes)
        {
            // Components and notes are kept out of the notify list; other items go to its front,
            // so they hear broadcasts before the collections and the summary. The check compares
            // exact runtime types, so a subclass counts as an ordinary item.
            if (TheObj.GetType() != System.Type.GetType("Flaresim.fswComponent") &&
                TheObj.GetType() != System.Type.GetType("Flaresim.fswNote"))
                _notifyList.Insert(0, TheObj);
            // Components do not get their own entry in the case view; notes do.
            if (_caseView != null && TheObj.GetType() != System.Type.GetType("Flaresim.fswComponent"))
                _caseView.AddItem(TheObj);
            // Every notify-list member, including the item just inserted, receives AddedObject.
            foreach (fswObj ob in _notifyList)
            {
                ob.AddedObject(TheObj);
            }
            if (ClearRes)
                ClearResults(false);
        }

        public void RemoveItem(fswObj TheObj)
        {
            // Ignored while the case is being deleted, so members removing themselves do not
            // change _notifyList while Delete is looping over it.
            if (_inDelete) return;
            if (_caseView != null && TheObj != null && TheObj.GetType() != System.Type.GetType("Flaresim.fswComponent"))
                _caseView.RemoveItem(TheObj);

            // A null object skips the view and list removal but is still broadcast as
            // DeletedObject(null), and results are still cleared.
            if (TheObj != null &&
                TheObj.GetType() != System.Type.GetType("Flaresim.fswComponent") &&
                TheObj.GetType() != System.Type.GetType("Flaresim.fswNote"))
                _notifyList.Remove(TheObj);
            foreach (fswObj ob in _notifyList)
            {
                ob.DeletedObject(TheObj);
            }
            ClearResults(false);
        }

        /// <summary>
        /// Refreshes the view entry of the renamed item, then lets every member react to the new
        /// name.
        /// </summary>
        public void RenameItem(fswObj TheObj)
        {
            UpdateView(TheObj, globals.fswUpdateViewEnum.uvData);
            foreach (fswObj ob in _notifyList)
            {
                ob.RenamedObject(TheObj);
            }
        }

        #endregion

        #region Get Objects & Collections of Object
        /// <summary>
        /// Looks up one named item by its type word; several groups of case labels accept both a
        /// short and a long spelling. An unknown type word, or no item with that name, gives null.
        /// Calculation options ignore the name.
        /// </summary>
        public fswObj GetObject(string ObjType, string ObjName)
        {
            fswObj TheObj = null;
            switch (ObjType)
            {
                case "Fluid":
                    TheObj = _fluids.GetFluidName(ObjName);
                    break;
                case "Environment":
                    TheObj = _environments.GetEnvironmentName(ObjName);
                    break;
                case "Stack":
                    TheObj = _stacks.GetStackName(ObjName);
                    break;
                case "Tip":
                    TheObj = _tips.GetTipName(ObjName);
                    break;
                case "RPoint":
                case "Receptor Point":
                    TheObj = _rPoints.GetRPointName(ObjName);
                    break;
                case "RGrid":
                case "Receptor Grid":
                    TheObj = _rGrids.GetRGridName(ObjName);
                    break;
                case "GDisp":
                case "Dispersion":
                    TheObj = _gDispersions.GetGDispName(ObjName);
                    break;
                case "AFluid":
                case "Assist Fluid":
                    TheObj = _assistFluids.GetAssistFluidName(ObjName);
                    break;
                case "Shield":
                    TheObj = _shields.GetShieldName(ObjName);
                    break;
                case "KODrum":
                    TheObj = _koDrums.GetKODrumName(ObjName);
                    break;
                case "SealDrum":
                    TheObj = _sealDrums.GetSealDrumName(ObjName);
                    break;
                case "CalcOpt":
                case "Calculation Options":
                    TheObj = _calcOptions;
                    break;
            }
            return TheObj;
        }

        /// <summary>
        /// Returns the whole collection for a type word; ObjName matters only for Components.
        /// </summary>
        public fswObjColln GetCollection(string ObjType, string ObjName)
        {
            fswObjColln TheObj = null;
            switch (ObjType)
            {
                case "Fluid":
                    TheObj = _fluids;
                    break;
                case "Environment":
                    TheObj = _environments;
                    break;
                case "Stack":
                    TheObj = _stacks;
                    break;
                case "Tip":
                    TheObj = _tips;
                    break;
                case "RPoint":
                case "Receptor Point":
                    TheObj = _rPoints;
                    break;
                case "RGrid":
                case "Receptor Grid":
                    TheObj = _rGrids;
                    break;
                case "GDisp":
                case "Dispersion":
                    TheObj = _gDispersions;
                    break;
                case "AFluid":
                case "Assist Fluid":
                    TheObj = _assistFluids;
                    break;
                case "Shield":
                    TheObj = _shields;
                    break;
                case "KODrum":
                    TheObj = _koDrums;
                    break;
                case "SealDrum":
                    TheObj = _sealDrums;
                    break;
                // Components come from a fluid with that name first. If there is none, they come
                // from a KO drum and then from a seal drum; when both drums share the name, the
                // seal drum's list is returned.
                case "Components":
                    fswFluid theFluid = (fswFluid)this.GetObject("Fluid", ObjName);
                    if (theFluid != null)
                    {
                        TheObj = theFluid.Composition.Components;
                    }
                    else
                    {
                        fswKODrum theDrum = (fswKODrum)this.GetObject("KODrum", ObjName);
                        if (theDrum != null)
                        {
                            TheObj = theDrum.Composition.Components;
                        }

                        fswSealDrum theDrum2 = (fswSealDrum)this.GetObject("SealDrum", ObjName);
                        if (theDrum2 != null)
                        {
                            TheObj = theDrum2.Composition.Components;
                        }
                    }
                    break;
            }
            return TheObj;
        }

        #endregion

        #region Generation and copying of new objects into the case

        /// <summary>
        /// Creates a new empty item of the given type after a license check and adds it to its
        /// collection. Returns null when the license check fails or throws, or when the type word
        /// is not recognised. The accepted words differ from GetObject: Point and Grid are accepted
        /// as well, and Note and Study exist only here.
        /// </summary>
        public fswObj AddObject(string objtype)
        {
            bool allowed = false,licenseCheckOk = true;
            if (!allowed)
            {
                // Get the license options from the thermo dll
                try
                {
                    // CheckLicense may rewrite hb. The add goes ahead only when the call returns
                    // true and hb comes back as 0x33.
                    int hb = 1;
                    if (objtype == "KODrum")
                    {
                        allowed = thermoVMGIface.CheckLicense(ref hb, 25, true); //KO Calcs require KO Key
                    }
                    else
                    {
                        allowed = thermoVMGIface.CheckLicense(ref hb, 25, false);
                    }
                    if (allowed)
                    {
                        if (hb != 0x33)
                        {
                            licenseCheckOk = false;
                        }
                    }
                    else
                    {
                        licenseCheckOk = false;
                    }
                    if (!licenseCheckOk)
                    {
						// Thrown only to reach the catch below, which turns every license failure
						// into a null result.
						throw new Flaresim.ErrorHandling.fsexFlaresimException(string.Format("A valid Flaresim license is required to add objects."));
					}
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
            switch (objtype)
            {
                case "Environment":
                    fswEnvironment env1 = new fswEnvironment(this);
                    _environments.Add(env1);
                    // A new environment is also activated in the calculation options.
                    _calcOptions.ActivateEnvironment(env1);
                    return env1;
                case "Fluid":
                    fswFluid fluid1 = new fswFluid(this);
                    _fluids.Add(fluid1);
                    return fluid1;
                case "Stack":
                    fswStack stack1 = new fswStack(this,true);
                    _stacks.Add(stack1);
                    return stack1;
                case "Point":
                case "RPoint":
                case "Receptor Point":
                    fswRPoint rpoint = new fswRPoint(this,true);
                    _rPoints.Add(rpoint);
                    return rpoint;
                case "RGrid":
                case "Grid":
                case "Receptor Grid":
                    fswRGrid rgrid = new fswRGrid(this);
                    _rGrids.Add(rgrid);
                    return rgrid;
                case "Tip":
                    fswTip tip = new fswTip(this);
                    _tips.Add(tip);
                    return tip;
                case "Shield":
                    fswShield shield = new fswShield(this);
                    _shields.Add(shield);
                    return shield;
                case "AssistFluid":
                case "AFluid":
                case "Assist Fluid":
                    fswAssistFluid afluid = new fswAssistFluid(this);
                    _assistFluids.Add(afluid);
                    return afluid;
                case "GDisp":
                case "Dispersion":
                case "Gaussian Dispersion":
                    fswGDisp gdisp = new fswGDisp(this);
                    _gDispersions.Add(gdisp);
                    return gdisp;
                case "KODrum":
                    fswKODrum kodrum = new fswKODrum(this);
                    _koDrums.Add(kodrum);
                    return kodrum;
                case "SealDrum":
                    fswSealDrum sealdrum = new fswSealDrum(this);
                    _sealDrums.Add(sealdrum);
                    return sealdrum;
                case "Note":
                    fswNote note = new fswNote(this);
                    _Notes.Add(note);
                    return note;
                case "Study":
                    fswCaseStudy study = new fswCaseStudy(this);
                    _caseStudies.Add(study);
                    return study;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Duplicates an existing item named by a string that starts with the type word and a
        /// space; "Fluid Feed1" gives type Fluid. The full string is passed to the collection's
        /// lookup. Returns null when there is no space, the type word is unknown or no item
        /// matches.
        /// </summary>
        public fswObj CopyObject(string TheObject)
        {
            string ObjType;
            int s = TheObject.IndexOf(" ");
            if (s < 0)
            {
                return null;
            }
            ObjType = TheObject.Substring(0, s);
            switch (ObjType)
            {
                case "Environment":
                    fswEnvironment orig1 = _environments.GetEnvironment(TheObject);
                    if (orig1 != null)
                    {
                        // The source's results are cleared before copying. The new item is added
                        // to its collection first, then filled from the source by Copy.
                        orig1.ClearResults(true);
                        fswEnvironment env1 = new fswEnvironment(this);
                        _environments.Add(env1);
                        env1.Copy(orig1);
                        _calcOptions.ActivateEnvironment(env1);
                        return env1;
                    }
                    else
                        return null;
                case "Fluid":
                    fswFluid orig2 = _fluids.GetFluid(TheObject);
                    if (orig2 != null)
                    {
                        orig2.ClearResults(true);
                        fswFluid env1 = new fswFluid(this);
                        _fluids.Add(env1);
                        env1.Copy(orig2);
                        return env1;
                    }
                    else
                        return null;
                case "Stack":
                    fswStack orig3 = _stacks.GetStack(TheObject);
                    if (orig3 != null)
                    {
                        orig3.ClearResults(true);
                        fswStack env1 = new fswStack(this,true);
                        _stacks.Add(env1);
                        env1.Copy(orig3);
                        return env1;
                    }
                    else
                        return null;
                case "Point":
                    fswRPoint orig4 = _rPoints.GetRPoint(TheObject);
                    if (orig4 != null)
                    {
                        orig4.ClearResults(true);
                        fswRPoint env1 = new fswRPoint(this,true);
                        _rPoints.Add(env1);
                        env1.Copy(orig4);
                        return env1;
                    }
                    else
                        return null;
                case "Grid":
                    fswRGrid orig5 = _rGrids.GetRGrid(TheObject);
                    if (orig5 != null)
                    {
                        orig5.ClearResults(true);
                        fswRGrid env1 = new fswRGrid(this);
                        _rGrids.Add(env1);
                        env1.Copy(orig5);
                        return env1;
                    }
                    else
                        return null;
                case "Tip":
                    fswTip orig6 = _tips.GetTip(TheObject);
                    if (orig6 != null)
                    {
                        orig6.ClearResults(true);
                        fswTip env1 = new fswTip(this);
                        _tips.Add(env1);
                        env1.Copy(orig6);
                        return env1;
                    }
                    else
                        return null;
                case "Shield":
                    fswShield orig7 = _shields.GetShield(TheObject);
                    if (orig7 != null)
                    {
                        orig7.ClearResults(true);
                        fswShield env1 = new fswShield(this);
                        _shields.Add(env1);
                        env1.Copy(orig7);
                        return env1;
                    }
                    else
                        return null;
                case "AssistFluid":
                    fswAssistFluid orig8 = _assistFluids.GetAssistFluid(TheObject);
                    if (orig8 != null)
                    {
                        orig8.ClearResults(true);
                        fswAssistFluid env1 = new fswAssistFluid(this);
                        _assistFluids.Add(env1);
                        env1.Copy(orig8);
                        return env1;
                    }
                    else
                        return null;
                case "Dispersion":
                    fswGDisp orig9 = _gDispersions.GetGDisp(TheObject);
                    if (orig9 != null)
                    {
                        orig9.ClearResults(true);
                        fswGDisp env1 = new fswGDisp(this);
                        _gDispersions.Add(env1);
                        env1.Copy(orig9);
                        return env1;
                    }
                    else
                        return null;
                // KO drums, like seal drums below, are copied without clearing the source's
                // results.
                case "KODrum":
                    fswKODrum orig10 = _koDrums.GetKODrum(TheObject);
                    if (orig10 != null)
                    {
                        fswKODrum env1 = new fswKODrum(this);
                        _koDrums.Add(env1);
                        env1.Copy(orig10);
                        return env1;
                    }
                    else
                        return null;
                case "SealDrum":
                    fswSealDrum orig11 = _sealDrums.GetSealDrum(TheObject);
                    if (orig11 != null)
                    {
                        fswSealDrum env1 = new fswSealDrum(this);
                        _sealDrums.Add(env1);
                        env1.Copy(orig11);
                        return env1;
                    }
                    else
                        return null;
                case "Note":
                    fswNote orig12 = _Notes.GetNote(TheObject);
                    if (orig12 != null)
                    {
                        orig12.ClearResults(true);
                        fswNote env1 = new fswNote(this);
                        _Notes.Add(env1);
                        env1.Copy(orig12);
                        return env1;
                    }
                    else
                        return null;
                case "Study":
                    fswCaseStudy orig13 = _caseStudies.GetCaseStudy(TheObject);
                    if (orig13 != null)
                    {
                        orig13.ClearResults(true);
                        fswCaseStudy env1 = new fswCaseStudy(this);
                        _caseStudies.Add(env1);
                        env1.Copy(orig13);
                        return env1;
                    }
                    else
                        return null;
                default:
                    return null;
            }
        }

        #endregion

        #region Calculation
        /// <summary>
        /// Runs one calculation on a worker thread while this thread stays responsive until it
        /// ends. DoFitting selects the engine constructor that takes the extra true argument.
        /// Results are cleared first, and during the run further clears keep the run's errors
        /// because ClearResults sees _isCalculating.
        /// </summary>
        public void Calculate(bool DoFitting)
        {
            try
            {
                // Errors from the previous run are cleared here, while _isCalculating is still
                // false.
                ClearResults(true, false);
                Engineering.Engine calculationEngine;
                // make new engine for first calc
                if (!DoFitting)
                    calculationEngine = new Flaresim.Engineering.Engine(this);
                else
                    calculationEngine = new Flaresim.Engineering.Engine(this, true);

                // Reset event flags, set calculating flag, and thread kill flag
                mTaskThreadFinishedEvent.Reset();
                _killCalcs = false;

                // Create thread
                mTaskThread = new Thread(new ThreadStart(this.CalculateThread));
                mTaskThread.Name = "FLARESIM Calculation";

                // Task Thread Args
                mTaskArgs = new object[1];
                // The engine is passed through mTaskArgs because ThreadStart takes no arguments.
                mTaskArgs[0] = calculationEngine;
                // Set before Start, so UpdateView and ClearResults already see the run in progress
                // when the thread begins.
                _isCalculating = true;

                // Start thread
                mTaskThread.Start();

                // Polls every 100 ms. Each pass shows queued errors and progress and processes
                // pending UI messages, during which a stop request can set _killCalcs; when that
                // flag is set the thread is aborted.
                while (!mTaskThreadFinishedEvent.WaitOne(100, false))
                {
                    this.OutputErrorMessages();

                    ApplicationUtilities.DoEvents();

                    if (_killCalcs)
                    {
                        // After the abort the loop stops waiting at once; the stop message is
                        // added and the results are marked invalid.
                        mTaskThread.Abort();
                        this.AddErrorMessage(new fswError(fswErrorEnum.eAbort, "Calculations stopped at " + System.DateTime.Now.ToString("T")));
                        _resultsok = false;
                        break;
                    }
                }
                _isCalculating = false;

                // Reset again so that a later wait cannot see this run's signal.
                mTaskThreadFinishedEvent.Reset();

                this.OutputErrorMessages();
                this.UpdateResultsStatus();
                // When the run failed, _resultsok is set to true only so the next ClearResults
                // passes its guard. That clears every member while keeping the run's errors.
                if (!_resultsok)
                {
                    _resultsok = true;
                    this.ClearResults(true, true);
                }
                if (_caseView != null)
                    _caseView.UpdateStatus();
                // Views are refreshed once at the end, because UpdateView ignored changes during
                // the run.
                this.UpdateAllViews(globals.fswUpdateViewEnum.uvResults);
            }
            catch (System.Exception e)
            {
                // An exception from setup or from the polling loop is logged as an error, and the
                // case is left with its results cleared.
                _isCalculating = false;
                this.AddErrorMessage(new fswError(fswErrorEnum.eError, "Unknown exception " + e.Message));
                this.OutputErrorMessages();
                this.UpdateResultsStatus();
                this._resultsok = true;
                this.ClearResults(true);
                this.UpdateAllViews(globals.fswUpdateViewEnum.uvResults);
            }
        }

        /// <summary>
        /// Entry point of the worker thread. It takes the engine from mTaskArgs[0] and stores the
        /// result of Run in _resultsok. The finished event is always signalled, so Calculate's wait
        /// ends. An exception from the engine leaves _resultsok unchanged.
        /// </summary>
        private void CalculateThread()
        {
            try
            {
                Engineering.Engine calculationEngine = this.mTaskArgs[0] as Engineering.Engine;

                // Run calculation through engine
                _resultsok = calculationEngine.Run();
            }
            catch (System.Exception)
            { }
            finally
            {
                // This thread is done so set the finished event
                mTaskThreadFinishedEvent.Set();
            }

        }

        #endregion

        #region Error Handling
        /// <summary>
        /// Skips an error whose level and text both equal an existing one. A new error goes to the
        /// saved list and to the display queue, so two identical warnings from one run appear only
        /// once.
        /// </summary>
        public void AddErrorMessage(fswError TheError)
        {
            bool Found = false;
            foreach (fswError err in _errors)
            {
                if (err.ErrorLevel == TheError.ErrorLevel && err.ErrorMsg == TheError.ErrorMsg)
                {
                    Found = true;
                    break;
                }
            }
            if (!Found)
            {
                _errors.Add(TheError);
                _errorQueue.Enqueue(TheError);
            }
        }

        /// <summary>
        /// Prefixes "Input Error:" and writes straight to the view; the text is not stored in
        /// _errors.
        /// </summary>
        public void ErrorMessage(string Message)
        {
            if (_caseView != null)
            {
                _caseView.AddErrorMessage("Input Error:" + Message);
            }
        }

        /// <summary>
        /// Writes straight to the view when there is one; nothing is kept.
        /// </summary>
        public void ActionMessage(string Message)
        {
            if (_caseView != null)
            {
                _caseView.AddActionMessage(Message);
            }
        }

        /// <summary>
        /// Moves both queues into the case view. Without a view nothing is removed, and the entries
        /// wait for a later call.
        /// </summary>
        public void OutputErrorMessages()
        {
            if (_caseView != null)
            {
                while (_errorQueue.Count > 0)
                {
                    fswError _er = _errorQueue.Dequeue();
                    _caseView.AddErrorMessage(_er.FullErrorText);
                }
                while (_progress.Count > 0)
                {
                    // The lock is taken for each item, as AddProgress takes it for each value it
                    // adds.
                    lock (_progress)
                    {
                        int i = _progress.Dequeue();
                        // Positive values set the progress count; zero or negative values advance
                        // it by one.
                        if (i > 0)
                        {
                            _caseView.SetProgressCount(i);
                        }
                        else
                        {
                            _caseView.IncrementProgress();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows every saved error, such as those read with the case, without touching the display
        /// queue.
        /// </summary>
        public void LoadSavedErrors()
        {
            if (_caseView != null)
            {
                foreach (fswError _er in _errors)
                {
                    _caseView.AddErrorMessage(_er.FullErrorText);
                }
            }
        }

        /// <summary>
        /// Called with a positive total or a step value; OutputErrorMessages later applies it to
        /// the view.
        /// </summary>
        public void AddProgress(int Val)
        {
            lock (_progress)
            {
                _progress.Enqueue(Val);
            }
        }

        #endregion

        #region Post Construction Fix ups
        /// <summary>
        /// Runs the version checks that apply to the summary's version code, in this order, then
        /// always asks about wind chill. Each check looks at the loaded case; some also change
        /// values or set RequireReCalc. For code 30001, the checks for 30000/30001, below 30002,
        /// and the ranges 30000-30002, 30000-30004 and 30000-30005 run, plus every below-50000,
        /// below-40100, below-50003 and below-50202 check.
        /// </summary>
        private void VersionFixups(int VersionCode, System.Xml.Linq.XElement ElCase)
        {
            if (VersionCode < 20100)
                FixUpExpertMode();
            if (VersionCode < 20104)
                FixUpModChamberlain();
            if (VersionCode < 30001)
                FixUpTempCorr();
            if (VersionCode < 30000)
                FixUpUserFFactorCorrection();
            if (VersionCode == 30000 || VersionCode == 30001)
                FixUpFlaresimAPI();
            if (VersionCode < 30002)
                FixUpContractionCoeff();
            if (VersionCode == 30000 || VersionCode == 30001)
                FixUpOverlappingShields();
            if (VersionCode == 30002)
                FixUpFlaresimAPIShield();
            if (VersionCode < 30000)
                FixUpUserFlameLength1();
            if (VersionCode >= 30000 && VersionCode <= 30002)
                FixUpUserFlameLength2();
            if (VersionCode >= 30000 && VersionCode <= 30002)
                FixUpLongTransmissivity();
            if (VersionCode >= 30000 && VersionCode <= 30004)
                FixUpChamberlainMethod();
            if (VersionCode < 30000)
                FixUpWizardFlameLength(ElCase);
            if (VersionCode >= 30000 && VersionCode <= 30005)
                FixUpGridOrientation();
            if (VersionCode >= 30000 && VersionCode <= 30005)
                FixUpUnknownMaxEmissivity();
            if (VersionCode >= 30000 && VersionCode <= 30005)
                FixUpNoiseShieldGrid();
            if (VersionCode >= 40000 && VersionCode <= 40002)
                FixUpTipPositionError();
            if (VersionCode < 50000)
                FixupGDispLinePlot();
            if (VersionCode >= 40000 && VersionCode < 50000)
                FixupRPointLocalEnv();
            if (VersionCode < 40100)
                CheckDXFOverlay();
            if (VersionCode < 50003)
                FixupWayneTransmissivity();
            if (VersionCode < 50003)
                FixupCycloHexane();
            if (VersionCode < 50202)
                FixupUserSteamNoise();
            if (VersionCode >= 40005 && VersionCode < 50202)
                FixupSteamLength();
            QuestionWindChill();
        }


        /// <summary>
        /// Switches expert mode on when any grid orientation is not None or any point orientation
        /// is not poNone. No message is shown and no recalculation is requested.
        /// </summary>
        private void FixUpExpertMode()
        {
            foreach (fswRGrid grd in _rGrids)
            {
                if (grd.PointOrientationString.Value != "None")
                {
                    _calcOptions.ExpertMode.SpecifiedValue = true;
                }
            }
            foreach (fswRPoint rp in _rPoints)
            {
                if (rp.Orientation != globals.fswPointOrientation.poNone)
                {
                    _calcOptions.ExpertMode.SpecifiedValue = true;
                }
            }
        }

        /// <summary>
        /// Flags tips whose F-factor method string equals the one compared here and requests a
        /// recalculation. Interactive sessions show a viewFileVersionInfo dialog chosen by a key
        /// string; in server mode an exception carrying the same key is created but not thrown. The
        /// catch handles unexpected errors the same way, so this check never stops the read.
        /// </summary>
        private void FixUpModChamberlain()
        {
            try
            {
                bool Show = false;
                foreach (fswTip tp in _tips)
                {
                    if (tp.FFactorMethodString.Value == "Modified Chamberlain")
                    {
                        Show = true;
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("ModChamberlain");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:ModChamberlain");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpModChamberlain", e);
            }
        }

        /// <summary>
        /// Warns, without requesting a recalculation, when adiabatic temperature correction is on
        /// and any fluid's RefPressure is more than 100 away from 101.3e3. A value of 101500 is
        /// flagged (difference 200); 101350 is not (difference 50).
        /// </summary>
        private void FixUpTempCorr()
        {
            try
            {
                bool Show = false;
                foreach (fswFluid fl in _fluids)
                {
                    if (System.Math.Abs(fl.RefPressure.Value - 101.3e3) > 100.0)
                    {
                        Show = true;
                    }
                }
                if (Show && _calcOptions.AdiabaticTempCorr.Value)
                {
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("TempCorr");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:TempCorr");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpTempCorr", e);
            }
        }

        /// <summary>
        /// Looks at tips with a User Specified F-factor method. It sets CorrectUserFFactor's
        /// defaulted value to true on combined HP/LP tips, and on other tips whose assist fluid
        /// applies emissivity correction. If any tip qualifies, expert mode is switched on and the
        /// message shown; no recalculation is requested.
        /// </summary>
        private void FixUpUserFFactorCorrection()
        {
            try
            {
                bool Show = false;
                foreach (fswTip tip in _tips)
                {
                    if (tip.FFactorMethodString.Value == "User Specified") // One of the new user spec options
                    {
                        if(tip.TipTypeString.Value == "Combined HP/LP") //spec fflame named differently, overlooked
                        {
                            Show = true;
                            tip.CorrectUserFFactor.DefaultedValue = true;
                        }
                        else
                        {   // Need to check for LP + Water, but this may be assist fluid specific!
                            if (tip.AssistFluid != null)
                            {
                                if (tip.AssistFluid.ApplyEmissivityCorrection.Value) // Water Present flag
                                {
                                    Show = true;
                                    tip.CorrectUserFFactor.DefaultedValue = true;
                                }
                            }
                        }
                    }
                }
                if (Show)
                {
                    _calcOptions.ExpertMode.SpecifiedValue = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("UserFFactorCorrection");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:UserFFactorCorrection");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpUserFFactorCorrection", e);
            }
        }

        /// <summary>
        /// Any tip whose contraction spec differs from 1.0, as judged by generics.IsDifferent,
        /// requests a recalculation and the message.
        /// </summary>
        private void FixUpContractionCoeff()
        {
            try
            {
                bool Show = false;
                foreach (fswTip tip in _tips)
                {
                    if (generics.IsDifferent(tip.ContractionSpec.Value, 1.0))
                    {
                        Show = true;
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("ContractionCoeff");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:ContractionCoeff");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpContractionCoeff", e);
            }
        }

        /// <summary>
        /// Tests the case-level radiation method and element count first, and scans the tips only
        /// when that test fails. A match needs the method string compared here and more than one
        /// flame element. Unlike the other checks, server mode gets no message here, only
        /// RequireReCalc.
        /// </summary>
        private void FixUpFlaresimAPI()
        {
            try
            {
                bool Show = false;
                if (_calcOptions.RadiationMethodString.Value == "Flaresim API" &&
                    _calcOptions.UserFlameElementCount.Value > 1)
                {
                    Show = true;
                }
                else
                {
                    foreach (fswTip tip in _tips)
                    {
                        if (tip.RadiationMethodString.Value == "Flaresim API" && tip.FlameElementCount.Value > 1)
                        {
                            Show = true;
                        }
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("FlaresimAPIMP");
                        vi.ShowDialog();
                    }
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpFlaresimAPI", e);
            }
        }

        /// <summary>
        /// Sums SectionCount over all shields. Two or more sections in total, from one shield or
        /// from several, request a recalculation and the message.
        /// </summary>
        private void FixUpOverlappingShields()
        {
            try
            {
                //if shields overlap then calc errors due to issues with
                //grid points on shields apparently
                int scount = 0;
                foreach (fswShield shld in _shields)
                {
                    scount += shld.SectionCount;
                }

                //no more than 1 check
                if (scount > 1)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("OverlappingShields");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:OverlappingShields");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpOverlappingShields", e);
            }
        }

        /// <summary>
        /// Same test as the multi-element check above, but it applies only when the case has at
        /// least one shield.
        /// </summary>
        private void FixUpFlaresimAPIShield()
        {
            try
            {
                bool Show = false;
                if (_calcOptions.RadiationMethodString.Value == "Flaresim API" &&
                    _calcOptions.UserFlameElementCount.Value > 1 &&
                    _shields.Count() > 0)
                {
                    Show = true;
                }
                else
                {
                    foreach (fswTip tip in _tips)
                    {
                        if (tip.RadiationMethodString.Value == "Flaresim API" && tip.FlameElementCount.Value > 1 && _shields.Count() > 0)
                        {
                            Show = true;
                        }
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("FlaresimAPIShield");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:FlaresimAPIShield");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpFlaresimAPIShield", e);
            }
        }

        /// <summary>
        /// Renames every tip flame length that starts with User Specified to User Specified A, so
        /// User Specified B also becomes A. Any such tip requests a recalculation.
        /// </summary>
        private void FixUpUserFlameLength1()
        {
            try
            {
                bool Show = false;
                foreach (fswTip tip in _tips)
                {
                    if (tip.FlameLengthString.Value.StartsWith("User Specified"))
                    {
                        tip.FlameLengthString.Value = "User Specified A";
                        Show = true;
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("UserFlameLength1");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:UserFlameLength1");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpUserFlameLength1", e);
            }
        }

        /// <summary>
        /// Detects the same tips as the renaming check but leaves their values alone and requests
        /// no recalculation; only the message is shown.
        /// </summary>
        private void FixUpUserFlameLength2()
        {
            try
            {
                bool Show = false;
                foreach (fswTip tip in _tips)
                {
                    if (tip.FlameLengthString.Value.StartsWith("User Specified"))
                    {
                        Show = true;
                    }
                }
                if (Show)
                {
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("UserFlameLength2");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:UserFlameLength2");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpUserFlameLength2", e);
            }
        }

        /// <summary>
        /// Any shield whose screen method is Water Screen requests a recalculation.
        /// </summary>
        private void FixUpLongTransmissivity()
        {
            try
            {
                bool Show = false;
                foreach (fswShield shld in _shields)
                {
                    if (shld.ScreenMethod.Value == "Water Screen")
                    {
                        Show = true;
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("LongShieldTransmissivity");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:LongShieldTransmissivity");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpLongTransmissivity", e);
            }
        }

        /// <summary>
        /// The case-level radiation method is always tested; tip-level methods are tested only in
        /// expert mode.
        /// </summary>
        private void FixUpChamberlainMethod()
        {
            try
            {
                bool Show = false;
                if (_calcOptions.RadiationMethodString.Value == "Chamberlain")
                {
                    Show = true;
                }
                if (_calcOptions.ExpertMode.Value) //postfix assumes this to be true, while recall doesn't
                {
                    foreach (fswTip tip in _tips)
                    {
                        if (tip.RadiationMethodString.Value == "Chamberlain")
                        {
                            Show = true;
                        }
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("ChamberlainMethod");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:ChamberlainMethod");
                }
            }
            catch (System.Exception e)
            {
                new ErrorHandling.fsexFlaresimException("Unknown error in FixUpChamberlainMethod", e);
            }
        }

        /// <summary>
        /// Applies only outside expert mode. It reads the Tip elements directly under the case
        /// element and compares each Objects/Flame method, lowercased, with the radiation method's
        /// default flame length method. Any difference requests a recalculation. This check has no
        /// try block of its own, so an exception here reaches ReadCase's catch and the read returns
        /// false.
        /// </summary>
        private void FixUpWizardFlameLength(System.Xml.Linq.XElement ElCase)
        {
            bool Show = false;
            if (!_calcOptions.ExpertMode.Value)
            {
                // Wizard input mode Check for valid flame length
                string dflm = _calcOptions.RadiationMethodInfo.DefaultFlameLengthMethod.ToLower();
                var tgs = from tt in ElCase.Elements("Tip")
                          select tt;
                foreach (var tg in tgs)
                {
                    System.Xml.Linq.XElement flametag = tg.Element("Objects").Element("Flame");
                    if (flametag != null)
                    {
                        string flm = generics.ReadString(flametag, "Method", "").ToLower();
                        if (flm != dflm)
                        {
                            Show = true;
                        }
                    }
                }
                if (Show)
                {
                    this.RequireReCalc = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("FlameLengthWizard");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:FlameLengthWizard");
                }
            }
        }

        /// <summary>
        /// Applies only outside expert mode: any grid orientation other than None switches expert
        /// mode on and shows the message, without requesting a recalculation.
        /// </summary>
        private void FixUpGridOrientation()
        {
            bool Show = false;
            //fix up for backcompatibility
            if (!_calcOptions.ExpertMode.Value)
            {
                // anything other than none for grid then expert mode on for consistency
                foreach (fswRGrid grd in _rGrids)
                {
                    // no matter what grd is, if any opts are different to default then this special
                    // fix should be applied.
                    if (grd.PointOrientationString.Value != "None")
                    {
                        Show = true;
                    }
                }
                if (Show)
                {
                    _calcOptions.ExpertMode.SpecifiedValue = true;
                    if (!fswFlaresim.ServerMode)
                    {
                        viewFileVersionInfo vi = new viewFileVersionInfo("GridPointOrientation");
                        vi.ShowDialog();
                    }
                    else
                        new ErrorHandling.fsexFlaresimException("Fix up warning:GridPointOrientation");
                }
            }
        }

        /// <summary>
        /// Combined HP/LP tips with an unknown FFactorMax request a recalculation.
        /// </summary>
        private void FixUpUnknownMaxEmissivity()
        {
            bool Show = false;
            foreach (fswTip tip in _tips)
            {
                // check Jetted combined max flame e/i from 2004/5 for blanks mainly
                // + blank case_study cells from new unknown option don't get
                // treated correctly because the cell only links when a valid
                // entry appears
                if (tip.TipTypeString.Value == "Combined HP/LP" && tip.FFactorMax.IsUnknown)
                {
                    Show = true;
                }
            }
            if (Show)
            {
                this.RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi = new viewFileVersionInfo("UnknownMaxFFactor");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:UnknownMaxFFactor");
            }
        }

        /// <summary>
        /// A shield with noise transmissivity below 1.0 counts only when the case has at least one
        /// grid; it then requests a recalculation.
        /// </summary>
        private void FixUpNoiseShieldGrid()
        {
            bool Show = false;
            foreach (fswShield shld in _shields)
            {
                if (shld.NoiseTransmissivity.Value < 1.0 && _rGrids.Count() > 0)
                {
                    Show = true;
                }
            }
            if (Show)
            {
                this.RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi = new viewFileVersionInfo("ShieldNoiseGridError");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:ShieldNoiseGridError");
            }
        }

        /// <summary>
        /// Relies on each tip's own TipPositionError flag.
        /// </summary>
        private void FixUpTipPositionError()
        {
            bool Show = false;
            foreach (fswTip theTip in _tips)
            {
                if (theTip.TipPositionError)
                {
                    Show = true;
                }
            }
            if (Show)
            {
                this.RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi = new viewFileVersionInfo("TipInitialisationError");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:TipInitialisationError");
            }
        }

        /// <summary>
        /// Shows a message only. ReadCase calls it for summary codes from 30000 up to 49999, not
        /// VersionFixups, and only when overlays were loaded.
        /// </summary>
        private void CheckFlaresimOverlays()
        {
            if (_overlays.Count() > 0)
            {
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi = new viewFileVersionInfo("FlaresimOverlays");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:FlaresimOverlays");
            }
        }

        /// <summary>
        /// Raises the downwind axis minimum and maximum of each dispersion to at least 100.0, so a
        /// 50 to 80 axis becomes 100 to 100. Any change requests a recalculation.
        /// </summary>
        private void FixupGDispLinePlot()
        {
            bool Show = false;
            foreach (fswGDisp theDisp in _gDispersions)
            {
                if (theDisp.AxisDownWind.MinValue.Value < 100.0)
                {
                    Show = true;
                    theDisp.AxisDownWind.MinValue.Value = 100.0;

                }
                if (theDisp.AxisDownWind.MaxValue.Value < 100.0)
                {
                    Show = true;
                    theDisp.AxisDownWind.MaxValue.Value = 100.0;
                }
            }
            if (Show)
            {
                RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi = new viewFileVersionInfo("GDispLinePlot");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:GDispLinePlot");
            }

        }

        /// <summary>
        /// With one environment or none, points whose local environment is not Global are reset to
        /// Global with the defaulted status, without any message. With more environments the points
        /// are left alone and only the message is shown. Neither branch requests a recalculation.
        /// </summary>
        private void FixupRPointLocalEnv()
        {
            bool Show = false, singleEnv = false;
            if (_environments.Count() <= 1)
            {
                singleEnv = true;
            }
            foreach (fswRPoint rpt in _rPoints)
            {
                // Fix means env will be different and defaulted from global
                if (rpt.LocalEnvironment.Value != "Global")
                {
                    if (singleEnv)
                    {
                        rpt.LocalEnvironment.Value = "Global";
                        rpt.LocalEnvironment.Status = globals.StatusEnum.dnsFixDefault;
                    }
                    else
                        Show = true;
                }
            }
            if (Show)
            {
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi = new viewFileVersionInfo("RPointLocalEnv");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:RPointLocalEnv");
            }
        }

        /// <summary>
        /// Shows a message only, when any grid or dispersion external file ends in .dxf in any
        /// letter case.
        /// </summary>
        private void CheckDXFOverlay()
        {
            bool Show = false;

            foreach (fswRGrid grd in _rGrids)
            {
                if (grd.ExternalFile.Value.ToLower().EndsWith(".dxf"))
                {
                    Show = true;
                }
            }
            foreach (fswGDisp gds in _gDispersions)
            {
                if (gds.ExternalFile.Value.ToLower().EndsWith(".dxf"))
                {
                    Show = true;
                }
            }
            if (Show)
            {
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi = new viewFileVersionInfo("DXFOverlay");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:DXFOverlay");
            }
        }

        /// <summary>
        /// Looks for the transmissivity method string compared here, either in an active
        /// environment or in any case study whose discrete Transmissivity Method variable lists it
        /// among its values. A match requests a recalculation.
        /// </summary>
        private void FixupWayneTransmissivity()
        {
            bool Show = false;
            foreach (fswEnvironment env in _environments)
            {
                if (env.TransmissivityMethodString.Value == "Wayne" && env.IsActive)
                {
                    Show = true;
                }
            }

            foreach (fswCaseStudy study in _caseStudies)
            {
                foreach (csDiscreteVariable dv in study.DiscreteVars)
                {
                    if (dv.ObjectType == "Environment" && dv.VariableDescription == "Transmissivity Method")
                    {
                        foreach (stringvalue meth in dv.Values)
                        {

                            if (meth.Value == "Wayne")
                            {
                                Show = true;
                            }
                        }
                    }
                }
            }

            if (Show)
            {
                RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi;
                    vi = new viewFileVersionInfo("WayneTransmissivityWarn");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:WayneTransmissivity");
            }
        }

        /// <summary>
        /// Flags fluids that use the thermo method string compared here and have a composition with
        /// a positive CycloHexane mass fraction. An index below zero means the component is absent.
        /// </summary>
        private void FixupCycloHexane()
        {
            bool Show = false;

            foreach (fswFluid _fluid in _fluids)
            {
                if (_fluid.ThermoMethod.Value == "REFPROP" && _fluid.HasComposition)
                {

                    int idx = _fluid.Composition.GetComponentIdx("CycloHexane");
                    if (idx >= 0)
                    {
                        if (_fluid.Composition.GetMassFraction(idx) > 0.0)
                            Show = true;
                    }
                }
            }
            if (Show)
            {
                RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi;
                    vi = new viewFileVersionInfo("CycloHexane");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:CycloHexane");
            }
        }

        /// <summary>
        /// Applies only under the Spectrum noise method. Tips whose combustion gas method contains
        /// Reference and whose assist fluid is steam on a user basis request a recalculation.
        /// </summary>
        private void FixupUserSteamNoise()
        {
            bool Show = false;
            if (_calcOptions.NoiseMethodString.Value == "Spectrum")
            {
                foreach (fswTip tip in _tips)
                {
                    if (tip.CombGasMethod.Value.Contains("Reference")
                        && tip.AssistFluid != null)
                    {
                        fswAssistFluid assistfld = tip.AssistFluid;
                        if (assistfld.AssistFluidType == globals.fswAssistFluidTypeEnum.atSteam
                            && assistfld.AssistFluidBasis == globals.fswAssistFluidBasisEnum.abUser)
                            Show = true;

                    }
                }
            }
            if (Show)
            {
                RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi;
                    vi = new viewFileVersionInfo("UserSteamNoise");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:UserSteamNoise");
            }
        }

        /// <summary>
        /// Tips with a steam assist fluid that applies length correction request a recalculation.
        /// </summary>
        private void FixupSteamLength()
        {
            bool Show = false;

            foreach (fswTip tip in _tips)
            {
                if (tip.AssistFluid != null)
                {
                    fswAssistFluid afld = tip.AssistFluid;
                    if (afld.AssistFluidType == globals.fswAssistFluidTypeEnum.atSteam &&
                        afld.ApplyLengthCorrection.Value)
                        Show = true;
                }
            }
            if (Show)
            {
                RequireReCalc = true;
                if (!fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo vi;
                    vi = new viewFileVersionInfo("SteamFlameLength");
                    vi.ShowDialog();
                }
                else
                    new ErrorHandling.fsexFlaresimException("Fix up warning:SteamFlameLength");
            }
        }

        /// <summary>
        /// Runs for every file, whatever its version. The dialog appears whenever wind chill is on
        /// in an interactive session; server mode does nothing, and no recalculation is requested.
        /// </summary>
        private void QuestionWindChill()
        {
            if (!fswFlaresim.ServerMode && _calcOptions.WindChill.Value)
            {
                viewFileVersionInfo vi = new viewFileVersionInfo("WindChill");
                vi.ShowDialog();
            }
        }
        #endregion Post Construction Fix ups
    }
}
