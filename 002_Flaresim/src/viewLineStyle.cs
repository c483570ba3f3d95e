/*
 * Dialog for choosing a line width and a line style index. The caller sets LineWidth and LineStyle
 * before showing it, and the Load handler copies them into the text box and combo box. After that,
 * every valid edit writes straight back into the properties, whichever button later closes the
 * dialog. The OK and Cancel buttons only set DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Flaresim
{
    /// <summary>
    /// Form to collect line style
    /// </summary>
    public class viewLineStyle : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.Label lblLineStyle;
        private System.Windows.Forms.TextBox tbLineWidth;
        private System.Windows.Forms.ComboBox cbLineStyle;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;

        public int LineWidth { get; set; }
        public int LineStyle { get; set; }
        
        public viewLineStyle()
        {
            InitializeComponent();
        }

        private void viewLineStyle_Load(object sender, EventArgs e)
        {
            tbLineWidth.Text = this.LineWidth.ToString();
            // The combo box holds five items, so LineStyle must be 0 to 4 (or -1 for no selection)
            // or this assignment throws; it also raises SelectedIndexChanged, which writes the
            // same index back.
            cbLineStyle.SelectedIndex = this.LineStyle;
        }

        private void tbLineWidth_Leave(object sender, EventArgs e)
        {
            try
            {
                // Non-numeric or out-of-range text makes Convert.ToInt32 throw; the catch puts the
                // last good width back, so "3.5" reverts to the previous value while " 07" becomes
                // 7.
                this.LineWidth = Convert.ToInt32(tbLineWidth.Text);
                tbLineWidth.Text = this.LineWidth.ToString();
            }
            catch
            {
                tbLineWidth.Text = this.LineWidth.ToString();
            }

        }

        private void cbLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LineStyle = cbLineStyle.SelectedIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblLineWidth = new System.Windows.Forms.Label();
            this.lblLineStyle = new System.Windows.Forms.Label();
            this.tbLineWidth = new System.Windows.Forms.TextBox();
            this.cbLineStyle = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLineWidth
            // 
            this.lblLineWidth.AutoSize = true;
            this.lblLineWidth.Location = new System.Drawing.Point(12, 20);
            this.lblLineWidth.Name = "lblLineWidth";
            this.lblLineWidth.Size = new System.Drawing.Size(86, 13);
            this.lblLineWidth.TabIndex = 0;
            this.lblLineWidth.Text = "Enter Line Width";
            // 
            // lblLineStyle
            // 
            this.lblLineStyle.AutoSize = true;
            this.lblLineStyle.Location = new System.Drawing.Point(12, 48);
            this.lblLineStyle.Name = "lblLineStyle";
            this.lblLineStyle.Size = new System.Drawing.Size(86, 13);
            this.lblLineStyle.TabIndex = 1;
            this.lblLineStyle.Text = "Select Line Style";
            // 
            // tbLineWidth
            // 
            this.tbLineWidth.Location = new System.Drawing.Point(105, 17);
            this.tbLineWidth.Name = "tbLineWidth";
            this.tbLineWidth.Size = new System.Drawing.Size(143, 20);
            this.tbLineWidth.TabIndex = 2;
            this.tbLineWidth.Leave += new System.EventHandler(this.tbLineWidth_Leave);
            // 
            // cbLineStyle
            // 
            this.cbLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLineStyle.FormattingEnabled = true;
            this.cbLineStyle.Items.AddRange(new object[] {
            "Solid",
            "Dashed",
            "Dotted",
            "DashDot",
            "DashDotDot"});
            this.cbLineStyle.Location = new System.Drawing.Point(105, 45);
            this.cbLineStyle.Name = "cbLineStyle";
            this.cbLineStyle.Size = new System.Drawing.Size(142, 21);
            this.cbLineStyle.TabIndex = 3;
            this.cbLineStyle.SelectedIndexChanged += new System.EventHandler(this.cbLineStyle_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(15, 79);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 26);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(160, 79);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(88, 26);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // viewLineStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 110);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cbLineStyle);
            this.Controls.Add(this.tbLineWidth);
            this.Controls.Add(this.lblLineStyle);
            this.Controls.Add(this.lblLineWidth);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(266, 136);
            this.Name = "viewLineStyle";
            this.Text = "Select Line Style";
            this.Load += new System.EventHandler(this.viewLineStyle_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
