/*
 * Displays and edits one fswLocation as a user control with an eight-row grid. Rows 1–3 hold
 * Cartesian values and rows 5–7 hold polar values, under merged headers in rows 0 and 4. Column 0
 * holds labels, column 1 the unit and column 2 the value, and a drop-down picks the reference
 * point. The constructor lays out the grid and fills it through UpdateReferences and UpdateData.
 * Grid events keep selection off labels and headers, offer a unit list per row, and push edited
 * values into the location object; the drop-down rejects choices that CheckCircular refuses.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.C1Preview;

namespace Flaresim
{
    /// <summary>
    /// Location view; displayed on the component forms to collect and show a 
    /// location in space. Form is not intended to be resized or moved around.
    /// </summary>
    public class viewLocation : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Location being edited; every handler reads from and writes to it, so it must be set
        /// before UpdateReferences and UpdateData run in the constructor.
        /// </summary>
        private fswLocation _locObj;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpLocation;
        private C1.Win.C1FlexGrid.C1FlexGrid flxLocation;
        private System.Windows.Forms.ComboBox sbRelativePoint;
        private System.Windows.Forms.Label lblRelative;

        /// <summary>
        /// Initialize form with location object
        /// </summary>
        public viewLocation(fswLocation Location)
        {
            // Required to support Windows Form Designer
            InitializeComponent();

            _locObj = Location;

            grids.UpdateSize(flxLocation, false);
            flxLocation.Rows[0].AllowMerging = true;
            // create the header for Cartesian coordinates
            CellRange range = flxLocation.GetCellRange(0, 0, 0, 2);
            range.Data = "Cartesian Coordinates";
            flxLocation.Rows[0].Style = grids.HeaderStyle;
            flxLocation[1, 0] = "Northing";
            flxLocation[2, 0] = "Easting";
            flxLocation[3, 0] = "Elevation";
            
            // Create the header for polar coordinates
            flxLocation.Rows[4].AllowMerging = true;
            range = flxLocation.GetCellRange(4, 0, 4, 2);
            range.Data = "Polar Coordinates";
            flxLocation.Rows[4].Style = grids.HeaderStyle;
            flxLocation[5, 0] = "Radius";
            flxLocation[6, 0] = "Angle To Horizontal";
            flxLocation[7, 0] = "Angle From North";
            // Starts on the Northing unit cell, the first cell the selection handler permits.
            flxLocation.Select(1, 1);
            flxLocation.Styles.Focus.BackColor = grids.FocusStyle.BackColor;
            sbRelativePoint.ForeColor = globals.TextColor.UserDefined;

            this.UpdateReferences();
            this.UpdateData();
        }
        private void flxLocation_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // With cell selection mode the new range is a single cell, so checking r1 is enough to
            // keep header rows 0 and 4 and label column 0 unselectable.
            CellRange range = e.NewRange;
            if (range.ContainsCol(0))
            {
                e.Cancel = true;
            }
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 4)
            {
                e.Cancel = true;
            }
        }

        private void flxLocation_BeforeEdit(object sender, RowColEventArgs e)
        {
            // The unit list is set just before the editor opens, so each row offers only units of
            // its own quantity; length for rows 1, 2, 3 and 5, plane angle for rows 6 and 7.
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 5:
                        flxLocation.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    case 6:
                    case 7:
                        flxLocation.Cols[1].ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
                        break;
                    default:
                        // Any other row, such as a header, gets no editor and an empty list.
                        e.Cancel = true;
                        flxLocation.Cols[1].ComboList = "";
                        break;
                }
            }
        }

        private void flxLocation_AfterEdit(object sender, RowColEventArgs e)
        {
            // Column 2 holds a value: the row's chosen unit is saved first because UpdateData
            // resets every unit cell to the interface unit. For example, entering 10 with "ft" on
            // a row stores 10 ft through ValidateUnitValue. UpdateData then redraws all rows in
            // interface units, and the next lines restore "ft" and reshow that row in it.
            fswFlaresim.LastFocus = this.flxLocation;
            if(e.Col == 2)
            {
                // save the value
                string unit = flxLocation[e.Row, 1].ToString();

                dimnumber v;
                switch (e.Row)
                {
                    case 1:
                        _locObj.X.ValidateUnitValue(flxLocation[1, 2].ToString(), flxLocation[1, 1].ToString(), true);
                        v = _locObj.X;
                        break;
                    case 2:
                        _locObj.Y.ValidateUnitValue(flxLocation[2, 2].ToString(), flxLocation[2, 1].ToString(), true);
                        v = _locObj.Y;
                        break;
                    case 3:
                        _locObj.Z.ValidateUnitValue(flxLocation[3, 2].ToString(), flxLocation[3, 1].ToString(), true);
                        v = _locObj.Z;
                        break;
                    case 5:
                        _locObj.Radius.ValidateUnitValue(flxLocation[5, 2].ToString(), flxLocation[5, 1].ToString(), true);
                        v = _locObj.Radius;
                        break;
                    case 6:
                        _locObj.Theta1.ValidateUnitValue(flxLocation[6, 2].ToString(), flxLocation[6, 1].ToString(), true);
                        v = _locObj.Theta1;
                        break;
                    case 7:
                        _locObj.Theta2.ValidateUnitValue(flxLocation[7, 2].ToString(), flxLocation[7, 1].ToString(), true);
                        v = _locObj.Theta2;
                        break;
                    default:
                        v = null;
                        break;
                }
                UpdateData();
                flxLocation[e.Row, 1] = unit;
                if (v != null)
                {
                    grids.UpdateValue(flxLocation, e.Row, 2, v, unit, "sigfig");
                }
            }
            else if (e.Col == 1)
            {
                // A changed unit does not touch the stored value; it only redraws column 2 from
                // the object in the newly chosen unit.
                switch (e.Row)
                {
                    case 1:
                        flxLocation[1, 2] = _locObj.X.GetValueWithFormat(flxLocation[1, 1].ToString(), "sigfig");
                        break;
                    case 2:
                        flxLocation[2, 2] = _locObj.Y.GetValueWithFormat(flxLocation[2, 1].ToString(), "sigfig");
                        break;
                    case 3:
                        flxLocation[3, 2] = _locObj.Z.GetValueWithFormat(flxLocation[3, 1].ToString(), "sigfig");
                        break;
                    case 5:
                        flxLocation[5, 2] = _locObj.Radius.GetValueWithFormat(flxLocation[5, 1].ToString(), "sigfig");
                        break;
                    case 6:
                        flxLocation[6, 2] = _locObj.Theta1.GetValueWithFormat(flxLocation[6, 1].ToString(), "sigfig");
                        break;
                    case 7:
                        flxLocation[7, 2] = _locObj.Theta2.GetValueWithFormat(flxLocation[7, 1].ToString(), "sigfig");
                        break;
                }
            }
        }
        
        /// <summary>
        /// Update the combo boxes for possible reference points.
        /// </summary>
        /// <remarks>
        /// This should be called before the form is shown.
        /// </remarks>
        public void UpdateReferences()
        {
            // Refills the drop-down choices; a null reference point shows as blank text.
            _locObj.ReferencePointString.SetChoicesForComboBox(sbRelativePoint);
            if (_locObj.ReferencePoint == null)
            {
                sbRelativePoint.Text = "";
            }
            else
            {
                sbRelativePoint.Text = _locObj.ReferencePoint.Name;
            }
        }
        
        /// <summary>
        /// Update the location data display; call before displaying form.
        /// </summary>
        public void UpdateData()
        {
            // All unit cells return to the interface units, discarding any per-row unit the user
            // picked, and every value is redrawn in them.
            unitmanagermain unitmanager = fswFlaresim.UnitMgr;
            
            flxLocation[1, 1] = unitmanager.Length.InterfaceUnit.Symbol;
            flxLocation[2, 1] = unitmanager.Length.InterfaceUnit.Symbol;
            flxLocation[3, 1] = unitmanager.Length.InterfaceUnit.Symbol;
            flxLocation[5, 1] = unitmanager.Length.InterfaceUnit.Symbol;
            flxLocation[6, 1] = unitmanager.PlaneAngle.InterfaceUnit.Symbol;
            flxLocation[7, 1] = unitmanager.PlaneAngle.InterfaceUnit.Symbol;
            grids.UpdateValue(flxLocation, 1, 2, _locObj.X, flxLocation[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxLocation, 2, 2, _locObj.Y, flxLocation[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxLocation, 3, 2, _locObj.Z, flxLocation[3, 1].ToString(), "sigfig");
            grids.UpdateValue(flxLocation, 5, 2, _locObj.Radius, flxLocation[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxLocation, 6, 2, _locObj.Theta1, flxLocation[6, 1].ToString(), "sigfig");
            grids.UpdateValue(flxLocation, 7, 2, _locObj.Theta2, flxLocation[7, 1].ToString(), "sigfig");
        }
        
        private void sbRelativePoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting Text, here or in UpdateReferences, can raise this event again; the
            // comparison with the stored string stops those programmatic resets from being
            // validated a second time.
            if (sbRelativePoint.Text != _locObj.ReferencePointString.Value)
            {
                fswFlaresim.LastFocus = this.sbRelativePoint;
                // A choice that CheckCircular refuses is reported and the drop-down is reset to
                // the stored value; nothing is written to the object.
                if (!_locObj.CheckCircular(this.sbRelativePoint.Text))
                {
                    System.Windows.Forms.MessageBox.Show("Error. Cannot use this location; a circular reference would be created.", "Error", System.Windows.Forms.MessageBoxButtons.OK);
                    this.sbRelativePoint.Text = _locObj.ReferencePointString.Value;
                    return;
                }
                // Only a changed, non-circular choice is stored on the location.
                _locObj.ReferencePointString.ValidateString(this.sbRelativePoint.Text, true);
           }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has eight rows to match the row indices 0–7 used by every handler, and its
        /// column layout is loaded from the resource string.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewLocation));
            this.grpLocation = new System.Windows.Forms.GroupBox();
            this.sbRelativePoint = new System.Windows.Forms.ComboBox();
            this.lblRelative = new System.Windows.Forms.Label();
            this.flxLocation = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxLocation)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLocation
            // 
            this.grpLocation.Controls.Add(this.sbRelativePoint);
            this.grpLocation.Controls.Add(this.lblRelative);
            this.grpLocation.Controls.Add(this.flxLocation);
            this.grpLocation.Location = new System.Drawing.Point(4, 4);
            this.grpLocation.Name = "grpLocation";
            this.grpLocation.Size = new System.Drawing.Size(364, 188);
            this.grpLocation.TabIndex = 0;
            this.grpLocation.TabStop = false;
            this.grpLocation.Text = "Location";
            // 
            // sbRelativePoint
            // 
            this.sbRelativePoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sbRelativePoint.FormattingEnabled = true;
            this.sbRelativePoint.Location = new System.Drawing.Point(98, 15);
            this.sbRelativePoint.Name = "sbRelativePoint";
            this.sbRelativePoint.Size = new System.Drawing.Size(260, 21);
            this.sbRelativePoint.TabIndex = 5;
            this.sbRelativePoint.SelectedIndexChanged += new System.EventHandler(this.sbRelativePoint_SelectedIndexChanged);
            // 
            // lblRelative
            // 
            this.lblRelative.AutoSize = true;
            this.lblRelative.Location = new System.Drawing.Point(6, 18);
            this.lblRelative.Name = "lblRelative";
            this.lblRelative.Size = new System.Drawing.Size(62, 13);
            this.lblRelative.TabIndex = 4;
            this.lblRelative.Text = "Relative To";
            // 
            // flxLocation
            // 
            this.flxLocation.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxLocation.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxLocation.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxLocation.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxLocation.ColumnInfo = resources.GetString("flxLocation.ColumnInfo");
            this.flxLocation.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxLocation.Location = new System.Drawing.Point(6, 46);
            this.flxLocation.Name = "flxLocation";
            this.flxLocation.Rows.Count = 8;
            this.flxLocation.Rows.DefaultSize = 17;
            this.flxLocation.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxLocation.Size = new System.Drawing.Size(352, 139);
            this.flxLocation.TabIndex = 3;
            this.flxLocation.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxLocation_BeforeSelChange);
            this.flxLocation.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxLocation_AfterEdit);
            this.flxLocation.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxLocation_BeforeEdit);
            // 
            // viewLocation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.grpLocation);
            this.Name = "viewLocation";
            this.Size = new System.Drawing.Size(374, 200);
            this.grpLocation.ResumeLayout(false);
            this.grpLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxLocation)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
