namespace CaldeZo.Models
{
    /// <summary>
    /// Numbered from one, so an uninitialised value of zero is none of these classes.
    /// </summary>
    public enum EnumXeroGLAccountClass
    {
        Asset = 1,
        Equity = 2,
        Expense = 3,
        Liability = 4,
        Revenue = 5
    }
}
