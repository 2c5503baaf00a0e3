namespace CaldeZo.Tables
{
    #region TABLES=====================================
    #region Enums
    #endregion //Enums
    #region Strings
    #endregion //Strings
    #region Tables
    #region cachecontacts
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion cachecontacts
    #region cachecurrencies
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion cachecurrencies
    #region cachegl_accounts
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion cachegl_accounts
    #region cacheinventory_items
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion cacheinventory_items
    #region cachetaxrates
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion cachetaxrates
    #region trans_cashups_xero
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion trans_cashups_xero
    #region xerotenants
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion xerotenants
    #region xerotables
    #region Enums
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion xerotables
    #region xerotablesynclogs
    #region Enums
    /// <summary>
    /// Operations on a sync-log record. Members are numbered from zero in declaration order, so add
    /// new ones at the end. If these numbers are stored, reordering would change what existing
    /// values mean.
    /// </summary>
    public enum EnumXeroTableSyncLogsTableOperation
    {
        SaveNewRecord,
        UpdateExistingRecord,
        UpdateLastSyncInfo,
        UpdateAutoSyncInfo,
    }
    #endregion Enums
    #region Strings
    #endregion Strings
    #endregion xerotablesynclogs
    #endregion //Tables
    #endregion //TABLES
}
