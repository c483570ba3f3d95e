using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// Interface object to display the graphic reports for grid, wind rose and dispersion results
    /// </summary>
    public partial class viewGraphicReport2 : Form
    {
        // Class properties
        fswRGrid _rgridObj;             // instance of an fswRGrid object for which the grid results should be presented
        fswRPoint _rPointObj;           // instance of an fswRPoint object for which to display the wind rose results
        fswGDisp _gDispObj;             // instance of an fswGDisp object for which to display the dispersion results
        int _isoType;                   // integer which indicates whether a single-value (given by the value 1), multi-value (given by the value 2), or sweeping (given by the value 3) isopleth plot should be presented
        graphicReport2 _GR;             // graphicReport object which is responsible for the creation and printing of the isopleth plot
        bool _inResize = false;         // Flag to show that the report window is being resized

        /// <summary>
        /// TheGrid must not be null, since the title reads its Name and GRPlotVariable before
        /// anything else.
        /// </summary>
        public viewGraphicReport2(fswRGrid TheGrid, int IsoType)
        {
            InitializeComponent();
            _rgridObj = TheGrid;
            _rPointObj = null;
            _gDispObj = null;
            _isoType = IsoType;

            this.Text = string.Format("Graphic Report - {0} - {1}",
                                      _rgridObj.Name,
                                      _rgridObj.GRPlotVariable.Value);
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "2700");  // Wind Rose Report
        }

        /// <summary>
        /// _isoType keeps its default of 0 here, which only matters if it is ever read for a wind
        /// rose.
        /// </summary>
        public viewGraphicReport2(fswRPoint ThePoint)
        {
            InitializeComponent();
            _rPointObj = ThePoint;
            this.Text = string.Format("Graphic Report - {0} - Wind Rose", _rPointObj.Name);
            _gDispObj = null;
            _rgridObj = null;
        }

        /// <summary>
        /// _isoType keeps its default of 0 here, and that 0 is what the dispersion save, draw and
        /// print calls receive.
        /// </summary>
        public viewGraphicReport2(fswGDisp TheDisp)
        {
            InitializeComponent();
            _gDispObj = TheDisp;
            this.Text = string.Format("Graphic Report - {0} - Dispersion", _gDispObj.Name);
            _rPointObj = null;
            _rgridObj = null;
        }

        /// <summary>
        /// Creates a graphic report object when the form is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewGraphicReport_Load(object sender, EventArgs e)
        {
            // Paint, save and print all use _GR without a null check, so they rely on Load having
            // run first. Load fires before the form is first shown.
            _GR = new graphicReport2();
        }

        /// <summary>
        /// Drawing is skipped while the border is dragged, so the report is drawn once at the final
        /// size.
        /// </summary>
        private void viewGraphicReport_ResizeEnd(object sender, EventArgs e)
        {
            _inResize = false;
            this.RefreshGraphicReport();
        }
        public void RefreshGraphicReport()
        {
            pGraphics.Invalidate();
            return;
        }
        /// <summary>
        /// Executes a routine to save the graphic report to file.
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
                // Only the chosen path is passed on, not the filter index. Cancelling the dialog
                // does nothing.
                string fileName = sfd.FileName;
                // Each constructor leaves exactly one of the three objects non-null, so the order
                // of these checks does not change which report is used.
                if (_rgridObj != null)
                {
                    _GR.SaveIsoplethReport(fileName, _rgridObj, _isoType, _rgridObj.LayoutFileFull);
                }
                else if (_gDispObj != null)
                {
                    _GR.SaveIsoplethReport(fileName, _gDispObj, _isoType, _gDispObj.LayoutFileFull);
                }
                else if (_rPointObj != null)
                {
                    _GR.SaveWindRoseReport(fileName, _rPointObj, _rPointObj.LayoutFileFull);
                }
            }
        }

        /// <summary>
        /// Executes a routine to print the graphic report.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintReport(0);
        }

        /// <summary>
        /// Sets up an object to print the graphic report.
        /// </summary>
        /// <param name="Mode">Integer to indicate whether the report should be sent to modal dialog or modeless dialog.  1=modeless dialog required</param>
        private void PrintReport(int Mode)
        {
            bool locked = false;
            try
            {
                // A false return means a print is already in progress, so the user is told and
                // nothing is printed.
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
                // Print runs the PrintPage handler on this thread before returning, so the finally
                // block runs only after the page has been produced.
                pd.Print();
            }
            catch (Exception ex)
            {
                // The exception is wrapped but not rethrown, so a print failure never escapes the
                // button handler.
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

        /// <summary>
        /// Executes when a graphic report form is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewGraphicReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Tells the owning object that its report window has gone. Only one of the three is
            // set, so the order of the checks does not matter.
            if (_rgridObj != null)
            {
                _rgridObj.ClosedGraphicReport();
            }
            else if (_rPointObj != null)
            {
                _rPointObj.ClosedGraphicReport();
            }
            else if (_gDispObj != null)
            {
                _gDispObj.ClosedGraphicReport();
            }
        }

        private void viewGraphicReport2_ResizeBegin(object sender, EventArgs e)
        {
            _inResize = true;
        }

        /// <summary>
        /// This also fires while dragging, where Paint skips the report. It also fires on maximise
        /// and restore, which raise no ResizeBegin or ResizeEnd, so it is the only repaint in those
        /// cases.
        /// </summary>
        private void viewGraphicReport2_SizeChanged(object sender, EventArgs e)
        {
            this.RefreshGraphicReport();
        }

        private void pGraphics_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The panel is cleared first, so the resize path still shows a blank white area and
            // not stale pixels.
            g.Clear(Color.White);
            // While the user drags the border, the costly report drawing is skipped at every
            // intermediate size.
            if (_inResize)
            {
                this.OnPaint(e);
                return;
            }
            if (_rgridObj != null)
            {
                this._GR.DrawIsoplethReport(g, _rgridObj, _isoType, _rgridObj.LayoutFileFull);
            }
            else if (_gDispObj != null)
            {
                this._GR.DrawIsoplethReport(g, _gDispObj, _isoType, _gDispObj.LayoutFileFull);
            }
            else if (_rPointObj != null)
            {
                this._GR.DrawWindRoseReport(g, _rPointObj, _rPointObj.LayoutFileFull);
            }
        }

        /// <summary>
        /// Executes the drawing commands to send a graphic report to the print device.
        /// </summary>
        /// <param name="sender">Object from which the call is made</param>
        /// <param name="ev"><c>System.Drawing.Printing.PrintPageEventArgs</c> object containing the graphic device context </param>
        public void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            try
            {
                if (_rgridObj != null)
                {
                    this._GR.PrintIsoplethReport(ev, _rgridObj, _isoType, _rgridObj.LayoutFileFull);
                }
                else if (_gDispObj != null)
                {
                    this._GR.PrintIsoplethReport(ev, _gDispObj, _isoType, _gDispObj.LayoutFileFull);
                }
                else if (_rPointObj != null)
                {
                    this._GR.PrintWindRoseReport(ev, _rPointObj, _rPointObj.LayoutFileFull);
                }
            }
            catch (Exception ex)
            {
                var exc = new fsexFlaresimException("Print Error", ex);
            }
            finally
            {
                // Set in finally, so the job always ends after one page, even when drawing throws.
                ev.HasMorePages = false;
            }
        }
    }
}
