namespace Flaresim
{
    partial class viewTips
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewTips));
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.tcTips = new System.Windows.Forms.TabControl();
            this.tcpSummary = new System.Windows.Forms.TabPage();
            this.btnExport = new System.Windows.Forms.Button();
            this.flxTips = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpDynamics = new System.Windows.Forms.TabPage();
            this.grpResultSelect = new System.Windows.Forms.GroupBox();
            this.rbPlot = new System.Windows.Forms.RadioButton();
            this.rbTable = new System.Windows.Forms.RadioButton();
            this.flxVarSelect = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnExportDynamics = new System.Windows.Forms.Button();
            this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ch2Chart = new C1.Win.C1Chart.C1Chart();
            this.tcTips.SuspendLayout();
            this.tcpSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxTips)).BeginInit();
            this.tcpDynamics.SuspendLayout();
            this.grpResultSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxVarSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).BeginInit();
            this.SuspendLayout();
            // 
            // tcTips
            // 
            this.tcTips.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcTips.Controls.Add(this.tcpSummary);
            this.tcTips.Controls.Add(this.tcpDynamics);
            this.tcTips.Location = new System.Drawing.Point(3, 5);
            this.tcTips.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcTips.Name = "tcTips";
            this.tcTips.SelectedIndex = 0;
            this.tcTips.Size = new System.Drawing.Size(987, 629);
            this.tcTips.TabIndex = 18;
            this.tcTips.SelectedIndexChanged += new System.EventHandler(this.tcTips_SelectedIndexChanged);
            // 
            // tcpSummary
            // 
            this.tcpSummary.Controls.Add(this.btnExport);
            this.tcpSummary.Controls.Add(this.flxTips);
            this.tcpSummary.Location = new System.Drawing.Point(4, 25);
            this.tcpSummary.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpSummary.Name = "tcpSummary";
            this.tcpSummary.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpSummary.Size = new System.Drawing.Size(979, 600);
            this.tcpSummary.TabIndex = 0;
            this.tcpSummary.Text = "Summary";
            this.tcpSummary.UseVisualStyleBackColor = true;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExport.Location = new System.Drawing.Point(4, 540);
            this.btnExport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(167, 34);
            this.btnExport.TabIndex = 19;
            this.btnExport.Text = "Export Table";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // flxTips
            // 
            this.flxTips.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxTips.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxTips.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxTips.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flxTips.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxTips.ColumnInfo = resources.GetString("flxTips.ColumnInfo");
            this.flxTips.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Automatic;
            this.flxTips.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxTips.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
            this.flxTips.Location = new System.Drawing.Point(4, 6);
            this.flxTips.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxTips.Name = "flxTips";
            this.flxTips.Rows.Count = 24;
            this.flxTips.Rows.DefaultSize = 17;
            this.flxTips.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxTips.Size = new System.Drawing.Size(963, 526);
            this.flxTips.TabIndex = 18;
            this.flxTips.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxTips_BeforeSelChange);
            this.flxTips.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxTips_BeforeEdit);
            this.flxTips.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxTips_AfterEdit);
            // 
            // tcpDynamics
            // 
            this.tcpDynamics.Controls.Add(this.grpResultSelect);
            this.tcpDynamics.Controls.Add(this.btnExportDynamics);
            this.tcpDynamics.Controls.Add(this.flxResults);
            this.tcpDynamics.Controls.Add(this.ch2Chart);
            this.tcpDynamics.Location = new System.Drawing.Point(4, 25);
            this.tcpDynamics.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpDynamics.Name = "tcpDynamics";
            this.tcpDynamics.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpDynamics.Size = new System.Drawing.Size(979, 600);
            this.tcpDynamics.TabIndex = 1;
            this.tcpDynamics.Text = "Dynamic Results";
            this.tcpDynamics.UseVisualStyleBackColor = true;
            // 
            // grpResultSelect
            // 
            this.grpResultSelect.Controls.Add(this.rbPlot);
            this.grpResultSelect.Controls.Add(this.rbTable);
            this.grpResultSelect.Controls.Add(this.flxVarSelect);
            this.grpResultSelect.Location = new System.Drawing.Point(8, 11);
            this.grpResultSelect.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpResultSelect.Name = "grpResultSelect";
            this.grpResultSelect.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpResultSelect.Size = new System.Drawing.Size(229, 316);
            this.grpResultSelect.TabIndex = 43;
            this.grpResultSelect.TabStop = false;
            this.grpResultSelect.Text = "Select Result To Display";
            // 
            // rbPlot
            // 
            this.rbPlot.AutoSize = true;
            this.rbPlot.Location = new System.Drawing.Point(15, 289);
            this.rbPlot.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rbPlot.Name = "rbPlot";
            this.rbPlot.Size = new System.Drawing.Size(51, 20);
            this.rbPlot.TabIndex = 43;
            this.rbPlot.Text = "Plot";
            this.rbPlot.UseVisualStyleBackColor = true;
            this.rbPlot.CheckedChanged += new System.EventHandler(this.rbTable_CheckedChanged);
            // 
            // rbTable
            // 
            this.rbTable.AutoSize = true;
            this.rbTable.Checked = true;
            this.rbTable.Location = new System.Drawing.Point(15, 261);
            this.rbTable.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rbTable.Name = "rbTable";
            this.rbTable.Size = new System.Drawing.Size(64, 20);
            this.rbTable.TabIndex = 42;
            this.rbTable.TabStop = true;
            this.rbTable.Text = "Table";
            this.rbTable.UseVisualStyleBackColor = true;
            this.rbTable.CheckedChanged += new System.EventHandler(this.rbTable_CheckedChanged);
            // 
            // flxVarSelect
            // 
            this.flxVarSelect.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxVarSelect.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxVarSelect.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxVarSelect.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxVarSelect.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxVarSelect.ColumnInfo = resources.GetString("flxVarSelect.ColumnInfo");
            this.flxVarSelect.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxVarSelect.Location = new System.Drawing.Point(5, 23);
            this.flxVarSelect.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxVarSelect.Name = "flxVarSelect";
            this.flxVarSelect.Rows.Count = 11;
            this.flxVarSelect.Rows.DefaultSize = 17;
            this.flxVarSelect.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxVarSelect.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxVarSelect.Size = new System.Drawing.Size(215, 220);
            this.flxVarSelect.StyleInfo = resources.GetString("flxVarSelect.StyleInfo");
            this.flxVarSelect.TabIndex = 41;
            this.flxVarSelect.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxVarSelect_BeforeSelChange);
            this.flxVarSelect.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVarSelect_BeforeEdit);
            this.flxVarSelect.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVarSelect_AfterEdit);
            // 
            // btnExportDynamics
            // 
            this.btnExportDynamics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExportDynamics.Location = new System.Drawing.Point(8, 553);
            this.btnExportDynamics.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnExportDynamics.Name = "btnExportDynamics";
            this.btnExportDynamics.Size = new System.Drawing.Size(229, 34);
            this.btnExportDynamics.TabIndex = 42;
            this.btnExportDynamics.Text = "Export Dynamic Results";
            this.btnExportDynamics.UseVisualStyleBackColor = true;
            this.btnExportDynamics.Click += new System.EventHandler(this.btnExportDynamics_Click);
            // 
            // flxResults
            // 
            this.flxResults.AllowEditing = false;
            this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flxResults.ColumnInfo = "10,0,1,0,0,95,Columns:0{Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t1{Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t2{Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t";
            this.flxResults.Location = new System.Drawing.Point(249, 7);
            this.flxResults.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxResults.Name = "flxResults";
            this.flxResults.Rows.DefaultSize = 19;
            this.flxResults.Rows.Fixed = 3;
            this.flxResults.Size = new System.Drawing.Size(717, 579);
            this.flxResults.TabIndex = 44;
            // 
            // ch2Chart
            // 
            this.ch2Chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ch2Chart.BackColor = System.Drawing.Color.Transparent;
            this.ch2Chart.Location = new System.Drawing.Point(249, 7);
            this.ch2Chart.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ch2Chart.Name = "ch2Chart";
            this.ch2Chart.PropBag = resources.GetString("ch2Chart.PropBag");
            this.ch2Chart.Size = new System.Drawing.Size(719, 580);
            this.ch2Chart.TabIndex = 41;
            // 
            // viewTips
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(997, 634);
            this.Controls.Add(this.tcTips);
            this.hlpFile.SetHelpKeyword(this, "1313");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(1013, 670);
            this.Name = "viewTips";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Tip Summary";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewTips_FormClosing);
            this.Load += new System.EventHandler(this.viewTips_Load);
            this.tcTips.ResumeLayout(false);
            this.tcpSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxTips)).EndInit();
            this.tcpDynamics.ResumeLayout(false);
            this.grpResultSelect.ResumeLayout(false);
            this.grpResultSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxVarSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.HelpProvider hlpFile;
        private System.Windows.Forms.TabControl tcTips;
        private System.Windows.Forms.TabPage tcpDynamics;
        private System.Windows.Forms.TabPage tcpSummary;
        private System.Windows.Forms.Button btnExport;
        private C1.Win.C1FlexGrid.C1FlexGrid flxTips;
        private System.Windows.Forms.Button btnExportDynamics;
        private C1.Win.C1Chart.C1Chart ch2Chart;
        private System.Windows.Forms.GroupBox grpResultSelect;
        private System.Windows.Forms.RadioButton rbPlot;
        private System.Windows.Forms.RadioButton rbTable;
        private C1.Win.C1FlexGrid.C1FlexGrid flxVarSelect;
        private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
    }
}
