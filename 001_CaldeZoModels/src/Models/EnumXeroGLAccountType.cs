namespace CaldeZo.Models
{
    /// <summary>
    /// Every value from 1 to 22 is explicit with no gaps. A new type should take 23 so existing
    /// numbers keep their meaning.
    /// </summary>
    public enum EnumXeroGLAccountType
    {
        Bank=1,
        CurrentAsset=2,
        CurrentLiability=3,
        Depreciation=4,
        DirectCosts=5,
        Equity=6,
        Expense=7,
        Fixed=8,
        Inventory=9,
        Liability=10,
        NonCurrentAsset=11,
        OtherIncome=12,
        Overheads=13,
        Prepayment=14,
        Revenue=15,
        Sales=16,
        NonCurrentLiability=17,
        PAYGLiability = 18,
        PAYG =19,
        SuperannuationExpense=20,
        SuperannuationLiability=21,
        WageExpense=22,
    }
}
