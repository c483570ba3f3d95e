/*
 * Shows the two Flaresim thermo options as a three-row grid: a merged header in row 0, labels in
 * column 0 and Yes/No values in column 2. Selection is blocked on the header row and on columns 0
 * and 1. Editing is allowed only in rows 1 and 2 of column 2, through a Yes/No combo list. After
 * an edit, the cell text is validated into the matching boolvalue on the thermo object and the
 * cell is redrawn from it. UpdateData does the same redraw for both rows when the thermo object
 * refreshes its view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim.FlaresimThermo
{
    public class viewThermoFlaresim : System.Windows.Forms.UserControl
    {
        #region fields

        /// <summary>
        /// Source and target of both options; the constructor sets it once, and the load handler
        /// and every edit read it.
        /// </summary>
        private thermoFlaresim _thermoObj = null;

        private IContainer components;

        private GroupBox grpOptions;
        private C1FlexGrid flxOptions;
        #endregion fields

        public viewThermoFlaresim(thermoFlaresim TheThermoObj)
        {
            InitializeComponent();
            _thermoObj = TheThermoObj;
        }

        private void viewThermoFlaresim_Load(object sender, EventArgs e)
        {
            grids.UpdateSize(flxOptions, 3, false);
            flxOptions.Rows[0].AllowMerging = true;

            // Row 0 is merged across all three columns to hold a single title, which is why row
            // merging is enabled just above.
            CellRange tmpRng = flxOptions.GetCellRange(0, 0, 0, 2);
            tmpRng.Data = string.Format("Options for {0} method", _thermoObj.MethodName);
            flxOptions.Rows[0].Style = grids.HeaderStyle;

            flxOptions[1, 0] = "Correct Temperatures";
            flxOptions[2, 0] = "Use RK Z Factor";

            UpdateData();
        }

        private void flxOptions_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Cancelling here stops the cursor landing on labels, the middle column or the header,
            // so only value cells can become current.
            if ((e.NewRange.ContainsCol(0)) || (e.NewRange.ContainsCol(1)))
                e.Cancel = true;
            if (e.NewRange.r1 == 0) e.Cancel = true;
        }

        private void flxOptions_BeforeEdit(object sender, RowColEventArgs e)
        {
            switch (e.Col)
            {
                case 2:
                    {
                        switch (e.Row)
                        {
                            // Only the two option rows get the Yes/No list. Any other row in
                            // column 2 is refused, and its list is cleared so a stale list is not
                            // offered.
                            case 1:
                            case 2:
                                {
                                    flxOptions.Cols[2].ComboList = "Yes|No";
                                    break;
                                }
                            default:
                                {
                                    e.Cancel = true;
                                    flxOptions.Cols[2].ComboList = "";
                                    break;
                                }
                        }
                        break;
                    }
            }
        }

        private void flxOptions_AfterEdit(object sender, RowColEventArgs e)
        {
            fswFlaresim.LastFocus = flxOptions;
            switch (e.Col)
            {
                case 2:
                    {
                        switch (e.Row)
                        {
                            case 1:
                                {
                                    // The text just entered is validated into the option, then the
                                    // cell is redrawn from the option so it shows the value
                                    // actually kept.
                                    _thermoObj.UseTempCorrection.ValidateBoolValue(this.flxOptions[1, 2].ToString());
                                    grids.UpdateYesNo(flxOptions, 1, 2, _thermoObj.UseTempCorrection);
                                    break;
                                }
                            case 2:
                                {
                                    _thermoObj.RKZFactor.ValidateBoolValue(this.flxOptions[2, 2].ToString());
                                    grids.UpdateYesNo(flxOptions, 2, 2, _thermoObj.RKZFactor);
                                    break;
                                }
                        }
                        break;
                    }
            }
        }

        public void UpdateData()
        {
            // These row and column indices must match the labels written in the load handler.
            grids.UpdateYesNo(flxOptions, 1, 2, _thermoObj.UseTempCorrection);
            grids.UpdateYesNo(flxOptions, 2, 2, _thermoObj.RKZFactor);

        }

#region Designer file
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewThermoFlaresim));
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // grpOptions
            // 
            this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOptions.Controls.Add(this.flxOptions);
            this.grpOptions.Location = new System.Drawing.Point(4, 4);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(412, 90);
            this.grpOptions.TabIndex = 0x7;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            // 
            // flxOptions
            // 
            this.flxOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxOptions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxOptions.ColumnInfo = resources.GetString("flxOptions.ColumnInfo");
            this.flxOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxOptions.Location = new System.Drawing.Point(0xa, 0x14);
            this.flxOptions.Name = "flxOptions";
            this.flxOptions.Rows.Count = 3;
            this.flxOptions.Rows.DefaultSize = 17;
            this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxOptions.Size = new System.Drawing.Size(352, 53);
            this.flxOptions.TabIndex = 0x4;
            this.flxOptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOptions_BeforeSelChange);
            this.flxOptions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_BeforeEdit);
            this.flxOptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_AfterEdit);
            // 
            // viewThermoFlaresim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpOptions);
            this.Name = "viewThermoFlaresim";
            this.Size = new System.Drawing.Size(430, 264);
            this.Load += new System.EventHandler(this.viewThermoFlaresim_Load);
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
            this.ResumeLayout(false);

        }
#endregion
    }
}
