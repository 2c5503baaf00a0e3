namespace ZalneVo.Classes
{
    #region Using
    #endregion

    /// <summary>
    /// Enumerates the various zalvovia applications.
    /// </summary>
    public enum ZalvoviaApplication
    {
        /// <summary>
        /// Numbering starts at 1 because an active-app ID of 0 means "read it from the registry".
        /// </summary>
        Property = 1,
        Contract,
        Storage,
        Vehicle,
        Equipment,
        Hospitality
    }
}
