namespace CaldeZo.Models
{
    /// <summary>
    /// Unknown is zero, so it is the default value of any unassigned field of this type.
    /// </summary>
    public enum EnumXeroCashupTransactionType
    {
        Unknown,
        DepositPaid,
        DepositApplied,
        DepositFullRefund,
        DepositFullForfeit,
        DepositPartialRefund,
        DepositInterest,
        UnallocatedFundsReceived,
        BookingAllocationReceipt,
        SupplierPaymentNoCashup,
        CommissionImportNoCashup,
        CommissionReverseNoCashup,
        NegativeReceipt,
        CashCustomerPayout,
        CashSupplierPayout,
        CashSales
    }
}
