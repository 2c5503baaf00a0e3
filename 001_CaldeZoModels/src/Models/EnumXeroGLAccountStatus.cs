namespace CaldeZo.Models
{
    /// <summary>
    /// Numbered from one, so zero matches neither Active nor Archive.
    /// </summary>
    public enum EnumXeroGLAccountStatus
    {
        Active = 1,
        Archive = 2
    }
}
