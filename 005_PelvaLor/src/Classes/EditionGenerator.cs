/*
 * Derives edition product keys from a numeric reference code by fixed arithmetic, so the same code
 * always gives the same key and no state is kept between calls. GenerateProfKey maps sums of digit
 * pairs into a fixed alphabet. GenerateUltimateStdKey builds one character from each digit and its
 * mirror-position partner, then StandardizeChar moves that value into the ASCII digit or
 * uppercase-letter range. GenerateUltimateEntKey and GenerateOverrideKey first reorder the code
 * with JumbleCode and then apply their own arithmetic.
 */
using PelvaLor.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace PelvaLor.Classes
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class EditionGenerator : IEditionGenerator
    {

        #region Variables

        /// <summary>
        /// Indexed in GenerateOverrideKey by a digit sum checked to lie between 0 and 35, which
        /// matches this string's 36 characters.
        /// </summary>
        private const string OverrideAlphabet = "D1X0E3WVMBNT78U5YLOPJHZ2RF4KC6Q9IGAS";
        /// <summary>
        /// Indexed by the sum of two decimal digits, so its 19 characters cover every sum from 0 to
        /// 18.
        /// </summary>
        private const string ProfessionalAlphabet = "P3V7BCJ8RT62DHK0Y1S";
        /// <summary>
        /// Key characters must lie in 48..90 and outside 58..64, which in ASCII leaves only '0'-'9'
        /// and 'A'-'Z'.
        /// </summary>
        const int HighestASCII = 90;
        const int LowestASCII = 48;
        const int IllegalASCIILow = 58;
        const int IllegalASCIIHigh = 64;

        #endregion

        #region Private Methods

        /// <summary>
        /// One pass is enough. IncrementASCII stops at most 9 above 47, at 56 or below.
        /// DecrementASCII stops at most 9 below 91, at 82 or above. MakeASCIIValid adds at most 18
        /// to 64, reaching 82 or below. None of these can land back out of range.
        /// </summary>
        private int StandardizeChar(int sum, string code)
        {
            if (sum < LowestASCII)
            {
                sum = IncrementASCII(sum, code);
            }
            else if (sum > HighestASCII)
            {
                sum = DecrementASCII(sum, code);
            }

            if (sum >= IllegalASCIILow && sum <= IllegalASCIIHigh)
            {
                sum = MakeASCIIValid(sum, code);
            }

            return sum;
        }

        private int MakeASCIIValid(int sum, string code)
        {
            int temp;
            int temp2;
            int i = 0;
            while (sum >= IllegalASCIILow && sum <= IllegalASCIIHigh)
            {
                // The loop reads code[i + 1], so i stops at 6, and the code needs at least 8
                // digits.
                if (i > 6)
                {
                    i = 0;
                }

                // When every character is '0', each step would add nothing and the loop would
                // never leave the gap, so a fixed step of 2 is used instead.
                if (code.Replace("0", "").Length == 0)
                {
                    temp = 2;
                    temp2 = temp;
                }
                else
                {
                    temp = Convert.ToInt16(code[i].ToString());
                    temp2 = Convert.ToInt16(code[i + 1].ToString());
                }
                sum += temp + temp2;
                i++;
            }
            return sum;
        }

        private int DecrementASCII(int sum, string code)
        {
            // Walks the code's digits backwards from index 7, wrapping back to 7 after 0, and
            // subtracts one digit per pass.
            int i = 7;
            int temp;
            while (sum > HighestASCII)
            {
                if (i < 0)
                {
                    i = 7;
                }

                if (code.Replace("0", "").Length == 0)
                {
                    temp = 2;
                }
                else
                {
                    temp = Convert.ToInt16(code[i].ToString());
                }

                sum -= temp;
                i--;
            }

            return sum;
        }

        private int IncrementASCII(int sum, string code)
        {
            // Mirrors DecrementASCII but walks forward from index 0, wrapping after index 7, and
            // adds one digit per pass.
            int i = 0;
            int temp;
            while (sum < LowestASCII)
            {
                if (i > 7)
                {
                    i = 0;
                }

                if (code.Replace("0", "").Length == 0)
                {
                    temp = 2;
                }
                else
                {
                    temp = Convert.ToInt16(code[i].ToString());
                }

                sum += temp;
                i++;
            }

            return sum;
        }

        /// <summary>
        /// The swaps touch only indexes 0 to 7, so the code needs 8 characters, and anything after
        /// index 7 stays in place. For example, "ABCDEFGH" becomes "DHACEBGF".
        /// </summary>
        private string JumbleCode(string code)
        {
            char[] ch = code.ToCharArray();
            SwapChars(0, 3, ref ch);
            SwapChars(1, 7, ref ch);
            SwapChars(2, 3, ref ch);
            SwapChars(5, 7, ref ch);
            return new string(ch);
        }

        private void SwapChars(int pos1, int pos2, ref char[] chars)
        {
            char swapPos = chars[pos1];
            chars[pos1] = chars[pos2];
            chars[pos2] = swapPos;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Generates a product key for Zalvovia Professional
        /// </summary>
        /// <param name="code">Provides the reference number to base key on</param>
        public string GenerateProfKey(string code)
        {
            string retVal = "";
            int sum;
            // Takes four separate digit pairs from the first eight characters. For example,
            // "12345678" gives sums 3, 7, 11 and 15, so the key is the four alphabet characters at
            // those indexes.
            for (int i = 0; i < 8; i = i + 2)
            {
                sum = Convert.ToInt16(code.Substring(i, 1)) + Convert.ToInt16(code.Substring(i + 1, 1));
                retVal += ProfessionalAlphabet[sum];
            }

            return retVal;
        }

        /// <summary>
        /// Generates a product key for Zalvovia Ultimate
        /// </summary>
        /// <param name="code">Provides the reference number to base key on</param>
        public string GenerateUltimateStdKey(string code)
        {
            int x;
            int y;
            int z;
            string retVal = "";

            int value = 0;
            int bigger;
            int asciiVal;
            int multi;
            // Each key character comes from position i and its mirror at Length-(i+1). An 8-digit
            // code gives 4 characters, and an odd length pairs the middle digit with itself.
            for (int i = 0; i < code.Length; i = i + 2)
            {
                x = Convert.ToInt16(code[i].ToString());
                y = Convert.ToInt16(code[code.Length - (i + 1)].ToString());
                // This is the character code written in octal and read back as a decimal number.
                // For example, '1' is 49, which is octal "61", giving 61.
                asciiVal = Convert.ToInt16(Convert.ToString(code[i], 8));
                multi = code[code.Length - (i + 1)];
                // Example for "12345678" at i=0: x=1, y=8, asciiVal=61 and multi=56 (the code of
                // '8'). Then (61+56+4+16)/2 = 68.5, which rounds up to 69.
                value = (int)Math.Ceiling((double)((asciiVal + multi + (x * 4) + (y * 2)) / 2f));


                bigger = Math.Max(x, y);

                // The adjustment depends on the larger digit: 4 or less, 5 to 6, or 7 to 9. In the
                // example, bigger is 8, so value becomes 69 - 2 + 26 = 93. StandardizeChar then
                // turns 93 into 85, which is 'U'.
                if (bigger <= 4)
                {
                    value += (int)Math.Floor(bigger * -2.8);
                }

                else if (bigger > 4 && bigger <= 6)
                {
                    value += (int)Math.Floor((bigger * -3.7) + Math.Min(x, y));
                }

                else
                {
                    value += (int)Math.Floor((x * -1.6)) + (int)Math.Ceiling(y * 3.2);
                }

                value = StandardizeChar(value, code);
                retVal += ((char)value).ToString();
            }

            return retVal;
        }

        /// <summary>
        /// Generates a product key for Zalvovia Ultimate from enterprise key.
        /// </summary>
        /// <param name="code">Provides the reference number to base key on</param>
        /// <returns></returns>
        public string GenerateUltimateEntKey(string code)
        {
            // Reorders the first eight digits before standard generation, so the same digits are
            // paired differently and give a different key.
            string codeVal = JumbleCode(code);

            string retVal = GenerateUltimateStdKey(codeVal);

            return retVal;
        }

        /// <summary>
        /// Generates an override product key
        /// </summary>
        /// <param name="refNum">Provides the reference number to base key on</param>
        /// <param name="serialNum">Provides the serial number to base key on</param>
        /// <returns>Override key</returns>
        public string GenerateOverrideKey(string refNum, string serialNum)
        {
            int value = 0;
            string refValue = "";
            string nextValue = "";
            string retVal = "";
            bool ERROR = false;

            // Dashes and spaces are only separators; exactly 12 characters must remain after
            // removing them.
            refNum = refNum.Replace("-", "").Replace(" ", "");

            if (refNum.Length == 12 && serialNum.Length >= 2)
            {
                refNum = JumbleCode(refNum);
                // Builds a new 12-character string in this order: three reordered reference
                // characters, the first two serial characters, two more reference characters, the
                // last two serial characters, and three more reference characters. Reference
                // characters 8 to 11 are not used.
                refNum = refNum.Substring(0, 3) + serialNum.Substring(0, 2) + refNum.Substring(3, 2) + serialNum.Substring(serialNum.Length - 2, 2) + refNum.Substring(5, 3);
                for (int i = 0; i < 12; i = i + 2)
                {
                    // Uses each character's code as decimal digits. For example, '1' and '2' (49
                    // and 50) give 4+9+5+0 = 18 as the alphabet index.
                    refValue = Convert.ToInt16(refNum[i]).ToString("00");
                    nextValue = Convert.ToInt16(refNum[i + 1]).ToString("00");
                    for (int j = 0; j <= refValue.Length - 1; j++)
                    {
                        value += Convert.ToInt16(refValue[j].ToString());
                        value += Convert.ToInt16(nextValue[j].ToString());
                    }

                    // Any out-of-range sum stops the whole key, and the method returns an empty
                    // string rather than a partial key.
                    if (value < 0 || value > 35)
                    {
                        ERROR = true;
                        break;
                    }
                    retVal = retVal + OverrideAlphabet[value];
                    value = 0;
                }
            }
            else
            {
                ERROR = true;
            }

            if (ERROR)
            {
                return "";
            }
            else
            {
                return retVal;
            }
        }
        #endregion
    }
}
