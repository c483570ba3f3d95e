namespace Flaresim
{
    /// <summary>
    /// Flag and code names passed to and compared with the thermo engine's licence checks at
    /// start-up. The values are plain enumerations; the checks decide.
    /// </summary>
    public enum LicenseFlags
    {
        /// <summary>
        /// These members are passed to the licence checks as their int values, so reordering or
        /// inserting members changes what is sent.
        /// </summary>
        lmFLAGS_RUNZERO
    }

    public enum ErrCode
    {
        lmWILL_EXPIRE,
        DISDATE
    }

    public enum LicenseErr
    {
        lmCHK_EXP,
        lmNORMAL
    }
}
