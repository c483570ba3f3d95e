using System;
using System.Windows;
using System.Windows.Controls;

namespace WixBundleWpfV2.Pages {
    /// <summary>
    /// Installed page
    /// </summary>
    public partial class PageInstalled : UserControl, IPage {
        /// <summary>
        /// Gets or sets PageTitle
        /// </summary>
        public String PageTitle { get; set; }
        /// <summary>
        /// Gets or sets mainWindow
        /// </summary>
        public BundleWindow MainWindow { get; set; }

        /// <summary>
        /// PageInstalled privateconstructor
        /// </summary>
        private PageInstalled() {
        }
        /// <summary>
        /// PageInstalled Constructor
        /// </summary>
        /// <param name="mainWindow">Window that owns this page</param>
        public PageInstalled(BundleWindow mainWindow) {
            InitializeComponent();

            MainWindow = mainWindow;
            Loaded += PageInstalled_Loaded;
        }

        #region interface functions
        /// <summary>
        /// When the Retry button is pressed and is enabled this is called
        /// </summary>
        /// <param name="sender">Object that caused this event</param>
        /// <param name="e">arguments for this event</param>
        /// <returns>true if modified page was shown</returns>
        public bool RetryButton_Click(Object sender, RoutedEventArgs e) {
            // Retry closes the window, as on the other pages.
            MainWindow.Close();
            return true;
        }

        /// <summary>
        /// When the Command/Option button is pressed and is enabled this is called
        /// </summary>
        /// <param name="sender">Object that caused this event</param>
        /// <param name="e">arguments for this event</param>
        /// <returns>true if modified page was shown</returns>
        public bool CommandButton_Click(Object sender, RoutedEventArgs e) {
            // The Command/Option button, labelled Cancel on this page, closes the window.
            MainWindow.Close();
            return true;
        }
        #endregion

        /// <summary>
        /// PageInstalled_Loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void PageInstalled_Loaded(Object sender, RoutedEventArgs e) {
            // No action button is shown here; the user picks an action with the page's own buttons
            // or cancels.
            MainWindow.setActionButtonText(String.Empty);
            MainWindow.setOptionButtonText("_Cancel");
            // PageTitle should be set by HideModifyButton before the page loads, or the header
            // label gets whatever PageTitle held at that point.
            MainWindow.setHeaderLabel(PageTitle);
            MainWindow.canClose = true;
        }

        /// <summary>
        /// Btn uninstall on click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnUninstall_Click(Object sender, RoutedEventArgs e) {
            // The bundle state is set before planning starts, so handlers that run during the
            // uninstall already see it as removed.
            MainWindow.Main.BundleState = WixBundleUI.States.removed;

            // The formatted result is discarded; the call only asks the engine to format the
            // InstallFolder variable.
            MainWindow.Engine.FormatString(MainWindow.Engine.StringVariables["InstallFolder"]);

            // The progress page is shown and the success text set before Plan is called, so both
            // are in place when the engine starts reporting back.
            MainWindow.ShowProgressPage(this, null);

            MainWindow.setActionButtonText("_Cancel");
            MainWindow.setHeaderLabel("Uninstalling...");
            MainWindow.pageSuccess.SetSuccessText("All specified components have been uninstalled.");

            MainWindow.Engine.Plan(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Uninstall);
        }

        /// <summary>
        /// Btn Repair on click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnRepair_Click(Object sender, RoutedEventArgs e) {
            MainWindow.Main.BundleState = WixBundleUI.States.repaired;

            MainWindow.ShowProgressPage(this, null);
            // Unlike uninstall, repair also retitles the progress page.
            MainWindow.pageProgress.PageTitle = "Repairing...";
            MainWindow.setActionButtonText("_Cancel");
            MainWindow.setHeaderLabel("Repairing...");
            MainWindow.pageSuccess.SetSuccessText("All specified components have been repaired.");

            MainWindow.Engine.Plan(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Repair);
        }

        /// <summary>
        /// Btn Modify on click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnModify_Click_1(Object sender, RoutedEventArgs e) {
            MainWindow.ShowPage(MainWindow.pageModify);
        }

        /// <summary>
        /// Hides the modify button
        /// </summary>
        /// <param name="hide">if set to <c>true</c> to hide [hide].</param>
        public void HideModifyButton(Boolean hide) {
            this.PageTitle = (hide) ? "Uninstall or Repair" : "Uninstall, Repair or Modify";
            // PageTitle is set on the calling thread, but the button changes go through the
            // Dispatcher because they must run on the UI thread. Dispatcher.Invoke blocks until
            // they are done.
            Dispatcher.Invoke(new BoolDelegate(this.hideModifyButton), new Object[] { hide });
        }
        private delegate void BoolDelegate(Boolean hide);
        private void hideModifyButton(Boolean hide) {
            if (hide) {
                this.btnModify.Visibility = Visibility.Collapsed;
                // With Modify collapsed, the two remaining buttons keep an 11 unit margin on their
                // inner sides so they stay apart. The else branch restores the 5 unit margins used
                // in the XAML.
                this.btnUninstall.Margin = new Thickness(0, 0, 11, 0);
                this.btnRepair.Margin = new Thickness(11, 0, 0, 0);
            }
            else {
                this.btnModify.Visibility = Visibility.Visible;
                this.btnUninstall.Margin = new Thickness(0, 0, 5, 0);
                this.btnRepair.Margin = new Thickness(5, 0, 5, 0);
            }
        }
    }
}
