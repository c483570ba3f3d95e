/*
 * Shows a dialog for editing a new rectangle section held in the fswNewRectangle given to the
 * constructor. On load, the grid gets labels in column 0, unit symbols in column 1 and values in
 * column 2. BeforeSelChange and BeforeEdit keep the user off the labels and the heading rows 0, 3
 * and 7. AfterEdit validates a typed value into the matching rectangle property, or re-shows a
 * value after a unit change. UpdateStatus enables OK from the rectangle's readiness, and OK and
 * Cancel only set DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim {
    public class viewAddRectangle : Form {
        /// <summary>
        /// The rectangle being edited. It is set once in the constructor, and the name and every
        /// grid value are written into it.
        /// </summary>
        private readonly fswNewRectangle _theRect;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GroupBox grpDetails;
        private C1FlexGrid flxDetails;
        public TextBox tbRectangleName;
        private Label lblRectName;
        private Button btnCancel;
        private Button btnOk;
        private TextBox tbAddRectStatus;
        private HelpProvider hlpFile;

        /// <summary>
        /// Must call InitializeComponent first because hlpFile is created there. The keyword "2311"
        /// set here replaces the "2133" assigned in InitializeComponent, since the later call on
        /// the same control wins.
        /// </summary>
        public viewAddRectangle(fswNewRectangle TheRect) {
            InitializeComponent();
            _theRect = TheRect;
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "2311");
        }

        private void viewAddRectangle_Load(object sender, EventArgs e) {
            grids.UpdateSize(flxDetails, false);
            //
            // Setup flxDetails
            //
            // Analysis Headings
            //
            flxDetails.Rows[0].AllowMerging = true;
            // GetCellRange(...).Data writes the same text into columns 0–2 of row 0. With the
            // row's AllowMerging on and the grid in RestrictCols mode, those equal cells show as
            // one heading across the grid. Rows 3 and 7 use the same pattern.
            CellRange cr = flxDetails.GetCellRange(0, 0, 0, 2);
            cr.Data = "Rectangle Dimensions";
            flxDetails.Rows[0].Style = grids.HeaderStyle;
            //
            // Static Text
            //
            flxDetails[1, 0] = "Height";
            flxDetails[2, 0] = "Width";
            flxDetails.Rows[3].AllowMerging = true;
            cr = flxDetails.GetCellRange(3, 0, 3, 2);
            cr.Data = "Centre Point Location";
            flxDetails.Rows[3].Style = grids.HeaderStyle;
            flxDetails[4, 0] = "Northing";
            flxDetails[5, 0] = "Easting";
            flxDetails[6, 0] = "Elevation";
            flxDetails.Rows[7].AllowMerging = true;
            cr = flxDetails.GetCellRange(7, 0, 7, 2);
            cr.Data = "Orientation";
            flxDetails.Rows[7].Style = grids.HeaderStyle;
            flxDetails[8, 0] = "Angle to North";
            flxDetails[9, 0] = "Angle to Horizontal";
            //
            // Select the first cell
            //
            flxDetails.Select(1, 2);
            // Runs after the labels are placed. UpdateData fills the unit and value columns, and
            // UpdateStatus sets the OK button.
            UpdateData();
            UpdateStatus();
        }

        /// <summary>
        /// Cancels any selection that includes label column 0 or whose top row r1 is a heading row
        /// (0, 3 or 7). Only r1 is tested for headings.
        /// </summary>
        private void flxDetails_BeforeSelChange(object sender, RangeEventArgs e) {
            CellRange cr = e.NewRange;
            if (cr.ContainsCol(0)) {
                e.Cancel = true;
            }
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 3 || e.NewRange.r1 == 7) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Column 1 is shared by two kinds of unit, so its ComboList is reset on every edit. Rows
        /// 1, 2 and 4–6 get length units and rows 8–9 get plane-angle units. Any other row is
        /// refused and the list cleared. Column 2 gets an empty list so values are typed as plain
        /// text.
        /// </summary>
        private void flxDetails_BeforeEdit(object sender, RowColEventArgs e) {
            //RowColEventArgs.Row - The Row of the edit cell
            //RowColEventArgs.Col - The Column of the edit cell
            //
            if (e.Col == 1) {
                switch (e.Row) {
                    case 1:
                    case 2:
                    case 4:
                    case 5:
                    case 6:
                        flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    case 8:
                    case 9:
                        flxDetails.Cols[1].ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
                        break;
                    default:
                        e.Cancel = true;
                        flxDetails.Cols[1].ComboList = "";
                        break;
                }
            }
            else if (e.Col == 2) {
                flxDetails.Cols[2].ComboList = "";
            }
        }

        /// <summary>
        /// The row number picks the rectangle property: 1 Height, 2 Width, 4 Northing, 5 Easting, 6
        /// Elevation, 8 Theta1, 9 Theta2.
        /// </summary>
        private void flxDetails_AfterEdit(object sender, RowColEventArgs e) {
            //
            // RowColEventArgs.Row - The Row of the edit cell
            // RowColEventArgs.Col - The Column of the edit cell
            //
            try {
                // Set before any validation, so it is recorded even when a later call throws.
                fswFlaresim.LastFocus = flxDetails;
                // A column 2 edit sends the typed text and that row's unit symbol to
                // ValidateUnitValue. UpdateValue then redraws the cell from the property in the
                // same unit.
                if (e.Col == 2) {
                    switch (e.Row) {
                        case 1:
                            _theRect.Height.ValidateUnitValue(flxDetails[1, 2].ToString(), flxDetails[1, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 1, 2, _theRect.Height, flxDetails[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            _theRect.Width.ValidateUnitValue(flxDetails[2, 2].ToString(), flxDetails[2, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 2, 2, _theRect.Width, flxDetails[2, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            _theRect.Northing.ValidateUnitValue(flxDetails[4, 2].ToString(), flxDetails[4, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 4, 2, _theRect.Northing, flxDetails[4, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            _theRect.Easting.ValidateUnitValue(flxDetails[5, 2].ToString(), flxDetails[5, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 5, 2, _theRect.Easting, flxDetails[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            _theRect.Elevation.ValidateUnitValue(flxDetails[6, 2].ToString(), flxDetails[6, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 6, 2, _theRect.Elevation, flxDetails[6, 1].ToString(), "sigfig");
                            break;
                        case 8:
                            // Row 8 is labelled "Angle to North" and maps to Theta1. Row 9, "Angle
                            // to Horizontal", maps to Theta2.
                            _theRect.Theta1.ValidateUnitValue(flxDetails[8, 2].ToString(), flxDetails[8, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 8, 2, _theRect.Theta1, flxDetails[8, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            _theRect.Theta2.ValidateUnitValue(flxDetails[9, 2].ToString(), flxDetails[9, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 9, 2, _theRect.Theta2, flxDetails[9, 1].ToString(), "sigfig");
                            break;
                        default:
                            break;
                    }
                }
                else if (e.Col == 1) {
                    switch (e.Row) {
                        case 1:
                            grids.UpdateValue(flxDetails, 1, 2, _theRect.Height, flxDetails[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            grids.UpdateValue(flxDetails, 2, 2, _theRect.Width, flxDetails[2, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            grids.UpdateValue(flxDetails, 4, 2, _theRect.Northing, flxDetails[4, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            grids.UpdateValue(flxDetails, 5, 2, _theRect.Easting, flxDetails[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            grids.UpdateValue(flxDetails, 6, 2, _theRect.Elevation, flxDetails[6, 1].ToString(), "sigfig");
                            break;
                        case 8:
                            grids.UpdateValue(flxDetails, 8, 2, _theRect.Theta1, flxDetails[8, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            grids.UpdateValue(flxDetails, 9, 2, _theRect.Theta2, flxDetails[9, 1].ToString(), "sigfig");
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception InnerException) {
                // The original exception is kept as the inner exception, and the message names
                // this handler.
                throw new fsexFlaresimException("flxDetails_AfterEdit:", InnerException);
            }
        }

        /// <summary>
        /// Copies the rectangle's name into the text box and puts the current interface unit
        /// symbols into column 1. It then formats every value in those units. Calling it again
        /// resets any unit the user picked back to the interface unit.
        /// </summary>
        public void UpdateData() {
            tbRectangleName.Text = _theRect.Name;
            unitmanagermain unitmgr = fswFlaresim.UnitMgr;
            // The unit cells must be filled before the UpdateValue calls below. Those calls read
            // flxDetails[r, 1].ToString(), which would throw on an empty cell.
            flxDetails[1, 1] = unitmgr.Length.InterfaceUnit.Symbol;
            flxDetails[2, 1] = unitmgr.Length.InterfaceUnit.Symbol;
            flxDetails[4, 1] = unitmgr.Length.InterfaceUnit.Symbol;
            flxDetails[5, 1] = unitmgr.Length.InterfaceUnit.Symbol;
            flxDetails[6, 1] = unitmgr.Length.InterfaceUnit.Symbol;
            flxDetails[8, 1] = unitmgr.PlaneAngle.InterfaceUnit.Symbol;
            flxDetails[9, 1] = unitmgr.PlaneAngle.InterfaceUnit.Symbol;
            grids.UpdateValue(flxDetails, 1, 2, _theRect.Height, flxDetails[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 2, 2, _theRect.Width, flxDetails[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 4, 2, _theRect.Northing, flxDetails[4, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 5, 2, _theRect.Easting, flxDetails[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 6, 2, _theRect.Elevation, flxDetails[6, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 8, 2, _theRect.Theta1, flxDetails[8, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 9, 2, _theRect.Theta2, flxDetails[9, 1].ToString(), "sigfig");
        }

        public void UpdateStatus() {
            // The rectangle's IsReady result alone decides the status colour, the status text and
            // whether OK can be pressed.
            if (_theRect.IsReady()) {
                tbAddRectStatus.BackColor = globals.CompleteBackColour;
                tbAddRectStatus.Text = globals.CompleteText;
                btnOk.Enabled = true;
            }
            else {
                tbAddRectStatus.BackColor = globals.InCompleteBackColour;
                tbAddRectStatus.Text = globals.InCompleteText;
                btnOk.Enabled = false;
            }
        }

        private void tbRectangleName_Leave(object sender, EventArgs e) {
            // Reads Name back after SetName, so the box shows the name the rectangle actually
            // holds rather than the raw text typed.
            _theRect.SetName(tbRectangleName.Text);
            tbRectangleName.Text = _theRect.Name;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // Setting DialogResult on a form shown with ShowDialog closes it and hands this result
            // to the caller. The OK button does the same with DialogResult.OK.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and wires the grid's BeforeSelChange, BeforeEdit and AfterEdit
        /// handlers, the name box's Leave handler, the button clicks and Load. The grid has 10 rows
        /// and no fixed rows, so the heading rows are ordinary rows styled in code. Column settings
        /// come from the resource string flxDetails.ColumnInfo.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(viewAddRectangle));
            this.grpDetails = new GroupBox();
            this.flxDetails = new C1FlexGrid();
            this.tbRectangleName = new TextBox();
            this.lblRectName = new Label();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.tbAddRectStatus = new TextBox();
            this.hlpFile = new HelpProvider();
            this.grpDetails.SuspendLayout();
            ((ISupportInitialize)(this.flxDetails)).BeginInit();
            this.SuspendLayout();
            //
            // grpDetails
            //
            this.grpDetails.Controls.Add(this.flxDetails);
            this.grpDetails.Location = new Point(7, 40);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new Size(364, 199);
            this.grpDetails.TabIndex = 15;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Section Details";
            //
            // flxDetails
            //
            this.flxDetails.AllowDragging = AllowDraggingEnum.None;
            this.flxDetails.AllowMerging = AllowMergingEnum.RestrictCols;
            this.flxDetails.AllowSorting = AllowSortingEnum.None;
            this.flxDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDetails.ColumnInfo = resources.GetString("flxDetails.ColumnInfo");
            this.flxDetails.HighLight = HighLightEnum.WithFocus;
            this.flxDetails.Location = new Point(6, 18);
            this.flxDetails.Name = "flxDetails";
            this.flxDetails.Rows.Count = 10;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.Rows.Fixed = 0;
            this.flxDetails.SelectionMode = SelectionModeEnum.Cell;
            this.flxDetails.Size = new Size(352, 172);
            this.flxDetails.TabIndex = 14;
            this.flxDetails.BeforeSelChange += new RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.AfterEdit += new RowColEventHandler(this.flxDetails_AfterEdit);
            this.flxDetails.BeforeEdit += new RowColEventHandler(this.flxDetails_BeforeEdit);
            //
            // tbRectangleName
            //
            this.tbRectangleName.Location = new Point(58, 8);
            this.tbRectangleName.Name = "tbRectangleName";
            this.tbRectangleName.Size = new Size(310, 20);
            this.tbRectangleName.TabIndex = 17;
            this.tbRectangleName.Leave += new EventHandler(this.tbRectangleName_Leave);
            //
            // lblRectName
            //
            this.lblRectName.AutoSize = true;
            this.lblRectName.Location = new Point(10, 10);
            this.lblRectName.Name = "lblRectName";
            this.lblRectName.Size = new Size(35, 13);
            this.lblRectName.TabIndex = 16;
            this.lblRectName.Text = "Name";
            //
            // btnCancel
            //
            this.btnCancel.Location = new Point(7, 272);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(118, 28);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // btnOk
            //
            this.btnOk.Location = new Point(253, 272);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(118, 28);
            this.btnOk.TabIndex = 19;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            //
            // tbAddRectStatus
            //
            this.tbAddRectStatus.Location = new Point(7, 245);
            this.tbAddRectStatus.Name = "tbAddRectStatus";
            this.tbAddRectStatus.ReadOnly = true;
            this.tbAddRectStatus.Size = new Size(364, 20);
            this.tbAddRectStatus.TabIndex = 20;
            this.tbAddRectStatus.TextAlign = HorizontalAlignment.Center;
            //
            // viewAddRectangle
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(378, 309);
            this.Controls.Add(this.tbAddRectStatus);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbRectangleName);
            this.Controls.Add(this.lblRectName);
            this.Controls.Add(this.grpDetails);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.hlpFile.SetHelpKeyword(this, "2133");
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(384, 335);
            this.Name = "viewAddRectangle";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Add Rectangle Section";
            this.Load += new EventHandler(this.viewAddRectangle_Load);
            this.grpDetails.ResumeLayout(false);
            ((ISupportInitialize)(this.flxDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
