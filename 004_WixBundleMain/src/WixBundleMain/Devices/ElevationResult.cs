namespace WixBundleMain.Devices {
    /// <summary>
    /// What Elevation.CanUserRunInstaller found: go on, go on after a warning, or stop.
    /// </summary>
    public enum ElevationResult {
        Continue,
        /// <summary>
        /// Setup shows the user a warning, then goes on as with Continue.
        /// </summary>
        WarningButContinue,
        HaltInstaller
    }
}
