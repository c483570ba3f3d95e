using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Editor of a case study: its type (discrete cases or ranges), the input and result variables
    /// picked from the case's objects, the discrete case values, the file actions run for each
    /// case, and after a calculation the case results with a bar, line or contour plot.
    /// </summary>
    public partial class viewCaseStudy : Form
    {
        private fswCaseStudy _studyObj;
        /// <summary>
        /// Set while the form writes to its own controls, so that their change handlers do not
        /// write the same values back to the study.
        /// </summary>
        private bool _inupdate;

        // Columns of the range variable table
        private const int RV_ACTIVE = 2, RV_MIN = 3, RV_MAX = 4, RV_POINTS = 5, RV_STEP = 6;
        // Fixed columns of the cases and results tables
        private const int CASE_TAG = 0, CASE_NOTE = 1, CASE_FIRSTVAR = 2;
        private const int RES_PLOT = 0, RES_FIRSTCASE = 3;

        public viewCaseStudy(fswCaseStudy TheStudy)
        {
            InitializeComponent();
            _studyObj = TheStudy;
            lbObjectType.Items.Clear();
            foreach (string s in fswFlaresim.CaseStudyObjects)
            {
                lbObjectType.Items.Add(s);
            }
            lbObject.DisplayMember = "Name";
            lbVariable.DisplayMember = "Description";
            cbXVar.DisplayMember = "FullDescription";
            flxInputs.Rows.Fixed = 1;
            flxInputs.Cols.Fixed = 0;
            flxResultVars.Rows.Fixed = 1;
            flxResultVars.Cols.Fixed = 0;
            flxResultVars.Cols.Count = 2;
            flxResultVars[0, 0] = "Result Variable";
            flxResultVars[0, 1] = "Unit";
            flxResultVars.Cols[0].Width = 300;
            flxCases.Cols.Fixed = 0;
            flxActions.Rows.Fixed = 1;
            flxActions.Cols.Fixed = 0;
            flxActions.Cols.Count = 3;
            flxActions[0, 0] = "Run";
            flxActions[0, 1] = "Action";
            flxActions[0, 2] = "Description";
            flxActions.Cols[1].Width = 300;
            flxCaseResults.Cols.Fixed = 0;

            // No object type is selected yet, so the object and variable lists start empty.
            UpdateReferences();
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        private bool IsDiscrete
        {
            // Any type other than exactly "Discrete" is treated as a range study.
            get { return _studyObj.CaseStudyType.Value == "Discrete"; }
        }

        /// <summary>
        /// Refills the object list for the chosen type, since objects may have been added,
        /// renamed or deleted.
        /// </summary>
        public void UpdateReferences()
        {
            _inupdate = true;
            object selected = lbObject.SelectedItem;
            lbObject.Items.Clear();
            string type = (string)lbObjectType.SelectedItem;
            if (type == "Calculation Options")
            {
                lbObject.Items.Add(_studyObj.GetCase().CalcOptions);
            }
            else if (type != null)
            {
                fswObjColln coll = _studyObj.GetCase().GetCollection(type, "");
                if (coll != null)
                {
                    foreach (fswObj o in coll.ObjIterator())
                    {
                        if (o is ICaseStudy)
                            lbObject.Items.Add(o);
                    }
                }
            }
            // The previous object is reselected only if it is still listed after the refill. The
            // clear and reselect run under _inupdate, so lbObject_SelectedIndexChanged does not
            // rebuild the variable list twice. It is rebuilt once below, after the flag is
            // cleared.
            if (selected != null && lbObject.Items.Contains(selected))
                lbObject.SelectedItem = selected;
            _inupdate = false;
            UpdateVariableList();
        }

        /// <summary>
        /// The variables the chosen object offers: inputs (ranges for a range study) or results.
        /// Variables kept for the server interface are not listed.
        /// </summary>
        private void UpdateVariableList()
        {
            lbVariable.Items.Clear();
            ICaseStudy obj = lbObject.SelectedItem as ICaseStudy;
            if (obj == null)
                return;
            List<csVarWrapper> vars;
            // Result variables are offered the same way for both study types; only the input list
            // depends on the type.
            if (rbResults.Checked)
                vars = obj.GetResultVars;
            else
                vars = IsDiscrete ? obj.GetInputVars : obj.GetInputRangeVars;
            if (vars == null)
                return;
            foreach (csVarWrapper w in vars)
            {
                if (!w.IsServerOnlyVar)
                    lbVariable.Items.Add(w);
            }
        }

        public void UpdateData()
        {
            _inupdate = true;
            tbStudyName.Text = _studyObj.Name;
            _studyObj.CaseStudyType.SetChoicesForComboBox(cbType);
            cbType.Text = _studyObj.CaseStudyType.Value;
            tbSaveFolder.Text = _studyObj.SaveFolder;
            UpdateInputTable();
            UpdateResultVarTable();
            UpdateCaseTable();
            UpdateActionTable();
            // Cases are only added or removed by hand in a discrete study.
            btnAddCase.Enabled = IsDiscrete;
            btnRemoveCase.Enabled = IsDiscrete;
            _inupdate = false;
        }

        private static string VarUnit(csVar V)
        {
            return V.VariableUnit;
        }

        private void UpdateInputTable()
        {
            if (IsDiscrete)
            {
                List<csDiscreteVariable> dvs = _studyObj.DiscreteVars;
                flxInputs.Cols.Count = 2;
                // One extra row is added for the header, so row i + 1 holds variable i.
                flxInputs.Rows.Count = dvs.Count + 1;
                flxInputs[0, 0] = "Input Variable";
                flxInputs[0, 1] = "Unit";
                for (int i = 0; i < dvs.Count; i++)
                {
                    flxInputs[i + 1, 0] = dvs[i].FullDescription;
                    flxInputs[i + 1, 1] = VarUnit(dvs[i]);
                }
            }
            else
            {
                List<csRangeVariable> gvs = _studyObj.RangeVars;
                flxInputs.Cols.Count = 7;
                flxInputs.Rows.Count = gvs.Count + 1;
                flxInputs[0, 0] = "Input Variable";
                flxInputs[0, 1] = "Unit";
                flxInputs[0, RV_ACTIVE] = "Active";
                flxInputs[0, RV_MIN] = "Minimum";
                flxInputs[0, RV_MAX] = "Maximum";
                flxInputs[0, RV_POINTS] = "Points";
                flxInputs[0, RV_STEP] = "Step";
                for (int i = 0; i < gvs.Count; i++)
                {
                    csRangeVariable gv = gvs[i];
                    string unit = VarUnit(gv);
                    flxInputs[i + 1, 0] = gv.FullDescription;
                    flxInputs[i + 1, 1] = unit;
                    grids.UpdateYesNo(flxInputs, i + 1, RV_ACTIVE, gv.Active);
                    grids.UpdateValue(flxInputs, i + 1, RV_MIN, gv.Min, unit, "sigfig");
                    grids.UpdateValue(flxInputs, i + 1, RV_MAX, gv.Max, unit, "sigfig");
                    grids.UpdateInt(flxInputs, i + 1, RV_POINTS, gv.NumberOfPoints);
                    grids.UpdateValue(flxInputs, i + 1, RV_STEP, gv.Step, unit, "sigfig");
                }
            }
            flxInputs.Cols[0].Width = 260;
        }

        private void UpdateResultVarTable()
        {
            List<csResultVariable> rvs = _studyObj.ResultVars;
            flxResultVars.Rows.Count = rvs.Count + 1;
            for (int i = 0; i < rvs.Count; i++)
            {
                flxResultVars[i + 1, 0] = rvs[i].FullDescription;
                flxResultVars[i + 1, 1] = VarUnit(rvs[i]);
            }
        }

        /// <summary>
        /// One row per discrete case: tag, note, then the case value of each input variable in its
        /// interface unit. Row 0 holds the variable names.
        /// </summary>
        private void UpdateCaseTable()
        {
            List<csDiscreteVariable> dvs = _studyObj.DiscreteVars;
            List<fswCaseStudy.csCaseInfo> info = _studyObj.CaseInfo;
            // A range study lists no case rows. The header still gets one column per discrete
            // variable.
            int ncases = IsDiscrete ? _studyObj.CaseCount : 0;
            flxCases.Rows.Fixed = 1;
            // Two fixed columns (tag and note) come first, so 3 discrete variables give 5 columns.
            flxCases.Cols.Count = CASE_FIRSTVAR + dvs.Count;
            flxCases.Rows.Count = ncases + 1;
            flxCases[0, CASE_TAG] = "Case";
            flxCases[0, CASE_NOTE] = "Note";
            for (int j = 0; j < dvs.Count; j++)
            {
                string unit = VarUnit(dvs[j]);
                // The unit is shown in brackets after the description unless it is empty.
                flxCases[0, CASE_FIRSTVAR + j] = (unit == "") ? dvs[j].FullDescription :
                    string.Format("{0} [{1}]", dvs[j].FullDescription, unit);
                flxCases.Cols[CASE_FIRSTVAR + j].Width = 140;
            }
            // This is bounded by both counts, so a CaseInfo shorter than CaseCount leaves the
            // remaining rows blank instead of indexing past its end.
            for (int i = 0; i < ncases && i < info.Count; i++)
            {
                flxCases[i + 1, CASE_TAG] = info[i].Tag.Value;
                flxCases[i + 1, CASE_NOTE] = info[i].Note ?? "";
                for (int j = 0; j < dvs.Count; j++)
                {
                    flxCases[i + 1, CASE_FIRSTVAR + j] = dvs[j].GetCaseValue(i);
                }
            }
        }

        private void UpdateActionTable()
        {
            List<csAction> acts = _studyObj.Actions;
            flxActions.Rows.Count = acts.Count + 1;
            for (int i = 0; i < acts.Count; i++)
            {
                flxActions[i + 1, 0] = acts[i].Selected ? "Yes" : "No";
                flxActions[i + 1, 1] = acts[i].FullDescription;
                flxActions[i + 1, 2] = acts[i].UserDescription ?? "";
            }
        }

        /// <summary>
        /// The results of the last run: one row per varied input and result, one column per case.
        /// Row 1 chooses the cases shown in a discrete bar plot; column 0 the variables plotted.
        /// </summary>
        public void UpdateResults()
        {
            _inupdate = true;
            List<csVar> res = _studyObj.CaseResults;
            // Without results, both counts are 0 and only the header rows and the three fixed
            // columns remain.
            int ncases = (res == null) ? 0 : _studyObj.CaseCount;
            int nvars = (res == null) ? 0 : res.Count;
            List<fswCaseStudy.csCaseInfo> info = _studyObj.CaseInfo;
            flxCaseResults.Rows.Fixed = 2;
            // There are two fixed rows, the header and the "plot this case" row, so variable v
            // sits in row v + 2. For example, 3 result variables and 4 cases give 5 rows and 3 + 4
            // = 7 columns.
            flxCaseResults.Rows.Count = nvars + 2;
            flxCaseResults.Cols.Count = RES_FIRSTCASE + ncases;
            flxCaseResults[0, RES_PLOT] = "Plot";
            flxCaseResults[0, 1] = "Variable";
            flxCaseResults[0, 2] = "Unit";
            flxCaseResults[1, 1] = IsDiscrete ? "Plot this case" : "";
            flxCaseResults.Cols[1].Width = 260;
            for (int c = 0; c < ncases; c++)
            {
                // CaseInfo may hold fewer entries than CaseCount. Those columns, and every column
                // of a range study, are labelled "Case n" counting from 1, with an empty selection
                // cell.
                bool discreteCase = IsDiscrete && c < info.Count;
                flxCaseResults[0, RES_FIRSTCASE + c] = discreteCase ? info[c].Tag.Value : string.Format("Case {0}", c + 1);
                flxCaseResults[1, RES_FIRSTCASE + c] = discreteCase ? (info[c].Selected ? "Yes" : "No") : "";
            }
            // Clearing the list fires cbXVar_SelectedIndexChanged with no item. _inupdate is set
            // here, so that handler does not overwrite SelectedXVar with null.
            cbXVar.Items.Clear();
            for (int v = 0; v < nvars; v++)
            {
                csVar cv = res[v];
                flxCaseResults[v + 2, RES_PLOT] = cv.Selected ? "Yes" : "No";
                flxCaseResults[v + 2, 1] = cv.FullDescription;
                flxCaseResults[v + 2, 2] = cv.VariableUnit;
                for (int c = 0; c < ncases; c++)
                {
                    flxCaseResults[v + 2, RES_FIRSTCASE + c] = cv.GetCaseValue(c);
                }
                // A range plot takes its X axis (or, with two ranges, its contour) from this list.
                if (!IsDiscrete && (cv.VarType == "Result" || (cv.VarType == "Range Input" && _studyObj.NumRangeVars < 2)))
                    cbXVar.Items.Add(cv);
            }
            // The stored X variable is reselected only if it is still offered. Otherwise the box
            // is left with no selection and SelectedXVar keeps its value.
            if (_studyObj.SelectedXVar != null && cbXVar.Items.Contains(_studyObj.SelectedXVar))
                cbXVar.SelectedItem = _studyObj.SelectedXVar;
            cbXVar.Enabled = !IsDiscrete;
            chkHorizontal.Enabled = IsDiscrete;
            // This is set while _inupdate is on, so chkHorizontal_CheckedChanged does not write
            // the value back or redraw a second time.
            chkHorizontal.Checked = _studyObj.HorizontalBarChart;
            btnCopyToModel.Enabled = IsDiscrete && nvars > 0;
            UpdatePlot();
            _inupdate = false;
        }

        private void UpdatePlot()
        {
            // A contour plot is used only for a range study with exactly two range variables.
            // Every other case uses the 2D chart.
            bool contour = !IsDiscrete && _studyObj.NumRangeVars == 2;
            ch3Chart.Visible = contour;
            ch2Chart.Visible = !contour;
            // With no results, the chart is reset instead of drawn, after the right chart has
            // already been made visible.
            if (_studyObj.CaseResults == null)
            {
                ch2Chart.Reset();
                return;
            }
            if (IsDiscrete)
                _studyObj.CreateVarBarChart(ch2Chart);
            else if (contour)
                _studyObj.Create3DChart(ch3Chart);
            else
                _studyObj.CreateLineChart(ch2Chart);
        }

        public void UpdateStatus()
        {
            _inupdate = true;
            if (_studyObj.IsReady())
            {
                tbStatus.BackColor = globals.CompleteBackColour;
                tbStatus.Text = globals.CompleteText;
            }
            else
            {
                tbStatus.BackColor = globals.InCompleteBackColour;
                tbStatus.Text = _studyObj.Status;
            }
            _inupdate = false;
        }

        #region Variables

        private void lbObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateReferences();
        }

        private void lbObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
                UpdateVariableList();
        }

        private void rbInputs_CheckedChanged(object sender, EventArgs e)
        {
            UpdateVariableList();
        }

        private void btnAddVariable_Click(object sender, EventArgs e)
        {
            csVarWrapper w = lbVariable.SelectedItem as csVarWrapper;
            if (w == null)
                return;
            // The kind passed to AddVariable follows the radio button and the study type, matching
            // the list the variable was picked from.
            string type = rbResults.Checked ? "AddResult" : (IsDiscrete ? "AddInput" : "AddRange");
            _studyObj.AddVariable(w, type);
        }

        private void btnRemoveInput_Click(object sender, EventArgs e)
        {
            // Grid row 0 is the header, so row r is list entry r - 1. A selection on the header
            // gives -1 and removes nothing.
            int idx = flxInputs.Selection.r1 - 1;
            if (idx >= 0)
                _studyObj.RemoveVariable(idx, IsDiscrete ? "Input" : "Range");
        }

        private void btnRemoveResult_Click(object sender, EventArgs e)
        {
            int idx = flxResultVars.Selection.r1 - 1;
            if (idx >= 0)
                _studyObj.RemoveVariable(idx, "Result");
        }

        private void flxInputs_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Only the range settings are edited here; discrete values are on the Cases tab.
            if (IsDiscrete || e.Row < 1 || e.Col < RV_ACTIVE)
            {
                e.Cancel = true;
                return;
            }
            // A column keeps its ComboList between edits, so it is set each time: Yes/No for
            // Active and plain text for the numeric columns.
            flxInputs.Cols[e.Col].ComboList = (e.Col == RV_ACTIVE) ? "Yes|No" : "";
        }

        private void flxInputs_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxInputs;
            int idx = e.Row - 1;
            if (IsDiscrete || idx < 0 || idx >= _studyObj.RangeVars.Count)
                return;
            csRangeVariable gv = _studyObj.RangeVars[idx];
            object cell = flxInputs[e.Row, e.Col];
            string text = (cell == null) ? "" : cell.ToString();
            string unit = VarUnit(gv);
            try
            {
                switch (e.Col)
                {
                    case RV_ACTIVE: gv.Active.ValidateBoolValue(text); break;
                    case RV_MIN: gv.Min.ValidateUnitValue(text, unit, true); break;
                    case RV_MAX: gv.Max.ValidateUnitValue(text, unit, true); break;
                    case RV_POINTS: gv.NumberOfPoints.ValidateInt(text, true); break;
                    case RV_STEP: gv.Step.ValidateUnitValue(text, unit, true); break;
                }
            }
            finally
            {
                // This runs even when validation throws, so results from the old ranges are always
                // cleared and the grid is redrawn with the stored value instead of the rejected
                // text. The exception still propagates afterwards.
                _studyObj.ClearResults(true);
                UpdateData();
                UpdateStatus();
            }
        }

        #endregion

        #region Cases

        private void btnAddCase_Click(object sender, EventArgs e)
        {
            _studyObj.AddCase();
        }

        private void btnRemoveCase_Click(object sender, EventArgs e)
        {
            int idx = flxCases.Selection.r1 - 1;
            // The index is checked on both sides, so a selection on the header or past the last
            // case removes nothing.
            if (idx >= 0 && idx < _studyObj.CaseCount)
                _studyObj.RemoveCase(idx);
        }

        private void flxCases_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row < 1)
            {
                e.Cancel = true;
                return;
            }
            // The list is reset on every edit, so Tag and Note stay free text and a variable
            // column only gets a list when its current variable has one.
            flxCases.Cols[e.Col].ComboList = "";
            if (e.Col >= CASE_FIRSTVAR)
            {
                // Choice and yes/no variables are picked from their lists.
                csVarWrapper w = _studyObj.DiscreteVars[e.Col - CASE_FIRSTVAR].Wrapper;
                if (w.VarType == csVarTypeEnum.csvtBoolVal)
                    flxCases.Cols[e.Col].ComboList = "Yes|No";
                else if (w.VarType == csVarTypeEnum.csvtStrVal)
                    flxCases.Cols[e.Col].ComboList = w.StringValue.ChoiceText ?? "";
            }
        }

        private void flxCases_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxCases;
            int caseId = e.Row - 1;
            if (caseId < 0 || caseId >= _studyObj.CaseInfo.Count)
                return;
            object cell = flxCases[e.Row, e.Col];
            string text = (cell == null) ? "" : cell.ToString();
            switch (e.Col)
            {
                case CASE_TAG:
                    // A rejected tag is not stored. UpdateData then rewrites the cell from the
                    // study, so the typed text disappears.
                    if (generics.ValidateUserInput(text, "@()", 150))
                        _studyObj.CaseInfo[caseId].Tag.Value = text;
                    _studyObj.GetCase().IsDirty = true;
                    UpdateData();
                    break;
                case CASE_NOTE:
                    if (generics.ValidateUserInput(text, "@()!?:;%=/#", 1000))
                        _studyObj.CaseInfo[caseId].Note = text;
                    _studyObj.GetCase().IsDirty = true;
                    UpdateData();
                    break;
                default:
                    // Column CASE_FIRSTVAR is discrete variable 0. For example, column 4 is
                    // variable 2.
                    _studyObj.SpecifyCaseValue(caseId, e.Col - CASE_FIRSTVAR, text);
                    UpdateData();
                    break;
            }
        }

        #endregion

        #region Actions

        private void btnAddAction_Click(object sender, EventArgs e)
        {
            // Each Add in the dialog adds one action to the study.
            using (viewSelectCSAction dlg = new viewSelectCSAction(_studyObj, "Action"))
            {
                dlg.ShowDialog(this);
            }
            UpdateData();
        }

        private void btnRemoveAction_Click(object sender, EventArgs e)
        {
            int idx = flxActions.Selection.r1 - 1;
            if (idx >= 0)
                _studyObj.RemoveAction(idx);
        }

        private void flxActions_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Column 1 is the action itself and cannot be edited. Column 0 is Run (Yes/No), and
            // column 2 is the free-text description.
            if (e.Row < 1 || e.Col == 1)
            {
                e.Cancel = true;
                return;
            }
            flxActions.Cols[e.Col].ComboList = (e.Col == 0) ? "Yes|No" : "";
        }

        private void flxActions_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxActions;
            int idx = e.Row - 1;
            if (idx < 0 || idx >= _studyObj.Actions.Count)
                return;
            object cell = flxActions[e.Row, e.Col];
            string text = (cell == null) ? "" : cell.ToString();
            if (e.Col == 0)
                _studyObj.Actions[idx].Selected = (text == "Yes");
            else if (e.Col == 2 && generics.ValidateUserInput(text, "@()", 150))
                _studyObj.Actions[idx].UserDescription = text;
            // UpdateActionTable rewrites the row from the study, which also replaces a rejected
            // description with the stored one.
            _studyObj.GetCase().IsDirty = true;
            UpdateActionTable();
        }

        #endregion

        #region Results

        private void flxCaseResults_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Only the Plot cell of a variable row is editable, plus, in a discrete study, the
            // "plot this case" cell of each case column.
            bool plotCell = e.Row >= 2 && e.Col == RES_PLOT;
            bool caseCell = IsDiscrete && e.Row == 1 && e.Col >= RES_FIRSTCASE;
            if (!plotCell && !caseCell)
            {
                e.Cancel = true;
                return;
            }
            flxCaseResults.Cols[e.Col].ComboList = "Yes|No";
        }

        private void flxCaseResults_AfterEdit(object sender, RowColEventArgs e)
        {
            List<csVar> res = _studyObj.CaseResults;
            if (res == null)
                return;
            object cell = flxCaseResults[e.Row, e.Col];
            // Only the exact text "Yes" counts as selected; anything else, including an empty
            // cell, clears the selection.
            bool yes = (cell != null && cell.ToString() == "Yes");
            if (e.Row == 1 && e.Col >= RES_FIRSTCASE)
            {
                int c = e.Col - RES_FIRSTCASE;
                if (c < _studyObj.CaseInfo.Count)
                    _studyObj.CaseInfo[c].Selected = yes;
            }
            else if (e.Row >= 2 && e.Col == RES_PLOT)
            {
                // Grid row 2 is the first entry of CaseResults.
                csVar cv = res[e.Row - 2];
                if (IsDiscrete)
                    _studyObj.SelectBarPlot(e.Row - 2, yes);
                else if (cv is csResultVariable)
                    _studyObj.SelectLinePlot(_studyObj.ResultVars.IndexOf((csResultVariable)cv), yes);
            }
            // This redraws the table, the X variable list and the plot from the new selections.
            UpdateResults();
        }

        private void cbXVar_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                _studyObj.SelectedXVar = cbXVar.SelectedItem as csVar;
                UpdatePlot();
            }
        }

        private void chkHorizontal_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                _studyObj.HorizontalBarChart = chkHorizontal.Checked;
                UpdatePlot();
            }
        }

        private void btnCopyToModel_Click(object sender, EventArgs e)
        {
            // The case in the selected results column becomes the base model.
            int c = flxCaseResults.Selection.c1 - RES_FIRSTCASE;
            if (c < 0)
            {
                MessageBox.Show("Select a cell in the column of the case to copy.", "Copy Case To Model", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _studyObj.CopyCaseToModel(c);
        }

        private void btnExportResults_Click(object sender, EventArgs e)
        {
            grids.SaveGrid(flxCaseResults);
        }

        private void btnExportPlot_Click(object sender, EventArgs e)
        {
            if (ch3Chart.Visible)
                grids.Save3DChart(ch3Chart);
            else
                grids.SaveChart(ch2Chart);
        }

        #endregion

        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = cbType;
                // Switching between discrete and range changes which input list an object offers
                // and which tables and plots apply, so all of them are rebuilt.
                _studyObj.CaseStudyType.ValidateString(cbType.Text, false);
                UpdateVariableList();
                UpdateData();
                UpdateResults();
            }
        }

        private void tbSaveFolder_Leave(object sender, EventArgs e)
        {
            // This runs only when the text differs from the stored folder. A rejected path is
            // replaced by the stored one through UpdateData.
            if (!_inupdate && tbSaveFolder.Text != _studyObj.SaveFolder)
            {
                if (generics.ValidateUserInput(tbSaveFolder.Text, "\\/:@()", 250))
                {
                    _studyObj.SaveFolder = tbSaveFolder.Text;
                    _studyObj.GetCase().IsDirty = true;
                }
                UpdateData();
            }
        }

        private void tbStudyName_Leave(object sender, EventArgs e)
        {
            if (!_inupdate && tbStudyName.Text != _studyObj.Name)
            {
                _studyObj.SetName(tbStudyName.Text);
                UpdateData();
            }
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            // Case studies run as part of the case calculation when they are switched on in the
            // calculation options.
            if (!_studyObj.GetCase().CalcOptions.CaseStudyCalcs.Value)
            {
                MessageBox.Show("Case studies are switched off in the Calculation Options.", "Case Study", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _studyObj.GetCase().Calculate(false);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            fswFlaresim.LastFocus = null;
            _studyObj.Delete();
        }

        private void tcStudy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Results are rebuilt each time the tab is shown, since a calculation may have run
            // while another tab was open.
            if (tcStudy.SelectedTab == tcpResults)
                UpdateResults();
        }

        private void viewCaseStudy_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the form, so the same window is shown again later.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Other close reasons, such as the application exiting, still close the form.
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
