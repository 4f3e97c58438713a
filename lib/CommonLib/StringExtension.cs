namespace Belrorel.Library.CommonLib
{
    public static class StringExtension
    {
        /// <summary>
        /// True when the string is neither null nor empty.
        /// </summary>
        public static bool Ex_HasLength(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }
    }
}
