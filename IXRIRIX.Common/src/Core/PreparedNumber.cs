using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace IXRIRIX.Common.Core
{
    /// <summary>
    /// A number ready to dial: what was typed or found, without the visual separators.
    /// </summary>
    public sealed class PreparedNumber : IEquatable<PreparedNumber>
    {
        private static readonly Regex Candidate = new Regex(@"(?<![\w+])\+?[\d*#](?:[\d*#\s\-./()]*[\d#])?");

        private PreparedNumber(string dialString)
        {
            DialString = dialString;
        }

        public string DialString { get; }

        public static explicit operator PreparedNumber(string s) => s == null ? null : new PreparedNumber(Strip(s));

        /// <summary>
        /// The numbers found in a free text ("Call +44 (20) 7946-0000 or 112"), each of at least
        /// three digits.
        /// </summary>
        public static IEnumerable<PreparedNumber> ParseSimpleText(string text)
        {
            if (string.IsNullOrEmpty(text)) yield break;
            foreach (Match m in Candidate.Matches(text))
            {
                var s = Strip(m.Value);
                if (s.Count(char.IsDigit) >= 3)
                {
                    yield return new PreparedNumber(s);
                }
            }
        }

        /// <summary>
        /// True when the whole text is one number (digits with separators, an optional leading
        /// '+', '*' and '#').
        /// </summary>
        public static bool TryParseSimpleText(string text, out PreparedNumber number)
        {
            number = null;
            var t = text?.Trim();
            if (string.IsNullOrEmpty(t)) return false;
            var m = Candidate.Match(t);
            if (!m.Success || m.Index != 0 || m.Length != t.Length) return false;
            number = new PreparedNumber(Strip(t));
            return true;
        }

        private static string Strip(string s)
        {
            var sb = new StringBuilder();
            foreach (var c in s.Trim())
            {
                if (c == ' ' || c == '-' || c == '.' || c == '/' || c == '(' || c == ')' || char.IsWhiteSpace(c)) continue;
                sb.Append(c);
            }
            return sb.ToString();
        }

        public bool Equals(PreparedNumber other) => other != null && other.DialString == DialString;
        public override bool Equals(object obj) => Equals(obj as PreparedNumber);
        public override int GetHashCode() => DialString.GetHashCode();
        public override string ToString() => DialString;
    }
}
