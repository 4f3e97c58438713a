using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Belrorel.Library.MVC.CommonMethod
{
    /// <summary>
    /// Text checks and the key-file hash used by the licence check.
    /// </summary>
    public class EncodeControl
    {
        private static readonly EncodeControl m_Instance = new EncodeControl();

        public static EncodeControl Instance
        {
            get { return m_Instance; }
        }

        private EncodeControl()
        {
        }

        /// <summary>
        /// True when the text holds Chinese (CJK unified) characters.
        /// </summary>
        public bool IsChineseString(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, "[\u4e00-\u9fa5]");
        }

        /// <summary>
        /// The encoded names of the key files are not decoded here: the result is always empty, so
        /// no key file is found and the version check refuses.
        /// </summary>
        public string DecodeString(string encoded)
        {
            return string.Empty;
        }

        /// <summary>
        /// Hex hash over the contents of the files in the given order: MD5 by default, SHA-1 in the
        /// alternate mode. A missing file adds nothing.
        /// </summary>
        public string GetKeyFilesHash(List<string> files, bool alternate = false)
        {
            using (HashAlgorithm algorithm = alternate ? (HashAlgorithm)SHA1.Create() : MD5.Create())
            {
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        byte[] content = File.ReadAllBytes(file);
                        algorithm.TransformBlock(content, 0, content.Length, null, 0);
                    }
                }
                algorithm.TransformFinalBlock(new byte[0], 0, 0);
                StringBuilder hex = new StringBuilder();
                foreach (byte b in algorithm.Hash)
                {
                    hex.Append(b.ToString("X2"));
                }
                return hex.ToString();
            }
        }
    }
}
