// Stand-in for the installer's WPF window (WixBundleWpfV2.BundleWindow of part 005) on this machine, where WPF cannot
// load: the same type in an assembly of the same name, put in the example host's folder only. It shows nothing; it
// records what the bundle asks of it (Asked, and the engine's log). ShowWindow sets SetupOk as the window does once it
// is shown and returns when Close is called; Canceled and BundleResult are set by whoever plays the user.
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleInterface;
using WixBundleUI;

namespace WixBundleWpfV2
{
    public class BundleWindow : IMainWindow
    {
        public readonly List<string> Asked = new List<string>();
        private readonly ManualResetEvent closed = new ManualResetEvent(false);

        public BundleWindow(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public IBundleMain Main { get; set; }

        public bool Canceled { get; set; }

        public Result BundleResult { get; set; }

        public void SetWindowTitle(string title) { this.Record("SetWindowTitle", title); }

        public void ShowWindow()
        {
            this.Record("ShowWindow");
            this.Main.SetupOk = true;
            this.closed.WaitOne();
        }

        public void Close()
        {
            this.Record("Close");
            this.closed.Set();
        }

        public void ShowStartupPage() { this.Record("ShowStartupPage"); }

        public void ShowPages(bool installed) { this.Record("ShowPages", installed); }

        public void PageHaltInstaller(string message) { this.Record("PageHaltInstaller", message); }

        public void PageWarningButContinue(bool installed, string message) { this.Record("PageWarningButContinue", installed, message); }

        public void PageFailedSetPageTitle(string title) { this.Record("PageFailedSetPageTitle", title); }

        public void PageFailedSetDialogText(string text) { this.Record("PageFailedSetDialogText", text); }

        public void ShowFailedPage(object sender, ShowPageEventArgs e, IList<string> logFiles, string lastError) { this.Record("ShowFailedPage", lastError); }

        public void SetUpgradeUISequence() { this.Record("SetUpgradeUISequence"); }

        public void ShowUpgradePage(string versionText, string errorText, bool isError) { this.Record("ShowUpgradePage", versionText, errorText, isError); }

        public void ShowFilesInUsePage(object sender, ShowPageEventArgs e) { this.Record("ShowFilesInUsePage"); }

        public void PageFileInUseSetErrorMessage(string message) { this.Record("PageFileInUseSetErrorMessage", message); }

        public void ShowProgressPage(object sender, ShowPageEventArgs e) { this.Record("ShowProgressPage"); }

        public void ShowProgressMessage(string message) { this.Record("ShowProgressMessage", message); }

        public void SetProgressBar(int percent) { this.Record("SetProgressBar", percent); }

        public void ShowErrorRetryPage(string message) { this.Record("ShowErrorRetryPage", message); }

        public void ShowRebootPage(object sender, ShowPageEventArgs e) { this.Record("ShowRebootPage"); }

        public void ShowRebootLaterPage(object sender, ShowPageEventArgs e) { this.Record("ShowRebootLaterPage", e == null ? null : e.Tag); }

        public void ShowDonePage(bool succeeded, IList<string> logFiles, string lastError) { this.Record("ShowDonePage", succeeded, lastError); }

        public void setHeaderLabel(string text) { this.Record("setHeaderLabel", text); }

        public void setActionButtonText(string text) { this.Record("setActionButtonText", text); }

        public void setOptionButtonText(string text) { this.Record("setOptionButtonText", text); }

        private void Record(string member, params object[] args)
        {
            string line = member + "(" + string.Join(", ", args) + ")";
            lock (this.Asked)
            {
                this.Asked.Add(line);
            }

            this.Engine.Log(LogLevel.Verbose, string.Format(CultureInfo.InvariantCulture, "Window stand-in: {0}", line));
        }
    }
}
