/*
 * String helpers that delegate to HtmlUtils and HttpUtility, plus one that strips line breaks.
 */
using System.Text.RegularExpressions;
using System.Web;
using MyWebWindow.Utils;

namespace MyWebWindow.Extensions
{
    public static class StringExtensions
    {
        public static string ToHtmlId(this string str)
        {
            return HtmlUtils.MakeValidHtmlId(str);
        }

        public static string JavaScriptEncode(this string str)
        {
            // Escapes quotes, backslashes and control characters without adding surrounding
            // quotes.
            return  HttpUtility.JavaScriptStringEncode(str);
        }

        public static string RemoveLineBreaks(this string str)
        {
            // Matches CRLF, a lone CR or a lone LF, so "a\r\nb\rc\nd" becomes "abcd".
            return Regex.Replace(str, @"\r\n?|\n", string.Empty);
        }
    }
}
