using System;
using Flaresim.ErrorHandling;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;

namespace Flaresim
{
	partial class viewComposition : System.Windows.Forms.UserControl
	{
		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && (!(components == null))) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewComposition));
            this.flxSum = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.rbMole = new System.Windows.Forms.RadioButton();
            this.btnLastFraction = new System.Windows.Forms.Button();
            this.flxComposition = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnNormalise = new System.Windows.Forms.Button();
            this.Remove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.rbMass = new System.Windows.Forms.RadioButton();
            this.grpCompositionBasis = new System.Windows.Forms.GroupBox();
            this.grpComposition = new System.Windows.Forms.GroupBox();
            this.chkUseCustomCompSelect = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.flxSum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxComposition)).BeginInit();
            this.grpCompositionBasis.SuspendLayout();
            this.grpComposition.SuspendLayout();
            this.SuspendLayout();
            // 
            // flxSum
            // 
            this.flxSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.flxSum.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSum.ColumnInfo = resources.GetString("flxSum.ColumnInfo");
            this.flxSum.Location = new System.Drawing.Point(6, 224);
            this.flxSum.Name = "flxSum";
            this.flxSum.Rows.Count = 1;
            this.flxSum.Rows.DefaultSize = 17;
            this.flxSum.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxSum.Size = new System.Drawing.Size(242, 18);
            this.flxSum.StyleInfo = resources.GetString("flxSum.StyleInfo");
            this.flxSum.TabIndex = 1;
            // 
            // rbMole
            // 
            this.rbMole.AutoSize = true;
            this.rbMole.Checked = true;
            this.rbMole.Location = new System.Drawing.Point(6, 40);
            this.rbMole.Name = "rbMole";
            this.rbMole.Size = new System.Drawing.Size(48, 17);
            this.rbMole.TabIndex = 1;
            this.rbMole.TabStop = true;
            this.rbMole.Text = "Mole";
            this.rbMole.UseVisualStyleBackColor = true;
            this.rbMole.CheckedChanged += rbBasis_CheckedChanged;
            // 
            // btnLastFraction
            // 
            this.btnLastFraction.Location = new System.Drawing.Point(287, 193);
            this.btnLastFraction.Name = "btnLastFraction";
            this.btnLastFraction.Size = new System.Drawing.Size(138, 28);
            this.btnLastFraction.TabIndex = 16;
            this.btnLastFraction.Text = "Calculate Last Fraction";
            this.btnLastFraction.UseVisualStyleBackColor = true;
            this.btnLastFraction.Click += btnLastFraction_Click;
            // 
            // flxComposition
            // 
            this.flxComposition.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxComposition.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxComposition.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxComposition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.flxComposition.AutoClipboard = true;
            this.flxComposition.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxComposition.ColumnInfo = resources.GetString("flxComposition.ColumnInfo");
            this.flxComposition.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxComposition.Location = new System.Drawing.Point(6, 18);
            this.flxComposition.Name = "flxComposition";
            this.flxComposition.Rows.DefaultSize = 17;
            this.flxComposition.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxComposition.Size = new System.Drawing.Size(259, 206);
            this.flxComposition.TabIndex = 0;
            this.flxComposition.BeforeSelChange += flxComposition_BeforeSelChange;
            this.flxComposition.AfterEdit+= flxComposition_AfterEdit;
            this.flxComposition.KeyPress += flxComposition_KeyPress;
            // 
            // btnNormalise
            // 
            this.btnNormalise.Location = new System.Drawing.Point(287, 159);
            this.btnNormalise.Name = "btnNormalise";
            this.btnNormalise.Size = new System.Drawing.Size(138, 28);
            this.btnNormalise.TabIndex = 15;
            this.btnNormalise.Text = "Normalise Composition";
            this.btnNormalise.UseVisualStyleBackColor = true;
            this.btnNormalise.Click += btnNormalise_Click;
            // 
            // Remove
            // 
            this.Remove.Location = new System.Drawing.Point(287, 125);
            this.Remove.Name = "Remove";
            this.Remove.Size = new System.Drawing.Size(138, 28);
            this.Remove.TabIndex = 14;
            this.Remove.Text = "Remove Component";
            this.Remove.UseVisualStyleBackColor = true;
            this.Remove.Click += btnRemove_Click;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(287, 91);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(138, 28);
            this.btnAdd.TabIndex = 13;
            this.btnAdd.Text = "Add Component";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += btnAdd_Click;
            // 
            // rbMass
            // 
            this.rbMass.AutoSize = true;
            this.rbMass.Location = new System.Drawing.Point(6, 18);
            this.rbMass.Name = "rbMass";
            this.rbMass.Size = new System.Drawing.Size(50, 17);
            this.rbMass.TabIndex = 0;
            this.rbMass.Text = "Mass";
            this.rbMass.UseVisualStyleBackColor = true;
            this.rbMass.CheckedChanged += rbBasis_CheckedChanged;
            // 
            // grpCompositionBasis
            // 
            this.grpCompositionBasis.Controls.Add(this.rbMole);
            this.grpCompositionBasis.Controls.Add(this.rbMass);
            this.grpCompositionBasis.Location = new System.Drawing.Point(287, 7);
            this.grpCompositionBasis.Name = "grpCompositionBasis";
            this.grpCompositionBasis.Size = new System.Drawing.Size(138, 75);
            this.grpCompositionBasis.TabIndex = 12;
            this.grpCompositionBasis.TabStop = false;
            this.grpCompositionBasis.Text = "Composition Basis";
            // 
            // grpComposition
            // 
            this.grpComposition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.grpComposition.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpComposition.Controls.Add(this.flxSum);
            this.grpComposition.Controls.Add(this.flxComposition);
            this.grpComposition.Location = new System.Drawing.Point(7, 7);
            this.grpComposition.Name = "grpComposition";
            this.grpComposition.Size = new System.Drawing.Size(274, 250);
            this.grpComposition.TabIndex = 11;
            this.grpComposition.TabStop = false;
            this.grpComposition.Text = "Fluid Composition";
            // 
            // chkUseCustomCompSelect
            // 
            this.chkUseCustomCompSelect.AutoSize = true;
            this.chkUseCustomCompSelect.Location = new System.Drawing.Point(289, 230);
            this.chkUseCustomCompSelect.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.chkUseCustomCompSelect.Name = "chkUseCustomCompSelect";
            this.chkUseCustomCompSelect.Size = new System.Drawing.Size(136, 17);
            this.chkUseCustomCompSelect.TabIndex = 17;
            this.chkUseCustomCompSelect.Text = "Symmetry Component \n Selection";
            this.chkUseCustomCompSelect.UseVisualStyleBackColor = true;
            this.chkUseCustomCompSelect.CheckedChanged += new System.EventHandler(this.chkUseCustomCompSelect_CheckedChanged);
            // 
            // viewComposition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkUseCustomCompSelect);
            this.Controls.Add(this.btnLastFraction);
            this.Controls.Add(this.btnNormalise);
            this.Controls.Add(this.Remove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.grpCompositionBasis);
            this.Controls.Add(this.grpComposition);
            this.Name = "viewComposition";
            this.Size = new System.Drawing.Size(430, 264);
            this.Load += new System.EventHandler(this.viewComposition_Load);
            ((System.ComponentModel.ISupportInitialize)(this.flxSum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxComposition)).EndInit();
            this.grpCompositionBasis.ResumeLayout(false);
            this.grpCompositionBasis.PerformLayout();
            this.grpComposition.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		private C1.Win.C1FlexGrid.C1FlexGrid flxSum;
		private System.Windows.Forms.RadioButton rbMole;
		private System.Windows.Forms.Button btnLastFraction;
		private System.Windows.Forms.Button btnNormalise;
		private System.Windows.Forms.Button Remove;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.RadioButton rbMass;
		private System.Windows.Forms.GroupBox grpCompositionBasis;
        private System.Windows.Forms.GroupBox grpComposition;
        private System.Windows.Forms.CheckBox chkUseCustomCompSelect;
        public C1.Win.C1FlexGrid.C1FlexGrid flxComposition;
    }
}
