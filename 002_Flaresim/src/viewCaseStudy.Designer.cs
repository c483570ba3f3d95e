namespace Flaresim
{
    partial class viewCaseStudy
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
            this.tbStudyName = new System.Windows.Forms.TextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.tbSaveFolder = new System.Windows.Forms.TextBox();
            this.tcStudy = new System.Windows.Forms.TabControl();
            this.tcpVariables = new System.Windows.Forms.TabPage();
            this.tcpCases = new System.Windows.Forms.TabPage();
            this.tcpActions = new System.Windows.Forms.TabPage();
            this.tcpResults = new System.Windows.Forms.TabPage();
            this.tcpPlot = new System.Windows.Forms.TabPage();
            this.lblObjectType = new System.Windows.Forms.Label();
            this.lbObjectType = new System.Windows.Forms.ListBox();
            this.lblObject = new System.Windows.Forms.Label();
            this.lbObject = new System.Windows.Forms.ListBox();
            this.lblVariable = new System.Windows.Forms.Label();
            this.lbVariable = new System.Windows.Forms.ListBox();
            this.rbInputs = new System.Windows.Forms.RadioButton();
            this.rbResults = new System.Windows.Forms.RadioButton();
            this.btnAddVariable = new System.Windows.Forms.Button();
            this.flxInputs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnRemoveInput = new System.Windows.Forms.Button();
            this.flxResultVars = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnRemoveResult = new System.Windows.Forms.Button();
            this.flxCases = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnAddCase = new System.Windows.Forms.Button();
            this.btnRemoveCase = new System.Windows.Forms.Button();
            this.flxActions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnAddAction = new System.Windows.Forms.Button();
            this.btnRemoveAction = new System.Windows.Forms.Button();
            this.flxCaseResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnCopyToModel = new System.Windows.Forms.Button();
            this.btnExportResults = new System.Windows.Forms.Button();
            this.lblXVar = new System.Windows.Forms.Label();
            this.cbXVar = new System.Windows.Forms.ComboBox();
            this.chkHorizontal = new System.Windows.Forms.CheckBox();
            this.ch2Chart = new C1.Win.C1Chart.C1Chart();
            this.ch3Chart = new C1.Win.C1Chart3D.C1Chart3D();
            this.btnExportPlot = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.tbStatus = new System.Windows.Forms.TextBox();
            this.tcpActions.SuspendLayout();
            this.tcpPlot.SuspendLayout();
            this.tcStudy.SuspendLayout();
            this.tcpCases.SuspendLayout();
            this.tcpResults.SuspendLayout();
            this.tcpVariables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxInputs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxResultVars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxCases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxCaseResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch3Chart)).BeginInit();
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
            // tbStudyName
            // 
            this.tbStudyName.Location = new System.Drawing.Point(58, 6);
            this.tbStudyName.Name = "tbStudyName";
            this.tbStudyName.Size = new System.Drawing.Size(300, 20);
            this.tbStudyName.TabIndex = 1;
            this.tbStudyName.Leave += new System.EventHandler(this.tbStudyName_Leave);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(376, 9);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(31, 13);
            this.lblType.TabIndex = 2;
            this.lblType.Text = "Type";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.Location = new System.Drawing.Point(412, 6);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(130, 21);
            this.cbType.TabIndex = 3;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(6, 35);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(63, 13);
            this.lblFolder.TabIndex = 4;
            this.lblFolder.Text = "Save Folder";
            // 
            // tbSaveFolder
            // 
            this.tbSaveFolder.Location = new System.Drawing.Point(80, 32);
            this.tbSaveFolder.Name = "tbSaveFolder";
            this.tbSaveFolder.Size = new System.Drawing.Size(462, 20);
            this.tbSaveFolder.TabIndex = 5;
            this.tbSaveFolder.Leave += new System.EventHandler(this.tbSaveFolder_Leave);
            // 
            // tcStudy
            // 
            this.tcStudy.Controls.Add(this.tcpVariables);
            this.tcStudy.Controls.Add(this.tcpCases);
            this.tcStudy.Controls.Add(this.tcpActions);
            this.tcStudy.Controls.Add(this.tcpResults);
            this.tcStudy.Controls.Add(this.tcpPlot);
            this.tcStudy.SelectedIndex = 0;
            this.tcStudy.Location = new System.Drawing.Point(3, 60);
            this.tcStudy.Name = "tcStudy";
            this.tcStudy.Size = new System.Drawing.Size(634, 400);
            this.tcStudy.TabIndex = 6;
            this.tcStudy.SelectedIndexChanged += new System.EventHandler(this.tcStudy_SelectedIndexChanged);
            // 
            // tcpVariables
            // 
            this.tcpVariables.Controls.Add(this.lblObjectType);
            this.tcpVariables.Controls.Add(this.lbObjectType);
            this.tcpVariables.Controls.Add(this.lblObject);
            this.tcpVariables.Controls.Add(this.lbObject);
            this.tcpVariables.Controls.Add(this.lblVariable);
            this.tcpVariables.Controls.Add(this.lbVariable);
            this.tcpVariables.Controls.Add(this.rbInputs);
            this.tcpVariables.Controls.Add(this.rbResults);
            this.tcpVariables.Controls.Add(this.btnAddVariable);
            this.tcpVariables.Controls.Add(this.flxInputs);
            this.tcpVariables.Controls.Add(this.btnRemoveInput);
            this.tcpVariables.Controls.Add(this.flxResultVars);
            this.tcpVariables.Controls.Add(this.btnRemoveResult);
            this.tcpVariables.UseVisualStyleBackColor = true;
            this.tcpVariables.Location = new System.Drawing.Point(4, 22);
            this.tcpVariables.Name = "tcpVariables";
            this.tcpVariables.Size = new System.Drawing.Size(626, 374);
            this.tcpVariables.TabIndex = 7;
            this.tcpVariables.Text = "Variables";
            // 
            // tcpCases
            // 
            this.tcpCases.Controls.Add(this.flxCases);
            this.tcpCases.Controls.Add(this.btnAddCase);
            this.tcpCases.Controls.Add(this.btnRemoveCase);
            this.tcpCases.UseVisualStyleBackColor = true;
            this.tcpCases.Location = new System.Drawing.Point(4, 22);
            this.tcpCases.Name = "tcpCases";
            this.tcpCases.Size = new System.Drawing.Size(626, 374);
            this.tcpCases.TabIndex = 8;
            this.tcpCases.Text = "Cases";
            // 
            // tcpActions
            // 
            this.tcpActions.Controls.Add(this.flxActions);
            this.tcpActions.Controls.Add(this.btnAddAction);
            this.tcpActions.Controls.Add(this.btnRemoveAction);
            this.tcpActions.UseVisualStyleBackColor = true;
            this.tcpActions.Location = new System.Drawing.Point(4, 22);
            this.tcpActions.Name = "tcpActions";
            this.tcpActions.Size = new System.Drawing.Size(626, 374);
            this.tcpActions.TabIndex = 9;
            this.tcpActions.Text = "Actions";
            // 
            // tcpResults
            // 
            this.tcpResults.Controls.Add(this.flxCaseResults);
            this.tcpResults.Controls.Add(this.btnCopyToModel);
            this.tcpResults.Controls.Add(this.btnExportResults);
            this.tcpResults.UseVisualStyleBackColor = true;
            this.tcpResults.Location = new System.Drawing.Point(4, 22);
            this.tcpResults.Name = "tcpResults";
            this.tcpResults.Size = new System.Drawing.Size(626, 374);
            this.tcpResults.TabIndex = 10;
            this.tcpResults.Text = "Results";
            // 
            // tcpPlot
            // 
            this.tcpPlot.Controls.Add(this.lblXVar);
            this.tcpPlot.Controls.Add(this.cbXVar);
            this.tcpPlot.Controls.Add(this.chkHorizontal);
            this.tcpPlot.Controls.Add(this.ch2Chart);
            this.tcpPlot.Controls.Add(this.ch3Chart);
            this.tcpPlot.Controls.Add(this.btnExportPlot);
            this.tcpPlot.UseVisualStyleBackColor = true;
            this.tcpPlot.Location = new System.Drawing.Point(4, 22);
            this.tcpPlot.Name = "tcpPlot";
            this.tcpPlot.Size = new System.Drawing.Size(626, 374);
            this.tcpPlot.TabIndex = 11;
            this.tcpPlot.Text = "Plot";
            // 
            // lblObjectType
            // 
            this.lblObjectType.AutoSize = true;
            this.lblObjectType.Location = new System.Drawing.Point(6, 6);
            this.lblObjectType.Name = "lblObjectType";
            this.lblObjectType.Size = new System.Drawing.Size(70, 13);
            this.lblObjectType.TabIndex = 12;
            this.lblObjectType.Text = "Object Type";
            // 
            // lbObjectType
            // 
            this.lbObjectType.Location = new System.Drawing.Point(6, 22);
            this.lbObjectType.Name = "lbObjectType";
            this.lbObjectType.Size = new System.Drawing.Size(140, 121);
            this.lbObjectType.TabIndex = 13;
            this.lbObjectType.SelectedIndexChanged += new System.EventHandler(this.lbObjectType_SelectedIndexChanged);
            // 
            // lblObject
            // 
            this.lblObject.AutoSize = true;
            this.lblObject.Location = new System.Drawing.Point(152, 6);
            this.lblObject.Name = "lblObject";
            this.lblObject.Size = new System.Drawing.Size(38, 13);
            this.lblObject.TabIndex = 14;
            this.lblObject.Text = "Object";
            // 
            // lbObject
            // 
            this.lbObject.Location = new System.Drawing.Point(152, 22);
            this.lbObject.Name = "lbObject";
            this.lbObject.Size = new System.Drawing.Size(160, 121);
            this.lbObject.TabIndex = 15;
            this.lbObject.SelectedIndexChanged += new System.EventHandler(this.lbObject_SelectedIndexChanged);
            // 
            // lblVariable
            // 
            this.lblVariable.AutoSize = true;
            this.lblVariable.Location = new System.Drawing.Point(318, 6);
            this.lblVariable.Name = "lblVariable";
            this.lblVariable.Size = new System.Drawing.Size(45, 13);
            this.lblVariable.TabIndex = 16;
            this.lblVariable.Text = "Variable";
            // 
            // lbVariable
            // 
            this.lbVariable.Location = new System.Drawing.Point(318, 22);
            this.lbVariable.Name = "lbVariable";
            this.lbVariable.Size = new System.Drawing.Size(230, 121);
            this.lbVariable.TabIndex = 17;
            // 
            // rbInputs
            // 
            this.rbInputs.AutoSize = true;
            this.rbInputs.Checked = true;
            this.rbInputs.Location = new System.Drawing.Point(556, 22);
            this.rbInputs.Name = "rbInputs";
            this.rbInputs.Size = new System.Drawing.Size(60, 17);
            this.rbInputs.TabIndex = 18;
            this.rbInputs.Text = "Inputs";
            this.rbInputs.CheckedChanged += new System.EventHandler(this.rbInputs_CheckedChanged);
            // 
            // rbResults
            // 
            this.rbResults.AutoSize = true;
            this.rbResults.Location = new System.Drawing.Point(556, 44);
            this.rbResults.Name = "rbResults";
            this.rbResults.Size = new System.Drawing.Size(60, 17);
            this.rbResults.TabIndex = 19;
            this.rbResults.Text = "Results";
            // 
            // btnAddVariable
            // 
            this.btnAddVariable.UseVisualStyleBackColor = true;
            this.btnAddVariable.Location = new System.Drawing.Point(556, 70);
            this.btnAddVariable.Name = "btnAddVariable";
            this.btnAddVariable.Size = new System.Drawing.Size(64, 26);
            this.btnAddVariable.TabIndex = 20;
            this.btnAddVariable.Text = "Add";
            this.btnAddVariable.Click += new System.EventHandler(this.btnAddVariable_Click);
            // 
            // flxInputs
            // 
            this.flxInputs.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxInputs.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxInputs.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxInputs.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxInputs.Rows.DefaultSize = 17;
            this.flxInputs.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxInputs.Location = new System.Drawing.Point(6, 150);
            this.flxInputs.Name = "flxInputs";
            this.flxInputs.Size = new System.Drawing.Size(480, 104);
            this.flxInputs.TabIndex = 21;
            this.flxInputs.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxInputs_BeforeEdit);
            this.flxInputs.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxInputs_AfterEdit);
            // 
            // btnRemoveInput
            // 
            this.btnRemoveInput.UseVisualStyleBackColor = true;
            this.btnRemoveInput.Location = new System.Drawing.Point(492, 150);
            this.btnRemoveInput.Name = "btnRemoveInput";
            this.btnRemoveInput.Size = new System.Drawing.Size(128, 26);
            this.btnRemoveInput.TabIndex = 22;
            this.btnRemoveInput.Text = "Remove Input";
            this.btnRemoveInput.Click += new System.EventHandler(this.btnRemoveInput_Click);
            // 
            // flxResultVars
            // 
            this.flxResultVars.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxResultVars.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxResultVars.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxResultVars.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxResultVars.Rows.DefaultSize = 17;
            this.flxResultVars.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxResultVars.AllowEditing = false;
            this.flxResultVars.Location = new System.Drawing.Point(6, 262);
            this.flxResultVars.Name = "flxResultVars";
            this.flxResultVars.Size = new System.Drawing.Size(480, 104);
            this.flxResultVars.TabIndex = 23;
            // 
            // btnRemoveResult
            // 
            this.btnRemoveResult.UseVisualStyleBackColor = true;
            this.btnRemoveResult.Location = new System.Drawing.Point(492, 262);
            this.btnRemoveResult.Name = "btnRemoveResult";
            this.btnRemoveResult.Size = new System.Drawing.Size(128, 26);
            this.btnRemoveResult.TabIndex = 24;
            this.btnRemoveResult.Text = "Remove Result";
            this.btnRemoveResult.Click += new System.EventHandler(this.btnRemoveResult_Click);
            // 
            // flxCases
            // 
            this.flxCases.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxCases.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxCases.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxCases.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxCases.Rows.DefaultSize = 17;
            this.flxCases.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxCases.Location = new System.Drawing.Point(6, 6);
            this.flxCases.Name = "flxCases";
            this.flxCases.Size = new System.Drawing.Size(614, 328);
            this.flxCases.TabIndex = 25;
            this.flxCases.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCases_BeforeEdit);
            this.flxCases.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCases_AfterEdit);
            // 
            // btnAddCase
            // 
            this.btnAddCase.UseVisualStyleBackColor = true;
            this.btnAddCase.Location = new System.Drawing.Point(6, 340);
            this.btnAddCase.Name = "btnAddCase";
            this.btnAddCase.Size = new System.Drawing.Size(120, 28);
            this.btnAddCase.TabIndex = 26;
            this.btnAddCase.Text = "Add Case";
            this.btnAddCase.Click += new System.EventHandler(this.btnAddCase_Click);
            // 
            // btnRemoveCase
            // 
            this.btnRemoveCase.UseVisualStyleBackColor = true;
            this.btnRemoveCase.Location = new System.Drawing.Point(132, 340);
            this.btnRemoveCase.Name = "btnRemoveCase";
            this.btnRemoveCase.Size = new System.Drawing.Size(120, 28);
            this.btnRemoveCase.TabIndex = 27;
            this.btnRemoveCase.Text = "Remove Case";
            this.btnRemoveCase.Click += new System.EventHandler(this.btnRemoveCase_Click);
            // 
            // flxActions
            // 
            this.flxActions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxActions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxActions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxActions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxActions.Rows.DefaultSize = 17;
            this.flxActions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxActions.Location = new System.Drawing.Point(6, 6);
            this.flxActions.Name = "flxActions";
            this.flxActions.Size = new System.Drawing.Size(614, 328);
            this.flxActions.TabIndex = 28;
            this.flxActions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxActions_BeforeEdit);
            this.flxActions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxActions_AfterEdit);
            // 
            // btnAddAction
            // 
            this.btnAddAction.UseVisualStyleBackColor = true;
            this.btnAddAction.Location = new System.Drawing.Point(6, 340);
            this.btnAddAction.Name = "btnAddAction";
            this.btnAddAction.Size = new System.Drawing.Size(120, 28);
            this.btnAddAction.TabIndex = 29;
            this.btnAddAction.Text = "Add Action";
            this.btnAddAction.Click += new System.EventHandler(this.btnAddAction_Click);
            // 
            // btnRemoveAction
            // 
            this.btnRemoveAction.UseVisualStyleBackColor = true;
            this.btnRemoveAction.Location = new System.Drawing.Point(132, 340);
            this.btnRemoveAction.Name = "btnRemoveAction";
            this.btnRemoveAction.Size = new System.Drawing.Size(120, 28);
            this.btnRemoveAction.TabIndex = 30;
            this.btnRemoveAction.Text = "Remove Action";
            this.btnRemoveAction.Click += new System.EventHandler(this.btnRemoveAction_Click);
            // 
            // flxCaseResults
            // 
            this.flxCaseResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxCaseResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxCaseResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxCaseResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxCaseResults.Rows.DefaultSize = 17;
            this.flxCaseResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxCaseResults.Location = new System.Drawing.Point(6, 6);
            this.flxCaseResults.Name = "flxCaseResults";
            this.flxCaseResults.Size = new System.Drawing.Size(614, 328);
            this.flxCaseResults.TabIndex = 31;
            this.flxCaseResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCaseResults_BeforeEdit);
            this.flxCaseResults.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCaseResults_AfterEdit);
            // 
            // btnCopyToModel
            // 
            this.btnCopyToModel.UseVisualStyleBackColor = true;
            this.btnCopyToModel.Location = new System.Drawing.Point(6, 340);
            this.btnCopyToModel.Name = "btnCopyToModel";
            this.btnCopyToModel.Size = new System.Drawing.Size(160, 28);
            this.btnCopyToModel.TabIndex = 32;
            this.btnCopyToModel.Text = "Copy Case To Model";
            this.btnCopyToModel.Click += new System.EventHandler(this.btnCopyToModel_Click);
            // 
            // btnExportResults
            // 
            this.btnExportResults.UseVisualStyleBackColor = true;
            this.btnExportResults.Location = new System.Drawing.Point(172, 340);
            this.btnExportResults.Name = "btnExportResults";
            this.btnExportResults.Size = new System.Drawing.Size(120, 28);
            this.btnExportResults.TabIndex = 33;
            this.btnExportResults.Text = "Export Results";
            this.btnExportResults.Click += new System.EventHandler(this.btnExportResults_Click);
            // 
            // lblXVar
            // 
            this.lblXVar.AutoSize = true;
            this.lblXVar.Location = new System.Drawing.Point(6, 9);
            this.lblXVar.Name = "lblXVar";
            this.lblXVar.Size = new System.Drawing.Size(70, 13);
            this.lblXVar.TabIndex = 34;
            this.lblXVar.Text = "X Variable";
            // 
            // cbXVar
            // 
            this.cbXVar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbXVar.Location = new System.Drawing.Point(80, 6);
            this.cbXVar.Name = "cbXVar";
            this.cbXVar.Size = new System.Drawing.Size(300, 21);
            this.cbXVar.TabIndex = 35;
            this.cbXVar.SelectedIndexChanged += new System.EventHandler(this.cbXVar_SelectedIndexChanged);
            // 
            // chkHorizontal
            // 
            this.chkHorizontal.AutoSize = true;
            this.chkHorizontal.UseVisualStyleBackColor = true;
            this.chkHorizontal.Location = new System.Drawing.Point(396, 8);
            this.chkHorizontal.Name = "chkHorizontal";
            this.chkHorizontal.Size = new System.Drawing.Size(120, 17);
            this.chkHorizontal.TabIndex = 36;
            this.chkHorizontal.Text = "Horizontal bars";
            this.chkHorizontal.CheckedChanged += new System.EventHandler(this.chkHorizontal_CheckedChanged);
            // 
            // ch2Chart
            // 
            this.ch2Chart.BackColor = System.Drawing.Color.White;
            this.ch2Chart.Location = new System.Drawing.Point(6, 34);
            this.ch2Chart.Name = "ch2Chart";
            this.ch2Chart.Size = new System.Drawing.Size(614, 300);
            this.ch2Chart.TabIndex = 37;
            // 
            // ch3Chart
            // 
            this.ch3Chart.BackColor = System.Drawing.Color.White;
            this.ch3Chart.Visible = false;
            this.ch3Chart.Location = new System.Drawing.Point(6, 34);
            this.ch3Chart.Name = "ch3Chart";
            this.ch3Chart.Size = new System.Drawing.Size(614, 300);
            this.ch3Chart.TabIndex = 38;
            // 
            // btnExportPlot
            // 
            this.btnExportPlot.UseVisualStyleBackColor = true;
            this.btnExportPlot.Location = new System.Drawing.Point(6, 340);
            this.btnExportPlot.Name = "btnExportPlot";
            this.btnExportPlot.Size = new System.Drawing.Size(120, 28);
            this.btnExportPlot.TabIndex = 39;
            this.btnExportPlot.Text = "Export Plot";
            this.btnExportPlot.Click += new System.EventHandler(this.btnExportPlot_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Location = new System.Drawing.Point(6, 466);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 28);
            this.btnDelete.TabIndex = 40;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCalculate
            // 
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Location = new System.Drawing.Point(112, 466);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(100, 28);
            this.btnCalculate.TabIndex = 41;
            this.btnCalculate.Text = "Calculate";
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // tbStatus
            // 
            this.tbStatus.ReadOnly = true;
            this.tbStatus.TabStop = false;
            this.tbStatus.Location = new System.Drawing.Point(220, 470);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Size = new System.Drawing.Size(416, 20);
            this.tbStatus.TabIndex = 42;
            // 
            // viewCaseStudy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 500);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbStudyName);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lblFolder);
            this.Controls.Add(this.tbSaveFolder);
            this.Controls.Add(this.tcStudy);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCalculate);
            this.Controls.Add(this.tbStatus);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.Name = "viewCaseStudy";
            this.Text = "Case Study";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewCaseStudy_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.flxInputs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxResultVars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxCases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxCaseResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch2Chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch3Chart)).EndInit();
            this.tcpActions.ResumeLayout(false);
            this.tcpPlot.ResumeLayout(false);
            this.tcStudy.ResumeLayout(false);
            this.tcpCases.ResumeLayout(false);
            this.tcpResults.ResumeLayout(false);
            this.tcpVariables.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblName;
        public System.Windows.Forms.TextBox tbStudyName;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.TextBox tbSaveFolder;
        private System.Windows.Forms.TabControl tcStudy;
        private System.Windows.Forms.TabPage tcpVariables;
        private System.Windows.Forms.TabPage tcpCases;
        private System.Windows.Forms.TabPage tcpActions;
        private System.Windows.Forms.TabPage tcpResults;
        private System.Windows.Forms.TabPage tcpPlot;
        private System.Windows.Forms.Label lblObjectType;
        private System.Windows.Forms.ListBox lbObjectType;
        private System.Windows.Forms.Label lblObject;
        private System.Windows.Forms.ListBox lbObject;
        private System.Windows.Forms.Label lblVariable;
        private System.Windows.Forms.ListBox lbVariable;
        private System.Windows.Forms.RadioButton rbInputs;
        private System.Windows.Forms.RadioButton rbResults;
        private System.Windows.Forms.Button btnAddVariable;
        private C1.Win.C1FlexGrid.C1FlexGrid flxInputs;
        private System.Windows.Forms.Button btnRemoveInput;
        private C1.Win.C1FlexGrid.C1FlexGrid flxResultVars;
        private System.Windows.Forms.Button btnRemoveResult;
        private C1.Win.C1FlexGrid.C1FlexGrid flxCases;
        private System.Windows.Forms.Button btnAddCase;
        private System.Windows.Forms.Button btnRemoveCase;
        private C1.Win.C1FlexGrid.C1FlexGrid flxActions;
        private System.Windows.Forms.Button btnAddAction;
        private System.Windows.Forms.Button btnRemoveAction;
        private C1.Win.C1FlexGrid.C1FlexGrid flxCaseResults;
        private System.Windows.Forms.Button btnCopyToModel;
        private System.Windows.Forms.Button btnExportResults;
        private System.Windows.Forms.Label lblXVar;
        private System.Windows.Forms.ComboBox cbXVar;
        private System.Windows.Forms.CheckBox chkHorizontal;
        private C1.Win.C1Chart.C1Chart ch2Chart;
        private C1.Win.C1Chart3D.C1Chart3D ch3Chart;
        private System.Windows.Forms.Button btnExportPlot;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.TextBox tbStatus;
    }
}
