namespace ZalneVo.Classes
{
    #region Using
    #endregion

    /// <summary>
    /// Enumerates the two types of additional costs.
    /// </summary>
    public enum AddCostType
    {
        /// <summary>
        /// The stored values are the positions Item = 0 and Remark = 1, so the order must not
        /// change.
        /// </summary>
        Item,
        Remark,
    }
}
