/*
 * Maintenance page offering a help-content checkbox bound to the engine's numeric variable
 * "InstallDocs". On load, the checkbox is styled and first seeded from the license page's
 * checkbox. That state is then replaced by the engine variable when it exists, where 1 means
 * checked. The checkbox is hidden when the string variable "InstallDocsVisible" exists and is not
 * "True". Each toggle writes 1 or 0 back to "InstallDocs". The command button switches the bundle
 * to UpdateSoft, primes the progress and success texts, shows the progress page and then has the
 * engine plan a Modify action. HideDocs and HideIxConnector run their work on the UI thread
 * through Dispatcher.Invoke.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleInterface;
using WixBundleUI;
using WixBundleWpfV2.CustomControls;

namespace WixBundleWpfV2.Pages {
    /// <summary>
    /// Interaction logic for PageModify.xaml
    /// </summary>
    public partial class PageModify : UserControl, IPage {
        public string PageTitle { get; set; }
        public BundleWindow MainWindow { get; set; }
        public VelrorenCheckbox SlbchkInstallDocs = new VelrorenCheckbox();

        private PageModify() {

        }

        public PageModify(BundleWindow mainWindow) {
            InitializeComponent();
            MainWindow = mainWindow;
            this.Loaded += PageModify_Loaded;
        }
        void PageModify_Loaded(object sender, RoutedEventArgs e)
        {
            SlbchkInstallDocs.FontFamily = new FontFamily("Segoe UI");
            SlbchkInstallDocs.Text = "Install the _help content";
            SlbchkInstallDocs.FontSize = 12;
            SlbchkInstallDocs.BorderThickness = new Thickness(1);
            var bc = new BrushConverter();
            SlbchkInstallDocs.FrameColor = (Brush)bc.ConvertFrom("#FF34B2F0");
            SlbchkInstallDocs.Foreground = new SolidColorBrush(Colors.Black);
            // Initial value only; the InstallDocs check below replaces it whenever the engine
            // holds that variable.
            SlbchkInstallDocs.SetCheckedState = MainWindow.pageLicense.velrorenCheckbox.IsChecked;
            chkInstallDocsPresenter.Content = SlbchkInstallDocs;
            chkInstallDocsPresenter.Visibility = Visibility.Visible;

            SlbchkInstallDocs.Checked += SlbchkInstallDocs_Checked;
            SlbchkInstallDocs.UnChecked += SlbchkInstallDocs_UnChecked;

            MainWindow.setActionButtonText("_Modify");
            MainWindow.setOptionButtonText("_Cancel");

            if (MainWindow.Main.engine.NumericVariables.Contains("InstallDocs"))
            {
                // Only an exact 1 counts as checked; 0, 2 or any other number leaves the box
                // unchecked.
                SlbchkInstallDocs.SetCheckedState =
                    MainWindow.Main.engine.NumericVariables["InstallDocs"] ==1 ? true : false;
            }
            HideTheDocs();
        }

        /// <summary>
        /// Returns the first space-separated word with every underscore removed, e.g. "_Modify the
        /// setup" gives "Modify"; text with no space is only stripped, "_Repair" gives "Repair",
        /// and a leading space yields an empty string.
        /// </summary>
        private string getStartRadioText(string text)
        {
            if (!text.Contains(" "))
                return text.Replace("_", "");

            return text.Split(' ')[0].Replace("_", "");
        }
        public bool CommandButton_Click(object sender, RoutedEventArgs e) {
            // The state and the progress and success texts are assigned before the progress page
            // is shown and before Plan starts, so they are in place by the time those pages run.
            MainWindow.Main.BundleState = WixBundleUI.States.UpdateSoft;
            MainWindow.pageProgress.PageTitle = "Modifying...";
            MainWindow.pageSuccess.SetSuccessText("The modification has successfully completed.");
            MainWindow.ShowProgressPage(this, new ShowPageEventArgs());
            MainWindow.Engine.Plan(LaunchAction.Modify);
            return true;
        }
        public bool RetryButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.Close();
            return true;
        }
        #region docs
        private void SlbchkInstallDocs_UnChecked(object sender, EventArgs e)
        {
            // Each toggle writes the engine variable at once, so the engine holds the user's
            // latest choice when planning.
            MainWindow.Main.engine.NumericVariables["InstallDocs"] = 0;
        }
        private void SlbchkInstallDocs_Checked(object sender, EventArgs e)
        {
            MainWindow.Main.engine.NumericVariables["InstallDocs"] = 1;
        }
        private void HideTheDocs()
        {
            // Hides only when the variable exists and differs from "True" ignoring case, so "TRUE"
            // keeps it visible and a missing variable also leaves it shown; Hidden keeps the
            // layout space.
            if (MainWindow.Engine.StringVariables.Contains("InstallDocsVisible") &&
                MainWindow.Engine.StringVariables["InstallDocsVisible"].Equals("True", 
                StringComparison.OrdinalIgnoreCase) == false)
            {
                chkInstallDocsPresenter.Visibility = Visibility.Hidden;
            }
        }

        public void HideDocs(bool hide)
        {
            // Invoke runs synchronously on the UI thread, letting callers on other threads change
            // the control and wait for it.
            Dispatcher.Invoke(new hideModifyDelegate(hidedocs), hide);
        }

        private void hidedocs(bool hide)
        {
            // Collapsed, unlike the Hidden used by HideTheDocs, also gives up the control's layout
            // space.
            chkInstallDocsPresenter.Visibility = hide ? Visibility.Collapsed : Visibility.Visible;
        }
        public void HideIxConnector(bool hide)
        {
            Dispatcher.Invoke(new hideModifyDelegate(hideModify), hide);
        }
        private void hideModify(bool hide)
        {
        }
        #endregion
        /// <summary>
        /// A single delegate type matching the bool-taking helpers, used by both HideDocs and
        /// HideIxConnector.
        /// </summary>
        private delegate void hideModifyDelegate(bool hide);
    }
}
