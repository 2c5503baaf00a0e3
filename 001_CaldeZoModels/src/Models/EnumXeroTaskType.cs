namespace CaldeZo.Models
{
    /// <summary>
    /// Numbered from zero by position, so ImportContact is the default of an unset field. New kinds
    /// should be appended.
    /// </summary>
    public enum EnumXeroTaskType
    {
        ImportContact,
        UpdateContact,
        ImportInventoryItem,
        UpdateInventoryItem,
        ImportCustomerInvoice,
        ImportSupplierInvoice,
        ImportCustomerCreditNote,
        ImportSupplierDebitNote,
        /// <summary>
        /// These numbers differ from EnumXeroCacheTable: SyncContactsTable is 8, while Contacts is
        /// 1. Casting between the two enums is therefore wrong.
        /// </summary>
        SyncContactsTable,
        SyncCurrencyTable,
        SyncGLAccountsTable,
        SyncInventoryItemsTable,
        SyncTaxRatesTable,
        SyncTenantsTable,
        ImportDepositPaid,
        ImportDepositApplied,
        ImportDepositFullRefund,
        ImportDepositFullForfeit,
        ImportDepositPartialRefund,
        ImportDepositInterest,
        ImportUnallocatedFundsReceived,
        ImportUnallocatedFundsUsed,
        ImportBookingPayment,
        ImportSupplierPayment,
        VoidSupplierPayment,
        ImportCommission,
        ReverseCommission,
        VoidUnallocatedFundsReceived,
        VoidUnallocatedFundsUsed,
        VoidBookingPayment,
        ImportCustomerPayout,
        ImportSupplierPayout,
        ImportCashSales
    }
}
