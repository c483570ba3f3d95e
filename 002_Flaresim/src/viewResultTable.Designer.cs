namespace Flaresim
{
    partial class viewResultTable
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.flxTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.flxTable)).BeginInit();
            this.SuspendLayout();
            // 
            // flxTable
            // 
            this.flxTable.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxTable.AllowEditing = false;
            this.flxTable.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxTable.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxTable.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flxTable.Location = new System.Drawing.Point(0, 0);
            this.flxTable.Name = "flxTable";
            this.flxTable.Rows.Count = 2;
            this.flxTable.Rows.DefaultSize = 17;
            this.flxTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxTable.Size = new System.Drawing.Size(369, 343);
            this.flxTable.TabIndex = 0;
            this.flxTable.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxTable_BeforeEdit);
            // 
            // viewResultTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flxTable);
            this.Name = "viewResultTable";
            this.Size = new System.Drawing.Size(369, 343);
            ((System.ComponentModel.ISupportInitialize)(this.flxTable)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid flxTable;
    }
}
