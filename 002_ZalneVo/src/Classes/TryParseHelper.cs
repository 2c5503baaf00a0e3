namespace ZalneVo.Classes
{
    using System;

    /// <summary>
    /// Contains helper methods to parse strings using TryParse methods.
    /// </summary>
    public static class TryParseHelper
    {
        #region Methods
        /// <summary>
        /// Parses a string to an int.
        /// </summary>
        /// <param name="x">The string to parse.</param>
        /// <returns>The int.</returns>
        public static int TryParseInt(string x)
        {
            // Unparsable input gives 0, which cannot be told apart from a real "0".
            int returnVal = 0;
            int.TryParse(x, out returnVal); 
            return returnVal;
        }

        /// <summary>
        /// Parses a string to a decimal.
        /// </summary>
        /// <param name="x">The string to parse.</param>
        /// <returns>The decimal.</returns>
        public static decimal TryParseDecimal(string x)
        {
            // Parsing uses the current culture's decimal separator.
            decimal returnVal = 0;
            decimal.TryParse(x, out returnVal);
            return returnVal;
        }

        /// <summary>
        /// Parses a string to a date.
        /// </summary>
        /// <param name="x">The string to parse.</param>
        /// <returns>The date.</returns>
        public static DateTime TryParseDate(string x)
        {
            // On failure TryParse sets its out value to DateTime.MinValue, so the Now default is
            // never returned.
            DateTime returnVal = DateTime.Now;
            DateTime.TryParse(x, out returnVal);
            return returnVal;
        }

        /// <summary>
        /// Parses a string to a char.
        /// </summary>
        /// <param name="x">The string to parse.</param>
        /// <returns>The char.</returns>
        public static char TryParseChar(string x)
        {
            // On failure TryParse sets the out value to '\0', so the '-' default is never
            // returned; a string longer than one character fails.
            char returnVal = '-';
            char.TryParse(x, out returnVal);
            return returnVal;
        }

        public static bool TryParseBool(string x)
        {
            // Only "True" or "False", case-insensitive, parse; other text such as "1" gives false.
            bool returnVal = false;
            bool.TryParse(x, out returnVal);
            return returnVal;
        }
        #endregion
    }
}
