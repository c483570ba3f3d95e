using Flaresim.ErrorHandling;

namespace Flaresim
{
    partial class viewTransform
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewTransform));
            this.tbTransformStatus = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.chkApplyToAllSections = new System.Windows.Forms.CheckBox();
            this.flxDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // tbTransformStatus
            // 
            this.tbTransformStatus.Location = new System.Drawing.Point(2, 252);
            this.tbTransformStatus.Name = "tbTransformStatus";
            this.tbTransformStatus.ReadOnly = true;
            this.tbTransformStatus.Size = new System.Drawing.Size(364, 20);
            this.tbTransformStatus.TabIndex = 30;
            this.tbTransformStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(248, 279);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(118, 28);
            this.btnOk.TabIndex = 29;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(2, 279);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(118, 28);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.chkApplyToAllSections);
            this.grpDetails.Controls.Add(this.flxDetails);
            this.grpDetails.Location = new System.Drawing.Point(2, 2);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(364, 244);
            this.grpDetails.TabIndex = 27;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Transform Details";
            // 
            // chkApplyToAllSections
            // 
            this.chkApplyToAllSections.AutoSize = true;
            this.chkApplyToAllSections.Location = new System.Drawing.Point(8, 218);
            this.chkApplyToAllSections.Name = "chkApplyToAllSections";
            this.chkApplyToAllSections.Size = new System.Drawing.Size(176, 17);
            this.chkApplyToAllSections.TabIndex = 15;
            this.chkApplyToAllSections.Text = "Apply Transform To All Sections";
            this.chkApplyToAllSections.UseVisualStyleBackColor = true;
            this.chkApplyToAllSections.CheckedChanged += new System.EventHandler(this.chkApplyToAllSections_CheckedChanged);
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
            this.flxDetails.Rows.Count = 11;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.Rows.Fixed = 0;
            this.flxDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDetails.Size = new System.Drawing.Size(352, 189);
            this.flxDetails.TabIndex = 14;
            this.flxDetails.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_AfterEdit);
            this.flxDetails.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_BeforeEdit);
            // 
            // viewTransform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 315);
            this.Controls.Add(this.tbTransformStatus);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpFile.SetHelpKeyword(this, "2320");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(374, 341);
            this.Name = "viewTransform";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Transform Shield";
            this.Load += new System.EventHandler(this.viewTransform_Load);
            this.grpDetails.ResumeLayout(false);
            this.grpDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbTransformStatus;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxDetails;
        private System.Windows.Forms.CheckBox chkApplyToAllSections;
        private System.Windows.Forms.HelpProvider hlpFile;
    }
}
