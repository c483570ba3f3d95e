namespace Flaresim
{
    partial class viewTDULimits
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
            this.flxLimits = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblNote = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.flxLimits)).BeginInit();
            this.SuspendLayout();
            // 
            // flxLimits
            // 
            this.flxLimits.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxLimits.AllowEditing = false;
            this.flxLimits.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxLimits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flxLimits.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxLimits.Location = new System.Drawing.Point(6, 6);
            this.flxLimits.Name = "flxLimits";
            this.flxLimits.Rows.DefaultSize = 17;
            this.flxLimits.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxLimits.Size = new System.Drawing.Size(508, 198);
            this.flxLimits.TabIndex = 0;
            this.flxLimits.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxLimits_BeforeEdit);
            // 
            // lblNote
            // 
            this.lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNote.Location = new System.Drawing.Point(6, 208);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(508, 36);
            this.lblNote.TabIndex = 1;
            this.lblNote.Text = "Published values (UK HSE; Eisenberg probit for lethality) for comparison with receptor thermal dose results. Use the levels of the standard or regulation that applies to the site.";
            // 
            // viewTDULimits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 250);
            this.Controls.Add(this.flxLimits);
            this.Controls.Add(this.lblNote);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "viewTDULimits";
            this.Text = "Thermal Dose Limits";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewTDULimits_FormClosed);
            this.Load += new System.EventHandler(this.viewTDULimits_Load);
            ((System.ComponentModel.ISupportInitialize)(this.flxLimits)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid flxLimits;
        private System.Windows.Forms.Label lblNote;
    }
}
