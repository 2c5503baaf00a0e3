namespace CaldeZo.Models
{
    /// <summary>
    /// Numbering starts at one, so an unset zero value matches neither member.
    /// </summary>
    public enum EnumXeroContactAddressType
    {
        POBox = 1,
        StreetAddress = 2
    }
}
