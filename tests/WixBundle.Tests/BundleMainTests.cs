using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BundleHost;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WixBundleUI;
using WixBundleWpfV2;
using Xunit;

namespace WixBundle.Tests
{
    /// <summary>
    /// The rules BundleMain decides, run by the example host's engine over the example bundle's packages
    /// (BootstrapperApplicationData.xml; version 2.0.0.0; a 64-bit operating system is assumed).
    /// </summary>
    public class BundleMainTests
    {
        /// <summary>
        /// The exit code the engine returns when the bundle stops the install, as in the equal and
        /// higher cases below.
        /// </summary>
        private const int UserExit = unchecked((int)0x80070642);

        [Theory]
        [InlineData("1.0.0.0", 0, "Operation request: Major upgrade")]
        [InlineData("2.0.0.0", UserExit, "Operation request: None (already installed)")]
        [InlineData("3.0.0.0", UserExit, "Operation request: Downgrade")]
        public void RelatedBundleOfLowerEqualHigherVersionIsUpgradedOrStopsTheInstall(string relatedVersion, int exitCode, string decision)
        {
            HostEngine engine = new HostEngine(null);
            // Compared with this bundle's own version, 2.0.0.0.
            engine.RelatedBundleVersion = new Version(relatedVersion);

            Assert.Equal(exitCode, engine.Run(LaunchAction.Install, Display.None));
            Assert.Contains("[Standard] " + decision, engine.LogLines);
            // Application.msi is planned only when the install goes ahead.
            Assert.Equal(exitCode == 0, Planned(engine).ContainsKey("Application.msi"));
        }

        [Theory]
        [InlineData("1.0.0.0", 0)]
        [InlineData("0.9.0.0", 1602)]
        public void UpgradeIsBlockedOnlyBelowBlockUpgradeLowerThan(string relatedVersion, int exitCode)
        {
            HostEngine engine = new HostEngine(null);
            engine.SetVariable("BlockUpgradeLowerThan", "1.0.0.0");
            engine.RelatedBundleVersion = new Version(relatedVersion);

            Assert.Equal(exitCode, engine.Run(LaunchAction.Install, Display.None));
        }

        [Theory]
        [InlineData(LaunchAction.Install, "x64", 1, "SdiDriver32=None SdiDriver64=Install ApplicationHelp.msi=Install")]
        [InlineData(LaunchAction.Install, "x86", 0, "SdiDriver32=None SdiDriver64=Install ApplicationHelp.msi=None")]
        [InlineData(LaunchAction.Uninstall, "x64", 1, "SdiDriver32=Uninstall SdiDriver64=Uninstall ApplicationHelp.msi=Uninstall")]
        [InlineData(LaunchAction.Modify, "x64", 1, "SdiDriver32=Uninstall SdiDriver64=None ApplicationHelp.msi=Repair")]
        [InlineData(LaunchAction.Repair, "x64", 0, "SdiDriver32=Uninstall SdiDriver64=None ApplicationHelp.msi=Uninstall")]
        public void DriverFollowsBitnessAndHelpFollowsInstallDocs(LaunchAction action, string platform, long installDocs, string expected)
        {
            HostEngine engine = new HostEngine(null);
            // Even "x86" plans SdiDriver64, as a 64-bit operating system is assumed; InstallDocs
            // alone decides ApplicationHelp.msi.
            engine.SetVariable("InstallerPlatform", platform);
            engine.SetVariable("InstallDocs", installDocs);

            Assert.Equal(0, engine.Run(action, Display.None));
            Dictionary<string, string> planned = Planned(engine);
            Assert.Equal(expected, string.Join(" ", new[] { "SdiDriver32", "SdiDriver64", "ApplicationHelp.msi" }.Select(p => p + "=" + planned[p])));
        }

        /// <summary>
        /// Uninstall keeps only the first two terms of the cache total and needs nothing in the
        /// install folder.
        /// </summary>
        [Theory]
        [InlineData(LaunchAction.Install, 69999448L + 7194312 + 2097152 + 2621440 + 104857600 + 52428800, 4194304L + 5242880 + 314572800 + 104857600)]
        [InlineData(LaunchAction.Uninstall, 69999448L + 7194312, 0L)]
        public void DiskSpaceCountsThePackagesNotYetPresent(LaunchAction action, long cacheSpace, long installFolderSpace)
        {
            HostEngine engine = new HostEngine(null);
            Assert.Equal(0, engine.Run(action, Display.None));
            BundleMain bundle = (BundleMain)engine.Application;

            // Relative paths and the bare root are both refused.
            Assert.Equal("Not a valid drive path", bundle.CheckForAvailableSpace("relative/folder"));
            Assert.Equal("Not a valid drive path", bundle.CheckForAvailableSpace("/"));

            // The package cache and the install folder ([TempFolder]ExampleBundle) are both on "/" here.
            Dictionary<string, long> drives = new Dictionary<string, long> { { "/", 0 } };
            // Both methods subtract from the drive's entry, so starting it at 0 leaves minus the
            // space needed.
            bundle.SubtractDiskSpaceAppCache(drives);
            Assert.Equal(-cacheSpace, drives["/"]);
            // The entry is reset so the install folder's need is counted on its own.
            drives["/"] = 0;
            bundle.SubtractDiskSpaceInstalledFolder(drives);
            Assert.Equal(-installFolderSpace, drives["/"]);
        }

        [Theory]
        [InlineData(1618, "Another installation is already in progress. Complete that installation before proceeding with this install.", 0)]
        [InlineData(1603, null, unchecked((int)0x80070643))]
        public async Task ErrorWithAKnownCodeAsksTheUserOthersAbort(int errorCode, string message, int exitCode)
        {
            HostEngine engine = new HostEngine(null);
            engine.SetVariable("Privileged", 1L);
            engine.FailPackage("Application.msi", errorCode, 1);
            // Run blocks until the window closes, so it runs on another thread while the test
            // drives the window.
            Task<int> run = Task.Run(() => engine.Run(LaunchAction.Install, Display.Full));
            BundleWindow window = WaitForWindow(engine);

            // The user goes through the pages and presses Install, which plans the install.
            WaitFor(window, "ShowPages(False)");
            // This plans the install as the Install button would.
            engine.Plan(LaunchAction.Install);
            if (message != null)
            {
                // ... and Retry on the error page.
                WaitFor(window, "ShowErrorRetryPage(" + message + ")");
                window.BundleResult = Result.Retry;
                // The bundle waits on this semaphore for the user's answer; releasing it hands
                // over Retry.
                window.Main.BundleSemaphore.Release();
            }

            // The first argument is True only on success.
            WaitFor(window, "ShowDonePage(" + (exitCode == 0) + ",");
            // Closing the window lets Run return its exit code.
            window.Close();
            Assert.Equal(exitCode, await run);
            // Asked is filled from the bundle's thread, so it is read under its lock.
            lock (window.Asked)
            {
                Assert.Equal(message != null, window.Asked.Any(a => a.StartsWith("ShowErrorRetryPage(", StringComparison.Ordinal)));
            }
        }

        /// <summary>Package id to planned execute action, from the engine's log.</summary>
        private static Dictionary<string, string> Planned(HostEngine engine)
        {
            // Takes the execute action from each "planned package" log line; lines that do not
            // match are ignored.
            return engine.LogLines.Select(l => Regex.Match(l, @"^engine: planned package (\S+): .*, execute (\w+)$")).Where(m => m.Success)
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        }

        private static BundleWindow WaitForWindow(HostEngine engine)
        {
            FieldInfo field = typeof(BundleMain).GetField("_bundleWindow", BindingFlags.NonPublic | BindingFlags.Instance);
            // Polls for up to 600 × 100 ms = 60 s.
            for (int i = 0; i < 600; i++)
            {
                // Application stays null until the engine creates it, and the window counts only
                // once its Main is set.
                BundleWindow window = (engine.Application == null) ? null : field.GetValue(engine.Application) as BundleWindow;
                if ((window != null) && (window.Main != null))
                {
                    return window;
                }

                Thread.Sleep(100);
            }

            throw new TimeoutException("The bundle created no window.");
        }

        private static void WaitFor(BundleWindow window, string asked)
        {
            for (int i = 0; i < 600; i++)
            {
                lock (window.Asked)
                {
                    if (window.Asked.Any(a => a.StartsWith(asked, StringComparison.Ordinal)))
                    {
                        return;
                    }
                }

                Thread.Sleep(100);
            }

            throw new TimeoutException("The bundle did not ask the window for " + asked);
        }
    }
}
