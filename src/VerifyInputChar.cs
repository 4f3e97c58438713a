/*
 * Checks single characters typed into registration fields, throwing InvalidCharacterException when
 * one is rejected. A private constructor fills per-field character lists once from system
 * configuration, and a static singleton holds them so every static check reads the same lists.
 * Name, accession number, comments and patient ID use lists of rejected characters. Age uses a
 * fixed list of allowed characters: digits plus Y, M and D.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Belrorel.Library.MVC;

namespace Belrorel.Library.MVC
{
    public class VerifyInputChar
    {
        #region 验证检查登记信息输入字符的有效性

        /// <summary>
        /// Runs once, when the static instance is created on first use of the class, so settings
        /// read here stay fixed for the life of the process.
        /// </summary>
        private VerifyInputChar()
        {
            //姓名无效字符
            string sTmp = ConfigManager.SystemConfig["InvalidNameChar"];
            // A missing or empty setting leaves that list empty, so every character passes that
            // field's check.
            if (!string.IsNullOrEmpty(sTmp))
            {
                m_NameInvalidChars.AddRange(sTmp.ToCharArray());
            }
            //检查号无效字符
            sTmp = ConfigManager.SystemConfig["InvalidAccNumChar"];
            if (!string.IsNullOrEmpty(sTmp))
            {
                m_AccNumInvalidChars.AddRange(sTmp.ToCharArray());
            }

            //备注信息无效字符
            sTmp = ConfigManager.SystemConfig["InvalidCommentsChar"];
            if (!string.IsNullOrEmpty(sTmp))
            {
                m_CommentsInvalidChars.AddRange(sTmp.ToCharArray());
            }

            //病人ID无效字符
            sTmp = ConfigManager.SystemConfig["InvalidPIDChar"];
            if (!string.IsNullOrEmpty(sTmp))
            {
                m_PIDInvalidChars.AddRange(sTmp.ToCharArray());
            }

            // For the DEL version type, patient IDs also reject file-name-invalid characters and a
            // few symbols; overlaps with configured characters do no harm, as checks only use
            // Contains.
            if (WorkFlow.Instance.CurrentVersionT == VersionType.DEL)
            {
                //病人ID无效字符
                m_PIDInvalidChars.AddRange(Path.GetInvalidFileNameChars());
                m_PIDInvalidChars.AddRange(new char[] { '\'', '#', '%', '^', '[', ']' });
            }
            //年龄合法字符
            m_AgeValidChars.AddRange(new char[]{'0', '1', '2', '3',
                '4', '5', '6', '7', '8', '9', 'Y', 'M', 'D'});
        }
        //病人ID无效字符
        readonly List<char> m_PIDInvalidChars = new List<char>();
        //年龄合法字符
        readonly List<char> m_AgeValidChars = new List<char>();
        //患者姓名无效字符
        readonly List<char> m_NameInvalidChars = new List<char>();
        //检查号无效字符
        readonly List<char> m_AccNumInvalidChars = new List<char>();
        //备注信息无效字符
        readonly List<char> m_CommentsInvalidChars = new List<char>();

        //单件设计模式
        static readonly VerifyInputChar _instance = new VerifyInputChar();

        /// <summary>
        /// 判断字符是否合法
        /// </summary>
        public static void ValidatePIDCharacter(char c)
        {
            // A hit throws instead of returning a flag, so callers must catch to reject input.
            if (_instance.m_PIDInvalidChars.Contains(c))
            {
                throw new InvalidCharacterException(c);
            }
        }

        /// <summary>
        /// 判断字符c是否合法
        /// </summary>
        public static void ValidateNAMECharacter(char c)
        {
            if (_instance.m_NameInvalidChars.Contains(c))
            {
                throw new InvalidCharacterException(c);
            }
        }


        /// <summary>
        /// 判断字符是否合法
        /// </summary>
        public static void ValidateCOMMENTSCharacter(char c)
        {
            if (_instance.m_CommentsInvalidChars.Contains(c))
            {
                throw new InvalidCharacterException(c);
            }
        }


        /// <summary>
        /// 判断字符是否合法
        /// </summary>
        public static void ValidateACCNUMBERCharacter(char c)
        {
            if (_instance.m_AccNumInvalidChars.Contains(c))
            {
                throw new InvalidCharacterException(c);
            }
        }


        /// <summary>
        /// 判断字符是否合法
        /// </summary>
        public static void ValidateAgeCharacter(char c)
        {
            // Inverted test against the allowed list: '5' or 'Y' passes, while 'y' or a space
            // throws, because matching is case-sensitive.
            if (!_instance.m_AgeValidChars.Contains(c))
            {
                throw new InvalidCharacterException(c);
            }
        }
        #endregion
    }
}
