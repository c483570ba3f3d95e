/*
 * Edits two settings of a thermoVMG object: the package file path in a text box and the flash
 * method in row 1, column 1 of a two-row grid. Each edit is passed to the object's Validate
 * methods. UpdateData then redisplays what the object holds, so the controls always show the
 * object's state rather than the raw input.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim.FlaresimThermo
{
    public partial class viewThermoVMGDrum : UserControl
    {
        private thermoVMG _thermoObj;

        public viewThermoVMGDrum(thermoVMG TheThermoObj)
        {
            _thermoObj = TheThermoObj;
            InitializeComponent();
        }

        private void viewThermoVMG_Load(object sender, EventArgs e)
        {
            grids.UpdateSize(flxOptions, 2, false);
            flxOptions.Rows[0].AllowMerging = true;
            // Row 0 is merged across both columns into a single header that names the method.
            CellRange cr = flxOptions.GetCellRange(0, 0, 0, 1);
            cr.Data = string.Format("Options for {0} method", _thermoObj.MethodName);
            flxOptions.Rows[0].Style = grids.HeaderStyle;
            flxOptions[1, 0] = "Flash Method";
            UpdateData();
        }

        private void flxOptions_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange NewRange = e.NewRange;
            // Cancels any selection that touches the label column or starts on the header row,
            // which leaves only the value cell selectable.
            if (NewRange.ContainsCol(0))
            {
                e.Cancel = true;
            }
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxOptions_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                // Only the flash-method cell gets the method's choices as a drop-down; edits to
                // any other row in column 1 are cancelled and the list is cleared.
                if (e.Row == 1)
                    flxOptions.Cols[1].ComboList = _thermoObj.FlashMethod.ChoiceText;
                else
                {
                    e.Cancel = true;
                    flxOptions.Cols[1].ComboList = "";
                }
            }
        }

        private void flxOptions_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxOptions;
            if (e.Col == 1 && e.Row == 1)
            {
                _thermoObj.FlashMethod.ValidateString(flxOptions[1, 1].ToString(), false);
                // Rewrites the cell from FlashMethod, so it shows the value the object holds after
                // validation.
                grids.UpdateString(flxOptions, 1, 1, _thermoObj.FlashMethod);
            }
        }

        public void UpdateData()
        {
            tbPackageFile.Text = _thermoObj.VMGPackageFile.Value;
            grids.UpdateString(flxOptions, 1, 1, _thermoObj.FlashMethod);
        }

        private void btnBrowseThermoFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The dialog starts in the application folder joined with FSWAppFolder and lists only
            // .thm files.
            ofd.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            ofd.RestoreDirectory = true;
            ofd.Title = "Select Symmetry Fluids Engine Property File";
            ofd.Filter = "Symmetry Fluids Engine Thermo files (*.thm)|*.thm";
            ofd.FileName = "";
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                tbPackageFile.Text = ofd.FileName;
                _thermoObj.VMGPackageFile.ValidateFile(tbPackageFile.Text, true);
                UpdateData();
            }
        }

        private void tbPackageFile_Leave(object sender, EventArgs e)
        {
            // Whatever is typed, including blank text, is validated when focus leaves the box, and
            // the box is then refreshed from the object.
            _thermoObj.VMGPackageFile.ValidateFile(tbPackageFile.Text, true);
            UpdateData();
        }
    }
}
