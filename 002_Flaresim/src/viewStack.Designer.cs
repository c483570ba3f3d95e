namespace Flaresim
{
    partial class viewStack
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
            this.lblName = new System.Windows.Forms.Label();
            this.tbStackName = new System.Windows.Forms.TextBox();
            this.chkSizeMe = new System.Windows.Forms.CheckBox();
            this.tcStack = new System.Windows.Forms.TabControl();
            this.tcpStack = new System.Windows.Forms.TabPage();
            this.pnlLocation = new System.Windows.Forms.Panel();
            this.flxStack = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpSterile = new System.Windows.Forms.TabPage();
            this.flxSAOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flxSALimits = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnCopySA = new System.Windows.Forms.Button();
            this.btnExportSA = new System.Windows.Forms.Button();
            this.tbStatus = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tcStack.SuspendLayout();
            this.tcpStack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxStack)).BeginInit();
            this.tcpSterile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxSAOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxSALimits)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(6, 9);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // tbStackName
            // 
            this.tbStackName.Location = new System.Drawing.Point(58, 6);
            this.tbStackName.Name = "tbStackName";
            this.tbStackName.Size = new System.Drawing.Size(355, 20);
            this.tbStackName.TabIndex = 1;
            this.tbStackName.Leave += new System.EventHandler(this.tbStackName_Leave);
            // 
            // chkSizeMe
            // 
            this.chkSizeMe.AutoSize = true;
            this.chkSizeMe.Location = new System.Drawing.Point(9, 33);
            this.chkSizeMe.Name = "chkSizeMe";
            this.chkSizeMe.Size = new System.Drawing.Size(150, 17);
            this.chkSizeMe.TabIndex = 2;
            this.chkSizeMe.Text = "Size the length of this stack";
            this.chkSizeMe.UseVisualStyleBackColor = true;
            this.chkSizeMe.CheckedChanged += new System.EventHandler(this.chkSizeMe_CheckedChanged);
            // 
            // tcStack
            // 
            this.tcStack.Controls.Add(this.tcpStack);
            this.tcStack.Controls.Add(this.tcpSterile);
            this.tcStack.Location = new System.Drawing.Point(3, 56);
            this.tcStack.Name = "tcStack";
            this.tcStack.SelectedIndex = 0;
            this.tcStack.Size = new System.Drawing.Size(418, 400);
            this.tcStack.TabIndex = 3;
            // 
            // tcpStack
            // 
            this.tcpStack.Controls.Add(this.pnlLocation);
            this.tcpStack.Controls.Add(this.flxStack);
            this.tcpStack.Location = new System.Drawing.Point(4, 22);
            this.tcpStack.Name = "tcpStack";
            this.tcpStack.Size = new System.Drawing.Size(410, 374);
            this.tcpStack.TabIndex = 0;
            this.tcpStack.Text = "Stack";
            this.tcpStack.UseVisualStyleBackColor = true;
            // 
            // pnlLocation
            // 
            this.pnlLocation.Location = new System.Drawing.Point(0, 0);
            this.pnlLocation.Name = "pnlLocation";
            this.pnlLocation.Size = new System.Drawing.Size(404, 204);
            this.pnlLocation.TabIndex = 0;
            // 
            // flxStack
            // 
            this.flxStack.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxStack.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxStack.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxStack.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxStack.Location = new System.Drawing.Point(8, 210);
            this.flxStack.Name = "flxStack";
            this.flxStack.Rows.DefaultSize = 17;
            this.flxStack.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxStack.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxStack.Size = new System.Drawing.Size(352, 140);
            this.flxStack.TabIndex = 1;
            // 
            // tcpSterile
            // 
            this.tcpSterile.Controls.Add(this.flxSAOptions);
            this.tcpSterile.Controls.Add(this.flxSALimits);
            this.tcpSterile.Controls.Add(this.btnCopySA);
            this.tcpSterile.Controls.Add(this.btnExportSA);
            this.tcpSterile.Location = new System.Drawing.Point(4, 22);
            this.tcpSterile.Name = "tcpSterile";
            this.tcpSterile.Size = new System.Drawing.Size(410, 374);
            this.tcpSterile.TabIndex = 1;
            this.tcpSterile.Text = "Sterile Area";
            this.tcpSterile.UseVisualStyleBackColor = true;
            // 
            // flxSAOptions
            // 
            this.flxSAOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxSAOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxSAOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSAOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxSAOptions.Location = new System.Drawing.Point(6, 6);
            this.flxSAOptions.Name = "flxSAOptions";
            this.flxSAOptions.Rows.DefaultSize = 17;
            this.flxSAOptions.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxSAOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxSAOptions.Size = new System.Drawing.Size(396, 88);
            this.flxSAOptions.TabIndex = 0;
            // 
            // flxSALimits
            // 
            this.flxSALimits.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxSALimits.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxSALimits.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSALimits.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxSALimits.Location = new System.Drawing.Point(6, 100);
            this.flxSALimits.Name = "flxSALimits";
            this.flxSALimits.Rows.DefaultSize = 17;
            this.flxSALimits.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxSALimits.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxSALimits.Size = new System.Drawing.Size(396, 208);
            this.flxSALimits.TabIndex = 1;
            this.flxSALimits.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxSALimits_BeforeSelChange);
            this.flxSALimits.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxSALimits_BeforeEdit);
            this.flxSALimits.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxSALimits_AfterEdit);
            // 
            // btnCopySA
            // 
            this.btnCopySA.Location = new System.Drawing.Point(6, 316);
            this.btnCopySA.Name = "btnCopySA";
            this.btnCopySA.Size = new System.Drawing.Size(190, 28);
            this.btnCopySA.TabIndex = 2;
            this.btnCopySA.Text = "Reset Limits From Preferences";
            this.btnCopySA.UseVisualStyleBackColor = true;
            this.btnCopySA.Click += new System.EventHandler(this.btnCopySA_Click);
            // 
            // btnExportSA
            // 
            this.btnExportSA.Location = new System.Drawing.Point(212, 316);
            this.btnExportSA.Name = "btnExportSA";
            this.btnExportSA.Size = new System.Drawing.Size(190, 28);
            this.btnExportSA.TabIndex = 3;
            this.btnExportSA.Text = "Export Table";
            this.btnExportSA.UseVisualStyleBackColor = true;
            this.btnExportSA.Click += new System.EventHandler(this.btnExportSA_Click);
            // 
            // tbStatus
            // 
            this.tbStatus.Location = new System.Drawing.Point(118, 466);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new System.Drawing.Size(299, 20);
            this.tbStatus.TabIndex = 5;
            this.tbStatus.TabStop = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(6, 462);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 28);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // viewStack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 496);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbStackName);
            this.Controls.Add(this.chkSizeMe);
            this.Controls.Add(this.tcStack);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.tbStatus);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.Name = "viewStack";
            this.Text = "Stack";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewStack_FormClosing);
            this.tcStack.ResumeLayout(false);
            this.tcpStack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxStack)).EndInit();
            this.tcpSterile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxSAOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxSALimits)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblName;
        public System.Windows.Forms.TextBox tbStackName;
        private System.Windows.Forms.CheckBox chkSizeMe;
        private System.Windows.Forms.TabControl tcStack;
        private System.Windows.Forms.TabPage tcpStack;
        private System.Windows.Forms.Panel pnlLocation;
        private C1.Win.C1FlexGrid.C1FlexGrid flxStack;
        private System.Windows.Forms.TabPage tcpSterile;
        private C1.Win.C1FlexGrid.C1FlexGrid flxSAOptions;
        private C1.Win.C1FlexGrid.C1FlexGrid flxSALimits;
        private System.Windows.Forms.Button btnCopySA;
        private System.Windows.Forms.Button btnExportSA;
        private System.Windows.Forms.TextBox tbStatus;
        private System.Windows.Forms.Button btnDelete;
    }
}
