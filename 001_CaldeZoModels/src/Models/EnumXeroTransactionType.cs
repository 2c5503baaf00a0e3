namespace CaldeZo.Models
{
    /// <summary>
    /// Numbered from zero, so BankReceiptDirectPayment is the default value.
    /// </summary>
    public enum EnumXeroTransactionType
    {
        BankReceiptDirectPayment,
        BankReceiptOverpayment,
        BankReceiptPrepayment,
        BankSpendDirectPayment,
        BankSpendOverpayment,
        BankSpendPrepayment,
        ManualJournal,
        BookingInvoicePayment,
        SubhireInvoicePayment
    }
}
