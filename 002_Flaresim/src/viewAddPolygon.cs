/*
 * Shows a modal dialog for entering a new polygon's name, vertex count, radius, centre location
 * and two orientation angles. The dialog edits a single fswNewPolygon directly. On load, a
 * three-column grid gets label, unit and value columns under three merged header rows. Grid edit
 * events check each typed value against the polygon and show it again in the chosen unit.
 * UpdateStatus enables OK only while the polygon reports it is ready, and OK and Cancel just set
 * DialogResult for the caller to act on.
 */
using System;
using System.Windows.Forms;
using Flaresim.ErrorHandling;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    public class viewAddPolygon : System.Windows.Forms.Form
    {
        #region members
        /// <summary>
        /// The polygon being edited, supplied by the caller. Validated values are written straight
        /// into it, and Cancel does not roll them back.
        /// </summary>
        private fswNewPolygon _thePoly;
        #endregion

        #region Designer controls
        private System.Windows.Forms.TextBox tbAddPolyStatus;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.TextBox tbPolygonName;
        private System.Windows.Forms.Label lblPolyName;
        private System.Windows.Forms.GroupBox grpDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDetails;
        private System.ComponentModel.IContainer components;  // Required for designer
        private System.Windows.Forms.HelpProvider hlpFile;    // Required for F1 context-sensitive help
        #endregion
        #region constructor
        /// <summary>
        /// The polygon must be non-null, because the Load handler reads it at once through
        /// UpdateData and UpdateStatus.
        /// </summary>
        public viewAddPolygon(fswNewPolygon ThePoly)
        {
            InitializeComponent();
            _thePoly = ThePoly;
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "2312");
        }
        #endregion
        #region Event-handling
        private void viewAddPolygon_Load(object sender, EventArgs e)
        {
            grids.UpdateSize(flxDetails, false);
            //
            //Polygon Dimensions
            //
            flxDetails.Rows[0].AllowMerging = true;
            // All three cells of the header row get the same text so that the row's AllowMerging,
            // together with the grid's RestrictCols merge mode, shows them as one merged cell.
            CellRange polygonDimensionsRange = flxDetails.GetCellRange(0, 0, 0, 2);
            polygonDimensionsRange.Data = "Polygon Dimensions";
            flxDetails.Rows[0].Style = grids.HeaderStyle;
            flxDetails[1, 0] = "Number of Vertices";
            flxDetails[2, 0] = "Radius";
            //
            //Centre Point Location
            //
            flxDetails.Rows[3].AllowMerging = true;
            CellRange locationRange = flxDetails.GetCellRange(3, 0, 3, 2);
            locationRange.Data = "Centre Point Location";
            flxDetails.Rows[3].Style = grids.HeaderStyle;
            flxDetails[4, 0] = "Northing";
            flxDetails[5, 0] = "Easting";
            flxDetails[6, 0] = "Elevation";

            //
            //Polygon Orientation
            //
            flxDetails.Rows[7].AllowMerging = true;
            CellRange orientationRange = flxDetails.GetCellRange(7, 0, 7, 2);
            orientationRange.Data = "Orientation";
            flxDetails.Rows[7].Style = grids.HeaderStyle;
            flxDetails[8, 0] = "Angle to North";
            flxDetails[9, 0] = "Angle to Horizontal";

            // Puts the cursor on the vertex-count value at first, since the selection handler
            // rejects the label column and the header rows.
            flxDetails.Select(1, 2);
            UpdateData();
            UpdateStatus();
        }
        /// <summary>
        /// Stops the user from selecting labels or headers. A range is cancelled if it covers
        /// column 0 or if its top row is 0, 3 or 7. For example, clicking (3,1) is cancelled, while
        /// a drag from (2,1) to (4,2) is allowed because only the top row is checked.
        /// </summary>
        private void flxDetails_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange NewRange = e.NewRange;
            if (NewRange.ContainsCol(0)) { e.Cancel = true; }
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 3 || e.NewRange.r1 == 7) e.Cancel = true; ;
        }
        /// <summary>
        /// Column 1 shares one ComboList for every row, so the list is swapped in before each edit
        /// to match the row's kind of quantity. Row 1 (vertex count) has no unit, so editing it is
        /// cancelled along with any other row not listed.
        /// </summary>
        private void flxDetails_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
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
                        flxDetails.Cols[1].ComboList = "";  //remove option 
                        break;
                }

            }
            else
            {
                if (e.Col == 2)
                {
                    // Clearing the list makes the value column a plain text editor, not a
                    // drop-down.
                    flxDetails.Cols[2].ComboList = "";  //remove option 
                }
            }
        }
        /// <summary>
        /// Handles both a typed value and a changed unit. In column 2, the text is validated
        /// against the unit symbol beside it and stored in the polygon, and then the cell is
        /// redrawn from the stored value. In column 1, nothing is stored; the existing value is
        /// just redrawn in the newly chosen unit. For example, after a new unit is picked in (4,1),
        /// cell (4,2) shows Northing converted to that unit with "sigfig" formatting.
        /// </summary>
        private void flxDetails_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxDetails;
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // The vertex count is an integer with no unit, so it uses the integer
                            // validator and not the unit-value one.
                            _thePoly.NumVertices.ValidateInt(flxDetails[1, 2].ToString(), true);
                            grids.UpdateInt(flxDetails, 1, 2, _thePoly.NumVertices);
                            break;
                        case 2:
                            _thePoly.Radius.ValidateUnitValue(flxDetails[2, 2].ToString(), flxDetails[2, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 2, 2, _thePoly.Radius, flxDetails[2, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            _thePoly.Northing.ValidateUnitValue(flxDetails[4, 2].ToString(), flxDetails[4, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 4, 2, _thePoly.Northing, flxDetails[4, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            _thePoly.Easting.ValidateUnitValue(flxDetails[5, 2].ToString(), flxDetails[5, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 5, 2, _thePoly.Easting, flxDetails[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            _thePoly.Elevation.ValidateUnitValue(flxDetails[6, 2].ToString(), flxDetails[6, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 6, 2, _thePoly.Elevation, flxDetails[6, 1].ToString(), "sigfig");
                            break;
                        case 8:
                            _thePoly.Theta1.ValidateUnitValue(flxDetails[8, 2].ToString(), flxDetails[8, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 8, 2, _thePoly.Theta1, flxDetails[8, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            _thePoly.Theta2.ValidateUnitValue(flxDetails[9, 2].ToString(), flxDetails[9, 1].ToString(), true);
                            grids.UpdateValue(flxDetails, 9, 2, _thePoly.Theta2, flxDetails[9, 1].ToString(), "sigfig");
                            break;
                    }
                }
                else
                {
                    if (e.Col == 1)
                    {
                        switch (e.Row)
                        {
                            case 2:
                                grids.UpdateValue(flxDetails, 2, 2, _thePoly.Radius, flxDetails[2, 1].ToString(), "sigfig");
                                break;
                            case 4:
                                grids.UpdateValue(flxDetails, 4, 2, _thePoly.Northing, flxDetails[4, 1].ToString(), "sigfig");
                                break;
                            case 5:
                                grids.UpdateValue(flxDetails, 5, 2, _thePoly.Easting, flxDetails[5, 1].ToString(), "sigfig");
                                break;
                            case 6:
                                grids.UpdateValue(flxDetails, 6, 2, _thePoly.Elevation, flxDetails[6, 1].ToString(), "sigfig");
                                break;
                            case 8:
                                grids.UpdateValue(flxDetails, 8, 2, _thePoly.Theta1, flxDetails[8, 1].ToString(), "sigfig");
                                break;
                            case 9:
                                grids.UpdateValue(flxDetails, 9, 2, _thePoly.Theta2, flxDetails[9, 1].ToString(), "sigfig");
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure with the handler's name so the source of the error is kept.
                throw new fsexFlaresimException("flxDetails_AfterEdit:", ex);
            }

        }

        #endregion
        #region Methods
        /// <summary>
        /// Fills the grid from the polygon. The unit symbols must be written before the values,
        /// because each UpdateValue call reads its unit from column 1 of the same row.
        /// </summary>
        public void UpdateData()
        {
            tbPolygonName.Text = _thePoly.Name;
            unitmanagermain theunits = fswFlaresim.UnitMgr;
            // The vertex count has no unit, so its unit cell is left blank.
            flxDetails[1, 1] = "";
            flxDetails[2, 1] = theunits.Length.InterfaceUnit.Symbol;
            flxDetails[4, 1] = theunits.Length.InterfaceUnit.Symbol;
            flxDetails[5, 1] = theunits.Length.InterfaceUnit.Symbol;
            flxDetails[6, 1] = theunits.Length.InterfaceUnit.Symbol;
            flxDetails[8, 1] = theunits.PlaneAngle.InterfaceUnit.Symbol;
            flxDetails[9, 1] = theunits.PlaneAngle.InterfaceUnit.Symbol;

            grids.UpdateInt(flxDetails, 1, 2, _thePoly.NumVertices);
            grids.UpdateValue(flxDetails, 2, 2, _thePoly.Radius, flxDetails[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 4, 2, _thePoly.Northing, flxDetails[4, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 5, 2, _thePoly.Easting, flxDetails[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 6, 2, _thePoly.Elevation, flxDetails[6, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 8, 2, _thePoly.Theta1, flxDetails[8, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDetails, 9, 2, _thePoly.Theta2, flxDetails[9, 1].ToString(), "sigfig");
        }

        /// <summary>
        /// Called once on load, so the OK button reflects the polygon's state when the dialog
        /// opens.
        /// </summary>
        public void UpdateStatus()
        {
            if (_thePoly.IsReady())
            {
                tbAddPolyStatus.BackColor = globals.CompleteBackColour;
                tbAddPolyStatus.Text = globals.CompleteText;
                btnOk.Enabled = true;
            }
            else
            {
                tbAddPolyStatus.BackColor = globals.InCompleteBackColour;
                tbAddPolyStatus.Text = globals.InCompleteText;
                btnOk.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// The name is read back after SetName so the box shows whatever name the polygon actually
        /// holds.
        /// </summary>
        private void tbPolygonName_Leave(object sender, EventArgs e)
        {
            _thePoly.SetName(tbPolygonName.Text);
            tbPolygonName.Text = _thePoly.Name;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes the dialog and returns
            // this value to the caller.
            DialogResult = DialogResult.Cancel;

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        #region Windows-created sections
        /// <summary>
        /// Disposes designer-created components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Dialog designer generated code
        /// <summary>
        /// Builds the controls. The grid has ten rows and no fixed rows, so the header look comes
        /// only from row styles set at load. Its column layout comes from a resource string, and
        /// the selection and edit handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewAddPolygon));
            this.tbAddPolyStatus = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbPolygonName = new System.Windows.Forms.TextBox();
            this.lblPolyName = new System.Windows.Forms.Label();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.flxDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // tbAddPolyStatus
            // 
            this.tbAddPolyStatus.Location = new System.Drawing.Point(2, 247);
            this.tbAddPolyStatus.Name = "tbAddPolyStatus";
            this.tbAddPolyStatus.ReadOnly = true;
            this.tbAddPolyStatus.Size = new System.Drawing.Size(364, 20);
            this.tbAddPolyStatus.TabIndex = 26;
            this.tbAddPolyStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(248, 274);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(118, 28);
            this.btnOk.TabIndex = 25;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(2, 274);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(118, 28);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbPolygonName
            // 
            this.tbPolygonName.Location = new System.Drawing.Point(53, 10);
            this.tbPolygonName.Name = "tbPolygonName";
            this.tbPolygonName.Size = new System.Drawing.Size(310, 20);
            this.tbPolygonName.TabIndex = 23;
            this.tbPolygonName.Leave += new System.EventHandler(this.tbPolygonName_Leave);
            // 
            // lblPolyName
            // 
            this.lblPolyName.AutoSize = true;
            this.lblPolyName.Location = new System.Drawing.Point(5, 12);
            this.lblPolyName.Name = "lblPolyName";
            this.lblPolyName.Size = new System.Drawing.Size(35, 13);
            this.lblPolyName.TabIndex = 22;
            this.lblPolyName.Text = "Name";
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.flxDetails);
            this.grpDetails.Location = new System.Drawing.Point(2, 42);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(364, 199);
            this.grpDetails.TabIndex = 21;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Section Details";
            // 
            // flxDetails
            // 
            this.flxDetails.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDetails.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxDetails.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDetails.ColumnInfo = resources.GetString("flxDetails.ColumnInfo");
            this.flxDetails.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxDetails.Location = new System.Drawing.Point(6, 18);
            this.flxDetails.Name = "flxDetails";
            this.flxDetails.Rows.Count = 10;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.Rows.Fixed = 0;
            this.flxDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDetails.Size = new System.Drawing.Size(352, 172);
            this.flxDetails.TabIndex = 14;
            this.flxDetails.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_AfterEdit);
            this.flxDetails.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_BeforeEdit);
            // 
            // viewAddPolygon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 309);
            this.Controls.Add(this.tbAddPolyStatus);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbPolygonName);
            this.Controls.Add(this.lblPolyName);
            this.Controls.Add(this.grpDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpFile.SetHelpKeyword(this, "2312");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = Flaresim.globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(374, 335);
            this.Name = "viewAddPolygon";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Add Polygon";
            this.Load += new System.EventHandler(this.viewAddPolygon_Load);
            this.grpDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
