namespace WixBundleMain.Devices {
    using System;

    /// <summary>
    /// Matches the bundle's installer platform ("x86" or "x64", the InstallerPlatform variable) with the bitness
    /// of the running operating system.
    /// </summary>
    public static class OperatingSystem {
        /// <summary>
        /// Each check matches "x86" or "x64" without regard to case. Any other platform value, null
        /// or empty makes all four checks false.
        /// </summary>
        public static bool Is64InstallerOn32BitOs(string installerPlatform) {
            return Is64BitInstaller(installerPlatform) && !Environment.Is64BitOperatingSystem;
        }

        public static bool Is32BitInstallerOn32BitOS(string installerPlatform) {
            return Is32BitInstaller(installerPlatform) && !Environment.Is64BitOperatingSystem;
        }

        public static bool Is32BitInstallerOn64BitOS(string installerPlatform) {
            return Is32BitInstaller(installerPlatform) && Environment.Is64BitOperatingSystem;
        }

        public static bool Is64BitInstallerOn64BitOS(string installerPlatform) {
            return Is64BitInstaller(installerPlatform) && Environment.Is64BitOperatingSystem;
        }

        private static bool Is32BitInstaller(string installerPlatform) {
            // The literal comes first, so a null platform gives false instead of throwing.
            return "x86".Equals(installerPlatform, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Is64BitInstaller(string installerPlatform) {
            return "x64".Equals(installerPlatform, StringComparison.OrdinalIgnoreCase);
        }
    }
}
