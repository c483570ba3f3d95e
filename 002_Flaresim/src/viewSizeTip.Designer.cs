using System.Windows.Forms;

namespace Flaresim
{
    partial class viewSizeTip : Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewSizeTip));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.tbAddSizeStatus = new System.Windows.Forms.TextBox();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpData = new System.Windows.Forms.GroupBox();
            this.flxData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.grpData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxData)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(185, 400);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(135, 28);
            this.btnOk.TabIndex = 22;
            this.btnOk.Text = "Update Tip Data";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(12, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(135, 28);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpData
            // 
            this.grpData.Controls.Add(this.flxData);
            this.grpData.Controls.Add(this.btnCalculate);
            this.grpData.Location = new System.Drawing.Point(12, 12);
            this.grpData.Name = "grpData";
            this.grpData.Size = new System.Drawing.Size(480, 350);
            this.grpData.TabIndex = 20;
            this.grpData.TabStop = false;
            this.grpData.Text = "Sizing Data";
            // 
            // flxData
            // 
            this.flxData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            this.flxData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxData.ColumnInfo = resources.GetString("flxData.ColumnInfo");
            this.flxData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxData.Location = new System.Drawing.Point(6, 45);
            this.flxData.Name = "flxData";
            this.flxData.Rows.Count = 17;
            this.flxData.Rows.DefaultSize = 20;
            this.flxData.Rows.Fixed = 0;
            this.flxData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxData.Size = new System.Drawing.Size(470, 275);
            this.flxData.TabIndex = 14;
            this.flxData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxData_BeforeSelChange);
            this.flxData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxData_BeforeEdit);
            this.flxData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxData_AfterEdit);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(357, 400);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(135, 28);
            this.btnExport.TabIndex = 17;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // tbAddSizeStatus
            // 
            this.tbAddSizeStatus.Location = new System.Drawing.Point(17, 370);
            this.tbAddSizeStatus.Name = "tbAddSizeStatus";
            this.tbAddSizeStatus.ReadOnly = true;
            this.tbAddSizeStatus.Size = new System.Drawing.Size(475, 20);
            this.tbAddSizeStatus.TabIndex = 20;
            this.tbAddSizeStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnCalculate
            // 
            this.btnCalculate.Location = new System.Drawing.Point(337, 12);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(135, 28);
            this.btnCalculate.TabIndex = 17;
            this.btnCalculate.Text = "Calculate";
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // viewSizeTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 440);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpData);
            this.Controls.Add(this.tbAddSizeStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpFile.SetHelpKeyword(this, "1314");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = Flaresim.globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(390, 370);
            this.Name = "viewSizeTip";
            this.hlpFile.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Size Tip";
            this.Load += new System.EventHandler(this.viewSizeTip_Load);
            this.grpData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid flxData;
        private System.Windows.Forms.TextBox tbAddSizeStatus;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpData;
        private System.Windows.Forms.HelpProvider hlpFile;
    }
}
