using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Interface object to display the liquid seal drum report
    /// </summary>
    public partial class viewSealReport2 : Form
    {
        // Class properties
        fswSealDrum _sealObj;          // instance of an fswSealDrum object for which the seal drum report should be presented
        /// <summary>
        /// This is null until Load runs. Paint, save and print all call it.
        /// </summary>
        sealReport _SR;     // sealReport object which is responsible for the creation and printing of the seal drum report
        /// <summary>
        /// This is true between ResizeBegin and ResizeEnd. While it is set, Paint only clears the
        /// panel.
        /// </summary>
        bool _inResize = false;           // Flag to show that the report window is being resized

        /// <summary>
        /// TheSeal must not be null, since the title reads its Name.
        /// </summary>
        public viewSealReport2(fswSealDrum TheSeal)
        {
            InitializeComponent();
            _sealObj = TheSeal;

            this.Text = string.Format("Seal Drum Report - {0}", _sealObj.Name);
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            // Help for the whole form opens by topic ID in the application help file.
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
        }

        /// <summary>
        /// Creates a seal drum report object when the form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewSealReport_Load(object sender, EventArgs e)
        {
            // Paint, save and print use _DR without a null check, so they rely on Load running
            // before the form is shown.
            _SR = new sealReport();
        }

        /// <summary>
        /// Drawing is skipped during the drag, so the seal drum report is drawn once here at the final
        /// size.
        /// </summary>
        private void viewSealReport_ResizeEnd(object sender, EventArgs e)
        {
            // The flag is cleared before the refresh because Invalidate only queues a paint. That
            // paint must see false to draw the report.
            _inResize = false;
            this.RefreshSealReport();
        }

        /// <summary>
        /// This covers maximise and restore, which raise no ResizeBegin or ResizeEnd, so the report
        /// is still redrawn then.
        /// </summary>
        private void viewSealReport2_SizeChanged(object sender, EventArgs e)
        {
            // SizeChanged also fires throughout a drag, but those paints only clear while
            // _inResize is set.
            this.RefreshSealReport();
        }

        public void RefreshSealReport()
        {
            // This only queues a repaint. The report itself is drawn in pGraphics_Paint.
            pGraphics.Invalidate();
            return;
        }

        /// <summary>
        /// Executes a routine to save the seal drum report to file.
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
                // With no seal drum, nothing is saved and no message is shown.
                if (_sealObj != null)
                {
                    _SR.SaveSealReport(fileName, _sealObj, _sealObj.LayoutFileFull);
                }
            }
        }

        /// <summary>
        /// Executes a routine to prints the seal drum report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintReport(0);
        }

        /// <summary>
        /// Sets up an object to print the seal drum report.
        /// </summary>
        /// <param name="Mode">Integer to indicate whether the report should be sent to modal dialog or modeless dialog.  1=modeless dialog required</param>
        private void PrintReport(int Mode)
        {
            // This tracks whether this call took the print lock. The busy path returns through
            // finally without releasing a lock that another print holds.
            bool locked = false;
            try
            {
                // A false return means another print is in progress, so nothing is printed.
                if (!fswFlaresim.LockPrintDocument())
                {
                    MessageBox.Show("Flaresim is already busy printing");
                    return;
                }
                // It is set straight after the lock is taken, so any exception from here on still
                // releases it.
                locked = true;
                PrintDocument pd = new PrintDocument();
                pd.PrintPage +=
                    new PrintPageEventHandler(pd_PrintPage);
                // Page settings come from the saved print settings and are queried before each
                // page is printed.
                pd.QueryPageSettings +=
                    new QueryPageSettingsEventHandler(fswFlaresim.SavedPrintSettings.QueryPageSettings);
                // The printer is chosen from the saved settings, and no print dialog is shown.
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

        private void viewSealReport2_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_sealObj != null)
            {
                // Tells the seal drum that its report window has closed.
                _sealObj.ClosedSealReport();
            }
        }
        private void viewSealReport2_ResizeBegin(object sender, EventArgs e)
        {
            // This is cleared again in ResizeEnd, which also redraws the report at the final size.
            _inResize = true;
        }

        private void pGraphics_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The panel is cleared first, so a skipped draw during a resize leaves plain white.
            g.Clear(Color.White);
            // The report is skipped during a drag to avoid redrawing it at every intermediate
            // size.
            if (_inResize)
            {
                this.OnPaint(e);
                return;
            }
            // With no seal drum, the panel stays plain white.
            if (_sealObj != null)
            {
                this._SR.DrawSealReport(g, _sealObj, _sealObj.LayoutFileFull);
            }
        }

        /// <summary>
        /// Executes the drawing commands to send a seal drum report to the print device.
        /// </summary>
        /// <param name="sender">Object from which the call is made</param>
        /// <param name="ev"><c>System.Drawing.Printing.PrintPageEventArgs</c> object containing the graphic device context </param>
        public void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            // Exceptions are caught here so the finally block still ends the page and the job.
            try
            {
                if (_sealObj != null)
                {
                    this._SR.PrintSealReport(ev, _sealObj, _sealObj.LayoutFileFull);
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
