namespace Flaresim.FlaresimImage
{
    partial class viewIsoCustomise2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewIsoCustomise2));
            this.tcPlotCustomise = new System.Windows.Forms.TabControl();
            this.tcpDetails = new System.Windows.Forms.TabPage();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.cbFillContours = new System.Windows.Forms.CheckBox();
            this.lblColour = new System.Windows.Forms.Label();
            this.flxDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpContour = new System.Windows.Forms.TabPage();
            this.grpContour = new System.Windows.Forms.GroupBox();
            this.flxContourProps = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpText = new System.Windows.Forms.TabPage();
            this.grpPlotText = new System.Windows.Forms.GroupBox();
            this.lblClickSample = new System.Windows.Forms.Label();
            this.flxPlotText = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnUpdateAll = new System.Windows.Forms.Button();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.lblFillTransparency = new System.Windows.Forms.Label();
            this.tbFillTransparency = new System.Windows.Forms.TextBox();
            this.tcPlotCustomise.SuspendLayout();
            this.tcpDetails.SuspendLayout();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).BeginInit();
            this.tcpContour.SuspendLayout();
            this.grpContour.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxContourProps)).BeginInit();
            this.tcpText.SuspendLayout();
            this.grpPlotText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotText)).BeginInit();
            this.SuspendLayout();
            // 
            // tcPlotCustomise
            // 
            this.tcPlotCustomise.Controls.Add(this.tcpDetails);
            this.tcPlotCustomise.Controls.Add(this.tcpContour);
            this.tcPlotCustomise.Controls.Add(this.tcpText);
            this.tcPlotCustomise.Location = new System.Drawing.Point(2, 8);
            this.tcPlotCustomise.Name = "tcPlotCustomise";
            this.tcPlotCustomise.SelectedIndex = 0;
            this.tcPlotCustomise.Size = new System.Drawing.Size(311, 275);
            this.tcPlotCustomise.TabIndex = 4;
            this.tcPlotCustomise.SelectedIndexChanged += new System.EventHandler(this.tcPlotCustomise_SelectedIndexChanged);
            // 
            // tcpDetails
            // 
            this.tcpDetails.Controls.Add(this.grpDetails);
            this.hlpFile.SetHelpKeyword(this.tcpDetails, "2603");
            this.hlpFile.SetHelpNavigator(this.tcpDetails, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpDetails.Location = new System.Drawing.Point(4, 22);
            this.tcpDetails.Name = "tcpDetails";
            this.tcpDetails.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpDetails, true);
            this.tcpDetails.Size = new System.Drawing.Size(303, 249);
            this.tcpDetails.TabIndex = 1;
            this.tcpDetails.Text = "Plot Details";
            this.tcpDetails.UseVisualStyleBackColor = true;
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.tbFillTransparency);
            this.grpDetails.Controls.Add(this.lblFillTransparency);
            this.grpDetails.Controls.Add(this.cbFillContours);
            this.grpDetails.Controls.Add(this.lblColour);
            this.grpDetails.Controls.Add(this.flxDetails);
            this.grpDetails.Location = new System.Drawing.Point(2, 2);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(294, 220);
            this.grpDetails.TabIndex = 3;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Plot Details";
            // 
            // cbFillContours
            // 
            this.cbFillContours.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbFillContours.Location = new System.Drawing.Point(2, 175);
            this.cbFillContours.Name = "cbFillContours";
            this.cbFillContours.Size = new System.Drawing.Size(122, 17);
            this.cbFillContours.TabIndex = 2;
            this.cbFillContours.Text = "Fill Contours";
            this.cbFillContours.UseVisualStyleBackColor = true;
            this.cbFillContours.CheckedChanged += new System.EventHandler(this.cbFillContours_CheckedChanged);
            // 
            // lblColour
            // 
            this.lblColour.AutoSize = true;
            this.lblColour.Location = new System.Drawing.Point(2, 160);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new System.Drawing.Size(146, 13);
            this.lblColour.TabIndex = 1;
            this.lblColour.Text = "Double click colour to update";
            // 
            // flxDetails
            // 
            this.flxDetails.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDetails.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxDetails.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Flat;
            this.flxDetails.ColumnInfo = resources.GetString("flxDetails.ColumnInfo");
            this.flxDetails.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxDetails.Location = new System.Drawing.Point(5, 20);
            this.flxDetails.Name = "flxDetails";
            this.flxDetails.Rows.Count = 8;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDetails.Size = new System.Drawing.Size(284, 106);
            this.flxDetails.TabIndex = 0;
            this.flxDetails.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_BeforeEdit);
            this.flxDetails.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_AfterEdit);
            this.flxDetails.DoubleClick += new System.EventHandler(this.flxDetails_DoubleClick);
            // 
            // tcpContour
            // 
            this.tcpContour.Controls.Add(this.grpContour);
            this.hlpFile.SetHelpKeyword(this.tcpContour, "2604");
            this.hlpFile.SetHelpNavigator(this.tcpContour, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpContour.Location = new System.Drawing.Point(4, 22);
            this.tcpContour.Name = "tcpContour";
            this.tcpContour.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpContour, true);
            this.tcpContour.Size = new System.Drawing.Size(303, 249);
            this.tcpContour.TabIndex = 0;
            this.tcpContour.Text = "Contour Details";
            this.tcpContour.UseVisualStyleBackColor = true;
            // 
            // grpContour
            // 
            this.grpContour.Controls.Add(this.flxContourProps);
            this.grpContour.Location = new System.Drawing.Point(2, 2);
            this.grpContour.Name = "grpContour";
            this.grpContour.Size = new System.Drawing.Size(294, 237);
            this.grpContour.TabIndex = 5;
            this.grpContour.TabStop = false;
            this.grpContour.Text = "Contour Details";
            // 
            // flxContourProps
            // 
            this.flxContourProps.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxContourProps.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxContourProps.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Flat;
            this.flxContourProps.ColumnInfo = resources.GetString("flxContourProps.ColumnInfo");
            this.flxContourProps.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxContourProps.Location = new System.Drawing.Point(5, 20);
            this.flxContourProps.Name = "flxContourProps";
            this.flxContourProps.Rows.Count = 12;
            this.flxContourProps.Rows.DefaultSize = 17;
            this.flxContourProps.Rows.Fixed = 2;
            this.flxContourProps.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxContourProps.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxContourProps.Size = new System.Drawing.Size(284, 208);
            this.flxContourProps.TabIndex = 1;
            this.flxContourProps.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxContourProps_BeforeSelChange);
            this.flxContourProps.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxContourProps_BeforeEdit);
            this.flxContourProps.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxContourProps_AfterEdit);
            this.flxContourProps.DoubleClick += new System.EventHandler(this.flxContourProps_DoubleClick);
            // 
            // tcpText
            // 
            this.tcpText.Controls.Add(this.grpPlotText);
            this.hlpFile.SetHelpKeyword(this.tcpText, "2605");
            this.hlpFile.SetHelpNavigator(this.tcpText, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpText.Location = new System.Drawing.Point(4, 22);
            this.tcpText.Name = "tcpText";
            this.tcpText.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpText, true);
            this.tcpText.Size = new System.Drawing.Size(303, 249);
            this.tcpText.TabIndex = 2;
            this.tcpText.Text = "Text Details";
            this.tcpText.UseVisualStyleBackColor = true;
            // 
            // grpPlotText
            // 
            this.grpPlotText.Controls.Add(this.lblClickSample);
            this.grpPlotText.Controls.Add(this.flxPlotText);
            this.grpPlotText.Location = new System.Drawing.Point(2, 2);
            this.grpPlotText.Name = "grpPlotText";
            this.grpPlotText.Size = new System.Drawing.Size(294, 188);
            this.grpPlotText.TabIndex = 5;
            this.grpPlotText.TabStop = false;
            this.grpPlotText.Text = "Plot Text";
            // 
            // lblClickSample
            // 
            this.lblClickSample.AutoSize = true;
            this.lblClickSample.Location = new System.Drawing.Point(4, 167);
            this.lblClickSample.Name = "lblClickSample";
            this.lblClickSample.Size = new System.Drawing.Size(170, 13);
            this.lblClickSample.TabIndex = 2;
            this.lblClickSample.Text = "Double click sample text to update";
            // 
            // flxPlotText
            // 
            this.flxPlotText.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPlotText.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxPlotText.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPlotText.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Flat;
            this.flxPlotText.ColumnInfo = resources.GetString("flxPlotText.ColumnInfo");
            this.flxPlotText.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxPlotText.Location = new System.Drawing.Point(5, 20);
            this.flxPlotText.Name = "flxPlotText";
            this.flxPlotText.Rows.Count = 8;
            this.flxPlotText.Rows.DefaultSize = 17;
            this.flxPlotText.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxPlotText.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPlotText.Size = new System.Drawing.Size(284, 141);
            this.flxPlotText.TabIndex = 1;
            this.flxPlotText.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPlotText_BeforeSelChange);
            this.flxPlotText.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPlotText_AfterEdit);
            this.flxPlotText.DoubleClick += new System.EventHandler(this.flxPlotText_DoubleClick);
            // 
            // btnUpdateAll
            // 
            this.btnUpdateAll.Location = new System.Drawing.Point(2, 288);
            this.btnUpdateAll.Name = "btnUpdateAll";
            this.btnUpdateAll.Size = new System.Drawing.Size(310, 27);
            this.btnUpdateAll.TabIndex = 5;
            this.btnUpdateAll.Text = "Update All Isopleths of This Type";
            this.btnUpdateAll.UseVisualStyleBackColor = true;
            this.btnUpdateAll.Click += new System.EventHandler(this.btnUpdateAll_Click);
            // 
            // lblFillTransparency
            // 
            this.lblFillTransparency.AutoSize = true;
            this.lblFillTransparency.Location = new System.Drawing.Point(2, 195);
            this.lblFillTransparency.Name = "lblFillTransparency";
            this.lblFillTransparency.Size = new System.Drawing.Size(87, 13);
            this.lblFillTransparency.TabIndex = 3;
            this.lblFillTransparency.Text = "Fill Transparency";
            // 
            // tbFillTransparency
            // 
            this.tbFillTransparency.Location = new System.Drawing.Point(113, 193);
            this.tbFillTransparency.Name = "tbFillTransparency";
            this.tbFillTransparency.Size = new System.Drawing.Size(60, 20);
            this.tbFillTransparency.TabIndex = 4;
            this.tbFillTransparency.Leave += new System.EventHandler(this.tbFillTransparency_Leave);
            // 
            // viewIsoCustomise2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 318);
            this.Controls.Add(this.btnUpdateAll);
            this.Controls.Add(this.tcPlotCustomise);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.hlpFile.SetHelpKeyword(this, "2602");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MinimumSize = new System.Drawing.Size(318, 342);
            this.Name = "viewIsoCustomise2";
            this.hlpFile.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Customise Plot";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewIsoCustomise_FormClosed);
            this.Load += new System.EventHandler(this.viewIsoCustomise_Load);
            this.tcPlotCustomise.ResumeLayout(false);
            this.tcpDetails.ResumeLayout(false);
            this.grpDetails.ResumeLayout(false);
            this.grpDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).EndInit();
            this.tcpContour.ResumeLayout(false);
            this.grpContour.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxContourProps)).EndInit();
            this.tcpText.ResumeLayout(false);
            this.grpPlotText.ResumeLayout(false);
            this.grpPlotText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotText)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tcPlotCustomise;
        private System.Windows.Forms.TabPage tcpContour;
        private System.Windows.Forms.TabPage tcpDetails;
        private System.Windows.Forms.TabPage tcpText;
        private System.Windows.Forms.Button btnUpdateAll;
        private System.Windows.Forms.GroupBox grpDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDetails;
        private System.Windows.Forms.GroupBox grpContour;
        private C1.Win.C1FlexGrid.C1FlexGrid flxContourProps;
        private System.Windows.Forms.GroupBox grpPlotText;
        private C1.Win.C1FlexGrid.C1FlexGrid flxPlotText;
        private System.Windows.Forms.Label lblColour;
        private System.Windows.Forms.Label lblClickSample;
        private System.Windows.Forms.HelpProvider hlpFile;
        private System.Windows.Forms.CheckBox cbFillContours;
        private System.Windows.Forms.TextBox tbFillTransparency;
        private System.Windows.Forms.Label lblFillTransparency;
    }
}
