namespace Flaresim
{
    partial class viewCase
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Fluids", 1, 1);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Environments", 1, 1);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Stacks", 1, 1);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Tips", 1, 1);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Receptor Points", 2, 2);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Receptor Grids", 2, 2);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Assist Fluids", 2, 2);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Shields", 2, 2);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Dispersions", 2, 2);
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("KO Drums", 2, 2);
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Seal Drums", 2, 2);
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Case Studies", 2, 2);
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Calculation Options", 0, 0);
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Component Management", 0, 0);
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Notes", 0, 0);
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Case Summary", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewCase));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tsContracted = new System.Windows.Forms.ToolStrip();
            this.tsbtnMaximiseSummary = new System.Windows.Forms.ToolStripButton();
            this.tsbtnVerticalCalc = new System.Windows.Forms.ToolStripButton();
            this.tsbtnViewObject = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmsOpenObject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsCaseSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsCalcOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnVerticalAddObject = new System.Windows.Forms.ToolStripDropDownButton();
            this.cmsAddObject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuAddFluid = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddEnvironment = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddStack = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddTip = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddAssistFluid = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddReceptorPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddReceptorGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddShield = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddDispersion = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddKODrum = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddSealDrum = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddCaseStudy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddNote = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnAddObject = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbtnVerticalSave = new System.Windows.Forms.ToolStripButton();
            this.tsbtnVerticalSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbtnVerticalPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbtnVerticalGraphic = new System.Windows.Forms.ToolStripButton();
            this.tsbtnVerticalAbort = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tsExpanded = new System.Windows.Forms.ToolStrip();
            this.tsbtnSaveCase = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbtnPrintCase = new System.Windows.Forms.ToolStripButton();
            this.tsbtnGraphicReports = new System.Windows.Forms.ToolStripButton();
            this.tsbtnAbort = new System.Windows.Forms.ToolStripButton();
            this.tsbtnMinimiseSummary = new System.Windows.Forms.ToolStripButton();
            this.ignore = new System.Windows.Forms.Button();
            this.activate = new System.Windows.Forms.Button();
            this.delete = new System.Windows.Forms.Button();
            this.add = new System.Windows.Forms.Button();
            this.view = new System.Windows.Forms.Button();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.pbCalcProgress = new System.Windows.Forms.ProgressBar();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.actionManager = new System.Windows.Forms.ListBox();
            this.popmenuAction = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmiClearAction = new System.Windows.Forms.ToolStripMenuItem();
            this.pmiSaveActions = new System.Windows.Forms.ToolStripMenuItem();
            this.errorManager = new System.Windows.Forms.ListBox();
            this.popmenuErrors = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pmiClearErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.pmiSaveErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.flxTest2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.flxTest = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tsContracted.SuspendLayout();
            this.cmsOpenObject.SuspendLayout();
            this.cmsAddObject.SuspendLayout();
            this.tsExpanded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.popmenuAction.SuspendLayout();
            this.popmenuErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxTest2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxTest)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Panel2.Controls.Add(this.flxTest2);
            this.splitContainer1.Panel2.Controls.Add(this.flxTest);
            this.hlpFile.SetHelpKeyword(this.splitContainer1.Panel2, "1160");
            this.hlpFile.SetHelpNavigator(this.splitContainer1.Panel2, System.Windows.Forms.HelpNavigator.TopicId);
            this.hlpFile.SetShowHelp(this.splitContainer1.Panel2, true);
            this.splitContainer1.Panel2.Resize += new System.EventHandler(this.splitContainer1_Panel2_Resize);
            this.splitContainer1.Size = new System.Drawing.Size(718, 492);
            this.splitContainer1.SplitterDistance = 427;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.hlpFile.SetHelpKeyword(this.splitContainer2, "1200");
            this.hlpFile.SetHelpNavigator(this.splitContainer2, System.Windows.Forms.HelpNavigator.TopicId);
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.tsContracted);
            this.splitContainer2.Panel1.Controls.Add(this.btnCopy);
            this.splitContainer2.Panel1.Controls.Add(this.treeView1);
            this.splitContainer2.Panel1.Controls.Add(this.tsExpanded);
            this.splitContainer2.Panel1.Controls.Add(this.ignore);
            this.splitContainer2.Panel1.Controls.Add(this.activate);
            this.splitContainer2.Panel1.Controls.Add(this.delete);
            this.splitContainer2.Panel1.Controls.Add(this.add);
            this.splitContainer2.Panel1.Controls.Add(this.view);
            this.splitContainer2.Panel1.Controls.Add(this.btnCalculate);
            this.splitContainer2.Panel1.Controls.Add(this.pbCalcProgress);
            this.splitContainer2.Panel1MinSize = 35;
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.hlpFile.SetHelpKeyword(this.splitContainer2.Panel2, "1130");
            this.hlpFile.SetHelpNavigator(this.splitContainer2.Panel2, System.Windows.Forms.HelpNavigator.TopicId);
            this.hlpFile.SetShowHelp(this.splitContainer2.Panel2, true);
            this.hlpFile.SetShowHelp(this.splitContainer2, true);
            this.splitContainer2.Size = new System.Drawing.Size(718, 427);
            this.splitContainer2.SplitterDistance = 222;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer2_SplitterMoved);
            // 
            // tsContracted
            // 
            this.tsContracted.AutoSize = false;
            this.tsContracted.Dock = System.Windows.Forms.DockStyle.Left;
            this.tsContracted.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnMaximiseSummary,
            this.tsbtnVerticalCalc,
            this.tsbtnViewObject,
            this.tsbtnVerticalAddObject,
            this.tsbtnVerticalSave,
            this.tsbtnVerticalSaveAs,
            this.tsbtnVerticalPrint,
            this.tsbtnVerticalGraphic,
            this.tsbtnVerticalAbort});
            this.tsContracted.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tsContracted.Location = new System.Drawing.Point(0, 0);
            this.tsContracted.Name = "tsContracted";
            this.tsContracted.Size = new System.Drawing.Size(28, 425);
            this.tsContracted.TabIndex = 7;
            this.tsContracted.Text = "toolStrip3";
            // 
            // tsbtnMaximiseSummary
            // 
            this.tsbtnMaximiseSummary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnMaximiseSummary.Image = global::Flaresim.Properties.Resources.Max;
            this.tsbtnMaximiseSummary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnMaximiseSummary.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbtnMaximiseSummary.Name = "tsbtnMaximiseSummary";
            this.tsbtnMaximiseSummary.Size = new System.Drawing.Size(24, 20);
            this.tsbtnMaximiseSummary.Text = "Expand Summary";
            this.tsbtnMaximiseSummary.Click += new System.EventHandler(this.tsbtnMaximiseSummary_Click);
            // 
            // tsbtnVerticalCalc
            // 
            this.tsbtnVerticalCalc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVerticalCalc.Image = global::Flaresim.Properties.Resources.Calc;
            this.tsbtnVerticalCalc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVerticalCalc.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbtnVerticalCalc.Name = "tsbtnVerticalCalc";
            this.tsbtnVerticalCalc.Size = new System.Drawing.Size(24, 20);
            this.tsbtnVerticalCalc.Text = "Calculate";
            this.tsbtnVerticalCalc.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // tsbtnViewObject
            // 
            this.tsbtnViewObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnViewObject.DropDown = this.cmsOpenObject;
            this.tsbtnViewObject.Image = global::Flaresim.Properties.Resources.Zoom;
            this.tsbtnViewObject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnViewObject.Name = "tsbtnViewObject";
            this.tsbtnViewObject.ShowDropDownArrow = false;
            this.tsbtnViewObject.Size = new System.Drawing.Size(26, 20);
            this.tsbtnViewObject.Text = "View Object";
            // 
            // cmsOpenObject
            // 
            this.cmsOpenObject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsCaseSummary,
            this.cmsCalcOptions});
            this.cmsOpenObject.Name = "cmsOpenObject";
            this.cmsOpenObject.OwnerItem = this.tsbtnViewObject;
            this.cmsOpenObject.Size = new System.Drawing.Size(175, 48);
            // 
            // cmsCaseSummary
            // 
            this.cmsCaseSummary.Name = "cmsCaseSummary";
            this.cmsCaseSummary.Size = new System.Drawing.Size(174, 22);
            this.cmsCaseSummary.Text = "Case Summary";
            // 
            // cmsCalcOptions
            // 
            this.cmsCalcOptions.Name = "cmsCalcOptions";
            this.cmsCalcOptions.Size = new System.Drawing.Size(174, 22);
            this.cmsCalcOptions.Text = "Calculation Option";
            // 
            // tsbtnVerticalAddObject
            // 
            this.tsbtnVerticalAddObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVerticalAddObject.DropDown = this.cmsAddObject;
            this.tsbtnVerticalAddObject.Image = global::Flaresim.Properties.Resources.plus;
            this.tsbtnVerticalAddObject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVerticalAddObject.Name = "tsbtnVerticalAddObject";
            this.tsbtnVerticalAddObject.ShowDropDownArrow = false;
            this.tsbtnVerticalAddObject.Size = new System.Drawing.Size(26, 20);
            this.tsbtnVerticalAddObject.Text = "Add Object";
            this.tsbtnVerticalAddObject.ToolTipText = "Add Object";
            // 
            // cmsAddObject
            // 
            this.cmsAddObject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAddFluid,
            this.menuAddEnvironment,
            this.menuAddStack,
            this.menuAddTip,
            this.menuAddAssistFluid,
            this.menuAddReceptorPoint,
            this.menuAddReceptorGrid,
            this.menuAddShield,
            this.menuAddDispersion,
            this.menuAddKODrum,
            this.menuAddSealDrum,
            this.menuAddCaseStudy,
            this.menuAddNote});
            this.cmsAddObject.Name = "cmsAddObject";
            this.cmsAddObject.OwnerItem = this.tsbtnVerticalAddObject;
            this.cmsAddObject.Size = new System.Drawing.Size(153, 290);
            // 
            // menuAddFluid
            // 
            this.menuAddFluid.Name = "menuAddFluid";
            this.menuAddFluid.Size = new System.Drawing.Size(152, 22);
            this.menuAddFluid.Text = "Fluid";
            this.menuAddFluid.ToolTipText = "Add new fluid";
            this.menuAddFluid.Click += new System.EventHandler(this.menuAddFluid_Click);
            // 
            // menuAddEnvironment
            // 
            this.menuAddEnvironment.Name = "menuAddEnvironment";
            this.menuAddEnvironment.Size = new System.Drawing.Size(152, 22);
            this.menuAddEnvironment.Text = "Environment";
            this.menuAddEnvironment.ToolTipText = "Add new environment";
            this.menuAddEnvironment.Click += new System.EventHandler(this.menuAddEnvironment_Click);
            // 
            // menuAddStack
            // 
            this.menuAddStack.Name = "menuAddStack";
            this.menuAddStack.Size = new System.Drawing.Size(152, 22);
            this.menuAddStack.Text = "Stack";
            this.menuAddStack.ToolTipText = "Add new stack";
            this.menuAddStack.Click += new System.EventHandler(this.menuAddStack_Click);
            // 
            // menuAddTip
            // 
            this.menuAddTip.Name = "menuAddTip";
            this.menuAddTip.Size = new System.Drawing.Size(152, 22);
            this.menuAddTip.Text = "Tip";
            this.menuAddTip.ToolTipText = "Add new tip";
            this.menuAddTip.Click += new System.EventHandler(this.menuAddTip_Click);
            // 
            // menuAddAssistFluid
            // 
            this.menuAddAssistFluid.Name = "menuAddAssistFluid";
            this.menuAddAssistFluid.Size = new System.Drawing.Size(152, 22);
            this.menuAddAssistFluid.Text = "Assist Fluid";
            this.menuAddAssistFluid.ToolTipText = "Add new assist fluid";
            this.menuAddAssistFluid.Click += new System.EventHandler(this.menuAddAssistFluid_Click);
            // 
            // menuAddReceptorPoint
            // 
            this.menuAddReceptorPoint.Name = "menuAddReceptorPoint";
            this.menuAddReceptorPoint.Size = new System.Drawing.Size(152, 22);
            this.menuAddReceptorPoint.Text = "Receptor Point";
            this.menuAddReceptorPoint.ToolTipText = "Add new receptor point";
            this.menuAddReceptorPoint.Click += new System.EventHandler(this.menuAddRPoint_Click);
            // 
            // menuAddReceptorGrid
            // 
            this.menuAddReceptorGrid.Name = "menuAddReceptorGrid";
            this.menuAddReceptorGrid.Size = new System.Drawing.Size(152, 22);
            this.menuAddReceptorGrid.Text = "Receptor Grid";
            this.menuAddReceptorGrid.ToolTipText = "Add new receptor grid";
            this.menuAddReceptorGrid.Click += new System.EventHandler(this.menuAddRGrid_Click);
            // 
            // menuAddShield
            // 
            this.menuAddShield.Name = "menuAddShield";
            this.menuAddShield.Size = new System.Drawing.Size(152, 22);
            this.menuAddShield.Text = "Shield";
            this.menuAddShield.ToolTipText = "Add new shield";
            this.menuAddShield.Click += new System.EventHandler(this.menuAddShield_Click);
            // 
            // menuAddDispersion
            // 
            this.menuAddDispersion.Name = "menuAddDispersion";
            this.menuAddDispersion.Size = new System.Drawing.Size(152, 22);
            this.menuAddDispersion.Text = "Dispersion";
            this.menuAddDispersion.ToolTipText = "Add new dispersion";
            this.menuAddDispersion.Click += new System.EventHandler(this.mnuAddDispersion_Click);
            // 
            // menuAddKODrum
            // 
            this.menuAddKODrum.Name = "menuAddKODrum";
            this.menuAddKODrum.Size = new System.Drawing.Size(152, 22);
            this.menuAddKODrum.Text = "KO Drum";
            this.menuAddKODrum.Click += new System.EventHandler(this.mnuAddKODrum_Click);
            // 
            // menuAddSealDrum
            // 
            this.menuAddSealDrum.Name = "menuAddSealDrum";
            this.menuAddSealDrum.Size = new System.Drawing.Size(152, 22);
            this.menuAddSealDrum.Text = "Seal Drum";
            this.menuAddSealDrum.Click += new System.EventHandler(this.mnuAddSealDrum_Click);
            // 
            // menuAddCaseStudy
            // 
            this.menuAddCaseStudy.Name = "menuAddCaseStudy";
            this.menuAddCaseStudy.Size = new System.Drawing.Size(152, 22);
            this.menuAddCaseStudy.Text = "Case Study";
            this.menuAddCaseStudy.Click += new System.EventHandler(this.mnuAddCaseStudy_Click);
            // 
            // menuAddNote
            // 
            this.menuAddNote.Name = "menuAddNote";
            this.menuAddNote.Size = new System.Drawing.Size(152, 22);
            this.menuAddNote.Text = "Note";
            this.menuAddNote.Click += new System.EventHandler(this.mnuAddNote_Click);
            // 
            // tsbtnAddObject
            // 
            this.tsbtnAddObject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAddObject.DropDown = this.cmsAddObject;
            this.tsbtnAddObject.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAddObject.Image")));
            this.tsbtnAddObject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddObject.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbtnAddObject.Name = "tsbtnAddObject";
            this.tsbtnAddObject.Size = new System.Drawing.Size(29, 20);
            this.tsbtnAddObject.Text = "toolStripButton2";
            this.tsbtnAddObject.ToolTipText = "Add Item";
            // 
            // tsbtnVerticalSave
            // 
            this.tsbtnVerticalSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVerticalSave.Image = global::Flaresim.Properties.Resources.Save;
            this.tsbtnVerticalSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVerticalSave.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbtnVerticalSave.Name = "tsbtnVerticalSave";
            this.tsbtnVerticalSave.Size = new System.Drawing.Size(24, 20);
            this.tsbtnVerticalSave.Text = "Save Case";
            this.tsbtnVerticalSave.Click += new System.EventHandler(this.tsbtnSaveCase_Click);
            // 
            // tsbtnVerticalSaveAs
            // 
            this.tsbtnVerticalSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVerticalSaveAs.Image = global::Flaresim.Properties.Resources.SaveAs;
            this.tsbtnVerticalSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVerticalSaveAs.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbtnVerticalSaveAs.Name = "tsbtnVerticalSaveAs";
            this.tsbtnVerticalSaveAs.Size = new System.Drawing.Size(24, 20);
            this.tsbtnVerticalSaveAs.ToolTipText = "Save As";
            this.tsbtnVerticalSaveAs.Click += new System.EventHandler(this.tsbtnSaveAs_Click);
            // 
            // tsbtnVerticalPrint
            // 
            this.tsbtnVerticalPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVerticalPrint.Image = global::Flaresim.Properties.Resources.Print;
            this.tsbtnVerticalPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVerticalPrint.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbtnVerticalPrint.Name = "tsbtnVerticalPrint";
            this.tsbtnVerticalPrint.Size = new System.Drawing.Size(24, 20);
            this.tsbtnVerticalPrint.Text = "toolStripButton1";
            this.tsbtnVerticalPrint.ToolTipText = "Print";
            this.tsbtnVerticalPrint.Click += new System.EventHandler(this.tsbtnPrintCase_Click);
            // 
            // tsbtnVerticalGraphic
            // 
            this.tsbtnVerticalGraphic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVerticalGraphic.Image = global::Flaresim.Properties.Resources.Graph;
            this.tsbtnVerticalGraphic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVerticalGraphic.Margin = new System.Windows.Forms.Padding(2, 1, 0, 2);
            this.tsbtnVerticalGraphic.Name = "tsbtnVerticalGraphic";
            this.tsbtnVerticalGraphic.Size = new System.Drawing.Size(24, 20);
            this.tsbtnVerticalGraphic.Text = "Graphic Report";
            this.tsbtnVerticalGraphic.Click += new System.EventHandler(this.tsbtnGraphicReports_Click);
            // 
            // tsbtnVerticalAbort
            // 
            this.tsbtnVerticalAbort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVerticalAbort.Enabled = false;
            this.tsbtnVerticalAbort.Image = global::Flaresim.Properties.Resources.Abort;
            this.tsbtnVerticalAbort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVerticalAbort.Name = "tsbtnVerticalAbort";
            this.tsbtnVerticalAbort.Size = new System.Drawing.Size(26, 20);
            this.tsbtnVerticalAbort.Text = "Stop Calculations";
            this.tsbtnVerticalAbort.Visible = false;
            this.tsbtnVerticalAbort.Click += new System.EventHandler(this.tsbtnVerticalAbort_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(78, 92);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(66, 23);
            this.btnCopy.TabIndex = 12;
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.copy_Click);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(2, 125);
            this.treeView1.Name = "treeView1";
            treeNode1.ImageIndex = 1;
            treeNode1.Name = "Fluid";
            treeNode1.SelectedImageIndex = 1;
            treeNode1.Text = "Fluids";
            treeNode2.ImageIndex = 1;
            treeNode2.Name = "Environment";
            treeNode2.SelectedImageIndex = 1;
            treeNode2.Text = "Environments";
            treeNode3.ImageIndex = 1;
            treeNode3.Name = "Stack";
            treeNode3.SelectedImageIndex = 1;
            treeNode3.Text = "Stacks";
            treeNode4.ImageIndex = 1;
            treeNode4.Name = "Tip";
            treeNode4.SelectedImageIndex = 1;
            treeNode4.Text = "Tips";
            treeNode5.ImageIndex = 2;
            treeNode5.Name = "Point";
            treeNode5.SelectedImageIndex = 2;
            treeNode5.Text = "Receptor Points";
            treeNode6.ImageIndex = 2;
            treeNode6.Name = "Grid";
            treeNode6.SelectedImageIndex = 2;
            treeNode6.Text = "Receptor Grids";
            treeNode7.ImageIndex = 2;
            treeNode7.Name = "AssistFluid";
            treeNode7.SelectedImageIndex = 2;
            treeNode7.Text = "Assist Fluids";
            treeNode8.ImageIndex = 2;
            treeNode8.Name = "Shield";
            treeNode8.SelectedImageIndex = 2;
            treeNode8.Text = "Shields";
            treeNode9.ImageIndex = 2;
            treeNode9.Name = "Dispersion";
            treeNode9.SelectedImageIndex = 2;
            treeNode9.Text = "Dispersions";
            treeNode10.ImageIndex = 2;
            treeNode10.Name = "KODrum";
            treeNode10.SelectedImageIndex = 2;
            treeNode10.Text = "KO Drums";
            treeNode11.ImageIndex = 2;
            treeNode11.Name = "SealDrum";
            treeNode11.SelectedImageIndex = 2;
            treeNode11.Text = "Seal Drums";
            treeNode12.ImageIndex = 2;
            treeNode12.Name = "Study";
            treeNode12.SelectedImageIndex = 2;
            treeNode12.Text = "Case Studies";
            treeNode13.ImageIndex = 0;
            treeNode13.Name = "CalculationOptions";
            treeNode13.SelectedImageIndex = 0;
            treeNode13.Text = "Calculation Options";
            treeNode14.ImageIndex = 0;
            treeNode14.Name = "ComponentManagement";
            treeNode14.SelectedImageIndex = 0;
            treeNode14.Text = "Component Management";
            treeNode15.ImageIndex = 0;
            treeNode15.Name = "Note";
            treeNode15.SelectedImageIndex = 0;
            treeNode15.Text = "Notes";
            treeNode16.ImageIndex = 0;
            treeNode16.Name = "CaseSummary";
            treeNode16.SelectedImageIndex = 0;
            treeNode16.Text = "Case Summary";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode16});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(212, 297);
            this.treeView1.TabIndex = 9;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "Settings.bmp");
            this.imageList1.Images.SetKeyName(1, "stop.bmp");
            this.imageList1.Images.SetKeyName(2, "space.bmp");
            this.imageList1.Images.SetKeyName(3, "cross.bmp");
            this.imageList1.Images.SetKeyName(4, "tick.bmp");
            this.imageList1.Images.SetKeyName(5, "SuccessComplete.bmp");
            this.imageList1.Images.SetKeyName(6, "Ignored.bmp");
            // 
            // tsExpanded
            // 
            this.tsExpanded.AutoSize = false;
            this.tsExpanded.Dock = System.Windows.Forms.DockStyle.None;
            this.tsExpanded.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAddObject,
            this.tsbtnSaveCase,
            this.tsbtnSaveAs,
            this.tsbtnPrintCase,
            this.tsbtnGraphicReports,
            this.tsbtnAbort,
            this.tsbtnMinimiseSummary});
            this.tsExpanded.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.tsExpanded.Location = new System.Drawing.Point(0, 32);
            this.tsExpanded.Name = "tsExpanded";
            this.tsExpanded.Size = new System.Drawing.Size(222, 28);
            this.tsExpanded.TabIndex = 6;
            this.tsExpanded.Text = "toolStrip4";
            // 
            // tsbtnSaveCase
            // 
            this.tsbtnSaveCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSaveCase.Image = global::Flaresim.Properties.Resources.Save;
            this.tsbtnSaveCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSaveCase.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbtnSaveCase.Name = "tsbtnSaveCase";
            this.tsbtnSaveCase.Size = new System.Drawing.Size(23, 20);
            this.tsbtnSaveCase.Text = "&Save";
            this.tsbtnSaveCase.Click += new System.EventHandler(this.tsbtnSaveCase_Click);
            // 
            // tsbtnSaveAs
            // 
            this.tsbtnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSaveAs.Image = global::Flaresim.Properties.Resources.SaveAs;
            this.tsbtnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSaveAs.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbtnSaveAs.Name = "tsbtnSaveAs";
            this.tsbtnSaveAs.Size = new System.Drawing.Size(23, 20);
            this.tsbtnSaveAs.Text = "Save As";
            this.tsbtnSaveAs.Click += new System.EventHandler(this.tsbtnSaveAs_Click);
            // 
            // tsbtnPrintCase
            // 
            this.tsbtnPrintCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnPrintCase.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnPrintCase.Image")));
            this.tsbtnPrintCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPrintCase.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbtnPrintCase.Name = "tsbtnPrintCase";
            this.tsbtnPrintCase.Size = new System.Drawing.Size(23, 20);
            this.tsbtnPrintCase.Text = "&Print";
            this.tsbtnPrintCase.Click += new System.EventHandler(this.tsbtnPrintCase_Click);
            // 
            // tsbtnGraphicReports
            // 
            this.tsbtnGraphicReports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnGraphicReports.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnGraphicReports.Image")));
            this.tsbtnGraphicReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnGraphicReports.Name = "tsbtnGraphicReports";
            this.tsbtnGraphicReports.Size = new System.Drawing.Size(23, 20);
            this.tsbtnGraphicReports.Text = "Print Graphic Reports";
            this.tsbtnGraphicReports.Click += new System.EventHandler(this.tsbtnGraphicReports_Click);
            // 
            // tsbtnAbort
            // 
            this.tsbtnAbort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAbort.Enabled = false;
            this.tsbtnAbort.Image = global::Flaresim.Properties.Resources.Abort;
            this.tsbtnAbort.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtnAbort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAbort.Name = "tsbtnAbort";
            this.tsbtnAbort.Size = new System.Drawing.Size(23, 20);
            this.tsbtnAbort.Text = "Stop Calculations";
            this.tsbtnAbort.Visible = false;
            this.tsbtnAbort.Click += new System.EventHandler(this.tsbtnAbort_Click);
            // 
            // tsbtnMinimiseSummary
            // 
            this.tsbtnMinimiseSummary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnMinimiseSummary.Image = global::Flaresim.Properties.Resources.Min;
            this.tsbtnMinimiseSummary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnMinimiseSummary.Margin = new System.Windows.Forms.Padding(76, 3, 0, 2);
            this.tsbtnMinimiseSummary.Name = "tsbtnMinimiseSummary";
            this.tsbtnMinimiseSummary.Size = new System.Drawing.Size(23, 20);
            this.tsbtnMinimiseSummary.Text = "Contract Summary";
            this.tsbtnMinimiseSummary.ToolTipText = "Contract Summary";
            this.tsbtnMinimiseSummary.Click += new System.EventHandler(this.tsbtnMinimiseSummary_Click);
            // 
            // ignore
            // 
            this.ignore.Location = new System.Drawing.Point(150, 63);
            this.ignore.Name = "ignore";
            this.ignore.Size = new System.Drawing.Size(66, 23);
            this.ignore.TabIndex = 5;
            this.ignore.Text = "Ignore";
            this.ignore.UseVisualStyleBackColor = true;
            this.ignore.Click += new System.EventHandler(this.ignore_Click);
            // 
            // activate
            // 
            this.activate.Location = new System.Drawing.Point(78, 63);
            this.activate.Name = "activate";
            this.activate.Size = new System.Drawing.Size(66, 23);
            this.activate.TabIndex = 4;
            this.activate.Text = "Activate";
            this.activate.UseVisualStyleBackColor = true;
            this.activate.Click += new System.EventHandler(this.activate_Click);
            // 
            // delete
            // 
            this.delete.Location = new System.Drawing.Point(150, 92);
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(66, 23);
            this.delete.TabIndex = 3;
            this.delete.Text = "Delete";
            this.delete.UseVisualStyleBackColor = true;
            this.delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // add
            // 
            this.add.Location = new System.Drawing.Point(6, 92);
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(66, 23);
            this.add.TabIndex = 2;
            this.add.Text = "Add";
            this.add.UseVisualStyleBackColor = true;
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // view
            // 
            this.view.Location = new System.Drawing.Point(6, 63);
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(66, 23);
            this.view.TabIndex = 1;
            this.view.Text = "View";
            this.view.UseVisualStyleBackColor = true;
            this.view.Click += new System.EventHandler(this.view_Click);
            // 
            // btnCalculate
            // 
            this.btnCalculate.BackColor = System.Drawing.Color.LimeGreen;
            this.btnCalculate.Location = new System.Drawing.Point(1, 1);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(218, 27);
            this.btnCalculate.TabIndex = 10;
            this.btnCalculate.Text = "Rating Complete";
            this.btnCalculate.UseVisualStyleBackColor = false;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // pbCalcProgress
            // 
            this.pbCalcProgress.Location = new System.Drawing.Point(1, 1);
            this.pbCalcProgress.Name = "pbCalcProgress";
            this.pbCalcProgress.Size = new System.Drawing.Size(218, 27);
            this.pbCalcProgress.Step = 1;
            this.pbCalcProgress.TabIndex = 11;
            this.pbCalcProgress.Visible = false;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.actionManager);
            this.splitContainer3.Panel2.Controls.Add(this.errorManager);
            this.splitContainer3.Size = new System.Drawing.Size(716, 59);
            this.splitContainer3.SplitterDistance = 220;
            this.splitContainer3.TabIndex = 24;
            // 
            // actionManager
            // 
            this.actionManager.ContextMenuStrip = this.popmenuAction;
            this.actionManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actionManager.FormattingEnabled = true;
            this.actionManager.Location = new System.Drawing.Point(0, 0);
            this.actionManager.Name = "actionManager";
            this.actionManager.Size = new System.Drawing.Size(220, 59);
            this.actionManager.TabIndex = 1;
            // 
            // popmenuAction
            // 
            this.popmenuAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmiClearAction,
            this.pmiSaveActions});
            this.popmenuAction.Name = "popmenuAction";
            this.popmenuAction.Size = new System.Drawing.Size(156, 48);
            // 
            // pmiClearAction
            // 
            this.pmiClearAction.Name = "pmiClearAction";
            this.pmiClearAction.Size = new System.Drawing.Size(155, 22);
            this.pmiClearAction.Text = "Clear Messages";
            this.pmiClearAction.Click += new System.EventHandler(this.pmiClearAction_Click);
            // 
            // pmiSaveActions
            // 
            this.pmiSaveActions.Name = "pmiSaveActions";
            this.pmiSaveActions.Size = new System.Drawing.Size(155, 22);
            this.pmiSaveActions.Text = "Save Messages";
            this.pmiSaveActions.Click += new System.EventHandler(this.pmiSaveActions_Click);
            // 
            // errorManager
            // 
            this.errorManager.BackColor = System.Drawing.SystemColors.Window;
            this.errorManager.ContextMenuStrip = this.popmenuErrors;
            this.errorManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorManager.ForeColor = System.Drawing.SystemColors.WindowText;
            this.errorManager.FormattingEnabled = true;
            this.errorManager.Location = new System.Drawing.Point(0, 0);
            this.errorManager.Name = "errorManager";
            this.errorManager.ScrollAlwaysVisible = true;
            this.errorManager.Size = new System.Drawing.Size(492, 59);
            this.errorManager.TabIndex = 2;
            // 
            // popmenuErrors
            // 
            this.popmenuErrors.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pmiClearErrors,
            this.pmiSaveErrors});
            this.popmenuErrors.Name = "popmenuErrors";
            this.popmenuErrors.Size = new System.Drawing.Size(156, 48);
            // 
            // pmiClearErrors
            // 
            this.pmiClearErrors.Name = "pmiClearErrors";
            this.pmiClearErrors.Size = new System.Drawing.Size(155, 22);
            this.pmiClearErrors.Text = "Clear Messages";
            this.pmiClearErrors.Click += new System.EventHandler(this.pmiClearErrors_Click);
            // 
            // pmiSaveErrors
            // 
            this.pmiSaveErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.pmiSaveErrors.Name = "pmiSaveErrors";
            this.pmiSaveErrors.Size = new System.Drawing.Size(155, 22);
            this.pmiSaveErrors.Text = "Save Messages";
            this.pmiSaveErrors.Click += new System.EventHandler(this.pmiSaveErrors_Click);
            // 
            // flxTest2
            // 
            this.flxTest2.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxTest2.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxTest2.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxTest2.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxTest2.ColumnInfo = "1,0,0,0,0,85,Columns:0{Width:100;AllowSorting:False;AllowDragging:False;AllowResizing:False;AllowMerging:True;AllowEditing:False;Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t";
            this.flxTest2.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxTest2.Location = new System.Drawing.Point(321, 46);
            this.flxTest2.Name = "flxTest2";
            this.flxTest2.Rows.Count = 2;
            this.flxTest2.Rows.DefaultSize = 17;
            this.flxTest2.Rows.Fixed = 0;
            this.flxTest2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flxTest2.Size = new System.Drawing.Size(120, 19);
            this.flxTest2.TabIndex = 23;
            this.flxTest2.Visible = false;
            // 
            // flxTest
            // 
            this.flxTest.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxTest.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxTest.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxTest.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxTest.ColumnInfo = "1,0,0,0,0,85,Columns:0{Width:100;AllowSorting:False;AllowDragging:False;AllowResizing:False;AllowMerging:True;AllowEditing:False;Style:\"DataType:System.String;TextAlign:LeftCenter;\";}\t";
            this.flxTest.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxTest.Location = new System.Drawing.Point(311, 21);
            this.flxTest.Name = "flxTest";
            this.flxTest.Rows.Count = 1;
            this.flxTest.Rows.DefaultSize = 17;
            this.flxTest.Rows.Fixed = 0;
            this.flxTest.Size = new System.Drawing.Size(102, 19);
            this.flxTest.TabIndex = 22;
            this.flxTest.Visible = false;
            // 
            // viewCase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(718, 492);
            this.Controls.Add(this.splitContainer1);
            this.hlpFile.SetHelpKeyword(this, "1130");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(729, 508);
            this.Name = "viewCase";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Case";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewCase_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewCase_FormClosed);
            this.Load += new System.EventHandler(this.caseParent_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tsContracted.ResumeLayout(false);
            this.tsContracted.PerformLayout();
            this.cmsOpenObject.ResumeLayout(false);
            this.cmsAddObject.ResumeLayout(false);
            this.tsExpanded.ResumeLayout(false);
            this.tsExpanded.PerformLayout();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.popmenuAction.ResumeLayout(false);
            this.popmenuErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxTest2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxTest)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ToolStrip tsContracted;
        private System.Windows.Forms.ToolStripButton tsbtnMaximiseSummary;
        private System.Windows.Forms.ToolStrip tsExpanded;
        private System.Windows.Forms.ToolStripButton tsbtnSaveCase;
        private System.Windows.Forms.ToolStripButton tsbtnPrintCase;
        private System.Windows.Forms.ToolStripDropDownButton tsbtnAddObject;
        private System.Windows.Forms.ToolStripButton tsbtnMinimiseSummary;
        private System.Windows.Forms.Button ignore;
        private System.Windows.Forms.Button activate;
        private System.Windows.Forms.Button delete;
        private System.Windows.Forms.Button add;
        private System.Windows.Forms.Button view;
        private System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStripButton tsbtnSaveAs;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.ProgressBar pbCalcProgress;
        private System.Windows.Forms.ToolStripButton tsbtnGraphicReports;
        private System.Windows.Forms.Button btnCopy;
        private C1.Win.C1FlexGrid.C1FlexGrid flxTest;
        private C1.Win.C1FlexGrid.C1FlexGrid flxTest2;
        private System.Windows.Forms.ToolStripButton tsbtnVerticalSave;
        private System.Windows.Forms.ToolStripButton tsbtnVerticalSaveAs;
        private System.Windows.Forms.ToolStripButton tsbtnVerticalPrint;
        private System.Windows.Forms.ToolStripButton tsbtnVerticalGraphic;
        private System.Windows.Forms.ToolStripButton tsbtnVerticalCalc;
        private System.Windows.Forms.ContextMenuStrip cmsOpenObject;
        private System.Windows.Forms.ToolStripMenuItem cmsCalcOptions;
        private System.Windows.Forms.ToolStripMenuItem cmsCaseSummary;
        private System.Windows.Forms.ToolStripDropDownButton tsbtnViewObject;
        private System.Windows.Forms.ContextMenuStrip cmsAddObject;
        private System.Windows.Forms.ToolStripMenuItem menuAddFluid;
        private System.Windows.Forms.ToolStripMenuItem menuAddEnvironment;
        private System.Windows.Forms.ToolStripMenuItem menuAddStack;
        private System.Windows.Forms.ToolStripMenuItem menuAddTip;
        private System.Windows.Forms.ToolStripMenuItem menuAddAssistFluid;
        private System.Windows.Forms.ToolStripMenuItem menuAddReceptorPoint;
        private System.Windows.Forms.ToolStripMenuItem menuAddReceptorGrid;
        private System.Windows.Forms.ToolStripMenuItem menuAddShield;
        private System.Windows.Forms.ToolStripMenuItem menuAddDispersion;
        private System.Windows.Forms.ToolStripDropDownButton tsbtnVerticalAddObject;
        private System.Windows.Forms.ContextMenuStrip popmenuErrors;
        private System.Windows.Forms.ToolStripMenuItem pmiClearErrors;
        private System.Windows.Forms.ToolStripMenuItem pmiSaveErrors;
        private System.Windows.Forms.ContextMenuStrip popmenuAction;
        private System.Windows.Forms.ToolStripMenuItem pmiClearAction;
        private System.Windows.Forms.ToolStripMenuItem pmiSaveActions;
        private System.Windows.Forms.HelpProvider hlpFile;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.ListBox actionManager;
        private System.Windows.Forms.ListBox errorManager;
        private System.Windows.Forms.ToolStripMenuItem menuAddKODrum;
        private System.Windows.Forms.ToolStripMenuItem menuAddCaseStudy;
        private System.Windows.Forms.ToolStripMenuItem menuAddNote;
        private System.Windows.Forms.ToolStripButton tsbtnAbort;
        private System.Windows.Forms.ToolStripButton tsbtnVerticalAbort;
        private System.Windows.Forms.ToolStripMenuItem menuAddSealDrum;
    }
}
