namespace Flaresim
{
    partial class viewTipDyn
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
            this.tbTipName = new System.Windows.Forms.TextBox();
            this.tcTipDyn = new System.Windows.Forms.TabControl();
            this.tcpInput = new System.Windows.Forms.TabPage();
            this.chkMassBasis = new System.Windows.Forms.CheckBox();
            this.chkLinearInterp = new System.Windows.Forms.CheckBox();
            this.flxInput = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnAddPoint = new System.Windows.Forms.Button();
            this.btnDelPoint = new System.Windows.Forms.Button();
            this.btnDelAll = new System.Windows.Forms.Button();
            this.tcpResults = new System.Windows.Forms.TabPage();
            this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnExportResults = new System.Windows.Forms.Button();
            this.tcpPlots = new System.Windows.Forms.TabPage();
            this.lblPlotVar = new System.Windows.Forms.Label();
            this.cbPlotVar = new System.Windows.Forms.ComboBox();
            this.ch2Chart = new C1.Win.C1Chart.C1Chart();
            this.btnExportPlot = new System.Windows.Forms.Button();
            this.tcTipDyn.SuspendLayout();
            this.tcpInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxInput)).BeginInit();
            this.tcpResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
            this.tcpPlots.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).BeginInit();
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
            // tbTipName
            // 
            this.tbTipName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTipName.Location = new System.Drawing.Point(58, 6);
            this.tbTipName.Name = "tbTipName";
            this.tbTipName.Size = new System.Drawing.Size(530, 20);
            this.tbTipName.TabIndex = 1;
            this.tbTipName.Leave += new System.EventHandler(this.tbTipName_Leave);
            // 
            // tcTipDyn
            // 
            this.tcTipDyn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcTipDyn.Controls.Add(this.tcpInput);
            this.tcTipDyn.Controls.Add(this.tcpResults);
            this.tcTipDyn.Controls.Add(this.tcpPlots);
            this.tcTipDyn.Location = new System.Drawing.Point(3, 34);
            this.tcTipDyn.Name = "tcTipDyn";
            this.tcTipDyn.SelectedIndex = 0;
            this.tcTipDyn.Size = new System.Drawing.Size(588, 380);
            this.tcTipDyn.TabIndex = 2;
            // 
            // tcpInput
            // 
            this.tcpInput.Controls.Add(this.chkMassBasis);
            this.tcpInput.Controls.Add(this.chkLinearInterp);
            this.tcpInput.Controls.Add(this.flxInput);
            this.tcpInput.Controls.Add(this.btnAddPoint);
            this.tcpInput.Controls.Add(this.btnDelPoint);
            this.tcpInput.Controls.Add(this.btnDelAll);
            this.tcpInput.Location = new System.Drawing.Point(4, 22);
            this.tcpInput.Name = "tcpInput";
            this.tcpInput.Padding = new System.Windows.Forms.Padding(3);
            this.tcpInput.Size = new System.Drawing.Size(580, 354);
            this.tcpInput.TabIndex = 0;
            this.tcpInput.Text = "Input";
            this.tcpInput.UseVisualStyleBackColor = true;
            // 
            // chkMassBasis
            // 
            this.chkMassBasis.AutoSize = true;
            this.chkMassBasis.Location = new System.Drawing.Point(6, 8);
            this.chkMassBasis.Name = "chkMassBasis";
            this.chkMassBasis.Size = new System.Drawing.Size(140, 17);
            this.chkMassBasis.TabIndex = 0;
            this.chkMassBasis.Text = "Flows on a mass basis";
            this.chkMassBasis.UseVisualStyleBackColor = true;
            this.chkMassBasis.CheckedChanged += new System.EventHandler(this.chkMassBasis_CheckedChanged);
            // 
            // chkLinearInterp
            // 
            this.chkLinearInterp.AutoSize = true;
            this.chkLinearInterp.Location = new System.Drawing.Point(200, 8);
            this.chkLinearInterp.Name = "chkLinearInterp";
            this.chkLinearInterp.Size = new System.Drawing.Size(250, 17);
            this.chkLinearInterp.TabIndex = 1;
            this.chkLinearInterp.Text = "Linear interpolation between points";
            this.chkLinearInterp.UseVisualStyleBackColor = true;
            this.chkLinearInterp.CheckedChanged += new System.EventHandler(this.chkLinearInterp_CheckedChanged);
            // 
            // flxInput
            // 
            this.flxInput.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxInput.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flxInput.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxInput.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxInput.Location = new System.Drawing.Point(6, 32);
            this.flxInput.Name = "flxInput";
            this.flxInput.Rows.Count = 2;
            this.flxInput.Rows.DefaultSize = 17;
            this.flxInput.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxInput.Size = new System.Drawing.Size(568, 278);
            this.flxInput.TabIndex = 2;
            this.flxInput.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxInput_BeforeSelChange);
            this.flxInput.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxInput_BeforeEdit);
            this.flxInput.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxInput_AfterEdit);
            // 
            // btnAddPoint
            // 
            this.btnAddPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddPoint.Location = new System.Drawing.Point(6, 318);
            this.btnAddPoint.Name = "btnAddPoint";
            this.btnAddPoint.Size = new System.Drawing.Size(120, 28);
            this.btnAddPoint.TabIndex = 3;
            this.btnAddPoint.Text = "Add Point";
            this.btnAddPoint.UseVisualStyleBackColor = true;
            this.btnAddPoint.Click += new System.EventHandler(this.btnAddPoint_Click);
            // 
            // btnDelPoint
            // 
            this.btnDelPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelPoint.Location = new System.Drawing.Point(132, 318);
            this.btnDelPoint.Name = "btnDelPoint";
            this.btnDelPoint.Size = new System.Drawing.Size(120, 28);
            this.btnDelPoint.TabIndex = 4;
            this.btnDelPoint.Text = "Delete Point";
            this.btnDelPoint.UseVisualStyleBackColor = true;
            this.btnDelPoint.Click += new System.EventHandler(this.btnDelPoint_Click);
            // 
            // btnDelAll
            // 
            this.btnDelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelAll.Location = new System.Drawing.Point(258, 318);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Size = new System.Drawing.Size(120, 28);
            this.btnDelAll.TabIndex = 5;
            this.btnDelAll.Text = "Delete All";
            this.btnDelAll.UseVisualStyleBackColor = true;
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // tcpResults
            // 
            this.tcpResults.Controls.Add(this.flxResults);
            this.tcpResults.Controls.Add(this.btnExportResults);
            this.tcpResults.Location = new System.Drawing.Point(4, 22);
            this.tcpResults.Name = "tcpResults";
            this.tcpResults.Padding = new System.Windows.Forms.Padding(3);
            this.tcpResults.Size = new System.Drawing.Size(580, 354);
            this.tcpResults.TabIndex = 1;
            this.tcpResults.Text = "Results";
            this.tcpResults.UseVisualStyleBackColor = true;
            // 
            // flxResults
            // 
            this.flxResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxResults.AllowEditing = false;
            this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flxResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxResults.Location = new System.Drawing.Point(6, 6);
            this.flxResults.Name = "flxResults";
            this.flxResults.Rows.Count = 2;
            this.flxResults.Rows.DefaultSize = 17;
            this.flxResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxResults.Size = new System.Drawing.Size(568, 304);
            this.flxResults.TabIndex = 0;
            this.flxResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_BeforeEdit);
            // 
            // btnExportResults
            // 
            this.btnExportResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExportResults.Location = new System.Drawing.Point(6, 318);
            this.btnExportResults.Name = "btnExportResults";
            this.btnExportResults.Size = new System.Drawing.Size(138, 28);
            this.btnExportResults.TabIndex = 1;
            this.btnExportResults.Text = "Export Results";
            this.btnExportResults.UseVisualStyleBackColor = true;
            this.btnExportResults.Click += new System.EventHandler(this.btnExportResults_Click);
            // 
            // tcpPlots
            // 
            this.tcpPlots.Controls.Add(this.lblPlotVar);
            this.tcpPlots.Controls.Add(this.cbPlotVar);
            this.tcpPlots.Controls.Add(this.ch2Chart);
            this.tcpPlots.Controls.Add(this.btnExportPlot);
            this.tcpPlots.Location = new System.Drawing.Point(4, 22);
            this.tcpPlots.Name = "tcpPlots";
            this.tcpPlots.Size = new System.Drawing.Size(580, 354);
            this.tcpPlots.TabIndex = 2;
            this.tcpPlots.Text = "Plots";
            this.tcpPlots.UseVisualStyleBackColor = true;
            // 
            // lblPlotVar
            // 
            this.lblPlotVar.AutoSize = true;
            this.lblPlotVar.Location = new System.Drawing.Point(6, 11);
            this.lblPlotVar.Name = "lblPlotVar";
            this.lblPlotVar.Size = new System.Drawing.Size(70, 13);
            this.lblPlotVar.TabIndex = 0;
            this.lblPlotVar.Text = "Plot Variable";
            // 
            // cbPlotVar
            // 
            this.cbPlotVar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPlotVar.Location = new System.Drawing.Point(90, 8);
            this.cbPlotVar.Name = "cbPlotVar";
            this.cbPlotVar.Size = new System.Drawing.Size(200, 21);
            this.cbPlotVar.TabIndex = 1;
            this.cbPlotVar.SelectedIndexChanged += new System.EventHandler(this.cbPlotVar_SelectedIndexChanged);
            // 
            // ch2Chart
            // 
            this.ch2Chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ch2Chart.BackColor = System.Drawing.Color.White;
            this.ch2Chart.Location = new System.Drawing.Point(6, 36);
            this.ch2Chart.Name = "ch2Chart";
            this.ch2Chart.Size = new System.Drawing.Size(568, 276);
            this.ch2Chart.TabIndex = 2;
            // 
            // btnExportPlot
            // 
            this.btnExportPlot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExportPlot.Location = new System.Drawing.Point(6, 318);
            this.btnExportPlot.Name = "btnExportPlot";
            this.btnExportPlot.Size = new System.Drawing.Size(138, 28);
            this.btnExportPlot.TabIndex = 3;
            this.btnExportPlot.Text = "Export Plot";
            this.btnExportPlot.UseVisualStyleBackColor = true;
            this.btnExportPlot.Click += new System.EventHandler(this.btnExportPlot_Click);
            // 
            // viewTipDyn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 418);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbTipName);
            this.Controls.Add(this.tcTipDyn);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(560, 420);
            this.Name = "viewTipDyn";
            this.Text = "Tip Dynamics";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewTipDyn_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewTipDyn_FormClosed);
            this.Load += new System.EventHandler(this.viewTipDyn_Load);
            this.tcTipDyn.ResumeLayout(false);
            this.tcpInput.ResumeLayout(false);
            this.tcpInput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxInput)).EndInit();
            this.tcpResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
            this.tcpPlots.ResumeLayout(false);
            this.tcpPlots.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblName;
        public System.Windows.Forms.TextBox tbTipName;
        private System.Windows.Forms.TabControl tcTipDyn;
        private System.Windows.Forms.TabPage tcpInput;
        private System.Windows.Forms.CheckBox chkMassBasis;
        private System.Windows.Forms.CheckBox chkLinearInterp;
        private C1.Win.C1FlexGrid.C1FlexGrid flxInput;
        private System.Windows.Forms.Button btnAddPoint;
        private System.Windows.Forms.Button btnDelPoint;
        private System.Windows.Forms.Button btnDelAll;
        private System.Windows.Forms.TabPage tcpResults;
        private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
        private System.Windows.Forms.Button btnExportResults;
        private System.Windows.Forms.TabPage tcpPlots;
        private System.Windows.Forms.Label lblPlotVar;
        private System.Windows.Forms.ComboBox cbPlotVar;
        private C1.Win.C1Chart.C1Chart ch2Chart;
        private System.Windows.Forms.Button btnExportPlot;
    }
}
