using System;
using System.IO;

namespace PelvaLor
{
    static class Conversion
    {
        /// <summary>
        /// Converts a byte array to a string value
        /// </summary>
        /// <param name="value">The byte array to convert</param>
        /// <returns>a string representing the byte array</returns>
        internal static string ConvertToString(byte[] value)
        {
            // This is Base64, not a text encoding. The result is the key string form that
            // EncryptionProvider expects.
            return Convert.ToBase64String(value);
        }

        /// <summary>
        /// Converts a string to byte array
        /// </summary>
        /// <param name="value">String to convert</param>
        /// <returns>A Byte array representing the provided string</returns>
        internal static byte[] ConvertToByteArray(string value)
        {
            // Throws FormatException for any string that is not valid Base64, including keys
            // passed to EncryptionProvider.
            return Convert.FromBase64String(value);
        }

        /// <summary>
        /// Converts a MemoryStream into a byte array
        /// </summary>
        /// <param name="stream">MemoryStream to convert into a byte array</param>
        /// <returns>The byte array of provided MemoryStream</returns>
        internal static byte[] StreamToByteArray(MemoryStream stream)
        {
            int bSize = 100;
            byte[] data = new byte[bSize];
            byte[] returnVal = null;
            int bytesRead;
            MemoryStream newStrem = new MemoryStream();
            // Rewinds first, because callers pass a stream left at its end after writing. The
            // stream is left at its end again afterwards.
            stream.Seek(0,System.IO.SeekOrigin.Begin);
            while ((bytesRead = stream.Read(data, 0, data.Length)) > 0)
            {
                newStrem.Write(data, 0, bytesRead);
            }
            returnVal = newStrem.ToArray();
            newStrem.Close();
            newStrem = null;
            return returnVal;
        }
    }
}
