namespace Flaresim
{
    partial class viewUpdate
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
            this.btnOk = new System.Windows.Forms.Button();
            this.slUpdateInfo = new C1.Win.C1SuperTooltip.C1SuperLabel();
            this.pbName = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbName)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(330, 105);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(107, 34);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // slUpdateInfo
            // 
            this.slUpdateInfo.Location = new System.Drawing.Point(120, 30);
            this.slUpdateInfo.Name = "slUpdateInfo";
            this.slUpdateInfo.Size = new System.Drawing.Size(320, 75);
            this.slUpdateInfo.TabIndex = 2;
            this.slUpdateInfo.UseMnemonic = true;
            this.slUpdateInfo.LinkClicked += new C1.Win.C1SuperTooltip.C1SuperLabelLinkClickedEventHandler(this.slUpdateInfo_LinkClicked);
            // 
            // pbName
            // 
            this.pbName.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbName.Image = global::Flaresim.Properties.Resources.information;
            this.pbName.Location = new System.Drawing.Point(15, 15);
            this.pbName.Margin = new System.Windows.Forms.Padding(0);
            this.pbName.MaximumSize = new System.Drawing.Size(90, 90);
            this.pbName.Name = "pbName";
            this.pbName.Size = new System.Drawing.Size(90, 90);
            this.pbName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbName.TabIndex = 4;
            this.pbName.TabStop = false;
            // 
            // viewUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(439, 140);
            this.Controls.Add(this.pbName);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.slUpdateInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "viewUpdate";
            this.Text = "Flaresim - New Version Info";
            this.Load += new System.EventHandler(this.viewUpdateInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private C1.Win.C1SuperTooltip.C1SuperLabel slUpdateInfo;
        private System.Windows.Forms.PictureBox pbName;
    }
}
