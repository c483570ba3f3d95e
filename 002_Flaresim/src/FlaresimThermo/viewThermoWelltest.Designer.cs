using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1FlexGrid;

namespace Flaresim.FlaresimThermo
{
    partial class viewThermoWelltest
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewThermoWelltest));
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
            this.grpOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpOptions
            // 
            this.grpOptions.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.grpOptions.Controls.Add(this.flxOptions);
            this.grpOptions.Location = new System.Drawing.Point(9, 11);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(412, 130);
            this.grpOptions.TabIndex = 8;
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
            this.flxOptions.Location = new System.Drawing.Point(10, 20);
            this.flxOptions.Name = "flxOptions";
            this.flxOptions.Rows.Count = 5;
            this.flxOptions.Rows.DefaultSize = 17;
            this.flxOptions.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxOptions.Size = new System.Drawing.Size(352, 88);
            this.flxOptions.TabIndex = 4;
            this.flxOptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOptions_BeforeSelChange);
            this.flxOptions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_BeforeEdit);
            this.flxOptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_AfterEdit);
            // 
            // viewThermoWelltest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpOptions);
            this.Name = "viewThermoWelltest";
            this.Size = new System.Drawing.Size(430, 264);
            this.Load += new System.EventHandler(this.viewThermoWelltest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpOptions;
        private C1.Win.C1FlexGrid.C1FlexGrid flxOptions;
    }
}
