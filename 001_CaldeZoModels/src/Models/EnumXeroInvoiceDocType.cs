namespace CaldeZo.Models
{
    /// <summary>
    /// Numbered from zero, so CustomerInvoice is the default of an unset field.
    /// </summary>
    public enum EnumXeroInvoiceDocType
    {
        CustomerInvoice,
        CustomerCreditNote,
        SupplierBill,
        SupplierDebitNote
    }
}
