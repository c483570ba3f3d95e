using System.Windows.Forms;

namespace Flaresim
{
    public class viewAbout : System.Windows.Forms.Form
    {
        private System.Xml.Linq.XDocument _wizDoc = null;
        private System.Xml.Linq.XElement _wizEl = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pbName;
        private System.Windows.Forms.PictureBox pbFlame;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblCopyright;
        private C1.Win.C1SuperTooltip.C1SuperLabel slTerms;
        private HelpProvider hlpFile;
        private System.Windows.Forms.Button btnOpenSource;

        public viewAbout()
        {
            InitializeComponent();

            //load help file
            string wizFile = fswFlaresim.Preferences.WizardHelpFile;
            if (!wizFile.Contains("\\"))
                wizFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + wizFile;

            _wizDoc = System.Xml.Linq.XDocument.Load(wizFile);

            if (_wizDoc != null)
                _wizEl = _wizDoc.Element("WizardHelp");

            //set up help provider
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1000");
        }

        private void viewAbout_Load(object sender, System.EventArgs e)
        {
            lblVersion.Text = fswFlaresim.FSWVersion;

            System.Xml.Linq.XElement about = _wizEl.Element("HelpAbout");
            if (about == null)
                return;

            slTerms.Text = about.Element("Terms").ToString();

            //derive version and year from product version
            string fullTitle = Application.ProductVersion;
            string myTitleYear = fullTitle.Substring(0, 4);
            string myTitleVersion = fullTitle.Substring(5);
            int pos = myTitleVersion.IndexOf('.');
            myTitleVersion = myTitleVersion.Substring(0, pos);

            lblVersion.Text = "v." + myTitleYear + "." + myTitleVersion;
            lblCopyright.Text = "Copyright © " + myTitleYear + " VELROREN";
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnOpenSource_Click(object sender, System.EventArgs e)
        {
            viewAbout2 aboutSource = new viewAbout2();
            aboutSource.ShowDialog();      
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewAbout));
            this.pbName = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.slTerms = new C1.Win.C1SuperTooltip.C1SuperLabel();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.btnOpenSource = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbName)).BeginInit();
            this.SuspendLayout();
            // 
            // pbName
            // 
            this.pbName.Image = ((System.Drawing.Image)(resources.GetObject("pbName.Image")));
            this.pbName.Location = new System.Drawing.Point(124, 12);
            this.pbName.Name = "pbName";
            this.pbName.Size = new System.Drawing.Size(215, 110);
            this.pbName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbName.TabIndex = 1;
            this.pbName.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(115, 440);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(103, 28);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.Location = new System.Drawing.Point(134, 142);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(54, 16);
            this.lblVersion.TabIndex = 4;
            this.lblVersion.Text = "v.2023.3";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.Location = new System.Drawing.Point(192, 142);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(137, 16);
            this.lblCopyright.TabIndex = 5;
            this.lblCopyright.Text = "Copyright © 2026 VELROREN";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // slTerms
            // 
            this.slTerms.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.slTerms.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.slTerms.Location = new System.Drawing.Point(7, 164);
            this.slTerms.Name = "slTerms";
            this.slTerms.Size = new System.Drawing.Size(433, 265);
            this.slTerms.TabIndex = 6;
            this.slTerms.Text = "c1SuperLabel1";
            this.slTerms.UseMnemonic = true;
            // 
            // btnOpenSource
            // 
            this.btnOpenSource.Location = new System.Drawing.Point(7, 440);
            this.btnOpenSource.Name = "btnOpenSource";
            this.btnOpenSource.Size = new System.Drawing.Size(102, 28);
            this.btnOpenSource.TabIndex = 8;
            this.btnOpenSource.Text = "Open Source Info";
            this.btnOpenSource.UseVisualStyleBackColor = true;
            this.btnOpenSource.Click += new System.EventHandler(this.btnOpenSource_Click);
            // 
            // viewAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(447, 474);
            this.Controls.Add(this.btnOpenSource);
            this.Controls.Add(this.slTerms);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pbName);
            this.hlpFile.SetHelpKeyword(this, "1000");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(463, 480);
            this.Name = "viewAbout";
            this.Icon = globals.AppIcon;
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "About Flaresim";
            this.Load += new System.EventHandler(this.viewAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
