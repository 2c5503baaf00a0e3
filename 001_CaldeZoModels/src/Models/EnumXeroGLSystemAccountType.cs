namespace CaldeZo.Models
{
    /// <summary>
    /// Values run from 1 to 21 without gaps, with Empty last. CISAssets (14) and CISAsset (15) are
    /// different members.
    /// </summary>
    public enum EnumXeroGLSystemAccountType
    {
        Debtors=1,
        Creditors=2,
        BankCurrencyGain=3,
        GST=4,
        GSTOnImports=5,
        Historical=6,
        RealisedCurrencyGain=7,
        RetainedEarnings=8,
        Rounding=9,
        TrackingTransfers=10,
        UnpaidExpclm=11,
        UnrealisedCurrencyGain=12,
        WagePayables=13,
        CISAssets=14,
        CISAsset=15,
        CISLabour=16,
        CISLabourExpense=17,
        CISLabourIncome=18,
        CISLiability=19,
        CISMaterials=20,
        Empty=21
    }
}
