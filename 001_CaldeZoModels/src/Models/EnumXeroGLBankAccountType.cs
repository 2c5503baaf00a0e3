namespace CaldeZo.Models
{
    /// <summary>
    /// None (4) and Empty (5) are separate members, and the unset value zero is neither.
    /// </summary>
    public enum EnumXeroGLBankAccountType
    {
        Bank=1,
        CreditCard=2,
        PayPal=3,
        None=4,
        Empty=5
    }
}
