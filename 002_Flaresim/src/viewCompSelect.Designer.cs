using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Flaresim
{
	partial class viewCompSelect : System.Windows.Forms.Form
	{
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && (!(components == null))) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewCompSelect));
            this.availableComponents = new System.Windows.Forms.GroupBox();
            this.lstComponents = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.availableComponents.SuspendLayout();
            this.SuspendLayout();
            // 
            // availableComponents
            // 
            this.availableComponents.Controls.Add(this.lstComponents);
            this.availableComponents.Location = new System.Drawing.Point(7, 7);
            this.availableComponents.Name = "availableComponents";
            this.availableComponents.Size = new System.Drawing.Size(242, 287);
            this.availableComponents.TabIndex = 0;
            this.availableComponents.TabStop = false;
            this.availableComponents.Text = "Available Components";
            // 
            // lstComponents
            // 
            this.lstComponents.FormattingEnabled = true;
            this.lstComponents.Location = new System.Drawing.Point(6, 18);
            this.lstComponents.Name = "lstComponents";
            this.lstComponents.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lstComponents.Size = new System.Drawing.Size(230, 264);
            this.lstComponents.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(155, 307);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(94, 32);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(10, 307);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(93, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // viewCompSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 343);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.availableComponents);
            this.hlpFile.SetHelpKeyword(this, "1254");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(272, 379);
            this.Name = "viewCompSelect";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Select Components";
            this.availableComponents.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.Windows.Forms.GroupBox availableComponents;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListBox lstComponents;
        private HelpProvider hlpFile;
    }
}
