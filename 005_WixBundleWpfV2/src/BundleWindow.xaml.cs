using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleInterface;
using WixBundleUI;
using WixBundleWpfV2.Pages;

namespace WixBundleWpfV2
{
    /// <summary>
    /// The installer's window: a header, one page at a time and two footer buttons. The action button goes to the
    /// page's CommandButton_Click, the option button to its RetryButton_Click; an empty caption hides a button.
    /// BundleMain creates it by name with the engine and calls it from its own thread and from the engine's
    /// callbacks, so every change goes through the window's dispatcher.
    /// </summary>
    public partial class BundleWindow : Window, IMainWindow
    {
        public PageLicenseTerms pageLicense;
        public PageLicenseOverView pageLisenceOverview;
        public PageSelectLocation pageSelectPath;
        public PageInstalled pageInstalled;
        public PageModify pageModify;
        public PageUpgrade pageUpgrade;
        public PageProgress pageProgress;
        public PageSuccess pageSuccess;
        public PageFailed pageFailed;
        public PageFailedMessage pageFailedMessage;
        public PageFileInUse pageFileInUse;
        public PageReboot pageReboot;
        public PageRebootLater pageRebootLater;
        public PageHelp pageHelp;

        /// <summary>Set by each page: whether the user may close the window now.</summary>
        public bool canClose = true;

        /// <summary>
        /// The page the action and option buttons act on. It is set together with the presenter's
        /// content, so a click always reaches the page on screen.
        /// </summary>
        private IPage currentPage;
        private IPage firstPage;
        /// <summary>
        /// Shown when the current page's CommandButton_Click returns false, leaving the next step
        /// to the window.
        /// </summary>
        private IPage nextPage;
        private bool closeButtonDisabled;
        private bool closingByPage;

        public BundleWindow(Engine engine)
        {
            InitializeComponent();
            this.Engine = engine;
            // Used until the window is loaded and the real scale is known.
            this.DPI = 96.0;
            this.BundleResult = Result.None;

            this.pageLicense = new PageLicenseTerms(this);
            // License.rtf is read from the folder of this assembly, not from the working
            // directory.
            this.pageLicense.LoadRtfDoc(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(BundleWindow).Assembly.Location), "License.rtf"));
            this.pageLisenceOverview = new PageLicenseOverView(this);
            this.pageSelectPath = new PageSelectLocation(this);
            this.pageInstalled = new PageInstalled(this);
            this.pageModify = new PageModify(this);
            this.pageUpgrade = new PageUpgrade(this);
            this.pageProgress = new PageProgress(this);
            this.pageSuccess = new PageSuccess(this);
            this.pageFailed = new PageFailed(this);
            this.pageFailedMessage = new PageFailedMessage(this);
            this.pageFileInUse = new PageFileInUse(this);
            this.pageReboot = new PageReboot(this);
            this.pageRebootLater = new PageRebootLater(this);
            this.pageHelp = new PageHelp(this);

            // The overview's link opens the full terms; Next on either licence page leads to the next page.
            this.pageLisenceOverview.labelLicenseClick.Click += (sender, e) => this.ShowPage(this.pageLicense);
            // The install sequence is the licence overview, then the location page.
            // SetUpgradeUISequence replaces both.
            this.firstPage = this.pageLisenceOverview;
            this.nextPage = this.pageSelectPath;
        }

        public Engine Engine { get; private set; }

        public IBundleMain Main { get; set; }

        public bool Canceled { get; set; }

        public Result BundleResult { get; set; }

        /// <summary>The screen's dots per inch; the pages choose their icons by it.</summary>
        public double DPI { get; private set; }

        #region window

        public void SetWindowTitle(string title)
        {
            this.OnUi(() => this.Title = title);
        }

        public void ShowWindow()
        {
            // ShowDialog blocks the calling thread until the window closes.
            this.ShowDialog();
        }

        /// <summary>Closes the window on a page's request (the reboot pages close it even with the close button disabled).</summary>
        public new void Close()
        {
            this.OnUi(() =>
            {
                // Close raises Closing at once, so the flag is set around base.Close.
                // BundleWindow_Closing reads it and lets this close through. Clearing it
                // afterwards keeps later user closes blocked.
                this.closingByPage = true;
                base.Close();
                this.closingByPage = false;
            });
        }

        public void DisableWndCloseButton(bool disable)
        {
            this.closeButtonDisabled = disable;
        }

        private void BundleWindow_Loaded(object sender, RoutedEventArgs e)
        {
            PresentationSource source = PresentationSource.FromVisual(this);
            if ((source != null) && (source.CompositionTarget != null))
            {
                // M11 is the horizontal scale to device pixels. At 150% scaling it is 1.5, which
                // gives 144 dots per inch.
                this.DPI = 96.0 * source.CompositionTarget.TransformToDevice.M11;
            }

            // Detection waits for this before it shows the first page.
            this.Main.SetupOk = true;
        }

        private void BundleWindow_Closing(object sender, CancelEventArgs e)
        {
            // canClose blocks every close. A disabled close button blocks only closes that were
            // not started through Close().
            if (!this.canClose || (this.closeButtonDisabled && !this.closingByPage))
            {
                e.Cancel = true;
            }
        }

        private void buttonAction_Click(object sender, RoutedEventArgs e)
        {
            // A page returns true when it has handled the click itself.
            if ((this.currentPage != null) && !this.currentPage.CommandButton_Click(sender, e))
            {
                this.ShowPage(this.nextPage);
            }
        }

        private void buttonOption_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentPage != null)
            {
                this.currentPage.RetryButton_Click(sender, e);
            }
        }

        private void OnUi(Action action)
        {
            // On the window's own thread the action runs at once, without going through the
            // dispatcher.
            if (this.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // Invoke waits until the UI thread has run the action, so the caller goes on only
                // after the change is made.
                this.Dispatcher.Invoke(action);
            }
        }

        #endregion

        #region pages

        public void ShowPage(IPage page)
        {
            this.OnUi(() =>
            {
                this.currentPage = page;
                this.pagePresenter.Content = page;
            });
        }

        public void ShowPages(bool installed)
        {
            if (installed)
            {
                // The modify button is shown again each time the installed page comes up.
                this.pageInstalled.HideModifyButton(false);
                this.ShowPage(this.pageInstalled);
            }
            else
            {
                this.ShowPage(this.firstPage);
            }
        }

        public void ShowStartupPage()
        {
            this.ShowPage(this.pageHelp);
        }

        public void PageHaltInstaller(string message)
        {
            this.pageFailed.SetHeaderText("Setup cannot continue");
            this.pageFailed.SetErrorText(message);
            this.setHeaderLabel("Setup Failed");
            this.ShowPage(this.pageFailed);
        }

        public void PageWarningButContinue(bool installed, string message)
        {
            // The message box is modal and Invoke waits for it. The pages therefore appear only
            // after the user dismisses the box.
            this.OnUi(() => MessageBox.Show(this, message, this.Title, MessageBoxButton.OK, MessageBoxImage.Warning));
            this.ShowPages(installed);
        }

        public void PageFailedSetPageTitle(string title)
        {
            this.pageFailed.SetHeaderText(title);
        }

        public void PageFailedSetDialogText(string text)
        {
            this.pageFailed.SetErrorText(text);
        }

        public void ShowFailedPage(object sender, ShowPageEventArgs e, IList<string> logFiles, string lastError)
        {
            this.pageFailed.setErrorLogFileList(logFiles);
            // An empty lastError keeps the text set earlier through PageFailedSetDialogText.
            if (!string.IsNullOrEmpty(lastError))
            {
                this.pageFailed.SetErrorText(lastError);
            }

            this.setHeaderLabel("Setup Failed");
            this.ShowPage(this.pageFailed);
        }

        /// <summary>In an upgrade the upgrade page takes the place of the select-location page.</summary>
        public void SetUpgradeUISequence()
        {
            this.firstPage = this.pageUpgrade;
            // Next also leads to the upgrade page, so a click the page does not handle keeps that
            // page on screen.
            this.nextPage = this.pageUpgrade;
        }

        public void ShowUpgradePage(string versionText, string errorText, bool isError)
        {
            this.pageUpgrade.SetUpgradeText(versionText);
            this.pageUpgrade.SetCriticalStopText(errorText);
            this.setHeaderLabel("Upgrade");
            this.ShowPage(this.pageUpgrade);
            // On an error only Cancel remains.
            this.setActionButtonText(isError ? string.Empty : "_Upgrade");
            this.setOptionButtonText("_Cancel");
        }

        public void ShowFilesInUsePage(object sender, ShowPageEventArgs e)
        {
            this.setHeaderLabel("Files In Use");
            this.ShowPage(this.pageFileInUse);
        }

        public void PageFileInUseSetErrorMessage(string message)
        {
            this.pageFileInUse.SetErrorText(message);
        }

        public void ShowProgressPage(object sender, ShowPageEventArgs e)
        {
            this.ShowPage(this.pageProgress);
        }

        public void ShowProgressMessage(string message)
        {
            this.pageProgress.SetProgressMessage(message);
        }

        public void SetProgressBar(int percent)
        {
            this.pageProgress.setProgressBar(percent);
        }

        public void ShowErrorRetryPage(string message)
        {
            this.pageFailedMessage.SetErrorHeaderText("Error");
            this.pageFailedMessage.SetErrorText(message);
            this.ShowPage(this.pageFailedMessage);
        }

        public void ShowRebootPage(object sender, ShowPageEventArgs e)
        {
            this.pageReboot.SetRebootDialogText("Restart the computer to complete the setup.");
            this.setHeaderLabel("Restart Required");
            this.ShowPage(this.pageReboot);
        }

        /// <summary>
        /// A restart found pending before setup (the event's Tag is set) is followed by setup again at the next log
        /// on; one asked for after setup is not.
        /// </summary>
        public void ShowRebootLaterPage(object sender, ShowPageEventArgs e)
        {
            // A null event counts as a restart asked for after setup.
            bool beforeSetup = (e != null) && (e.Tag != null);
            this.pageRebootLater.AddBundleToScheduler = beforeSetup;
            this.pageRebootLater.SetRebootDialogText(beforeSetup ? "The computer has a pending restart. Restart now; setup starts again when you log on." : "Restart the computer to complete the setup.");
            this.setHeaderLabel("Restart Required");
            this.ShowPage(this.pageRebootLater);
        }

        public void ShowDonePage(bool succeeded, IList<string> logFiles, string lastError)
        {
            if (succeeded)
            {
                this.ShowPage(this.pageSuccess);
            }
            else
            {
                // A failure reuses the failed page, with the window as sender.
                this.ShowFailedPage(this, new ShowPageEventArgs(), logFiles, lastError);
            }
        }

        #endregion

        #region header and buttons

        public void setHeaderLabel(string text)
        {
            this.OnUi(() => this.labelHeader.Content = text);
        }

        public void setActionButtonText(string text)
        {
            this.OnUi(() =>
            {
                this.buttonAction.Content = text;
                // A null or empty caption collapses the button, so it takes no space in the
                // footer.
                this.buttonAction.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
            });
        }

        public void setOptionButtonText(string text)
        {
            this.OnUi(() =>
            {
                this.buttonOption.Content = text;
                this.buttonOption.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
            });
        }

        #endregion
    }
}
