/*
 * Dialog that edits one fswTransform through an 11-row grid: a move offset, two rotation angles
 * and a rotation centre point. Rows 0, 4 and 7 are merged headers; column 0 holds labels, column 1
 * the unit symbol and column 2 the value. On load it writes labels, then UpdateData fills units
 * and values, and UpdateStatus enables OK only while the transform reports IsReady. Edits in
 * column 2 go through ValidateUnitValue on the matching property; edits in column 1 only refill
 * the value cell for the chosen unit.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class viewTransform : Form
    {
        /// <summary>
        /// The transform passed in, edited in place rather than through a copy.
        /// </summary>
        private fswTransform _theTrans;

        public viewTransform(fswTransform TheTrans)
        {
            InitializeComponent();
            _theTrans = TheTrans;
            // HelpNamespace is set only here, from fswFlaresim.HelpFile; keyword and navigator
            // repeat the designer's settings.
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "2320");
            
        }

        private void viewTransform_Load(object sender, EventArgs e)
        {
            // BeforeSelChange, BeforeEdit, AfterEdit and UpdateData all rely on the row numbers
            // laid out here, so moving a row means changing each of them.
            grids.UpdateSize(flxDetails, false);
            flxDetails.Rows[0].AllowMerging = true;
            // Merging columns 0 to 2 of row 0 turns it into a section header; rows 4 and 7 get the
            // same treatment.
            CellRange cr = flxDetails.GetCellRange(0, 0, 0, 2);
            cr.Data = "Move Section";
            
            flxDetails.Rows[0].Style = grids.HeaderStyle;
            flxDetails[1, 0] = "Northing";
            flxDetails[2, 0] = "Easting";
            flxDetails[3, 0] = "Elevation";

            flxDetails.Rows[4].AllowMerging = true;
            cr = flxDetails.GetCellRange(4, 0, 4, 2);
            cr.Data = "Rotate Section";

            flxDetails.Rows[4].Style = grids.HeaderStyle; ;
            flxDetails[5, 0] = "Angle to North";
            flxDetails[6, 0] = "Angle to Horizontal";

            flxDetails.Rows[7].AllowMerging = true;
            cr = flxDetails.GetCellRange(7, 0, 7, 2);
            cr.Data = "Rotation Centre Point";

            flxDetails.Rows[7].Style = grids.HeaderStyle;
            flxDetails[8, 0] = "Northing";
            flxDetails[9, 0] = "Easting";
            flxDetails[10, 0] = "Elevation";

            // Puts the cursor on the first value cell, row 1, column 2.
            flxDetails.Select(1, 2);

            // Filling the data before UpdateStatus lets OK reflect the transform's state from the
            // start.
            UpdateData();
            UpdateStatus();
        }

        private void flxDetails_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange cr = e.NewRange;
            // Cancels any selection touching the label column or whose first row is a header,
            // keeping the cursor on unit and value cells of data rows.
            if (cr.ContainsCol(0))
            {
                e.Cancel = true;
            }
            if ((e.NewRange.r1 == 0) || (e.NewRange.r1 == 4) || (e.NewRange.r1 == 7))
            {
                e.Cancel = true;
            }
        }

        private void flxDetails_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Column 1 shows a drop-down of length units on the six position rows and plane angle
            // units on the two angle rows; any other row cancels the edit.
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 8:
                    case 9:
                    case 10:
                        flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    case 5:
                    case 6:
                        flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
                        break;
                    default:
                        e.Cancel = true;
                        flxDetails.Cols[1].ComboList = "";
                        break;
                }
            }
            else if (e.Col == 2)
            {
                // Column 2 has no drop-down, so values are typed.
                flxDetails.Cols[2].ComboList = "";
            }
        }

        private void flxDetails_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Records the grid in fswFlaresim.LastFocus before handling the edit.
                fswFlaresim.LastFocus = flxDetails;
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // Each case passes the typed text and the row's unit to
                            // ValidateUnitValue on its property, then rewrites the cell from that
                            // property through grids.UpdateValue; rows 1 to 3 map to MoveNorth,
                            // MoveEast and MoveElevation, 5 and 6 to Theta1 and Theta2, 8 to 10 to
                            // Northing, Easting and Elevation, and header rows fall to default.
                            _theTrans.MoveNorth.ValidateUnitValue(flxDetails[1, 2].ToString(), flxDetails[1, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 1, 2, _theTrans.MoveNorth, flxDetails[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            _theTrans.MoveEast.ValidateUnitValue(flxDetails[2, 2].ToString(), flxDetails[2, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 2, 2, _theTrans.MoveEast, flxDetails[2, 1].ToString(), "sigfig");
                            break;
                        case 3:
                            _theTrans.MoveElevation.ValidateUnitValue(flxDetails[3, 2].ToString(), flxDetails[3, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 3, 2, _theTrans.MoveElevation, flxDetails[3, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            _theTrans.Theta1.ValidateUnitValue(flxDetails[5, 2].ToString(), flxDetails[5, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 5, 2, _theTrans.Theta1, flxDetails[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            _theTrans.Theta2.ValidateUnitValue(flxDetails[6, 2].ToString(), flxDetails[6, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 6, 2, _theTrans.Theta2, flxDetails[6, 1].ToString(), "sigfig");
                            break;
                        case 8:
                            _theTrans.Northing.ValidateUnitValue(flxDetails[8, 2].ToString(), flxDetails[8, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 8, 2, _theTrans.Northing, flxDetails[8, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            _theTrans.Easting.ValidateUnitValue(flxDetails[9, 2].ToString(), flxDetails[9, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 9, 2, _theTrans.Easting, flxDetails[9, 1].ToString(), "sigfig");
                            break;
                        case 10:
                            _theTrans.Elevation.ValidateUnitValue(flxDetails[10, 2].ToString(), flxDetails[10, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 10, 2, _theTrans.Elevation, flxDetails[10, 1].ToString(), "sigfig");
                            break;
                        default:
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        // A unit change makes no ValidateUnitValue call; it refills the value cell
                        // from the same property using the new unit text.
                        case 1:
                            grids.UpdateValue(flxDetails, 1, 2, _theTrans.MoveNorth, flxDetails[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            grids.UpdateValue(flxDetails, 2, 2, _theTrans.MoveEast, flxDetails[2, 1].ToString(), "sigfig");
                            break;
                        case 3:
                            grids.UpdateValue(flxDetails, 3, 2, _theTrans.MoveElevation, flxDetails[3, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            grids.UpdateValue(flxDetails, 5, 2, _theTrans.Theta1, flxDetails[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            grids.UpdateValue(flxDetails, 6, 2, _theTrans.Theta2, flxDetails[6, 1].ToString(), "sigfig");
                            break;
                        case 8:
                            grids.UpdateValue(flxDetails, 8, 2, _theTrans.Northing, flxDetails[8, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            grids.UpdateValue(flxDetails, 9, 2, _theTrans.Easting, flxDetails[9, 1].ToString(), "sigfig");
                            break;
                        case 10:
                            grids.UpdateValue(flxDetails, 10, 2, _theTrans.Elevation, flxDetails[10, 1].ToString(), "sigfig");
                            break;
                        default:
                            break;
                    }
                }
                // Runs after every edit, so OK follows IsReady as values change.
                UpdateStatus();
            }
            catch (Exception ex)
            {
                // Any exception, including one from validation, is rethrown wrapped with the
                // handler name.
                throw new fsexFlaresimException("flxDetails_AfterEdit:",ex);
            }
        }

        public void UpdateData()
        {
            unitmanagermain um = fswFlaresim.UnitMgr;
            flxDetails[1, 1] = "";
            // Every unit cell starts at its quantity's current interface unit: length for rows 1
            // to 3 and 8 to 10, plane angle for rows 5 and 6.
            flxDetails[1, 1] = um.Length.InterfaceUnit.Symbol;
            flxDetails[2, 1] = um.Length.InterfaceUnit.Symbol;
            flxDetails[3, 1] = um.Length.InterfaceUnit.Symbol;

            flxDetails[5, 1] = um.PlaneAngle.InterfaceUnit.Symbol;
            flxDetails[6, 1] = um.PlaneAngle.InterfaceUnit.Symbol;

            flxDetails[8, 1] = um.Length.InterfaceUnit.Symbol;
            flxDetails[9, 1] = um.Length.InterfaceUnit.Symbol;
            flxDetails[10, 1] = um.Length.InterfaceUnit.Symbol;


            // These read the unit back from column 1, so they must follow the symbol assignments
            // above.
            grids.UpdateValue(flxDetails, 1, 2, _theTrans.MoveNorth, flxDetails[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 2, 2, _theTrans.MoveEast, flxDetails[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 3, 2, _theTrans.MoveElevation, flxDetails[3, 1].ToString(), "sigfig");

            grids.UpdateValue(flxDetails, 5, 2, _theTrans.Theta1, flxDetails[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 6, 2, _theTrans.Theta2, flxDetails[6, 1].ToString(), "sigfig");

            grids.UpdateValue(flxDetails, 8, 2, _theTrans.Northing, flxDetails[8, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 9, 2, _theTrans.Easting, flxDetails[9, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 10, 2, _theTrans.Elevation, flxDetails[10, 1].ToString(), "sigfig");

        }

        public void UpdateStatus()
        {
            // Status text, colour and the OK button all follow IsReady on the transform.
            if (_theTrans.IsReady())
            {
                tbTransformStatus.BackColor = globals.CompleteBackColour;
                tbTransformStatus.Text = globals.CompleteText;
                btnOk.Enabled = true;
            }
            else
            {
                tbTransformStatus.BackColor = globals.InCompleteBackColour;
                tbTransformStatus.Text = globals.InCompleteText;
                btnOk.Enabled = false;
            }
        }

        /// <summary>
        /// Setting DialogResult closes a form shown with ShowDialog; edits already written to the
        /// transform are not undone here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// OK can only be clicked while UpdateStatus has found the transform ready.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void chkApplyToAllSections_CheckedChanged(object sender, EventArgs e)
        {
            // SpecifiedValue is written only when the box differs from ApplyToAll's current Value.
            if (chkApplyToAllSections.Checked != _theTrans.ApplyToAll.Value)
                _theTrans.ApplyToAll.SpecifiedValue = chkApplyToAllSections.Checked;
        }


    }
}
