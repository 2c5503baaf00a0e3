namespace CaldeZo.Models
{
    /// <summary>
    /// Starts at one, so an uninitialised status is zero and is neither Active nor Archived.
    /// </summary>
    public enum EnumXeroStatus
    {
        Active = 1,
        Archived = 2
    }
}
