using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Tip dynamics: the time-varying input points of a tip (time, HP and LP flow, temperature,
    /// mole weight and LHV), the results of the dynamic run at each time step, and a plot of one
    /// result against time. Opened from the tip form and hosted in the case window.
    /// </summary>
    public partial class viewTipDyn : Form
    {
        /// <summary>
        /// The tip this form edits and displays; every control reads from it and writes to it.
        /// </summary>
        private fswTip _tipObj;
        /// <summary>
        /// Set while the form writes into its own controls, so that their change handlers do not
        /// push the same values back to the tip.
        /// </summary>
        private bool _inupdate;

        private static readonly string[] _resultTitles = { "Time", "HP Mass Flow", "LP Mass Flow", "Temperature", "Mole Weight",
            "Lower Heating Value", "Velocity", "Mach Number", "Calc. F Factor", "Volume Flow", "Heat Release" };

        public viewTipDyn(fswTip TheTip)
        {
            InitializeComponent();
            _tipObj = TheTip;
            // Six input columns, matching cases 0 to 5 of InputColumn. Two fixed rows hold titles
            // and units, and there is no fixed column.
            flxInput.Cols.Count = 6;
            flxInput.Rows.Fixed = 2;
            flxInput.Cols.Fixed = 0;
            // The column count comes from _resultTitles, so each index must also have a case in
            // ResultColumn. UpdateResults uses the returned array without a null check.
            flxResults.Cols.Count = _resultTitles.Length;
            flxResults.Rows.Fixed = 2;
            flxResults.Cols.Fixed = 0;
            for (int i = 0; i < flxResults.Cols.Count; i++)
            {
                flxResults.Cols[i].Width = 90;
                flxResults[0, i] = _resultTitles[i];
            }
            for (int i = 0; i < flxInput.Cols.Count; i++)
            {
                flxInput.Cols[i].Width = 85;
            }
        }

        private void viewTipDyn_Load(object sender, EventArgs e)
        {
            // Inputs are filled first, then results; the results also draw the plot when there are
            // time steps.
            UpdateData();
            UpdateResults();
        }

        /// <summary>
        /// The input arrays in column order; the flow columns follow the chosen basis. A column
        /// may be null when a file held no values for it.
        /// </summary>
        private dnumResultArray InputColumn(int Col)
        {
            bool mass = _tipObj.DynamicMassFlowBasis.Value;
            switch (Col)
            {
                case 0: return _tipObj.DynInputTime;
                case 1: return mass ? _tipObj.DynInputHPMassFlow : _tipObj.DynInputHPMoleFlow;
                case 2: return mass ? _tipObj.DynInputLPMassFlow : _tipObj.DynInputLPMoleFlow;
                case 3: return _tipObj.DynInputT;
                case 4: return _tipObj.DynInputMW;
                case 5: return _tipObj.DynInputLHV;
                default: return null;
            }
        }

        private dnumResultArray ResultColumn(int Col)
        {
            switch (Col)
            {
                case 0: return _tipObj.DynResTime;
                case 1: return _tipObj.DynResHPMassFlow;
                case 2: return _tipObj.DynResLPMassFlow;
                case 3: return _tipObj.DynResTemperature;
                case 4: return _tipObj.DynResMolecularWeight;
                case 5: return _tipObj.DynResLowerHeatingValue;
                case 6: return _tipObj.DynResVelocity;
                case 7: return _tipObj.DynResMachNumber;
                case 8: return _tipObj.DynResCalcFFactor;
                case 9: return _tipObj.DynResVolumeFlow;
                case 10: return _tipObj.DynResHeatRelease;
                default: return null;
            }
        }

        public void UpdateData()
        {
            _inupdate = true;
            tbTipName.Text = _tipObj.Name;
            chkMassBasis.Checked = _tipObj.DynamicMassFlowBasis.Value;
            chkLinearInterp.Checked = _tipObj.LinearInterpolation.Value;
            // The choices are loaded before Text is set, because a DropDownList can only show text
            // that matches one of its items.
            _tipObj.PlotVar.SetChoicesForComboBox(cbPlotVar);
            cbPlotVar.Text = _tipObj.PlotVar.Value;

            // Row 0 holds the titles, row 1 the units; input point i is row i + 2.
            bool mass = _tipObj.DynamicMassFlowBasis.Value;
            // The LP column is labelled as unused unless the tip type string is exactly "Combined
            // HP/LP".
            bool lp = _tipObj.TipTypeString.Value == "Combined HP/LP";
            flxInput[0, 0] = "Time";
            flxInput[0, 1] = mass ? "HP Mass Flow" : "HP Mole Flow";
            flxInput[0, 2] = lp ? (mass ? "LP Mass Flow" : "LP Mole Flow") : "LP Flow (not used)";
            flxInput[0, 3] = "Temperature";
            flxInput[0, 4] = "Mole Weight";
            flxInput[0, 5] = "Lower Heating Value";
            int n = _tipObj.DynInpNumberPoints;
            // Two header rows plus one row per point, so 3 points give 5 rows.
            flxInput.Rows.Count = n + 2;
            for (int c = 0; c < flxInput.Cols.Count; c++)
            {
                dnumResultArray col = InputColumn(c);
                flxInput[1, c] = (col == null) ? "" : col.Quantity.InterfaceUnit.Symbol;
                for (int i = 0; i < n; i++)
                {
                    flxInput[i + 2, c] = (col == null) ? "" : col.GetInterfaceValue(i, "sigfig");
                }
            }
            // With no points there is nothing to delete.
            btnDelPoint.Enabled = n > 0;
            btnDelAll.Enabled = n > 0;
            _inupdate = false;
        }

        public void UpdateResults()
        {
            _inupdate = true;
            int n = _tipObj.DynNumTimeSteps;
            flxResults.Rows.Count = n + 2;
            for (int c = 0; c < flxResults.Cols.Count; c++)
            {
                dnumResultArray col = ResultColumn(c);
                flxResults[1, c] = col.Quantity.InterfaceUnit.Symbol;
                for (int i = 0; i < n; i++)
                {
                    flxResults[i + 2, c] = col.GetInterfaceValue(i, "sigfig");
                }
            }
            // With no time steps there is nothing to plot, so the chart is hidden.
            if (n > 0)
            {
                _tipObj.CreateDynPlot(ch2Chart);
                ch2Chart.Visible = true;
            }
            else
            {
                ch2Chart.Visible = false;
            }
            _inupdate = false;
        }

        private void flxInput_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Keeps the selection off the title and unit rows.
            if (e.NewRange.r1 < 2)
                e.Cancel = true;
        }

        private void flxInput_BeforeEdit(object sender, RowColEventArgs e)
        {
            // A column with no array behind it cannot be edited.
            if (e.Row < 2 || InputColumn(e.Col) == null)
                e.Cancel = true;
        }

        private void flxInput_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxInput;
            dnumResultArray col = InputColumn(e.Col);
            if (e.Row >= 2 && col != null)
            {
                object cell = flxInput[e.Row, e.Col];
                // Grid row r is point r - 2, so row 4 is point 2. An empty cell is passed as an
                // empty string.
                col.SetInterfaceValue(e.Row - 2, (cell == null) ? "" : cell.ToString(), true);
            }
            // The whole grid is redrawn, so the cell shows the value as the tip formats it.
            UpdateData();
        }

        private void flxResults_BeforeEdit(object sender, RowColEventArgs e)
        {
            // The results table is read-only.
            e.Cancel = true;
        }

        private void btnAddPoint_Click(object sender, EventArgs e)
        {
            _tipObj.DynAddPoint();
            // New inputs make any earlier results stale.
            _tipObj.ClearResults(true);
            UpdateData();
        }

        private void btnDelPoint_Click(object sender, EventArgs e)
        {
            // The point on the selected row is deleted.
            int idx = flxInput.Selection.r1 - 2;
            // A selection on a header row, or past the last point, deletes nothing, but the grid
            // is still redrawn.
            if (idx >= 0 && idx < _tipObj.DynInpNumberPoints)
            {
                _tipObj.DynDelPoint(idx);
                _tipObj.ClearResults(true);
            }
            UpdateData();
        }

        private void btnDelAll_Click(object sender, EventArgs e)
        {
            _tipObj.DynDelAll();
            UpdateData();
        }

        private void chkMassBasis_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = chkMassBasis;
                _tipObj.DynamicMassFlowBasis.SpecifiedValue = chkMassBasis.Checked;
                // A change of basis swaps the arrays behind the two flow columns, so the titles,
                // units and values are reloaded.
                UpdateData();
            }
        }

        private void chkLinearInterp_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = chkLinearInterp;
                _tipObj.LinearInterpolation.SpecifiedValue = chkLinearInterp.Checked;
            }
        }

        private void cbPlotVar_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                _tipObj.PlotVar.ValidateString(cbPlotVar.Text, false);
            }
        }

        private void tbTipName_Leave(object sender, EventArgs e)
        {
            // The tip is renamed only when the text actually changed.
            if (!_inupdate && tbTipName.Text != _tipObj.Name)
            {
                _tipObj.SetName(tbTipName.Text);
                UpdateData();
            }
        }

        private void btnExportResults_Click(object sender, EventArgs e)
        {
            grids.SaveGrid(flxResults);
        }

        private void btnExportPlot_Click(object sender, EventArgs e)
        {
            grids.SaveChart(ch2Chart);
        }

        private void viewTipDyn_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the form so the same window can be shown again.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Other close reasons, such as the application exiting, let the close go ahead and
                // FormClosed run.
                e.Cancel = true;
                Hide();
            }
        }

        private void viewTipDyn_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((viewCase)_tipObj.GetCase().GetView()).RemoveFormView(this);
            // Runs only on a real close; the form is removed from the case view and from the tip.
            _tipObj.CloseDynView();
        }
    }
}
