/*
 * Query-scope choices for allocation and AddCost lookups.
 */
namespace ZalneVo.Data_Layer
{
    public enum AllocationQueryType
    {
        All,
        RentOnly,
        AddCostOnly,
        ReceiptOnly
    }

    public enum AddCostQueryType
    {
        All,
        ById
    }
}
