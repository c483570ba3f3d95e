using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Interface object to display the knock-out drum report
    /// </summary>
    public partial class viewDrumReport2 : Form
    {
        // Class properties
        fswKODrum _drumObj;          // instance of an fswKODrum object for which the drum report should be presented
        drumReport _DR;     // drumReport object which is responsible for the creation and printing of the drum report
        bool _inResize = false;           // Flag to show that the report window is being resized

        /// <summary>
        /// TheDrum must not be null, since the title reads its Name.
        /// </summary>
        public viewDrumReport2(fswKODrum TheDrum)
        {
            InitializeComponent();
            _drumObj = TheDrum;

            this.Text = string.Format("Drum Report - {0}", _drumObj.Name);
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "2700");
        }

        /// <summary>
        /// Creates a drum report object when the form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewDrumReport_Load(object sender, EventArgs e)
        {
            // Paint, save and print use _DR without a null check, so they rely on Load running
            // before the form is shown.
            _DR = new drumReport();
        }

        /// <summary>
        /// Drawing is skipped during the drag, so the drum report is drawn once here at the final
        /// size.
        /// </summary>
        private void viewDrumReport_ResizeEnd(object sender, EventArgs e)
        {
            _inResize = false;
            this.RefreshDrumReport();
        }

        /// <summary>
        /// This covers maximise and restore, which raise no ResizeBegin or ResizeEnd, so the report
        /// is still redrawn then.
        /// </summary>
        private void viewDrumReport2_SizeChanged(object sender, EventArgs e)
        {
            this.RefreshDrumReport();
        }

        public void RefreshDrumReport()
        {
            pGraphics.Invalidate();
            return;
        }

        /// <summary>
        /// Executes a routine to save the drum report to file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveToFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Graphic Report";
            sfd.InitialDirectory = fswFlaresim.UserFolderPath;
            sfd.Filter = "JPEG (*.jpg)|*.jpg|" +
                         "PNG (*.png)|*.png|" +
                         "Windows Bitmap (*.bmp)|*.bmp|" +
                         "Enhanced Metafile (*.emf)|*.emf|" +
                         "PDF File (*.pdf)|*.pdf";
            sfd.OverwritePrompt = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // Only the path is passed on, not the filter index. Cancel leaves everything
                // unchanged.
                string fileName = sfd.FileName;
                if (_drumObj != null)
                {
                    _DR.SaveDrumReport(fileName, _drumObj, _drumObj.LayoutFileFull);
                }
            }
        }

        /// <summary>
        /// Executes a routine to prints the drum report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintReport(0);
        }

        /// <summary>
        /// Sets up an object to print the drum report.
        /// </summary>
        /// <param name="Mode">Integer to indicate whether the report should be sent to modal dialog or modeless dialog.  1=modeless dialog required</param>
        private void PrintReport(int Mode)
        {
            bool locked = false;
            try
            {
                // A false return means another print is in progress, so nothing is printed.
                if (!fswFlaresim.LockPrintDocument())
                {
                    MessageBox.Show("Flaresim is already busy printing");
                    return;
                }
                locked = true;
                PrintDocument pd = new PrintDocument();
                pd.PrintPage +=
                    new PrintPageEventHandler(pd_PrintPage);
                pd.QueryPageSettings +=
                    new QueryPageSettingsEventHandler(fswFlaresim.SavedPrintSettings.QueryPageSettings);
                pd.PrinterSettings.PrinterName = fswFlaresim.SavedPrintSettings.PrinterName;
                // Print calls pd_PrintPage on this thread before returning, so the finally block
                // runs after the page is done.
                pd.Print();
            }
            catch (Exception ex)
            {
                // The exception is wrapped and not rethrown, so a print error stays inside this
                // handler.
                var exc = new fsexFlaresimException("Print Error", ex);
            }
            finally
            {
                if (locked)
                {
                    fswFlaresim.ReleasePrintDocument();
                }
            }
        }

        private void viewDrumReport2_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_drumObj != null)
            {
                // Tells the drum that its report window has closed.
                _drumObj.ClosedDrumReport();
            }
        }
        private void viewDrumReport2_ResizeBegin(object sender, EventArgs e)
        {
            _inResize = true;
        }

        private void pGraphics_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The panel is cleared first, so a skipped draw during a resize leaves plain white.
            g.Clear(Color.White);
            if (_inResize)
            {
                this.OnPaint(e);
                return;
            }
            if (_drumObj != null)
            {
                this._DR.DrawDrumReport(g, _drumObj, _drumObj.LayoutFileFull);
            }
        }

        /// <summary>
        /// Executes the drawing commands to send a drum report to the print device.
        /// </summary>
        /// <param name="sender">Object from which the call is made</param>
        /// <param name="ev"><c>System.Drawing.Printing.PrintPageEventArgs</c> object containing the graphic device context </param>
        public void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            try
            {
                if (_drumObj != null)
                {
                    this._DR.PrintDrumReport(ev, _drumObj, _drumObj.LayoutFileFull);
                }
            }
            catch (Exception ex)
            {
                var exc = new fsexFlaresimException("Print Error", ex);
            }
            finally
            {
                // Set in finally, so the report is always exactly one page, even if drawing
                // throws.
                ev.HasMorePages = false;
            }
        }
    }
}
