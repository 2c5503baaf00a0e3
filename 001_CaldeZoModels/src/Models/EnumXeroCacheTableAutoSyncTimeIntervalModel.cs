namespace CaldeZo.Models
{
    /// <summary>
    /// Minutes is zero, so an unset interval unit means minutes.
    /// </summary>
    public enum EnumXeroCacheTableAutoSyncTimeIntervalModel
    {
        Minutes = 0,
        Hours = 1,
        Days = 2
    }

}
