namespace Flaresim.FlaresimThermo
{
    partial class viewThermoVMGDrum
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewThermoVMGDrum));
            this.grpVMGPackage = new System.Windows.Forms.GroupBox();
            this.lblThermoFile = new System.Windows.Forms.Label();
            this.btnBrowseThermoFile = new System.Windows.Forms.Button();
            this.tbPackageFile = new System.Windows.Forms.TextBox();
            this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpVMGPackage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // grpVMGPackage
            // 
            this.grpVMGPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpVMGPackage.Controls.Add(this.lblThermoFile);
            this.grpVMGPackage.Controls.Add(this.btnBrowseThermoFile);
            this.grpVMGPackage.Controls.Add(this.tbPackageFile);
            this.grpVMGPackage.Location = new System.Drawing.Point(9, 12);
            this.grpVMGPackage.Margin = new System.Windows.Forms.Padding(4);
            this.grpVMGPackage.Name = "grpVMGPackage";
            this.grpVMGPackage.Padding = new System.Windows.Forms.Padding(4);
            this.grpVMGPackage.Size = new System.Drawing.Size(468, 90);
            this.grpVMGPackage.TabIndex = 8;
            this.grpVMGPackage.TabStop = false;
            this.grpVMGPackage.Text = "Symmetry Fluids Engine Thermo Package File";
            // 
            // lblThermoFile
            // 
            this.lblThermoFile.AutoSize = true;
            this.lblThermoFile.Location = new System.Drawing.Point(12, 50);
            this.lblThermoFile.Name = "lblThermoFile";
            this.lblThermoFile.Size = new System.Drawing.Size(442, 17);
            this.lblThermoFile.TabIndex = 2;
            this.lblThermoFile.Text = "Leave Symmetry Fluids Engine Package blank \n to select components in Flaresim";
            // 
            // btnBrowseThermoFile
            // 
            this.btnBrowseThermoFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseThermoFile.Location = new System.Drawing.Point(430, 21);
            this.btnBrowseThermoFile.Name = "btnBrowseThermoFile";
            this.btnBrowseThermoFile.Size = new System.Drawing.Size(27, 22);
            this.btnBrowseThermoFile.TabIndex = 1;
            this.btnBrowseThermoFile.Text = "...";
            this.btnBrowseThermoFile.UseVisualStyleBackColor = true;
            this.btnBrowseThermoFile.Click += new System.EventHandler(this.btnBrowseThermoFile_Click);
            // 
            // tbPackageFile
            // 
            this.tbPackageFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPackageFile.Location = new System.Drawing.Point(11, 22);
            this.tbPackageFile.Name = "tbPackageFile";
            this.tbPackageFile.Size = new System.Drawing.Size(413, 22);
            this.tbPackageFile.TabIndex = 0;
            this.tbPackageFile.Leave += new System.EventHandler(this.tbPackageFile_Leave);
            // 
            // viewThermoVMGDrum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // 
            // flxOptions
            // 
            this.flxOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxOptions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxOptions.ColumnInfo = resources.GetString("flxOptions.ColumnInfo");
            this.flxOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxOptions.Location = new System.Drawing.Point(9, 110);
            this.flxOptions.Margin = new System.Windows.Forms.Padding(4);
            this.flxOptions.Name = "flxOptions";
            this.flxOptions.Rows.Count = 2;
            this.flxOptions.Rows.DefaultSize = 17;
            this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxOptions.Size = new System.Drawing.Size(469, 44);
            this.flxOptions.TabIndex = 9;
            this.flxOptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOptions_BeforeSelChange);
            this.flxOptions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_BeforeEdit);
            this.flxOptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_AfterEdit);
            this.Controls.Add(this.flxOptions);
            this.Controls.Add(this.grpVMGPackage);
            this.Name = "viewThermoVMGDrum";
            this.Size = new System.Drawing.Size(494, 157);
            this.Load += new System.EventHandler(this.viewThermoVMG_Load);
            this.grpVMGPackage.ResumeLayout(false);
            this.grpVMGPackage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpVMGPackage;
        private System.Windows.Forms.Label lblThermoFile;
        private System.Windows.Forms.Button btnBrowseThermoFile;
        private System.Windows.Forms.TextBox tbPackageFile;
        private C1.Win.C1FlexGrid.C1FlexGrid flxOptions;
    }
}
