using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SolneLia.Api.Text
{
    /// <summary>
    /// Reversible encryption of record ids and file paths carried in URLs: AES-CBC with a fixed key,
    /// an 8-byte HMAC-SHA256 tag, and URL-safe Base64 (- and _ instead of + and /, no padding).
    /// </summary>
    public static class Security
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("SolneLia.Api.Text.Security/Key"));
        private static readonly byte[] IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("SolneLia.Api.Text.Security/IV"));
        private const int TagLength = 8;

        public static string EncryptString(string plain)
        {
            byte[] cipher;
            using (Aes aes = Aes.Create())
            using (ICryptoTransform enc = aes.CreateEncryptor(Key, IV))
            {
                byte[] data = Encoding.UTF8.GetBytes(plain ?? "");
                cipher = enc.TransformFinalBlock(data, 0, data.Length);
            }
            byte[] all = cipher.Concat(Tag(cipher)).ToArray();
            return Convert.ToBase64String(all).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Returns "" for a value that was not made by EncryptString or was altered.
        /// </summary>
        public static string DecryptString(string cipher)
        {
            try
            {
                string b64 = cipher.Replace('-', '+').Replace('_', '/');
                byte[] all = Convert.FromBase64String(b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '='));
                byte[] data = all.Take(all.Length - TagLength).ToArray();
                if (data.Length == 0 || !Tag(data).SequenceEqual(all.Skip(data.Length)))
                {
                    return "";
                }
                using (Aes aes = Aes.Create())
                using (ICryptoTransform dec = aes.CreateDecryptor(Key, IV))
                {
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static byte[] Tag(byte[] data)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Key))
            {
                return hmac.ComputeHash(data).Take(TagLength).ToArray();
            }
        }
    }
}
