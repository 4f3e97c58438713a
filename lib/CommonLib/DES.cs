using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// DES (CBC, PKCS7) encryption of short texts such as stored passwords. The same text always
    /// gives the same Base64 result, so a stored value can be compared with a new encryption.
    /// </summary>
    public static class DES
    {
        /// <summary>
        /// Placeholder: the product's own key is not known here. The 8-byte key and the IV are
        /// the two halves of the MD5 hash of this text.
        /// </summary>
        private const string KeyText = "DES_KEY_PLACEHOLDER";

        public static string EncryptString(string plainText)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(KeyText));
            }
            byte[] key = new byte[8];
            byte[] iv = new byte[8];
            Array.Copy(hash, 0, key, 0, 8);
            Array.Copy(hash, 8, iv, 0, 8);

            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(plainText);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
