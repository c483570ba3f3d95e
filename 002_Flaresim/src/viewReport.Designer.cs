namespace Flaresim
{
    partial class viewReport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewReport));
            this.paneBottom = new System.Windows.Forms.Panel();
            this.btnPageSetup = new System.Windows.Forms.Button();
            this.btnReadPrefs = new System.Windows.Forms.Button();
            this.btnSavePrefs = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tbLinesPerPage = new System.Windows.Forms.TextBox();
            this.lblLinesPerPage = new System.Windows.Forms.Label();
            this.tsMinMax = new System.Windows.Forms.ToolStrip();
            this.tsbtnMaximise = new System.Windows.Forms.ToolStripButton();
            this.tsbtnMinimise = new System.Windows.Forms.ToolStripButton();
            this.flxReportOpts = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tbErrorText = new System.Windows.Forms.TextBox();
            this.wbRepBrowser = new System.Windows.Forms.WebBrowser();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.paneBottom.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tsMinMax.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxReportOpts)).BeginInit();
            this.SuspendLayout();
            // 
            // paneBottom
            // 
            this.paneBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paneBottom.Controls.Add(this.btnPageSetup);
            this.paneBottom.Controls.Add(this.btnReadPrefs);
            this.paneBottom.Controls.Add(this.btnSavePrefs);
            this.paneBottom.Controls.Add(this.btnSave);
            this.paneBottom.Controls.Add(this.btnRefresh);
            this.paneBottom.Controls.Add(this.btnPrint);
            this.paneBottom.Controls.Add(this.btnClear);
            this.paneBottom.Controls.Add(this.btnReset);
            this.paneBottom.Location = new System.Drawing.Point(0, 605);
            this.paneBottom.Name = "paneBottom";
            this.paneBottom.Size = new System.Drawing.Size(851, 36);
            this.paneBottom.TabIndex = 4;
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPageSetup.Location = new System.Drawing.Point(674, 5);
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Size = new System.Drawing.Size(84, 27);
            this.btnPageSetup.TabIndex = 7;
            this.btnPageSetup.Text = "Page Setup";
            this.btnPageSetup.UseVisualStyleBackColor = true;
            this.btnPageSetup.Click += new System.EventHandler(this.btnPageSetup_Click);
            // 
            // btnReadPrefs
            // 
            this.btnReadPrefs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReadPrefs.Location = new System.Drawing.Point(268, 5);
            this.btnReadPrefs.Name = "btnReadPrefs";
            this.btnReadPrefs.Size = new System.Drawing.Size(84, 27);
            this.btnReadPrefs.TabIndex = 6;
            this.btnReadPrefs.Text = "Read Options";
            this.btnReadPrefs.UseVisualStyleBackColor = true;
            this.btnReadPrefs.Click += new System.EventHandler(this.btnReadPrefs_Click);
            // 
            // btnSavePrefs
            // 
            this.btnSavePrefs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSavePrefs.Location = new System.Drawing.Point(180, 5);
            this.btnSavePrefs.Name = "btnSavePrefs";
            this.btnSavePrefs.Size = new System.Drawing.Size(84, 27);
            this.btnSavePrefs.TabIndex = 5;
            this.btnSavePrefs.Text = "Save Options";
            this.btnSavePrefs.UseVisualStyleBackColor = true;
            this.btnSavePrefs.Click += new System.EventHandler(this.btnSavePrefs_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(404, 5);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(137, 27);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save Report As Case";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(762, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(84, 27);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(586, 5);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(84, 27);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Location = new System.Drawing.Point(92, 5);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(84, 27);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Clear All";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReset.Location = new System.Drawing.Point(4, 5);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(84, 27);
            this.btnReset.TabIndex = 0;
            this.btnReset.Text = "Reset Options";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, -2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tbLinesPerPage);
            this.splitContainer1.Panel1.Controls.Add(this.lblLinesPerPage);
            this.splitContainer1.Panel1.Controls.Add(this.tsMinMax);
            this.splitContainer1.Panel1.Controls.Add(this.flxReportOpts);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tbErrorText);
            this.splitContainer1.Panel2.Controls.Add(this.wbRepBrowser);
            this.splitContainer1.Size = new System.Drawing.Size(848, 601);
            this.splitContainer1.SplitterDistance = 219;
            this.splitContainer1.TabIndex = 5;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // tbLinesPerPage
            // 
            this.tbLinesPerPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbLinesPerPage.Location = new System.Drawing.Point(157, 579);
            this.tbLinesPerPage.Name = "tbLinesPerPage";
            this.tbLinesPerPage.Size = new System.Drawing.Size(56, 20);
            this.tbLinesPerPage.TabIndex = 4;
            this.tbLinesPerPage.Leave += new System.EventHandler(this.tbLinesPerPage_Leave);
            // 
            // lblLinesPerPage
            // 
            this.lblLinesPerPage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLinesPerPage.AutoSize = true;
            this.lblLinesPerPage.Location = new System.Drawing.Point(73, 581);
            this.lblLinesPerPage.Name = "lblLinesPerPage";
            this.lblLinesPerPage.Size = new System.Drawing.Size(79, 13);
            this.lblLinesPerPage.TabIndex = 3;
            this.lblLinesPerPage.Text = "Lines Per Page";
            // 
            // tsMinMax
            // 
            this.tsMinMax.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMinMax.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnMaximise,
            this.tsbtnMinimise});
            this.tsMinMax.Location = new System.Drawing.Point(0, 0);
            this.tsMinMax.Name = "tsMinMax";
            this.tsMinMax.Size = new System.Drawing.Size(219, 26);
            this.tsMinMax.TabIndex = 2;
            this.tsMinMax.Text = "toolStrip1";
            // 
            // tsbtnMaximise
            // 
            this.tsbtnMaximise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnMaximise.Image = global::Flaresim.Properties.Resources.Max;
            this.tsbtnMaximise.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnMaximise.Margin = new System.Windows.Forms.Padding(0, 4, 0, 2);
            this.tsbtnMaximise.Name = "tsbtnMaximise";
            this.tsbtnMaximise.Size = new System.Drawing.Size(23, 20);
            this.tsbtnMaximise.Text = "Maximise";
            this.tsbtnMaximise.ToolTipText = "Maximise Option Selector";
            this.tsbtnMaximise.Click += new System.EventHandler(this.tsbtnMaximiseSummary_Click);
            // 
            // tsbtnMinimise
            // 
            this.tsbtnMinimise.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnMinimise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnMinimise.Image = global::Flaresim.Properties.Resources.Min;
            this.tsbtnMinimise.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnMinimise.Margin = new System.Windows.Forms.Padding(0, 4, 4, 2);
            this.tsbtnMinimise.Name = "tsbtnMinimise";
            this.tsbtnMinimise.Size = new System.Drawing.Size(23, 20);
            this.tsbtnMinimise.Text = "Minimise";
            this.tsbtnMinimise.ToolTipText = "Minimise Option Selector";
            this.tsbtnMinimise.Click += new System.EventHandler(this.tsbtnMinimiseSummary_Click);
            // 
            // flxReportOpts
            // 
            this.flxReportOpts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flxReportOpts.ColumnInfo = resources.GetString("flxReportOpts.ColumnInfo");
            this.flxReportOpts.Location = new System.Drawing.Point(3, 26);
            this.flxReportOpts.Name = "flxReportOpts";
            this.flxReportOpts.Rows.DefaultSize = 17;
            this.flxReportOpts.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flxReportOpts.Size = new System.Drawing.Size(213, 547);
            this.flxReportOpts.TabIndex = 1;
            this.flxReportOpts.Tree.Column = 0;
            this.flxReportOpts.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
            this.flxReportOpts.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxReportOpts_BeforeSelChange);
            this.flxReportOpts.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxReportOpts_BeforeEdit);
            this.flxReportOpts.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxReportOpts_AfterEdit);
            // 
            // tbErrorText
            // 
            this.tbErrorText.BackColor = System.Drawing.SystemColors.Window;
            this.tbErrorText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbErrorText.Location = new System.Drawing.Point(119, 209);
            this.tbErrorText.Multiline = true;
            this.tbErrorText.Name = "tbErrorText";
            this.tbErrorText.ReadOnly = true;
            this.tbErrorText.Size = new System.Drawing.Size(387, 235);
            this.tbErrorText.TabIndex = 1;
            // 
            // wbRepBrowser
            // 
            this.wbRepBrowser.AllowNavigation = false;
            this.wbRepBrowser.AllowWebBrowserDrop = false;
            this.wbRepBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbRepBrowser.Location = new System.Drawing.Point(0, 0);
            this.wbRepBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbRepBrowser.Name = "wbRepBrowser";
            this.wbRepBrowser.Size = new System.Drawing.Size(625, 601);
            this.wbRepBrowser.TabIndex = 0;
            // 
            // viewReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(851, 641);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.paneBottom);
            this.hlpFile.SetHelpKeyword(this, "1500");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(867, 677);
            this.Name = "viewReport";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Report Preview";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewReport_FormClosed);
            this.Load += new System.EventHandler(this.viewReport_Load);
            this.paneBottom.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tsMinMax.ResumeLayout(false);
            this.tsMinMax.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxReportOpts)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel paneBottom;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private C1.Win.C1FlexGrid.C1FlexGrid flxReportOpts;
        private System.Windows.Forms.WebBrowser wbRepBrowser;
        private System.Windows.Forms.ToolStrip tsMinMax;
        private System.Windows.Forms.ToolStripButton tsbtnMaximise;
        private System.Windows.Forms.ToolStripButton tsbtnMinimise;
        private System.Windows.Forms.TextBox tbErrorText;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSavePrefs;
        private System.Windows.Forms.Button btnReadPrefs;
        private System.Windows.Forms.HelpProvider hlpFile;
        private System.Windows.Forms.Button btnPageSetup;
        private System.Windows.Forms.TextBox tbLinesPerPage;
        private System.Windows.Forms.Label lblLinesPerPage;
    }
}
