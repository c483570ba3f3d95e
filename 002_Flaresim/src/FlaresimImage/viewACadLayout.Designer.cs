namespace Flaresim.FlaresimImage
{
    partial class viewACadLayout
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

        private void InitializeComponent()
        {
            this.cbSelectLayout = new System.Windows.Forms.ComboBox();
            this.lblSelectLayout = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbSelectLayout
            // 
            this.cbSelectLayout.FormattingEnabled = true;
            this.cbSelectLayout.Location = new System.Drawing.Point(12, 27);
            this.cbSelectLayout.Name = "cbSelectLayout";
            this.cbSelectLayout.Size = new System.Drawing.Size(260, 21);
            this.cbSelectLayout.TabIndex = 4;
            // 
            // lblSelectLayout
            // 
            this.lblSelectLayout.AutoSize = true;
            this.lblSelectLayout.Location = new System.Drawing.Point(11, 9);
            this.lblSelectLayout.Name = "lblSelectLayout";
            this.lblSelectLayout.Size = new System.Drawing.Size(72, 13);
            this.lblSelectLayout.TabIndex = 5;
            this.lblSelectLayout.Text = "Select Layout";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(196, 63);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(79, 28);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 63);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // viewACadLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 101);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblSelectLayout);
            this.Controls.Add(this.cbSelectLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "viewACadLayout";
            this.Text = "Select Autocad File Layout";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbSelectLayout;
        private System.Windows.Forms.Label lblSelectLayout;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
