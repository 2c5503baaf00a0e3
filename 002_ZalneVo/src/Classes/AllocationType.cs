namespace ZalneVo.Classes
{
    #region Using
    #endregion

    /// <summary>
    /// Enumerates the two types of allocations used throughout the application.
    /// </summary>
    public enum AllocationType
    {
        /// <summary>
        /// Decides which key ReceiptTransaction uses to replace allocations: booking number for
        /// rent, AddCostId for additional costs.
        /// </summary>
        RentAllocation,
        AddCostAllocation,
    }
}
