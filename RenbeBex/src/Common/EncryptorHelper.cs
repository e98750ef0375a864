using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RenbeBex.Common
{
    /// <summary>
    /// AES (CBC, PKCS7) with a key and IV taken from a pass phrase, as text in Base64: passwords
    /// and the ids handed to the portal's web pages travel in this form.
    /// </summary>
    public static class EncryptorHelper
    {
        /// <summary>
        /// Used by EncryptString(plainText) and Decrypt. Text encrypted with one pass phrase only
        /// decrypts with the same one.
        /// </summary>
        private const string PassPhrase = "<ENCRYPTION_KEY>";

        public static string EncryptString(string plainText) => EncryptString(PassPhrase, plainText);

        public static string EncryptString(string passPhrase, string plainText)
        {
            // Null gives null. An empty string is still encrypted, to one padding block.
            if (plainText == null) return null;
            using (var aes = Create(passPhrase))
            using (var encryptor = aes.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(this string cipherText) => DecryptString(PassPhrase, cipherText);

        public static string DecryptString(string passPhrase, string cipherText)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(cipherText)) return cipherText;
            using (var aes = Create(passPhrase))
            using (var decryptor = aes.CreateDecryptor())
            {
                // Input that is not Base64 throws FormatException. A wrong pass phrase or a
                // damaged text usually fails the padding check and throws.
                var bytes = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static Aes Create(string passPhrase)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(passPhrase));
            using (var md5 = MD5.Create())
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(passPhrase));
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
    }
}
