/*
 * Hashes a string with SHA-384 and returns the hash as uppercase hex.
 */
using System.Text;
using System.Security.Cryptography;

namespace PelvaLor
{
    public static class HashProvider
    {
        internal static string GetHash(string value)
        {
            SHA384 shaM = SHA384.Create();
            // ASCII encoding turns any non-ASCII character into '?', so such strings can hash the
            // same.
            byte[] data = shaM.ComputeHash(Encoding.ASCII.GetBytes(value));
            StringBuilder sBuild = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                // The hash is 48 bytes at two hex digits each, so the result is always 96
                // characters long.
                sBuild.Append(data[i].ToString("X2"));
            }
            return sBuild.ToString();
        }      
    }
}
