/*
 * Lets the user pick an install folder and whether to install help content, then starts an Install
 * plan. On Loaded it fills the folder box from the engine's InstallFolder variable, builds the
 * help checkbox in code and restores its state from the InstallDocs variable. Each change to the
 * folder text and each check of the help box reruns the disk-space check, which shows a message
 * and clears the action button text when the path is invalid or space is short, and restores the
 * Install text otherwise. The other button closes the window.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleInterface;
using WixBundleWpfV2;
using WixBundleWpfV2.CustomControls;

namespace WixBundleWpfV2.Pages
{
    /// <summary>
    /// Interaction logic for PageSelectLocation.xaml
    /// </summary>
    public partial class PageSelectLocation : UserControl, IPage
    {
        /// <summary>
        /// The parameterless constructor is private, so pages can only be built with their owning
        /// window.
        /// </summary>
        private PageSelectLocation()
            : base()
        {
        }
        /// <summary>
        /// Built in code rather than in markup; InitializeCheckBox styles it and places it into
        /// chkInstallDocsPresenter.
        /// </summary>
        public VelrorenCheckbox chkInstallDocs = new VelrorenCheckbox();
        public VelrorenCheckbox chkOptimazation = new VelrorenCheckbox();

        public PageSelectLocation(BundleWindow mainWindow)
        {
            InitializeComponent();
            MainWindow = mainWindow;

            this.Loaded += new RoutedEventHandler(PageSelectLocation_Loaded);
        }

        /// <summary>
        /// Handle Install button press.
        /// </summary>
        public bool CommandButton_Click(object sender, RoutedEventArgs e)
        {
            // The window is switched to the progress page and the buttons relabelled before the
            // engine starts planning the install.
            MainWindow.setOptionButtonText("");
            MainWindow.setHeaderLabel("Installing...");
            MainWindow.ShowProgressPage(this, new ShowPageEventArgs());

            MainWindow.Engine.Log(LogLevel.Standard, "UI: Select location page. Click 'Install'.");
            // Plan the install as default action
            MainWindow.Engine.Plan(LaunchAction.Install);
            return true;
        }

        /// <summary>
        /// Handle Cancel button press.
        /// </summary>
        public bool RetryButton_Click(object sender, RoutedEventArgs e)
        {
            // Close the app.
            MainWindow.Close();
            return true;
        }

        public string PageTitle
        {
            get;
            set;
        }

        public BundleWindow MainWindow
        {
            get;
            set;
        }


        private void PageSelectLocation_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeCheckBox();
            MainWindow.setActionButtonText("_Install");
            
            MainWindow.setOptionButtonText("_Cancel");
            MainWindow.canClose = true;
            // Set the default installation location.
            textInstallLocation.Text = MainWindow.Engine.FormatString(MainWindow.Engine.StringVariables["InstallFolder"] ?? "Not found");
            btnSelectFolder.Height = textInstallLocation.Height;
            // Set DocsCheckbox state
            if (MainWindow.Main.engine.NumericVariables.Contains("InstallDocs")) {
                // SetCheckedState does not raise Checked, so restoring the saved value here does
                // not rerun the package update or the space check.
                chkInstallDocs.SetCheckedState = MainWindow.Main.engine.NumericVariables["InstallDocs"] == 1 ? true : false; ;
            }

            // Runs after the state is restored, so hiding the box leaves the InstallDocs value as
            // restored.
            HideTheDocs();
        }

        private void InitializeCheckBox()
        {
            chkInstallDocs.FontFamily = new FontFamily("Segoe UI");
            chkInstallDocs.Text = "Install the _help content";
            chkInstallDocs.FontSize = 12;
            chkInstallDocs.BorderThickness = new Thickness(1);
            var bc = new BrushConverter();
            chkInstallDocs.FrameColor = (Brush)bc.ConvertFrom("#FF34B2F0");
            chkInstallDocs.Foreground = new SolidColorBrush(Colors.Black);
            // These handlers keep the engine's InstallDocs variable at 1 or 0 as the box is
            // toggled.
            chkInstallDocs.Checked += chkInstallDocs_Checked;
            chkInstallDocs.UnChecked += chkInstallDocs_UnChecked;
            chkInstallDocsPresenter.Content = chkInstallDocs;
            chkInstallDocsPresenter.Visibility = Visibility.Visible;
        }


        void chkInstallDocs_UnChecked(object sender, EventArgs e)
        {
            // Unchecking only clears the variable; the disk-space check is not rerun.
            MainWindow.Main.engine.NumericVariables["InstallDocs"] = 0;
        }

        void chkInstallDocs_Checked(object sender, EventArgs e)
        {
            MainWindow.Main.engine.NumericVariables["InstallDocs"] = 1;
            // Each absent package whose id ends in Help.msi, compared case-insensitively (e.g.
            // "ProductHelp.MSI" matches), is passed to UpdateAbsentPresentPackage with false and
            // its cache and installed sizes parsed from the row, before the space check reruns.
            foreach (System.Data.DataRow row in MainWindow.Main.GetAbsentPackagesTable().Rows)
            {
                if (row["PackageId"].ToString().EndsWith("Help.msi", StringComparison.InvariantCultureIgnoreCase))
                {
                    MainWindow.Main.UpdateAbsentPresentPackage(row["PackageId"].ToString(), false, long.Parse(row["CacheSize"].ToString()), long.Parse(row["InstalledSize"].ToString()));
                }
            }
            this.outOfDiskSpace();
        }

        private void HideTheDocs()
        {
            // Hides only when InstallDocsVisible exists and is not "True" in any letter case; a
            // missing variable leaves the box visible, and Hidden keeps its layout space.
            if (MainWindow.Engine.StringVariables.Contains("InstallDocsVisible") && !MainWindow.Engine.StringVariables["InstallDocsVisible"].Equals("True", StringComparison.OrdinalIgnoreCase))

            {
                chkInstallDocs.Visibility = System.Windows.Visibility.Hidden;

            }

        }

        private void SelectLocation_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            string title = MainWindow.Engine.StringVariables["WindowTitle"];
            // The dialog description is set only for a non-empty WindowTitle, e.g. "App" gives
            // "Install App to:".
            if (!string.IsNullOrEmpty(title))
            {
                folderBrowser.Description = string.Format(CultureInfo.CurrentCulture, "Install {0} to:", title);
            }
            // The box changes only on OK with an existing folder; writing the box raises
            // TextChanged, which reruns the space check.
            if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK && Directory.Exists(folderBrowser.SelectedPath))
            {
                textInstallLocation.Text = folderBrowser.SelectedPath;
            }
        }

        private void outOfDiskSpace()
        {
            bool isFullPath = true;
            // Validate input of install directory.
            try
            {
                // Any exception from Path.GetFullPath, such as for invalid path characters, marks
                // the location invalid; the returned path itself is not used.
                Path.GetFullPath(textInstallLocation.Text);
            }
            catch (Exception)
            {
                isFullPath = false;
            }
            if (!isFullPath)
            {
                // While a message is shown the border sits 5 from the top instead of 20 and the
                // Install text is cleared.
                border.Margin = new Thickness(0, 5, 0, 0);
                OutOfDiskSpaceLabel.Text = "The installation location is invalid.";
                OutOfDiskSpaceLabel.Visibility = Visibility.Visible;
                MainWindow.setActionButtonText(string.Empty);
            }
            else
            {
                // CheckForAvailableSpace returns an error message, or empty when there is no disk
                // error; trimming makes a whitespace-only reply count as no error.
                string messageResult = MainWindow.Main.CheckForAvailableSpace(textInstallLocation.Text).Trim();
                // No error on disk.
                if (string.IsNullOrEmpty(messageResult))
                {
                    border.Margin = new Thickness(0, 20, 0, 0);
                    OutOfDiskSpaceLabel.Text = string.Empty;
                    OutOfDiskSpaceLabel.Visibility = Visibility.Hidden;
                    MainWindow.setActionButtonText("_Install");
                }
                else
                {
                    border.Margin = new Thickness(0, 5, 0, 0);
                    OutOfDiskSpaceLabel.Text = messageResult;
                    OutOfDiskSpaceLabel.Visibility = Visibility.Visible;
                    MainWindow.setActionButtonText(string.Empty);
                }
            }
        }
        private void textInstallLocation_TextChanged(object sender, TextChangedEventArgs e)
        {
            outOfDiskSpace();
        }

        /// <summary>
        /// Strips underscores from the first space-separated word, e.g. "_Install now" gives
        /// "Install" and "Re_pair" gives "Repair".
        /// </summary>
        private string getStartRadioText(string text)
        {
            if (!text.Contains(" "))
            {
                return text.Replace("_", "");
            }
            else
            {
                return text.Split(' ')[0].Replace("_", "");
            }
        }

        /// <summary>
        /// Both handlers pass the box's current IsChecked value, so either one stores whatever the
        /// box now shows.
        /// </summary>
        private void setCreateShortcut(object sender, RoutedEventArgs e)
        {
            MainWindow.Main.SetDesktopShortcut(InstallDesktopShortcut.IsChecked.Value);
        }

        private void unsetCreateShortcut(object sender, RoutedEventArgs e)
        {
            MainWindow.Main.SetDesktopShortcut(InstallDesktopShortcut.IsChecked.Value);
        }

    }
}   
