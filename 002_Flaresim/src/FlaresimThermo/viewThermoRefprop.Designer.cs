namespace Flaresim.FlaresimThermo
{
    partial class viewThermoRefprop
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpResults = new System.Windows.Forms.GroupBox();
            this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
            this.grpResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
            this.SuspendLayout();
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.flxOptions);
            this.grpOptions.Location = new System.Drawing.Point(8, 8);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(420, 100);
            this.grpOptions.TabIndex = 0;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            // 
            // flxOptions
            // 
            this.flxOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxOptions.Location = new System.Drawing.Point(8, 18);
            this.flxOptions.Name = "flxOptions";
            this.flxOptions.Rows.DefaultSize = 17;
            this.flxOptions.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxOptions.Size = new System.Drawing.Size(404, 74);
            this.flxOptions.TabIndex = 0;
            // 
            // grpResults
            // 
            this.grpResults.Controls.Add(this.flxResults);
            this.grpResults.Location = new System.Drawing.Point(8, 114);
            this.grpResults.Name = "grpResults";
            this.grpResults.Size = new System.Drawing.Size(420, 82);
            this.grpResults.TabIndex = 1;
            this.grpResults.TabStop = false;
            this.grpResults.Text = "Results";
            // 
            // flxResults
            // 
            this.flxResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxResults.Location = new System.Drawing.Point(8, 18);
            this.flxResults.Name = "flxResults";
            this.flxResults.Rows.DefaultSize = 17;
            this.flxResults.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxResults.Size = new System.Drawing.Size(404, 56);
            this.flxResults.TabIndex = 0;
            // 
            // viewThermoRefprop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.grpResults);
            this.Name = "viewThermoRefprop";
            this.Size = new System.Drawing.Size(436, 204);
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
            this.grpResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpOptions;
        private C1.Win.C1FlexGrid.C1FlexGrid flxOptions;
        private System.Windows.Forms.GroupBox grpResults;
        private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
    }
}
