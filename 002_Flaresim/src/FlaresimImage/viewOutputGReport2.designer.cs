namespace Flaresim.FlaresimImage {
    using System;
    using System.Windows.Forms;
    
    public partial class viewOutputGReport2 : global::System.Windows.Forms.Form {
        
        private global::System.ComponentModel.IContainer components;

        private void InitializeComponent() {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(viewOutputGReport2));
            lbItems = new ListBox();
            sbFileType = new ComboBox();
            lblSelectGrids = new Label();
            lblFileType = new Label();
            btnSaveGReports = new Button();
            btnPrintGReports = new Button();
            btnSaveToCSV = new Button();
            btnDXFScript = new Button();
            btnPrintPreview = new Button();
            btnClose = new Button();
            grpSelectPlotType = new GroupBox();
            chkConcentration = new CheckBox();
            chkNoise = new CheckBox();
            chkTemperature = new CheckBox();
            chkRadiation = new CheckBox();
            pdPrint = new global::C1.C1Preview.C1PrintDocument();
            btnSaveToXML = new Button();
            tbOutputProgress = new System.Windows.Forms.TextBox();
            hlpFile = new System.Windows.Forms.HelpProvider();
            this.grpSelectPlotType.SuspendLayout();
            this.SuspendLayout();

            // lbItems
            lbItems.FormattingEnabled = true;
            this.lbItems.Location = new global::System.Drawing.Point(7, 28);
            this.lbItems.Name = "lbItems";
            this.lbItems.Size = new global::System.Drawing.Size(254, 303);
            this.lbItems.TabIndex = 0;

            // sbFileType
            this.sbFileType.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sbFileType.FormattingEnabled = true;
            this.sbFileType.Items.AddRange(new object[] {
            "JPG",
            "PNG",
            "BMP",
            "EMF",
            "PDF"});
            this.sbFileType.Location = new global::System.Drawing.Point(267, 28);
            this.sbFileType.Name = "sbFileType";
            this.sbFileType.Size = new global::System.Drawing.Size(153, 21);
            this.sbFileType.TabIndex = 1;

            this.lblSelectGrids.AutoSize = true;
            this.lblSelectGrids.Location = new global::System.Drawing.Point(8, 9);
            this.lblSelectGrids.Name = "lblSelectGrids";
            this.lblSelectGrids.Size = new global::System.Drawing.Size(224, 13);
            this.lblSelectGrids.TabIndex = 2;
            this.lblSelectGrids.Text = "Select Receptor Grids, Points and Dispersions";

            this.lblFileType.AutoSize = true;
            this.lblFileType.Location = new global::System.Drawing.Point(268, 11);
            this.lblFileType.Name = "lblFileType";
            this.lblFileType.Size = new global::System.Drawing.Size(78, 13);
            this.lblFileType.TabIndex = 3;
            this.lblFileType.Text = "Save File Type";

            this.btnSaveGReports.Location = new global::System.Drawing.Point(267, 54);
            this.btnSaveGReports.Name = "btnSaveGReports";
            this.btnSaveGReports.Size = new global::System.Drawing.Size(152, 32);
            this.btnSaveGReports.TabIndex = 4;
            this.btnSaveGReports.Text = "Save Graphic Reports";
            this.btnSaveGReports.UseVisualStyleBackColor = true;
            this.btnSaveGReports.Click += new global::System.EventHandler(this.btnSaveGReports_Click);

            this.btnPrintGReports.Location = new global::System.Drawing.Point(267, 261);
            this.btnPrintGReports.Name = "btnPrintGReports";
            this.btnPrintGReports.Size = new global::System.Drawing.Size(152, 32);
            this.btnPrintGReports.TabIndex = 5;
            this.btnPrintGReports.Text = "Print Graphic Reports";
            this.btnPrintGReports.UseVisualStyleBackColor = true;
            this.btnPrintGReports.Click += new global::System.EventHandler(this.btnPrintGReports_Click);

            this.btnSaveToCSV.Location = new global::System.Drawing.Point(267, 122);
            this.btnSaveToCSV.Name = "btnSaveToCSV";
            this.btnSaveToCSV.Size = new global::System.Drawing.Size(152, 32);
            this.btnSaveToCSV.TabIndex = 6;
            this.btnSaveToCSV.Text = "Isopleths To CSV";
            this.btnSaveToCSV.UseVisualStyleBackColor = true;
            this.btnSaveToCSV.Click += new global::System.EventHandler(this.btnSaveToCSV_Click);

            this.btnDXFScript.Location = new global::System.Drawing.Point(267, 194);
            this.btnDXFScript.Name = "btnDXFScript";
            this.btnDXFScript.Size = new global::System.Drawing.Size(152, 32);
            this.btnDXFScript.TabIndex = 7;
            this.btnDXFScript.Text = "Isopleths To DXF Script";
            this.btnDXFScript.UseVisualStyleBackColor = true;
            this.btnDXFScript.Click += new global::System.EventHandler(this.btnDXFScript_Click);

            this.btnPrintPreview.Location = new global::System.Drawing.Point(267, 297);
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Size = new global::System.Drawing.Size(152, 32);
            this.btnPrintPreview.TabIndex = 8;
            this.btnPrintPreview.Text = "Preview Graphic Reports";
            this.btnPrintPreview.UseVisualStyleBackColor = true;
            this.btnPrintPreview.Click += new global::System.EventHandler(this.btnPrintPreview_Click);

            this.btnClose.Location = new global::System.Drawing.Point(267, 395);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new global::System.Drawing.Size(152, 32);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new global::System.EventHandler(this.btnClose_Click);

            this.grpSelectPlotType.Controls.Add(this.chkConcentration);
            this.grpSelectPlotType.Controls.Add(this.chkNoise);
            this.grpSelectPlotType.Controls.Add(this.chkTemperature);
            this.grpSelectPlotType.Controls.Add(this.chkRadiation);
            this.grpSelectPlotType.Location = new global::System.Drawing.Point(8, 343);
            this.grpSelectPlotType.Name = "grpSelectPlotType";
            this.grpSelectPlotType.Size = new global::System.Drawing.Size(252, 83);
            this.grpSelectPlotType.TabIndex = 10;
            this.grpSelectPlotType.TabStop = false;
            this.grpSelectPlotType.Text = "Select Plots (only for Grids)";

            this.chkConcentration.AutoSize = true;
            this.chkConcentration.Location = new global::System.Drawing.Point(133, 52);
            this.chkConcentration.Name = "chkConcentration";
            this.chkConcentration.Size = new global::System.Drawing.Size(92, 17);
            this.chkConcentration.TabIndex = 3;
            this.chkConcentration.Text = "Concentration";
            this.chkConcentration.UseVisualStyleBackColor = true;

            this.chkNoise.AutoSize = true;
            this.chkNoise.Location = new global::System.Drawing.Point(133, 19);
            this.chkNoise.Name = "chkNoise";
            this.chkNoise.Size = new global::System.Drawing.Size(53, 17);
            this.chkNoise.TabIndex = 2;
            this.chkNoise.Text = "Noise";
            this.chkNoise.UseVisualStyleBackColor = true;

            this.chkTemperature.AutoSize = true;
            this.chkTemperature.Location = new global::System.Drawing.Point(12, 52);
            this.chkTemperature.Name = "chkTemperature";
            this.chkTemperature.Size = new global::System.Drawing.Size(86, 17);
            this.chkTemperature.TabIndex = 1;
            this.chkTemperature.Text = "Temperature";
            this.chkTemperature.UseVisualStyleBackColor = true;

            this.chkRadiation.AutoSize = true;
            this.chkRadiation.Location = new global::System.Drawing.Point(12, 19);
            this.chkRadiation.Name = "chkRadiation";
            this.chkRadiation.Size = new global::System.Drawing.Size(71, 17);
            this.chkRadiation.TabIndex = 0;
            this.chkRadiation.Text = "Radiation";
            this.chkRadiation.UseVisualStyleBackColor = true;
            this.pdPrint.DocumentInfo.Creator = "C1Reports Engine version 2.6.20103.54202";

            this.btnSaveToXML.Location = new global::System.Drawing.Point(267, 158);
            this.btnSaveToXML.Name = "btnSaveToXML";
            this.btnSaveToXML.Size = new global::System.Drawing.Size(152, 32);
            this.btnSaveToXML.TabIndex = 12;
            this.btnSaveToXML.Text = "Isopleths To XML";
            this.btnSaveToXML.UseVisualStyleBackColor = true;
            this.btnSaveToXML.Click += new global::System.EventHandler(this.btnSaveToXML_Click);

            this.tbOutputProgress.Location = new System.Drawing.Point(266, 337);
            this.tbOutputProgress.Multiline = true;
            this.tbOutputProgress.Name = "tbOutputProgress";
            this.tbOutputProgress.ReadOnly = true;
            this.tbOutputProgress.Size = new System.Drawing.Size(152, 52);
            this.tbOutputProgress.TabIndex = 13;

            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(428, 440);
            this.Controls.Add(this.tbOutputProgress);
            this.Controls.Add(this.btnSaveToXML);
            this.Controls.Add(this.grpSelectPlotType);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrintPreview);
            this.Controls.Add(this.btnDXFScript);
            this.Controls.Add(this.btnSaveToCSV);
            this.Controls.Add(this.btnPrintGReports);
            this.Controls.Add(this.btnSaveGReports);
            this.Controls.Add(this.lblFileType);
            this.Controls.Add(this.lblSelectGrids);
            this.Controls.Add(this.sbFileType);
            this.Controls.Add(this.lbItems);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.hlpFile.SetHelpKeyword(this, "1530");
            this.hlpFile.SetHelpNavigator(this, global::System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new global::System.Drawing.Size(434, 465);
            this.Name = "viewOutputGReport2";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Output Graphic Reports";
            this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.viewOutputGReport_FormClosed);
            this.Load += new global::System.EventHandler(this.viewOutputGReport_Load);
            this.grpSelectPlotType.ResumeLayout(false);
            this.grpSelectPlotType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }
        
        private global::System.Windows.Forms.ListBox lbItems;

        private global::System.Windows.Forms.ComboBox sbFileType;
        
        private global::System.Windows.Forms.Label lblSelectGrids;
        
        private global::System.Windows.Forms.Label lblFileType;
        
        private global::System.Windows.Forms.Button btnSaveGReports;
        
        private global::System.Windows.Forms.Button btnPrintGReports;
        
        private global::System.Windows.Forms.Button btnSaveToCSV;

        private global::System.Windows.Forms.Button btnDXFScript;
        
        private global::System.Windows.Forms.Button btnPrintPreview;
        
        private global::System.Windows.Forms.Button btnClose;
        
        private global::System.Windows.Forms.GroupBox grpSelectPlotType;
        
        private global::System.Windows.Forms.CheckBox chkConcentration;
        
        private global::System.Windows.Forms.CheckBox chkNoise;
        
        private global::System.Windows.Forms.CheckBox chkTemperature;
        
        private global::System.Windows.Forms.CheckBox chkRadiation;
        
        private global::C1.C1Preview.C1PrintDocument pdPrint;
        
        private global::System.Windows.Forms.Button btnSaveToXML;
        
        private global::System.Windows.Forms.TextBox tbOutputProgress;

        private global::System.Windows.Forms.HelpProvider hlpFile;
    }
}
