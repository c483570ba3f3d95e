namespace Flaresim.FlaresimImage {
	partial class viewImage {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewImage));
			this.pnlImage = new System.Windows.Forms.Panel();
			this.pbImage = new System.Windows.Forms.PictureBox();
			this.grpName = new System.Windows.Forms.GroupBox();
			this.tbImageFile = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			this.tcOverlayWizard = new System.Windows.Forms.TabControl();
			this.tcpScaling = new System.Windows.Forms.TabPage();
			this.btnNextScale = new System.Windows.Forms.Button();
			this.slScaling = new C1.Win.C1SuperTooltip.C1SuperLabel();
			this.flxScaling = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcpLocation = new System.Windows.Forms.TabPage();
			this.sbReferenceLocation = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.slLocation = new C1.Win.C1SuperTooltip.C1SuperLabel();
			this.flxLocation = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnZoomOut = new System.Windows.Forms.Button();
			this.btnZoomIn = new System.Windows.Forms.Button();
			this.tbZoom = new System.Windows.Forms.TextBox();
			this.pnlImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
			this.grpName.SuspendLayout();
			this.tcOverlayWizard.SuspendLayout();
			this.tcpScaling.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxScaling)).BeginInit();
			this.tcpLocation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxLocation)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlImage
			// 
			this.pnlImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.pnlImage.AutoScroll = true;
			this.pnlImage.Controls.Add(this.pbImage);
			this.pnlImage.Location = new System.Drawing.Point(388, 9);
			this.pnlImage.Name = "pnlImage";
			this.pnlImage.Size = new System.Drawing.Size(464, 442);
			this.pnlImage.TabIndex = 0;
			this.pnlImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbImage_MouseClick);
			// 
			// pbImage
			// 
			this.pbImage.Location = new System.Drawing.Point(24, 41);
			this.pbImage.Name = "pbImage";
			this.pbImage.Size = new System.Drawing.Size(409, 354);
			this.pbImage.TabIndex = 0;
			this.pbImage.TabStop = false;
			this.pbImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pbImage_Paint);
			this.pbImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbImage_MouseClick);
			// 
			// grpName
			// 
			this.grpName.Controls.Add(this.tbImageFile);
			this.grpName.Location = new System.Drawing.Point(9, 9);
			this.grpName.Name = "grpName";
			this.grpName.Size = new System.Drawing.Size(373, 44);
			this.grpName.TabIndex = 10;
			this.grpName.TabStop = false;
			this.grpName.Text = "Image File";
			// 
			// tbImageFile
			// 
			this.tbImageFile.Location = new System.Drawing.Point(5, 18);
			this.tbImageFile.Name = "tbImageFile";
			this.tbImageFile.ReadOnly = true;
			this.tbImageFile.Size = new System.Drawing.Size(362, 20);
			this.tbImageFile.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(244, 427);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 24);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(314, 427);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 24);
			this.btnOk.TabIndex = 12;
			this.btnOk.Text = "Finish";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// tcOverlayWizard
			// 
			this.tcOverlayWizard.Controls.Add(this.tcpScaling);
			this.tcOverlayWizard.Controls.Add(this.tcpLocation);
			this.tcOverlayWizard.Location = new System.Drawing.Point(9, 64);
			this.tcOverlayWizard.Name = "tcOverlayWizard";
			this.tcOverlayWizard.SelectedIndex = 0;
			this.tcOverlayWizard.Size = new System.Drawing.Size(373, 321);
			this.tcOverlayWizard.TabIndex = 14;
			this.tcOverlayWizard.SelectedIndexChanged += new System.EventHandler(this.tcOverlayWizard_SelectedIndexChanged);
			// 
			// tcpScaling
			// 
			this.tcpScaling.Controls.Add(this.btnNextScale);
			this.tcpScaling.Controls.Add(this.slScaling);
			this.tcpScaling.Controls.Add(this.flxScaling);
			this.tcpScaling.Location = new System.Drawing.Point(4, 22);
			this.tcpScaling.Name = "tcpScaling";
			this.tcpScaling.Padding = new System.Windows.Forms.Padding(3);
			this.tcpScaling.Size = new System.Drawing.Size(365, 295);
			this.tcpScaling.TabIndex = 0;
			this.tcpScaling.Text = "Set Scaling";
			this.tcpScaling.UseVisualStyleBackColor = true;
			// 
			// btnNextScale
			// 
			this.btnNextScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnNextScale.Enabled = false;
			this.btnNextScale.Location = new System.Drawing.Point(295, 265);
			this.btnNextScale.Name = "btnNextScale";
			this.btnNextScale.Size = new System.Drawing.Size(64, 24);
			this.btnNextScale.TabIndex = 13;
			this.btnNextScale.Text = "Next";
			this.btnNextScale.UseVisualStyleBackColor = true;
			this.btnNextScale.Click += new System.EventHandler(this.btnNextScale_Click);
			// 
			// slScaling
			// 
			this.slScaling.BackColor = System.Drawing.Color.NavajoWhite;
			this.slScaling.Location = new System.Drawing.Point(6, 11);
			this.slScaling.Name = "slScaling";
			this.slScaling.Size = new System.Drawing.Size(350, 90);
			this.slScaling.TabIndex = 10;
			this.slScaling.Text = "c1SuperLabel1";
			this.slScaling.UseMnemonic = true;
			// 
			// flxScaling
			// 
			this.flxScaling.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxScaling.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxScaling.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxScaling.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxScaling.ColumnInfo = resources.GetString("flxScaling.ColumnInfo");
			this.flxScaling.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxScaling.Location = new System.Drawing.Point(7, 137);
			this.flxScaling.Name = "flxScaling";
			this.flxScaling.Rows.Count = 5;
			this.flxScaling.Rows.DefaultSize = 17;
			this.flxScaling.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxScaling.Size = new System.Drawing.Size(352, 87);
			this.flxScaling.TabIndex = 8;
			this.flxScaling.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxScaling_BeforeSelChange);
			this.flxScaling.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxScaling_BeforeEdit);
			this.flxScaling.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxScaling_AfterEdit);
			// 
			// tcpLocation
			// 
			this.tcpLocation.Controls.Add(this.sbReferenceLocation);
			this.tcpLocation.Controls.Add(this.label1);
			this.tcpLocation.Controls.Add(this.slLocation);
			this.tcpLocation.Controls.Add(this.flxLocation);
			this.tcpLocation.Location = new System.Drawing.Point(4, 22);
			this.tcpLocation.Name = "tcpLocation";
			this.tcpLocation.Padding = new System.Windows.Forms.Padding(3);
			this.tcpLocation.Size = new System.Drawing.Size(365, 295);
			this.tcpLocation.TabIndex = 1;
			this.tcpLocation.Text = "Set Location";
			this.tcpLocation.UseVisualStyleBackColor = true;
			// 
			// sbReferenceLocation
			// 
			this.sbReferenceLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sbReferenceLocation.FormattingEnabled = true;
			this.sbReferenceLocation.Location = new System.Drawing.Point(6, 142);
			this.sbReferenceLocation.Name = "sbReferenceLocation";
			this.sbReferenceLocation.Size = new System.Drawing.Size(350, 21);
			this.sbReferenceLocation.TabIndex = 15;
			this.sbReferenceLocation.SelectedIndexChanged += new System.EventHandler(this.sbReferenceLocation_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 126);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(142, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Flaresim Reference Location";
			// 
			// slLocation
			// 
			this.slLocation.BackColor = System.Drawing.Color.NavajoWhite;
			this.slLocation.Location = new System.Drawing.Point(6, 6);
			this.slLocation.Name = "slLocation";
			this.slLocation.Size = new System.Drawing.Size(350, 100);
			this.slLocation.TabIndex = 13;
			this.slLocation.Text = "c1SuperLabel1";
			this.slLocation.UseMnemonic = true;
			// 
			// flxLocation
			// 
			this.flxLocation.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxLocation.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxLocation.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxLocation.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxLocation.ColumnInfo = resources.GetString("flxLocation.ColumnInfo");
			this.flxLocation.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxLocation.Location = new System.Drawing.Point(4, 185);
			this.flxLocation.Name = "flxLocation";
			this.flxLocation.Rows.Count = 3;
			this.flxLocation.Rows.DefaultSize = 17;
			this.flxLocation.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxLocation.Size = new System.Drawing.Size(352, 54);
			this.flxLocation.TabIndex = 12;
			this.flxLocation.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxLocation_BeforeSelChange);
			this.flxLocation.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxLocation_BeforeEdit);
			this.flxLocation.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxLocation_AfterEdit);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnZoomOut.Location = new System.Drawing.Point(139, 427);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(64, 24);
			this.btnZoomOut.TabIndex = 16;
			this.btnZoomOut.Text = "Zoom Out";
			this.btnZoomOut.UseVisualStyleBackColor = true;
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnZoomIn.Location = new System.Drawing.Point(9, 427);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(64, 24);
			this.btnZoomIn.TabIndex = 15;
			this.btnZoomIn.Text = "Zoom In";
			this.btnZoomIn.UseVisualStyleBackColor = true;
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// tbZoom
			// 
			this.tbZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.tbZoom.Enabled = false;
			this.tbZoom.Location = new System.Drawing.Point(76, 430);
			this.tbZoom.Name = "tbZoom";
			this.tbZoom.Size = new System.Drawing.Size(60, 20);
			this.tbZoom.TabIndex = 17;
			// 
			// viewImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(864, 459);
			this.Controls.Add(this.tbZoom);
			this.Controls.Add(this.btnZoomOut);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.tcOverlayWizard);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpName);
			this.Controls.Add(this.pnlImage);
			this.Icon = global::Flaresim.globals.AppIcon;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(875, 497);
			this.Name = "viewImage";
			this.Text = "External Overlay Setup Wizard";
			this.Load += new System.EventHandler(this.viewImage_Load);
			this.pnlImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
			this.grpName.ResumeLayout(false);
			this.grpName.PerformLayout();
			this.tcOverlayWizard.ResumeLayout(false);
			this.tcpScaling.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxScaling)).EndInit();
			this.tcpLocation.ResumeLayout(false);
			this.tcpLocation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxLocation)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.Panel pnlImage;
		private System.Windows.Forms.PictureBox pbImage;
		private System.Windows.Forms.GroupBox grpName;
		private System.Windows.Forms.TextBox tbImageFile;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.HelpProvider hlpFile;
		private System.Windows.Forms.TabControl tcOverlayWizard;
		private System.Windows.Forms.TabPage tcpScaling;
		private System.Windows.Forms.TabPage tcpLocation;
		private C1.Win.C1SuperTooltip.C1SuperLabel slScaling;
		private C1.Win.C1FlexGrid.C1FlexGrid flxScaling;
		private System.Windows.Forms.Button btnZoomOut;
		private System.Windows.Forms.Button btnZoomIn;
		private System.Windows.Forms.Button btnNextScale;
		private C1.Win.C1FlexGrid.C1FlexGrid flxLocation;
		private C1.Win.C1SuperTooltip.C1SuperLabel slLocation;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox sbReferenceLocation;
		private System.Windows.Forms.TextBox tbZoom;
	}
}
