namespace Flaresim
{

partial class viewRPoints
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.HelpProvider hlpFile;
    private System.Windows.Forms.TabControl tcRPoints;
    private System.Windows.Forms.TabPage tcpSummary;
    private System.Windows.Forms.Button btnExport;
    private C1.Win.C1FlexGrid.C1FlexGrid flxRPoints;
    private System.Windows.Forms.TabPage tcpDynamics;
    private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
    private System.Windows.Forms.GroupBox grpResultSelect;
    private System.Windows.Forms.RadioButton rbPlot;
    private System.Windows.Forms.RadioButton rbTable;
    private C1.Win.C1FlexGrid.C1FlexGrid flxVarSelect;
    private System.Windows.Forms.Button btnExportDynamics;
    private C1.Win.C1Chart.C1Chart ch2Chart;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewRPoints));
        this.hlpFile = new System.Windows.Forms.HelpProvider();
        this.tcRPoints = new System.Windows.Forms.TabControl();
        this.tcpSummary = new System.Windows.Forms.TabPage();
        this.btnExport = new System.Windows.Forms.Button();
        this.flxRPoints = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.tcpDynamics = new System.Windows.Forms.TabPage();
        this.grpResultSelect = new System.Windows.Forms.GroupBox();
        this.rbPlot = new System.Windows.Forms.RadioButton();
        this.rbTable = new System.Windows.Forms.RadioButton();
        this.flxVarSelect = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.btnExportDynamics = new System.Windows.Forms.Button();
        this.ch2Chart = new C1.Win.C1Chart.C1Chart();
        this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
        this.tcRPoints.SuspendLayout();
        this.tcpSummary.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.flxRPoints)).BeginInit();
        this.tcpDynamics.SuspendLayout();
        this.grpResultSelect.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.flxVarSelect)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
        this.SuspendLayout();
        //
        // tcRPoints
        //
        this.tcRPoints.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.tcRPoints.Controls.Add(this.tcpSummary);
        this.tcRPoints.Controls.Add(this.tcpDynamics);
        this.tcRPoints.Location = new System.Drawing.Point(4, 2);
        this.tcRPoints.MinimumSize = new System.Drawing.Size(706, 524);
        this.tcRPoints.Name = "tcRPoints";
        this.tcRPoints.SelectedIndex = 0;
        this.tcRPoints.Size = new System.Drawing.Size(706, 579);
        this.tcRPoints.TabIndex = 17;
        this.tcRPoints.SelectedIndexChanged += new System.EventHandler(this.tcRPoints_SelectedIndexChanged);
        //
        // tcpSummary
        //
        this.tcpSummary.Controls.Add(this.btnExport);
        this.tcpSummary.Controls.Add(this.flxRPoints);
        this.tcpSummary.Location = new System.Drawing.Point(4, 22);
        this.tcpSummary.Name = "tcpSummary";
        this.tcpSummary.Padding = new System.Windows.Forms.Padding(3);
        this.tcpSummary.Size = new System.Drawing.Size(698, 553);
        this.tcpSummary.TabIndex = 0;
        this.tcpSummary.Text = "Summary";
        this.tcpSummary.UseVisualStyleBackColor = true;
        //
        // btnExport
        //
        this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.btnExport.Location = new System.Drawing.Point(0, 511);
        this.btnExport.Name = "btnExport";
        this.btnExport.Size = new System.Drawing.Size(129, 28);
        this.btnExport.TabIndex = 18;
        this.btnExport.Text = "Export Table";
        this.btnExport.UseVisualStyleBackColor = true;
        this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
        //
        // flxRPoints
        //
        this.flxRPoints.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
        this.flxRPoints.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
        this.flxRPoints.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.flxRPoints.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.flxRPoints.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
        this.flxRPoints.ColumnInfo = resources.GetString("flxRPoints.ColumnInfo");
        this.flxRPoints.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Automatic;
        this.flxRPoints.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
        this.flxRPoints.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
        this.flxRPoints.Location = new System.Drawing.Point(3, 6);
        this.flxRPoints.Name = "flxRPoints";
        this.flxRPoints.Rows.Count = 28;
        this.flxRPoints.Rows.DefaultSize = 17;
        this.flxRPoints.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
        this.flxRPoints.Size = new System.Drawing.Size(692, 499);
        this.flxRPoints.TabIndex = 17;
        this.flxRPoints.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxRPoints_BeforeSelChange);
        this.flxRPoints.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxRPoints_BeforeEdit);
        this.flxRPoints.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxRPoints_AfterEdit);
        this.flxRPoints.DoubleClick += new System.EventHandler(this.flxRPoints_DoubleClick);
        //
        // tcpDynamics
        //
        this.tcpDynamics.Controls.Add(this.grpResultSelect);
        this.tcpDynamics.Controls.Add(this.btnExportDynamics);
        this.tcpDynamics.Controls.Add(this.ch2Chart);
        this.tcpDynamics.Controls.Add(this.flxResults);
        this.tcpDynamics.Location = new System.Drawing.Point(4, 22);
        this.tcpDynamics.Name = "tcpDynamics";
        this.tcpDynamics.Padding = new System.Windows.Forms.Padding(3);
        this.tcpDynamics.Size = new System.Drawing.Size(698, 557);
        this.tcpDynamics.TabIndex = 1;
        this.tcpDynamics.Text = "Dynamic Results";
        this.tcpDynamics.UseVisualStyleBackColor = true;
        //
        // grpResultSelect
        //
        this.grpResultSelect.Controls.Add(this.rbPlot);
        this.grpResultSelect.Controls.Add(this.rbTable);
        this.grpResultSelect.Controls.Add(this.flxVarSelect);
        this.grpResultSelect.Location = new System.Drawing.Point(4, 6);
        this.grpResultSelect.Name = "grpResultSelect";
        this.grpResultSelect.Size = new System.Drawing.Size(172, 213);
        this.grpResultSelect.TabIndex = 46;
        this.grpResultSelect.TabStop = false;
        this.grpResultSelect.Text = "Select Result To Display";
        //
        // rbPlot
        //
        this.rbPlot.AutoSize = true;
        this.rbPlot.Location = new System.Drawing.Point(11, 187);
        this.rbPlot.Name = "rbPlot";
        this.rbPlot.Size = new System.Drawing.Size(43, 17);
        this.rbPlot.TabIndex = 43;
        this.rbPlot.Text = "Plot";
        this.rbPlot.UseVisualStyleBackColor = true;
        this.rbPlot.CheckedChanged += new System.EventHandler(this.rbTable_CheckedChanged);
        //
        // rbTable
        //
        this.rbTable.AutoSize = true;
        this.rbTable.Checked = true;
        this.rbTable.Location = new System.Drawing.Point(11, 164);
        this.rbTable.Name = "rbTable";
        this.rbTable.Size = new System.Drawing.Size(52, 17);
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
        this.flxVarSelect.Location = new System.Drawing.Point(4, 19);
        this.flxVarSelect.Name = "flxVarSelect";
        this.flxVarSelect.Rows.Count = 8;
        this.flxVarSelect.Rows.DefaultSize = 17;
        this.flxVarSelect.ScrollBars = System.Windows.Forms.ScrollBars.None;
        this.flxVarSelect.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
        this.flxVarSelect.Size = new System.Drawing.Size(162, 138);
        this.flxVarSelect.StyleInfo = resources.GetString("flxVarSelect.StyleInfo");
        this.flxVarSelect.TabIndex = 41;
        this.flxVarSelect.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxVarSelect_BeforeSelChange);
        this.flxVarSelect.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVarSelect_BeforeEdit);
        this.flxVarSelect.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVarSelect_AfterEdit);
        //
        // btnExportDynamics
        //
        this.btnExportDynamics.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.btnExportDynamics.Location = new System.Drawing.Point(8, 464);
        this.btnExportDynamics.Name = "btnExportDynamics";
        this.btnExportDynamics.Size = new System.Drawing.Size(168, 28);
        this.btnExportDynamics.TabIndex = 45;
        this.btnExportDynamics.Text = "Export Dynamic Results";
        this.btnExportDynamics.UseVisualStyleBackColor = true;
        this.btnExportDynamics.Click += new System.EventHandler(this.btnExportDynamics_Click);
        //
        // ch2Chart
        //
        this.ch2Chart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.ch2Chart.BackColor = System.Drawing.Color.Transparent;
        this.ch2Chart.Location = new System.Drawing.Point(182, 6);
        this.ch2Chart.Name = "ch2Chart";
        this.ch2Chart.PropBag = resources.GetString("ch2Chart.PropBag");
        this.ch2Chart.Size = new System.Drawing.Size(510, 486);
        this.ch2Chart.TabIndex = 48;
        //
        // flxResults
        //
        this.flxResults.AllowEditing = false;
        this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
        this.flxResults.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.flxResults.ColumnInfo = "10,0,1,0,0,95,Columns:0{Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t1{Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t2{Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t";
        this.flxResults.Location = new System.Drawing.Point(182, 6);
        this.flxResults.Name = "flxResults";
        this.flxResults.Rows.DefaultSize = 19;
        this.flxResults.Rows.Fixed = 3;
        this.flxResults.Size = new System.Drawing.Size(510, 486);
        this.flxResults.TabIndex = 47;
        //
        // viewRPoints
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(715, 585);
        this.Controls.Add(this.tcRPoints);
        this.hlpFile.SetHelpKeyword(this, "1360");
        this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
        this.Icon = globals.AppIcon;
        this.MinimumSize = new System.Drawing.Size(731, 568);
        this.Name = "viewRPoints";
        this.hlpFile.SetShowHelp(this, true);
        this.Text = "Receptor Point Summary";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewRPoints_FormClosing);
        this.Load += new System.EventHandler(this.viewRPoints_Load);
        this.tcRPoints.ResumeLayout(false);
        this.tcpSummary.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.flxRPoints)).EndInit();
        this.tcpDynamics.ResumeLayout(false);
        this.grpResultSelect.ResumeLayout(false);
        this.grpResultSelect.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.flxVarSelect)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
        this.ResumeLayout(false);
    }
}

}
