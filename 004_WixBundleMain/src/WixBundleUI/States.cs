namespace WixBundleUI
{
    /// <summary>
    /// The state of the bundle. The pages name some states in their own words: an uninstall started on the
    /// installed page is "removed", a repair "repaired" (the success page calls it "MODIFY": "Repair Successful"),
    /// a modify "UpdateSoft" (the success page's "CHANGE": "Successfully Modified").
    /// </summary>
    public enum States
    {
        None,
        Install,
        Uninstall,
        Modify,
        Repair,
        Upgrade,
        BeingUpgraded,
        Failed,
        /// <summary>
        /// The aliases share values with the plain states. A switch cannot list two names of one
        /// value, and ToString may give either name.
        /// </summary>
        INSTALL = Install,
        UNINSTALL = Uninstall,
        removed = Uninstall,
        MODIFY = Repair,
        repaired = Repair,
        CHANGE = Modify,
        UpdateSoft = Modify
    }

    /// <summary>
    /// Whether the engine restarts the machine at shutdown: Reboot when execution asked for it, AskNow once the
    /// user chose it on a reboot page.
    /// </summary>
    public enum RebootPage
    {
        Nothing,
        Reboot,
        AskNow
    }
}
