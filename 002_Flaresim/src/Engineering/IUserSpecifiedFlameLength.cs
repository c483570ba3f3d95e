namespace Flaresim.Engineering
{
    /// <summary>
    /// This interface is for flame length calculation engines that have user supplied flame length options i.e. "F Factor"
    /// </summary>
    public interface IUserSpecifiedFlameLength
    {
        /// <summary>
        /// USer specified multiplication factor (i.e. "F Factor")
        /// </summary>
        double UserMultiplier { get; set; }

        /// <summary>
        /// USer specified multiplication power factor (i.e. "F Factor")
        /// </summary>
        double UserPower { get; set; }

        /// <summary>
        /// Determines whether flame engine uses API method (true) or user entered flame length adjustments (false)
        /// </summary>
        bool CalcUsingAPI { get; set; }
    }
}
