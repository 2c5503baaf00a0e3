namespace CaldeZo.Models
{
    /// <summary>
    /// The numbers 1 to 13 are explicit, so any new class should continue from 14.
    /// </summary>
    public enum EnumXeroOrganizationClass
    {
        Demo = 1,
        Trial = 2,
        Starter = 3,
        Standard = 4,
        Premium = 5,
        Premium20 = 6,
        Premium50 = 7,
        Premium100 = 8,
        Ledger = 9,
        GSTCashbook = 10,
        NonGSTCashbook = 11,
        Ultimate = 12,
        Lite = 13
    }
}
