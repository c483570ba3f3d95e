namespace WixBundleUI
{
    using System.Collections.Generic;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using WixBundleInterface;

    /// <summary>
    /// What BundleMain asks of its window. The window is created by name (CreateWpfUI2) and is called from the
    /// bootstrapper thread and from the engine's callbacks, so it marshals to its own thread where it needs to.
    /// </summary>
    public interface IMainWindow
    {
        IBundleMain Main { get; set; }

        bool Canceled { get; set; }

        Result BundleResult { get; }

        void SetWindowTitle(string title);

        /// <summary>Shows the window and returns when it is closed.</summary>
        void ShowWindow();

        void ShowStartupPage();

        /// <summary>
        /// True shows the installed page. False shows the first page of the install sequence;
        /// SetUpgradeUISequence must run before this call to change it.
        /// </summary>
        void ShowPages(bool installed);

        void PageHaltInstaller(string message);

        void PageWarningButContinue(bool installed, string message);

        void PageFailedSetPageTitle(string title);

        void PageFailedSetDialogText(string text);

        /// <summary>
        /// An empty lastError leaves the text set earlier through PageFailedSetDialogText.
        /// </summary>
        void ShowFailedPage(object sender, ShowPageEventArgs e, IList<string> logFiles, string lastError);

        void SetUpgradeUISequence();

        /// <summary>
        /// With isError the action button is hidden, leaving only Cancel.
        /// </summary>
        void ShowUpgradePage(string versionText, string errorText, bool isError);

        void ShowFilesInUsePage(object sender, ShowPageEventArgs e);

        void PageFileInUseSetErrorMessage(string message);

        void ShowProgressPage(object sender, ShowPageEventArgs e);

        void ShowProgressMessage(string message);

        void SetProgressBar(int percent);

        void ShowErrorRetryPage(string message);

        void ShowRebootPage(object sender, ShowPageEventArgs e);

        void ShowRebootLaterPage(object sender, ShowPageEventArgs e);

        void ShowDonePage(bool succeeded, IList<string> logFiles, string lastError);

        void setHeaderLabel(string text);

        /// <summary>
        /// An empty caption hides the button.
        /// </summary>
        void setActionButtonText(string text);

        void setOptionButtonText(string text);
    }
}
