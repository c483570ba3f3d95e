namespace Flaresim
{
    partial class viewTip
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewTip));
            this.tcTip = new System.Windows.Forms.TabControl();
            this.tcpDetails = new System.Windows.Forms.TabPage();
            this.grpMethods = new System.Windows.Forms.GroupBox();
            this.btnRadiationInput = new System.Windows.Forms.Button();
            this.flxMethods = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.flxDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpNoiseInput = new System.Windows.Forms.TabPage();
            this.grpSpectrumData = new System.Windows.Forms.GroupBox();
            this.flxCombSpectrumData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpNoiseMethod = new System.Windows.Forms.GroupBox();
            this.flxNoiseMethod = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpDPCurvesInput = new System.Windows.Forms.TabPage();
            this.grpDPCurvesData = new System.Windows.Forms.GroupBox();
            this.flxDPCurvesData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpDPCurvesMethod = new System.Windows.Forms.GroupBox();
            this.flxDPCurvesMethod = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpDimensions = new System.Windows.Forms.TabPage();
            this.grpStack = new System.Windows.Forms.GroupBox();
            this.sbOnStack = new System.Windows.Forms.ComboBox();
            this.lblOnStack = new System.Windows.Forms.Label();
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.btnSizeMe = new System.Windows.Forms.Button();
            this.chkCalcOpening = new System.Windows.Forms.CheckBox();
            this.flxDimensions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpFluids = new System.Windows.Forms.TabPage();
            this.grpCombInput = new System.Windows.Forms.GroupBox();
            this.lblFlameTempInfo = new System.Windows.Forms.Label();
            this.flxCombInput = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpFluids = new System.Windows.Forms.GroupBox();
            this.btnDynamics = new System.Windows.Forms.Button();
            this.flxFluids = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpEmissions = new System.Windows.Forms.TabPage();
            this.grpEmissions = new System.Windows.Forms.GroupBox();
            this.btnResetToCalcOptions = new System.Windows.Forms.Button();
            this.lblEmissions = new System.Windows.Forms.Label();
            this.lblHC = new System.Windows.Forms.Label();
            this.flxEmissions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpResults = new System.Windows.Forms.TabPage();
            this.grpPressure = new System.Windows.Forms.GroupBox();
            this.flxPressure = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpResults = new System.Windows.Forms.GroupBox();
            this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpNoise = new System.Windows.Forms.TabPage();
            this.grpSpectrumResults = new System.Windows.Forms.GroupBox();
            this.btnNoiseExport = new System.Windows.Forms.Button();
            this.cbNoiseDisplay = new System.Windows.Forms.ComboBox();
            this.lblNoiseDisplay = new System.Windows.Forms.Label();
            this.flxSpectrumResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ch2dNoiseSpectrum = new C1.Win.C1Chart.C1Chart();
            this.grpNoiseResults = new System.Windows.Forms.GroupBox();
            this.flxNoiseResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpFlameShape = new System.Windows.Forms.TabPage();
            this.grpFlameShape = new System.Windows.Forms.GroupBox();
            this.btnExportFlameShape = new System.Windows.Forms.Button();
            this.cbFlameShapeDisplay = new System.Windows.Forms.ComboBox();
            this.lblFlameShapeDisplay = new System.Windows.Forms.Label();
            this.flxFlameShape = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ch3dFlameShape3D = new C1.Win.C1Chart3D.C1Chart3D();
            this.ch2dFlameShape = new C1.Win.C1Chart.C1Chart();
            this.grpEndTip = new System.Windows.Forms.GroupBox();
            this.flxEndOfTip = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpCombResults = new System.Windows.Forms.TabPage();
            this.grpFlameTemp = new System.Windows.Forms.GroupBox();
            this.flxFlameTemp = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpCombResMole = new System.Windows.Forms.GroupBox();
            this.flxCombResMole = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpCombResMass = new System.Windows.Forms.GroupBox();
            this.flxCombResMass = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpPurgeGas = new System.Windows.Forms.TabPage();
            this.btnPurgeCalcs = new System.Windows.Forms.Button();
            this.grpPurgeResults = new System.Windows.Forms.GroupBox();
            this.flxPurgeResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpPurgeInput = new System.Windows.Forms.GroupBox();
            this.flxPurgeInput = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tbTipName = new System.Windows.Forms.TextBox();
            this.envLabel = new System.Windows.Forms.Label();
            this.tbTipStatus = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.chkIgnoreTip = new System.Windows.Forms.CheckBox();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.btnDynView = new System.Windows.Forms.Button();
            this.btnDPCurveExport = new System.Windows.Forms.Button();
            this.btnSaveCurve = new System.Windows.Forms.Button();
            this.btnSaveDPCurve = new System.Windows.Forms.Button();
            this.btnClearDPCurveData = new System.Windows.Forms.Button();
            this.btnClearDPCurveSelected = new System.Windows.Forms.Button();
            this.ch2dDPCurvePlot = new C1.Win.C1Chart.C1Chart();
            this.cbDPCurveDisplay = new System.Windows.Forms.ComboBox();
            this.lblDPCurveDisplay = new System.Windows.Forms.Label();
            this.lblDPCurveMinimum = new System.Windows.Forms.Label();
            this.tcTip.SuspendLayout();
            this.tcpDetails.SuspendLayout();
            this.grpMethods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxMethods)).BeginInit();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).BeginInit();
            this.tcpNoiseInput.SuspendLayout();
            this.grpSpectrumData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxCombSpectrumData)).BeginInit();
            this.grpNoiseMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxNoiseMethod)).BeginInit();
            this.tcpDPCurvesInput.SuspendLayout();
            this.grpDPCurvesData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDPCurvesData)).BeginInit();
            this.grpDPCurvesMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDPCurvesMethod)).BeginInit();
            this.tcpDimensions.SuspendLayout();
            this.grpStack.SuspendLayout();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDimensions)).BeginInit();
            this.tcpFluids.SuspendLayout();
            this.grpCombInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxCombInput)).BeginInit();
            this.grpFluids.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFluids)).BeginInit();
            this.tcpEmissions.SuspendLayout();
            this.grpEmissions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxEmissions)).BeginInit();
            this.tcpResults.SuspendLayout();
            this.grpPressure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPressure)).BeginInit();
            this.grpResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
            this.tcpNoise.SuspendLayout();
            this.grpSpectrumResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxSpectrumResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2dNoiseSpectrum)).BeginInit();
            this.grpNoiseResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxNoiseResults)).BeginInit();
            this.tcpFlameShape.SuspendLayout();
            this.grpFlameShape.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFlameShape)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch3dFlameShape3D)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2dFlameShape)).BeginInit();
            this.grpEndTip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxEndOfTip)).BeginInit();
            this.tcpCombResults.SuspendLayout();
            this.grpFlameTemp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFlameTemp)).BeginInit();
            this.grpCombResMole.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxCombResMole)).BeginInit();
            this.grpCombResMass.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxCombResMass)).BeginInit();
            this.tcpPurgeGas.SuspendLayout();
            this.grpPurgeResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPurgeResults)).BeginInit();
            this.grpPurgeInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPurgeInput)).BeginInit();
            this.SuspendLayout();
            // 
            // tcTip
            // 
            this.tcTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcTip.Controls.Add(this.tcpDetails);
            this.tcTip.Controls.Add(this.tcpNoiseInput);
            this.tcTip.Controls.Add(this.tcpDPCurvesInput);
            this.tcTip.Controls.Add(this.tcpDimensions);
            this.tcTip.Controls.Add(this.tcpFluids);
            this.tcTip.Controls.Add(this.tcpEmissions);
            this.tcTip.Controls.Add(this.tcpResults);
            this.tcTip.Controls.Add(this.tcpNoise);
            this.tcTip.Controls.Add(this.tcpFlameShape);
            this.tcTip.Controls.Add(this.tcpCombResults);
            this.tcTip.Controls.Add(this.tcpPurgeGas);
            this.hlpFile.SetHelpKeyword(this.tcTip, "1301");
            this.hlpFile.SetHelpNavigator(this.tcTip, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcTip.Location = new System.Drawing.Point(2, 38);
            this.tcTip.Multiline = true;
            this.tcTip.Name = "tcTip";
            this.tcTip.SelectedIndex = 0;
            this.hlpFile.SetShowHelp(this.tcTip, true);
            this.tcTip.Size = new System.Drawing.Size(380, 445);
            this.tcTip.TabIndex = 0;
            this.tcTip.SelectedIndexChanged += new System.EventHandler(this.tcTip_SelectedIndexChanged);
            // 
            // tcpDetails
            // 
            this.tcpDetails.Controls.Add(this.grpMethods);
            this.tcpDetails.Controls.Add(this.grpDetails);
            this.hlpFile.SetHelpKeyword(this.tcpDetails, "1302");
            this.hlpFile.SetHelpNavigator(this.tcpDetails, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpDetails.Location = new System.Drawing.Point(4, 40);
            this.tcpDetails.Name = "tcpDetails";
            this.tcpDetails.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpDetails, true);
            this.tcpDetails.Size = new System.Drawing.Size(372, 401);
            this.tcpDetails.TabIndex = 0;
            this.tcpDetails.Text = "Details";
            this.tcpDetails.UseVisualStyleBackColor = true;
            // 
            // grpMethods
            // 
            this.grpMethods.Controls.Add(this.btnRadiationInput);
            this.grpMethods.Controls.Add(this.flxMethods);
            this.grpMethods.Location = new System.Drawing.Point(4, 124);
            this.grpMethods.Name = "grpMethods";
            this.grpMethods.Size = new System.Drawing.Size(364, 272);
            this.grpMethods.TabIndex = 17;
            this.grpMethods.TabStop = false;
            this.grpMethods.Text = "Methods";
            // 
            // btnRadiationInput
            // 
            this.btnRadiationInput.Location = new System.Drawing.Point(6, 243);
            this.btnRadiationInput.Name = "btnRadiationInput";
            this.btnRadiationInput.Size = new System.Drawing.Size(352, 24);
            this.btnRadiationInput.TabIndex = 15;
            this.btnRadiationInput.Text = "Radiation Method - Additional Input";
            this.btnRadiationInput.UseVisualStyleBackColor = true;
            // 
            // flxMethods
            // 
            this.flxMethods.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxMethods.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxMethods.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxMethods.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxMethods.ColumnInfo = resources.GetString("flxMethods.ColumnInfo");
            this.flxMethods.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxMethods.Location = new System.Drawing.Point(6, 17);
            this.flxMethods.Name = "flxMethods";
            this.flxMethods.Rows.Count = 13;
            this.flxMethods.Rows.DefaultSize = 17;
            this.flxMethods.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxMethods.Size = new System.Drawing.Size(352, 223);
            this.flxMethods.TabIndex = 14;
            this.flxMethods.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxMethods_BeforeSelChange);
            this.flxMethods.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxMethods_BeforeEdit);
            this.flxMethods.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxMethods_AfterEdit);
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.flxDetails);
            this.grpDetails.Location = new System.Drawing.Point(4, 4);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(364, 114);
            this.grpDetails.TabIndex = 16;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Details";
            // 
            // flxDetails
            // 
            this.flxDetails.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDetails.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxDetails.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDetails.ColumnInfo = resources.GetString("flxDetails.ColumnInfo");
            this.flxDetails.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxDetails.Location = new System.Drawing.Point(6, 18);
            this.flxDetails.Name = "flxDetails";
            this.flxDetails.Rows.Count = 5;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDetails.Size = new System.Drawing.Size(352, 87);
            this.flxDetails.TabIndex = 14;
            this.flxDetails.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_BeforeEdit);
            this.flxDetails.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_AfterEdit);
            // 
            // tcpNoiseInput
            // 
            this.tcpNoiseInput.Controls.Add(this.grpSpectrumData);
            this.tcpNoiseInput.Controls.Add(this.grpNoiseMethod);
            this.hlpFile.SetHelpKeyword(this.tcpNoiseInput, "1310");
            this.hlpFile.SetHelpNavigator(this.tcpNoiseInput, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpNoiseInput.Location = new System.Drawing.Point(4, 40);
            this.tcpNoiseInput.Name = "tcpNoiseInput";
            this.hlpFile.SetShowHelp(this.tcpNoiseInput, true);
            this.tcpNoiseInput.Size = new System.Drawing.Size(372, 401);
            this.tcpNoiseInput.TabIndex = 7;
            this.tcpNoiseInput.Text = "Noise Input";
            this.tcpNoiseInput.UseVisualStyleBackColor = true;
            // 
            // grpSpectrumData
            // 
            this.grpSpectrumData.Controls.Add(this.btnSaveCurve);
            this.grpSpectrumData.Controls.Add(this.flxCombSpectrumData);
            this.grpSpectrumData.Location = new System.Drawing.Point(4, 145);
            this.grpSpectrumData.Name = "grpSpectrumData";
            this.grpSpectrumData.Size = new System.Drawing.Size(364, 230);
            this.grpSpectrumData.TabIndex = 17;
            this.grpSpectrumData.TabStop = false;
            this.grpSpectrumData.Text = "User Reference Spectrum";
            // 
            // flxCombSpectrumData
            // 
            this.flxCombSpectrumData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxCombSpectrumData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxCombSpectrumData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxCombSpectrumData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxCombSpectrumData.ColumnInfo = resources.GetString("flxCombSpectrumData.ColumnInfo");
            this.flxCombSpectrumData.Location = new System.Drawing.Point(6, 18);
            this.flxCombSpectrumData.Name = "flxCombSpectrumData";
            this.flxCombSpectrumData.Rows.Count = 12;
            this.flxCombSpectrumData.Rows.DefaultSize = 17;
            this.flxCombSpectrumData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxCombSpectrumData.Size = new System.Drawing.Size(222, 206);
            this.flxCombSpectrumData.TabIndex = 14;
            this.flxCombSpectrumData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxCombSpectrumData_BeforeSelChange);
            this.flxCombSpectrumData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombSpectrumData_BeforeEdit);
            this.flxCombSpectrumData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombSpectrumData_AfterEdit);
            // 
            // grpNoiseMethod
            // 
            this.grpNoiseMethod.Controls.Add(this.flxNoiseMethod);
            this.grpNoiseMethod.Location = new System.Drawing.Point(4, 6);
            this.grpNoiseMethod.Name = "grpNoiseMethod";
            this.grpNoiseMethod.Size = new System.Drawing.Size(364, 133);
            this.grpNoiseMethod.TabIndex = 16;
            this.grpNoiseMethod.TabStop = false;
            this.grpNoiseMethod.Text = "Noise Methods";
            // 
            // flxNoiseMethod
            // 
            this.flxNoiseMethod.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxNoiseMethod.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxNoiseMethod.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxNoiseMethod.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxNoiseMethod.ColumnInfo = resources.GetString("flxNoiseMethod.ColumnInfo");
            this.flxNoiseMethod.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxNoiseMethod.Location = new System.Drawing.Point(6, 18);
            this.flxNoiseMethod.Name = "flxNoiseMethod";
            this.flxNoiseMethod.Rows.Count = 5;
            this.flxNoiseMethod.Rows.DefaultSize = 17;
            this.flxNoiseMethod.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxNoiseMethod.Size = new System.Drawing.Size(352, 87);
            this.flxNoiseMethod.TabIndex = 14;
            this.flxNoiseMethod.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxNoiseMethod_BeforeSelChange);
            this.flxNoiseMethod.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxNoiseMethod_BeforeEdit);
            this.flxNoiseMethod.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxNoiseMethod_AfterEdit);
            // 
            // tcpDPCurvesInput
            // 
            this.tcpDPCurvesInput.Controls.Add(this.grpDPCurvesData);
            this.tcpDPCurvesInput.Controls.Add(this.grpDPCurvesMethod);
            this.tcpDPCurvesInput.Location = new System.Drawing.Point(4, 40);
            this.tcpDPCurvesInput.Name = "tcpDPCurvesInput";
            this.tcpDPCurvesInput.Size = new System.Drawing.Size(372, 401);
            this.tcpDPCurvesInput.TabIndex = 7;
            this.tcpDPCurvesInput.Text = "DP Curves";
            this.tcpDPCurvesInput.UseVisualStyleBackColor = true;
            // 
            // grpDPCurvesData
            // 
            this.grpDPCurvesData.Controls.Add(this.cbDPCurveDisplay);
            this.grpDPCurvesData.Controls.Add(this.lblDPCurveDisplay);
            this.grpDPCurvesData.Controls.Add(this.btnDPCurveExport);
            this.grpDPCurvesData.Controls.Add(this.btnSaveDPCurve);
            this.grpDPCurvesData.Controls.Add(this.btnClearDPCurveData);
            this.grpDPCurvesData.Controls.Add(this.btnClearDPCurveSelected);
            this.grpDPCurvesData.Controls.Add(this.flxDPCurvesData);
            this.grpDPCurvesData.Controls.Add(this.ch2dDPCurvePlot);
            this.grpDPCurvesData.Controls.Add(this.lblDPCurveMinimum);
            this.grpDPCurvesData.Location = new System.Drawing.Point(4, 150);
            this.grpDPCurvesData.Name = "grpDPCurvesData";
            this.grpDPCurvesData.Size = new System.Drawing.Size(364, 250);
            this.grpDPCurvesData.TabIndex = 17;
            this.grpDPCurvesData.TabStop = false;
            this.grpDPCurvesData.Text = "DP Curve Data";
            // 
            // flxDPCurvesData
            // 
            this.flxDPCurvesData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDPCurvesData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictAll;
            this.flxDPCurvesData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDPCurvesData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDPCurvesData.ColumnInfo = resources.GetString("flxDPCurvesData.ColumnInfo");
            this.flxDPCurvesData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxDPCurvesData.Location = new System.Drawing.Point(6, 50);
            this.flxDPCurvesData.Name = "flxDPCurvesData";
            this.flxDPCurvesData.Rows.Count = 12;
            this.flxDPCurvesData.Rows.DefaultSize = 16;
            this.flxDPCurvesData.Rows.Frozen = 1;
            this.flxDPCurvesData.Rows.Fixed = 1;
            this.flxDPCurvesData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDPCurvesData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flxDPCurvesData.Size = new System.Drawing.Size(235, 206);
            this.flxDPCurvesData.MaximumSize = new System.Drawing.Size(235, 176);
            this.flxDPCurvesData.TabIndex = 14;
            this.flxDPCurvesData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDPCurveData_BeforeSelChange);
            this.flxDPCurvesData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDPCurveData_BeforeEdit);
            this.flxDPCurvesData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDPCurveData_AfterEdit);
            // 
            // btnDPCurveExport
            // 
            this.btnDPCurveExport.Location = new System.Drawing.Point(244, 17);
            this.btnDPCurveExport.Name = "btnDPCurveExport";
            this.btnDPCurveExport.Size = new System.Drawing.Size(113, 22);
            this.btnDPCurveExport.TabIndex = 17;
            this.btnDPCurveExport.Text = "Export";
            this.btnDPCurveExport.UseVisualStyleBackColor = true;
            this.btnDPCurveExport.Click += new System.EventHandler(this.btnDPCurveExport_Click);
            // 
            // ch2dDPCurvePlot
            // 
            this.ch2dDPCurvePlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ch2dDPCurvePlot.BackColor = System.Drawing.Color.Transparent;
            this.ch2dDPCurvePlot.Location = new System.Drawing.Point(6, 22);
            this.ch2dDPCurvePlot.Name = "ch2dDPCurvePlot";
            this.ch2dDPCurvePlot.PropBag = resources.GetString("ch2dDPCurvePlot.PropBag");
            this.ch2dDPCurvePlot.Size = new System.Drawing.Size(351, 206);
            this.ch2dDPCurvePlot.TabIndex = 18;
            // 
            // cbDPCurveDisplay
            // 
            this.cbDPCurveDisplay.FormattingEnabled = true;
            this.cbDPCurveDisplay.Items.AddRange(new object[] {
            "Table",
            "Plot"});
            this.cbDPCurveDisplay.Location = new System.Drawing.Point(55, 19);
            this.cbDPCurveDisplay.Name = "cbDPCurveDisplay";
            this.cbDPCurveDisplay.Size = new System.Drawing.Size(151, 21);
            this.cbDPCurveDisplay.TabIndex = 16;
            this.cbDPCurveDisplay.SelectedIndexChanged += new System.EventHandler(this.cbDPCurveDisplay_SelectedIndexChanged);
            // 
            // lblDPCurveDisplay
            // 
            this.lblDPCurveDisplay.AutoSize = true;
            this.lblDPCurveDisplay.Location = new System.Drawing.Point(2, 22);
            this.lblDPCurveDisplay.Name = "lblDPCurveDisplay";
            this.lblDPCurveDisplay.Size = new System.Drawing.Size(41, 13);
            this.lblDPCurveDisplay.TabIndex = 15;
            this.lblDPCurveDisplay.Text = "Display";
            // 
            // lblDPCurveMinimum
            // 
            this.lblDPCurveMinimum.AutoSize = true;
            this.lblDPCurveMinimum.Location = new System.Drawing.Point(6, 235);
            this.lblDPCurveMinimum.Name = "lblDPCurveMinimum";
            this.lblDPCurveMinimum.Size = new System.Drawing.Size(41, 13);
            this.lblDPCurveMinimum.TabIndex = 15;
            this.lblDPCurveMinimum.Text = "A minimum of two entries are required for DP Curves.";
            // 
            // grpDPCurvesMethod
            // 
            this.grpDPCurvesMethod.Controls.Add(this.flxDPCurvesMethod);
            this.grpDPCurvesMethod.Location = new System.Drawing.Point(4, 6);
            this.grpDPCurvesMethod.Name = "grpDPCurvesMethod";
            this.grpDPCurvesMethod.Size = new System.Drawing.Size(364, 140);
            this.grpDPCurvesMethod.TabIndex = 14;
            this.grpDPCurvesMethod.TabStop = false;
            this.grpDPCurvesMethod.Text = "DP Curve Methods";
            // 
            // flxDPCurvesMethod
            // 
            this.flxDPCurvesMethod.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDPCurvesMethod.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxDPCurvesMethod.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDPCurvesMethod.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDPCurvesMethod.ColumnInfo = resources.GetString("flxDPCurvesMethod.ColumnInfo");
            this.flxDPCurvesMethod.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxDPCurvesMethod.Location = new System.Drawing.Point(6, 18);
            this.flxDPCurvesMethod.Name = "flxDPCurvesMethod";
            this.flxDPCurvesMethod.Rows.Count = 7;
            this.flxDPCurvesMethod.Cols.Count = 4;
            this.flxDPCurvesMethod.Rows.DefaultSize = 17;
            this.flxDPCurvesMethod.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDPCurvesMethod.Size = new System.Drawing.Size(352, 50);
            this.flxDPCurvesMethod.TabIndex = 14;
            this.flxDPCurvesMethod.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDPCurvesMethod_BeforeSelChange);
            this.flxDPCurvesMethod.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDPCurvesMethod_BeforeEdit);
            this.flxDPCurvesMethod.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDPCurveMethod_AfterEdit);
            // 
            // tcpDimensions
            // 
            this.tcpDimensions.Controls.Add(this.grpStack);
            this.tcpDimensions.Controls.Add(this.grpDimensions);
            this.hlpFile.SetHelpKeyword(this.tcpDimensions, "1304");
            this.hlpFile.SetHelpNavigator(this.tcpDimensions, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpDimensions.Location = new System.Drawing.Point(4, 40);
            this.tcpDimensions.Name = "tcpDimensions";
            this.tcpDimensions.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpDimensions, true);
            this.tcpDimensions.Size = new System.Drawing.Size(372, 401);
            this.tcpDimensions.TabIndex = 1;
            this.tcpDimensions.Text = "Location & Dimensions";
            this.tcpDimensions.UseVisualStyleBackColor = true;
            // 
            // grpStack
            // 
            this.grpStack.Controls.Add(this.sbOnStack);
            this.grpStack.Controls.Add(this.lblOnStack);
            this.grpStack.Location = new System.Drawing.Point(4, 3);
            this.grpStack.Name = "grpStack";
            this.grpStack.Size = new System.Drawing.Size(363, 54);
            this.grpStack.TabIndex = 17;
            this.grpStack.TabStop = false;
            this.grpStack.Text = "Tip Location";
            // 
            // sbOnStack
            // 
            this.sbOnStack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sbOnStack.FormattingEnabled = true;
            this.sbOnStack.Location = new System.Drawing.Point(64, 23);
            this.sbOnStack.Name = "sbOnStack";
            this.sbOnStack.Size = new System.Drawing.Size(293, 21);
            this.sbOnStack.TabIndex = 1;
            this.sbOnStack.SelectedIndexChanged += new System.EventHandler(this.sbOnStack_SelectedIndexChanged);
            // 
            // lblOnStack
            // 
            this.lblOnStack.AutoSize = true;
            this.lblOnStack.Location = new System.Drawing.Point(6, 25);
            this.lblOnStack.Name = "lblOnStack";
            this.lblOnStack.Size = new System.Drawing.Size(52, 13);
            this.lblOnStack.TabIndex = 0;
            this.lblOnStack.Text = "On Stack";
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.btnSizeMe);
            this.grpDimensions.Controls.Add(this.chkCalcOpening);
            this.grpDimensions.Controls.Add(this.flxDimensions);
            this.grpDimensions.Location = new System.Drawing.Point(4, 57);
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.Size = new System.Drawing.Size(364, 312);
            this.grpDimensions.TabIndex = 16;
            this.grpDimensions.TabStop = false;
            this.grpDimensions.Text = "Dimensions";
            // 
            // btnSizeMe
            // 
            this.btnSizeMe.Location = new System.Drawing.Point(249, 232);
            this.btnSizeMe.Name = "btnSizeMe";
            this.btnSizeMe.Size = new System.Drawing.Size(107, 28);
            this.btnSizeMe.TabIndex = 16;
            this.btnSizeMe.Text = "Size Me";
            this.btnSizeMe.UseVisualStyleBackColor = true;
            this.btnSizeMe.Click += new System.EventHandler(this.btnSizeMe_Click);
            // 
            // chkCalcOpening
            // 
            this.chkCalcOpening.AutoSize = true;
            this.chkCalcOpening.Location = new System.Drawing.Point(7, 235);
            this.chkCalcOpening.Name = "chkCalcOpening";
            this.chkCalcOpening.Size = new System.Drawing.Size(147, 17);
            this.chkCalcOpening.TabIndex = 15;
            this.chkCalcOpening.Text = "Calculate Burner Opening";
            this.chkCalcOpening.UseVisualStyleBackColor = true;
            this.chkCalcOpening.CheckedChanged += new System.EventHandler(this.chkCalcOpening_CheckedChanged);
            // 
            // flxDimensions
            // 
            this.flxDimensions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDimensions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxDimensions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDimensions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDimensions.ColumnInfo = resources.GetString("flxDimensions.ColumnInfo");
            this.flxDimensions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxDimensions.Location = new System.Drawing.Point(6, 18);
            this.flxDimensions.Name = "flxDimensions";
            this.flxDimensions.Rows.Count = 12;
            this.flxDimensions.Rows.DefaultSize = 17;
            this.flxDimensions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDimensions.Size = new System.Drawing.Size(352, 207);
            this.flxDimensions.TabIndex = 14;
            this.flxDimensions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDimensions_BeforeSelChange);
            this.flxDimensions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDimensions_BeforeEdit);
            this.flxDimensions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDimensions_AfterEdit);
            // 
            // tcpFluids
            // 
            this.tcpFluids.Controls.Add(this.grpCombInput);
            this.tcpFluids.Controls.Add(this.grpFluids);
            this.hlpFile.SetHelpKeyword(this.tcpFluids, "1305");
            this.hlpFile.SetHelpNavigator(this.tcpFluids, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpFluids.Location = new System.Drawing.Point(4, 40);
            this.tcpFluids.Name = "tcpFluids";
            this.tcpFluids.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpFluids, true);
            this.tcpFluids.Size = new System.Drawing.Size(372, 401);
            this.tcpFluids.TabIndex = 2;
            this.tcpFluids.Text = "Fluids";
            this.tcpFluids.UseVisualStyleBackColor = true;
            // 
            // grpCombInput
            // 
            this.grpCombInput.Controls.Add(this.lblFlameTempInfo);
            this.grpCombInput.Controls.Add(this.flxCombInput);
            this.grpCombInput.Location = new System.Drawing.Point(4, 283);
            this.grpCombInput.Name = "grpCombInput";
            this.grpCombInput.Size = new System.Drawing.Size(364, 96);
            this.grpCombInput.TabIndex = 17;
            this.grpCombInput.TabStop = false;
            this.grpCombInput.Text = "Combustion Input";
            // 
            // lblFlameTempInfo
            // 
            this.lblFlameTempInfo.AutoSize = true;
            this.lblFlameTempInfo.Location = new System.Drawing.Point(6, 75);
            this.lblFlameTempInfo.Name = "lblFlameTempInfo";
            this.lblFlameTempInfo.Size = new System.Drawing.Size(251, 13);
            this.lblFlameTempInfo.TabIndex = 15;
            this.lblFlameTempInfo.Text = "Clear Flame Temperature to allow it to be calculated";
            // 
            // flxCombInput
            // 
            this.flxCombInput.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxCombInput.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxCombInput.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxCombInput.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxCombInput.ColumnInfo = resources.GetString("flxCombInput.ColumnInfo");
            this.flxCombInput.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxCombInput.Location = new System.Drawing.Point(6, 19);
            this.flxCombInput.Name = "flxCombInput";
            this.flxCombInput.Rows.Count = 3;
            this.flxCombInput.Rows.DefaultSize = 17;
            this.flxCombInput.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxCombInput.Size = new System.Drawing.Size(352, 53);
            this.flxCombInput.TabIndex = 14;
            this.flxCombInput.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxCombInput_BeforeSelChange);
            this.flxCombInput.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombInput_BeforeEdit);
            this.flxCombInput.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombInput_AfterEdit);
            // 
            // grpFluids
            // 
            this.grpFluids.Controls.Add(this.btnDynamics);
            this.grpFluids.Controls.Add(this.flxFluids);
            this.grpFluids.Location = new System.Drawing.Point(4, 6);
            this.grpFluids.Name = "grpFluids";
            this.grpFluids.Size = new System.Drawing.Size(364, 271);
            this.grpFluids.TabIndex = 16;
            this.grpFluids.TabStop = false;
            this.grpFluids.Text = "Fluids";
            // 
            // btnDynamics
            // 
            this.btnDynamics.Location = new System.Drawing.Point(221, 231);
            this.btnDynamics.Name = "btnDynamics";
            this.btnDynamics.Size = new System.Drawing.Size(136, 31);
            this.btnDynamics.TabIndex = 15;
            this.btnDynamics.Text = "Flow vs Time";
            this.btnDynamics.UseVisualStyleBackColor = true;
            this.btnDynamics.Click += new System.EventHandler(this.btnDynView_Click);
            // 
            // flxFluids
            // 
            this.flxFluids.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxFluids.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxFluids.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxFluids.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxFluids.ColumnInfo = resources.GetString("flxFluids.ColumnInfo");
            this.flxFluids.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxFluids.Location = new System.Drawing.Point(6, 18);
            this.flxFluids.Name = "flxFluids";
            this.flxFluids.Rows.Count = 12;
            this.flxFluids.Rows.DefaultSize = 17;
            this.flxFluids.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxFluids.Size = new System.Drawing.Size(352, 207);
            this.flxFluids.TabIndex = 14;
            this.flxFluids.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFluids_BeforeSelChange);
            this.flxFluids.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluids_BeforeEdit);
            this.flxFluids.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluids_AfterEdit);
            // 
            // tcpEmissions
            // 
            this.tcpEmissions.Controls.Add(this.grpEmissions);
            this.hlpFile.SetHelpKeyword(this.tcpEmissions, "1311");
            this.hlpFile.SetHelpNavigator(this.tcpEmissions, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpEmissions.Location = new System.Drawing.Point(4, 40);
            this.tcpEmissions.Name = "tcpEmissions";
            this.tcpEmissions.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpEmissions, true);
            this.tcpEmissions.Size = new System.Drawing.Size(372, 401);
            this.tcpEmissions.TabIndex = 9;
            this.tcpEmissions.Text = "Emissions";
            this.tcpEmissions.UseVisualStyleBackColor = true;
            // 
            // grpEmissions
            // 
            this.grpEmissions.Controls.Add(this.btnResetToCalcOptions);
            this.grpEmissions.Controls.Add(this.lblEmissions);
            this.grpEmissions.Controls.Add(this.lblHC);
            this.grpEmissions.Controls.Add(this.flxEmissions);
            this.grpEmissions.Location = new System.Drawing.Point(4, 7);
            this.grpEmissions.Name = "grpEmissions";
            this.grpEmissions.Size = new System.Drawing.Size(364, 269);
            this.grpEmissions.TabIndex = 19;
            this.grpEmissions.TabStop = false;
            this.grpEmissions.Text = "Emissions";
            // 
            // btnResetToCalcOptions
            // 
            this.btnResetToCalcOptions.Location = new System.Drawing.Point(165, 225);
            this.btnResetToCalcOptions.Name = "btnResetToCalcOptions";
            this.btnResetToCalcOptions.Size = new System.Drawing.Size(192, 32);
            this.btnResetToCalcOptions.TabIndex = 17;
            this.btnResetToCalcOptions.Text = "Reset to Calc Options Values";
            this.btnResetToCalcOptions.UseVisualStyleBackColor = true;
            this.btnResetToCalcOptions.Click += new System.EventHandler(this.btnResetToCalcOptions_Click);
            // 
            // lblEmissions
            // 
            this.lblEmissions.AutoSize = true;
            this.lblEmissions.Location = new System.Drawing.Point(67, 72);
            this.lblEmissions.Name = "lblEmissions";
            this.lblEmissions.Size = new System.Drawing.Size(218, 13);
            this.lblEmissions.TabIndex = 16;
            this.lblEmissions.Text = "Using global values set in Calc Options view.";
            // 
            // lblHC
            // 
            this.lblHC.Location = new System.Drawing.Point(6, 226);
            this.lblHC.Name = "lblHC";
            this.lblHC.Size = new System.Drawing.Size(126, 32);
            this.lblHC.TabIndex = 15;
            this.lblHC.Text = "Unburnt hydrocarbons reported as methane";
            // 
            // flxEmissions
            // 
            this.flxEmissions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxEmissions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxEmissions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxEmissions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxEmissions.ColumnInfo = resources.GetString("flxEmissions.ColumnInfo");
            this.flxEmissions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxEmissions.Location = new System.Drawing.Point(6, 18);
            this.flxEmissions.Name = "flxEmissions";
            this.flxEmissions.Rows.Count = 11;
            this.flxEmissions.Rows.DefaultSize = 17;
            this.flxEmissions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxEmissions.Size = new System.Drawing.Size(352, 189);
            this.flxEmissions.TabIndex = 14;
            this.flxEmissions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxEmissions_BeforeSelChange);
            this.flxEmissions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEmissions_BeforeEdit);
            this.flxEmissions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEmissions_AfterEdit);
            // 
            // tcpResults
            // 
            this.tcpResults.Controls.Add(this.grpPressure);
            this.tcpResults.Controls.Add(this.grpResults);
            this.hlpFile.SetHelpKeyword(this.tcpResults, "1306");
            this.hlpFile.SetHelpNavigator(this.tcpResults, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpResults.Location = new System.Drawing.Point(4, 40);
            this.tcpResults.Name = "tcpResults";
            this.tcpResults.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpResults, true);
            this.tcpResults.Size = new System.Drawing.Size(372, 401);
            this.tcpResults.TabIndex = 3;
            this.tcpResults.Text = "Results";
            this.tcpResults.UseVisualStyleBackColor = true;
            // 
            // grpPressure
            // 
            this.grpPressure.Controls.Add(this.flxPressure);
            this.grpPressure.Location = new System.Drawing.Point(4, 219);
            this.grpPressure.Name = "grpPressure";
            this.grpPressure.Size = new System.Drawing.Size(364, 177);
            this.grpPressure.TabIndex = 17;
            this.grpPressure.TabStop = false;
            this.grpPressure.Text = "Pressure Profile";
            // 
            // flxPressure
            // 
            this.flxPressure.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPressure.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxPressure.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPressure.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPressure.ColumnInfo = resources.GetString("flxPressure.ColumnInfo");
            this.flxPressure.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxPressure.Location = new System.Drawing.Point(6, 16);
            this.flxPressure.Name = "flxPressure";
            this.flxPressure.Rows.Count = 9;
            this.flxPressure.Rows.DefaultSize = 17;
            this.flxPressure.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPressure.Size = new System.Drawing.Size(352, 155);
            this.flxPressure.TabIndex = 14;
            this.flxPressure.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPressure_BeforeSelChange);
            this.flxPressure.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPressure_BeforeEdit);
            this.flxPressure.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPressure_AfterEdit);
            // 
            // grpResults
            // 
            this.grpResults.Controls.Add(this.flxResults);
            this.grpResults.Location = new System.Drawing.Point(4, 3);
            this.grpResults.Name = "grpResults";
            this.grpResults.Size = new System.Drawing.Size(364, 212);
            this.grpResults.TabIndex = 16;
            this.grpResults.TabStop = false;
            this.grpResults.Text = "Tip Results";
            // 
            // flxResults
            // 
            this.flxResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxResults.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxResults.ColumnInfo = resources.GetString("flxResults.ColumnInfo");
            this.flxResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxResults.Location = new System.Drawing.Point(6, 16);
            this.flxResults.Name = "flxResults";
            this.flxResults.Rows.Count = 11;
            this.flxResults.Rows.DefaultSize = 17;
            this.flxResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxResults.Size = new System.Drawing.Size(352, 189);
            this.flxResults.TabIndex = 14;
            this.flxResults.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxResults_BeforeSelChange);
            this.flxResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_BeforeEdit);
            this.flxResults.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_AfterEdit);
            // 
            // tcpNoise
            // 
            this.tcpNoise.Controls.Add(this.grpSpectrumResults);
            this.tcpNoise.Controls.Add(this.grpNoiseResults);
            this.hlpFile.SetHelpKeyword(this.tcpNoise, "1307");
            this.hlpFile.SetHelpNavigator(this.tcpNoise, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpNoise.Location = new System.Drawing.Point(4, 40);
            this.tcpNoise.Name = "tcpNoise";
            this.tcpNoise.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpNoise, true);
            this.tcpNoise.Size = new System.Drawing.Size(372, 401);
            this.tcpNoise.TabIndex = 4;
            this.tcpNoise.Text = "Noise Results";
            this.tcpNoise.UseVisualStyleBackColor = true;
            // 
            // grpSpectrumResults
            // 
            this.grpSpectrumResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSpectrumResults.Controls.Add(this.btnNoiseExport);
            this.grpSpectrumResults.Controls.Add(this.cbNoiseDisplay);
            this.grpSpectrumResults.Controls.Add(this.lblNoiseDisplay);
            this.grpSpectrumResults.Controls.Add(this.flxSpectrumResults);
            this.grpSpectrumResults.Controls.Add(this.ch2dNoiseSpectrum);
            this.grpSpectrumResults.Location = new System.Drawing.Point(4, 89);
            this.grpSpectrumResults.Name = "grpSpectrumResults";
            this.grpSpectrumResults.Size = new System.Drawing.Size(364, 304);
            this.grpSpectrumResults.TabIndex = 17;
            this.grpSpectrumResults.TabStop = false;
            this.grpSpectrumResults.Text = "Noise Spectrum Results";
            // 
            // btnNoiseExport
            // 
            this.btnNoiseExport.Location = new System.Drawing.Point(244, 17);
            this.btnNoiseExport.Name = "btnNoiseExport";
            this.btnNoiseExport.Size = new System.Drawing.Size(113, 22);
            this.btnNoiseExport.TabIndex = 17;
            this.btnNoiseExport.Text = "Export";
            this.btnNoiseExport.UseVisualStyleBackColor = true;
            this.btnNoiseExport.Click += new System.EventHandler(this.btnNoiseExport_Click);
            // 
            // cbNoiseDisplay
            // 
            this.cbNoiseDisplay.FormattingEnabled = true;
            this.cbNoiseDisplay.Items.AddRange(new object[] {
            "Table",
            "Plot"});
            this.cbNoiseDisplay.Location = new System.Drawing.Point(55, 19);
            this.cbNoiseDisplay.Name = "cbNoiseDisplay";
            this.cbNoiseDisplay.Size = new System.Drawing.Size(151, 21);
            this.cbNoiseDisplay.TabIndex = 16;
            this.cbNoiseDisplay.SelectedIndexChanged += cbNoiseDisplay_SelectedIndexChanged;
            // 
            // lblNoiseDisplay
            // 
            this.lblNoiseDisplay.AutoSize = true;
            this.lblNoiseDisplay.Location = new System.Drawing.Point(8, 22);
            this.lblNoiseDisplay.Name = "lblNoiseDisplay";
            this.lblNoiseDisplay.Size = new System.Drawing.Size(41, 13);
            this.lblNoiseDisplay.TabIndex = 15;
            this.lblNoiseDisplay.Text = "Display";
            // 
            // flxSpectrumResults
            // 
            this.flxSpectrumResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxSpectrumResults.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxSpectrumResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxSpectrumResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSpectrumResults.ColumnInfo = resources.GetString("flxSpectrumResults.ColumnInfo");
            this.flxSpectrumResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxSpectrumResults.Location = new System.Drawing.Point(6, 51);
            this.flxSpectrumResults.Name = "flxSpectrumResults";
            this.flxSpectrumResults.Rows.Count = 12;
            this.flxSpectrumResults.Rows.DefaultSize = 17;
            this.flxSpectrumResults.Rows.Fixed = 2;
            this.flxSpectrumResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxSpectrumResults.Size = new System.Drawing.Size(352, 206);
            this.flxSpectrumResults.TabIndex = 14;
            // 
            // ch2dNoiseSpectrum
            // 
            this.ch2dNoiseSpectrum.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ch2dNoiseSpectrum.BackColor = System.Drawing.Color.Transparent;
            this.ch2dNoiseSpectrum.Location = new System.Drawing.Point(6, 51);
            this.ch2dNoiseSpectrum.Name = "ch2dNoiseSpectrum";
            this.ch2dNoiseSpectrum.PropBag = resources.GetString("ch2dNoiseSpectrum.PropBag");
            this.ch2dNoiseSpectrum.Size = new System.Drawing.Size(351, 206);
            this.ch2dNoiseSpectrum.TabIndex = 18;
            // 
            // grpNoiseResults
            // 
            this.grpNoiseResults.Controls.Add(this.flxNoiseResults);
            this.grpNoiseResults.Location = new System.Drawing.Point(4, 6);
            this.grpNoiseResults.Name = "grpNoiseResults";
            this.grpNoiseResults.Size = new System.Drawing.Size(364, 77);
            this.grpNoiseResults.TabIndex = 16;
            this.grpNoiseResults.TabStop = false;
            this.grpNoiseResults.Text = "Noise Results";
            // 
            // flxNoiseResults
            // 
            this.flxNoiseResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxNoiseResults.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxNoiseResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxNoiseResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxNoiseResults.ColumnInfo = resources.GetString("flxNoiseResults.ColumnInfo");
            this.flxNoiseResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxNoiseResults.Location = new System.Drawing.Point(6, 18);
            this.flxNoiseResults.Name = "flxNoiseResults";
            this.flxNoiseResults.Rows.Count = 3;
            this.flxNoiseResults.Rows.DefaultSize = 17;
            this.flxNoiseResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxNoiseResults.Size = new System.Drawing.Size(352, 53);
            this.flxNoiseResults.TabIndex = 14;
            this.flxNoiseResults.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxNoiseResults_BeforeSelChange);
            this.flxNoiseResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxNoiseResults_BeforeEdit);
            this.flxNoiseResults.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxNoiseResults_AfterEdit);
            // 
            // tcpFlameShape
            // 
            this.tcpFlameShape.Controls.Add(this.grpFlameShape);
            this.tcpFlameShape.Controls.Add(this.grpEndTip);
            this.hlpFile.SetHelpKeyword(this.tcpFlameShape, "1308");
            this.hlpFile.SetHelpNavigator(this.tcpFlameShape, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpFlameShape.Location = new System.Drawing.Point(4, 40);
            this.tcpFlameShape.Name = "tcpFlameShape";
            this.tcpFlameShape.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpFlameShape, true);
            this.tcpFlameShape.Size = new System.Drawing.Size(372, 401);
            this.tcpFlameShape.TabIndex = 5;
            this.tcpFlameShape.Text = "Flame Shape";
            this.tcpFlameShape.UseVisualStyleBackColor = true;
            // 
            // grpFlameShape
            // 
            this.grpFlameShape.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFlameShape.Controls.Add(this.btnExportFlameShape);
            this.grpFlameShape.Controls.Add(this.cbFlameShapeDisplay);
            this.grpFlameShape.Controls.Add(this.lblFlameShapeDisplay);
            this.grpFlameShape.Controls.Add(this.flxFlameShape);
            this.grpFlameShape.Controls.Add(this.ch3dFlameShape3D);
            this.grpFlameShape.Controls.Add(this.ch2dFlameShape);
            this.grpFlameShape.Location = new System.Drawing.Point(4, 131);
            this.grpFlameShape.Name = "grpFlameShape";
            this.grpFlameShape.Size = new System.Drawing.Size(364, 262);
            this.grpFlameShape.TabIndex = 17;
            this.grpFlameShape.TabStop = false;
            this.grpFlameShape.Text = "Flame Shape";
            // 
            // btnExportFlameShape
            // 
            this.btnExportFlameShape.Location = new System.Drawing.Point(244, 15);
            this.btnExportFlameShape.Name = "btnExportFlameShape";
            this.btnExportFlameShape.Size = new System.Drawing.Size(113, 22);
            this.btnExportFlameShape.TabIndex = 20;
            this.btnExportFlameShape.Text = "Export";
            this.btnExportFlameShape.UseVisualStyleBackColor = true;
            this.btnExportFlameShape.Click += new System.EventHandler(this.btnExportFlameShape_Click);
            // 
            // cbFlameShapeDisplay
            // 
            this.cbFlameShapeDisplay.FormattingEnabled = true;
            this.cbFlameShapeDisplay.Items.AddRange(new object[] {
            "Table",
            "3D Plot",
            "2D Plot - Northing-Easting",
            "2D Plot - Northing-Elevation",
            "2D Plot - Easting-Elevation"});
            this.cbFlameShapeDisplay.Location = new System.Drawing.Point(55, 17);
            this.cbFlameShapeDisplay.Name = "cbFlameShapeDisplay";
            this.cbFlameShapeDisplay.Size = new System.Drawing.Size(151, 21);
            this.cbFlameShapeDisplay.TabIndex = 19;
            this.cbFlameShapeDisplay.SelectedIndexChanged += new System.EventHandler(this.cbFlameShapeDisplay_SelectedIndexChanged);
            // 
            // lblFlameShapeDisplay
            // 
            this.lblFlameShapeDisplay.AutoSize = true;
            this.lblFlameShapeDisplay.Location = new System.Drawing.Point(8, 20);
            this.lblFlameShapeDisplay.Name = "lblFlameShapeDisplay";
            this.lblFlameShapeDisplay.Size = new System.Drawing.Size(41, 13);
            this.lblFlameShapeDisplay.TabIndex = 18;
            this.lblFlameShapeDisplay.Text = "Display";
            // 
            // flxFlameShape
            // 
            this.flxFlameShape.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxFlameShape.AllowEditing = false;
            this.flxFlameShape.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxFlameShape.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxFlameShape.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flxFlameShape.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxFlameShape.ColumnInfo = resources.GetString("flxFlameShape.ColumnInfo");
            this.flxFlameShape.Location = new System.Drawing.Point(5, 46);
            this.flxFlameShape.Name = "flxFlameShape";
            this.flxFlameShape.Rows.Count = 20;
            this.flxFlameShape.Rows.DefaultSize = 17;
            this.flxFlameShape.Rows.Fixed = 0;
            this.flxFlameShape.Rows.Frozen = 1;
            this.flxFlameShape.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxFlameShape.Size = new System.Drawing.Size(352, 208);
            this.flxFlameShape.StyleInfo = resources.GetString("flxFlameShape.StyleInfo");
            this.flxFlameShape.TabIndex = 14;
            // 
            // ch3dFlameShape3D
            // 
            this.ch3dFlameShape3D.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ch3dFlameShape3D.BackColor = System.Drawing.Color.Transparent;
            this.ch3dFlameShape3D.Location = new System.Drawing.Point(6, 69);
            this.ch3dFlameShape3D.Name = "ch3dFlameShape3D";
            this.ch3dFlameShape3D.PropBag = resources.GetString("ch3dFlameShape3D.PropBag");
            this.ch3dFlameShape3D.Size = new System.Drawing.Size(351, 164);
            this.ch3dFlameShape3D.TabIndex = 22;
            // 
            // ch2dFlameShape
            // 
            this.ch2dFlameShape.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ch2dFlameShape.BackColor = System.Drawing.Color.Transparent;
            this.ch2dFlameShape.Location = new System.Drawing.Point(6, 69);
            this.ch2dFlameShape.Name = "ch2dFlameShape";
            this.ch2dFlameShape.PropBag = resources.GetString("ch2dFlameShape.PropBag");
            this.ch2dFlameShape.Size = new System.Drawing.Size(351, 164);
            this.ch2dFlameShape.TabIndex = 21;
            // 
            // grpEndTip
            // 
            this.grpEndTip.Controls.Add(this.flxEndOfTip);
            this.grpEndTip.Location = new System.Drawing.Point(4, 6);
            this.grpEndTip.Name = "grpEndTip";
            this.grpEndTip.Size = new System.Drawing.Size(364, 119);
            this.grpEndTip.TabIndex = 16;
            this.grpEndTip.TabStop = false;
            this.grpEndTip.Text = "End of Tip";
            // 
            // flxEndOfTip
            // 
            this.flxEndOfTip.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxEndOfTip.AllowFreezing = C1.Win.C1FlexGrid.AllowFreezingEnum.Both;
            this.flxEndOfTip.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxEndOfTip.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxEndOfTip.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxEndOfTip.ColumnInfo = resources.GetString("flxEndOfTip.ColumnInfo");
            this.flxEndOfTip.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxEndOfTip.Location = new System.Drawing.Point(6, 18);
            this.flxEndOfTip.Name = "flxEndOfTip";
            this.flxEndOfTip.Rows.Count = 5;
            this.flxEndOfTip.Rows.DefaultSize = 17;
            this.flxEndOfTip.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxEndOfTip.Size = new System.Drawing.Size(352, 87);
            this.flxEndOfTip.TabIndex = 14;
            this.flxEndOfTip.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxEndOfTip_BeforeSelChange);
            this.flxEndOfTip.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEndOfTip_BeforeEdit);
            this.flxEndOfTip.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEndOfTip_AfterEdit);
            // 
            // tcpCombResults
            // 
            this.tcpCombResults.Controls.Add(this.grpFlameTemp);
            this.tcpCombResults.Controls.Add(this.grpCombResMole);
            this.tcpCombResults.Controls.Add(this.grpCombResMass);
            this.hlpFile.SetHelpKeyword(this.tcpCombResults, "1312");
            this.hlpFile.SetHelpNavigator(this.tcpCombResults, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpCombResults.Location = new System.Drawing.Point(4, 40);
            this.tcpCombResults.Name = "tcpCombResults";
            this.tcpCombResults.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpCombResults, true);
            this.tcpCombResults.Size = new System.Drawing.Size(372, 401);
            this.tcpCombResults.TabIndex = 8;
            this.tcpCombResults.Text = "Combustion Results";
            this.tcpCombResults.UseVisualStyleBackColor = true;
            // 
            // grpFlameTemp
            // 
            this.grpFlameTemp.Controls.Add(this.flxFlameTemp);
            this.grpFlameTemp.Location = new System.Drawing.Point(4, 10);
            this.grpFlameTemp.Name = "grpFlameTemp";
            this.grpFlameTemp.Size = new System.Drawing.Size(364, 80);
            this.grpFlameTemp.TabIndex = 19;
            this.grpFlameTemp.TabStop = false;
            this.grpFlameTemp.Text = "Flame Temperatures";
            // 
            // flxFlameTemp
            // 
            this.flxFlameTemp.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxFlameTemp.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxFlameTemp.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxFlameTemp.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxFlameTemp.ColumnInfo = resources.GetString("flxFlameTemp.ColumnInfo");
            this.flxFlameTemp.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxFlameTemp.Location = new System.Drawing.Point(6, 18);
            this.flxFlameTemp.Name = "flxFlameTemp";
            this.flxFlameTemp.Rows.Count = 3;
            this.flxFlameTemp.Rows.DefaultSize = 17;
            this.flxFlameTemp.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxFlameTemp.Size = new System.Drawing.Size(352, 53);
            this.flxFlameTemp.TabIndex = 14;
            this.flxFlameTemp.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFlameTemp_BeforeSelChange);
            this.flxFlameTemp.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFlameTemp_BeforeEdit);
            this.flxFlameTemp.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFlameTemp_AfterEdit);
            // 
            // grpCombResMole
            // 
            this.grpCombResMole.Controls.Add(this.flxCombResMole);
            this.grpCombResMole.Location = new System.Drawing.Point(4, 247);
            this.grpCombResMole.Name = "grpCombResMole";
            this.grpCombResMole.Size = new System.Drawing.Size(364, 146);
            this.grpCombResMole.TabIndex = 18;
            this.grpCombResMole.TabStop = false;
            this.grpCombResMole.Text = "Combustion Gases - Mole";
            // 
            // flxCombResMole
            // 
            this.flxCombResMole.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxCombResMole.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxCombResMole.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxCombResMole.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxCombResMole.ColumnInfo = resources.GetString("flxCombResMole.ColumnInfo");
            this.flxCombResMole.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxCombResMole.Location = new System.Drawing.Point(6, 18);
            this.flxCombResMole.Name = "flxCombResMole";
            this.flxCombResMole.Rows.Count = 7;
            this.flxCombResMole.Rows.DefaultSize = 17;
            this.flxCombResMole.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxCombResMole.Size = new System.Drawing.Size(352, 122);
            this.flxCombResMole.TabIndex = 14;
            this.flxCombResMole.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxCombResMole_BeforeSelChange);
            this.flxCombResMole.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombResMole_BeforeEdit);
            this.flxCombResMole.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombResMole_AfterEdit);
            // 
            // grpCombResMass
            // 
            this.grpCombResMass.Controls.Add(this.flxCombResMass);
            this.grpCombResMass.Location = new System.Drawing.Point(4, 96);
            this.grpCombResMass.Name = "grpCombResMass";
            this.grpCombResMass.Size = new System.Drawing.Size(364, 146);
            this.grpCombResMass.TabIndex = 17;
            this.grpCombResMass.TabStop = false;
            this.grpCombResMass.Text = "Combustion Gases - Mass";
            // 
            // flxCombResMass
            // 
            this.flxCombResMass.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxCombResMass.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxCombResMass.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxCombResMass.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxCombResMass.ColumnInfo = resources.GetString("flxCombResMass.ColumnInfo");
            this.flxCombResMass.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxCombResMass.Location = new System.Drawing.Point(6, 18);
            this.flxCombResMass.Name = "flxCombResMass";
            this.flxCombResMass.Rows.Count = 7;
            this.flxCombResMass.Rows.DefaultSize = 17;
            this.flxCombResMass.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxCombResMass.Size = new System.Drawing.Size(352, 122);
            this.flxCombResMass.TabIndex = 14;
            this.flxCombResMass.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxCombResMass_BeforeSelChange);
            this.flxCombResMass.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombResMass_BeforeEdit);
            this.flxCombResMass.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCombResMass_AfterEdit);
            // 
            // tcpPurgeGas
            // 
            this.tcpPurgeGas.Controls.Add(this.btnPurgeCalcs);
            this.tcpPurgeGas.Controls.Add(this.grpPurgeResults);
            this.tcpPurgeGas.Controls.Add(this.grpPurgeInput);
            this.hlpFile.SetHelpKeyword(this.tcpPurgeGas, "1309");
            this.hlpFile.SetHelpNavigator(this.tcpPurgeGas, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpPurgeGas.Location = new System.Drawing.Point(4, 40);
            this.tcpPurgeGas.Name = "tcpPurgeGas";
            this.tcpPurgeGas.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpPurgeGas, true);
            this.tcpPurgeGas.Size = new System.Drawing.Size(372, 401);
            this.tcpPurgeGas.TabIndex = 6;
            this.tcpPurgeGas.Text = "Purge Gas";
            this.tcpPurgeGas.UseVisualStyleBackColor = true;
            // 
            // btnPurgeCalcs
            // 
            this.btnPurgeCalcs.Location = new System.Drawing.Point(228, 303);
            this.btnPurgeCalcs.Name = "btnPurgeCalcs";
            this.btnPurgeCalcs.Size = new System.Drawing.Size(133, 29);
            this.btnPurgeCalcs.TabIndex = 18;
            this.btnPurgeCalcs.Text = "Update Purge Calcs";
            this.btnPurgeCalcs.UseVisualStyleBackColor = true;
            this.btnPurgeCalcs.Click += new System.EventHandler(this.btnPurgeCalcs_Click);
            // 
            // grpPurgeResults
            // 
            this.grpPurgeResults.Controls.Add(this.flxPurgeResults);
            this.grpPurgeResults.Location = new System.Drawing.Point(4, 165);
            this.grpPurgeResults.Name = "grpPurgeResults";
            this.grpPurgeResults.Size = new System.Drawing.Size(364, 127);
            this.grpPurgeResults.TabIndex = 17;
            this.grpPurgeResults.TabStop = false;
            this.grpPurgeResults.Text = "Purge Gas Results";
            // 
            // flxPurgeResults
            // 
            this.flxPurgeResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPurgeResults.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxPurgeResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPurgeResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPurgeResults.ColumnInfo = resources.GetString("flxPurgeResults.ColumnInfo");
            this.flxPurgeResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxPurgeResults.Location = new System.Drawing.Point(6, 18);
            this.flxPurgeResults.Name = "flxPurgeResults";
            this.flxPurgeResults.Rows.Count = 6;
            this.flxPurgeResults.Rows.DefaultSize = 17;
            this.flxPurgeResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPurgeResults.Size = new System.Drawing.Size(352, 104);
            this.flxPurgeResults.TabIndex = 14;
            this.flxPurgeResults.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPurgeResults_BeforeSelChange);
            this.flxPurgeResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPurgeResults_BeforeEdit);
            this.flxPurgeResults.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPurgeResults_AfterEdit);
            // 
            // grpPurgeInput
            // 
            this.grpPurgeInput.Controls.Add(this.flxPurgeInput);
            this.grpPurgeInput.Location = new System.Drawing.Point(4, 5);
            this.grpPurgeInput.Name = "grpPurgeInput";
            this.grpPurgeInput.Size = new System.Drawing.Size(364, 154);
            this.grpPurgeInput.TabIndex = 16;
            this.grpPurgeInput.TabStop = false;
            this.grpPurgeInput.Text = "Purge Gas Input Data";
            // 
            // flxPurgeInput
            // 
            this.flxPurgeInput.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPurgeInput.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxPurgeInput.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPurgeInput.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPurgeInput.ColumnInfo = resources.GetString("flxPurgeInput.ColumnInfo");
            this.flxPurgeInput.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.flxPurgeInput.Location = new System.Drawing.Point(6, 18);
            this.flxPurgeInput.Name = "flxPurgeInput";
            this.flxPurgeInput.Rows.Count = 7;
            this.flxPurgeInput.Rows.DefaultSize = 17;
            this.flxPurgeInput.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPurgeInput.Size = new System.Drawing.Size(352, 121);
            this.flxPurgeInput.TabIndex = 14;
            this.flxPurgeInput.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPurgeInput_BeforeSelChange);
            this.flxPurgeInput.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPurgeInput_BeforeEdit);
            this.flxPurgeInput.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPurgeInput_AfterEdit);
            // 
            // tbTipName
            // 
            this.tbTipName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hlpFile.SetHelpKeyword(this.tbTipName, "1301");
            this.hlpFile.SetHelpNavigator(this.tbTipName, System.Windows.Forms.HelpNavigator.TopicId);
            this.tbTipName.Location = new System.Drawing.Point(58, 12);
            this.tbTipName.Name = "tbTipName";
            this.hlpFile.SetShowHelp(this.tbTipName, true);
            this.tbTipName.Size = new System.Drawing.Size(282, 20);
            this.tbTipName.TabIndex = 6;
            this.tbTipName.Leave += new System.EventHandler(this.tbTipName_Leave);
            // 
            // envLabel
            // 
            this.envLabel.AutoSize = true;
            this.envLabel.Location = new System.Drawing.Point(6, 14);
            this.envLabel.Name = "envLabel";
            this.envLabel.Size = new System.Drawing.Size(35, 13);
            this.envLabel.TabIndex = 5;
            this.envLabel.Text = "Name";
            // 
            // tbTipStatus
            // 
            this.tbTipStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTipStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tbTipStatus.Location = new System.Drawing.Point(91, 496);
            this.tbTipStatus.Name = "tbTipStatus";
            this.tbTipStatus.Size = new System.Drawing.Size(219, 20);
            this.tbTipStatus.TabIndex = 11;
            this.tbTipStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(6, 489);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 32);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // chkIgnoreTip
            // 
            this.chkIgnoreTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreTip.AutoSize = true;
            this.chkIgnoreTip.Location = new System.Drawing.Point(316, 498);
            this.chkIgnoreTip.Name = "chkIgnoreTip";
            this.chkIgnoreTip.Size = new System.Drawing.Size(62, 17);
            this.chkIgnoreTip.TabIndex = 12;
            this.chkIgnoreTip.Text = "Ignored";
            this.chkIgnoreTip.UseVisualStyleBackColor = true;
            this.chkIgnoreTip.CheckedChanged += new System.EventHandler(this.chkIgnoreTip_CheckedChanged);
            // 
            // btnDynView
            // 
            this.btnDynView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDynView.Image = ((System.Drawing.Image)(resources.GetObject("btnDynView.Image")));
            this.btnDynView.Location = new System.Drawing.Point(346, 5);
            this.btnDynView.Name = "btnDynView";
            this.btnDynView.Size = new System.Drawing.Size(32, 32);
            this.btnDynView.TabIndex = 13;
            this.btnDynView.UseVisualStyleBackColor = true;
            this.btnDynView.Click += new System.EventHandler(this.btnDynView_Click);
            // 
            // btnSaveCurve
            // 
            this.btnSaveCurve.Location = new System.Drawing.Point(244, 21);
            this.btnSaveCurve.Name = "btnSaveCurve";
            this.btnSaveCurve.Size = new System.Drawing.Size(113, 24);
            this.btnSaveCurve.TabIndex = 15;
            this.btnSaveCurve.Text = "Save Noise Curve";
            this.btnSaveCurve.UseVisualStyleBackColor = true;
            this.btnSaveCurve.Click += new System.EventHandler(this.btnSaveCurve_Click);
            // 
            // btnSaveDPCurve
            // 
            this.btnSaveDPCurve.Location = new System.Drawing.Point(244, 50);
            this.btnSaveDPCurve.Name = "btnSaveDPCurve";
            this.btnSaveDPCurve.Size = new System.Drawing.Size(113, 24);
            this.btnSaveDPCurve.TabIndex = 15;
            this.btnSaveDPCurve.Text = "Save DP Curve";
            this.btnSaveDPCurve.UseVisualStyleBackColor = true;
            this.btnSaveDPCurve.Click += new System.EventHandler(this.btnSaveDPCurve_Click);
            // 
            // btnClearDPCurveData
            // 
            this.btnClearDPCurveData.Location = new System.Drawing.Point(244, 108);
            this.btnClearDPCurveData.Name = "btnClearDPCurveData";
            this.btnClearDPCurveData.Size = new System.Drawing.Size(113, 24);
            this.btnClearDPCurveData.TabIndex = 15;
            this.btnClearDPCurveData.Text = "Clear All Data";
            this.btnClearDPCurveData.UseVisualStyleBackColor = true;
            this.btnClearDPCurveData.Click += new System.EventHandler(this.btnClearDPCurveData_Click);
            // 
            // btnClearDPCurveSelected
            // 
            this.btnClearDPCurveSelected.Location = new System.Drawing.Point(244, 79);
            this.btnClearDPCurveSelected.Name = "btnClearDPCurveSelected";
            this.btnClearDPCurveSelected.Size = new System.Drawing.Size(113, 24);
            this.btnClearDPCurveSelected.TabIndex = 15;
            this.btnClearDPCurveSelected.Text = "Clear Selected Row";
            this.btnClearDPCurveSelected.UseVisualStyleBackColor = true;
            this.btnClearDPCurveSelected.Click += new System.EventHandler(this.btnClearDPCurveSelected_Click);
            // 
            // viewTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 526);
            this.Controls.Add(this.btnDynView);
            this.Controls.Add(this.chkIgnoreTip);
            this.Controls.Add(this.tbTipStatus);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.tbTipName);
            this.Controls.Add(this.envLabel);
            this.Controls.Add(this.tcTip);
            this.hlpFile.SetHelpKeyword(this, "1310");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(398, 560);
            this.Name = "viewTip";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Tip";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewTip_FormClosing);
            this.Load += new System.EventHandler(this.viewTip_Load);
            this.tcTip.ResumeLayout(false);
            this.tcpDetails.ResumeLayout(false);
            this.grpMethods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxMethods)).EndInit();
            this.grpDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).EndInit();
            this.tcpNoiseInput.ResumeLayout(false);
            this.grpSpectrumData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxCombSpectrumData)).EndInit();
            this.grpNoiseMethod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxNoiseMethod)).EndInit();
            this.tcpDPCurvesInput.ResumeLayout(false);
            this.grpDPCurvesData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxDPCurvesData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2dDPCurvePlot)).EndInit();
            this.grpDPCurvesMethod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxDPCurvesMethod)).EndInit();
            this.tcpDimensions.ResumeLayout(false);
            this.grpStack.ResumeLayout(false);
            this.grpStack.PerformLayout();
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDimensions)).EndInit();
            this.tcpFluids.ResumeLayout(false);
            this.grpCombInput.ResumeLayout(false);
            this.grpCombInput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxCombInput)).EndInit();
            this.grpFluids.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxFluids)).EndInit();
            this.tcpEmissions.ResumeLayout(false);
            this.grpEmissions.ResumeLayout(false);
            this.grpEmissions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxEmissions)).EndInit();
            this.tcpResults.ResumeLayout(false);
            this.grpPressure.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxPressure)).EndInit();
            this.grpResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
            this.tcpNoise.ResumeLayout(false);
            this.grpSpectrumResults.ResumeLayout(false);
            this.grpSpectrumResults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxSpectrumResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2dNoiseSpectrum)).EndInit();
            this.grpNoiseResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxNoiseResults)).EndInit();
            this.tcpFlameShape.ResumeLayout(false);
            this.grpFlameShape.ResumeLayout(false);
            this.grpFlameShape.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFlameShape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch3dFlameShape3D)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2dFlameShape)).EndInit();
            this.grpEndTip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxEndOfTip)).EndInit();
            this.tcpCombResults.ResumeLayout(false);
            this.grpFlameTemp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxFlameTemp)).EndInit();
            this.grpCombResMole.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxCombResMole)).EndInit();
            this.grpCombResMass.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxCombResMass)).EndInit();
            this.tcpPurgeGas.ResumeLayout(false);
            this.grpPurgeResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxPurgeResults)).EndInit();
            this.grpPurgeInput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxPurgeInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tcTip;
        private System.Windows.Forms.TabPage tcpDetails;
        private System.Windows.Forms.GroupBox grpMethods;
        private System.Windows.Forms.Button btnRadiationInput;
        private C1.Win.C1FlexGrid.C1FlexGrid flxMethods;
        private System.Windows.Forms.GroupBox grpDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDetails;
        private System.Windows.Forms.TabPage tcpNoiseInput;
        private System.Windows.Forms.GroupBox grpSpectrumData;
        private C1.Win.C1FlexGrid.C1FlexGrid flxCombSpectrumData;
        private System.Windows.Forms.GroupBox grpNoiseMethod;
        private C1.Win.C1FlexGrid.C1FlexGrid flxNoiseMethod;
        private System.Windows.Forms.TabPage tcpDPCurvesInput;
        private System.Windows.Forms.GroupBox grpDPCurvesData;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDPCurvesData;
        private System.Windows.Forms.GroupBox grpDPCurvesMethod;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDPCurvesMethod;
        private System.Windows.Forms.TabPage tcpDimensions;
        private System.Windows.Forms.GroupBox grpStack;
        private System.Windows.Forms.ComboBox sbOnStack;
        private System.Windows.Forms.Label lblOnStack;
        private System.Windows.Forms.GroupBox grpDimensions;
        private System.Windows.Forms.Button btnSizeMe;
        private System.Windows.Forms.CheckBox chkCalcOpening;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDimensions;
        private System.Windows.Forms.TabPage tcpFluids;
        private System.Windows.Forms.GroupBox grpCombInput;
        private System.Windows.Forms.Label lblFlameTempInfo;
        private System.Windows.Forms.GroupBox grpFluids;
        private System.Windows.Forms.Button btnDynamics;
        private System.Windows.Forms.TabPage tcpEmissions;
        private System.Windows.Forms.GroupBox grpEmissions;
        private System.Windows.Forms.Button btnResetToCalcOptions;
        private System.Windows.Forms.Label lblEmissions;
        private System.Windows.Forms.Label lblHC;
        private System.Windows.Forms.TabPage tcpResults;
        private System.Windows.Forms.GroupBox grpPressure;
        private C1.Win.C1FlexGrid.C1FlexGrid flxPressure;
        private System.Windows.Forms.GroupBox grpResults;
        private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
        private System.Windows.Forms.TabPage tcpNoise;
        private System.Windows.Forms.GroupBox grpSpectrumResults;
        private System.Windows.Forms.Button btnNoiseExport;
        private System.Windows.Forms.ComboBox cbNoiseDisplay;
        private System.Windows.Forms.Label lblNoiseDisplay;
        private C1.Win.C1FlexGrid.C1FlexGrid flxSpectrumResults;
        private C1.Win.C1Chart.C1Chart ch2dNoiseSpectrum;
        private System.Windows.Forms.GroupBox grpNoiseResults;
        private C1.Win.C1FlexGrid.C1FlexGrid flxNoiseResults;
        private System.Windows.Forms.TabPage tcpFlameShape;
        private System.Windows.Forms.GroupBox grpFlameShape;
        private System.Windows.Forms.Button btnExportFlameShape;
        private System.Windows.Forms.ComboBox cbFlameShapeDisplay;
        private System.Windows.Forms.Label lblFlameShapeDisplay;
        private C1.Win.C1FlexGrid.C1FlexGrid flxFlameShape;
        private C1.Win.C1Chart3D.C1Chart3D ch3dFlameShape3D;
        private C1.Win.C1Chart.C1Chart ch2dFlameShape;
        private System.Windows.Forms.GroupBox grpEndTip;
        private C1.Win.C1FlexGrid.C1FlexGrid flxEndOfTip;
        private System.Windows.Forms.TabPage tcpCombResults;
        private System.Windows.Forms.GroupBox grpFlameTemp;
        private C1.Win.C1FlexGrid.C1FlexGrid flxFlameTemp;
        private System.Windows.Forms.GroupBox grpCombResMole;
        private C1.Win.C1FlexGrid.C1FlexGrid flxCombResMole;
        private System.Windows.Forms.GroupBox grpCombResMass;
        private C1.Win.C1FlexGrid.C1FlexGrid flxCombResMass;
        private System.Windows.Forms.TabPage tcpPurgeGas;
        private System.Windows.Forms.Button btnPurgeCalcs;
        private System.Windows.Forms.GroupBox grpPurgeResults;
        private C1.Win.C1FlexGrid.C1FlexGrid flxPurgeResults;
        private System.Windows.Forms.GroupBox grpPurgeInput;
        private C1.Win.C1FlexGrid.C1FlexGrid flxPurgeInput;
        private System.Windows.Forms.TextBox tbTipName;
        private System.Windows.Forms.Label envLabel;
        private System.Windows.Forms.TextBox tbTipStatus;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.CheckBox chkIgnoreTip;
        private System.Windows.Forms.HelpProvider hlpFile;
        private System.Windows.Forms.Button btnDynView;
        private System.Windows.Forms.Button btnDPCurveExport;
        private System.Windows.Forms.Button btnSaveCurve;
        private System.Windows.Forms.Button btnSaveDPCurve;
        private System.Windows.Forms.Button btnClearDPCurveData;
        private System.Windows.Forms.Button btnClearDPCurveSelected;
        private C1.Win.C1Chart.C1Chart ch2dDPCurvePlot;
        private System.Windows.Forms.ComboBox cbDPCurveDisplay;
        private System.Windows.Forms.Label lblDPCurveDisplay;
        private System.Windows.Forms.Label lblDPCurveMinimum;
    }
}
