/*
 * Both methods use the same static key and vector, so text from EncryptToString decrypts with
 * DecryptString. Aes.Create defaults to CBC mode with PKCS7 padding. A null or empty string to
 * decrypt gives "" without decrypting anything.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Keystroke.Utilities
{
    /// <summary>
    /// Encrypts the stored passwords with AES under the utility library's fixed key, as Base64
    /// text; DecryptString gives back the plain text.
    /// </summary>
    public class SimpleAES
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("Keystroke.Utilities.SimpleAES.32");
        private static readonly byte[] Vector = Encoding.ASCII.GetBytes("SimpleAES.Vector");

        public string EncryptToString(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, Vector))
            {
                // Null counts as "". PKCS7 still adds one full 16-byte block, so "" encrypts to 24
                // Base64 characters, and the result is never empty.
                byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string DecryptString(string encrypted)
        {
            // EncryptToString never returns an empty string, so empty input here means nothing was
            // stored.
            if (string.IsNullOrEmpty(encrypted))
            {
                return "";
            }
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, Vector))
            {
                // Text that is not Base64 throws FormatException, and the exception reaches the
                // caller.
                byte[] cipher = Convert.FromBase64String(encrypted);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
