namespace WixBundleUI.Taskbar
{
    /// <summary>
    /// Progress states of a taskbar button; the values are those of the taskbar's own flags (tagTBPFLAG).
    /// </summary>
    public enum TaskbarProgressBarStates
    {
        NoProgress = 0,
        /// <summary>
        /// Each non-zero state is its own bit; renumbering breaks the match with the taskbar flags.
        /// </summary>
        Indeterminate = 1,
        Normal = 2,
        Error = 4,
        Paused = 8
    }
}
