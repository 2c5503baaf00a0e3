using System.Text.RegularExpressions;

namespace MailExport.General
{
    /// <summary>
    /// Checks recipient addresses before they are handed to Outlook.
    /// </summary>
    public class EmailAddressValidator
    {
        // One address: a local part of dot-separated atoms, "@", and a domain of dot-separated
        // labels ending in a top-level name of at least two letters. No display name, no list.
        private static readonly Regex _address = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*" +
            @"@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}\z");

        /// <summary>
        /// True for one well-formed address, false otherwise (null and empty included).
        /// </summary>
        public bool ValidEmailAddress(string emailAddress)
        {
            return emailAddress != null && _address.IsMatch(emailAddress);
        }
    }
}
