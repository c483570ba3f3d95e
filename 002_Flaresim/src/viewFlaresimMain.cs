/*
 * Main MDI container that hosts case windows and routes File, Windows and Help commands either to
 * the active case view or to the shared application object fswFlaresim. Construction registers the
 * window as fswFlaresim.MainWindow, fills the recent-files menu and opens one case as the first
 * child, either new or from a named file. On Load it starts a one-minute timer. Commands for a
 * single case look up ActiveMdiChild and forward only when its exact type is viewCase, while Save
 * All walks every child. Timer_Tick polls the license status and, when it changes, shows a modal
 * viewQuestion that can end the application.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace Flaresim
{
    /// <summary>
    /// Main MDI window of the application.
    /// </summary>
    public class viewFlaresimMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileHorizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuNewFile;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenFile;
        private System.Windows.Forms.ToolStripMenuItem mnuItemSaveAll;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsMenu;
        private System.Windows.Forms.ToolStripMenuItem newWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cascadeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrangeIconsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuItemPreferences;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbtnNewCase;
        private System.Windows.Forms.ToolStripButton tsbtnOpenFile;
        private System.Windows.Forms.ToolStripButton tsbtnSaveAll;
        /// <summary>
        /// The separator and the five recentFileN items are located by their Name strings in
        /// UpdateRecentFilesMenu, so renaming them in the designer breaks that lookup.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator recentFilesSeparator;
        private System.Windows.Forms.ToolStripMenuItem recentFile1;
        private System.Windows.Forms.ToolStripMenuItem recentFile2;
        private System.Windows.Forms.ToolStripMenuItem recentFile3;
        private System.Windows.Forms.ToolStripMenuItem recentFile4;
        private System.Windows.Forms.ToolStripMenuItem recentFile5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbtnPreferences;
        private System.Windows.Forms.ToolStripMenuItem mnuItemSave;
        private System.Windows.Forms.ToolStripMenuItem mnuItemSaveAs;
        private System.Windows.Forms.ToolStripMenuItem mnuItemPrint;
        private System.Windows.Forms.ToolStripMenuItem mnuItemGraphicReport;
        private System.Windows.Forms.ToolStripButton tsbtnSave;
        private System.Windows.Forms.ToolStripButton tsbtnSaveAs;
        private System.Windows.Forms.ToolStripButton tsbtnPrint;
        private System.Windows.Forms.ToolStripButton tsbtnGraphicReport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.HelpProvider hlpFile;
        private System.Windows.Forms.ToolStripMenuItem mnuPageSettings;
        /// <summary>
        /// Reused for every page-setup request; mnuPageSettings_Click gives it a fresh PageSettings
        /// object before recalling the saved values.
        /// </summary>
        public System.Windows.Forms.PageSetupDialog psdPageSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuPrinterSelect;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmnuRadLimits;
        private System.Windows.Forms.ToolStripMenuItem manualExampleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HistoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuItemClose;
        private System.Windows.Forms.ToolStripMenuItem tsmnuTDULimits;
        private System.Windows.Forms.ToolStripMenuItem mnuItemSaveZip;
        /// <summary>
        /// Created and started in the Load handler rather than in InitializeComponent, so it is not
        /// part of components.
        /// </summary>
        private System.Windows.Forms.Timer timerHB;
        /// <summary>
        /// Last license-server status seen by Timer_Tick. It is set to 0 on Load, so a first
        /// reading of 0 produces no dialog.
        /// </summary>
        private long licServerStat;
        /// <summary>
        /// Dialog shown for the most recent status change, kept so that the next change can dispose
        /// it if it is still alive.
        /// </summary>
        private viewQuestion vQ;

        #region Constructor/Destructor/Initialization
        /// <summary>
        /// Startup path with no file argument. The form stays disabled while InitializeComponent
        /// runs and fswFlaresim is linked back to this window. The recent-files menu is then filled
        /// and a fresh case is opened as the first MDI child. MainWindow is assigned before any
        /// case is created.
        /// </summary>
        public viewFlaresimMain()
        {
            //
            // Hide form during construction
            // 
            this.Enabled = false;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Give the main window to the application object - need to have a link
            // the other way as well
            fswFlaresim.MainWindow = this;

            // Update the File Menu on opening
            UpdateRecentFilesMenu();

            //
            // Open a New Case on startup
            //
            viewCase view;
            // ViewData returns the case's form, cast to viewCase here. The view is maximised only
            // when the NewCaseMax preference is set.
            view = (viewCase)fswFlaresim.CreateNewCase().ViewData();
            if (fswFlaresim.Preferences.NewCaseMax == true)
            {
                view.WindowState = FormWindowState.Maximized;
            }

            //
            // show the form - all done
            //
            this.Enabled = true;
            // Forces an immediate repaint now that the form is enabled again.
            this.Update();

            // Help Keys
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            // Form-level help points at a topic id in the file named by fswFlaresim.HelpFile. This
            // replaces the keyword that InitializeComponent assigned.
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "1100");
        }

        /// <summary>
        /// Startup path when a case file name is given. It follows the same sequence as the default
        /// constructor, but opens that file through OpenCase instead of creating a new case.
        /// </summary>
        public viewFlaresimMain(string casename)
        {
            //
            // Hide form during construction
            // 
            this.Enabled = false;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Give the main window to the application object - need to have a link
            // the other way as well
            fswFlaresim.MainWindow = this;

            // Update the File Menu on opening
            UpdateRecentFilesMenu();

            //
            // Open the specified case on startup
            //
            viewCase view;
            view = (viewCase)fswFlaresim.OpenCase(casename).ViewData();
            if (fswFlaresim.Preferences.NewCaseMax == true)
            {
                view.WindowState = FormWindowState.Maximized;
            }

            //
            // show the form - all done
            //
            this.Enabled = true;

            // Help Keys
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "1100");
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released, and only on an explicit Dispose; a call
            // with disposing false skips it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region Form load
        /// <summary>
        /// Runs once the window is loading. It records whether this is the PTS environment and
        /// checks for newer versions only outside it, passing false, whereas the Help menu item
        /// passes true. It then starts the license heartbeat.
        /// </summary>
        private void viewFlaresimMain_Load(object sender, System.EventArgs e)
        {
            fswFlaresim.IsPTS = fswFlaresim.CheckIsPTSEnvironment();

            // Check for newer version
            if (!fswFlaresim.IsPTS)
            {
                fswFlaresim.CheckForUpdates(false);
            }

            // Timer to check for Flaresim / license server connection status
            timerHB = new System.Windows.Forms.Timer();
            // 60000 ms, so the license status is polled once a minute on the UI thread.
            timerHB.Interval = 60000;
            timerHB.Tick += new EventHandler(Timer_Tick);
            timerHB.Start();
            // Baseline for change detection in Timer_Tick.
            licServerStat = 0;
        }

        /// <summary>
        /// Can be called from any thread. BeginInvoke queues the change onto the UI thread and
        /// returns at once, so the window handle must already exist. The update-check item is shown
        /// only when isPTS is false.
        /// </summary>
        public void SetUpdateCheckVisibility( bool isPTS)
        {
            this.BeginInvoke((MethodInvoker)(() =>
                   {
                       updateToolStripMenuItem.Visible = !isPTS;        
                   }));
        }
        #endregion

        #region Controls Events
        /// <summary>
        /// Shared by New on the File menu, New Window on the Windows menu and the New toolbar
        /// button. It creates a case, maximises the view if preferred, brings it forward and makes
        /// it the active child.
        /// </summary>
        private void NewCase(System.Object sender, System.EventArgs e)
        {
            viewCase view;
            view= (viewCase)fswFlaresim.CreateNewCase().ViewData();

            if (fswFlaresim.Preferences.NewCaseMax == true)
            {
                view.WindowState = FormWindowState.Maximized;
            }
            view.BringToFront();
            this.ActivateMdiChild(view);
        }

        /// <summary>
        /// Lets the user pick a .fsw file, starting in the user folder, and opens it as a new
        /// child. A null case from OpenCase is skipped silently. Any exception is reported in a
        /// message box instead of propagating.
        /// </summary>
        private void OpenFile(System.Object sender, System.EventArgs e)
        {
            OpenFileDialog FolderBrowser = new OpenFileDialog();

            try
            {
                // Default to the user folder
                FolderBrowser.InitialDirectory = fswFlaresim.UserFolderPath;
                // RestoreDirectory puts the process working directory back after the dialog
                // closes.
                FolderBrowser.RestoreDirectory = true;

                // Set the file filter
                FolderBrowser.Filter = "Flaresim XML (*.fsw)|*.fsw";

                // Show the folder browser and if OK get the selected file path
                if (FolderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    fswCase tempcase;
                    tempcase = fswFlaresim.OpenCase(FolderBrowser.FileName);

                    if (tempcase != null)
                    {
                        viewCase view;
                        view = (viewCase)tempcase.ViewData();

                        if (fswFlaresim.Preferences.NewCaseMax == true)
                        {
                            view.WindowState = FormWindowState.Maximized;
                        }
                        this.ActivateMdiChild(view);
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(string.Format("Unexpected Error Opening File: {0}",x.Message), "Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
            finally
            {
                // The dialog is released on every path, including cancel and error.
                FolderBrowser.Dispose();
                FolderBrowser = null;
            }
        }

        /// <summary>
        /// Public hook so that other code can make a given form the active MDI child.
        /// </summary>
        public void SetTheChild(System.Windows.Forms.Form TheForm)
        {
            ActivateMdiChild(TheForm);
        }

        /// <summary>
        /// Forwards to the active case's own save-button handler. The exact-type test means only a
        /// viewCase child is acted on. With no active child, or with another kind of form active,
        /// nothing happens.
        /// </summary>
        private void SaveCase_Click(object sender, System.EventArgs e)
        {
            // Have to do it this way otherwise the save all saves the first case twice
            // and misses the second case
            System.Windows.Forms.Form child = this.ActiveMdiChild;
            if (child != null)
            {
                if (child.GetType() == System.Type.GetType("Flaresim.viewCase"))
                {
                    viewCase mdichild = (viewCase)child;
                    mdichild.tsbtnSaveCase_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Same dispatch as SaveCase_Click, but calls the case's Save As handler.
        /// </summary>
        private void SaveAs_Click(object sender, System.EventArgs e)
        {
            // Have to do it this way otherwise the save all saves the first case twice
            // and misses the second case
            System.Windows.Forms.Form child = this.ActiveMdiChild;
            if (child != null)
            {
                if (child.GetType() == System.Type.GetType("Flaresim.viewCase"))
                {
                    viewCase mdichild = (viewCase)child;
                    mdichild.tsbtnSaveAs_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Calls each viewCase child's save handler in turn, in MdiChildren order, and skips other
        /// child forms. It is bound to Ctrl+S as well as to the Save All toolbar button.
        /// </summary>
        private void SaveAll_Click(object sender, System.EventArgs e)
        {
            // Lets work through all the MDI children
            foreach (System.Windows.Forms.Form child in this.MdiChildren)
            {
                if (child.GetType() == System.Type.GetType("Flaresim.viewCase"))
                {
                    viewCase mdichild = (viewCase)child;
                    mdichild.tsbtnSaveCase_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Asks the active case view to write its zip file; the same exact-type test applies.
        /// </summary>
        private void SaveCaseZip_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Form child = this.ActiveMdiChild;
            if (child != null)
            {
                if (child.GetType() == System.Type.GetType("Flaresim.viewCase"))
                {
                    viewCase mdichild = (viewCase)child;
                    mdichild.SaveCaseZip(sender, e);
                }
            }
        }

        /// <summary>
        /// Closes only the active case window, unlike Close All, which closes every child form.
        /// </summary>
        private void mnuItemClose_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Form child = this.ActiveMdiChild;
            if (child != null)
            {
                if (child.GetType() == System.Type.GetType("Flaresim.viewCase"))
                {
                    viewCase mdichild = (viewCase)child;
                    mdichild.Close();
                }
            }
        }

        /// <summary>
        /// Forwards the text-report print to the active case view.
        /// </summary>
        private void Print_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Form child = this.ActiveMdiChild;
            if (child != null)
            {
                if (child.GetType() == System.Type.GetType("Flaresim.viewCase"))
                {
                    viewCase mdichild = (viewCase)child;
                    mdichild.tsbtnPrintCase_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Forwards the graphic-report print to the active case view.
        /// </summary>
        private void GraphicReport_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Form child = this.ActiveMdiChild;
            if (child != null)
            {
                if (child.GetType() == System.Type.GetType("Flaresim.viewCase"))
                {
                    viewCase mdichild = (viewCase)child;
                    mdichild.tsbtnGraphicReports_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Goes through the normal close path, so FormClosing can still cancel the exit.
        /// </summary>
        private void ExitToolsStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void CutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void CopyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        private void PasteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Layout commands map directly to LayoutMdi. The same menu also lists open children,
        /// because it is the strip's MdiWindowListItem.
        /// </summary>
        private void CascadeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.LayoutMdi(MdiLayout.Cascade);
        }

        private void TileVerticalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileVertical);
        }

        private void TileHorizontalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void ArrangeIconsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.LayoutMdi(MdiLayout.ArrangeIcons);
        }

        /// <summary>
        /// Closes every child form, case views or not. Each child's own FormClosing can still
        /// cancel its close.
        /// </summary>
        private void CloseAllToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            foreach (Form childForm in MdiChildren)
            {
                childForm.Close();
            }
        }

        /// <summary>
        /// Preferences.ViewData returns the preferences form. Setting Normal restores it if it was
        /// minimised or maximised, and BringToFront puts it on top.
        /// </summary>
        private void Preferences_Click(object sender, System.EventArgs e)
        {
            viewPreferences view;
            view = (viewPreferences)fswFlaresim.Preferences.ViewData();
            view.WindowState = FormWindowState.Normal;

            System.Windows.Forms.Form form = null;
            form = view;

            if (form != null)
            {
                form.BringToFront();
            }
        }

        /// <summary>
        /// fswFlaresim.Closing decides whether shutdown may go on; a true result sets Cancel and
        /// keeps the window open. Exit and the license path in Timer_Tick both pass through here.
        /// </summary>
        private void viewFlaresimMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Check if Listing Window still open
            e.Cancel = fswFlaresim.Closing();
        }
        #endregion

        #region Recent Files
        /// <summary>
        /// Rebuilds the five recent-file slots from fswFlaresim.RecentFiles. Find with
        /// searchAllChildren false looks only at direct File menu items. The last entry in the list
        /// goes into slot 1. Example: with three files, slots 1 to 3 get indexes 2, 1 and 0, and
        /// slots 4 and 5 are hidden. With an empty list, the separator and all five slots are
        /// hidden.
        /// </summary>
        public void UpdateRecentFilesMenu()
        {
            int t;
            string recentfilename;

            // Check to see if we need to hide the list - ie no recent files
            if (fswFlaresim.RecentFiles.FileCount == 0)
            {
                // If we dont have any files then hide the list
                fileMenu.DropDownItems.Find("recentFilesSeparator", false)[0].Visible = false;

                // Each of the recent files
                for (t = 1; t <= 5; t++)
                {
                    recentfilename = "recentFile" + t.ToString("0");

                    fileMenu.DropDownItems.Find(recentfilename, false)[0].Visible = false;
                }
            }
            else
            {
                // We have recent files so make the list visible
                fileMenu.DropDownItems.Find("recentFilesSeparator", false)[0].Visible = true;

                // Each of the recent files
                int count = 0;
                // Walks the list backwards so that the last-added file appears first.
                for (int i = fswFlaresim.RecentFiles.FileCount - 1; i >= 0; i--)
                {
                    string fname = fswFlaresim.RecentFiles[i];
                    count++;
                    recentfilename = "recentFile" + count.ToString("0");

                    ToolStripItem[] ts = fileMenu.DropDownItems.Find(recentfilename, false);
                    ts[0].Visible = true;
                    ts[0].Text = fname;
                }

                // Now hide any that are not in the list
                for (count++; count <= 5; count++)
                {
                    // The loop initializer advances count past the last filled slot. After three
                    // files it hides slots 4 and 5; after five files it hides nothing.
                    recentfilename = "recentFile" + count.ToString("0");

                    fileMenu.DropDownItems.Find(recentfilename, false)[0].Visible = false;
                }
            }
        }

        /// <summary>
        /// The clicked item's Text holds the full path set by UpdateRecentFilesMenu. A missing file
        /// is never opened: the user may drop it from the list, and either answer returns.
        /// </summary>
        private void recentFile_Click(object sender, System.EventArgs e)
        {
            // Get the name of the file from the menu item
            string filename = ((ToolStripMenuItem)sender).Text;
            FileInfo tempinfo = new FileInfo(filename);
            if (tempinfo.Exists == false)
            {
                if (MessageBox.Show(string.Format("File {0} cannot be found.\n\nDo you want to remove it from the Recent Files menu", filename),
                    "Missing File", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    fswFlaresim.RecentFiles.RemoveRecentFile(filename);

                    // Refresh so that the removed entry disappears and the remaining entries shift
                    // up.
                    UpdateRecentFilesMenu();
                }
                return;
            }

            fswCase tempcase;
            // Opening follows the same steps as OpenFile once the file exists.
            tempcase = fswFlaresim.OpenCase(filename);

            if (tempcase != null)
            {
                viewCase view;
                view = (viewCase)tempcase.ViewData();

                if (fswFlaresim.Preferences.NewCaseMax == true)
                {
                    view.WindowState = FormWindowState.Maximized;
                }
                this.ActivateMdiChild(view);
            }
        }

        #endregion

        #region Help
        /// <summary>
        /// Shows the About box modally.
        /// </summary>
        private void about_Click(object sender, System.EventArgs e)
        {
            viewAbout view = new viewAbout();

            view.ShowDialog();
        }

        /// <summary>
        /// The Help menu items open the help file at the table of contents, the index or the search
        /// tab.
        /// </summary>
        private void contentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, fswFlaresim.HelpFile, HelpNavigator.TableOfContents);
        }

        private void technicalSupportToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, fswFlaresim.HelpFile, HelpNavigator.TopicId, "1002");
        }

        private void indexToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelpIndex(this, fswFlaresim.HelpFile);
        }

        private void searchToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, fswFlaresim.HelpFile, HelpNavigator.Find, string.Empty);
        }
        #endregion

        #region Print & Printer
        /// <summary>
        /// Edits paper and margin settings for graphic reports. It starts from a fresh PageSettings
        /// filled from the stored values and writes them back only on OK.
        /// </summary>
        private void mnuPageSettings_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.psdPageSettings.PageSettings = new System.Drawing.Printing.PageSettings();

                fswFlaresim.SavedPrintSettings.RecallPageSettings(this.psdPageSettings.PageSettings);

                // Paper and margins only: the printer button and the network option are hidden,
                // because printer choice is handled by mnuPrinterSelect_Click.
                this.psdPageSettings.AllowPrinter = false;
                this.psdPageSettings.ShowNetwork = false;

                if (this.psdPageSettings.ShowDialog() == DialogResult.OK)
                {
                    fswFlaresim.SavedPrintSettings.SetPageSettings(this.psdPageSettings.PageSettings);
                }

                // ReleasePrintDocument runs on both the success path and the error path.
                fswFlaresim.ReleasePrintDocument();
            }
            catch (Exception x)
            {
                fswFlaresim.ReleasePrintDocument();

                MessageBox.Show(string.Format("Unexpected Error: {0}", x.Message));
            }
        }

        /// <summary>
        /// The dialog opens with the last saved printer, and the choice is stored back only on OK.
        /// Errors release the print document and are shown in a message box.
        /// </summary>
        private void mnuPrinterSelect_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Open the printer dialog box and get the printer the user selects
                PrintDialog PrintDialog1 = new PrintDialog();

                fswFlaresim.SavedPrintSettings.RecallPrinterSettings(PrintDialog1.PrinterSettings);

                if (PrintDialog1.ShowDialog() == DialogResult.OK)
                {
                    fswFlaresim.SavedPrintSettings.SetPrinterSettings(PrintDialog1.PrinterSettings);
                }
            }
            catch (Exception x)
            {
                fswFlaresim.ReleasePrintDocument();

                MessageBox.Show(string.Format("Unexpected Error: {0}", x.Message));
            }
        }
        #endregion

        /// <summary>
        /// Manual check, passing true, unlike the automatic check at load.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            fswFlaresim.CheckForUpdates(true);
        }

        /// <summary>
        /// Same open flow as OpenFile, but it starts in the Documentation\Manual Examples folder
        /// under ExePath. It falls back to ExePath itself when that folder is absent.
        /// </summary>
        private void manualExampleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog FolderBrowser = new OpenFileDialog();

            try
            {
                String folderPath = fswFlaresim.ExePath;

                // Manual examples live in the Documentation folder of the installation
                if (Directory.Exists(folderPath + "\\Documentation\\Manual Examples"))
                {
                    folderPath += "\\Documentation\\Manual Examples";
                }

                FolderBrowser.InitialDirectory = folderPath;
                FolderBrowser.RestoreDirectory = true;

                // Set the file filter
                FolderBrowser.Filter = "Flaresim XML (*.fsw)|*.fsw";

                // Show the folder browser and if OK get the selected file path
                if (FolderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    fswCase tempcase;
                    tempcase = fswFlaresim.OpenCase(FolderBrowser.FileName);

                    if (tempcase != null)
                    {
                        viewCase view;
                        view = (viewCase)tempcase.ViewData();

                        if (fswFlaresim.Preferences.NewCaseMax == true)
                        {
                            view.WindowState = FormWindowState.Maximized;
                        }
                        this.ActivateMdiChild(view);
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(string.Format("Unexpected Error Opening File: {0}", x.Message), "Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
            finally
            {
                FolderBrowser.Dispose();
                FolderBrowser = null;
            }
        }

        /// <summary>
        /// Hands the path of History.txt under the Documentation folder to Process.Start. Failures
        /// such as a missing file are shown in a message box.
        /// </summary>
        private void HistoryToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                String addonFile = "\\History.txt";
                System.Diagnostics.Process.Start(fswFlaresim.ExePath + "\\Documentation" + addonFile);
            }
            catch (Exception x)
            {
                MessageBox.Show(string.Format("Unexpected Error Opening File: {0}", x.Message), "Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Both limit-info items only delegate to fswFlaresim.
        /// </summary>
        private void tsmnuRadLimits_Click(object sender, EventArgs e)
        {
            fswFlaresim.ShowRL();
        }

        private void tsmnuTDULimits_Click(object sender, EventArgs e)
        {
            fswFlaresim.ShowTDUL();
        }

        private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void fileMenu_Click(object sender, EventArgs e)
        {

        }

        // When the license server goes offline - open viewQuestion with
        // relevant information and give user option to wait for connection to be restored
        // or close application

        public void Timer_Tick(object sender, EventArgs e)
        {
            // Reads the status from CalbeBex.ZENTERIOMain.vmgGetLicenseServerStatus and refreshes
            // IsPTS, then acts only when the status differs from licServerStat. The switch picks
            // the title, the text and the dialog height for each status. Codes not listed keep
            // empty text and the default height of 100.
            string msg = "";
            string msgTitle = "";
            int viewheight = 100;

            // Get current license server status
            long curLicServerStat = CalbeBex.ZENTERIOMain.vmgGetLicenseServerStatus();
            // Refreshed on every tick, even when nothing else happens. For status 0 it selects
            // which reconnect wording is used.
            fswFlaresim.IsPTS = fswFlaresim.CheckIsPTSEnvironment();

            // We don't really need to execute anything if status hasn't changed
            if (curLicServerStat == licServerStat)
                return;
            else
                licServerStat = curLicServerStat;

            // Example: a tick reading -1 after 0 stores -1 and shows the reconnect notice. A later
            // tick still reading -1 returns early, and a subsequent 0 shows the restored message.
            switch (curLicServerStat)
            {

                // Subscription Change
                case -200:
                    msgTitle = "DELFI Subscription Change";
                    msg = "The DELFI subscription has changed. A Flaresim restart is" +
                        "\nrequired to reevaluate the licenses available.";
                    break;
                // Session expired
                case -300:
                    msgTitle = "DELFI Session Expired";
                    msg = "Your DELFI session has expired. Flaresim cannot continue" + "\n" +
                        "without an active session.";
                    break;
                // Webservices unreachable
                case -100:
                    // The longer webservice text needs a taller dialog: 170 instead of the default
                    // 100; status -1 uses 120.
                    viewheight = 170;
                    msgTitle = "Unable to connect to DELFI webservices";
                    msg = "Flaresim was unable to connect to DELFI web services to\n" +
                        "verify the license. As a result, the application will be blocked.\n\n" +
                        "Please choose how you'd like to proceed:\n" +
                        "- Keep this window open to wait for the DELFI webservices\n" +
                        "  connection to be reestablished.\n" +
                        "- Save current case and Exit Flaresim\n" +
                        "- Exit Flaresim without saving";
                    break;
                // Waiting to reconnect
                case -1:
                    viewheight = 120;
                    msgTitle = "Connection to license server temporarily lost";
                    msg = "Flaresim has lost connection to the license server and will" + "\n" +
                        "attempt to reconnect automatically." + "\n" + "\n" +
                        "Please check the license server status and/or prepare your" + "\n" +
                        "case for saving to avoid potential data loss.";
                    break;
                // Timed out
                case -2:
                    msgTitle = "Connection to license server lost";
                    msg = "Flaresim was unable to connect to the license server to" + "\n" +
                        "verify the licnse. Flaresim will shut down.";
                    break;
                // Reconnected
                case 0:

                    if (fswFlaresim.IsPTS)
                    {
                        msgTitle = "Connect to DELFI webservices";
                        msg = "Flaresim has successfully reconnected to DELFI webservices" + "\n" +
                            "and verified the licenses.\nYou may now continue using the application.";
                    }
                    else
                    {
                        msgTitle = "Connection to license server restored";
                        msg = "Flaresim has successfully reconnected to the license server.\n\nLicense verification is complete. You may continue working.";
                    }
                    break;
                default:
                    break;
            }

            // The previous dialog is normally already disposed by its using block; this disposes
            // only one that is still alive.
            if ((vQ != null) && !vQ.IsDisposed)
                vQ.Dispose();

            // Status codes fall into two groups. Informational ones (0 and -1) show a
            // single-button notice. Critical ones (-2, -100, -200 and -300) offer Exit or Save and
            // Exit. A code in neither group builds the dialog but never shows it.
            long[] licConnError = { 0, -1 };
            long[] criticalError = { -2, -100, -200, -300 };

            // The using block disposes the dialog on every return path. Afterwards vQ still refers
            // to the disposed instance until the next change.
            using (vQ = new viewQuestion(msgTitle, msg))
            {
                vQ.HideInputField();
                vQ.SetDlgHeight(viewheight);
                // Without the control box the dialog has no title-bar close button, so the user
                // must answer with its buttons.
                vQ.ControlBox = false;

                if (licConnError.Contains(curLicServerStat))
                {
                    vQ.HideCancelBtn();
                    // Modal: the tick blocks here until the notice is dismissed.
                    vQ.ShowDialog();
                    return;
                }

                if(criticalError.Contains(curLicServerStat))
                {
                    // OK comes back as Exit and Cancel as Save and Exit.
                    vQ.SetOKBtnText("Exit");
                    vQ.SetCancelBtnText("Save and Exit");
                    DialogResult result = vQ.ShowDialog();

                    // Nothing further happens unless GetBtnClick reports true, and the result must
                    // then be OK or Cancel.
                    if (!vQ.GetBtnClick())
                        return;

                    if ((result != DialogResult.OK && result != DialogResult.Cancel))
                        return;

                    // Only the active viewCase is handled: on Save and Exit it goes through
                    // SaveAs, and then it is marked not dirty. Other open cases are not touched
                    // here. With no active case, the window closes directly.
                    System.Windows.Forms.Form child = this.ActiveMdiChild;
                    if (child != null && (child.GetType() == System.Type.GetType("Flaresim.viewCase")))
                    {
                        if(result == DialogResult.Cancel)
                        {
                            viewCase activeViewCase = (viewCase)child;
                            activeViewCase.SaveAs();
                        }
                        // Mark current case as not dirty to avoid checking saved and nonsaved cases
                        viewCase mdichild = (viewCase)child;
                        mdichild.ObjectOwner.IsDirty = false;
                    }
                    // Close still runs FormClosing, so fswFlaresim.Closing can keep the
                    // application open.
                    this.Close();
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewFlaresimMain));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemSaveZip = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPrinterSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPageSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemGraphicReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFilesSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.recentFile1 = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile2 = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile3 = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile4 = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile5 = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangeIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualExampleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.HistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuRadLimits = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuTDULimits = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnNewCase = new System.Windows.Forms.ToolStripButton();
            this.tsbtnOpenFile = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSaveAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbtnGraphicReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnPreferences = new System.Windows.Forms.ToolStripButton();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.psdPageSettings = new System.Windows.Forms.PageSetupDialog();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.hlpFile.SetHelpKeyword(this.menuStrip, "1140");
            this.hlpFile.SetHelpNavigator(this.menuStrip, System.Windows.Forms.HelpNavigator.TopicId);
            this.menuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.windowsMenu,
            this.helpMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.MdiWindowListItem = this.windowsMenu;
            this.menuStrip.Name = "menuStrip";
            this.hlpFile.SetShowHelp(this.menuStrip, true);
            this.menuStrip.Size = new System.Drawing.Size(644, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "MenuStrip";
            this.menuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip_ItemClicked);
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewFile,
            this.mnuOpenFile,
            this.mnuItemSave,
            this.mnuItemSaveAs,
            this.mnuItemSaveAll,
            this.mnuItemSaveZip,
            this.mnuItemClose,
            this.toolStripSeparator4,
            this.mnuItemPrint,
            this.mnuPrinterSelect,
            this.mnuPageSettings,
            this.mnuItemGraphicReport,
            this.toolStripSeparator5,
            this.mnuItemPreferences,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem,
            this.recentFilesSeparator,
            this.recentFile1,
            this.recentFile2,
            this.recentFile3,
            this.recentFile4,
            this.recentFile5});
            this.fileMenu.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(37, 20);
            this.fileMenu.Text = "&File";
            this.fileMenu.Click += new System.EventHandler(this.fileMenu_Click);
            // 
            // mnuNewFile
            // 
            this.mnuNewFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuNewFile.Image")));
            this.mnuNewFile.ImageTransparentColor = System.Drawing.Color.Black;
            this.mnuNewFile.Name = "mnuNewFile";
            this.mnuNewFile.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.mnuNewFile.Size = new System.Drawing.Size(231, 26);
            this.mnuNewFile.Text = "&New";
            this.mnuNewFile.Click += new System.EventHandler(this.NewCase);
            // 
            // mnuOpenFile
            // 
            this.mnuOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuOpenFile.Image")));
            this.mnuOpenFile.ImageTransparentColor = System.Drawing.Color.Black;
            this.mnuOpenFile.Name = "mnuOpenFile";
            this.mnuOpenFile.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.mnuOpenFile.Size = new System.Drawing.Size(231, 26);
            this.mnuOpenFile.Text = "&Open";
            this.mnuOpenFile.Click += new System.EventHandler(this.OpenFile);
            // 
            // mnuItemSave
            // 
            this.mnuItemSave.Image = global::Flaresim.Properties.Resources.Save;
            this.mnuItemSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuItemSave.Name = "mnuItemSave";
            this.mnuItemSave.Size = new System.Drawing.Size(231, 26);
            this.mnuItemSave.Text = "&Save Case";
            this.mnuItemSave.Click += new System.EventHandler(this.SaveCase_Click);
            // 
            // mnuItemSaveAs
            // 
            this.mnuItemSaveAs.Image = global::Flaresim.Properties.Resources.SaveAs;
            this.mnuItemSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuItemSaveAs.Name = "mnuItemSaveAs";
            this.mnuItemSaveAs.Size = new System.Drawing.Size(231, 26);
            this.mnuItemSaveAs.Text = "Save As";
            this.mnuItemSaveAs.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // mnuItemSaveAll
            // 
            this.mnuItemSaveAll.Image = global::Flaresim.Properties.Resources.SaveAll;
            this.mnuItemSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuItemSaveAll.Name = "mnuItemSaveAll";
            this.mnuItemSaveAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.mnuItemSaveAll.Size = new System.Drawing.Size(231, 26);
            this.mnuItemSaveAll.Text = "Save &All";
            this.mnuItemSaveAll.Click += new System.EventHandler(this.SaveAll_Click);
            // 
            // mnuItemSaveZip
            // 
            this.mnuItemSaveZip.Name = "mnuItemSaveZip";
            this.mnuItemSaveZip.Size = new System.Drawing.Size(231, 26);
            this.mnuItemSaveZip.Text = "Save &Zip File For Email";
            this.mnuItemSaveZip.Click += new System.EventHandler(this.SaveCaseZip_Click);
            // 
            // mnuItemClose
            // 
            this.mnuItemClose.Name = "mnuItemClose";
            this.mnuItemClose.Size = new System.Drawing.Size(231, 26);
            this.mnuItemClose.Text = "Close Case";
            this.mnuItemClose.Click += new System.EventHandler(this.mnuItemClose_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(228, 6);
            // 
            // mnuItemPrint
            // 
            this.mnuItemPrint.Image = global::Flaresim.Properties.Resources.Print;
            this.mnuItemPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuItemPrint.Name = "mnuItemPrint";
            this.mnuItemPrint.Size = new System.Drawing.Size(231, 26);
            this.mnuItemPrint.Text = "Print Report";
            this.mnuItemPrint.Click += new System.EventHandler(this.Print_Click);
            // 
            // mnuPrinterSelect
            // 
            this.mnuPrinterSelect.Image = ((System.Drawing.Image)(resources.GetObject("mnuPrinterSelect.Image")));
            this.mnuPrinterSelect.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuPrinterSelect.Name = "mnuPrinterSelect";
            this.mnuPrinterSelect.Size = new System.Drawing.Size(231, 26);
            this.mnuPrinterSelect.Text = "Select Graphic Report Printer";
            this.mnuPrinterSelect.Click += new System.EventHandler(this.mnuPrinterSelect_Click);
            // 
            // mnuPageSettings
            // 
            this.mnuPageSettings.Image = global::Flaresim.Properties.Resources.PrintSetup;
            this.mnuPageSettings.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuPageSettings.Name = "mnuPageSettings";
            this.mnuPageSettings.Size = new System.Drawing.Size(231, 26);
            this.mnuPageSettings.Text = "Graphic Report Page Settings";
            this.mnuPageSettings.Click += new System.EventHandler(this.mnuPageSettings_Click);
            // 
            // mnuItemGraphicReport
            // 
            this.mnuItemGraphicReport.Image = global::Flaresim.Properties.Resources.Graph;
            this.mnuItemGraphicReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuItemGraphicReport.Name = "mnuItemGraphicReport";
            this.mnuItemGraphicReport.Size = new System.Drawing.Size(231, 26);
            this.mnuItemGraphicReport.Text = "Print Graphic Report";
            this.mnuItemGraphicReport.Click += new System.EventHandler(this.GraphicReport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(228, 6);
            // 
            // mnuItemPreferences
            // 
            this.mnuItemPreferences.Image = global::Flaresim.Properties.Resources.Properties;
            this.mnuItemPreferences.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuItemPreferences.Name = "mnuItemPreferences";
            this.mnuItemPreferences.Size = new System.Drawing.Size(231, 26);
            this.mnuItemPreferences.Text = "Preferences";
            this.mnuItemPreferences.Click += new System.EventHandler(this.Preferences_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(228, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(231, 26);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolsStripMenuItem_Click);
            // 
            // recentFilesSeparator
            // 
            this.recentFilesSeparator.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.recentFilesSeparator.Name = "recentFilesSeparator";
            this.recentFilesSeparator.Size = new System.Drawing.Size(228, 6);
            // 
            // recentFile1
            // 
            this.recentFile1.Name = "recentFile1";
            this.recentFile1.Size = new System.Drawing.Size(231, 26);
            this.recentFile1.Text = "Recent File 1";
            this.recentFile1.Click += new System.EventHandler(this.recentFile_Click);
            // 
            // recentFile2
            // 
            this.recentFile2.Name = "recentFile2";
            this.recentFile2.Size = new System.Drawing.Size(231, 26);
            this.recentFile2.Text = "Recent File 2";
            this.recentFile2.Click += new System.EventHandler(this.recentFile_Click);
            // 
            // recentFile3
            // 
            this.recentFile3.Name = "recentFile3";
            this.recentFile3.Size = new System.Drawing.Size(231, 26);
            this.recentFile3.Text = "Recent File 3";
            this.recentFile3.Click += new System.EventHandler(this.recentFile_Click);
            // 
            // recentFile4
            // 
            this.recentFile4.Name = "recentFile4";
            this.recentFile4.Size = new System.Drawing.Size(231, 26);
            this.recentFile4.Text = "Recent File 4";
            this.recentFile4.Click += new System.EventHandler(this.recentFile_Click);
            // 
            // recentFile5
            // 
            this.recentFile5.Name = "recentFile5";
            this.recentFile5.Size = new System.Drawing.Size(231, 26);
            this.recentFile5.Text = "Recent File 5";
            this.recentFile5.Click += new System.EventHandler(this.recentFile_Click);
            // 
            // windowsMenu
            // 
            this.windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newWindowToolStripMenuItem,
            this.cascadeToolStripMenuItem,
            this.tileVerticalToolStripMenuItem,
            this.tileHorizontalToolStripMenuItem,
            this.closeAllToolStripMenuItem,
            this.arrangeIconsToolStripMenuItem});
            this.windowsMenu.Name = "windowsMenu";
            this.windowsMenu.Size = new System.Drawing.Size(68, 20);
            this.windowsMenu.Text = "&Windows";
            // 
            // newWindowToolStripMenuItem
            // 
            this.newWindowToolStripMenuItem.Name = "newWindowToolStripMenuItem";
            this.newWindowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newWindowToolStripMenuItem.Text = "&New Window";
            this.newWindowToolStripMenuItem.Click += new System.EventHandler(this.NewCase);
            // 
            // cascadeToolStripMenuItem
            // 
            this.cascadeToolStripMenuItem.Name = "cascadeToolStripMenuItem";
            this.cascadeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.cascadeToolStripMenuItem.Text = "&Cascade";
            this.cascadeToolStripMenuItem.Click += new System.EventHandler(this.CascadeToolStripMenuItem_Click);
            // 
            // tileVerticalToolStripMenuItem
            // 
            this.tileVerticalToolStripMenuItem.Name = "tileVerticalToolStripMenuItem";
            this.tileVerticalToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.tileVerticalToolStripMenuItem.Text = "Tile &Vertical";
            this.tileVerticalToolStripMenuItem.Click += new System.EventHandler(this.TileVerticalToolStripMenuItem_Click);
            // 
            // tileHorizontalToolStripMenuItem
            // 
            this.tileHorizontalToolStripMenuItem.Name = "tileHorizontalToolStripMenuItem";
            this.tileHorizontalToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.tileHorizontalToolStripMenuItem.Text = "Tile &Horizontal";
            this.tileHorizontalToolStripMenuItem.Click += new System.EventHandler(this.TileHorizontalToolStripMenuItem_Click);
            // 
            // closeAllToolStripMenuItem
            // 
            this.closeAllToolStripMenuItem.Name = "closeAllToolStripMenuItem";
            this.closeAllToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.closeAllToolStripMenuItem.Text = "C&lose All";
            this.closeAllToolStripMenuItem.Click += new System.EventHandler(this.CloseAllToolStripMenuItem_Click);
            // 
            // arrangeIconsToolStripMenuItem
            // 
            this.arrangeIconsToolStripMenuItem.Name = "arrangeIconsToolStripMenuItem";
            this.arrangeIconsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.arrangeIconsToolStripMenuItem.Text = "&Arrange Icons";
            this.arrangeIconsToolStripMenuItem.Click += new System.EventHandler(this.ArrangeIconsToolStripMenuItem_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.indexToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.manualExampleToolStripMenuItem,
            this.toolStripSeparator8,
            this.tsmnuRadLimits,
            this.tsmnuTDULimits,
            this.updateToolStripMenuItem,
            this.toolStripSeparator6,
            this.HistoryToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(44, 20);
            this.helpMenu.Text = "&Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.contentsToolStripMenuItem.Text = "&Contents";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("indexToolStripMenuItem.Image")));
            this.indexToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.indexToolStripMenuItem.Text = "&Index";
            this.indexToolStripMenuItem.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("searchToolStripMenuItem.Image")));
            this.searchToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.searchToolStripMenuItem.Text = "&Search";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // manualExampleToolStripMenuItem
            // 
            this.manualExampleToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnOpenFile.Image")));
            this.manualExampleToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.manualExampleToolStripMenuItem.Name = "manualExampleToolStripMenuItem";
            this.manualExampleToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.manualExampleToolStripMenuItem.Text = "&Manual Examples";
            this.manualExampleToolStripMenuItem.ToolTipText = "Manual Examples";
            this.manualExampleToolStripMenuItem.Click += new System.EventHandler(this.manualExampleToolStripMenuItem_Click);
            // 
            // HistoryToolStripMenuItem
            // 
            this.HistoryToolStripMenuItem.Name = "HistoryToolStripMenuItem,";
            this.HistoryToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.HistoryToolStripMenuItem.Text = "&History";
            this.HistoryToolStripMenuItem.ToolTipText = "History";
            this.HistoryToolStripMenuItem.Click += new System.EventHandler(this.HistoryToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(203, 6);
            // 
            // tsmnuRadLimits
            // 
            this.tsmnuRadLimits.Name = "tsmnuRadLimits";
            this.tsmnuRadLimits.Size = new System.Drawing.Size(206, 22);
            this.tsmnuRadLimits.Text = "Radiation Limits Info";
            this.tsmnuRadLimits.Click += new System.EventHandler(this.tsmnuRadLimits_Click);
            // 
            // tsmnuTDULimits
            // 
            this.tsmnuTDULimits.Name = "tsmnuTDULimits";
            this.tsmnuTDULimits.Size = new System.Drawing.Size(206, 22);
            this.tsmnuTDULimits.Text = "Thermal Dose Limits Info";
            this.tsmnuTDULimits.Click += new System.EventHandler(this.tsmnuTDULimits_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.updateToolStripMenuItem.Text = "Check For Updates";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(203, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.about_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 455);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(644, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "StatusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusLabel.Text = "Status";
            // 
            // toolStrip1
            // 
            this.hlpFile.SetHelpKeyword(this.toolStrip1, "1140");
            this.hlpFile.SetHelpNavigator(this.toolStrip1, System.Windows.Forms.HelpNavigator.TopicId);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnNewCase,
            this.tsbtnOpenFile,
            this.tsbtnSave,
            this.tsbtnSaveAs,
            this.tsbtnSaveAll,
            this.toolStripSeparator1,
            this.tsbtnPrint,
            this.tsbtnGraphicReport,
            this.toolStripSeparator3,
            this.tsbtnPreferences});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.hlpFile.SetShowHelp(this.toolStrip1, true);
            this.toolStrip1.Size = new System.Drawing.Size(644, 27);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbtnNewCase
            // 
            this.tsbtnNewCase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnNewCase.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnNewCase.Image")));
            this.tsbtnNewCase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnNewCase.Name = "tsbtnNewCase";
            this.tsbtnNewCase.Size = new System.Drawing.Size(24, 24);
            this.tsbtnNewCase.Text = "&New";
            this.tsbtnNewCase.ToolTipText = "New Case";
            this.tsbtnNewCase.Click += new System.EventHandler(this.NewCase);
            // 
            // tsbtnOpenFile
            // 
            this.tsbtnOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnOpenFile.Image")));
            this.tsbtnOpenFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnOpenFile.Name = "tsbtnOpenFile";
            this.tsbtnOpenFile.Size = new System.Drawing.Size(24, 24);
            this.tsbtnOpenFile.Text = "&Open";
            this.tsbtnOpenFile.ToolTipText = "Open Case";
            this.tsbtnOpenFile.Click += new System.EventHandler(this.OpenFile);
            // 
            // tsbtnSave
            // 
            this.tsbtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSave.Image = global::Flaresim.Properties.Resources.Save;
            this.tsbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSave.Name = "tsbtnSave";
            this.tsbtnSave.Size = new System.Drawing.Size(24, 24);
            this.tsbtnSave.Text = "Save Case";
            this.tsbtnSave.Click += new System.EventHandler(this.SaveCase_Click);
            // 
            // tsbtnSaveAs
            // 
            this.tsbtnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSaveAs.Image = global::Flaresim.Properties.Resources.SaveAs;
            this.tsbtnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSaveAs.Name = "tsbtnSaveAs";
            this.tsbtnSaveAs.Size = new System.Drawing.Size(24, 24);
            this.tsbtnSaveAs.Text = "Save As";
            this.tsbtnSaveAs.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // tsbtnSaveAll
            // 
            this.tsbtnSaveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSaveAll.Image = global::Flaresim.Properties.Resources.SaveAll;
            this.tsbtnSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSaveAll.Name = "tsbtnSaveAll";
            this.tsbtnSaveAll.Size = new System.Drawing.Size(24, 24);
            this.tsbtnSaveAll.Text = "Save All";
            this.tsbtnSaveAll.ToolTipText = "Save All Cases";
            this.tsbtnSaveAll.Click += new System.EventHandler(this.SaveAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbtnPrint
            // 
            this.tsbtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnPrint.Image = global::Flaresim.Properties.Resources.Print;
            this.tsbtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPrint.Name = "tsbtnPrint";
            this.tsbtnPrint.Size = new System.Drawing.Size(24, 24);
            this.tsbtnPrint.Text = "Print";
            this.tsbtnPrint.Click += new System.EventHandler(this.Print_Click);
            // 
            // tsbtnGraphicReport
            // 
            this.tsbtnGraphicReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnGraphicReport.Image = global::Flaresim.Properties.Resources.Graph;
            this.tsbtnGraphicReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnGraphicReport.Name = "tsbtnGraphicReport";
            this.tsbtnGraphicReport.Size = new System.Drawing.Size(24, 24);
            this.tsbtnGraphicReport.Text = "Print Graphic Report";
            this.tsbtnGraphicReport.Click += new System.EventHandler(this.GraphicReport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbtnPreferences
            // 
            this.tsbtnPreferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnPreferences.Image = global::Flaresim.Properties.Resources.Properties;
            this.tsbtnPreferences.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPreferences.Name = "tsbtnPreferences";
            this.tsbtnPreferences.Size = new System.Drawing.Size(24, 24);
            this.tsbtnPreferences.Text = "Preferences";
            this.tsbtnPreferences.Click += new System.EventHandler(this.Preferences_Click);
            // 
            // psdPageSettings
            // 
            this.psdPageSettings.EnableMetric = true;
            // 
            // viewFlaresimMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 477);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.hlpFile.SetHelpKeyword(this, "1000");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "viewFlaresimMain";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Flaresim";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewFlaresimMain_FormClosing);
            this.Load += new System.EventHandler(this.viewFlaresimMain_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
