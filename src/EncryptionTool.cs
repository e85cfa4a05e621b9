using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CommonLibrary
{
    /// <summary>
    /// Reads and writes the encrypted settings files (.wenc): AES, with its key and IV derived
    /// from the key text.
    /// </summary>
    public static class EncryptionTool
    {
        static readonly byte[] Salt = Encoding.UTF8.GetBytes("CommonLibrary.wenc");

        static SymmetricAlgorithm CreateAlgorithm(string key)
        {
            Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(key, Salt, 1000);
            Aes aes = Aes.Create();
            aes.Key = deriveBytes.GetBytes(32);
            aes.IV = deriveBytes.GetBytes(16);
            return aes;
        }

        /// <summary>
        /// Encrypts the text and writes it to filePath, replacing any file there.
        /// </summary>
        public static void Encrypt(string text, string filePath, string key)
        {
            using (SymmetricAlgorithm aes = CreateAlgorithm(key))
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
            using (CryptoStream cryptoStream = new CryptoStream(fileStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                cryptoStream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Returns the text of the encrypted file, or string.Empty when the key cannot decrypt it.
        /// </summary>
        public static string DecryptToString(string filePath, string key)
        {
            try
            {
                using (SymmetricAlgorithm aes = CreateAlgorithm(key))
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                using (CryptoStream cryptoStream = new CryptoStream(fileStream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(cryptoStream, new UTF8Encoding(false, true)))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
            catch (DecoderFallbackException)
            {
                // A wrong key whose padding happened to check out still gives no valid text.
                return string.Empty;
            }
        }
    }
}
