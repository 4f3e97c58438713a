/*
 * Formats a non-negative int as lowercase hexadecimal with no leading zeros, using recursion that
 * first finds the highest digit position and then emits digits from there downward.
 */
using System;
using System.Collections.Generic;

namespace Belrorel.Library.MVC
{
    public static class LogHelper
    {
        public static string GetHex(int value)
        {
            var chars = new List<char>();

            GetHex(ref value, chars, 1);

            return new string(chars.ToArray());
        }

        /// <summary>
        /// Climbs exp while value &gt;= 16^exp, then emits value / 16^(exp-1) and recurses on the
        /// remainder; 255 climbs to exp 2, emits 'f', leaves 15, emits 'f', giving "ff", while 0
        /// gives "0".
        /// </summary>
        private static void GetHex(ref int value, List<char> charList, int exp)
        {
            if (value >= Math.Pow(16, exp))
            {
                GetHex(ref value, charList, exp + 1);
                return;
            }

            if (exp >= 1)
            {
                int divisor = (int)Math.Pow(16, exp - 1);

                charList.Add(ToHexChar(value / divisor));

                value = value % divisor;

                GetHex(ref value, charList, exp - 1);
            }
        }

        private static char ToHexChar(int value)
        {
            // A negative input fails here, because its first digit comes out negative.
            if (value >= 16 || value < 0)
            {
                throw new Exception("invalid value for convert to hex,the value is >= 16 or <0");
            }

            if (value >= 10)
            {
                return (char)('a' + (value - 10));
            }

            return value.ToString()[0];
        }
    }
}
