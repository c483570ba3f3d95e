namespace Flaresim.FlaresimThermo
{
    partial class viewThermoVMGCompSel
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

        private void InitializeComponent()
        {
            this.lbSelected = new System.Windows.Forms.ListBox();
            this.grpSearch = new System.Windows.Forms.GroupBox();
            this.rbCASN = new System.Windows.Forms.RadioButton();
            this.rbFormula = new System.Windows.Forms.RadioButton();
            this.rbName = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.cbGroup = new System.Windows.Forms.ComboBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.lblSearch = new System.Windows.Forms.Label();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.lbPicker = new System.Windows.Forms.ListBox();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.grpSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbSelected
            // 
            this.lbSelected.FormattingEnabled = true;
            this.lbSelected.ItemHeight = 16;
            this.lbSelected.Location = new System.Drawing.Point(661, 47);
            this.lbSelected.Name = "lbSelected";
            this.lbSelected.Size = new System.Drawing.Size(238, 468);
            this.lbSelected.TabIndex = 1;
            // 
            // grpSearch
            // 
            this.grpSearch.Controls.Add(this.rbCASN);
            this.grpSearch.Controls.Add(this.rbFormula);
            this.grpSearch.Controls.Add(this.rbName);
            this.grpSearch.Location = new System.Drawing.Point(508, 16);
            this.grpSearch.Name = "grpSearch";
            this.grpSearch.Size = new System.Drawing.Size(143, 102);
            this.grpSearch.TabIndex = 2;
            this.grpSearch.TabStop = false;
            this.grpSearch.Text = "Search Option";
            // 
            // rbCASN
            // 
            this.rbCASN.AutoSize = true;
            this.rbCASN.Location = new System.Drawing.Point(13, 74);
            this.rbCASN.Name = "rbCASN";
            this.rbCASN.Size = new System.Drawing.Size(66, 21);
            this.rbCASN.TabIndex = 2;
            this.rbCASN.TabStop = true;
            this.rbCASN.Text = "CASN";
            this.rbCASN.UseVisualStyleBackColor = true;
            this.rbCASN.CheckedChanged += new System.EventHandler(this.rbRadio_CheckedChanged);
            // 
            // rbFormula
            // 
            this.rbFormula.AutoSize = true;
            this.rbFormula.Location = new System.Drawing.Point(13, 50);
            this.rbFormula.Name = "rbFormula";
            this.rbFormula.Size = new System.Drawing.Size(80, 21);
            this.rbFormula.TabIndex = 1;
            this.rbFormula.TabStop = true;
            this.rbFormula.Text = "Formula";
            this.rbFormula.UseVisualStyleBackColor = true;
            this.rbFormula.CheckedChanged += new System.EventHandler(this.rbRadio_CheckedChanged);
            // 
            // rbName
            // 
            this.rbName.AutoSize = true;
            this.rbName.Location = new System.Drawing.Point(13, 26);
            this.rbName.Name = "rbName";
            this.rbName.Size = new System.Drawing.Size(66, 21);
            this.rbName.TabIndex = 0;
            this.rbName.TabStop = true;
            this.rbName.Text = "Name";
            this.rbName.UseVisualStyleBackColor = true;
            this.rbName.CheckedChanged += new System.EventHandler(this.rbRadio_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(792, 528);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(106, 32);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(661, 528);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 32);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(508, 179);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(143, 36);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add ->";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(664, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Selected";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(508, 225);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(143, 36);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Text = "<- Remove ";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // cbGroup
            // 
            this.cbGroup.FormattingEnabled = true;
            this.cbGroup.Location = new System.Drawing.Point(510, 145);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(140, 24);
            this.cbGroup.TabIndex = 9;
            this.cbGroup.SelectedIndexChanged += new System.EventHandler(this.cbGroup_SelectedIndexChanged);
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(513, 125);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(124, 17);
            this.lblGroup.TabIndex = 10;
            this.lblGroup.Text = "Component Group";
            // 
            // lblSearch
            // 
            this.lblSearch.AutoSize = true;
            this.lblSearch.Location = new System.Drawing.Point(12, 21);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(94, 17);
            this.lblSearch.TabIndex = 11;
            this.lblSearch.Text = "Search String";
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(15, 51);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(481, 22);
            this.tbSearch.TabIndex = 12;
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            this.tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSearch_KeyPress);
            // 
            // lbPicker
            // 
            this.lbPicker.FormattingEnabled = true;
            this.lbPicker.ItemHeight = 16;
            this.lbPicker.Location = new System.Drawing.Point(15, 86);
            this.lbPicker.Name = "lbPicker";
            this.lbPicker.Size = new System.Drawing.Size(480, 420);
            this.lbPicker.TabIndex = 13;
            this.lbPicker.DoubleClick += new System.EventHandler(this.lbPicker_DoubleClick);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(508, 319);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(143, 36);
            this.btnUp.TabIndex = 14;
            this.btnUp.Text = "Move Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(508, 361);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(143, 36);
            this.btnDown.TabIndex = 15;
            this.btnDown.Text = "Move Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // viewThermoVMGCompSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(911, 567);
            this.MinimumSize = new System.Drawing.Size(930, 605);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.lbPicker);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.cbGroup);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpSearch);
            this.Controls.Add(this.lbSelected);
            this.Icon = globals.AppIcon;
            this.Name = "viewThermoVMGCompSel";
            this.Text = "Symmetry Fluids Engine Component Selection";
            this.Load += new System.EventHandler(this.viewThermoVMGCompSel_Load);
            this.grpSearch.ResumeLayout(false);
            this.grpSearch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lbSelected;
        private System.Windows.Forms.GroupBox grpSearch;
        private System.Windows.Forms.RadioButton rbCASN;
        private System.Windows.Forms.RadioButton rbFormula;
        private System.Windows.Forms.RadioButton rbName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ComboBox cbGroup;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.ListBox lbPicker;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
    }
}
