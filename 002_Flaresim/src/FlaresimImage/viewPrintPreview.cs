using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Print preview of a graphic report document. The document's own PrintPage handler draws the
    /// pages; this window only shows them. Printing is a separate choice on the report window.
    /// </summary>
    public partial class viewPrintPreview : Form
    {
        public viewPrintPreview(PrintDocument Document)
        {
            InitializeComponent();
            ppcPreview.Document = Document;
            // Setting SelectedIndex here raises SelectedIndexChanged, so the preview opens at Fit
            // Page.
            cbZoom.SelectedIndex = 0;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // The guard keeps StartPage from dropping below zero on the first page.
            if (ppcPreview.StartPage > 0)
                ppcPreview.StartPage = ppcPreview.StartPage - 1;
            // StartPage is zero-based and the label is one-based, so StartPage 2 shows "Page 3".
            lblPage.Text = string.Format("Page {0}", ppcPreview.StartPage + 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The control holds StartPage at its last page.
            ppcPreview.StartPage = ppcPreview.StartPage + 1;
            // StartPage is read back, not counted from clicks, so the label follows the page the
            // control actually holds.
            lblPage.Text = string.Format("Page {0}", ppcPreview.StartPage + 1);
        }

        private void cbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cbZoom.SelectedIndex)
            {
                case 0:
                    // Setting Zoom in the other cases turns AutoZoom off, so Fit Page has to set
                    // it back on.
                    ppcPreview.AutoZoom = true;
                    break;
                case 1:
                    ppcPreview.Zoom = 0.5;
                    break;
                case 2:
                    ppcPreview.Zoom = 1.0;
                    break;
                case 3:
                    ppcPreview.Zoom = 2.0;
                    break;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
