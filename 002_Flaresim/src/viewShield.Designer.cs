namespace Flaresim
{
    partial class viewShield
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewShield));
            this.tcShield = new System.Windows.Forms.TabControl();
            this.tcpData = new System.Windows.Forms.TabPage();
            this.grpShieldDetails = new System.Windows.Forms.GroupBox();
            this.flxDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpSections = new System.Windows.Forms.TabPage();
            this.grpSectionList = new System.Windows.Forms.GroupBox();
            this.lbSectionList = new System.Windows.Forms.ListBox();
            this.btnMakePit = new System.Windows.Forms.Button();
            this.btnTransform = new System.Windows.Forms.Button();
            this.btnDeleteSection = new System.Windows.Forms.Button();
            this.btnAddSection = new System.Windows.Forms.Button();
            this.grpSectionEdit = new System.Windows.Forms.GroupBox();
            this.btnSortVertices = new System.Windows.Forms.Button();
            this.tbSectionName = new System.Windows.Forms.TextBox();
            this.lblSectionName = new System.Windows.Forms.Label();
            this.tbSectionStatus = new System.Windows.Forms.TextBox();
            this.btnMakeRectangle = new System.Windows.Forms.Button();
            this.btnMakePolygon = new System.Windows.Forms.Button();
            this.btnDeleteVertex = new System.Windows.Forms.Button();
            this.btnAddVertex = new System.Windows.Forms.Button();
            this.flxVertices = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tbShieldName = new System.Windows.Forms.TextBox();
            this.shldLabel = new System.Windows.Forms.Label();
            this.chkIgnoreRPoint = new System.Windows.Forms.CheckBox();
            this.tbRPointStatus = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.lblLocker = new System.Windows.Forms.Label();
            this.tbLockerDescription = new System.Windows.Forms.TextBox();
            this.tcShield.SuspendLayout();
            this.tcpData.SuspendLayout();
            this.grpShieldDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).BeginInit();
            this.tcpSections.SuspendLayout();
            this.grpSectionList.SuspendLayout();
            this.grpSectionEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxVertices)).BeginInit();
            this.SuspendLayout();
            // 
            // tcShield
            // 
            this.tcShield.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcShield.Controls.Add(this.tcpData);
            this.tcShield.Controls.Add(this.tcpSections);
            this.tcShield.Location = new System.Drawing.Point(4, 40);
            this.tcShield.Name = "tcShield";
            this.tcShield.SelectedIndex = 0;
            this.tcShield.Size = new System.Drawing.Size(380, 416);
            this.tcShield.TabIndex = 23;
            this.tcShield.SelectedIndexChanged += new System.EventHandler(this.tcShield_SelectedIndexChanged);
            // 
            // tcpData
            // 
            this.tcpData.Controls.Add(this.tbLockerDescription);
            this.tcpData.Controls.Add(this.lblLocker);
            this.tcpData.Controls.Add(this.grpShieldDetails);
            this.hlpFile.SetHelpKeyword(this.tcpData, "2301");
            this.hlpFile.SetHelpNavigator(this.tcpData, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpData.Location = new System.Drawing.Point(4, 22);
            this.tcpData.Margin = new System.Windows.Forms.Padding(0);
            this.tcpData.Name = "tcpData";
            this.hlpFile.SetShowHelp(this.tcpData, true);
            this.tcpData.Size = new System.Drawing.Size(372, 390);
            this.tcpData.TabIndex = 0;
            this.tcpData.Text = "Definition";
            this.tcpData.UseVisualStyleBackColor = true;
            // 
            // grpShieldDetails
            // 
            this.grpShieldDetails.Controls.Add(this.flxDetails);
            this.grpShieldDetails.Location = new System.Drawing.Point(4, 6);
            this.grpShieldDetails.Name = "grpShieldDetails";
            this.grpShieldDetails.Size = new System.Drawing.Size(364, 198);
            this.grpShieldDetails.TabIndex = 15;
            this.grpShieldDetails.TabStop = false;
            this.grpShieldDetails.Text = "Details";
            // 
            // flxDetails
            // 
            this.flxDetails.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDetails.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxDetails.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDetails.ColumnInfo = resources.GetString("flxDetails.ColumnInfo");
            this.flxDetails.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxDetails.Location = new System.Drawing.Point(6, 18);
            this.flxDetails.Name = "flxDetails";
            this.flxDetails.Rows.Count = 10;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDetails.Size = new System.Drawing.Size(352, 172);
            this.flxDetails.TabIndex = 14;
            this.flxDetails.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_BeforeEdit);
            this.flxDetails.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_AfterEdit);
            // 
            // tcpSections
            // 
            this.tcpSections.Controls.Add(this.grpSectionList);
            this.tcpSections.Controls.Add(this.grpSectionEdit);
            this.hlpFile.SetHelpKeyword(this.tcpSections, "2302");
            this.hlpFile.SetHelpNavigator(this.tcpSections, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpSections.Location = new System.Drawing.Point(4, 22);
            this.tcpSections.Name = "tcpSections";
            this.tcpSections.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpSections, true);
            this.tcpSections.Size = new System.Drawing.Size(372, 390);
            this.tcpSections.TabIndex = 1;
            this.tcpSections.Text = "Sections";
            this.tcpSections.UseVisualStyleBackColor = true;
            // 
            // grpSectionList
            // 
            this.grpSectionList.Controls.Add(this.lbSectionList);
            this.grpSectionList.Controls.Add(this.btnMakePit);
            this.grpSectionList.Controls.Add(this.btnTransform);
            this.grpSectionList.Controls.Add(this.btnDeleteSection);
            this.grpSectionList.Controls.Add(this.btnAddSection);
            this.grpSectionList.Location = new System.Drawing.Point(4, 7);
            this.grpSectionList.Name = "grpSectionList";
            this.grpSectionList.Size = new System.Drawing.Size(362, 147);
            this.grpSectionList.TabIndex = 17;
            this.grpSectionList.TabStop = false;
            this.grpSectionList.Text = "Section List";
            // 
            // lbSectionList
            // 
            this.lbSectionList.FormattingEnabled = true;
            this.lbSectionList.Location = new System.Drawing.Point(5, 19);
            this.lbSectionList.Name = "lbSectionList";
            this.lbSectionList.Size = new System.Drawing.Size(231, 121);
            this.lbSectionList.TabIndex = 23;
            this.lbSectionList.SelectedIndexChanged += new System.EventHandler(this.lbSectionList_SelectedIndexChanged);
            // 
            // btnMakePit
            // 
            this.btnMakePit.Location = new System.Drawing.Point(242, 83);
            this.btnMakePit.Name = "btnMakePit";
            this.btnMakePit.Size = new System.Drawing.Size(114, 26);
            this.btnMakePit.TabIndex = 22;
            this.btnMakePit.Text = "Make Pit/Hut";
            this.btnMakePit.UseVisualStyleBackColor = true;
            this.btnMakePit.Click += new System.EventHandler(this.btnMakeNewPit_Click);
            // 
            // btnTransform
            // 
            this.btnTransform.Location = new System.Drawing.Point(242, 115);
            this.btnTransform.Name = "btnTransform";
            this.btnTransform.Size = new System.Drawing.Size(114, 26);
            this.btnTransform.TabIndex = 21;
            this.btnTransform.Text = "Transform Shield";
            this.btnTransform.UseVisualStyleBackColor = true;
            this.btnTransform.Click += new System.EventHandler(this.btnTransform_Click);
            // 
            // btnDeleteSection
            // 
            this.btnDeleteSection.Location = new System.Drawing.Point(242, 51);
            this.btnDeleteSection.Name = "btnDeleteSection";
            this.btnDeleteSection.Size = new System.Drawing.Size(114, 26);
            this.btnDeleteSection.TabIndex = 20;
            this.btnDeleteSection.Text = "Delete Section";
            this.btnDeleteSection.UseVisualStyleBackColor = true;
            this.btnDeleteSection.Click += new System.EventHandler(this.btnDeleteSection_Click);
            // 
            // btnAddSection
            // 
            this.btnAddSection.Location = new System.Drawing.Point(242, 19);
            this.btnAddSection.Name = "btnAddSection";
            this.btnAddSection.Size = new System.Drawing.Size(114, 26);
            this.btnAddSection.TabIndex = 19;
            this.btnAddSection.Text = "Add Section";
            this.btnAddSection.UseVisualStyleBackColor = true;
            this.btnAddSection.Click += new System.EventHandler(this.btnAddSection_Click);
            // 
            // grpSectionEdit
            // 
            this.grpSectionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpSectionEdit.Controls.Add(this.btnSortVertices);
            this.grpSectionEdit.Controls.Add(this.tbSectionName);
            this.grpSectionEdit.Controls.Add(this.lblSectionName);
            this.grpSectionEdit.Controls.Add(this.tbSectionStatus);
            this.grpSectionEdit.Controls.Add(this.btnMakeRectangle);
            this.grpSectionEdit.Controls.Add(this.btnMakePolygon);
            this.grpSectionEdit.Controls.Add(this.btnDeleteVertex);
            this.grpSectionEdit.Controls.Add(this.btnAddVertex);
            this.grpSectionEdit.Controls.Add(this.flxVertices);
            this.grpSectionEdit.Location = new System.Drawing.Point(4, 160);
            this.grpSectionEdit.Name = "grpSectionEdit";
            this.grpSectionEdit.Size = new System.Drawing.Size(362, 224);
            this.grpSectionEdit.TabIndex = 16;
            this.grpSectionEdit.TabStop = false;
            this.grpSectionEdit.Text = "Section Details";
            // 
            // btnSortVertices
            // 
            this.btnSortVertices.Location = new System.Drawing.Point(242, 104);
            this.btnSortVertices.Name = "btnSortVertices";
            this.btnSortVertices.Size = new System.Drawing.Size(114, 26);
            this.btnSortVertices.TabIndex = 22;
            this.btnSortVertices.Text = "Sort Vertices";
            this.btnSortVertices.UseVisualStyleBackColor = true;
            this.btnSortVertices.Click += new System.EventHandler(this.btnSortVertices_Click);
            // 
            // tbSectionName
            // 
            this.tbSectionName.Location = new System.Drawing.Point(86, 16);
            this.tbSectionName.Name = "tbSectionName";
            this.tbSectionName.Size = new System.Drawing.Size(270, 20);
            this.tbSectionName.TabIndex = 21;
            this.tbSectionName.Leave += new System.EventHandler(this.tbSectionName_Leave);
            // 
            // lblSectionName
            // 
            this.lblSectionName.AutoSize = true;
            this.lblSectionName.Location = new System.Drawing.Point(6, 16);
            this.lblSectionName.Name = "lblSectionName";
            this.lblSectionName.Size = new System.Drawing.Size(74, 13);
            this.lblSectionName.TabIndex = 20;
            this.lblSectionName.Text = "Section Name";
            // 
            // tbSectionStatus
            // 
            this.tbSectionStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSectionStatus.Location = new System.Drawing.Point(5, 198);
            this.tbSectionStatus.Name = "tbSectionStatus";
            this.tbSectionStatus.ReadOnly = true;
            this.tbSectionStatus.Size = new System.Drawing.Size(349, 20);
            this.tbSectionStatus.TabIndex = 19;
            this.tbSectionStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnMakeRectangle
            // 
            this.btnMakeRectangle.Location = new System.Drawing.Point(242, 135);
            this.btnMakeRectangle.Name = "btnMakeRectangle";
            this.btnMakeRectangle.Size = new System.Drawing.Size(114, 26);
            this.btnMakeRectangle.TabIndex = 18;
            this.btnMakeRectangle.Text = "Make Rectangle";
            this.btnMakeRectangle.UseVisualStyleBackColor = true;
            this.btnMakeRectangle.Click += new System.EventHandler(this.btnMakeRectangle_Click);
            // 
            // btnMakePolygon
            // 
            this.btnMakePolygon.Location = new System.Drawing.Point(242, 166);
            this.btnMakePolygon.Name = "btnMakePolygon";
            this.btnMakePolygon.Size = new System.Drawing.Size(114, 26);
            this.btnMakePolygon.TabIndex = 17;
            this.btnMakePolygon.Text = "Make Polygon";
            this.btnMakePolygon.UseVisualStyleBackColor = true;
            this.btnMakePolygon.Click += new System.EventHandler(this.btnMakePolygon_Click);
            // 
            // btnDeleteVertex
            // 
            this.btnDeleteVertex.Location = new System.Drawing.Point(242, 73);
            this.btnDeleteVertex.Name = "btnDeleteVertex";
            this.btnDeleteVertex.Size = new System.Drawing.Size(114, 26);
            this.btnDeleteVertex.TabIndex = 16;
            this.btnDeleteVertex.Text = "Delete Vertex";
            this.btnDeleteVertex.UseVisualStyleBackColor = true;
            this.btnDeleteVertex.Click += new System.EventHandler(this.btnDeleteVertex_Click);
            // 
            // btnAddVertex
            // 
            this.btnAddVertex.Location = new System.Drawing.Point(242, 42);
            this.btnAddVertex.Name = "btnAddVertex";
            this.btnAddVertex.Size = new System.Drawing.Size(114, 26);
            this.btnAddVertex.TabIndex = 15;
            this.btnAddVertex.Text = "Add Vertex";
            this.btnAddVertex.UseVisualStyleBackColor = true;
            this.btnAddVertex.Click += new System.EventHandler(this.btnAddVertex_Click);
            // 
            // flxVertices
            // 
            this.flxVertices.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxVertices.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxVertices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flxVertices.AutoClipboard = true;
            this.flxVertices.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxVertices.ColumnInfo = resources.GetString("flxVertices.ColumnInfo");
            this.flxVertices.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxVertices.Location = new System.Drawing.Point(5, 42);
            this.flxVertices.Name = "flxVertices";
            this.flxVertices.Rows.Count = 6;
            this.flxVertices.Rows.DefaultSize = 17;
            this.flxVertices.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.CellRange;
            this.flxVertices.Size = new System.Drawing.Size(231, 150);
            this.flxVertices.TabIndex = 14;
            this.flxVertices.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxVertices_BeforeSelChange);
            this.flxVertices.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVertices_BeforeEdit);
            this.flxVertices.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxVertices_AfterEdit);
            // 
            // tbShieldName
            // 
            this.tbShieldName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbShieldName.Location = new System.Drawing.Point(56, 9);
            this.tbShieldName.Name = "tbShieldName";
            this.tbShieldName.Size = new System.Drawing.Size(324, 20);
            this.tbShieldName.TabIndex = 20;
            this.tbShieldName.Leave += new System.EventHandler(this.tbShieldName_Leave);
            // 
            // shldLabel
            // 
            this.shldLabel.AutoSize = true;
            this.shldLabel.BackColor = System.Drawing.SystemColors.Control;
            this.shldLabel.Location = new System.Drawing.Point(7, 14);
            this.shldLabel.Name = "shldLabel";
            this.shldLabel.Size = new System.Drawing.Size(35, 13);
            this.shldLabel.TabIndex = 19;
            this.shldLabel.Text = "Name";
            // 
            // chkIgnoreRPoint
            // 
            this.chkIgnoreRPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreRPoint.AutoSize = true;
            this.chkIgnoreRPoint.Location = new System.Drawing.Point(318, 470);
            this.chkIgnoreRPoint.Name = "chkIgnoreRPoint";
            this.chkIgnoreRPoint.Size = new System.Drawing.Size(62, 17);
            this.chkIgnoreRPoint.TabIndex = 22;
            this.chkIgnoreRPoint.Text = "Ignored";
            this.chkIgnoreRPoint.UseVisualStyleBackColor = true;
            this.chkIgnoreRPoint.CheckedChanged += new System.EventHandler(this.chkIgnoreShield_CheckedChanged);
            // 
            // tbRPointStatus
            // 
            this.tbRPointStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRPointStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tbRPointStatus.Location = new System.Drawing.Point(93, 468);
            this.tbRPointStatus.Name = "tbRPointStatus";
            this.tbRPointStatus.ReadOnly = true;
            this.tbRPointStatus.Size = new System.Drawing.Size(219, 20);
            this.tbRPointStatus.TabIndex = 21;
            this.tbRPointStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(4, 461);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 32);
            this.btnDelete.TabIndex = 18;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblLocker
            // 
            this.lblLocker.AutoSize = true;
            this.lblLocker.Location = new System.Drawing.Point(11, 220);
            this.lblLocker.Name = "lblLocker";
            this.lblLocker.Size = new System.Drawing.Size(125, 13);
            this.lblLocker.TabIndex = 16;
            this.lblLocker.Text = "Locker Mesh Description";
            // 
            // tbLockerDescription
            // 
            this.tbLockerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLockerDescription.Location = new System.Drawing.Point(10, 236);
            this.tbLockerDescription.Multiline = true;
            this.tbLockerDescription.Name = "tbLockerDescription";
            this.tbLockerDescription.Size = new System.Drawing.Size(350, 80);
            this.tbLockerDescription.TabIndex = 17;
            // 
            // viewShield
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(386, 500);
            this.Controls.Add(this.tcShield);
            this.Controls.Add(this.tbShieldName);
            this.Controls.Add(this.shldLabel);
            this.Controls.Add(this.chkIgnoreRPoint);
            this.Controls.Add(this.tbRPointStatus);
            this.Controls.Add(this.btnDelete);
            this.hlpFile.SetHelpKeyword(this, "2300");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(402, 536);
            this.Name = "viewShield";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Shield";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewShield_FormClosing);
            this.Load += new System.EventHandler(this.viewShield_Load);
            this.tcShield.ResumeLayout(false);
            this.tcpData.ResumeLayout(false);
            this.tcpData.PerformLayout();
            this.grpShieldDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).EndInit();
            this.tcpSections.ResumeLayout(false);
            this.grpSectionList.ResumeLayout(false);
            this.grpSectionEdit.ResumeLayout(false);
            this.grpSectionEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxVertices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tcShield;
        private System.Windows.Forms.TabPage tcpData;
        private System.Windows.Forms.GroupBox grpShieldDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDetails;
        private System.Windows.Forms.TabPage tcpSections;
        private System.Windows.Forms.GroupBox grpSectionEdit;
        private C1.Win.C1FlexGrid.C1FlexGrid flxVertices;
        public System.Windows.Forms.TextBox tbShieldName;
        private System.Windows.Forms.Label shldLabel;
        private System.Windows.Forms.CheckBox chkIgnoreRPoint;
        private System.Windows.Forms.TextBox tbRPointStatus;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.GroupBox grpSectionList;
        private System.Windows.Forms.Button btnDeleteVertex;
        private System.Windows.Forms.Button btnAddVertex;
        private System.Windows.Forms.Button btnMakeRectangle;
        private System.Windows.Forms.Button btnMakePolygon;
        private System.Windows.Forms.Button btnMakePit;
        private System.Windows.Forms.Button btnTransform;
        private System.Windows.Forms.Button btnDeleteSection;
        private System.Windows.Forms.Button btnAddSection;
        private System.Windows.Forms.ListBox lbSectionList;
        private System.Windows.Forms.TextBox tbSectionStatus;
        private System.Windows.Forms.TextBox tbSectionName;
        private System.Windows.Forms.Label lblSectionName;
        private System.Windows.Forms.Button btnSortVertices;
        private System.Windows.Forms.HelpProvider hlpFile;
        private System.Windows.Forms.TextBox tbLockerDescription;
        private System.Windows.Forms.Label lblLocker;
    }
}
