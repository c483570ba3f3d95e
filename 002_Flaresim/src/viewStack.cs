using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Editor of one stack: its base location, length and angles, whether it is the stack to be
    /// sized, the calculated end of stack, and the sterile area options with their ten radiation
    /// and ten noise limits and the calculated distances to them.
    /// </summary>
    public partial class viewStack : Form
    {
        private fswStack _stackObj;
        private viewLocation _locView;
        private varGridRows _stackRows;
        private varGridRows _saRows;
        /// <summary>
        /// Set while the form writes to its own controls, so that their change handlers do not
        /// write the same values back to the stack.
        /// </summary>
        private bool _inupdate;

        /// <summary>
        /// Builds the stack and sterile area grids, then fills the whole form from the stack before
        /// it is shown.
        /// </summary>
        public viewStack(fswStack TheStack)
        {
            InitializeComponent();
            _stackObj = TheStack;

            // The base location has its own editor, hosted inside the panel on the Stack tab.
            _locView = (viewLocation)_stackObj.BaseLocation.ViewData();
            pnlLocation.Controls.Add(_locView);

            _stackRows = new varGridRows(flxStack);
            _stackRows.AddHeader("Stack");
            _stackRows.Add("Length", () => _stackObj.Length);
            _stackRows.Add("Angle To Horizontal", () => _stackObj.Theta1);
            _stackRows.Add("Angle From North", () => _stackObj.Theta2);
            _stackRows.AddHeader("End Of Stack");
            _stackRows.AddResult("Northing", () => _stackObj.EndOfStack.X);
            _stackRows.AddResult("Easting", () => _stackObj.EndOfStack.Y);
            _stackRows.AddResult("Elevation", () => _stackObj.EndOfStack.Z);
            _stackRows.Build();

            _saRows = new varGridRows(flxSAOptions);
            _saRows.AddHeader("Sterile Area Options");
            _saRows.Add("Run Sterile Area Calculations", () => _stackObj.SARunCalcs);
            _saRows.Add("Elevation", () => _stackObj.SAElevation);
            _saRows.Add("Noise Basis", () => _stackObj.SANoiseBasis);
            _saRows.Add("Display Radiation", () => _stackObj.SADisplayRadiation);
            _saRows.Build();

            // Twelve rows hold the titles, the units and ten limits. No rows or columns are fixed,
            // so the unit row stays editable as ordinary cells.
            flxSALimits.Rows.Count = 12;
            flxSALimits.Cols.Count = 4;
            flxSALimits.Rows.Fixed = 0;
            flxSALimits.Cols.Fixed = 0;
            for (int j = 0; j < 4; j++)
            {
                // The four columns share the grid width less 4 for the border; a width of 396
                // gives 98 each.
                flxSALimits.Cols[j].Width = (flxSALimits.Width - 4) / 4;
            }
            flxSALimits.Rows[0].Style = grids.HeaderStyle;

            UpdateReferences();
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        public void UpdateReferences()
        {
            _locView.UpdateReferences();
        }

        public void UpdateData()
        {
            // Set while writing to the controls, so their change handlers ignore these writes.
            _inupdate = true;
            tbStackName.Text = _stackObj.Name;
            chkSizeMe.Checked = _stackObj.IsSized.Value;
            _stackRows.UpdateData();
            _saRows.UpdateData();
            _locView.UpdateData();
            UpdateSATable();
            _inupdate = false;
        }

        public void UpdateResults()
        {
            _stackRows.UpdateData();
            UpdateSATable();
        }

        public void UpdateStatus()
        {
            _inupdate = true;
            if (_stackObj.IsReady())
            {
                tbStatus.BackColor = globals.CompleteBackColour;
                tbStatus.Text = globals.CompleteText;
            }
            else
            {
                tbStatus.BackColor = globals.InCompleteBackColour;
                tbStatus.Text = _stackObj.Status;
            }
            _inupdate = false;
        }

        /// <summary>
        /// Row 0 holds the titles and row 1 the units; rows 2 to 11 hold the ten limits in
        /// ascending order, each with its calculated distance.
        /// </summary>
        private void UpdateSATable()
        {
            unitmanagermain um = fswFlaresim.UnitMgr;
            flxSALimits[0, 0] = "Radiation Limit";
            flxSALimits[0, 1] = "Distance To Limit";
            // The noise title follows the noise basis and is rewritten on each refresh.
            flxSALimits[0, 2] = _stackObj.SANoiseBasis.Value + " Limit";
            flxSALimits[0, 3] = "Distance To Limit";
            // Units are filled only while row 1 is empty, so units the user picks there survive
            // later refreshes.
            if (flxSALimits[1, 0] == null || flxSALimits[1, 0].ToString() == "")
            {
                flxSALimits[1, 0] = um.Radiation.InterfaceUnit.Symbol;
                flxSALimits[1, 1] = um.Length.InterfaceUnit.Symbol;
                flxSALimits[1, 2] = um.Noise.InterfaceUnit.Symbol;
                flxSALimits[1, 3] = um.Length.InterfaceUnit.Symbol;
            }
            for (int i = 0; i < 10; i++)
            {
                // Grid row i + 2 holds limit i, shown in the unit currently in row 1 of its
                // column.
                grids.UpdateValue(flxSALimits, i + 2, 0, _stackObj.GetRadiationLimit(i), flxSALimits[1, 0].ToString(), "sigfig");
                grids.UpdateValue(flxSALimits, i + 2, 1, _stackObj.GetRadiationDistance(i), flxSALimits[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxSALimits, i + 2, 2, _stackObj.GetNoiseLimit(i), flxSALimits[1, 2].ToString(), "sigfig");
                grids.UpdateValue(flxSALimits, i + 2, 3, _stackObj.GetNoiseDistance(i), flxSALimits[1, 3].ToString(), "sigfig");
            }
        }

        private void flxSALimits_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // The title row cannot be selected; any range starting at row 0 is refused.
            if (e.NewRange.r1 == 0)
                e.Cancel = true;
        }

        private void flxSALimits_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row == 1)
            {
                // Units: radiation and noise limits, lengths for the distances.
                switch (e.Col)
                {
                    case 0: flxSALimits.Cols[0].ComboList = fswFlaresim.UnitMgr.Radiation.FlexGridText; break;
                    case 2: flxSALimits.Cols[2].ComboList = fswFlaresim.UnitMgr.Noise.FlexGridText; break;
                    default: flxSALimits.Cols[e.Col].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText; break;
                }
            }
            else
            {
                // The combo list set for the unit row stays on the column, so it is cleared here
                // or the value cells would also edit as a unit list.
                flxSALimits.Cols[e.Col].ComboList = "";
                // Only the limits are inputs; the distances are results.
                if (e.Row < 2 || e.Col == 1 || e.Col == 3)
                    e.Cancel = true;
            }
        }

        private void flxSALimits_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxSALimits;
            if (e.Row >= 2)
            {
                object cell = flxSALimits[e.Row, e.Col];
                string text = (cell == null) ? "" : cell.ToString();
                // Grid rows 2 to 11 map to limit indexes 0 to 9. Each new value is read in the
                // unit shown above its column.
                if (e.Col == 0)
                    _stackObj.GetRadiationLimit(e.Row - 2).ValidateUnitValue(text, flxSALimits[1, 0].ToString(), true);
                else if (e.Col == 2)
                    _stackObj.GetNoiseLimit(e.Row - 2).ValidateUnitValue(text, flxSALimits[1, 2].ToString(), true);
            }
            // A new limit re-sorts its list, and a new unit changes every row of its column.
            UpdateSATable();
        }

        private void chkSizeMe_CheckedChanged(object sender, EventArgs e)
        {
            // Only a check that differs from the stack is passed on, so refreshes from the stack
            // do not call SizeMe again.
            if (!_inupdate && chkSizeMe.Checked != _stackObj.IsSized.Value)
            {
                fswFlaresim.LastFocus = chkSizeMe;
                _stackObj.SizeMe(chkSizeMe.Checked);
            }
        }

        private void tbStackName_Leave(object sender, EventArgs e)
        {
            if (!_inupdate && tbStackName.Text != _stackObj.Name)
            {
                _stackObj.SetName(tbStackName.Text);
                // Reload every control from the stack after the rename.
                UpdateData();
            }
        }

        private void btnCopySA_Click(object sender, EventArgs e)
        {
            _stackObj.CopySA();
        }

        private void btnExportSA_Click(object sender, EventArgs e)
        {
            grids.SaveGrid(flxSALimits);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            fswFlaresim.LastFocus = null;
            _stackObj.Delete();
        }

        private void viewStack_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close only hides the form, so the same window is shown again later.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
    }
}
