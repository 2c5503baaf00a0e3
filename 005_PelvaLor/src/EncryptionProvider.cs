/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with PKCS7 padding, passing both keys
 * and ciphertext as Base64 text. EncryptString picks a fresh random IV on each call and puts it
 * before the ciphertext. DecryptString splits those first 16 bytes back off, so both methods must
 * share this layout. One provider object is reused, and each call sets its Key from the password
 * argument.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace PelvaLor
{
    public class EncryptionProvider
    {
        private RijndaelManaged _AESProvider;

        internal EncryptionProvider(int keySize)
        {
            _AESProvider = new RijndaelManaged();
            _AESProvider.Mode = CipherMode.CBC;
            _AESProvider.KeySize = keySize;
            _AESProvider.Padding = PaddingMode.PKCS7;
        }

        protected internal string EncryptString(string valueToEncrypt, string password)
        {
            MemoryStream msEncrypted = new MemoryStream();
            // The password is Base64 key material, not text. Its decoded length must be a valid
            // key size, such as 32 bytes for 256 bits.
            byte[] pwBytes = Conversion.ConvertToByteArray(password);
            byte[] encBytes = null;

            // Generate IV for the encryption.
            _AESProvider.GenerateIV();
            byte[] IV = _AESProvider.IV;

            // Set password for encryption.
            _AESProvider.Key = pwBytes;

            // Create the encryptor
            ICryptoTransform encryptor = _AESProvider.CreateEncryptor(_AESProvider.Key, _AESProvider.IV);
            CryptoStream encStream = new CryptoStream(msEncrypted, encryptor, CryptoStreamMode.Write);
            StreamWriter sw = new StreamWriter(encStream);
            // AutoFlush pushes the written text into the CryptoStream before FlushFinalBlock runs.
            // FlushFinalBlock then writes the padded last block; without it the ciphertext would
            // be cut short.
            sw.AutoFlush = true;
            sw.Write(valueToEncrypt);
            encStream.FlushFinalBlock();
            encBytes = msEncrypted.ToArray();

            // Add IV to the start of the stream
            msEncrypted = new MemoryStream();
            msEncrypted.Write(IV, 0, IV.Length);
            msEncrypted.Write(encBytes, 0, encBytes.Length);
            byte[] finalBytes = msEncrypted.ToArray();
            return Conversion.ConvertToString(finalBytes);
        }

        protected internal string DecryptString(string encryptedText, string password)
        {
            // Decrypting the bytes
            byte[] encryptedBytes = Conversion.ConvertToByteArray(encryptedText);
            byte[] pwBytes = Conversion.ConvertToByteArray(password);

            // Apply the password to the provider
            _AESProvider.Key = pwBytes;

            // Gets the first 16 bytes for IV and sets up for decryption
            byte[] IV = new byte[16];
            // 16 bytes matches the provider's default 128-bit block size, which is also its IV
            // length.
            Array.Copy(encryptedBytes, 0, IV, 0, 16);
            byte[] actualData = new byte[encryptedBytes.Length - IV.Length];
            Array.Copy(encryptedBytes, IV.Length, actualData, 0, actualData.Length);
            ICryptoTransform decryptor = _AESProvider.CreateDecryptor(pwBytes, IV);
            MemoryStream msDecrypt = new MemoryStream(actualData);
            CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
            System.IO.StreamReader sr = new System.IO.StreamReader(csDecrypt);

            string val = "";
            // Decrypt
            try
            {
                // The reader's default UTF-8 decoding matches the StreamWriter's default encoding
                // in EncryptString.
                val = sr.ReadToEnd();
            }
            catch (CryptographicException e)
            {
                Console.WriteLine(e.Message);
                // A wrong key or damaged data returns the literal "fail" instead of throwing, so
                // callers comparing the result just see a mismatch.
                val = "fail";
            }
            return val;
        }
    }
}
