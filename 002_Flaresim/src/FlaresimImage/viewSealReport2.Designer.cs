namespace Flaresim.FlaresimImage
{
    partial class viewSealReport2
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
            this.pGraphics = new System.Windows.Forms.Panel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnSaveToFile = new System.Windows.Forms.Button();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // pGraphics
            // 
            this.pGraphics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pGraphics.Location = new System.Drawing.Point(2, 2);
            this.pGraphics.Name = "pGraphics";
            this.pGraphics.Size = new System.Drawing.Size(860, 606);
            this.pGraphics.TabIndex = 6;
            this.pGraphics.Paint += new System.Windows.Forms.PaintEventHandler(this.pGraphics_Paint);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(750, 614);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(111, 24);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnSaveToFile
            // 
            this.btnSaveToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveToFile.Location = new System.Drawing.Point(633, 614);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new System.Drawing.Size(111, 24);
            this.btnSaveToFile.TabIndex = 4;
            this.btnSaveToFile.Text = "Save To File";
            this.btnSaveToFile.UseVisualStyleBackColor = true;
            this.btnSaveToFile.Click += new System.EventHandler(this.btnSaveToFile_Click);
            // 
            // viewSealReport2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 641);
            this.Controls.Add(this.pGraphics);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnSaveToFile);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(880, 680);
            this.Name = "viewSealReport2";
            this.Text = "Seal Drum Report";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewSealReport2_FormClosed);
            this.Load += new System.EventHandler(this.viewSealReport_Load);
            this.ResizeBegin += new System.EventHandler(this.viewSealReport2_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.viewSealReport_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.viewSealReport2_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pGraphics;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnSaveToFile;
        private System.Windows.Forms.HelpProvider hlpFile;
    }
}
