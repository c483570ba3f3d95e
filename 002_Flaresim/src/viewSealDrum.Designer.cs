namespace Flaresim
{
    public partial class viewSealDrum
        : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
              new System.ComponentModel.ComponentResourceManager(typeof(viewSealDrum));            this.tcSealDrum = new System.Windows.Forms.TabControl();
            this.tcpFluid = new System.Windows.Forms.TabPage();
            this.btnRecalc2 = new System.Windows.Forms.Button();
            this.grpFluidProps = new System.Windows.Forms.GroupBox();
            this.flxProperties = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpFlowDetails = new System.Windows.Forms.GroupBox();
            this.flxFlowData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpComp = new System.Windows.Forms.TabPage();
            this.tcpVessel = new System.Windows.Forms.TabPage();
            this.btnRecalc = new System.Windows.Forms.Button();
            this.grpResultSummary = new System.Windows.Forms.GroupBox();
            this.flxResSumm = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpVesselInput = new System.Windows.Forms.GroupBox();
            this.flxVesselData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpCalcOptions = new System.Windows.Forms.GroupBox();
            this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpNozzle = new System.Windows.Forms.TabPage();
            this.btnRecalc3 = new System.Windows.Forms.Button();
            this.grpNozzle = new System.Windows.Forms.GroupBox();
            this.flxOutNozzleData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flxInNozzleData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpResults = new System.Windows.Forms.TabPage();
            this.grpResults = new System.Windows.Forms.GroupBox();
            this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpReport = new System.Windows.Forms.TabPage();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.chkUseLayoutFile = new System.Windows.Forms.CheckBox();
            this.flxPlotText = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flxSettings = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnViewGraphicReport = new System.Windows.Forms.Button();
            this.grpGReport = new System.Windows.Forms.GroupBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.tbDesc = new System.Windows.Forms.TextBox();
            this.btnBrowseLayout = new System.Windows.Forms.Button();
            this.lblLayoutFile = new System.Windows.Forms.Label();
            this.tbLayoutFile = new System.Windows.Forms.TextBox();
            this.tbSealDrumName = new System.Windows.Forms.TextBox();
            this.chkIgnoreSealDrum = new System.Windows.Forms.CheckBox();
            this.tbSealDrumStatus = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.shldLabel = new System.Windows.Forms.Label();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.tcSealDrum.SuspendLayout();
            this.tcpFluid.SuspendLayout();
            this.grpFluidProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxProperties)).BeginInit();
            this.grpFlowDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFlowData)).BeginInit();
            this.tcpVessel.SuspendLayout();
            this.grpResultSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxResSumm)).BeginInit();
            this.grpVesselInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxVesselData)).BeginInit();
            this.grpCalcOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
            this.tcpNozzle.SuspendLayout();
            this.grpNozzle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxOutNozzleData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxInNozzleData)).BeginInit();
            this.tcpResults.SuspendLayout();
            this.grpResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
            this.tcpReport.SuspendLayout();
            this.grpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxSettings)).BeginInit();
            this.grpGReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcSealDrum
            // 
            this.tcSealDrum.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcSealDrum.Controls.Add(this.tcpFluid);
            this.tcSealDrum.Controls.Add(this.tcpComp);
            this.tcSealDrum.Controls.Add(this.tcpVessel);
            this.tcSealDrum.Controls.Add(this.tcpNozzle);
            this.tcSealDrum.Controls.Add(this.tcpResults);
            this.tcSealDrum.Controls.Add(this.tcpReport);
            this.tcSealDrum.Location = new System.Drawing.Point(4, 50);
            this.tcSealDrum.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcSealDrum.MinimumSize = new System.Drawing.Size(589, 540);
            this.tcSealDrum.Name = "tcSealDrum";
            this.tcSealDrum.SelectedIndex = 0;
            this.tcSealDrum.Size = new System.Drawing.Size(589, 540);
            this.tcSealDrum.TabIndex = 34;
            this.tcSealDrum.SelectedIndexChanged += new System.EventHandler(this.tcSealDrum_SelectedIndexChanged);
            // 
            // tcpFluid
            // 
            this.tcpFluid.Controls.Add(this.btnRecalc2);
            this.tcpFluid.Controls.Add(this.grpFluidProps);
            this.tcpFluid.Controls.Add(this.grpFlowDetails);
            this.tcpFluid.Location = new System.Drawing.Point(4, 25);
            this.tcpFluid.Margin = new System.Windows.Forms.Padding(0);
            this.tcpFluid.Name = "tcpFluid";
            this.tcpFluid.Size = new System.Drawing.Size(581, 511);
            this.tcpFluid.TabIndex = 0;
            this.tcpFluid.Text = "Fluid Data";
            this.tcpFluid.UseVisualStyleBackColor = true;
            // 
            // btnRecalc2
            // 
            this.btnRecalc2.Location = new System.Drawing.Point(431, 475);
            this.btnRecalc2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnRecalc2.Name = "btnRecalc2";
            this.btnRecalc2.Size = new System.Drawing.Size(140, 28);
            this.btnRecalc2.TabIndex = 21;
            this.btnRecalc2.Text = "Calculate";
            this.btnRecalc2.UseVisualStyleBackColor = true;
            this.btnRecalc2.Click += new System.EventHandler(this.btnRecalc_Click);
            // 
            // grpFluidProps
            // 
            this.grpFluidProps.Controls.Add(this.flxProperties);
            this.grpFluidProps.Location = new System.Drawing.Point(5, 116);
            this.grpFluidProps.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpFluidProps.Name = "grpFluidProps";
            this.grpFluidProps.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpFluidProps.Size = new System.Drawing.Size(485, 245);
            this.grpFluidProps.TabIndex = 16;
            this.grpFluidProps.TabStop = false;
            this.grpFluidProps.Text = "Fluid Properties";
            // 
            // flxProperties
            // 
            this.flxProperties.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxProperties.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxProperties.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxProperties.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxProperties.ColumnInfo = resources.GetString("flxProperties.ColumnInfo");
            this.flxProperties.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxProperties.Location = new System.Drawing.Point(8, 21);
            this.flxProperties.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxProperties.Name = "flxProperties";
            this.flxProperties.Rows.Count = 10;
            this.flxProperties.Rows.DefaultSize = 17;
            this.flxProperties.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxProperties.Size = new System.Drawing.Size(469, 211);
            this.flxProperties.TabIndex = 14;
            this.flxProperties.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxProperties_BeforeSelChange);
            this.flxProperties.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxProperties_BeforeEdit);
            this.flxProperties.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxProperties_AfterEdit);
            // 
            // grpFlowDetails
            // 
            this.grpFlowDetails.Controls.Add(this.flxFlowData);
            this.grpFlowDetails.Location = new System.Drawing.Point(5, 6);
            this.grpFlowDetails.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpFlowDetails.Name = "grpFlowDetails";
            this.grpFlowDetails.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpFlowDetails.Size = new System.Drawing.Size(485, 97);
            this.grpFlowDetails.TabIndex = 15;
            this.grpFlowDetails.TabStop = false;
            this.grpFlowDetails.Text = "Flow Data";
            // 
            // flxFlowData
            // 
            this.flxFlowData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxFlowData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxFlowData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxFlowData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxFlowData.ColumnInfo = resources.GetString("flxFlowData.ColumnInfo");
            this.flxFlowData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxFlowData.Location = new System.Drawing.Point(8, 21);
            this.flxFlowData.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxFlowData.Name = "flxFlowData";
            this.flxFlowData.Rows.Count = 3;
            this.flxFlowData.Rows.DefaultSize = 17;
            this.flxFlowData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxFlowData.Size = new System.Drawing.Size(469, 65);
            this.flxFlowData.TabIndex = 14;
            this.flxFlowData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFlowData_BeforeSelChange);
            this.flxFlowData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFlowData_BeforeEdit);
            this.flxFlowData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFlowData_AfterEdit);
            // 
            // tcpComp
            // 
            this.tcpComp.Location = new System.Drawing.Point(4, 25);
            this.tcpComp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpComp.Name = "tcpComp";
            this.tcpComp.Size = new System.Drawing.Size(581, 511);
            this.tcpComp.TabIndex = 4;
            this.tcpComp.Text = "Fluid Composition";
            this.tcpComp.UseVisualStyleBackColor = true;
            // 
            // tcpVessel
            // 
            this.tcpVessel.Controls.Add(this.btnRecalc);
            this.tcpVessel.Controls.Add(this.grpResultSummary);
            this.tcpVessel.Controls.Add(this.grpVesselInput);
            this.tcpVessel.Controls.Add(this.grpCalcOptions);
            this.tcpVessel.Location = new System.Drawing.Point(4, 25);
            this.tcpVessel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpVessel.Name = "tcpVessel";
            this.tcpVessel.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpVessel.Size = new System.Drawing.Size(581, 511);
            this.tcpVessel.TabIndex = 1;
            this.tcpVessel.Text = "Seal Drum Data";
            this.tcpVessel.UseVisualStyleBackColor = true;
            // 
            // btnRecalc
            // 
            this.btnRecalc.Location = new System.Drawing.Point(495, 476);
            this.btnRecalc.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnRecalc.Name = "btnRecalc";
            this.btnRecalc.Size = new System.Drawing.Size(79, 28);
            this.btnRecalc.TabIndex = 20;
            this.btnRecalc.Text = "Calculate";
            this.btnRecalc.UseVisualStyleBackColor = true;
            this.btnRecalc.Click += new System.EventHandler(this.btnRecalc_Click);
            // 
            // grpResultSummary
            // 
            this.grpResultSummary.Controls.Add(this.flxResSumm);
            this.grpResultSummary.Location = new System.Drawing.Point(5, 368);
            this.grpResultSummary.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpResultSummary.Name = "grpResultSummary";
            this.grpResultSummary.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpResultSummary.Size = new System.Drawing.Size(485, 133);
            this.grpResultSummary.TabIndex = 19;
            this.grpResultSummary.TabStop = false;
            this.grpResultSummary.Text = "Summary Results";
            // 
            // flxResSumm
            // 
            this.flxResSumm.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxResSumm.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxResSumm.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxResSumm.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxResSumm.ColumnInfo = resources.GetString("flxResSumm.ColumnInfo");
            this.flxResSumm.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxResSumm.Location = new System.Drawing.Point(8, 21);
            this.flxResSumm.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxResSumm.Name = "flxResSumm";
            this.flxResSumm.Rows.Count = 5;
            this.flxResSumm.Rows.DefaultSize = 17;
            this.flxResSumm.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxResSumm.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxResSumm.Size = new System.Drawing.Size(469, 107);
            this.flxResSumm.TabIndex = 14;
            this.flxResSumm.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxResSumm_BeforeSelChange);
            this.flxResSumm.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResSumm_BeforeEdit);
            this.flxResSumm.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResSumm_AfterEdit);
            // 
            // grpVesselInput
            // 
            this.grpVesselInput.Controls.Add(this.flxVesselData);
            this.grpVesselInput.Location = new System.Drawing.Point(5, 153);
            this.grpVesselInput.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpVesselInput.Name = "grpVesselInput";
            this.grpVesselInput.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpVesselInput.Size = new System.Drawing.Size(485, 208);
            this.grpVesselInput.TabIndex = 18;
            this.grpVesselInput.TabStop = false;
            this.grpVesselInput.Text = "Seal Drum Input Data";
            // 
            // flxVesselData
            // 
            this.flxVesselData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxVesselData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxVesselData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxVesselData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxVesselData.ColumnInfo = resources.GetString("flxVesselData.ColumnInfo");
            this.flxVesselData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxVesselData.Location = new System.Drawing.Point(8, 26);
            this.flxVesselData.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxVesselData.Name = "flxVesselData";
            this.flxVesselData.Rows.Count = 8;
            this.flxVesselData.Rows.DefaultSize = 17;
            this.flxVesselData.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxVesselData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxVesselData.Size = new System.Drawing.Size(469, 169);
            this.flxVesselData.TabIndex = 14;
            this.flxVesselData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxVesselData_BeforeSelChange);
            this.flxVesselData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVesselData_BeforeEdit);
            this.flxVesselData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVesselData_AfterEdit);
            // 
            // grpCalcOptions
            // 
            this.grpCalcOptions.Controls.Add(this.flxOptions);
            this.grpCalcOptions.Location = new System.Drawing.Point(5, 6);
            this.grpCalcOptions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpCalcOptions.Name = "grpCalcOptions";
            this.grpCalcOptions.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpCalcOptions.Size = new System.Drawing.Size(485, 138);
            this.grpCalcOptions.TabIndex = 17;
            this.grpCalcOptions.TabStop = false;
            this.grpCalcOptions.Text = "Calculation Options";
            // 
            // flxOptions
            // 
            this.flxOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxOptions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxOptions.ColumnInfo = resources.GetString("flxOptions.ColumnInfo");
            this.flxOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxOptions.Location = new System.Drawing.Point(8, 22);
            this.flxOptions.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxOptions.Name = "flxOptions";
            this.flxOptions.Rows.Count = 5;
            this.flxOptions.Rows.DefaultSize = 17;
            this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxOptions.Size = new System.Drawing.Size(469, 107);
            this.flxOptions.TabIndex = 14;
            this.flxOptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOptions_BeforeSelChange);
            this.flxOptions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_BeforeEdit);
            this.flxOptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_AfterEdit);
            // 
            // tcpNozzle
            // 
            this.tcpNozzle.Controls.Add(this.btnRecalc3);
            this.tcpNozzle.Controls.Add(this.grpNozzle);
            this.tcpNozzle.Location = new System.Drawing.Point(4, 25);
            this.tcpNozzle.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpNozzle.Name = "tcpNozzle";
            this.tcpNozzle.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpNozzle.Size = new System.Drawing.Size(581, 511);
            this.tcpNozzle.TabIndex = 2;
            this.tcpNozzle.Text = "Nozzle Data";
            this.tcpNozzle.UseVisualStyleBackColor = true;
            // 
            // btnRecalc3
            // 
            this.btnRecalc3.Location = new System.Drawing.Point(492, 473);
            this.btnRecalc3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnRecalc3.Name = "btnRecalc3";
            this.btnRecalc3.Size = new System.Drawing.Size(79, 28);
            this.btnRecalc3.TabIndex = 21;
            this.btnRecalc3.Text = "Calculate";
            this.btnRecalc3.UseVisualStyleBackColor = true;
            this.btnRecalc3.Click += new System.EventHandler(this.btnRecalc_Click);
            // 
            // grpNozzle
            // 
            this.grpNozzle.Controls.Add(this.flxOutNozzleData);
            this.grpNozzle.Controls.Add(this.flxInNozzleData);
            this.grpNozzle.Location = new System.Drawing.Point(5, 6);
            this.grpNozzle.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpNozzle.Name = "grpNozzle";
            this.grpNozzle.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpNozzle.Size = new System.Drawing.Size(485, 398);
            this.grpNozzle.TabIndex = 19;
            this.grpNozzle.TabStop = false;
            this.grpNozzle.Text = "Nozzle Data";
            // 
            // flxOutNozzleData
            // 
            this.flxOutNozzleData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxOutNozzleData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxOutNozzleData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxOutNozzleData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxOutNozzleData.ColumnInfo = resources.GetString("flxOutNozzleData.ColumnInfo");
            this.flxOutNozzleData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxOutNozzleData.Location = new System.Drawing.Point(8, 261);
            this.flxOutNozzleData.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxOutNozzleData.Name = "flxOutNozzleData";
            this.flxOutNozzleData.Rows.Count = 6;
            this.flxOutNozzleData.Rows.DefaultSize = 17;
            this.flxOutNozzleData.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxOutNozzleData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxOutNozzleData.Size = new System.Drawing.Size(469, 126);
            this.flxOutNozzleData.TabIndex = 15;
            this.flxOutNozzleData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOutNozzleData_BeforeSelChange);
            this.flxOutNozzleData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOutNozzleData_BeforeEdit);
            this.flxOutNozzleData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOutNozzleData_AfterEdit);
            // 
            // flxInNozzleData
            // 
            this.flxInNozzleData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxInNozzleData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxInNozzleData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxInNozzleData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxInNozzleData.ColumnInfo = resources.GetString("flxInNozzleData.ColumnInfo");
            this.flxInNozzleData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxInNozzleData.Location = new System.Drawing.Point(8, 26);
            this.flxInNozzleData.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxInNozzleData.Name = "flxInNozzleData";
            this.flxInNozzleData.Rows.Count = 10;
            this.flxInNozzleData.Rows.DefaultSize = 17;
            this.flxInNozzleData.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxInNozzleData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxInNozzleData.Size = new System.Drawing.Size(469, 211);
            this.flxInNozzleData.TabIndex = 14;
            this.flxInNozzleData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxInNozzleData_BeforeSelChange);
            this.flxInNozzleData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxInNozzleData_BeforeEdit);
            this.flxInNozzleData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxInNozzleData_AfterEdit);
            // 
            // tcpResults
            // 
            this.tcpResults.Controls.Add(this.grpResults);
            this.tcpResults.Location = new System.Drawing.Point(4, 25);
            this.tcpResults.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpResults.Name = "tcpResults";
            this.tcpResults.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpResults.Size = new System.Drawing.Size(581, 511);
            this.tcpResults.TabIndex = 3;
            this.tcpResults.Text = "Results";
            this.tcpResults.UseVisualStyleBackColor = true;
            // 
            // grpResults
            // 
            this.grpResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpResults.Controls.Add(this.flxResults);
            this.grpResults.Location = new System.Drawing.Point(5, 6);
            this.grpResults.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpResults.Name = "grpResults";
            this.grpResults.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpResults.Size = new System.Drawing.Size(485, 495);
            this.grpResults.TabIndex = 16;
            this.grpResults.TabStop = false;
            this.grpResults.Text = "Results";
            // 
            // flxResults
            // 
            this.flxResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxResults.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flxResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxResults.ColumnInfo = resources.GetString("flxResults.ColumnInfo");
            this.flxResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxResults.Location = new System.Drawing.Point(7, 21);
            this.flxResults.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxResults.Name = "flxResults";
            this.flxResults.Rows.Count = 29;
            this.flxResults.Rows.DefaultSize = 17;
            this.flxResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxResults.Size = new System.Drawing.Size(469, 465);
            this.flxResults.TabIndex = 14;
            this.flxResults.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxResults_BeforeSelChange);
            this.flxResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_BeforeEdit);
            this.flxResults.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_AfterEdit);
            // 
            // tcpReport
            // 
            this.tcpReport.Controls.Add(this.grpSettings);
            this.tcpReport.Controls.Add(this.btnViewGraphicReport);
            this.tcpReport.Controls.Add(this.grpGReport);
            this.tcpReport.Location = new System.Drawing.Point(4, 25);
            this.tcpReport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpReport.Name = "tcpReport";
            this.tcpReport.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tcpReport.Size = new System.Drawing.Size(581, 511);
            this.tcpReport.TabIndex = 5;
            this.tcpReport.Text = "Vessel Report";
            this.tcpReport.UseVisualStyleBackColor = true;
            // 
            // grpSettings
            // 
            this.grpSettings.Controls.Add(this.chkUseLayoutFile);
            this.grpSettings.Controls.Add(this.flxPlotText);
            this.grpSettings.Controls.Add(this.flxSettings);
            this.grpSettings.Location = new System.Drawing.Point(8, 208);
            this.grpSettings.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpSettings.Size = new System.Drawing.Size(339, 250);
            this.grpSettings.TabIndex = 23;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "Plot Settings";
            // 
            // chkUseLayoutFile
            // 
            this.chkUseLayoutFile.AutoSize = true;
            this.chkUseLayoutFile.Location = new System.Drawing.Point(7, 223);
            this.chkUseLayoutFile.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkUseLayoutFile.Name = "chkUseLayoutFile";
            this.chkUseLayoutFile.Size = new System.Drawing.Size(183, 21);
            this.chkUseLayoutFile.TabIndex = 3;
            this.chkUseLayoutFile.Text = "Use Layout File Settings";
            this.chkUseLayoutFile.UseVisualStyleBackColor = true;
            this.chkUseLayoutFile.CheckedChanged += new System.EventHandler(this.chkUseLayoutFile_CheckedChanged);
            // 
            // flxPlotText
            // 
            this.flxPlotText.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPlotText.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxPlotText.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPlotText.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPlotText.ColumnInfo = resources.GetString("flxPlotText.ColumnInfo");
            this.flxPlotText.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxPlotText.Location = new System.Drawing.Point(7, 126);
            this.flxPlotText.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxPlotText.Name = "flxPlotText";
            this.flxPlotText.Rows.Count = 4;
            this.flxPlotText.Rows.DefaultSize = 17;
            this.flxPlotText.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxPlotText.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPlotText.Size = new System.Drawing.Size(322, 86);
            this.flxPlotText.TabIndex = 2;
            this.flxPlotText.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPlotText_BeforeSelChange);
            this.flxPlotText.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPlotText_AfterEdit);
            this.flxPlotText.DoubleClick += new System.EventHandler(this.flxPlotText_DoubleClick);
            // 
            // flxSettings
            // 
            this.flxSettings.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxSettings.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxSettings.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxSettings.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSettings.ColumnInfo = resources.GetString("flxSettings.ColumnInfo");
            this.flxSettings.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxSettings.Location = new System.Drawing.Point(7, 25);
            this.flxSettings.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.flxSettings.Name = "flxSettings";
            this.flxSettings.Rows.Count = 4;
            this.flxSettings.Rows.DefaultSize = 17;
            this.flxSettings.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxSettings.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxSettings.Size = new System.Drawing.Size(322, 86);
            this.flxSettings.TabIndex = 0;
            this.flxSettings.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxSettings_BeforeSelChange);
            this.flxSettings.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxSettings_AfterEdit);
            this.flxSettings.DoubleClick += new System.EventHandler(this.flxSettings_DoubleClick);
            // 
            // btnViewGraphicReport
            // 
            this.btnViewGraphicReport.Location = new System.Drawing.Point(355, 217);
            this.btnViewGraphicReport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnViewGraphicReport.Name = "btnViewGraphicReport";
            this.btnViewGraphicReport.Size = new System.Drawing.Size(216, 33);
            this.btnViewGraphicReport.TabIndex = 22;
            this.btnViewGraphicReport.Text = "View Drum Report";
            this.btnViewGraphicReport.UseVisualStyleBackColor = true;
            this.btnViewGraphicReport.Click += new System.EventHandler(this.btnViewSealReport_Click);
            // 
            // grpGReport
            // 
            this.grpGReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpGReport.Controls.Add(this.lblDesc);
            this.grpGReport.Controls.Add(this.tbDesc);
            this.grpGReport.Controls.Add(this.btnBrowseLayout);
            this.grpGReport.Controls.Add(this.lblLayoutFile);
            this.grpGReport.Controls.Add(this.tbLayoutFile);
            this.grpGReport.Location = new System.Drawing.Point(8, 7);
            this.grpGReport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpGReport.Name = "grpGReport";
            this.grpGReport.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grpGReport.Size = new System.Drawing.Size(563, 193);
            this.grpGReport.TabIndex = 21;
            this.grpGReport.TabStop = false;
            this.grpGReport.Text = "Drum Report Data";
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(8, 85);
            this.lblDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(79, 17);
            this.lblDesc.TabIndex = 19;
            this.lblDesc.Text = "Description";
            // 
            // tbDesc
            // 
            this.tbDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDesc.BackColor = System.Drawing.SystemColors.Window;
            this.tbDesc.Location = new System.Drawing.Point(5, 105);
            this.tbDesc.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbDesc.Multiline = true;
            this.tbDesc.Name = "tbDesc";
            this.tbDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDesc.Size = new System.Drawing.Size(541, 80);
            this.tbDesc.TabIndex = 18;
            this.tbDesc.Leave += new System.EventHandler(this.tbDesc_Leave);
            // 
            // btnBrowseLayout
            // 
            this.btnBrowseLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseLayout.Location = new System.Drawing.Point(516, 47);
            this.btnBrowseLayout.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnBrowseLayout.Name = "btnBrowseLayout";
            this.btnBrowseLayout.Size = new System.Drawing.Size(33, 25);
            this.btnBrowseLayout.TabIndex = 17;
            this.btnBrowseLayout.Text = "...";
            this.btnBrowseLayout.UseVisualStyleBackColor = true;
            this.btnBrowseLayout.Click += new System.EventHandler(this.btnBrowseLayout_Click);
            // 
            // lblLayoutFile
            // 
            this.lblLayoutFile.AutoSize = true;
            this.lblLayoutFile.Location = new System.Drawing.Point(8, 26);
            this.lblLayoutFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLayoutFile.Name = "lblLayoutFile";
            this.lblLayoutFile.Size = new System.Drawing.Size(77, 17);
            this.lblLayoutFile.TabIndex = 16;
            this.lblLayoutFile.Text = "Layout File";
            // 
            // tbLayoutFile
            // 
            this.tbLayoutFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLayoutFile.Location = new System.Drawing.Point(5, 47);
            this.tbLayoutFile.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbLayoutFile.Name = "tbLayoutFile";
            this.tbLayoutFile.Size = new System.Drawing.Size(504, 22);
            this.tbLayoutFile.TabIndex = 15;
            // 
            // tbSealDrumName
            // 
            this.tbSealDrumName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSealDrumName.Location = new System.Drawing.Point(73, 12);
            this.tbSealDrumName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbSealDrumName.Name = "tbSealDrumName";
            this.tbSealDrumName.Size = new System.Drawing.Size(513, 22);
            this.tbSealDrumName.TabIndex = 31;
            this.tbSealDrumName.Leave += new System.EventHandler(this.tbSealDrumName_Leave);
            // 
            // chkIgnoreSealDrum
            // 
            this.chkIgnoreSealDrum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreSealDrum.AutoSize = true;
            this.chkIgnoreSealDrum.Location = new System.Drawing.Point(510, 608);
            this.chkIgnoreSealDrum.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkIgnoreSealDrum.Name = "chkIgnoreSealDrum";
            this.chkIgnoreSealDrum.Size = new System.Drawing.Size(78, 21);
            this.chkIgnoreSealDrum.TabIndex = 33;
            this.chkIgnoreSealDrum.Text = "Ignored";
            this.chkIgnoreSealDrum.UseVisualStyleBackColor = true;
            this.chkIgnoreSealDrum.CheckedChanged += new System.EventHandler(this.chkIgnoreSealDrum_CheckedChanged);
            // 
            // tbSealDrumStatus
            // 
            this.tbSealDrumStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSealDrumStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tbSealDrumStatus.Location = new System.Drawing.Point(123, 608);
            this.tbSealDrumStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbSealDrumStatus.Name = "tbSealDrumStatus";
            this.tbSealDrumStatus.ReadOnly = true;
            this.tbSealDrumStatus.Size = new System.Drawing.Size(373, 22);
            this.tbSealDrumStatus.TabIndex = 32;
            this.tbSealDrumStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(4, 599);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(105, 39);
            this.btnDelete.TabIndex = 30;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // shldLabel
            // 
            this.shldLabel.AutoSize = true;
            this.shldLabel.BackColor = System.Drawing.SystemColors.Control;
            this.shldLabel.Location = new System.Drawing.Point(8, 18);
            this.shldLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.shldLabel.Name = "shldLabel";
            this.shldLabel.Size = new System.Drawing.Size(45, 17);
            this.shldLabel.TabIndex = 35;
            this.shldLabel.Text = "Name";
            // 
            // viewSealDrum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 642);
            this.Controls.Add(this.shldLabel);
            this.Controls.Add(this.tcSealDrum);
            this.Controls.Add(this.tbSealDrumName);
            this.Controls.Add(this.chkIgnoreSealDrum);
            this.Controls.Add(this.tbSealDrumStatus);
            this.Controls.Add(this.btnDelete);
            this.Icon = globals.AppIcon;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(613, 678);
            this.Name = "viewSealDrum";
            this.Text = "Seal Drum";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewSealDrum_FormClosing);
            this.Load += new System.EventHandler(this.viewSealDrum_Load);
            this.ResizeEnd += new System.EventHandler(this.viewSealDrum_ResizeEnd);
            this.Resize += new System.EventHandler(this.viewSealDrum_Resize);
            this.tcSealDrum.ResumeLayout(false);
            this.tcpFluid.ResumeLayout(false);
            this.grpFluidProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxProperties)).EndInit();
            this.grpFlowDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxFlowData)).EndInit();
            this.tcpVessel.ResumeLayout(false);
            this.grpResultSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxResSumm)).EndInit();
            this.grpVesselInput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxVesselData)).EndInit();
            this.grpCalcOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
            this.tcpNozzle.ResumeLayout(false);
            this.grpNozzle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxOutNozzleData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxInNozzleData)).EndInit();
            this.tcpResults.ResumeLayout(false);
            this.grpResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
            this.tcpReport.ResumeLayout(false);
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxSettings)).EndInit();
            this.grpGReport.ResumeLayout(false);
            this.grpGReport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TabControl tcSealDrum;
        private System.Windows.Forms.TabPage tcpFluid;
        private System.Windows.Forms.Button btnRecalc2;
        private System.Windows.Forms.GroupBox grpFluidProps;
        private C1.Win.C1FlexGrid.C1FlexGrid flxProperties;
        private System.Windows.Forms.GroupBox grpFlowDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxFlowData;
        private System.Windows.Forms.TabPage tcpComp;
        private System.Windows.Forms.TabPage tcpVessel;
        private System.Windows.Forms.Button btnRecalc;
        private System.Windows.Forms.GroupBox grpResultSummary;
        private C1.Win.C1FlexGrid.C1FlexGrid flxResSumm;
        private System.Windows.Forms.GroupBox grpVesselInput;
        private C1.Win.C1FlexGrid.C1FlexGrid flxVesselData;
        private System.Windows.Forms.GroupBox grpCalcOptions;
        private C1.Win.C1FlexGrid.C1FlexGrid flxOptions;
        private System.Windows.Forms.TabPage tcpNozzle;
        private System.Windows.Forms.Button btnRecalc3;
        private System.Windows.Forms.GroupBox grpNozzle;
        private C1.Win.C1FlexGrid.C1FlexGrid flxOutNozzleData;
        private C1.Win.C1FlexGrid.C1FlexGrid flxInNozzleData;
        private System.Windows.Forms.TabPage tcpResults;
        private System.Windows.Forms.GroupBox grpResults;
        private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
        private System.Windows.Forms.TabPage tcpReport;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.CheckBox chkUseLayoutFile;
        private C1.Win.C1FlexGrid.C1FlexGrid flxPlotText;
        private C1.Win.C1FlexGrid.C1FlexGrid flxSettings;
        private System.Windows.Forms.Button btnViewGraphicReport;
        private System.Windows.Forms.GroupBox grpGReport;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.TextBox tbDesc;
        private System.Windows.Forms.Button btnBrowseLayout;
        private System.Windows.Forms.Label lblLayoutFile;
        private System.Windows.Forms.TextBox tbLayoutFile;
        private System.Windows.Forms.TextBox tbSealDrumName;
        private System.Windows.Forms.CheckBox chkIgnoreSealDrum;
        private System.Windows.Forms.TextBox tbSealDrumStatus;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label shldLabel;
        private System.Windows.Forms.HelpProvider hlpFile;
    }
}
