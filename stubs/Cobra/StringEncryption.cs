// Stand-in for the maker's framework (Cobra.Util.StringEncryption): decrypts a Base64 text whose
// first 16 bytes are the IV, with AES-CBC under the SHA-256 hash of the key. It only decrypts.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cobra.Util
{
    public static class StringEncryption
    {
        public static string Decrypt(string text, string key)
        {
            byte[] data = Convert.FromBase64String(text.Trim());

            using (SHA256 sha = SHA256.Create())
            using (Aes aes = Aes.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                byte[] iv = new byte[16];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;

                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
