/*
 * String helpers for HTML: random ids, sanitized element ids, base64 data URIs, and
 * callback-driven rewriting of url(...) references and <!-- @name --> placeholder comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace MyWebWindow.Utils
{
    public static class HtmlUtils
    {
        private static readonly Regex PlaceholderRegex = new Regex("<!--(?'name'\\s*@\\S+\\s*)-->", RegexOptions.Compiled);

        /// <summary>
        /// Group 1 is the text inside url(...), with any optional quotes kept outside it.
        /// </summary>
        private static readonly Regex BackgroundUrlRegex = new Regex(@"url(?:\(['""]?)(.*?)(?:['""]?\))", RegexOptions.Compiled);

        public static string NewId()
        {
            var guid = Guid.NewGuid();
            return guid.ToString("N");
        }

        public static string MakeValidHtmlId(string str)
        {
            var sb = new StringBuilder();

            // must begin with a letter
            int i = 0;
            // Skips everything before the first letter. The next loop then drops disallowed
            // characters, so "9-a b!" becomes "ab".
            for (; i < str.Length; i++)
            {
                if(char.IsLetter(str[i]))
                    break;
            }

            for (int j = i ; j < str.Length; j++)
            {
                var chr = str[j];
                if (chr == '-' || chr == '_' || chr == ':' || chr == '.' || char.IsLetterOrDigit(chr))
                {
                    sb.Append(chr);
                }
            }

            // Input with no letter, or with no allowed characters from the first letter on, is
            // rejected.
            if(sb.Length == 0)
                throw new InvalidOperationException("Bad input: " +str);

            return sb.ToString();
        }

        public static string ToDataUri(string str, string mimeType = "text/plain")
        {
            return ToDataUri(Encoding.UTF8.GetBytes(str), mimeType);
        }

        public static string ToDataUri(byte[] buffer, string mimeType = "text/plain")
        {
            return $"data:{mimeType};base64,{Convert.ToBase64String(buffer)}";
        }

        public static string ReplaceBackgroundUrls(string html, Func<string, string> replaceCallback)
        {
            return BackgroundUrlRegex.Replace(html, match =>
            {
                var str = match.Groups["1"].Value.Trim();
                var result = replaceCallback.Invoke(str);
                // A null result keeps the match unchanged. Otherwise only the URL text is swapped,
                // keeping "url(" and any quotes.
                return result == null ? match.Value : match.Value.Replace(str, result);
            });
        }

        public static string ReplacePlaceholders(string html, Func<string, string> replaceCallback)
        {
            return PlaceholderRegex.Replace(html, match =>
            {
                var placeholder = match.Groups["name"].Value.Trim();
                var result = replaceCallback.Invoke(placeholder);
                // A null result leaves the placeholder comment in the output.
                return result ?? match.Value;
            });
        }
    }
}
