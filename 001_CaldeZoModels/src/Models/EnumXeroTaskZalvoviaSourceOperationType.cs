namespace CaldeZo.Models
{
    /// <summary>
    /// NotApplicable is zero, so a task with no source operation set defaults to it. Values are
    /// positional, so append new ones at the end.
    /// </summary>
    public enum EnumXeroTaskZalvoviaSourceOperationType
    {
        NotApplicable,
        UpdateReservation,
        UpdateSubhire,
        UnupdateReservation,
        UnupdateSubhire,
        ContractAdditionalInvoice,
        ReverseContractAdditionalInvoice,
        AdditionalCreditNote,
        ReverseAdditionalCreditNote,
        UpdateWorksOrder,
        ZalvoviaCashup,
        DepositInterestRoll,
        SupplierPayment,
        UndoSupplierPayment,
        UpdateCommission,
        UnupdateCommission,
        UpdateGroup,
        UnupdateGroup,
        CustomerPayout,
        SupplierPayout,
        AccountSales,
        CashSales,
        SupplierDebitNote
    }
}
