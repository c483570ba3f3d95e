namespace Flaresim
{
    partial class viewEnvironment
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewEnvironment));
            this.btnDelete = new System.Windows.Forms.Button();
            this.tcEnvironment = new System.Windows.Forms.TabControl();
            this.tcpOverall = new System.Windows.Forms.TabPage();
            this.grpTransmissivity = new System.Windows.Forms.GroupBox();
            this.flxTransmissivity = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpBackground = new System.Windows.Forms.GroupBox();
            this.chkUseBackgroundNoise = new System.Windows.Forms.CheckBox();
            this.chkUseSolarRadiation = new System.Windows.Forms.CheckBox();
            this.flxBackground = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpEnvironment = new System.Windows.Forms.GroupBox();
            this.flxEnvironment = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpWindRose = new System.Windows.Forms.TabPage();
            this.grWindSpeedBox = new System.Windows.Forms.GroupBox();
            this.flxSpeedGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblStackSize = new System.Windows.Forms.Label();
            this.chkStackSizing = new System.Windows.Forms.CheckBox();
            this.flxDirectionGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grCalcMode = new System.Windows.Forms.GroupBox();
            this.rbNoWindRose = new System.Windows.Forms.RadioButton();
            this.rbWindSpeedvsDirection = new System.Windows.Forms.RadioButton();
            this.rbWindSpeedArray = new System.Windows.Forms.RadioButton();
            this.tcpDispersion = new System.Windows.Forms.TabPage();
            this.lblCorrectWindSpeed = new System.Windows.Forms.Label();
            this.flxDispData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.envLabel = new System.Windows.Forms.Label();
            this.tbEnvName = new System.Windows.Forms.TextBox();
            this.environmentMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tbEnvStatus = new System.Windows.Forms.TextBox();
            this.chkIgnoreEnv = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cloneThisEnvironmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.tcEnvironment.SuspendLayout();
            this.tcpOverall.SuspendLayout();
            this.grpTransmissivity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxTransmissivity)).BeginInit();
            this.grpBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxBackground)).BeginInit();
            this.grpEnvironment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxEnvironment)).BeginInit();
            this.tcpWindRose.SuspendLayout();
            this.grWindSpeedBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxSpeedGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxDirectionGrid)).BeginInit();
            this.grCalcMode.SuspendLayout();
            this.tcpDispersion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDispData)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(7, 443);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 32);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tcEnvironment
            // 
            this.tcEnvironment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcEnvironment.Controls.Add(this.tcpOverall);
            this.tcEnvironment.Controls.Add(this.tcpWindRose);
            this.tcEnvironment.Controls.Add(this.tcpDispersion);
            this.tcEnvironment.Location = new System.Drawing.Point(2, 40);
            this.tcEnvironment.Name = "tcEnvironment";
            this.tcEnvironment.SelectedIndex = 0;
            this.tcEnvironment.Size = new System.Drawing.Size(377, 397);
            this.tcEnvironment.TabIndex = 2;
            this.tcEnvironment.SelectedIndexChanged += new System.EventHandler(this.tcEnvironment_SelectedIndexChanged);
            // 
            // tcpOverall
            // 
            this.tcpOverall.Controls.Add(this.grpTransmissivity);
            this.tcpOverall.Controls.Add(this.grpBackground);
            this.tcpOverall.Controls.Add(this.grpEnvironment);
            this.hlpFile.SetHelpKeyword(this.tcpOverall, "1273");
            this.hlpFile.SetHelpNavigator(this.tcpOverall, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpOverall.Location = new System.Drawing.Point(4, 22);
            this.tcpOverall.Name = "tcpOverall";
            this.tcpOverall.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpOverall, true);
            this.tcpOverall.Size = new System.Drawing.Size(369, 371);
            this.tcpOverall.TabIndex = 0;
            this.tcpOverall.Text = "Overall";
            this.tcpOverall.UseVisualStyleBackColor = true;
            // 
            // grpTransmissivity
            // 
            this.grpTransmissivity.Controls.Add(this.flxTransmissivity);
            this.grpTransmissivity.Location = new System.Drawing.Point(2, 267);
            this.grpTransmissivity.Name = "grpTransmissivity";
            this.grpTransmissivity.Size = new System.Drawing.Size(364, 94);
            this.grpTransmissivity.TabIndex = 3;
            this.grpTransmissivity.TabStop = false;
            this.grpTransmissivity.Text = "Transmissivity Method";
            // 
            // flxTransmissivity
            // 
            this.flxTransmissivity.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxTransmissivity.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.flxTransmissivity.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxTransmissivity.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxTransmissivity.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxTransmissivity.ColumnInfo = resources.GetString("flxTransmissivity.ColumnInfo");
            this.flxTransmissivity.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxTransmissivity.Location = new System.Drawing.Point(6, 20);
            this.flxTransmissivity.Name = "flxTransmissivity";
            this.flxTransmissivity.Rows.Count = 4;
            this.flxTransmissivity.Rows.DefaultSize = 17;
            this.flxTransmissivity.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxTransmissivity.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.flxTransmissivity.Size = new System.Drawing.Size(352, 70);
            this.flxTransmissivity.StyleInfo = resources.GetString("flxTransmissivity.StyleInfo");
            this.flxTransmissivity.TabIndex = 1;
            this.flxTransmissivity.Tree.LineColor = System.Drawing.Color.Black;
            this.flxTransmissivity.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxTransmissivity_BeforeSelChange);
            this.flxTransmissivity.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxTransmissivity_BeforeEdit);
            this.flxTransmissivity.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxTransmissivity_AfterEdit);
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.chkUseBackgroundNoise);
            this.grpBackground.Controls.Add(this.chkUseSolarRadiation);
            this.grpBackground.Controls.Add(this.flxBackground);
            this.grpBackground.Location = new System.Drawing.Point(2, 158);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(364, 103);
            this.grpBackground.TabIndex = 2;
            this.grpBackground.TabStop = false;
            this.grpBackground.Text = "Background Data";
            // 
            // chkUseBackgroundNoise
            // 
            this.chkUseBackgroundNoise.AutoSize = true;
            this.chkUseBackgroundNoise.Location = new System.Drawing.Point(206, 81);
            this.chkUseBackgroundNoise.Name = "chkUseBackgroundNoise";
            this.chkUseBackgroundNoise.Size = new System.Drawing.Size(152, 17);
            this.chkUseBackgroundNoise.TabIndex = 3;
            this.chkUseBackgroundNoise.Text = "Include Background Noise";
            this.chkUseBackgroundNoise.UseVisualStyleBackColor = true;
            this.chkUseBackgroundNoise.CheckedChanged += new System.EventHandler(this.chkUseBackgroundNoise_CheckedChanged);
            // 
            // chkUseSolarRadiation
            // 
            this.chkUseSolarRadiation.AutoSize = true;
            this.chkUseSolarRadiation.Location = new System.Drawing.Point(6, 81);
            this.chkUseSolarRadiation.Name = "chkUseSolarRadiation";
            this.chkUseSolarRadiation.Size = new System.Drawing.Size(136, 17);
            this.chkUseSolarRadiation.TabIndex = 2;
            this.chkUseSolarRadiation.Text = "Include Solar Radiation";
            this.chkUseSolarRadiation.UseVisualStyleBackColor = true;
            this.chkUseSolarRadiation.CheckedChanged += new System.EventHandler(this.chkUseSolarRadiation_CheckedChanged);
            // 
            // flxBackground
            // 
            this.flxBackground.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxBackground.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.flxBackground.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxBackground.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxBackground.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxBackground.ColumnInfo = resources.GetString("flxBackground.ColumnInfo");
            this.flxBackground.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxBackground.Location = new System.Drawing.Point(6, 20);
            this.flxBackground.Name = "flxBackground";
            this.flxBackground.Rows.Count = 3;
            this.flxBackground.Rows.DefaultSize = 17;
            this.flxBackground.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxBackground.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.flxBackground.Size = new System.Drawing.Size(352, 55);
            this.flxBackground.StyleInfo = resources.GetString("flxBackground.StyleInfo");
            this.flxBackground.TabIndex = 1;
            this.flxBackground.Tree.LineColor = System.Drawing.Color.Black;
            this.flxBackground.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxBackground_BeforeSelChange);
            this.flxBackground.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxBackground_BeforeEdit);
            this.flxBackground.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxBackground_AfterEdit);
            // 
            // grpEnvironment
            // 
            this.grpEnvironment.Controls.Add(this.flxEnvironment);
            this.grpEnvironment.Location = new System.Drawing.Point(4, 6);
            this.grpEnvironment.Name = "grpEnvironment";
            this.grpEnvironment.Size = new System.Drawing.Size(364, 149);
            this.grpEnvironment.TabIndex = 1;
            this.grpEnvironment.TabStop = false;
            this.grpEnvironment.Text = "Atmospheric Conditions";
            // 
            // flxEnvironment
            // 
            this.flxEnvironment.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxEnvironment.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.flxEnvironment.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxEnvironment.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxEnvironment.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxEnvironment.ColumnInfo = resources.GetString("flxEnvironment.ColumnInfo");
            this.flxEnvironment.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxEnvironment.Location = new System.Drawing.Point(6, 20);
            this.flxEnvironment.Name = "flxEnvironment";
            this.flxEnvironment.Rows.Count = 7;
            this.flxEnvironment.Rows.DefaultSize = 17;
            this.flxEnvironment.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxEnvironment.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.flxEnvironment.Size = new System.Drawing.Size(352, 123);
            this.flxEnvironment.StyleInfo = resources.GetString("flxEnvironment.StyleInfo");
            this.flxEnvironment.TabIndex = 1;
            this.flxEnvironment.Tree.LineColor = System.Drawing.Color.Black;
            this.flxEnvironment.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxEnvironment_BeforeSelChange);
            this.flxEnvironment.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnvironment_BeforeEdit);
            this.flxEnvironment.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnvironment_AfterEdit);
            // 
            // tcpWindRose
            // 
            this.tcpWindRose.Controls.Add(this.grWindSpeedBox);
            this.tcpWindRose.Controls.Add(this.grCalcMode);
            this.hlpFile.SetHelpKeyword(this.tcpWindRose, "1274");
            this.hlpFile.SetHelpNavigator(this.tcpWindRose, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpWindRose.Location = new System.Drawing.Point(4, 22);
            this.tcpWindRose.Name = "tcpWindRose";
            this.tcpWindRose.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpWindRose, true);
            this.tcpWindRose.Size = new System.Drawing.Size(369, 371);
            this.tcpWindRose.TabIndex = 1;
            this.tcpWindRose.Text = "Wind Rose";
            this.tcpWindRose.UseVisualStyleBackColor = true;
            // 
            // grWindSpeedBox
            // 
            this.grWindSpeedBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grWindSpeedBox.Controls.Add(this.flxSpeedGrid);
            this.grWindSpeedBox.Controls.Add(this.lblStackSize);
            this.grWindSpeedBox.Controls.Add(this.chkStackSizing);
            this.grWindSpeedBox.Controls.Add(this.flxDirectionGrid);
            this.grWindSpeedBox.Location = new System.Drawing.Point(7, 100);
            this.grWindSpeedBox.Name = "grWindSpeedBox";
            this.grWindSpeedBox.Size = new System.Drawing.Size(356, 244);
            this.grWindSpeedBox.TabIndex = 2;
            this.grWindSpeedBox.TabStop = false;
            this.grWindSpeedBox.Text = "Wind Speed Table";
            this.grWindSpeedBox.Visible = false;
            // 
            // flxSpeedGrid
            // 
            this.flxSpeedGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxSpeedGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSpeedGrid.ColumnInfo = resources.GetString("flxSpeedGrid.ColumnInfo");
            this.flxSpeedGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxSpeedGrid.Location = new System.Drawing.Point(6, 18);
            this.flxSpeedGrid.MinimumSize = new System.Drawing.Size(132, 206);
            this.flxSpeedGrid.Name = "flxSpeedGrid";
            this.flxSpeedGrid.Rows.Count = 12;
            this.flxSpeedGrid.Rows.DefaultSize = 17;
            this.flxSpeedGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flxSpeedGrid.Size = new System.Drawing.Size(132, 206);
            this.flxSpeedGrid.StyleInfo = resources.GetString("flxSpeedGrid.StyleInfo");
            this.flxSpeedGrid.TabIndex = 0;
            this.flxSpeedGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxSpeedGrid_BeforeEdit);
            this.flxSpeedGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxSpeedGrid_AfterEdit);
            // 
            // lblStackSize
            // 
            this.lblStackSize.AutoSize = true;
            this.lblStackSize.Location = new System.Drawing.Point(199, 34);
            this.lblStackSize.Margin = new System.Windows.Forms.Padding(3);
            this.lblStackSize.Name = "lblStackSize";
            this.lblStackSize.Size = new System.Drawing.Size(81, 13);
            this.lblStackSize.TabIndex = 4;
            this.lblStackSize.Text = "for Stack Sizing";
            this.lblStackSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkStackSizing
            // 
            this.chkStackSizing.AutoSize = true;
            this.chkStackSizing.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkStackSizing.Location = new System.Drawing.Point(196, 19);
            this.chkStackSizing.Name = "chkStackSizing";
            this.chkStackSizing.Size = new System.Drawing.Size(101, 17);
            this.chkStackSizing.TabIndex = 3;
            this.chkStackSizing.Text = "Use Wind Rose";
            this.chkStackSizing.UseVisualStyleBackColor = true;
            this.chkStackSizing.CheckedChanged += new System.EventHandler(this.chkStackSizing_CheckedChanged);
            // 
            // flxDirectionGrid
            // 
            this.flxDirectionGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDirectionGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flxDirectionGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDirectionGrid.ColumnInfo = resources.GetString("flxDirectionGrid.ColumnInfo");
            this.flxDirectionGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxDirectionGrid.Location = new System.Drawing.Point(6, 18);
            this.flxDirectionGrid.Name = "flxDirectionGrid";
            this.flxDirectionGrid.Rows.Count = 18;
            this.flxDirectionGrid.Rows.DefaultSize = 17;
            this.flxDirectionGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flxDirectionGrid.Size = new System.Drawing.Size(179, 206);
            this.flxDirectionGrid.StyleInfo = resources.GetString("flxDirectionGrid.StyleInfo");
            this.flxDirectionGrid.TabIndex = 1;
            this.flxDirectionGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDirectionGrid_BeforeEdit);
            this.flxDirectionGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDirectionGrid_AfterEdit);
            // 
            // grCalcMode
            // 
            this.grCalcMode.Controls.Add(this.rbNoWindRose);
            this.grCalcMode.Controls.Add(this.rbWindSpeedvsDirection);
            this.grCalcMode.Controls.Add(this.rbWindSpeedArray);
            this.grCalcMode.Location = new System.Drawing.Point(7, 7);
            this.grCalcMode.Name = "grCalcMode";
            this.grCalcMode.Size = new System.Drawing.Size(356, 86);
            this.grCalcMode.TabIndex = 0;
            this.grCalcMode.TabStop = false;
            this.grCalcMode.Text = "Wind Rose Calculation Mode";
            // 
            // rbNoWindRose
            // 
            this.rbNoWindRose.AutoSize = true;
            this.rbNoWindRose.Location = new System.Drawing.Point(6, 19);
            this.rbNoWindRose.Name = "rbNoWindRose";
            this.rbNoWindRose.Size = new System.Drawing.Size(146, 17);
            this.rbNoWindRose.TabIndex = 5;
            this.rbNoWindRose.TabStop = true;
            this.rbNoWindRose.Text = "No wind rose calculations";
            this.rbNoWindRose.UseVisualStyleBackColor = true;
            this.rbNoWindRose.CheckedChanged += new System.EventHandler(this.rbNoWindRose_CheckedChanged);
            // 
            // rbWindSpeedvsDirection
            // 
            this.rbWindSpeedvsDirection.AutoSize = true;
            this.rbWindSpeedvsDirection.Location = new System.Drawing.Point(6, 64);
            this.rbWindSpeedvsDirection.Name = "rbWindSpeedvsDirection";
            this.rbWindSpeedvsDirection.Size = new System.Drawing.Size(248, 17);
            this.rbWindSpeedvsDirection.TabIndex = 4;
            this.rbWindSpeedvsDirection.TabStop = true;
            this.rbWindSpeedvsDirection.Text = "Run each wind direction with a specified speed";
            this.rbWindSpeedvsDirection.UseVisualStyleBackColor = true;
            this.rbWindSpeedvsDirection.CheckedChanged += new System.EventHandler(this.rbWindSpeedvsDirection_CheckedChanged);
            // 
            // rbWindSpeedArray
            // 
            this.rbWindSpeedArray.AutoSize = true;
            this.rbWindSpeedArray.Location = new System.Drawing.Point(6, 41);
            this.rbWindSpeedArray.Name = "rbWindSpeedArray";
            this.rbWindSpeedArray.Size = new System.Drawing.Size(327, 17);
            this.rbWindSpeedArray.TabIndex = 3;
            this.rbWindSpeedArray.TabStop = true;
            this.rbWindSpeedArray.Text = "Run calculations on all wind directions for specified wind speeds";
            this.rbWindSpeedArray.UseVisualStyleBackColor = true;
            this.rbWindSpeedArray.CheckedChanged += new System.EventHandler(this.rbWindSpeedArray_CheckedChanged);
            // 
            // tcpDispersion
            // 
            this.tcpDispersion.Controls.Add(this.lblCorrectWindSpeed);
            this.tcpDispersion.Controls.Add(this.flxDispData);
            this.hlpFile.SetHelpKeyword(this.tcpDispersion, "1275");
            this.hlpFile.SetHelpNavigator(this.tcpDispersion, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpDispersion.Location = new System.Drawing.Point(4, 22);
            this.tcpDispersion.Name = "tcpDispersion";
            this.tcpDispersion.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpDispersion, true);
            this.tcpDispersion.Size = new System.Drawing.Size(369, 371);
            this.tcpDispersion.TabIndex = 2;
            this.tcpDispersion.Text = "Dispersion Data";
            this.tcpDispersion.UseVisualStyleBackColor = true;
            // 
            // lblCorrectWindSpeed
            // 
            this.lblCorrectWindSpeed.Location = new System.Drawing.Point(6, 137);
            this.lblCorrectWindSpeed.Name = "lblCorrectWindSpeed";
            this.lblCorrectWindSpeed.Size = new System.Drawing.Size(226, 43);
            this.lblCorrectWindSpeed.TabIndex = 2;
            this.lblCorrectWindSpeed.Text = "*For radiation and temperature calc\'s. Correction always applies for dispersion c" +
                "alc\'s";
            // 
            // flxDispData
            // 
            this.flxDispData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDispData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.flxDispData.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxDispData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDispData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDispData.ColumnInfo = resources.GetString("flxDispData.ColumnInfo");
            this.flxDispData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxDispData.Location = new System.Drawing.Point(8, 9);
            this.flxDispData.Name = "flxDispData";
            this.flxDispData.Rows.Count = 7;
            this.flxDispData.Rows.DefaultSize = 17;
            this.flxDispData.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxDispData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.flxDispData.Size = new System.Drawing.Size(352, 125);
            this.flxDispData.StyleInfo = resources.GetString("flxDispData.StyleInfo");
            this.flxDispData.TabIndex = 1;
            this.flxDispData.Tree.LineColor = System.Drawing.Color.Black;
            this.flxDispData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDispData_BeforeSelChange);
            this.flxDispData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDispData_BeforeEdit);
            this.flxDispData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDispData_AfterEdit);
            // 
            // envLabel
            // 
            this.envLabel.AutoSize = true;
            this.envLabel.Location = new System.Drawing.Point(7, 14);
            this.envLabel.Name = "envLabel";
            this.envLabel.Size = new System.Drawing.Size(35, 13);
            this.envLabel.TabIndex = 3;
            this.envLabel.Text = "Name";
            // 
            // tbEnvName
            // 
            this.hlpFile.SetHelpKeyword(this.tbEnvName, "1271");
            this.hlpFile.SetHelpNavigator(this.tbEnvName, System.Windows.Forms.HelpNavigator.TopicId);
            this.tbEnvName.Location = new System.Drawing.Point(60, 14);
            this.tbEnvName.Name = "tbEnvName";
            this.hlpFile.SetShowHelp(this.tbEnvName, true);
            this.tbEnvName.Size = new System.Drawing.Size(301, 20);
            this.tbEnvName.TabIndex = 4;
            this.tbEnvName.Leave += new System.EventHandler(this.tbEnvName_Leave);
            // 
            // environmentMenu
            // 
            this.environmentMenu.Name = "environmentMenu";
            this.environmentMenu.Size = new System.Drawing.Size(61, 4);
            this.environmentMenu.Text = "Clone this Environment";
            // 
            // tbEnvStatus
            // 
            this.tbEnvStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEnvStatus.Location = new System.Drawing.Point(93, 450);
            this.tbEnvStatus.Name = "tbEnvStatus";
            this.tbEnvStatus.ReadOnly = true;
            this.tbEnvStatus.Size = new System.Drawing.Size(207, 20);
            this.tbEnvStatus.TabIndex = 5;
            this.tbEnvStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chkIgnoreEnv
            // 
            this.chkIgnoreEnv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreEnv.AutoSize = true;
            this.chkIgnoreEnv.Location = new System.Drawing.Point(308, 452);
            this.chkIgnoreEnv.Name = "chkIgnoreEnv";
            this.chkIgnoreEnv.Size = new System.Drawing.Size(62, 17);
            this.chkIgnoreEnv.TabIndex = 6;
            this.chkIgnoreEnv.Text = "Ignored";
            this.chkIgnoreEnv.UseVisualStyleBackColor = true;
            this.chkIgnoreEnv.CheckedChanged += new System.EventHandler(this.chkIgnoreEnv_CheckedChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cloneThisEnvironmentToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(199, 26);
            // 
            // cloneThisEnvironmentToolStripMenuItem
            // 
            this.cloneThisEnvironmentToolStripMenuItem.Name = "cloneThisEnvironmentToolStripMenuItem";
            this.cloneThisEnvironmentToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.cloneThisEnvironmentToolStripMenuItem.Text = "Clone this Environment";
            // 
            // viewEnvironment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 483);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.tcEnvironment);
            this.Controls.Add(this.tbEnvName);
            this.Controls.Add(this.envLabel);
            this.Controls.Add(this.tbEnvStatus);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.chkIgnoreEnv);
            this.hlpFile.SetHelpKeyword(this, "1271");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = global::Flaresim.globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(398, 517);
            this.Name = "viewEnvironment";
            this.hlpFile.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Environment";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewEnvironment_FormClosing);
            this.Load += new System.EventHandler(this.viewEnvironment_Load);
            this.tcEnvironment.ResumeLayout(false);
            this.tcpOverall.ResumeLayout(false);
            this.grpTransmissivity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxTransmissivity)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.grpBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxBackground)).EndInit();
            this.grpEnvironment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxEnvironment)).EndInit();
            this.tcpWindRose.ResumeLayout(false);
            this.grWindSpeedBox.ResumeLayout(false);
            this.grWindSpeedBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxSpeedGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxDirectionGrid)).EndInit();
            this.grCalcMode.ResumeLayout(false);
            this.grCalcMode.PerformLayout();
            this.tcpDispersion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxDispData)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.TextBox tbEnvName;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.TabControl tcEnvironment;
        private System.Windows.Forms.TabPage tcpOverall;
        private System.Windows.Forms.TabPage tcpWindRose;
        private System.Windows.Forms.Label envLabel;
        private System.Windows.Forms.GroupBox grCalcMode;
        private System.Windows.Forms.GroupBox grWindSpeedBox;
        private C1.Win.C1FlexGrid.C1FlexGrid flxSpeedGrid;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDirectionGrid;
        private System.Windows.Forms.ContextMenuStrip environmentMenu;
        private System.Windows.Forms.TextBox tbEnvStatus;
        private System.Windows.Forms.CheckBox chkIgnoreEnv;
        private System.Windows.Forms.RadioButton rbWindSpeedvsDirection;
        private System.Windows.Forms.RadioButton rbWindSpeedArray;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cloneThisEnvironmentToolStripMenuItem;
        private System.Windows.Forms.RadioButton rbNoWindRose;
        private System.Windows.Forms.CheckBox chkStackSizing;
        private System.Windows.Forms.Label lblStackSize;
        private System.Windows.Forms.TabPage tcpDispersion;
        private System.Windows.Forms.GroupBox grpEnvironment;
        private System.Windows.Forms.GroupBox grpBackground;
        public C1.Win.C1FlexGrid.C1FlexGrid flxBackground;
        private System.Windows.Forms.CheckBox chkUseBackgroundNoise;
        private System.Windows.Forms.CheckBox chkUseSolarRadiation;
        private System.Windows.Forms.GroupBox grpTransmissivity;
        public C1.Win.C1FlexGrid.C1FlexGrid flxTransmissivity;
        private System.Windows.Forms.HelpProvider hlpFile;
        public C1.Win.C1FlexGrid.C1FlexGrid flxEnvironment;
        public C1.Win.C1FlexGrid.C1FlexGrid flxDispData;
        private System.Windows.Forms.Label lblCorrectWindSpeed;
    }
}
