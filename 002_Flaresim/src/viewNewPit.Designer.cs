namespace Flaresim
{
    partial class viewNewPit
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewNewPit));
            this.tbNewPitStatus = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.rbHut = new System.Windows.Forms.RadioButton();
            this.rbPit = new System.Windows.Forms.RadioButton();
            this.flxDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNewPitStatus
            // 
            this.tbNewPitStatus.Location = new System.Drawing.Point(7, 192);
            this.tbNewPitStatus.Name = "tbNewPitStatus";
            this.tbNewPitStatus.ReadOnly = true;
            this.tbNewPitStatus.Size = new System.Drawing.Size(364, 20);
            this.tbNewPitStatus.TabIndex = 34;
            this.tbNewPitStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(253, 219);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(118, 28);
            this.btnOk.TabIndex = 33;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(7, 219);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(118, 28);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.rbHut);
            this.grpDetails.Controls.Add(this.rbPit);
            this.grpDetails.Controls.Add(this.flxDetails);
            this.grpDetails.Location = new System.Drawing.Point(7, 5);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(364, 181);
            this.grpDetails.TabIndex = 31;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Pit Details";
            // 
            // rbHut
            // 
            this.rbHut.AutoSize = true;
            this.rbHut.Location = new System.Drawing.Point(107, 15);
            this.rbHut.Name = "rbHut";
            this.rbHut.Size = new System.Drawing.Size(81, 17);
            this.rbHut.TabIndex = 16;
            this.rbHut.Text = "Make a Hut";
            this.rbHut.UseVisualStyleBackColor = true;
            this.rbHut.CheckedChanged += new System.EventHandler(this.rbHut_CheckedChanged);
            // 
            // rbPit
            // 
            this.rbPit.AutoSize = true;
            this.rbPit.Checked = true;
            this.rbPit.Location = new System.Drawing.Point(11, 15);
            this.rbPit.Name = "rbPit";
            this.rbPit.Size = new System.Drawing.Size(76, 17);
            this.rbPit.TabIndex = 15;
            this.rbPit.TabStop = true;
            this.rbPit.Text = "Make a Pit";
            this.rbPit.UseVisualStyleBackColor = true;
            this.rbPit.CheckedChanged += new System.EventHandler(this.rbPit_CheckedChanged);
            // 
            // flxDetails
            // 
            this.flxDetails.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDetails.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxDetails.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDetails.ColumnInfo = resources.GetString("flxDetails.ColumnInfo");
            this.flxDetails.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxDetails.Location = new System.Drawing.Point(6, 36);
            this.flxDetails.Name = "flxDetails";
            this.flxDetails.Rows.Count = 8;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.Rows.Fixed = 0;
            this.flxDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDetails.Size = new System.Drawing.Size(352, 138);
            this.flxDetails.TabIndex = 14;
            this.flxDetails.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_AfterEdit);
            this.flxDetails.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_BeforeEdit);
            // 
            // viewNewPit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 254);
            this.Controls.Add(this.tbNewPitStatus);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpFile.SetHelpKeyword(this, "2313");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = global::Flaresim.globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(384, 280);
            this.Name = "viewNewPit";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Make New Pit";
            this.Load += new System.EventHandler(this.viewNewPit_Load);
            this.grpDetails.ResumeLayout(false);
            this.grpDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbNewPitStatus;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDetails;
        private System.Windows.Forms.RadioButton rbHut;
        private System.Windows.Forms.RadioButton rbPit;
        private System.Windows.Forms.HelpProvider hlpFile;
    }
}
