namespace CaldeZo.Models
{
    /// <summary>
    /// Charge is zero, the default, so an unset line type reads as Charge.
    /// </summary>
    public enum EnumXeroInvoiceLineType
    {
        Charge,
        Remark
    }
}
