using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Flaresim
{
    public class viewSplash : Form
    {
        private int nticks;
        private System.Windows.Forms.Timer timer1;
        private IContainer components;


        public viewSplash()
        {
            this.InitializeComponent();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The count starts at zero, so the form closes on the fifty-first tick. The Load
            // handler must reset nticks before the timer starts.
            if (this.nticks == 50)
            {
                this.Close();
                return;
            }
            this.nticks++;
            Thread.Sleep(0);
        }

        private void splash_Load(object sender, EventArgs e)
        {
            this.nticks = 0;
            this.timer1.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewSplash));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // viewSplash
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            // --------------------------------------------------
            // Modify Build for the PTS 'Cloud' Using ' fswFlaresim.CheckIsPTSEnvironment() '
            // - This applies a modified icon
            // --------------------------------------------------
            Image bimage = (System.Drawing.Image)(resources.GetObject("$this.BackgroundImage"));
            if (fswFlaresim.CheckIsPTSEnvironment())
            {
                globals.AppIcon = (System.Drawing.Icon)(resources.GetObject("$this.OnCloudIcon"));
            }
            else
            {
                globals.AppIcon = (System.Drawing.Icon)(resources.GetObject("$this.OnPremIcon"));
            }

            // Get the application Version Information for the SplashScreen display
            var VersionNumber = Application.ProductVersion;
            string strYear;
            string strRev;
            string strCopyright;

            strYear = VersionNumber.Substring(0, 4);
            strRev = VersionNumber.Substring(5);
            int nPeriod = strRev.IndexOf('.');
            strRev = strRev.Substring(0, nPeriod);
            strCopyright = String.Format("v.{0}.{1}\n" +
                                          "Flaresim is a mark of VELROREN.\n" +
                                          "Other company, product, and service names\n" +
                                          "are the properties of their respective owners.\n" +
                                          "Copyright © {0} VELROREN. All rights reserved.", strYear, strRev);

            Graphics g = Graphics.FromImage(bimage);
            Font sFont = new Font("Arial", 8);
            PointF sPointF = new PointF(35, 410);
            g.DrawString(strCopyright, sFont, Brushes.White, sPointF);
            this.BackgroundImage = bimage;

            this.TransparencyKey = System.Drawing.Color.FromArgb(64, 128, 128);
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(434, 505);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "viewSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "splash";
            this.Load += new System.EventHandler(this.splash_Load);
            this.ResumeLayout(false);
        }
    }
}
