namespace CaldeZo.Models
{
    /// <summary>
    /// Contacts is 1 and the rest follow in order, so Tenants is 6.
    /// </summary>
    public enum EnumXeroCacheTable
    {
        Contacts = 1,
        Currencies,
        GLAccounts,
        InventoryItems,
        TaxRates,
        Tenants
    }

}
