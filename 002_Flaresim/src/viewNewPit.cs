/*
 * Shows a fixed-size dialog for editing a pit or hut. An eight-row grid holds the dimensions and
 * base-centre location of the fswNewPit object passed in, each with a length unit and a value. On
 * load the labels are laid out, UpdateData fills units and values from the object, and
 * UpdateStatus enables OK only when the object reports IsReady. Value edits are validated into the
 * matching property and redisplayed, while unit edits only redisplay the stored value in the new
 * unit. The pit and hut radio buttons flip MakePit and re-run UpdateData, and the shared _inupdate
 * flag keeps that refresh from re-triggering the radio handlers.
 */
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
using System;
using System.Windows.Forms;

namespace Flaresim
{
    public partial class viewNewPit : Form
    {
        /// <summary>
        /// Object being edited. Each accepted grid edit goes into one of its six length properties,
        /// and OK or Cancel only set DialogResult.
        /// </summary>
        private fswNewPit _thePit;
        /// <summary>
        /// True while UpdateData or UpdateStatus set controls, so the CheckedChanged handlers skip
        /// changes made by code rather than by the user.
        /// </summary>
        private bool _inupdate;

        public viewNewPit(fswNewPit ThePit)
        {
            InitializeComponent();
            _thePit = ThePit;

            // Points F1 help at the application help file, opened by topic id.
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "2313");
        }

        private void viewNewPit_Load(object sender, EventArgs e)
        {

            grids.UpdateSize(flxDetails, false);

            // Grid layout: column 0 holds labels, column 1 the unit symbol and column 2 the value.
            // Rows 0 and 4 are headers merged across all three columns, rows 1-3 are dimensions
            // and rows 5-7 are location.
            flxDetails.Rows[0].AllowMerging = true;
            var crg = flxDetails.GetCellRange(0, 0, 0, 2);
            crg.Data = "Dimensions";
            flxDetails.Rows[0].Style = grids.HeaderStyle;

            flxDetails[1, 0] = "Length (Northing Dim.)";
            flxDetails[2, 0] = "Width (Easting Dim.)";
            flxDetails[3, 0] = "Depth";

            flxDetails.Rows[4].AllowMerging = true;
            crg = flxDetails.GetCellRange(4, 0, 4, 2);
            crg.Data = "Location (Center of base)";
            flxDetails.Rows[4].Style = grids.HeaderStyle;

            flxDetails[5, 0] = "Northing";
            flxDetails[6, 0] = "Easting";
            flxDetails[7, 0] = "Elevation";

            // Starts on the Length value cell, which the BeforeSelChange rule allows.
            flxDetails.Select(1, 2);

            // UpdateData must run first so the unit cells are filled, because UpdateValue reads
            // each row's unit from column 1.
            UpdateData();
            UpdateStatus();
        }

        /// <summary>
        /// Keeps the selection on editable cells. Any range touching the label column, or starting
        /// on header row 0 or 4, is refused, so clicking there leaves the current selection in
        /// place.
        /// </summary>
        private void flxDetails_BeforeSelChange(object sender, RangeEventArgs e)
        {
            var new1 = e.NewRange;
            if (new1.ContainsCol(0))
            {
                e.Cancel = true;
            }
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 4)
            {
                e.Cancel = true;
            }
        }

        private void flxDetails_BeforeEdit(object sender, RowColEventArgs e)
        {
            // ComboList applies to the whole column, so it is set again on each edit. Unit cells
            // on the six data rows get the length-unit drop-down, and any other row in column 1 is
            // refused.
            if (e.Col == 1)
            {
                int rowIndex = e.Row;
                switch (rowIndex)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                    case 6:
                    case 7:
                        flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    default:
                        e.Cancel = true;
                        flxDetails.Cols[1].ComboList = "";
                        break;
                }
            }
            else if (e.Col == 2)
            {
                // Value cells get plain text entry with no drop-down.
                flxDetails.Cols[2].ComboList = "";
            }
        }

        private void flxDetails_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxDetails;

                // Value column: the typed text and the row's unit go to ValidateUnitValue on the
                // matching property, then UpdateValue rewrites the cell from that property, so the
                // cell shows the value as held rather than as typed. For example, typing "12" on
                // row 1 with "m" in its unit cell passes ("12", "m", true) to Length.
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _thePit.Length.ValidateUnitValue(flxDetails[1, 2].ToString(), flxDetails[1, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 1, 2, _thePit.Length, flxDetails[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            _thePit.Width.ValidateUnitValue(flxDetails[2, 2].ToString(), flxDetails[2, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 2, 2, _thePit.Width, flxDetails[2, 1].ToString(), "sigfig");
                            break;
                        case 3:
                            _thePit.Depth.ValidateUnitValue(flxDetails[3, 2].ToString(), flxDetails[3, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 3, 2, _thePit.Depth, flxDetails[3, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            _thePit.Northing.ValidateUnitValue(flxDetails[5, 2].ToString(), flxDetails[5, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 5, 2, _thePit.Northing, flxDetails[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            _thePit.Easting.ValidateUnitValue(flxDetails[6, 2].ToString(), flxDetails[6, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 6, 2, _thePit.Easting, flxDetails[6, 1].ToString(), "sigfig");
                            break;
                        case 7:
                            _thePit.Elevation.ValidateUnitValue(flxDetails[7, 2].ToString(), flxDetails[7, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 7, 2, _thePit.Elevation, flxDetails[7, 1].ToString(), "sigfig");
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    // Unit column: the stored value is left alone, and only its display is
                    // converted into the newly chosen unit.
                    switch (e.Row)
                    {
                        case 1:
                            grids.UpdateValue(flxDetails, 1, 2, _thePit.Length, flxDetails[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            grids.UpdateValue(flxDetails, 2, 2, _thePit.Width, flxDetails[2, 1].ToString(), "sigfig");
                            break;
                        case 3:
                            grids.UpdateValue(flxDetails, 3, 2, _thePit.Depth, flxDetails[3, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            grids.UpdateValue(flxDetails, 5, 2, _thePit.Northing, flxDetails[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            grids.UpdateValue(flxDetails, 6, 2, _thePit.Easting, flxDetails[6, 1].ToString(), "sigfig");
                            break;
                        case 7:
                            grids.UpdateValue(flxDetails, 7, 2, _thePit.Elevation, flxDetails[7, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure with the handler name, so a bad entry surfaces as
                // fsexFlaresimException.
                throw new fsexFlaresimException("flxDetails_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Rebuilds the whole form from _thePit: the radio buttons, the captions and the row 3
        /// label (Depth for a pit, Height for a hut). Every unit cell is then reset to the
        /// interface length unit, which discards unit choices made in column 1, and every value is
        /// redisplayed in that unit.
        /// </summary>
        public void UpdateData()
        {
            _inupdate = true;
            if (_thePit.MakePit == true)
            {
                rbPit.Checked = true;
                rbHut.Checked = false;
                this.Text = "Make New Pit";
                grpDetails.Text = "Pit Details";
                flxDetails[3, 0] = "Depth";
            }
            else
            {
                rbPit.Checked = false;
                rbHut.Checked = true;
                this.Text = "Make New Hut";
                grpDetails.Text = "Hut Details";
                flxDetails[3, 0] = "Height";
            }

            unitmanagermain uMgr = fswFlaresim.UnitMgr;
            flxDetails[1, 1] = "";
            flxDetails[1, 1] = uMgr.Length.InterfaceUnit.Symbol;
            flxDetails[2, 1] = uMgr.Length.InterfaceUnit.Symbol;
            flxDetails[3, 1] = uMgr.Length.InterfaceUnit.Symbol;
            flxDetails[5, 1] = uMgr.Length.InterfaceUnit.Symbol;
            flxDetails[6, 1] = uMgr.Length.InterfaceUnit.Symbol;
            flxDetails[7, 1] = uMgr.Length.InterfaceUnit.Symbol;

            grids.UpdateValue(flxDetails, 1, 2, _thePit.Length, flxDetails[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 2, 2, _thePit.Width, flxDetails[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 3, 2, _thePit.Depth, flxDetails[3, 1].ToString(), "sigfig");

            grids.UpdateValue(flxDetails, 5, 2, _thePit.Northing, flxDetails[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 6, 2, _thePit.Easting, flxDetails[6, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 7, 2, _thePit.Elevation, flxDetails[7, 1].ToString(), "sigfig");
            _inupdate = false;
        }

        public void UpdateStatus()
        {
            _inupdate = true;
            // The colour and text of the status box follow IsReady, and OK stays disabled until it
            // is true.
            if (_thePit.IsReady())
            {
                tbNewPitStatus.BackColor = globals.CompleteBackColour;
                tbNewPitStatus.Text = globals.CompleteText;
                btnOk.Enabled = true;
            }
            else
            {
                tbNewPitStatus.BackColor = globals.InCompleteBackColour;
                tbNewPitStatus.Text = globals.InCompleteText;
                btnOk.Enabled = false;
            }
            _inupdate = false;
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog. Nothing here changes or undoes _thePit.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) => DialogResult = DialogResult.Cancel;

        private void btnOk_Click(object sender, EventArgs e) => DialogResult = DialogResult.OK;

        /// <summary>
        /// Switching buttons raises CheckedChanged on both. Whichever handler runs first sets
        /// MakePit and refreshes, and the second then finds MakePit already matching and does
        /// nothing.
        /// </summary>
        private void rbPit_CheckedChanged(object sender, EventArgs e)
        {
            if (_inupdate == false)
            {
                if (_thePit.MakePit != rbPit.Checked)
                {
                    _thePit.MakePit = rbPit.Checked;
                    UpdateData();
                }
            }
        }

        private void rbHut_CheckedChanged(object sender, EventArgs e)
        {
            if (_inupdate == false)
            {
                // MakePit equal to rbHut.Checked means the two disagree, because a hut is MakePit
                // false.
                if (_thePit.MakePit == rbHut.Checked)
                {
                    _thePit.MakePit = !rbHut.Checked;
                    UpdateData();
                }
            }
        }
    }
}
