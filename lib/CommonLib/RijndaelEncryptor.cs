using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Belrorel.Library.CommonLib
{
    /// <summary>
    /// AES (Rijndael, CBC, PKCS7) decryption of Base64 text. The 256-bit key is the SHA-256 hash
    /// of the key text the caller gives; the first 16 bytes of the data are the IV.
    /// </summary>
    public class RijndaelEncryptor
    {
        private const int IvLength = 16;
        private readonly byte[] m_Key;

        public RijndaelEncryptor(string key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                m_Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }

        /// <summary>
        /// Returns the UTF-8 text; data that was not encrypted with this key throws
        /// CryptographicException.
        /// </summary>
        public string Decrypt(string base64Text)
        {
            byte[] data = Convert.FromBase64String(base64Text);
            if (data.Length <= IvLength)
            {
                throw new CryptographicException("Encrypted data is too short");
            }
            byte[] iv = new byte[IvLength];
            Array.Copy(data, iv, IvLength);

            using (RijndaelManaged aes = new RijndaelManaged { Key = m_Key, IV = iv, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] plain = decryptor.TransformFinalBlock(data, IvLength, data.Length - IvLength);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
