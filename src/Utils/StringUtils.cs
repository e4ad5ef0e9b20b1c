/*
 * String helpers that wrap text in quote characters and join an array into lines.
 */
using System.Linq;
using System.Text;

namespace Daldevel.Utils
{
    public static class StringUtils
    {
        public static string QuoteString(string aStr, string aQuote)
        {
            // A null aStr gives just the two quotes, since concatenation treats null as empty.
            return aQuote + aStr + aQuote;
        }

        public static string QuoteString(string aStr)
        {
            return QuoteString(aStr, @"""");
        }

        public static string QuoteDBString(string aStr)
        {
            return QuoteString(aStr, @"'");
        }

        public static string ToString(string[] aStrings)
        {
            if (aStrings == null) return null;
            if (aStrings.Length == 0) return string.Empty;
            // A single element is returned as is, even when null.
            if (aStrings.Length == 1) return aStrings[0];

            int lCount = 0;
            StringBuilder lResult = new StringBuilder();

            foreach (string lStr in aStrings)
            {
                lResult.Append(lStr);
                lCount++;

                // The separator goes only between elements, so ["a", "b"] becomes "a\r\nb" with no
                // trailing line break.
                if (lCount < aStrings.Length)
                {
                    lResult.Append("\r\n");
                }
            }

            return lResult.ToString();
        }
    }
}
