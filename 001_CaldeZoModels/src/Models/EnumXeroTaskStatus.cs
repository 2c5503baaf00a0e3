namespace CaldeZo.Models
{
    /// <summary>
    /// Recorded is zero, so a newly created status field starts as Recorded.
    /// </summary>
    public enum EnumXeroTaskStatus
    {
        Recorded = 0,
        Failed = 1,
        Completed = 2
    }
}
