/*
 * Tool window for editing the zoom extents of one isopleth plot: a minimum and maximum for each of
 * two axes. SetIsopleth binds it to a viewIsopleth2 and an isopleth index, fetches that index's
 * plot axes from the object through IIsopleth, labels rows 1-4 with the axis titles and fills the
 * grid. Grid column 1 holds the length unit and column 2 the value; edits are written into the
 * plot axes, not the object-level axes. Apply redraws, Reset copies the object-level axes back,
 * Update Grid copies the plot axes up to the object and clears its results, and Update All copies
 * them to the other isopleth indices. SetIsopleth must run before UpdateData or any edit, since
 * those use _axis1 and _axis2.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Zoom extents for a 3D flare radiation or a 2D view lines view.
    /// </summary>
    public class viewIsoZoom2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Object whose isopleths are shown; it is cast to IIsopleth wherever axes are needed.
        /// </summary>
        private fswObj _curObj = null;
        /// <summary>
        /// Per-isopleth plot axes for _curIsoIndex; grid edits change these, and they are separate
        /// from ISO.Axis1 and ISO.Axis2.
        /// </summary>
        private fswGridAxis _axis1 = null;
        private fswGridAxis _axis2 = null;

        private viewIsopleth2 _isoView;
        /// <summary>
        /// Snapshot of the object-level axis limits, refreshed by UpdateZoomMinMax.
        /// </summary>
        private double _min1;
        private double _max1;
        private double _min2;
        private double _max2;
        /// <summary>
        /// Isopleth index used to fetch the plot axes; btnUpdateAll skips it.
        /// </summary>
        private int _curIsoIndex;
        private string _isoTypeString;
        private System.ComponentModel.IContainer components;
        private C1.Win.C1FlexGrid.C1FlexGrid flxZoomExtents;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnUpdateGrid;
        private System.Windows.Forms.Button btnUpdateAll;
        private System.Windows.Forms.HelpProvider hlpFile;


        public viewIsoZoom2()
        {
            InitializeComponent();
            // Set up help path **************************
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            // Help topic shown for this window.
            hlpFile.SetHelpKeyword(this, "2601");
            //*********************************************
        }

        private void viewIsoZoom_Load(object sender, System.EventArgs e)
        {
            // Row 0 is merged across columns 0-2 into one title, and column 0 holds row labels;
            // SetIsopleth later replaces the plain Min/Max labels with axis titles.
            grids.UpdateSize(flxZoomExtents, false);
            // Set up rows and columns headers
            flxZoomExtents.Rows[0].AllowMerging = true;
            CellRange rng = flxZoomExtents.GetCellRange(0, 0, 0, 2);
            rng.Data = "Zoom Extents";
            flxZoomExtents.Rows[0].Style = grids.HeaderStyle;

            flxZoomExtents[1, 0] = "Min";
            flxZoomExtents[2, 0] = "Max";
            flxZoomExtents[3, 0] = "Min";
            flxZoomExtents[4, 0] = "Max";

            // Start on the first editable cell, outside the header row and column.
            flxZoomExtents.Select(1, 1);
        }

        public void SetIsopleth(viewIsopleth2 IsoView, int IsoIndex)
        {
            _isoView = IsoView;
            _curObj = _isoView.TheObj;
            _curIsoIndex = IsoIndex;
            _isoTypeString = _isoView.Description;
            IIsopleth ISO;
            ISO = (IIsopleth)_curObj;

            // Fetched before the labels and UpdateData below, which read their titles and values.
            _axis1 = ISO.GetPlotAxis1(_curIsoIndex);
            _axis2 = ISO.GetPlotAxis2(_curIsoIndex);

            this.Text = "Zoom - " + _curObj.Name + ":" + _isoTypeString;

            // Show inside PositionWindow can raise Load, which writes plain Min/Max labels, so the
            // axis titles are written after it.
            PositionWindow();
            flxZoomExtents[1, 0] = _axis1.Title + " Min";
            flxZoomExtents[2, 0] = _axis1.Title + " Max";
            flxZoomExtents[3, 0] = _axis2.Title + " Min";
            flxZoomExtents[4, 0] = _axis2.Title + " Max";
            UpdateZoomMinMax();
            UpdateData();
        }

        /// <summary>
        /// Make sure the form is always alongside the radiation view, or chart stream view.
        /// </summary>
        public void PositionWindow()
        {
            // Maximised owner: overlap it 10 pixels in from its corner. Otherwise place to its
            // right, or to its left if that would pass the main window's width; e.g. owner Left
            // 100, Width 600, this Width 307, main width 900 gives 701 + 307 = 1008 > 900, so X =
            // 100 - 307 - 1 = -208.
            if (_curObj != null)
            {
                System.Windows.Forms.Form frm;
                frm = (Form)_curObj.GetView();
                if (frm != null)
                {
                    // Hidden while moved, then shown at the new spot.
                    this.Hide();
                    System.Drawing.Point loc;
                    loc = new Point();
                    if (frm.WindowState == FormWindowState.Maximized)
                    {
                        loc.X = frm.Left + 10;
                        loc.Y = frm.Top + 10;
                    }
                    else
                    {
                        loc.X = frm.Left + frm.Width + 1;
                        if (loc.X + this.Width > fswFlaresim.MainWindow.Width)
                        {
                            loc.X = frm.Left - this.Width - 1;
                        }
                        loc.Y = frm.Top;
                    }
                    this.Location = loc;
                    this.Show();
                }
            }
        }

        /// <summary>
        /// Set up Display Min and Max for textboxes
        /// </summary>
        private void UpdateZoomMinMax()
        {
            if (_curObj != null)
            {
                IIsopleth FL;
                FL = (IIsopleth)_curObj;
                // Reads the object-level axes, not the zoom axes.
                _min1 = FL.Axis1.MinValue.Value;
                _max1 = FL.Axis1.MaxValue.Value;
                _min2 = FL.Axis2.MinValue.Value;
                _max2 = FL.Axis2.MaxValue.Value;
            }
        }

        public fswGridAxis Axis1
        {
            get
            {
                return _axis1;
            }
        }

        public fswGridAxis Axis2
        {
            get
            {
                return _axis2;
            }
        }

        #region Grid Events ***********************************************

        /// <summary>
        /// Make sure that we do not select a cell in the first column (headers).
        /// </summary>
        private void flxZoomExtents_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            CellRange rng = e.NewRange;
            // Either check alone cancels, so no selection may include header column 0 or header
            // row 0.
            if (rng.ContainsCol(0) == true)
            {
                e.Cancel = true;
            }
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
            }
        }

        private void flxZoomExtents_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only column 1 of rows 1-4 gets the length-unit drop-down; other rows in that column
            // refuse editing, and column 2 is left to its default editor.
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    // Min's and Max's are in Length units
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        flxZoomExtents.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    default:
                        flxZoomExtents.Cols[1].ComboList = "";
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void flxZoomExtents_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxZoomExtents;
                // A value edit is validated against the unit text in column 1 and stored into the
                // matching axis limit, then redisplayed.
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _axis1.MinValue.ValidateUnitValue(flxZoomExtents[1, 2].ToString(), flxZoomExtents[1, 1].ToString(), false);
                            grids.UpdateValue(flxZoomExtents, 1, 2, _axis1.MinValue, flxZoomExtents[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            _axis1.MaxValue.ValidateUnitValue(flxZoomExtents[2, 2].ToString(), flxZoomExtents[2, 1].ToString(), false);
                            grids.UpdateValue(flxZoomExtents, 2, 2, _axis1.MaxValue, flxZoomExtents[2, 1].ToString(), "sigfig");
                            break;
                        case 3:
                            _axis2.MinValue.ValidateUnitValue(flxZoomExtents[3, 2].ToString(), flxZoomExtents[3, 1].ToString(), false);
                            grids.UpdateValue(flxZoomExtents, 3, 2, _axis2.MinValue, flxZoomExtents[3, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            _axis2.MaxValue.ValidateUnitValue(flxZoomExtents[4, 2].ToString(), flxZoomExtents[4, 1].ToString(), false);
                            grids.UpdateValue(flxZoomExtents, 4, 2, _axis2.MaxValue, flxZoomExtents[4, 1].ToString(), "sigfig");
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            grids.UpdateValue(flxZoomExtents, 1, 2, _axis1.MinValue, flxZoomExtents[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            grids.UpdateValue(flxZoomExtents, 2, 2, _axis1.MaxValue, flxZoomExtents[2, 1].ToString(), "sigfig");
                            break;
                        case 3:
                            grids.UpdateValue(flxZoomExtents, 3, 2, _axis2.MinValue, flxZoomExtents[3, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            grids.UpdateValue(flxZoomExtents, 4, 2, _axis2.MaxValue, flxZoomExtents[4, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is wrapped with the handler name.
                throw new fsexFlaresimException("flxZoomExtents_AfterEdit:", ex);
            }
        }

        #endregion

        #region UserInterface ******************************************************

        /// <summary>
        /// Populate the grid from the global units.
        /// </summary>
        public void UpdateData()
        {
            // Resets every unit cell to the global interface length unit, discarding unit choices
            // made in the grid.
            flxZoomExtents[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxZoomExtents[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxZoomExtents[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxZoomExtents[4, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            grids.UpdateValue(flxZoomExtents, 1, 2, _axis1.MinValue, flxZoomExtents[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxZoomExtents, 2, 2, _axis1.MaxValue, flxZoomExtents[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxZoomExtents, 3, 2, _axis2.MinValue, flxZoomExtents[3, 1].ToString(), "sigfig");
            grids.UpdateValue(flxZoomExtents, 4, 2, _axis2.MaxValue, flxZoomExtents[4, 1].ToString(), "sigfig");


            // Update All only works with an object present, so it is hidden without one.
            if (_curObj != null)
            {
                btnUpdateAll.Visible = true;
            }
            else
            {
                btnUpdateAll.Visible = false;
            }
        }

        /// <summary>
        /// When we close - phone home.
        /// </summary>
        private void viewIsoZoom_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Phone home
            _isoView.DeleteIsoZoom();
        }

        /// <summary>
        /// Update the contour plot
        /// </summary>
        private void btnApply_Click(object sender, System.EventArgs e)
        {
            // Redraws using the current zoom axes.
            _isoView.UpdatePlot();
        }

        /// <summary>
        /// Reset to last plot.
        /// </summary>
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            IIsopleth ISO;
            ISO = (IIsopleth)_curObj;
            // Reset the variables
            if (ISO != null)
            {
                // Object-level extents overwrite the zoom edits before the grid and plot are
                // refreshed from them.
                _axis1.Copy(ISO.Axis1);
                _axis2.Copy(ISO.Axis2);
            }
            UpdateZoomMinMax();
            UpdateData();
            _isoView.UpdatePlot();
        }

        /// <summary>
        /// Copy the zoom extents to the object level.
        /// </summary>
        private void btnUpdateGrid_Click(object sender, System.EventArgs e)
        {
            IIsopleth ISO;
            ISO = (IIsopleth)_curObj;
            if (ISO != null)
            {
                // Zoom extents become the object's own grid extents; results are cleared because
                // they were computed on the old extents.
                ISO.Axis1.Copy(_axis1);
                ISO.Axis2.Copy(_axis2);
                _curObj.ClearResults(true);
            }
        }

        /// <summary>
        /// Update all other isopleth grids for this object
        /// </summary>
        private void btnUpdateAll_Click(object sender, EventArgs e)
        {
            IIsopleth ISO;
            ISO = (IIsopleth)_curObj;
            if (ISO != null)
            {
                // Isopleth indices 0-3; the current one is skipped because it already holds these
                // axes, and an index with no axis is passed over.
                for (int i = 0; i < 4; i++)
                {
                    if (_curIsoIndex != i)
                    {
                        fswGridAxis axis1 = ISO.GetPlotAxis1(i);
                        if (axis1 != null)
                        {
                            axis1.Copy(_axis1);
                        }
                        fswGridAxis axis2 = ISO.GetPlotAxis2(i);
                        if (axis2 != null)
                        {
                            axis2.Copy(_axis2);
                        }
                    }
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the container of components created with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a five-row grid and four buttons, wires the grid and button events, and sets the
        /// same help keyword as the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewIsoZoom2));
            this.flxZoomExtents = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnUpdateGrid = new System.Windows.Forms.Button();
            this.btnUpdateAll = new System.Windows.Forms.Button();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.flxZoomExtents)).BeginInit();
            this.SuspendLayout();
            // 
            // flxZoomExtents
            // 
            this.flxZoomExtents.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxZoomExtents.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxZoomExtents.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxZoomExtents.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxZoomExtents.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxZoomExtents.ColumnInfo = resources.GetString("flxZoomExtents.ColumnInfo");
            this.flxZoomExtents.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxZoomExtents.Location = new System.Drawing.Point(2, 4);
            this.flxZoomExtents.Name = "flxZoomExtents";
            this.flxZoomExtents.Rows.Count = 5;
            this.flxZoomExtents.Rows.DefaultSize = 17;
            this.flxZoomExtents.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxZoomExtents.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxZoomExtents.Size = new System.Drawing.Size(297, 88);
            this.flxZoomExtents.TabIndex = 2;
            this.flxZoomExtents.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxZoomExtents_BeforeSelChange);
            this.flxZoomExtents.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxZoomExtents_AfterEdit);
            this.flxZoomExtents.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxZoomExtents_BeforeEdit);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(2, 96);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(145, 26);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(154, 96);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(145, 26);
            this.btnReset.TabIndex = 4;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnUpdateGrid
            // 
            this.btnUpdateGrid.Location = new System.Drawing.Point(2, 128);
            this.btnUpdateGrid.Name = "btnUpdateGrid";
            this.btnUpdateGrid.Size = new System.Drawing.Size(297, 26);
            this.btnUpdateGrid.TabIndex = 5;
            this.btnUpdateGrid.Text = "Update Extents from Zoom";
            this.btnUpdateGrid.UseVisualStyleBackColor = true;
            this.btnUpdateGrid.Click += new System.EventHandler(this.btnUpdateGrid_Click);
            // 
            // btnUpdateAll
            // 
            this.btnUpdateAll.Location = new System.Drawing.Point(2, 160);
            this.btnUpdateAll.Name = "btnUpdateAll";
            this.btnUpdateAll.Size = new System.Drawing.Size(297, 26);
            this.btnUpdateAll.TabIndex = 6;
            this.btnUpdateAll.Text = "Update All Isopleths in this Grid";
            this.btnUpdateAll.UseVisualStyleBackColor = true;
            this.btnUpdateAll.Click += new System.EventHandler(this.btnUpdateAll_Click);
            // 
            // viewIsoZoom2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 190);
            this.Controls.Add(this.btnUpdateAll);
            this.Controls.Add(this.btnUpdateGrid);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.flxZoomExtents);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.hlpFile.SetHelpKeyword(this, "2601");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(307, 214);
            this.Name = "viewIsoZoom";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Zoom Isopleth";
            this.Load += new System.EventHandler(this.viewIsoZoom_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewIsoZoom_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.flxZoomExtents)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
