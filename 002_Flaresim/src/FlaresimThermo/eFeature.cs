namespace Flaresim.FlaresimThermo.vmg.thermo
{
    /// <summary>
    /// Licensed feature names passed to the thermo engine's licence check.
    /// </summary>
    public enum eFeature
    {
        /// <summary>
        /// This is the sole member, so it is also the default value, zero.
        /// </summary>
        FeatureFlaresimManager
    }
}
