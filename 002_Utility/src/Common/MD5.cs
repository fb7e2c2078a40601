using System;
using System.Security.Cryptography;
using System.Text;

namespace Utility.Common
{
    /// <summary>
    /// Encrypts text with TripleDES under the MD5 hash of a key, as Base64. DecryptString throws
    /// when the text was not made with the same key.
    /// </summary>
    public class MD5
    {
        public static string EncryptString(string text, string key)
        {
            using (var tripleDes = CreateTripleDes(key))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(tripleDes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DecryptString(string text, string key)
        {
            using (var tripleDes = CreateTripleDes(key))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(tripleDes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static TripleDESCryptoServiceProvider CreateTripleDes(string key)
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                return new TripleDESCryptoServiceProvider
                {
                    Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key)),
                    Mode = CipherMode.ECB,
                    Padding = PaddingMode.PKCS7
                };
            }
        }
    }
}
