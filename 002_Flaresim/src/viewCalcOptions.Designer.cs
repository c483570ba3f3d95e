namespace Flaresim
{
    partial class viewCalcOptions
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tcOptions = new System.Windows.Forms.TabControl();
            this.tcpMethods = new System.Windows.Forms.TabPage();
            this.flxMethods = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpBuoyancy = new System.Windows.Forms.TabPage();
            this.flxBuoyancy = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpSizing = new System.Windows.Forms.TabPage();
            this.flxSizing = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpHeat = new System.Windows.Forms.TabPage();
            this.flxHeat = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpEmissions = new System.Windows.Forms.TabPage();
            this.flxEmissions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpFitting = new System.Windows.Forms.TabPage();
            this.flxFitting = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnRunFitting = new System.Windows.Forms.Button();
            this.tbStatus = new System.Windows.Forms.TextBox();
            this.tcOptions.SuspendLayout();
            this.tcpMethods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxMethods)).BeginInit();
            this.tcpBuoyancy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxBuoyancy)).BeginInit();
            this.tcpSizing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxSizing)).BeginInit();
            this.tcpHeat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxHeat)).BeginInit();
            this.tcpEmissions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxEmissions)).BeginInit();
            this.tcpFitting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFitting)).BeginInit();
            this.SuspendLayout();
            // 
            // tcOptions
            // 
            this.tcOptions.Controls.Add(this.tcpMethods);
            this.tcOptions.Controls.Add(this.tcpBuoyancy);
            this.tcOptions.Controls.Add(this.tcpSizing);
            this.tcOptions.Controls.Add(this.tcpHeat);
            this.tcOptions.Controls.Add(this.tcpEmissions);
            this.tcOptions.Controls.Add(this.tcpFitting);
            this.tcOptions.Location = new System.Drawing.Point(3, 3);
            this.tcOptions.Name = "tcOptions";
            this.tcOptions.SelectedIndex = 0;
            this.tcOptions.Size = new System.Drawing.Size(460, 430);
            this.tcOptions.TabIndex = 0;
            // 
            // tcpMethods
            // 
            this.tcpMethods.Controls.Add(this.flxMethods);
            this.tcpMethods.Location = new System.Drawing.Point(4, 22);
            this.tcpMethods.Name = "tcpMethods";
            this.tcpMethods.Size = new System.Drawing.Size(452, 404);
            this.tcpMethods.Text = "Methods";
            this.tcpMethods.UseVisualStyleBackColor = true;
            // 
            // flxMethods
            // 
            this.flxMethods.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxMethods.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxMethods.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxMethods.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxMethods.Location = new System.Drawing.Point(6, 6);
            this.flxMethods.Name = "flxMethods";
            this.flxMethods.Rows.DefaultSize = 17;
            this.flxMethods.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxMethods.Size = new System.Drawing.Size(440, 390);
            // 
            // tcpBuoyancy
            // 
            this.tcpBuoyancy.Controls.Add(this.flxBuoyancy);
            this.tcpBuoyancy.Location = new System.Drawing.Point(4, 22);
            this.tcpBuoyancy.Name = "tcpBuoyancy";
            this.tcpBuoyancy.Size = new System.Drawing.Size(452, 404);
            this.tcpBuoyancy.Text = "Buoyancy & Pressure";
            this.tcpBuoyancy.UseVisualStyleBackColor = true;
            // 
            // flxBuoyancy
            // 
            this.flxBuoyancy.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxBuoyancy.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxBuoyancy.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxBuoyancy.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxBuoyancy.Location = new System.Drawing.Point(6, 6);
            this.flxBuoyancy.Name = "flxBuoyancy";
            this.flxBuoyancy.Rows.DefaultSize = 17;
            this.flxBuoyancy.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxBuoyancy.Size = new System.Drawing.Size(440, 390);
            // 
            // tcpSizing
            // 
            this.tcpSizing.Controls.Add(this.flxSizing);
            this.tcpSizing.Location = new System.Drawing.Point(4, 22);
            this.tcpSizing.Name = "tcpSizing";
            this.tcpSizing.Size = new System.Drawing.Size(452, 404);
            this.tcpSizing.Text = "Stack Sizing";
            this.tcpSizing.UseVisualStyleBackColor = true;
            // 
            // flxSizing
            // 
            this.flxSizing.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxSizing.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxSizing.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSizing.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxSizing.Location = new System.Drawing.Point(6, 6);
            this.flxSizing.Name = "flxSizing";
            this.flxSizing.Rows.DefaultSize = 17;
            this.flxSizing.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxSizing.Size = new System.Drawing.Size(440, 390);
            // 
            // tcpHeat
            // 
            this.tcpHeat.Controls.Add(this.flxHeat);
            this.tcpHeat.Location = new System.Drawing.Point(4, 22);
            this.tcpHeat.Name = "tcpHeat";
            this.tcpHeat.Size = new System.Drawing.Size(452, 404);
            this.tcpHeat.Text = "Heat Transfer";
            this.tcpHeat.UseVisualStyleBackColor = true;
            // 
            // flxHeat
            // 
            this.flxHeat.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxHeat.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxHeat.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxHeat.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxHeat.Location = new System.Drawing.Point(6, 6);
            this.flxHeat.Name = "flxHeat";
            this.flxHeat.Rows.DefaultSize = 17;
            this.flxHeat.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxHeat.Size = new System.Drawing.Size(440, 390);
            // 
            // tcpEmissions
            // 
            this.tcpEmissions.Controls.Add(this.flxEmissions);
            this.tcpEmissions.Location = new System.Drawing.Point(4, 22);
            this.tcpEmissions.Name = "tcpEmissions";
            this.tcpEmissions.Size = new System.Drawing.Size(452, 404);
            this.tcpEmissions.Text = "Emissions";
            this.tcpEmissions.UseVisualStyleBackColor = true;
            // 
            // flxEmissions
            // 
            this.flxEmissions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxEmissions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxEmissions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxEmissions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxEmissions.Location = new System.Drawing.Point(6, 6);
            this.flxEmissions.Name = "flxEmissions";
            this.flxEmissions.Rows.DefaultSize = 17;
            this.flxEmissions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxEmissions.Size = new System.Drawing.Size(440, 390);
            // 
            // tcpFitting
            // 
            this.tcpFitting.Controls.Add(this.flxFitting);
            this.tcpFitting.Controls.Add(this.btnRunFitting);
            this.tcpFitting.Location = new System.Drawing.Point(4, 22);
            this.tcpFitting.Name = "tcpFitting";
            this.tcpFitting.Size = new System.Drawing.Size(452, 404);
            this.tcpFitting.Text = "Fitting";
            this.tcpFitting.UseVisualStyleBackColor = true;
            // 
            // flxFitting
            // 
            this.flxFitting.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxFitting.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxFitting.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxFitting.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxFitting.Location = new System.Drawing.Point(6, 6);
            this.flxFitting.Name = "flxFitting";
            this.flxFitting.Rows.DefaultSize = 17;
            this.flxFitting.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxFitting.Size = new System.Drawing.Size(440, 150);
            // 
            // btnRunFitting
            // 
            this.btnRunFitting.Location = new System.Drawing.Point(6, 162);
            this.btnRunFitting.Name = "btnRunFitting";
            this.btnRunFitting.Size = new System.Drawing.Size(160, 28);
            this.btnRunFitting.TabIndex = 1;
            this.btnRunFitting.Text = "Run Fitting Calculation";
            this.btnRunFitting.UseVisualStyleBackColor = true;
            this.btnRunFitting.Click += new System.EventHandler(this.btnRunFitting_Click);
            // 
            // tbStatus
            // 
            this.tbStatus.Location = new System.Drawing.Point(6, 440);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new System.Drawing.Size(454, 20);
            this.tbStatus.TabIndex = 1;
            this.tbStatus.TabStop = false;
            // 
            // viewCalcOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 468);
            this.Controls.Add(this.tcOptions);
            this.Controls.Add(this.tbStatus);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.Name = "viewCalcOptions";
            this.Text = "Calculation Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewCalcOptions_FormClosing);
            this.tcOptions.ResumeLayout(false);
            this.tcpMethods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxMethods)).EndInit();
            this.tcpBuoyancy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxBuoyancy)).EndInit();
            this.tcpSizing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxSizing)).EndInit();
            this.tcpHeat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxHeat)).EndInit();
            this.tcpEmissions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxEmissions)).EndInit();
            this.tcpFitting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxFitting)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tcOptions;
        private System.Windows.Forms.TabPage tcpMethods;
        private C1.Win.C1FlexGrid.C1FlexGrid flxMethods;
        private System.Windows.Forms.TabPage tcpBuoyancy;
        private C1.Win.C1FlexGrid.C1FlexGrid flxBuoyancy;
        private System.Windows.Forms.TabPage tcpSizing;
        private C1.Win.C1FlexGrid.C1FlexGrid flxSizing;
        private System.Windows.Forms.TabPage tcpHeat;
        private C1.Win.C1FlexGrid.C1FlexGrid flxHeat;
        private System.Windows.Forms.TabPage tcpEmissions;
        private C1.Win.C1FlexGrid.C1FlexGrid flxEmissions;
        private System.Windows.Forms.TabPage tcpFitting;
        private C1.Win.C1FlexGrid.C1FlexGrid flxFitting;
        private System.Windows.Forms.Button btnRunFitting;
        private System.Windows.Forms.TextBox tbStatus;
    }
}
