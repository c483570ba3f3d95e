namespace WixBundleUI
{
    using System.Data;
    using System.Threading;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// What the window and its pages use of BundleMain.
    /// </summary>
    public interface IBundleMain
    {
        Engine engine { get; }

        /// <summary>
        /// Pages set it under their own names for states (see States). Each of those names is an
        /// alias of one of the plain values.
        /// </summary>
        States BundleState { get; set; }

        /// <summary>Released by a page once the user has answered a retry or files-in-use question.</summary>
        Semaphore BundleSemaphore { get; }

        RebootPage DoAReboot { get; set; }

        /// <summary>Set by the window once it is shown; detection waits for it.</summary>
        bool SetupOk { get; set; }

        string CheckForAvailableSpace(string requestedInstallDirectory);

        DataTable GetAbsentPackagesTable();

        void UpdateAbsentPresentPackage(string packageId, bool present, long cachedSize, long installedSize);

        string SetDesktopShortcut(bool createShortcut);

        void AddRestartTask();

        void RemoveRestartTask();
    }
}
