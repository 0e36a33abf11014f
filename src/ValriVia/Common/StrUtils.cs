/*
 * String helpers of the older dialogues.
 */
using System;
using System.Runtime.InteropServices;

namespace ValriVia.Common
{
    [ComVisible(false)]
    public static class StrUtils
    {
        /// <summary>
        /// Whether two texts (range addresses, say) are the same, ignoring case; null is the empty text.
        /// </summary>
        public static bool Equals(string text1, string text2)
        {
            return string.Equals(text1 ?? string.Empty, text2 ?? string.Empty, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
