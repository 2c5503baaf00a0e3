namespace CaldeZo.Models
{
    /// <summary>
    /// Numbering starts at one. An unset field holds zero, which is not Default.
    /// </summary>
    public enum EnumXeroContactPhoneNumberType
    {
        Default = 1,
        DirectDial = 2,
        Mobile = 3,
        Fax = 4,
        Office = 5
    }
}
