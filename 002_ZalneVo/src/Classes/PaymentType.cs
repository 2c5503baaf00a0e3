namespace ZalneVo.Classes
{
    #region Using
    #endregion

    /// <summary>
    /// Enumerates the various payment types on a receipt.
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// Values after Cash follow by position, so inserting a member shifts every later value.
        /// </summary>
        None = - 1,
        Cash = 0,
        OnAccount,
        InHouse,
        Cheque,
        CreditCard,
        DebitOrder,
        DirectTransfer,
        Voucher,
        Other,
        DepositAllocation,
        DepositTransfer,
        CashDepositFee,
    }
}
