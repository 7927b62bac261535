using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using IXRIRIX.Common.Localization;

namespace IXRIRIX.Common.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string s) => string.IsNullOrEmpty(s);

        /// <summary>
        /// The object converted to <typeparamref name="T"/> (strings parsed invariantly, enums by
        /// name), or <paramref name="defaultValue"/> when it can't be.
        /// </summary>
        public static T To<T>(this object o, T defaultValue = default)
        {
            if (o == null) return defaultValue;
            if (o is T t) return t;
            try
            {
                // Nullable targets convert to their underlying type, and the boxed result unboxes
                // as T?.
                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                // Enum names match case-insensitively, and numeric text such as "2" also converts,
                // even when no member has that value.
                if (type.IsEnum) return (T)Enum.Parse(type, o.ToString(), true);
                if (type == typeof(bool) && o is string s)
                {
                    s = s.Trim();
                    // Convert.ChangeType reads only "True" and "False" for bool, so "1" and "0"
                    // are handled here. Other text such as "yes" falls back to defaultValue.
                    if (s == "1") return (T)(object)true;
                    if (s == "0") return (T)(object)false;
                }
                return (T)Convert.ChangeType(o, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Any failure gives defaultValue, overflow included, e.g. "300" to byte.
                return defaultValue;
            }
        }

        public static T ToSafe<T>(this object o, T defaultValue) => o.To(defaultValue);

        public static T ToSafeEnum<T>(this object o, T defaultValue) where T : struct
        {
            if (o == null) return defaultValue;
            // IsDefined rejects numeric text that names no member, e.g. "99", and also rejects
            // flag combinations not declared as a member.
            return Enum.TryParse(o.ToString(), true, out T v) && Enum.IsDefined(typeof(T), v) ? v : defaultValue;
        }

        /// <summary>
        /// Unlike ToSafeEnum, this throws on null or unknown text.
        /// </summary>
        public static T ToEnum<T>(this string s) where T : struct => (T)Enum.Parse(typeof(T), s, true);

        /// <summary>The text as a <typeparamref name="T"/>, null when empty or unreadable.</summary>
        public static T? ToNullable<T>(this string s) where T : struct
        {
            // Whitespace-only text also counts as empty.
            if (string.IsNullOrWhiteSpace(s)) return null;
            var v = s.To<T?>(null);
            return v;
        }

        public static string SafeTrim(this string s) => s?.Trim();

        /// <summary>The digits of the text; with <paramref name="keepLeadingPlus"/> a leading '+' stays.</summary>
        public static string DigitsOnly(this string s, bool keepLeadingPlus = false)
        {
            if (s == null) return null;
            var digits = new string(s.Where(char.IsDigit).ToArray());
            // The plus test looks only at the first non-space character, e.g. " +44 (0) 20" gives
            // "+44020". char.IsDigit also keeps non-Latin decimal digits.
            return keepLeadingPlus && s.TrimStart().StartsWith("+", StringComparison.Ordinal) ? "+" + digits : digits;
        }

        public static string RemoveSpaces(this string s) => s?.Replace(" ", string.Empty);

        public static string NullIfEmpty(this string s) => string.IsNullOrEmpty(s) ? null : s;

        public static string ToStringEmptyIfNull(this object o) => o?.ToString() ?? string.Empty;

        public static string ToSafeString(this object o) => o?.ToString() ?? string.Empty;

        public static bool Contains(this string s, string value, StringComparison comparison)
            => s != null && value != null && s.IndexOf(value, comparison) >= 0;

        public static string FormatWith(this string format, params object[] args)
            => string.Format(CultureInfo.InvariantCulture, format, args);

        /// <summary>
        /// Replaces every "{...}" of <paramref name="s"/> by what <paramref name="callback"/> returns
        /// for its inner text ("{{" and "}}" stand for literal braces).
        /// </summary>
        public static string FormatWithCallback(this string s, Func<string, string> callback)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            for (var i = 0; i < s.Length; i++)
            {
                var c = s[i];
                // Doubled braces are tested first, so "{{" never opens a placeholder, e.g. "{{a}}"
                // gives "{a}". A lone '}' is copied as is.
                if (c == '{' && i + 1 < s.Length && s[i + 1] == '{') { sb.Append('{'); i++; continue; }
                if (c == '}' && i + 1 < s.Length && s[i + 1] == '}') { sb.Append('}'); i++; continue; }
                if (c == '{')
                {
                    // A placeholder ends at the first '}', so placeholders don't nest. An unclosed
                    // '{' throws FormatException.
                    var end = s.IndexOf('}', i + 1);
                    if (end < 0) throw new FormatException(s);
                    sb.Append(callback(s.Substring(i + 1, end - i - 1)));
                    i = end;
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Cuts the text to at most <paramref name="max"/> characters, ending it with "..." when cut.
        /// </summary>
        public static string Ellipsis(this string s, int max)
        {
            if (s == null || s.Length <= max) return s;
            // The result is never longer than max, e.g. ("abcdefgh", 5) gives "ab...". At a max of
            // 3 or less no dots fit, and a negative max throws.
            return max <= 3 ? s.Substring(0, max) : s.Substring(0, max - 3) + "...";
        }

        public static bool TryStripPrefix(this string s, string prefix, out string result, StringComparison comparison = StringComparison.Ordinal)
        {
            if (s != null && prefix != null && s.StartsWith(prefix, comparison))
            {
                result = s.Substring(prefix.Length);
                return true;
            }
            // With no match, result is the input unchanged, null included.
            result = s;
            return false;
        }

        public static string StripPrefix(this string s, string prefix, StringComparison comparison = StringComparison.Ordinal)
        {
            s.TryStripPrefix(prefix, out var result, comparison);
            return result;
        }

        public static bool TryStripSuffix(this string s, string suffix, out string result, StringComparison comparison = StringComparison.Ordinal)
        {
            if (s != null && suffix != null && s.EndsWith(suffix, comparison))
            {
                result = s.Substring(0, s.Length - suffix.Length);
                return true;
            }
            result = s;
            return false;
        }

        public static string StripSuffix(this string s, string suffix, StringComparison comparison = StringComparison.Ordinal)
        {
            s.TryStripSuffix(suffix, out var result, comparison);
            return result;
        }

        public static string AddPrefix(this string s, string prefix, StringComparison comparison = StringComparison.Ordinal)
            => s != null && s.StartsWith(prefix, comparison) ? s : prefix + s;

        /// <summary>The part after the last <paramref name="separator"/> (the whole text without one).</summary>
        public static string SplitRight(this string s, string separator)
        {
            // e.g. "a.b.c" with "." gives "c".
            var i = s.LastIndexOf(separator, StringComparison.Ordinal);
            return i < 0 ? s : s.Substring(i + separator.Length);
        }

        /// <summary>The part before the first <paramref name="separator"/> (the whole text without one).</summary>
        public static string SplitLeft(this string s, string separator)
        {
            // e.g. "a.b.c" with "." gives "a".
            var i = s.IndexOf(separator, StringComparison.Ordinal);
            return i < 0 ? s : s.Substring(0, i);
        }

        public static string SurroundWith(this string s, string with) => with + s + with;

        public static string SurroundWith(this string s, string left, string right) => left + s + right;

        /// <summary>
        /// The length test stops one character from serving as both brackets, e.g. "[" with "[" and
        /// "[" is false.
        /// </summary>
        public static bool IsInBrackets(this string s, string open, string close)
            => s != null && s.Length >= open.Length + close.Length && s.StartsWith(open, StringComparison.Ordinal) && s.EndsWith(close, StringComparison.Ordinal);

        /// <summary>
        /// Replaces each "open...close" of the text (brackets included) by what
        /// <paramref name="replace"/> returns for the text between the brackets.
        /// </summary>
        public static string ExtractBetweenAndReplace(this string s, string open, string close, Func<string, string> replace)
        {
            var sb = new StringBuilder();
            var pos = 0;
            while (true)
            {
                var start = s.IndexOf(open, pos, StringComparison.Ordinal);
                // Close is searched only after the open. Text from an unclosed open onwards is
                // copied as is, e.g. "x<a>y<b" with an upper-casing replace gives "xAy<b".
                var end = start < 0 ? -1 : s.IndexOf(close, start + open.Length, StringComparison.Ordinal);
                if (end < 0)
                {
                    sb.Append(s.Substring(pos));
                    return sb.ToString();
                }
                sb.Append(s, pos, start - pos);
                sb.Append(replace(s.Substring(start + open.Length, end - start - open.Length)));
                pos = end + close.Length;
            }
        }

        /// <summary>
        /// "a=1;b=2" (with the given separators) as a collection; keys are case-insensitive, items
        /// without the pair separator get an empty value.
        /// </summary>
        public static NameValueCollection ToNameValueCollection(this string s, string pairSeparator, string itemSeparator)
        {
            var nvc = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
            // Empty items are dropped. Keys are trimmed but values are not, and a repeated key
            // keeps its last value because the indexer replaces.
            foreach (var item in (s ?? string.Empty).Split(new[] { itemSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                var i = item.IndexOf(pairSeparator, StringComparison.Ordinal);
                if (i < 0) nvc[item.Trim()] = string.Empty;
                else nvc[item.Substring(0, i).Trim()] = item.Substring(i + pairSeparator.Length);
            }
            return nvc;
        }

        /// <summary>"k=v;k=v" (the format <see cref="ToNameValueCollection"/> reads).</summary>
        public static string ToKeyValueString(this NameValueCollection nvc, string pairSeparator = "=", string itemSeparator = ";")
            => string.Join(itemSeparator, nvc.AllKeys.Select(k => k + pairSeparator + nvc[k]));

        /// <summary>
        /// Null encodes like the empty string.
        /// </summary>
        public static string ToBase64(this string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? string.Empty));

        public static string FromBase64(this string s) => Encoding.UTF8.GetString(Convert.FromBase64String(s ?? string.Empty));

        public static string Sha1(this string s)
        {
            using (var sha = SHA1.Create())
            {
                // Lower-case hex, always 40 characters.
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(s ?? string.Empty)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Needs exactly one '@' with a dot somewhere after it. Whitespace, ';' and ',' are
        /// rejected anywhere, e.g. "a@b" is false.
        /// </summary>
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$");

        public static bool IsEmailString(this string s) => s != null && EmailRegex.IsMatch(s.Trim());

        /// <summary>"user@domain" as its two parts; false (and the parts null) for other text.</summary>
        public static bool SplitEmailString(this string s, out string user, out string domain)
        {
            var i = s?.IndexOf('@') ?? -1;
            // Rejects text with no '@', with '@' first or last, or with a second '@'.
            if (i <= 0 || i == s.Length - 1 || s.IndexOf('@', i + 1) >= 0)
            {
                user = domain = null;
                return false;
            }
            user = s.Substring(0, i);
            domain = s.Substring(i + 1);
            return true;
        }

        public static string ToEmailString(this string user, string domain) => user + "@" + domain;

        /// <summary>
        /// The dialable part of a text: digits, a leading '+', '*' and '#'.
        /// </summary>
        public static string ExtractPhoneNumber(this string s)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (var c in s.Trim())
            {
                // '+' is kept only as the first kept character, e.g. "(0) +44" gives "044".
                if (char.IsDigit(c) || c == '*' || c == '#' || (c == '+' && sb.Length == 0)) sb.Append(c);
            }
            return sb.ToString();
        }

        public static string Translate(this string s, params object[] args) => Translator.TranslateText(s, args);

        /// <summary>
        /// AES encryption with a key derived from <paramref name="key"/>; the result is Base64
        /// (the random IV first, then a check of the key that Decrypt compares).
        /// </summary>
        public static string Encrypt(this string s, string key)
        {
            if (s == null) return null;
            using (var aes = CreateAes(key))
            {
                // A new random IV on every call, so the same text encrypts differently each time.
                aes.GenerateIV();
                using (var ms = new MemoryStream())
                {
                    // Layout is IV (16 bytes), then the 8-byte key check, then the ciphertext.
                    // Decrypt reads the parts back in this order.
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    var check = KeyCheck(aes);
                    ms.Write(check, 0, check.Length);
                    // The CryptoStream must be disposed before ms.ToArray, because disposing
                    // writes the final padded block; reading the stream earlier would lose it.
                    using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(s);
                        cs.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public static string Decrypt(this string s, string key)
        {
            if (s == null) return null;
            var data = Convert.FromBase64String(s);
            using (var aes = CreateAes(key))
            {
                // BlockSize is in bits, so 128 gives a 16-byte IV.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                var check = KeyCheck(aes);
                // The key check runs before decrypting, so a wrong key ends in this
                // CryptographicException rather than in garbled text or a padding error.
                if (data.Length < iv.Length + check.Length || !check.SequenceEqual(data.Skip(iv.Length).Take(check.Length)))
                    throw new CryptographicException("Encrypted with another key");
                using (var ms = new MemoryStream(data, iv.Length + check.Length, data.Length - iv.Length - check.Length))
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(cs, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>The first bytes of the key's hash over the IV: a wrong key may still pass the padding check.</summary>
        private static byte[] KeyCheck(Aes aes)
        {
            // Eight bytes of an HMAC-SHA256 keyed with the AES key over the IV, so the check
            // differs with every IV.
            using (var hmac = new HMACSHA256(aes.Key))
                return hmac.ComputeHash(aes.IV).Take(8).ToArray();
        }

        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            // Fixed salt and 1000 iterations make the same key text always give the same 32-byte
            // (AES-256) key, which Decrypt relies on. Changing either makes every stored value
            // unreadable.
            using (var derive = new Rfc2898DeriveBytes(key ?? string.Empty, Encoding.UTF8.GetBytes("IXRIRIX.Common"), 1000))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
