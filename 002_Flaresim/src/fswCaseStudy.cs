/*
 * Holds one case study: a set of input variables to vary, result variables to collect and actions
 * to run for each case, with methods to edit it, to load and save it as XML, to drive a
 * calculation run and to draw its charts. CaseStudyType picks the mode: "Discrete" keeps an
 * explicit list of cases, each with a value in every discrete variable and a tag and note in
 * _caseInfo, while "Range" sweeps one or two active range variables over a grid of points. A run
 * starts with InitialiseVars, which rebuilds _caseResults with the input variables first and the
 * result variables after them and records the split in _runVarCount. SetVarValues, ExtractResults
 * and RunActions are then called with a case index, and FinaliseVars closes the run. After a file
 * load, RecallFixUp rebuilds _caseResults in the same order and resolves the saved plot variable,
 * and the chart methods read from that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using C1.Win.C1Chart;
using C1.Win.C1Chart3D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Linq;
using System.Windows.Forms;
using Flaresim.ErrorHandling;


namespace Flaresim
{
    /// <summary>
    /// A case study owned by a case object, which the constructor and several methods cast to
    /// fswCase. Edits through the Control Editing methods clear any results and refresh the view,
    /// so results never outlive the inputs that made them.
    /// </summary>
    public class fswCaseStudy : fswObj
    {
        /// <summary>
        /// Per-case tag, note and plot selection flag for a Discrete study; one entry is kept for
        /// each case, at the same index as that case's value in every discrete variable.
        /// </summary>
        public class csCaseInfo
        {
            private stringvalue _tag;
            private string _note;
            private bool _selected;

            /// <summary>
            /// The tag object passed in is stored as given, the case starts unselected and the note
            /// stays null until set or copied.
            /// </summary>
            public csCaseInfo(stringvalue Tag)
            {
                _tag = Tag;                
                _selected = false;
            }

            /// <summary>
            /// A new stringvalue is built from the source tag so the copy does not hold the same
            /// tag object as the source.
            /// </summary>
            public csCaseInfo(csCaseInfo Source)
            {
                _tag = new stringvalue(Source.Tag);                
                _selected = Source.Selected;
                _note = Source.Note;
            }

            public stringvalue Tag
            {
                get { return _tag; }
            }

            public string Note
            {
                get { return _note; }
                set { _note = value; }
            }

            public bool Selected
            {
                get { return _selected; }
                set { _selected = value; }
            }
        }

        /// <summary>
        /// Shared by every instance and never decremented, so each study made in this process gets
        /// a distinct key such as "Study 3", even after earlier studies are deleted.
        /// </summary>
        private static int _createCount = 0;

        /// <summary>
        /// TheCase must be an fswCase or the casts throw InvalidCastException. A new study starts
        /// in Discrete mode with one default case, keeping _caseCount equal to the number of
        /// _caseInfo entries, and marks the case dirty.
        /// </summary>
        public fswCaseStudy(fswObj TheCase)
            : base(TheCase)
        {
            _createCount++;
            _key = "Study " + _createCount.ToString();         
            _name = ((fswCase)TheCase).CaseStudies.GetNewName();
            ((fswCase)TheCase).IsDirty = true;
            // The type allows the values "Discrete" and "Range"; a change calls
            // NotifyCaseStudyType to refresh the data section of the view.
            _csType = new stringvalue(this, "Discrete", "Discrete|Range", new stringvalue.notifyUpdate(NotifyCaseStudyType));
            _DVList = new List<csDiscreteVariable>();
            _GVList = new List<csRangeVariable>();
            _RVList = new List<csResultVariable>();
            _ACTList = new List<csAction>();
            _caseInfo = new List<csCaseInfo>();
            // Create default Case
            _caseCount = 1;            
            // "Case 0" is the name GetDefaultCaseName would give for an empty list, so cases added
            // later are named from "Case 1" up.
            _caseInfo.Add(new csCaseInfo(new stringvalue(this, "Case 0",null,null,false)));            
            _selectedPlotUnits = new List<string>();
            _selectedXVar = null;
            // The save folder starts as the study name, which SetName later renames while the
            // folder still ends with that name.
            _saveFolder = new stringvalue(this, _name, new stringvalue.notifyUpdate(NotifySaveFolder));
        }

        /// <summary>
        /// Created on first call to ViewData and dropped by Delete; UpdateView does nothing while
        /// it is null.
        /// </summary>
        private viewCaseStudy _caseStudyView;

        #region Private Data

        private stringvalue _csType;
        /// <summary>
        /// Discrete input variables, each holding one value per case.
        /// </summary>
        private List<csDiscreteVariable> _DVList;
        /// <summary>
        /// Range variables; only those whose Active flag is set take part, and the run and charts
        /// use at most the first two active ones.
        /// </summary>
        private List<csRangeVariable> _GVList;
        /// <summary>
        /// Result variables, filled for each case during a run.
        /// </summary>
        private List<csResultVariable> _RVList;
        private List<csAction> _ACTList;        
        /// <summary>
        /// One entry per discrete case, indexed like the values in each discrete variable.
        /// </summary>
        private List<csCaseInfo> _caseInfo;
        private stringvalue _saveFolder;
        /// <summary>
        /// Number of cases being edited in Discrete mode; in Range mode the CaseCount property
        /// derives the count from the range variables instead.
        /// </summary>
        private int _caseCount;        
        /// <summary>
        /// Number of cases in the last run; the chart loops and CopyCaseToModel use this, not
        /// _caseCount, so they only read cases that were actually run.
        /// </summary>
        private int _runCaseCount;
        /// <summary>
        /// Number of leading input entries in _caseResults; SetVarValues works on entries below it
        /// and ExtractResults on entries from it up.
        /// </summary>
        private int _runVarCount;
        /// <summary>
        /// Null until a run or a recall builds it, and set back to null when results are cleared.
        /// </summary>
        private List<csVar> _caseResults;
        /// <summary>
        /// Distinct unit types of the selected plot variables, in order of first appearance; the
        /// bar chart allows two (the second goes on a second Y axis), the line chart one.
        /// </summary>
        private List<string> _selectedPlotUnits;
        /// <summary>
        /// The X variable of the line chart, or the Z value of the contour chart, where it is cast
        /// to csResultVariable.
        /// </summary>
        private csVar _selectedXVar;

        // XML read
        string _readXVar;
        /// <summary>
        /// Chooses horizontal bars in CreateVarBarChart; it is loaded and saved with the study.
        /// </summary>
        bool _horizontalBarChart;

        #endregion   

        // Copies the object associated with this object
        public void Copy(fswCaseStudy Source)
        {
            // Variable and action lists are appended to and not cleared first, so entries already
            // in this study are kept. _caseInfo is cleared because the constructor always adds a
            // default case. Results, the save folder and plot settings are not copied.
            _csType.CopyValueAndStatus(Source.CaseStudyType);
            foreach (csDiscreteVariable DV in Source.DiscreteVars)
            {
                _DVList.Add(new csDiscreteVariable(DV));
            }
            foreach (csRangeVariable RV in Source.RangeVars)
            {
                _GVList.Add(new csRangeVariable(RV));
            }
            foreach (csResultVariable RV in Source.ResultVars)
            {
                _RVList.Add(new csResultVariable(RV));
            }
            foreach (csAction ACT in Source.Actions)
            {
                _ACTList.Add(new csAction(ACT));
            }
            // The case count is copied together with the case info so the two stay equal.
            _caseCount = Source._caseCount;
            _caseInfo.Clear();
            foreach (csCaseInfo ci in Source.CaseInfo)
            {
                _caseInfo.Add(new csCaseInfo(ci));
            }
            
        }

        #region Accessor

        public stringvalue CaseStudyType
        {   
            get { return _csType; }
        }

        public List<csDiscreteVariable> DiscreteVars
        {
            get { return _DVList; }
        }

        public List<csRangeVariable> RangeVars
        {
            get { return _GVList; }
        }

        public List<csAction> Actions
        {
            get { return _ACTList; }
        }

        public string SaveFolder
        {
            get { return _saveFolder.Value; }
            set { _saveFolder.Value = value; }
        }

        public int CaseCount
        {
            get
            {                
                // Discrete returns the edited case count. Range multiplies the point counts of
                // every active range variable, for example 5 and 4 points give 20 cases and a
                // single active variable gives its own point count; with no active variable, or
                // any other type value, the count is 0.
                if (_csType.Value == "Discrete")
                {
                    return _caseCount;
                }
                else if (_csType.Value == "Range")
                {                    
                    int ncases = 0;
                    foreach (csRangeVariable GV in _GVList)
                    {
                        if (GV.Active.Value)
                        {                            
                            // The zero test seeds the product with the first active variable's
                            // point count instead of multiplying it into zero.
                            ncases = ncases == 0 ? GV.NumberOfPoints.Value : ncases * GV.NumberOfPoints.Value;
                        }
                    }
                    return ncases;
                }
                else
                {
                    return 0;
                }
            }
        }

        public List<csResultVariable> ResultVars
        {
            get { return _RVList; }
        }

        public csRangeVariable GetRangeVar(int Idx)
        {
            // Idx 0 returns the first active variable; Idx 1 returns the second active one,
            // because second only turns true after the first active variable has been passed. For
            // a list of A active, B inactive, C active, Idx 1 returns C. Any other index, or too
            // few active variables, gives null.
            bool second = false;
            foreach (csRangeVariable GV in _GVList)
            {
                if (GV.Active.Value)
                {
                    if (Idx == 0)
                    {
                        return GV;
                    }
                    else if (Idx == 1)
                    {
                        if (second)
                        {
                            return GV;
                        }
                    }
                    second = true;
                }
            }
            return null;
        }

        public int NumRangeVars
        {
            get
            {
                // Counts every active range variable. AddVariable adds a new range variable as
                // inactive once two are active, and IsReady, InitialiseVars and FinaliseVars act
                // only on counts of one or two.
                int nvars = 0;
                foreach (csRangeVariable GV in _GVList)
                {
                    if (GV.Active.Value)
                    {
                        nvars++;
                    }
                }
                return nvars;
            }
        }

        public List<csVar> CaseResults
        {
            // Null before a run or recall and after results are cleared.
            get { return _caseResults; }
        }

        public List<csCaseInfo> CaseInfo
        {
            get { return _caseInfo; }
        }

        public csVar SelectedXVar
        {
            get
            {                
                // No type check is made here; InitialiseVars clears the value in a two-variable
                // Range run when it is not a result variable.
                return _selectedXVar;
            }
            set
            {                
                _selectedXVar = value;
            }
        }

        public bool HorizontalBarChart
        {
            get { return _horizontalBarChart; }
            set { _horizontalBarChart = value; }
        }

        #endregion

        #region Methods

        private void NotifyCaseStudyType(stringvalue S)
        {
            // Registered as the change callback of _csType in the constructor, so switching type
            // refreshes the data section of the view.
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        private void NotifySaveFolder(stringvalue S)
        {
            // Registered as the change callback of the save folder, so editing it refreshes the
            // data section of the view.
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        #region Overriden fsObjMethods

        // Set Name
        public override void SetName(string Value)
        {
            // Input that generics.ValidateUserInput refuses is ignored without a message. The rest
            // is passed through generics.CheckName before any use.
            if (!generics.ValidateUserInput(Value, "@()", 150))
            {
                return;
            }
            string safeValue = generics.CheckName(Value);
            foreach (fswCaseStudy cs in ((fswCase)Owner).CaseStudies)
            {
                // The duplicate test is case-insensitive and includes this study, so renaming
                // "Study A" to "study a" is silently ignored.
                if (cs.Name.ToLower() == safeValue.ToLower())
                {
                    return;
                }
            }
            // The save folder follows the rename only when it ends with the old name, so a folder
            // "Runs\Study 1" becomes "Runs\Flow" after renaming to "Flow". Replace changes every
            // occurrence of the old name in the path, not only the last.
            if (_saveFolder.Value.EndsWith(_name))
            {
                _saveFolder.Value = _saveFolder.Value.Replace(_name, safeValue);
            }
            _name = safeValue;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            // Called after _name is updated so the case sees the new name.
            GetCase().RenameItem(this);
        }

        // Returns true if the object is ready to execute
        public override bool IsReady(bool WriteStatus)
        {
            // Check at a minimum we have results or actions
            if (_RVList.Count == 0 && _ACTList.Count == 0)
            {
                // Checks run in a fixed order and the first failure sets Status and returns false;
                // when WriteStatus is true the same failure is also added to the case's error
                // messages. A study needs at least one result or action, then at least one
                // variable of its type, then complete data.
                this.Status = "Require a Result or an Action";
                if (WriteStatus)
                {
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                    string.Format("{0}:Require at least one Result or Action", this.Name)));
                }
                return false;
            }
            // Otherwise
            if (_csType.Value == "Discrete")
            {
                // Have a at least 1 discrete variable
                if (_DVList.Count == 0)
                {
                    this.Status = "Requires a Variable";
                    if (WriteStatus)
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                            string.Format("{0}:Requires a Variable", this.Name)));
                    }
                    return false;
                }
                // Case data up to date?
                foreach (csDiscreteVariable DV in _DVList)
                {
                    // Each discrete variable checks its own data against the current case count,
                    // so a variable whose values are out of step with the cases fails here.
                    if (!DV.IsReady(_caseCount))
                    {
                        this.Status = "Case Data Incomplete";
                        if (WriteStatus)
                        {
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                                string.Format("{0}:Case Data Incomplete", this.Name)));
                        }
                        return false;
                    }
                }
            }
            else if (_csType.Value == "Range")
            {
                // The count of active range variables decides which checks follow; GetRangeVar(0)
                // below cannot be null once the count is above zero.
                int nvars = this.NumRangeVars;
                // Have a at least 1 range variable
                if (nvars == 0)
                {
                    this.Status = "Reqires a Variable";
                    if (WriteStatus)
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                            string.Format("{0}:Requires a Variable", this.Name)));
                    }
                    return false;
                }
                // Check the first range variable
                if (!GetRangeVar(0).IsReady())
                {
                    // Only the first active range variable is checked here; the second is checked
                    // only when exactly two are active.
                    this.Status = "Variable 1 Data Incomplete";
                    if (WriteStatus)
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                            string.Format("{0}:Variable 1 Data Incomplete", this.Name)));
                    }
                    return false;
                }
                // Check the 2nd if one is active
                if (nvars == 2 && !GetRangeVar(1).IsReady())
                {
                    // With more than two active variables this check is skipped and only the first
                    // is tested.
                    this.Status = "Variable 2 Data Incomplete";
                    if (WriteStatus)
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                            string.Format("{0}:Variable 2 Data Incomplete", this.Name)));
                    }
                    return false;
                }
            }
            return true;
        }

        public override void Ignore()
        {
            // Switching the active flag invalidates any results, and a local clear also clears the
            // owning case's results before the owner refreshes its status.
            _isactive.Value = false;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        public override void Activate()
        {
            // Same sequence as Ignore with the flag set, so re-activating a study also starts it
            // without results.
            _isactive.Value = true;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        public override void Delete()
        {
            // The window is hidden and dropped before the study leaves the case, so no later view
            // update reaches a removed study.
            if (_caseStudyView != null)
            {
                _caseStudyView.Hide();
                _caseStudyView = null;
            }
            // Results are cleared only for an active study; ClearResults with Local true also
            // clears the owner's results.
            if (_isactive.Value)
            {
                ClearResults(true);
            }            
            // Removal from the case's collection uses the key, not the name, since only the key is
            // fixed for the life of the study.
            GetCase().CaseStudies.Remove(this.Key);
            base.Delete();
        }

        public override Control ViewData()
        {
            // The window is made on first use and also stored in _fswView, which is what the
            // method returns.
            if (_caseStudyView == null )
            {
                _caseStudyView = new viewCaseStudy(this);
                _fswView = _caseStudyView;
            }
            else if (!_caseStudyView.Visible || _caseStudyView.WindowState == FormWindowState.Minimized)
            {                
                // UpdateView skips all updates while the window is hidden or minimised, so every
                // section is refreshed here before showing it again.
                _caseStudyView.UpdateReferences();
                _caseStudyView.UpdateData();
                _caseStudyView.UpdateResults();
                _caseStudyView.UpdateStatus();
            }            
            _caseStudyView.Show();
            return _fswView;
        }        

        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // Updates are skipped when there is no window, while the case is calculating, and
            // while the window is hidden or minimised; ViewData catches up when it is shown again.
            if (_caseStudyView == null)
            {
                return;
            }
            if (GetCase().IsCalculating)
            {
                return;
            }
            if (!_caseStudyView.Visible || _caseStudyView.WindowState == FormWindowState.Minimized)
            {
                return;
            }
            // uvAll refreshes references, data, results and status; each other scope refreshes
            // only its own section.
            if ((Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences))
            {
                _caseStudyView.UpdateReferences();
            }
            if ((Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData))
            {
                _caseStudyView.UpdateData();
            }
            if ((Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults))
            {
                _caseStudyView.UpdateResults();
            }
            if ((Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus))
            {
                _caseStudyView.UpdateStatus();
            }
        }

        public override void ClearResults(bool Local)
        {
            // Nothing is cleared while the case is recalling a file or running a case study, so
            // loading and running do not wipe the results being built.
            if (GetCase().InRecall || GetCase().InCaseStudy)
            {
                return;
            }
            // _resultsok is set by XmlRead and FinaliseVars, so this block only resets state after
            // a load or a finished run, and a repeat call does nothing.
            if (_resultsok)
            {
                _runVarCount = 0;
                _runCaseCount = 0;
                // With _caseResults null, the charts and plot selection methods have no data until
                // the next run or recall.
                _caseResults = null;
                foreach (csResultVariable RV in _RVList)
                {
                    RV.ClearResults();
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }
            // Only a local clear refreshes this view and passes the clear on to the owner; with
            // Local false the method stays within this study.
            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        // Checks when an object is about to be deleted
        public override void DeletedObject(fswObj TheObj)
        {
            // Every variable whose wrapper belongs to the deleted object is removed. Removing from
            // a List inside its foreach would make the enumerator throw InvalidOperationException,
            // so each pass stops after one removal and the do loop starts a new pass until a full
            // pass removes nothing. Actions are not checked here.
            bool deleted;

            // Variables
            do
            {
                deleted = false;
                foreach (csDiscreteVariable DV in _DVList)
                {
                    if (DV.Wrapper.Owner == TheObj)
                    {
                        _DVList.Remove(DV);
                        deleted = true;
                        break;
                    }
                }
            } while (deleted);
            do
            {
                deleted = false;
                foreach (csRangeVariable GV in _GVList)
                {
                    if (GV.Wrapper.Owner == TheObj)
                    {
                        _GVList.Remove(GV);
                        deleted = true;
                        break;
                    }
                }
            } while (deleted);
            do
            {
                deleted = false;
                foreach (csResultVariable RV in _RVList)
                {
                    if (RV.Wrapper.Owner == TheObj)
                    {
                        _RVList.Remove(RV);
                        deleted = true;
                        break;
                    }
                }
            } while (deleted);


            // Update        
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
            // The case status is refreshed because removing variables can change whether this
            // study is ready.
            GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        // Checks when an object has been renamed
        public override void RenamedObject(fswObj TheObj)
        {
            // Only discrete variables that are collections are re-synced; other variables are left
            // as they are and the whole view is redrawn.
            foreach (csDiscreteVariable DV in _DVList)
            {
                if (DV.IsCollection)
                {
                    DV.ReSyncCollection();
                }
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }


        #endregion

        #endregion

        #region File Methods

        public void XmlRead(XElement El)
        {
            try
            {
                // Attributes read with .Value must exist; a missing one raises
                // NullReferenceException, which the final catch wraps as "Unknown error reading
                // CaseStudy". Sections are read in order: variables, case descriptions, a Discrete
                // consistency check, then actions.
                _name = El.Attribute("Name").Value;
                _isactive.XmlRead(El, "Active", true, true);
                _csType.XmlRead(El, "Type", true);
                XElement varsEl = El.Element("Variables");
                if (varsEl != null)
                {
                    // The case counts are read before any variable because the discrete variable
                    // checks below compare against _caseCount.
                    _caseCount = generics.ReadFileInt(varsEl.Attribute("CaseCount").Value);
                    _runCaseCount = generics.ReadFileInt(varsEl.Attribute("RunCaseCount").Value);
                    _runVarCount = generics.ReadFileInt(varsEl.Attribute("RunVarCount").Value);

                    // Discrete variables
                    foreach (XElement dvEl in varsEl.Elements("DiscreteVar"))
                    {
                        string ownerType = dvEl.Attribute("Type").Value;
                        string ownerName = dvEl.Attribute("Name").Value;
                        string desc = dvEl.Attribute("Desc").Value;
                        // The variable is found again in the current case from its owner type,
                        // owner name and description; a null wrapper means it was not found and
                        // the variable is not added.
                        csVarWrapper wrapper = csVarWrapper.GetWrapper(GetCase(), "Input", ownerType, ownerName, desc);
                        if (wrapper != null)
                        {
                            csDiscreteVariable DV = new csDiscreteVariable(this, wrapper, false);
                            DV.UserDescription = generics.ReadString(dvEl, "UserDesc", "");
                            DV.Selected = generics.GetYesNo(dvEl.Attribute("Selected").Value);
                            XElement casesEl = dvEl.Element("Cases");
                            if (casesEl != null)
                            {
                                // NCases must be at least one, equal to the study's CaseCount and
                                // equal to the number of CV elements; for example CaseCount 3 with
                                // a discrete variable holding two CV elements is rejected.
                                int ncases = generics.ReadFileInt(casesEl.Attribute("NCases").Value);
                                if (ncases < 1)
                                {
                                    throw new fsexFileException(string.Format("Casestudy {0}, error reading discrete variables", _name));
                                }
                                if (ncases != _caseCount)
                                {
                                    throw new fsexFileException(string.Format("Casestudy {0}, error reading case count", _name));
                                }
                                IEnumerable<XElement> cvEls = casesEl.Elements("CV");
                                if (ncases != cvEls.Count())
                                {
                                    throw new fsexFileException(string.Format("Casestudy {0}, error reading case count", _name));
                                }
                                int index = 0;
                                foreach (XElement cvEl in cvEls)
                                {
                                    // AddCase is called before each value is read, so each CV
                                    // element is read into the Values entry at its position in the
                                    // file.
                                    DV.AddCase();
                                    DV.Values[index].XmlRead(cvEl, true);
                                    index++;
                                }
                            }
                            _DVList.Add(DV);
                        }
                        else
                        {
                            new fsexFileException(string.Format("Casestudy {0}, error reading discrete variable {1}:{2}, {3}",
                                _name, ownerType, ownerName, desc));
                        }
                    }

                    // Range variables
                    foreach (XElement gvEl in varsEl.Elements("RangeVar"))
                    {
                        string ownerType = gvEl.Attribute("Type").Value;
                        string ownerName = gvEl.Attribute("Name").Value;
                        string desc = gvEl.Attribute("Desc").Value;
                        csVarWrapper wrapper = csVarWrapper.GetWrapper(GetCase(), "Range", ownerType, ownerName, desc);
                        if (wrapper != null)
                        {
                            csRangeVariable GV = new csRangeVariable(this, wrapper);
                            GV.UserDescription = generics.ReadString(gvEl, "UserDesc", "");
                            GV.Selected = generics.GetYesNo(gvEl.Attribute("Selected").Value);
                            GV.Active.Value = generics.GetYesNo(gvEl.Attribute("Active").Value);
                            GV.Min.XmlRead(gvEl, "MinValue", true);
                            GV.Max.XmlRead(gvEl, "MaxValue", true);
                            GV.NumberOfPoints.XmlRead(gvEl, "NPoints", true);
                            GV.Step.XmlRead(gvEl, "Step", true);
                            XElement casesEl = gvEl.Element("Cases");
                            if (casesEl != null)
                            {
                                // Unlike discrete variables, a range or result variable's NCases
                                // only has to match its own CV count, since a range variable holds
                                // the cases of its last run.
                                int ncases = generics.ReadFileInt(casesEl.Attribute("NCases").Value);
                                IEnumerable<XElement> cvEls = casesEl.Elements("CV");
                                if (cvEls.Count() != ncases)
                                {
                                    throw new fsexFileException("Case count error reading range variable");
                                }
                                // Values are written in the calculation unit, the same unit
                                // XmlSave switches to before writing them, so a value round-trips
                                // unchanged whatever display unit is in use.
                                GV.Cases.ReDim(ncases);
                                GV.Cases.SetToCalculationUnit();
                                int index = 0;
                                foreach (XElement cvEl in cvEls)
                                {
                                    GV.Cases[index] = generics.ReadFileDbl(cvEl.Value);
                                    index++;
                                }
                            }
                            _GVList.Add(GV);
                        }
                        else
                        {
                            new fsexFileException(string.Format("Casestudy {0}, error reading range variable {1}:{2}, {3}",
                                _name, ownerType, ownerName, desc));
                        }
                    }

                    // Result variables
                    foreach (XElement rvEl in varsEl.Elements("ResultVar"))
                    {
                        string ownerType = rvEl.Attribute("Type").Value;
                        string ownerName = rvEl.Attribute("Name").Value;
                        string desc = rvEl.Attribute("Desc").Value;
                        csVarWrapper wrapper = csVarWrapper.GetWrapper(GetCase(), "Result", ownerType, ownerName, desc);
                        if (wrapper != null)
                        {
                            csResultVariable RV = new csResultVariable(this, wrapper);
                            RV.UserDescription = generics.ReadString(rvEl, "UserDesc", "");
                            RV.Selected = generics.GetYesNo(rvEl.Attribute("Selected").Value);
                            XElement casesEl = rvEl.Element("Cases");
                            if (casesEl != null)
                            {
                                int ncases = generics.ReadFileInt(casesEl.Attribute("NCases").Value);
                                IEnumerable<XElement> cvEls = casesEl.Elements("CV");
                                if (cvEls.Count() != ncases)
                                {
                                    throw new fsexFileException("Case count error reading result variable");
                                }
                                // Sized and unit-set the same way as range cases, so result values
                                // read back in the calculation unit that XmlSave wrote them in.
                                RV.Results.ReDim(ncases);
                                RV.Results.SetToCalculationUnit();
                                int index = 0;
                                foreach (XElement cvEl in cvEls)
                                {
                                    RV.Results[index] = generics.ReadFileDbl(cvEl.Value);
                                    index++;
                                }
                            }
                            _RVList.Add(RV);
                        }
                        else
                        {
                            new fsexFileException(string.Format("Casestudy {0}, error reading result variable {1}:{2}, {3}",
                                _name, ownerType, ownerName, desc));
                        }
                    }
                }

                // Case descriptions
                XElement descEl = El.Element("Descriptions");
                if (descEl != null)
                {
                    IEnumerable<XElement> caseEls = descEl.Elements("Case");
                    // The Case elements must match _caseCount one for one; the default list made
                    // by the constructor is then replaced.
                    if (caseEls.Count() != _caseCount)
                    {
                        throw new fsexFileException("Error in descriptions count");
                    }
                    _caseInfo.Clear();
                    foreach (XElement caseEl in caseEls)
                    {
                        csCaseInfo ci = new csCaseInfo(new stringvalue(this, "", null, null, false));
                        ci.Selected = generics.GetYesNo(caseEl.Attribute("Selected").Value);
                        ci.Tag.XmlRead(caseEl, "Tag", true);
                        string note = generics.ReadString(caseEl, "Note", "");
                        // XML reading turns line breaks in text into "\n", so they are turned back
                        // into "\r\n" for Windows text boxes.
                        ci.Note = note.Replace("\n", "\r\n");
                        _caseInfo.Add(ci);
                    }
                }
                // Kept as text until RecallFixUp, because it names a variable by full description
                // and _caseResults does not exist yet.
                _readXVar = generics.ReadString(El, "SelectedXVar", "None");
                _horizontalBarChart = generics.ReadBoolean(El, "HorizontalBarChart", false);
                if (_csType.Value == "Discrete")
                {
                    // For a Discrete study, a saved run count that is non-zero must match the
                    // loaded variable and case counts, for example RunCaseCount 4 with CaseCount 3
                    // is rejected; zero means no run was saved.
                    if ((_runVarCount > 0 && _runVarCount != _DVList.Count) ||
                        (_runCaseCount > 0 && _runCaseCount != _caseCount))
                    {
                        throw new fsexFileException("Consistency error for discrete variables");
                    }
                }

                // Actions
                XElement actionsEl = El.Element("Actions");
                if (actionsEl != null)
                {
                    _saveFolder.XmlRead(actionsEl, "SaveFolder", false);
                    foreach (XElement actEl in actionsEl.Elements("Action"))
                    {
                        string ownerType = actEl.Attribute("Type").Value;
                        string ownerName = actEl.Attribute("Name").Value;
                        string action = actEl.Attribute("Action").Value;
                        string parameter = actEl.Attribute("Parameter").Value;
                        string option = actEl.Attribute("Option").Value;
                        string selected = actEl.Attribute("Selected").Value;
                        // Unlike variables, whose missing owners are skipped, an action whose
                        // owner object cannot be found makes the whole read fail.
                        fswObj actOwner = GetCase().GetObject(ownerType, ownerName);
                        if (actOwner == null)
                        {
                            throw new fsexFileException(string.Format("CaseStudy: Unable to find object {0}, {1} for Action",
                                ownerType, ownerName));
                        }
                        csAction ACT = new csAction(actOwner, action, parameter, option);
                        ACT.Selected = generics.GetYesNo(selected);
                        // The UserDesc element is required here; without it the
                        // NullReferenceException is wrapped by the general catch.
                        ACT.UserDescription = actEl.Element("UserDesc").Value;
                        _ACTList.Add(ACT);
                    }
                }
                // Marked as holding results so the next ClearResults resets them.
                _resultsok = true;
            }
            catch (fsexFlaresimException)
            {
                // Exceptions of the program's own type pass through unchanged; any other is
                // wrapped so callers see a file error with the cause attached.
                throw;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading CaseStudy", ex);
            }
        }

        public void RecallFixUp()
        {
            // The list is rebuilt in the same order as InitialiseVars, inputs first and results
            // after, so the saved _runVarCount still splits it correctly. In Range mode every
            // active range variable is added.
            _caseResults = new List<csVar>();
            if (_csType.Value == "Discrete")
            {
                foreach (csDiscreteVariable DV in _DVList)
                {
                    _caseResults.Add(DV);
                }
            }
            else if (_csType.Value == "Range")
            {
                foreach (csRangeVariable GV in _GVList)
                {
                    if (GV.Active.Value)
                    {
                        _caseResults.Add(GV);
                    }
                }
            }
            foreach (csResultVariable RV in _RVList)
            {
                _caseResults.Add(RV);
            }
            // Plot units are rebuilt from the Selected flags just read, so the chart selection
            // rules hold again after a load.
            RebuildSelectedPlotUnits();
            // The first variable whose full description matches is used; when none matches,
            // _selectedXVar keeps its current value.
            if (_readXVar != "None")
            {
                foreach (csVar CV in _caseResults)
                {
                    if (CV.FullDescription == _readXVar)
                    {
                        _selectedXVar = CV;
                        return;
                    }
                }
            }
        }

        public void XmlSave(XElement caseEl, string FolderName)
        {
            try
            {
                // The CaseStudy element is added to caseEl only at the end, so a failure part way
                // adds nothing to the file.
                XElement studyEl = new XElement("CaseStudy", new XAttribute("Name", _name));
                _isactive.XmlSave(studyEl, "Active");
                _csType.XmlSave(studyEl, "Type");
                XElement varsEl = new XElement("Variables",
                    new XAttribute("CaseCount", generics.SaveFileValue(_caseCount)),
                    new XAttribute("RunCaseCount", generics.SaveFileValue(_runCaseCount)),
                    new XAttribute("RunVarCount", generics.SaveFileValue(_runVarCount)));

                // Discrete variables
                foreach (csDiscreteVariable DV in _DVList)
                {
                    XElement dvEl = new XElement("DiscreteVar",
                        new XAttribute("Type", DV.Wrapper.OwnerType),
                        new XAttribute("Name", DV.Wrapper.OwnerName),
                        new XAttribute("Desc", DV.Wrapper.Description),
                        new XAttribute("Selected", generics.GetYesNo(DV.Selected)),
                        new XAttribute("VarType", DV.Wrapper.VarTypeText),
                        new XAttribute("Dim", DV.Wrapper.VarUnit));
                    dvEl.Add(new XElement("UserDesc", DV.UserDescription));
                    // NCases is the number of values held, which XmlRead requires to equal the
                    // study's CaseCount.
                    XElement casesEl = new XElement("Cases", new XAttribute("NCases", generics.SaveFileValue(DV.Values.Count)));
                    foreach (fswVar value in DV.Values)
                    {
                        value.XmlSave(casesEl, "CV");
                    }
                    dvEl.Add(casesEl);
                    varsEl.Add(dvEl);
                }

                // Range variables
                foreach (csRangeVariable GV in _GVList)
                {
                    XElement gvEl = new XElement("RangeVar",
                        new XAttribute("Type", GV.Wrapper.OwnerType),
                        new XAttribute("Name", GV.Wrapper.OwnerName),
                        new XAttribute("Desc", GV.Wrapper.Description),
                        new XAttribute("Selected", generics.GetYesNo(GV.Selected)),
                        new XAttribute("VarType", GV.Wrapper.VarTypeText),
                        new XAttribute("Dim", GV.Wrapper.VarUnit),
                        new XAttribute("Active", generics.GetYesNo(GV.Active.Value)));
                    gvEl.Add(new XElement("UserDesc", GV.UserDescription));
                    GV.Min.XmlSave(gvEl, "MinValue");
                    GV.Max.XmlSave(gvEl, "MaxValue");
                    GV.NumberOfPoints.XmlSave(gvEl, "NPoints");
                    GV.Step.XmlSave(gvEl, "Step");
                    XElement casesEl = new XElement("Cases",
                        new XAttribute("NCases", generics.SaveFileValue(GV.Cases.Dimension1)),
                        new XAttribute("Dim", GV.Cases.Quantity.Key));
                    // Switching to the calculation unit before writing makes the file independent
                    // of the display unit; the array is left in that unit afterwards.
                    GV.Cases.SetToCalculationUnit();
                    for (int i = 0; i < GV.Cases.Dimension1; i++)
                    {
                        casesEl.Add(new XElement("CV", generics.SaveFileValue(GV.Cases[i])));
                    }
                    gvEl.Add(casesEl);
                    varsEl.Add(gvEl);
                }

                // Result variables
                foreach (csResultVariable RV in _RVList)
                {
                    XElement rvEl = new XElement("ResultVar",
                        new XAttribute("Type", RV.Wrapper.OwnerType),
                        new XAttribute("Name", RV.Wrapper.OwnerName),
                        new XAttribute("Desc", RV.Wrapper.Description),
                        new XAttribute("Selected", generics.GetYesNo(RV.Selected)),
                        new XAttribute("VarType", RV.Wrapper.VarTypeText),
                        new XAttribute("Dim", RV.Wrapper.VarUnit));
                    rvEl.Add(new XElement("UserDesc", RV.UserDescription));
                    XElement casesEl = new XElement("Cases",
                        new XAttribute("NCases", generics.SaveFileValue(RV.Results.Dimension1)),
                        new XAttribute("Dim", RV.Results.Quantity.Key));
                    RV.Results.SetToCalculationUnit();
                    for (int i = 0; i < RV.Results.Dimension1; i++)
                    {
                        casesEl.Add(new XElement("CV", generics.SaveFileValue(RV.Results[i])));
                    }
                    rvEl.Add(casesEl);
                    varsEl.Add(rvEl);
                }
                studyEl.Add(varsEl);

                // Case descriptions
                XElement descEl = new XElement("Descriptions");
                // One Case element is written for each of _caseCount entries, matching the count
                // XmlRead checks.
                for (int i = 0; i < _caseCount; i++)
                {
                    csCaseInfo ci = _caseInfo[i];
                    XElement ciEl = new XElement("Case", new XAttribute("Selected", generics.GetYesNo(ci.Selected)));
                    ci.Tag.XmlSave(ciEl, "Tag");
                    ciEl.Add(new XElement("Note", ci.Note));
                    descEl.Add(ciEl);
                }
                studyEl.Add(descEl);
                // The X variable is stored by full description, or "None", which RecallFixUp
                // resolves after the next load.
                if (_selectedXVar == null)
                {
                    studyEl.Add(new XElement("SelectedXVar", "None"));
                }
                else
                {
                    studyEl.Add(new XElement("SelectedXVar", _selectedXVar.FullDescription));
                }
                generics.SaveBoolean(studyEl, "HorizontalBarChart", _horizontalBarChart);
                // A chart image is written only when results exist; GenerateAndSavePlot adds a
                // Plot element naming it.
                if (_caseResults != null)
                {
                    GenerateAndSavePlot(studyEl, FolderName);
                }

                // Actions
                XElement actionsEl = new XElement("Actions");
                _saveFolder.XmlSave(actionsEl, "SaveFolder");
                foreach (csAction ACT in _ACTList)
                {
                    // The owner's type and name are written in the form GetCase().GetObject reads
                    // back in XmlRead.
                    XElement actEl = new XElement("Action",
                        new XAttribute("Type", fswFlaresim.ObjectDescription(ACT.Owner)),
                        new XAttribute("Name", ACT.Owner.Name),
                        new XAttribute("Action", ACT.Action),
                        new XAttribute("Parameter", ACT.Parameter),
                        new XAttribute("Option", ACT.Option),
                        new XAttribute("Selected", generics.GetYesNo(ACT.Selected)));
                    actEl.Add(new XElement("UserDesc", ACT.UserDescription));
                    actionsEl.Add(actEl);
                }
                studyEl.Add(actionsEl);
                caseEl.Add(studyEl);
            }
            catch (fsexFlaresimException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving CaseStudy", ex);
            }
        }

        // Saves the current plot as an image beside the case file
        private void GenerateAndSavePlot(XElement El, string FolderName)
        {
            // The image is saved as "CSChart <name>.jpg" in FolderName at the size set in globals,
            // and only the file name goes into the Plot element. Discrete studies get a bar chart,
            // Range studies with one active variable a line chart and with two a contour chart;
            // any other count writes no image.
            string safeName = generics.CheckName(Name);
            string imageName = "CSChart " + safeName + ".jpg";
            string fileName = FolderName + "\\" + imageName;
            Size imageSize = new Size(globals.ImageWidth, globals.ImageHeight);
            if (_csType.Value == "Discrete")
            {
                C1Chart chart = new C1Chart();
                CreateVarBarChart(chart);
                chart.SaveImage(fileName, ImageFormat.Jpeg, imageSize);
                El.Add(new XElement("Plot", imageName));
                return;
            }
            if (NumRangeVars == 1)
            {
                C1Chart chart = new C1Chart();
                CreateLineChart(chart);
                chart.SaveImage(fileName, ImageFormat.Jpeg, imageSize);
                El.Add(new XElement("Plot", imageName));
                return;
            }
            if (NumRangeVars == 2)
            {
                C1Chart3D chart = new C1Chart3D();
                Create3DChart(chart);
                chart.SaveImage(fileName, ImageFormat.Jpeg, imageSize);
                El.Add(new XElement("Plot", imageName));
            }
        }

        #endregion

        #region View Methods

        // Creates a C1Chart object
        public void CreateVarBarChart(C1Chart TheChart)
        {
            // The chart is reset first and left empty when no case is selected or no selected
            // variable is numeric. Series of the first plot unit go in chart group 0 and, when two
            // units are selected, series of the second unit go in group 1 on the second Y axis.
            TheChart.Reset();
            int caseCount = 0;            
            foreach (csCaseInfo info in _caseInfo)
            {
                if (info.Selected)
                {
                    caseCount++;
                }
            }
            if (caseCount == 0)
            {
                return;
            }
            int numPlots = 0;
            foreach (csVar CV in _caseResults)
            {
                if (CV.Selected)
                {
                    // Only decimal and integer variables count here, since only they can be drawn
                    // as bars.
                    if (CV.Wrapper.VarType == csVarTypeEnum.csvtDNum || CV.Wrapper.VarType == csVarTypeEnum.csvtINum)
                    {
                        numPlots++;
                    }
                }
            }
            if (numPlots == 0)
            {
                return;
            }
            // Inverting the chart area swaps the axes, which draws the bars horizontally.
            TheChart.ChartArea.Inverted = _horizontalBarChart ? true : false;
            TheChart.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
            TheChart.BackColor = Color.White;
            int color = 0;
            csVar var = null;
            ChartDataSeriesCollection series = TheChart.ChartGroups[0].ChartData.SeriesList;
            series.Clear();
            foreach (csVar CV in _caseResults)
            {
                if (CV.Selected && CV.VariableUnitType == _selectedPlotUnits[0])
                {
                    var = CV;
                    ChartDataSeries DS = series.AddNewSeries();
                    DS.Label = (CV.UserDescription == "") ? CV.FullDescription : CV.UserDescription;
                    DS.LineStyle.Color = generics.GetAColor(color);
                    // With two unit groups the first group's bars are hatched so they can be told
                    // apart from the solid bars of the second group.
                    if (_selectedPlotUnits.Count == 2)
                    {
                        DS.FillStyle.FillType = FillTypeEnum.Hatch;
                        DS.FillStyle.Color1 = Color.Transparent;
                        DS.FillStyle.Color2 = generics.GetAColor(color);
                        DS.FillStyle.HatchStyle = HatchStyleEnum.ForwardDiagonal;
                    }
                    // One point per selected case, packed together: after a run of 4 cases with
                    // cases 1 and 3 selected, the series has two points at X 0 and 1 with the
                    // values of cases 1 and 3.
                    DS.PointData.Length = caseCount;                    
                    int index = 0;
                    for (int i = 0; i < _runCaseCount; i++)
                    {
                        if (_caseInfo[i].Selected)
                        {
                            DS.X[index] = index;
                            // A case with no value is drawn as 0; others are parsed from their
                            // text by ExtendedExtractDbl.
                            DS.Y[index] = CV.GetCaseValue(i) == "" ? 0 : generics.ExtendedExtractDbl(CV.GetCaseValue(i));
                            index++;
                        }
                    }
                    color++;
                }
            }
            // AxisY
            Axis ay = TheChart.ChartArea.AxisY;
            ay.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericManual;
            // The axis is labelled from the last series added; all series in the group share a
            // unit type.
            ay.Text = var.VariableUnitLabel;            
            
            // 2nd y axis?            
            if (_selectedPlotUnits.Count == 2)
            {
                TheChart.ChartGroups[1].ChartType = Chart2DTypeEnum.Bar;
                ChartDataSeriesCollection series2 = TheChart.ChartGroups[1].ChartData.SeriesList;
                series2.Clear();
                foreach (csVar CV in _caseResults)
                {
                    if (CV.Selected && CV.VariableUnitType == _selectedPlotUnits[1])
                    {
                        var = CV;
                        ChartDataSeries DS = series2.AddNewSeries();
                        DS.Label = (CV.UserDescription == "") ? CV.FullDescription : CV.UserDescription;
                        DS.LineStyle.Color = generics.GetAColor(color);
                        DS.PointData.Length = caseCount;                        
                        int index = 0;
                        for (int i = 0; i < _runCaseCount; i++)
                        {
                            if (_caseInfo[i].Selected)
                            {
                                DS.X[index] = index;
                                DS.Y[index] = CV.GetCaseValue(i) == "" ? 0 : generics.ExtendedExtractDbl(CV.GetCaseValue(i));
                                index++;
                            }
                        }
                        color++;
                    }
                }
                Axis ay2 = TheChart.ChartArea.AxisY2;
                ay2.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericManual;
                ay2.Text = var.VariableUnitLabel;
                TheChart.ChartArea.AxisY2.GridMajor.Visible = true;
            }
            // Value labels are placed at the same packed positions as the bars, so each bar sits
            // over its case tag.
            Axis ax = TheChart.ChartArea.AxisX;
            ax.AnnoMethod = AnnotationMethodEnum.ValueLabels;
            int ptr = 0;
            for (int i = 0; i < _runCaseCount; i++)
            {
                if (_caseInfo[i].Selected)
                {
                    ax.ValueLabels.Add(ptr, _caseInfo[i].Tag.Value);
                    ptr++;
                }
            }
            TheChart.Legend.Visible = true;
            TheChart.Header.Text = Name;
            TheChart.Header.Visible = true;
            TheChart.Header.Compass = C1.Win.C1Chart.CompassEnum.North;
            TheChart.Header.Location = new Point(-1,-1);

        }

        public void CreateLineChart(C1Chart TheChart)
        {
            // The chart is reset and left empty when no result variable is selected or no X
            // variable is set. Only result variables are drawn, one series each, against the
            // chosen X values over every run case.
            TheChart.Reset();

            // Check that we have something to plot
            int numPlots = 0;
            foreach (csResultVariable RV in _RVList)
            {
                if (RV.Selected)
                {
                    numPlots++;
                }
            }
            if (numPlots == 0)
            {
                return;
            }

            if (_selectedXVar == null)
            {
                return;
            }
            dnumResultArray XValues;            
            // The X values come from a range variable's cases or a result variable's results; any
            // other variable type, such as a discrete input, leaves the chart empty.
            switch (_selectedXVar.VarType)
            {
                case "Range Input":
                    XValues = ((csRangeVariable)_selectedXVar).Cases;                    
                    break;
                case "Result":
                    XValues = ((csResultVariable)_selectedXVar).Results;
                    break;
                default:
                    return;
            }
            TheChart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            TheChart.BackColor = Color.White;
            int color = 0;
            csVar var = null;
            ChartDataSeriesCollection series = TheChart.ChartGroups[0].ChartData.SeriesList;
            series.Clear();
            foreach (csResultVariable RV in _RVList)
            {
                // Only result variables of the first plot unit are drawn, matching the single unit
                // SelectLinePlot allows.
                if (RV.Selected && RV.VariableUnitType == _selectedPlotUnits[0])
                {
                    var = RV;
                    ChartDataSeries DS = series.AddNewSeries();
                    DS.Label = (RV.UserDescription == "") ? RV.FullDescription : RV.UserDescription;
                    DS.LineStyle.Color = generics.GetAColor(color);
                    DS.SymbolStyle.Shape = SymbolShapeEnum.None;
                    DS.PointData.Length = _runCaseCount;
                    DS.LineStyle.Thickness = 2;
                    int index = 0;
                    // Both arrays are switched to the interface unit before reading, so the
                    // plotted numbers are in the units shown to the user.
                    RV.Results.SetInterfaceUnit();
                    XValues.SetInterfaceUnit();
                    for (int i = 0; i < _runCaseCount; i++)
                    {
                        DS.X[index] = XValues[i];
                        // Unknown results are drawn as 0.
                        DS.Y[index] = generics.IsUnknown(RV.Results[i]) ? 0 : RV.Results[i];
                        index++;
                    }                    
                    color++;
                }
            }
            // AxisY
            Axis ay = TheChart.ChartArea.AxisY;
            ay.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericManual;
            if (var != null)
            {
                ay.Text = var.VariableUnitLabel;
            }            
            // AxisX
            Axis ax = TheChart.ChartArea.AxisX;
            ax.AnnoFormat = C1.Win.C1Chart.FormatEnum.NumericManual;            
            string xname = (_selectedXVar.UserDescription == "") ? _selectedXVar.FullDescription : _selectedXVar.UserDescription;
            // The axis title has the form "description - unit", using the user description when
            // one is set.
            ax.Text = xname + ' ' + "-" + ' ' + _selectedXVar.VariableUnit;
            TheChart.Legend.Visible = true;
            TheChart.Header.Text = Name;
            TheChart.Header.Visible = true;
            TheChart.Header.Compass = C1.Win.C1Chart.CompassEnum.North;
            TheChart.Header.Location = new Point(-1, -1);
        }        

        public void Create3DChart(C1Chart3D TheChart)
        {
            // The chart is left empty when no variable is chosen. The first active range variable
            // gives the X axis, the second the Y axis and the chosen result the Z value of a zoned
            // contour grid.
            TheChart.Reset();
            Chart3DDataSetGrid TheGrid = null;
            double[,] data=null;
            if (_selectedXVar == null)
            {
                return;
            }

            // First range variable is X axis
            csRangeVariable GV1 = GetRangeVar(0);
            csRangeVariable GV2 = GetRangeVar(1);
            // The chosen variable must be a result variable or the cast throws; InitialiseVars
            // clears a non-result choice before a two-variable run.
            dnumResultArray Z = ((csResultVariable)_selectedXVar).Results;
            
            int nx = GV1.NumberOfPoints.Value;
            int ny = GV2.NumberOfPoints.Value;
            // Interface values are used so the grid origin and spacing match the display units of
            // the Z values.
            double x0 = GV1.Min.InterfaceValue;
            double y0 = GV2.Min.InterfaceValue;
            // The grid spacing divides the span by the point count minus one, so the last point
            // lies on Max. For example, Min 0, Max 10 and 5 points give dx = 2.5.
            double dx = (GV1.Max.InterfaceValue - x0) / (nx > 1 ? nx - 1 : 1);
            double dy = (GV2.Max.InterfaceValue - y0) / (ny > 1 ? ny - 1 : 1);
            
            // Z values are read in the interface unit, like the axes.
            Z.SetInterfaceUnit();
            data = (double[,])Array.CreateInstance(typeof(double), nx, ny);
            for (int ix = 0; ix < nx; ix++)
            {
                for (int iy = 0; iy < ny; iy++)
                {
                    // Cases run with the second variable changing fastest, so case ix * ny + iy
                    // holds point (ix, iy); with nx 3 and ny 2, case 3 is ix 1, iy 1.
                    data[ix, iy] = Z[ix * ny + iy];
                }
            }
            TheGrid = new Chart3DDataSetGrid(x0, y0, dx, dy, data);
            if (TheGrid == null)
            {
                return;
            }
            TheChart.BackColor = Color.White;
            TheChart.ChartGroups[0].ChartType = Chart3DTypeEnum.Contour;
            TheChart.ChartGroups[0].ChartData.SetGrid = TheGrid;
            TheChart.ChartGroups[0].Contour.IsZoned = true;
            // Ten zoned levels colour the areas between contour lines.
            TheChart.ChartGroups[0].Contour.NumLevels = 10;
            TheChart.ChartGroups.ContourStyles.ColorSet = C1.Win.C1Chart3D.ColorSetEnum.XColorSet;

            // X Axis
            Chart3DAxis xa = TheChart.ChartArea.AxisX;
            string uname = GV1.UserDescription == "" ? GV1.FullDescription : GV1.UserDescription;            
            xa.Text = uname + "-" + GV1.VariableUnit;
            xa.AnnoFormat = C1.Win.C1Chart3D.FormatEnum.NumericManual;
            // Y AXIS
            Chart3DAxis ya = TheChart.ChartArea.AxisY;
            uname = GV2.UserDescription == "" ? GV2.FullDescription : GV2.UserDescription;            
            ya.Text = uname + "-" + GV2.VariableUnit;
            ya.AnnoFormat = C1.Win.C1Chart3D.FormatEnum.NumericManual;
            // Z Axis
            Chart3DAxis za = TheChart.ChartArea.AxisZ;
            uname = _selectedXVar.UserDescription == "" ? _selectedXVar.FullDescription : _selectedXVar.UserDescription;
            za.Text = uname + "-" + _selectedXVar.VariableUnit;
            za.AnnoFormat = C1.Win.C1Chart3D.FormatEnum.NumericManual;
            // Headers
            TheChart.Legend.Visible = true;
            TheChart.Header.Compass = C1.Win.C1Chart3D.CompassEnum.North;
            TheChart.Header.Text = Name;
            TheChart.Header.Visible = true;
            TheChart.Header.Location = new Point(-1, -1);
        }

        #endregion

        #region Control Editing

        public void AddVariable(csVarWrapper Wrapper, string Type)
        {
            // A null wrapper adds nothing but still clears results and refreshes the view. The
            // plain type names and the "Add" forms add the same way; a wrapper already in the
            // list, compared by reference, is not added again.
            if (Wrapper != null)
            {
                switch (Type)
                {
                    case "Input":
                    case "AddInput":
                        // Check it's not already there
                        if (_DVList.Find(dv => dv.Wrapper == Wrapper) != null)
                        {
                            // Only the "Add" forms react to a duplicate.
                            if (Type == "AddInput")
                            {
                                new fsexFlaresimException("This variable has already been selected");
                            }
                        }
                        else
                        {
                            // AddCase is called one fewer time than the case count, twice for
                            // three cases.
                            csDiscreteVariable DV = new csDiscreteVariable(this, Wrapper);
                            _DVList.Add(DV);
                            // Need to add cases to the input
                            for (int i = 1; i < _caseCount; i++)
                            {
                                DV.AddCase();
                            }
                        }
                        break;
                    case "Range":
                    case "AddRange":
                        if (_GVList.Find(gv => gv.Wrapper == Wrapper) != null)
                        {
                            if (Type == "AddRange")
                            {
                                new fsexFlaresimException("This variable has already been selected");
                            }
                        }
                        else
                        {
                            // The active count is taken before adding, so a third range variable
                            // is added but switched off, keeping at most two active through this
                            // path.
                            int nvars = this.NumRangeVars;
                            csRangeVariable GV = new csRangeVariable(this, Wrapper);
                            _GVList.Add(GV);
                            if (nvars == 2)
                            {
                                // Already have 2 variables then turn this one off
                                GV.Active.Value = false;
                            }
                        }
                        break;
                    case "Result":
                    case "AddResult":
                        if (_RVList.Find(rv => rv.Wrapper == Wrapper) != null)
                        {
                            if (Type == "AddResult")
                            {
                                new fsexFlaresimException("This variable has already been selected");
                            }
                        }
                        else
                        {
                            _RVList.Add(new csResultVariable(this, Wrapper));
                        }
                        break;
                }
                // The chosen X variable is dropped whenever a wrapper is given, even when nothing
                // was added.
                _selectedXVar = null;
            }
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        public void RemoveVariable(int VarId, string Type)
        {
            // VarId indexes the list for that type; an out-of-range index removes nothing, but the
            // X variable and results are still cleared. Removing a discrete variable leaves the
            // cases themselves in place.
            switch (Type)
            {
                case "Input":
                    if (VarId >= 0 && VarId < _DVList.Count)
                    {
                        _DVList.RemoveAt(VarId);
                    }
                    break;
                case "Range":
                    if (VarId >= 0 && VarId < _GVList.Count)
                    {
                        _GVList.RemoveAt(VarId);
                    }
                    break;
                case "Result":
                    if (VarId >= 0 && VarId < _RVList.Count)
                    {
                        _RVList.RemoveAt(VarId);
                    }                    
                    break;
            }
            _selectedXVar = null;            
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        public void AddCase()
        {
            // Case count, case info and every discrete variable grow together, keeping one value
            // per case in each variable.
            _caseCount++;
            _caseInfo.Add(new csCaseInfo(new stringvalue(this,this.GetDefaultCaseName(),null,null,false)));            
            foreach (csDiscreteVariable DV in _DVList)
            {
                DV.AddCase();
            }
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        public void RemoveCase(int CaseId)
        {
            // The last case is never removed. CaseId must be a valid index, as RemoveAt throws
            // ArgumentOutOfRangeException otherwise, and the same index is removed from the case
            // info and from every discrete variable.
            if (_caseCount > 1)
            {
                _caseCount--;
                _caseInfo.RemoveAt(CaseId);
                foreach (csDiscreteVariable DV in _DVList)
                {
                    DV.RemoveCase(CaseId);
                }
            }
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        public void SpecifyCaseValue(int CaseId, int VarId, string TheValue)
        {
            // Out-of-range indices and values the wrapper refuses are ignored without a message,
            // but results are cleared either way.
            if (VarId >= 0 && VarId < _DVList.Count)
            {
                csDiscreteVariable TheVar = _DVList[VarId];
                if (CaseId >= 0 && CaseId < TheVar.Values.Count)
                {
                    if (TheVar.Wrapper.ValidateValue(TheValue))
                    {
                        TheVar.Values[CaseId].SpecifyCaseStudyValue(TheValue);
                    }
                }
            }
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        public void CopyCaseToModel(int CaseID)
        {
            // CaseID is checked against the last run's case count, so only cases that were run can
            // be copied.
            if (CaseID < 0 || CaseID >= _runCaseCount)
            {
                new fsexFlaresimException("Invalid Case ID");
                return;
            }
            // Only Discrete studies copy values; for a Range study the method does nothing after
            // the index check.
            if (_csType.Value == "Discrete" )
            {
                // Expert Mode variables?
                if (!GetCase().CalcOptions.ExpertMode.Value)
                {
                    // All variables are checked before any is set, so without Expert Mode no model
                    // value changes at all when any variable needs it.
                    foreach (csDiscreteVariable DV in this.DiscreteVars)
                    {
                        if (csVarWrapper.IsExpertModeVar(DV.Wrapper))
                        {
                            new fsexFlaresimException(String.Format("Expert Mode required to update {0}", DV.FullDescription));
                            return;
                        }
                    }
                }
                // Every discrete variable writes its value for this case into the model.
                foreach (csDiscreteVariable DV in _DVList)
                {
                    DV.SetModelValue(CaseID);
                }
                // The case summary records which study and case the model now holds, with the case
                // tag and note.
                fswCaseSummary summary = GetCase().CaseSummary;
                summary.CaseName = Name;
                summary.CaseTag = _caseInfo[CaseID].Tag.Value;
                summary.CaseDesc = _caseInfo[CaseID].Note;
                summary.SetActiveCaseTime();
                summary.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                GetCase().UpdateAllViews(globals.fswUpdateViewEnum.uvData);
                // The message starts with the time in short time format ("t").
                GetCase().ActionMessage(String.Format("{0} : Updated base model from CaseStudy <{1}>, Case <{2}>",
                    DateTime.Now.ToString("t"), Name,_caseInfo[CaseID].Tag.Value));
            }
        }

        public void AddAction(fswObj Owner, string Action, string Parameter, string Option)
        {
            // Check we do not already have this
            bool alreadyHave = false;
            // An action counts as a duplicate when it has the same owner object and the same
            // action, parameter and option text; a duplicate is not added.
            foreach (csAction ACT in _ACTList)
            {
                if (ACT.Owner == Owner && ACT.Action == Action && 
                    ACT.Parameter == Parameter && ACT.Option == Option)
                {
                    alreadyHave = true;
                }
            }
            if (!alreadyHave)
            {
                csAction newAction = new csAction(Owner, Action, Parameter, Option);
                // New actions start selected, so RunActions runs them without further setup.
                newAction.Selected = true;
                _ACTList.Add(newAction);
            }            
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        public void RemoveAction(int ActId)
        {
            // An out-of-range index removes nothing, but results are still cleared.
            if (ActId >= 0 && ActId < _ACTList.Count )
            {
                _ACTList.RemoveAt(ActId);
            }
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        // Plot Selection - Discrete and Ranges
        public void SelectBarPlot(int VarId, bool Select)
        {
            // VarId indexes _caseResults, which holds inputs and results together, so it must not
            // be null here. Deselecting rebuilds the unit list, so a unit type drops out once its
            // last variable is deselected.
            if (VarId >= 0 && VarId < _caseResults.Count)
            {                
                if (!Select)
                {
                    _caseResults[VarId].Selected = false;
                    // Rebuild the list of plot units by re-iterating the selected variables
                    RebuildSelectedPlotUnits();
                    return;
                }
                else
                {
                    // Cannot use a string variable
                    if (_caseResults[VarId].Wrapper.VarType == csVarTypeEnum.csvtBoolVal ||
                        _caseResults[VarId].Wrapper.VarType == csVarTypeEnum.csvtStrVal)
                    {
                        new fsexFlaresimException("A string or boolean variable cannot be included in the plot");
                        return;
                    }
                    // See if the variable is already selected
                    string unitType = _caseResults[VarId].VariableUnitType;
                    // A new unit type is accepted only while fewer than two are in use; with, say,
                    // pressure and temperature already selected, a flow variable is refused.
                    if (!IsSelectedPlotUnits(unitType))
                    {
                        // Cannot use more than 2 different unit types.
                        if (_selectedPlotUnits.Count >= 2)
                        {
                            new fsexFlaresimException("Cannot select variables with more than 2 different units");
                            return;
                        }
                        // Have 1 unit already, add this one
                        _caseResults[VarId].Selected = true;
                        _selectedPlotUnits.Add(unitType);
                    }
                    else
                    {
                        _caseResults[VarId].Selected = true;
                    }
                }
            }
        }

        // Space Plot Selection
        public void SelectLinePlot(int VarId, bool Select)
        {
            // VarId indexes the result variables only, matching what CreateLineChart draws.
            if (VarId >= 0 && VarId < _RVList.Count)
            {
                if (!Select)
                {
                    _RVList[VarId].Selected = false;
                    // Rebuild the list of plot units by re-iterating the selected variables
                    RebuildSelectedPlotUnits();
                    return;
                }
                else
                {
                    // The line chart has one Y axis, so a second unit type is refused while any
                    // unit is in use.
                    string unitType = _RVList[VarId].VariableUnitType;
                    // See if we already have a value
                    if (!IsSelectedPlotUnits(unitType))
                    {
                        // Cannot use a different unit type when space plotting
                        if (_selectedPlotUnits.Count >= 1)
                        {
                            new fsexFlaresimException("Cannot select variables with different units");
                            return;
                        }
                        // This one is ok to select
                        _RVList[VarId].Selected = true;
                        _selectedPlotUnits.Add(unitType);
                    }
                    else
                    {
                        _RVList[VarId].Selected = true;
                    }
                }
            }
            
        }

        private void RebuildSelectedPlotUnits()
        {
            // Does nothing before a run or recall. Units are added in order of first appearance in
            // _caseResults, so entry 0, the bar chart's main axis, is the first selected
            // variable's unit.
            if (_caseResults == null)
            {
                return;
            }
            _selectedPlotUnits.Clear();
            foreach (csVar CV in _caseResults)
            {
                if (CV.Selected)
                {
                    // Only results or descrete variables
                    if (CV.VarType == "Result" || _csType.Value == "Discrete")
                    {                        
                        // In Range mode selected range inputs are skipped, as only result
                        // variables are drawn on the line chart.
                        if (!IsSelectedPlotUnits(CV.VariableUnitType))
                        {                            
                            _selectedPlotUnits.Add(CV.VariableUnitType);                            
                        }                        
                    }
                }
            }
        }
        private bool IsSelectedPlotUnits(string UnitType)
        {
            foreach (string unitType in _selectedPlotUnits)
            {
                if (unitType == UnitType)
                {
                    return true;
                }
            }
            return false;
        }

        private string GetDefaultCaseName()
        {
            // Returns "Case N" for the smallest N from 0 up that no existing tag uses; with tags
            // "Case 0" and "Case 2" it returns "Case 1".
            string tag;
            int newtag = 0;
            bool found;
            do
            {
                found = true;
                tag = String.Format("Case {0:D}", newtag);
                foreach (csCaseInfo ci in _caseInfo)
                {
                    // Equal length together with StartsWith means the tag must match exactly, so
                    // "Case 1" does not clash with "Case 10".
                    if (tag.Length == ci.Tag.Value.Length &&
                        ci.Tag.Value.StartsWith(tag))
                    {
                        // After a clash the next number is tried and the scan restarts over all
                        // tags.
                        found = false;
                        newtag++;
                        break;
                    }
                }
            } while (!found);
            return tag;
        }

        #endregion

        #region Calculation Methods

        public bool PreCalculate()
        {
            // Always succeeds.
            return true;
        }

        public void InitialiseVars()
        {       
            // Rebuilds _caseResults with the input variables first and the result variables after,
            // and sets _runVarCount and _runCaseCount for the run.
            _caseResults = new List<csVar>();
            this._runVarCount = 0;
            if (_csType.Value == "Discrete")
            {                
                foreach (csDiscreteVariable DV in _DVList)
                {
                    // Without Expert Mode an expert mode variable stops the run with an exception.
                    if (csVarWrapper.IsExpertModeVar(DV.Wrapper))
                    {
                        if (!GetCase().CalcOptions.ExpertMode.Value)
                        {
                            throw new fsexFlaresimException(String.Format(
                                "Unable to update expert mode variable {0}", DV.VariableDescription));
                        }
                    }
                    _caseResults.Add(DV); // Variable case info
                    DV.Initialise();
                    _runVarCount++;
                }
                // Equals the count just made in the loop.
                _runVarCount = _DVList.Count;
                _runCaseCount = _caseCount;                
            }
            else if (_csType.Value == "Range")
            {
                // All we are interested in are the first 2 in the list that are active
                _runVarCount = NumRangeVars;
                // Only counts of two and one set up range inputs; any other count adds none and
                // leaves _runCaseCount as it was.
                if (_runVarCount == 2)
                {
                    if (_selectedXVar != null)
                    {
                        // The contour chart casts the chosen variable to a result, so any other
                        // choice is dropped here.
                        if (_selectedXVar.GetType() != typeof(csResultVariable))
                        {
                            _selectedXVar = null;
                        }
                    }
                    csRangeVariable GV1 = GetRangeVar(0);
                    if (csVarWrapper.IsExpertModeVar(GV1.Wrapper))
                    {
                        if (!GetCase().CalcOptions.ExpertMode.Value)
                        {
                            throw new fsexFlaresimException(String.Format(
                                "Unable to update expert mode variable {0}", GV1.VariableDescription));
                        }
                    }
                    csRangeVariable GV2 = GetRangeVar(1);
                    if (csVarWrapper.IsExpertModeVar(GV2.Wrapper))
                    {
                        if (!GetCase().CalcOptions.ExpertMode.Value)
                        {
                            throw new fsexFlaresimException(String.Format(
                                "Unable to update expert mode variable {0}", GV2.VariableDescription));
                        }
                    }

                    // Two variables give a full grid, for example 5 by 4 points give 20 cases.
                    _runCaseCount = GV1.NumberOfPoints.Value * GV2.NumberOfPoints.Value;

                    // The first variable is given the second's point count, matching the ix * ny +
                    // iy case order Create3DChart reads.
                    GV1.Initialise(_runCaseCount, GV2.NumberOfPoints.Value);                    
                    GV2.Initialise(_runCaseCount, 0);
                    _caseResults.Add(GV1);
                    _caseResults.Add(GV2);
                }
                else if (_runVarCount == 1)
                {
                    csRangeVariable GV1 = GetRangeVar(0);
                    if (csVarWrapper.IsExpertModeVar(GV1.Wrapper))
                    {
                        if (!GetCase().CalcOptions.ExpertMode.Value)
                        {
                            throw new fsexFlaresimException(String.Format(
                                "Unable to update expert mode variable {0}", GV1.VariableDescription));
                        }
                    }
                    _runCaseCount = GV1.NumberOfPoints.Value;                    
                    GV1.Initialise(_runCaseCount, 0);
                    _caseResults.Add(GV1);
                }
            }

            // Everything we need for a SCase study contains results
            foreach (csResultVariable RV in _RVList)
            {
                // Each result variable is sized to hold one value per run case.
                RV.Initialise(_runCaseCount);
                _caseResults.Add(RV);
            }
            
        }

        public void SetVarValues(int Idx)
        {
            // Changes information that can work in the interface unit
            for (int i = 0; i < _runVarCount; i++)
            {
                _caseResults[i].SetCaseValue(Idx);
            }
        }

        public void ExtractResults(int Idx)
        {
            // Entries from _runVarCount on are the result variables; each reads its value for case
            // Idx.
            for (int i = _runVarCount; i < _caseResults.Count; i++)
            {
                _caseResults[i].ExtractResult(Idx);
            }
            
        }

        public void RunActions(int Idx)
        {
            // A folder with no ":" and no "\\" is taken as relative to the case folder, so "Out"
            // becomes the case folder followed by "\Out".
            if (_ACTList.Count > 0)
            {
                string path = @"C:\";
                string folder = _saveFolder.Value;
                if (!folder.Contains(@":") && !folder.Contains(@"\\"))
                {
                    if (!folder.StartsWith(@"\"))
                    {
                        folder = @"\" + folder;
                    }
                    folder = GetCase().FolderName + folder;
                }

                if (_csType.Value == "Discrete")
                {
                    // Discrete cases write to a sub-path named by the case tag; Range cases use
                    // the study name and case index, for example "Flow_Case 7".
                    path = folder + '\\' + _caseInfo[Idx].Tag.Value;
                }
                else if (_csType.Value == "Range")
                {                    
                    path = folder + '\\' + Name + '_' + String.Format("Case {0:D}", Idx);
                }
                foreach (csAction ACT in _ACTList)
                {
                    // Only selected actions run; the owner must implement ICaseStudy or the cast
                    // throws InvalidCastException.
                    if (ACT.Selected)
                    {
                        ((ICaseStudy)ACT.Owner).RunAction(path, ACT);
                    }
                }
            }
        }
        public bool VerifySaveFolder()
        {
            // Returns true when no action is selected. Otherwise the folder must be set and, after
            // the same relative-path rule as RunActions, exist or be creatable; a failed create
            // returns false instead of throwing.
            bool returnFlag = true;
            // Can only do this if there are selected actions
            int numSel = 0;
            foreach (csAction ACT in _ACTList)
            {
                if (ACT.Selected)
                {
                    numSel++;
                }
            }
            if (numSel > 0)
            {
                // Have a selected folder?
                if (_saveFolder.Value == "")
                {
                    returnFlag = false;
                }
                else
                {
                    string folder = _saveFolder.Value;
                    if (!folder.Contains(@":") && !folder.Contains(@"\\"))
                    {
                        if (!folder.StartsWith(@"\"))
                        {
                            folder = @"\" + folder;
                        }
                        folder = GetCase().FolderName + folder;
                    }
                    DirectoryInfo info = new DirectoryInfo(folder);
                    if (!info.Exists)
                    {                        
                        try
                        {
                            info.Create();
                        }
                        catch
                        {
                            returnFlag = false;
                        }
                    }
                }
            }
            return returnFlag;
        }

        public void FinaliseVars()
        {
            // Finalises the same input variables InitialiseVars set up, then rebuilds the plot
            // units and marks the results valid so the next ClearResults resets them.
            if (_csType.Value == "Discrete")
            {
                foreach (csDiscreteVariable DV in _DVList)
                {
                    DV.Finalise();
                }
            }
            else if (_csType.Value == "Range")
            {
                _runVarCount = NumRangeVars;
                if (_runVarCount == 2)
                {
                    csRangeVariable GV1 = GetRangeVar(0);
                    csRangeVariable GV2 = GetRangeVar(1);
                    GV1.Finalise();                    
                    GV2.Finalise();                    
                }
                else if (_runVarCount == 1)
                {
                    csRangeVariable GV1 = GetRangeVar(0);                    
                    GV1.Finalise();                    
                }
            }
            RebuildSelectedPlotUnits();
            _resultsok = true;
        }

        public int DoThisGrid(fswRGrid TheGrid)
        {            
            // Returns 2 when the grid owns an action, else 1 when it owns a result variable, else
            // 0; actions are checked first, so 2 wins when both apply.
            foreach (csAction ACT in _ACTList)
            {
                if (ACT.Owner == TheGrid)
                {
                    return 2;
                }
            }

            foreach (csResultVariable RV in _RVList)
            {
                if (RV.Wrapper.Owner == TheGrid)
                {
                    return 1;
                }                
            }
            return 0;
        }


        #endregion
    }
}
