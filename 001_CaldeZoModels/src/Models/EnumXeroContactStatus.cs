namespace CaldeZo.Models
{
    /// <summary>
    /// Explicit numbers start at one, so zero, the unset value, names no status.
    /// </summary>
    public enum EnumXeroContactStatus
    {
        Active = 1,
        Archived = 2,
        GDPRRequest = 3
    }
}
