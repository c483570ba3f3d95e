using System;
using System.Windows.Forms;
using System.Xml.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    /// <summary>
    /// This class sets the title of the report form and provides an
    /// instance of a class to define all the common actions associated
    /// with a report form. The class can be used by all report forms
    /// irrespective of the particular addition to the default report.
    /// Minimum and maximum widths are first calculated and the report
    /// options grid width requirements. The splitter is set to the
    /// maximum and the report presented.
    /// </summary>
    public partial class viewReport : Form
    {
        #region  Variables

        private fswReport _repObj;
        private string _title;
        private int _minWidth;
        private int _maxWidth;
        private bool _minimised;
        private bool _styleOk;

        private bool _inupdate;

        #endregion

        #region  Support Procedures

        public viewReport(fswReport TheReport, string Title)
        {
            InitializeComponent();

            _repObj = TheReport;
            _title = Title;

            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1500"); 
        }

        private void viewReport_Load(object sender, EventArgs e)
        {
            // The flag stays set for the whole load so the lines-per-page handler ignores it.
            _inupdate = true;
            this.Text = _title;
            InitialiseOptions();

            // A 4 pixel margin is added to each width. At design size the grid is 213 wide, giving
            // a _maxWidth of 217.
            _minWidth = tsbtnMaximise.Width + 4;
            _maxWidth = flxReportOpts.Width + 4;

            _minimised = false;
            tsbtnMaximise.Visible = false;
            splitContainer1.SplitterDistance = _maxWidth;
            splitContainer1.Panel1MinSize = _maxWidth;

            // The style sheet is loaded once per form. If it fails, the error text is shown and no
            // report is built at load.
            _styleOk = _repObj.LoadStyleSheet();

            if (_styleOk)
            {
                wbRepBrowser.Visible = true;
                tbErrorText.Visible = false;

                RefreshReport();
            }
            else
            {
                wbRepBrowser.Visible = false;
                tbErrorText.Visible = true;
                tbErrorText.Text = _repObj.ErrorMessage; 
            }
            _inupdate = false;
        }

        #endregion

        #region  Report defaults

        /// <summary>
        /// Initialises the report options grid
        /// </summary>
        private void InitialiseOptions()
        {
            // The Options element must carry a LinesPerPage attribute.
            tbLinesPerPage.Text = _repObj.Options.Attribute("LinesPerPage").Value;

            //allow for header row and one partial row at bottom
            int requiredrows = (flxReportOpts.Height - 2)/grids.RowSize;
            grids.UpdateSize(flxReportOpts, requiredrows, true);

            flxReportOpts[0, 0] = "Report Item";
            flxReportOpts[0, 1] = "Inc";
            flxReportOpts.Rows[0].Style = grids.HeaderStyle;
            flxReportOpts.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Simple;
            flxReportOpts.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill
                | C1.Win.C1FlexGrid.AllowMergingEnum.RestrictRows; 

            // Room for up to 100 rows is made first because AddReportItem writes rows by index.
            // The count is then cut to the rows actually filled: 12 option elements fill rows 1 to
            // 12, leave i at 13, and give 13 rows with the header.
            flxReportOpts.Rows.Count = 100;
            int i = 1;
            // Filling starts at row 1 because row 0 is the header. The Options element itself
            // becomes the level-0 node.
            AddReportItem(_repObj.Options, 0, ref i);
            flxReportOpts.Rows.Count = i;
        }

        /// <summary>
        /// Create the root of navigation list
        /// </summary>
        /// <param name="El"></param>
        /// <param name="Lvl"></param>
        /// <param name="row"></param>
        private void AddReportItem(XElement El, int Lvl, ref int row)
        {
            // A parent element keeps its include flag in its "Value" attribute, while a leaf keeps
            // it as element text. AfterEdit and btnClear_Click must follow the same split.
            if ((El.HasElements))
            {
                flxReportOpts.Rows[row].IsNode = true;
                flxReportOpts.Rows[row].Node.Level = Lvl;

                flxReportOpts[row, 0] = El.Name;
                // UserData holds the XElement, so edits in the grid are written straight back into
                // the options XML.
                flxReportOpts.Rows[row].UserData = El;

                flxReportOpts[row, 1] = generics.GetTrueFalse(El.Attribute("Value").Value);

                row++;
                foreach (XElement r in El.Elements())
                {
                    AddReportItem(r, Lvl + 1, ref row);
                }
            }
            else
            {
                flxReportOpts.Rows[row].IsNode = true;
                flxReportOpts.Rows[row].Node.Level = Lvl;

                flxReportOpts[row, 0] = El.Name;
                flxReportOpts.Rows[row].UserData = El;
                flxReportOpts[row, 1] = generics.GetTrueFalse(El.Value);
                row++;
            }
        }

        #endregion

        #region  Report Control

        /// <summary>
        /// Creates and displays the report
        /// </summary>
        private void RefreshReport()
        {
            if (_repObj.BuildDefaultReport())
            {
                wbRepBrowser.Visible = true;
                tbErrorText.Visible = false;
                // The report is shown from the file path written by BuildDefaultReport.
                wbRepBrowser.Url = new Uri(_repObj.ReportName);
                // Refresh reloads the page when the path is the same as the previous build.
                wbRepBrowser.Refresh();
            }
            else
            {
                wbRepBrowser.Visible = false;
                tbErrorText.Visible = true;
                tbErrorText.Text = _repObj.ErrorMessage; 
            }
        }

        #endregion

        #region  Report Options

        /// <summary>
        /// Prevents selection of the header row
        /// </summary>
        private void flxReportOpts_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Row 0 is the header and cannot be selected.
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Prevents editing of cells other than in the include column
        /// </summary>
        private void flxReportOpts_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Column 0 holds the item names, and only the include column may be edited.
            if (e.Col == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Copies change to report preferences
        /// </summary>
        private void flxReportOpts_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxReportOpts;
                if (e.Col == 1)
                {
                    XElement El = (XElement)flxReportOpts.Rows[e.Row].UserData;
                    if ((El.HasElements))
                    {
                        // The cell value is cast to bool, so the include column must hold
                        // booleans.
                        El.Attribute("Value").Value = generics.GetTrueFalse((bool)flxReportOpts[e.Row, 1]); 
                    }
                    else
                    {
                        El.Value = generics.GetTrueFalse((bool)flxReportOpts[e.Row, 1]);
                    }
                }
            }
            catch (Exception exp)
            {
                // The handler name is added to the wrapped exception.
                throw new fsexFlaresimException("flxReportOpts_AfterEdit:", exp);
            }
        }


        #endregion

        #region  Screen Controls

        /// <summary>
        /// Handles the maximise button event
        /// </summary>
        private void tsbtnMaximiseSummary_Click(object sender, EventArgs e)
        {
            _minimised = false;
            // The distance is widened before the minimum is raised, for the same reason as in the
            // minimise handler.
            splitContainer1.SplitterDistance = this._maxWidth;
            splitContainer1.Panel1MinSize = _maxWidth;
            tsbtnMaximise.Visible = false;
            tsbtnMinimise.Visible = true;
            flxReportOpts.Visible = true;
        }

        /// <summary>
        /// Handles the minimise button event
        /// </summary>
        private void tsbtnMinimiseSummary_Click(object sender, EventArgs e)
        {
            _minimised = true;
            // The minimum is lowered before the distance is reduced, so the distance never sits
            // below the minimum.
            splitContainer1.Panel1MinSize = _minWidth;
            splitContainer1.SplitterDistance = _minWidth;
            tsbtnMaximise.Visible = true;
            tsbtnMinimise.Visible = false;
            flxReportOpts.Visible = false;
        }

        /// <summary>
        /// Restores the splitter setting
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The splitter snaps back to the fixed width for the current state, so dragging it has
            // no lasting effect.
            if (_minimised)
                splitContainer1.SplitterDistance = _minWidth;
            else
                splitContainer1.SplitterDistance = _maxWidth; 
        }

        /// <summary>
        /// Resets the options to the defaults
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            _repObj.CaseObject.ReportOptions.SetDefaults();
            // The grid is rebuilt so it shows the reset values.
            InitialiseOptions();
        }

        /// <summary>
        /// Clears all the selectable items
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Starting at 1 skips the header. Both the XML flag and the grid cell are cleared so
            // they stay in step.
            for (int i = 1; i < flxReportOpts.Rows.Count; i++)
            {
                XElement El = (XElement)flxReportOpts.Rows[i].UserData;
                if ((El.HasElements))
                {
                    El.Attribute("Value").Value = generics.GetTrueFalse(false); 
                }
                else
                {
                    El.Value = generics.GetTrueFalse(false);
                }
                flxReportOpts[i, 1] = false;
            }
        }

        /// <summary>
        /// Saves print and inclusion preferences to an xml file allowing a standard header and
        /// set of preferences to be defined
        /// </summary>
        private void btnSavePrefs_Click(object sender, EventArgs e)
        {
            // Define the settings file
            SaveFileDialog SaveCase = new SaveFileDialog();
            SaveCase.Title = "Save Print Preferences File";
            SaveCase.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            SaveCase.Filter = "PrintPreference files (*.xml)|*.xml";
            SaveCase.FileName = "PrintPreferences.xml";
            SaveCase.OverwritePrompt = true;
            if ((SaveCase.ShowDialog() == DialogResult.OK) 
               && _repObj.CaseObject.ReportOptions.XmlSavePrintPreferences(SaveCase.FileName))
            {
                // A message is shown only when the user confirmed the dialog and the save
                // succeeded.
                MessageBox.Show(string.Format("Saved {0}", SaveCase.FileName));
            }

        }

        /// <summary>
        /// Restores print and inclusion preferences from a previously saved profile
        /// </summary>
        private void btnReadPrefs_Click(object sender, EventArgs e)
        {
            // Define the Settings File location
            OpenFileDialog SaveCase = new OpenFileDialog();
            SaveCase.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            SaveCase.RestoreDirectory = true;
            SaveCase.Title = "Select Preference File";
            SaveCase.Filter = "PrintPreference files (*.xml)|*.xml";
            SaveCase.FileName = "PrintPreferences.xml";
            SaveCase.CheckFileExists = true;
            if ((SaveCase.ShowDialog(this) == DialogResult.OK) 
                && _repObj.CaseObject.ReportOptions.XmlReadPrintPreferences(SaveCase.FileName))
            {
                // The grid is rebuilt only when the file was read successfully.
                InitialiseOptions();
            }
        }

        /// <summary>
        /// Handles the refresh button event
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshReport();
        }

         /// <summary>
        /// Deletes associative objects
        /// </summary>
        private void viewReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_repObj != null)
                _repObj.Delete(true);
            _repObj = null;
        }

        /// <summary>
        /// Opens the print dialogue
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            wbRepBrowser.ShowPrintDialog();
        }

        /// <summary>
        /// Saves the report selections as a case
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog SaveCase = new SaveFileDialog();
            SaveCase.InitialDirectory = fswFlaresim.UserFolderPath;
            SaveCase.RestoreDirectory = true;
            SaveCase.Filter = "Flaresim XML (*.fsw)|*.fsw|XML (*.xml)|*.xml";
            SaveCase.OverwritePrompt = true;
            if ((SaveCase.ShowDialog(this) == DialogResult.OK))
            {
                string FileName = SaveCase.FileName;
                if (_repObj.SaveReportAsCase(FileName))
                {
                    // "t" gives the short time pattern of the current culture.
                    _repObj.CaseObject.ActionMessage(string.Format("{0} : Saved report {1} as {2}",DateTime.Now.ToString("t"), _title, FileName));
                }
            }
        }

        /// <summary>
        /// Calls the OS dialog
        /// </summary>
        private void btnPageSetup_Click(object sender, EventArgs e)
        {
            wbRepBrowser.ShowPageSetupDialog();
        }

        /// <summary>
        /// Updates the lines per page option
        /// </summary>
        private void tbLinesPerPage_Leave(object sender, EventArgs e)
        {
            try
            {
                // The value is skipped while the form itself is setting the text, such as during
                // load.
                if (!_inupdate)
                {
                    int lppv = Convert.ToInt32(tbLinesPerPage.Text);
                    // Only 10 to 1000 inclusive is stored. Any other number leaves the stored
                    // value unchanged, and the text below is reset to it.
                    if ((lppv < 1001) && (lppv > 9))
                    {
                        _repObj.Options.Attribute("LinesPerPage").Value = lppv.ToString();
                    }
                    // The guard flag is raised while the text is rewritten, so this handler does
                    // no update during the rewrite.
                    _inupdate = true;
                    tbLinesPerPage.Text = _repObj.Options.Attribute("LinesPerPage").Value;
                    _inupdate = false;
                }
            }
            catch
            {}
        }
        #endregion
    }
}
