namespace CaldeZo.Models
{
    /// <summary>
    /// Explicit values run from 1 to 13. Zero, the default of an unset field, names no organisation
    /// type.
    /// </summary>
    public enum EnumXeroOrganizationType
    {
        AccountingPractice = 1,
        Company = 2,
        Charity = 3,
        ClubOrSociety = 4,
        Individual = 5,
        LookThroughCompany = 6,
        NonProfit = 7,
        Partnership = 8,
        SCorporation = 9,
        SelfManagedSuperAnnuationFund = 10,
        SoleTrader = 11,
        SuperAnnuationFund = 12,
        Trust = 13
    }
}
