using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using UCClient;

namespace Addins
{
    /// <summary>Shared helpers of the directory add-ins.</summary>
    public static class Utility
    {
        /// <summary>Writes a line to the debug log (trace listeners) under the add-in's name.</summary>
        public static void DebugLog(string category, string text)
            => Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{category}] {text}");

        /// <summary>AES of the UTF-8 text under a key made from the key name; base64 of IV + cipher text.</summary>
        public static string EncryptAes(string text, string key) => Helper.EncryptAES(Encoding.UTF8.GetBytes(text ?? ""), key);

        /// <summary>The text EncryptAes made, or "" when there is none or it does not decrypt.</summary>
        public static string DecryptAes(string text, string key) => Helper.DecryptAES(text, key);

        public static string DigitsOnly(string text) => new string((text ?? "").Where(char.IsDigit).ToArray());

        /// <summary>Waits the given time.</summary>
        public static Task DoFor(TimeSpan interval) => Task.Delay(interval);

        /// <summary>The claims (payload part) of a JSON web token.</summary>
        public static JObject GetJwtPayload(string jwt)
        {
            var part = jwt.Split('.')[1].Replace('-', '+').Replace('_', '/');
            part = part.PadRight(part.Length + (4 - part.Length % 4) % 4, '=');
            return JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(part)));
        }

        /// <summary>GETs the address with the given headers.</summary>
        public static HttpWebResponse GetWebResponse(Uri uri, KeyValuePair<string, string>[] headers = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            foreach (var header in headers ?? new KeyValuePair<string, string>[0])
                request.Headers[header.Key] = header.Value;
            return (HttpWebResponse)request.GetResponse();
        }

        public static string GetWebResponseContent(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        /// <summary>A message box with the text translated and &lt;1&gt;, &lt;2&gt;… replaced by the arguments.</summary>
        public static DialogResult LocalizedMessageBox(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, params string[] args)
        {
            text = Trans.Translate(text);
            for (var i = 0; i < (args?.Length ?? 0); i++)
                text = text.Replace("<" + (i + 1) + ">", args[i]);
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult LocalizedMessageBox(string text, string caption) => LocalizedMessageBox(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);

        /// <summary>Whether a contact packet matches the searched number, names and place (each empty one matches).</summary>
        public static bool TestUCResult(dbPacket contact, string tel, string who, string where)
            => TestUCResult(contact, new[] { tel }, Split(who), Split(where), new string[0]);

        /// <summary>
        /// Whether a contact packet matches: a number when one of its Telephone entries ends with
        /// it (or it with the entry), digits only, leading zeros ignored; every name in its
        /// ContactName or CompanyName; every place in its Address; every word anywhere in it.
        /// </summary>
        public static bool TestUCResult(dbPacket contact, string[] numbers, string[] names, string[] places, string[] words)
        {
            bool Has(string haystack, string needle) => haystack.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0;
            var wanted = (numbers ?? new string[0]).Select(n => DigitsOnly(n).TrimStart('0')).Where(n => n.Length > 0).ToArray();
            if (wanted.Length > 0)
            {
                var stored = contact.get_SubPacket("Telephone", false).SubPackets.Select(t => DigitsOnly(t.get_Value("", "").ToString()).TrimStart('0')).Where(t => t.Length > 0).ToArray();
                if (!wanted.Any(w => stored.Any(s => s.EndsWith(w) || w.EndsWith(s))))
                    return false;
            }
            var name = contact.get_Value("ContactName", "") + " " + contact.get_Value("CompanyName", "");
            if ((names ?? new string[0]).Any(n => !Has(name, n)))
                return false;
            var address = contact.get_SubPacket("Address", false).Element?.InnerText ?? "";
            if ((places ?? new string[0]).Any(p => !Has(address, p)))
                return false;
            var all = contact.Element?.InnerText ?? "";
            return !(words ?? new string[0]).Any(w => !Has(all, w));
        }

        private static string[] Split(string text) => (text ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>The kinds of field an add-in matches callers on.</summary>
        public enum FieldType
        {
            Phone,
            Email,
        }

        /// <summary>The add-ins' translations; without a translation table the texts stay as written.</summary>
        public static readonly Translator Trans = new Translator();

        public class Translator
        {
            public RightToLeft RightToLeft { get; set; } = RightToLeft.No;

            public string Translate(string text) => text;

            /// <summary>Translates the texts of a form or control and its children.</summary>
            public void TranslateComponent(Control component)
            {
                component.RightToLeft = RightToLeft;
                component.Text = Translate(component.Text);
                foreach (Control child in component.Controls)
                    TranslateComponent(child);
            }
        }
    }

    /// <summary>The AES helpers of the older add-ins (same format as Utility.EncryptAes).</summary>
    public static class Helper
    {
        public static string EncryptAES(byte[] data, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = KeyOf(key);
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    var cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                    return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
                }
            }
        }

        public static string DecryptAES(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            try
            {
                var data = Convert.FromBase64String(text);
                using (var aes = Aes.Create())
                {
                    aes.Key = KeyOf(key);
                    aes.IV = data.Take(16).ToArray();
                    using (var decryptor = aes.CreateDecryptor())
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                }
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
            {
                return "";
            }
        }

        private static byte[] KeyOf(string key)
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
        }
    }

    /// <summary>An add-in's own failure, with a message for the user.</summary>
    public class AddinException : Exception
    {
        public AddinException(string message) : base(message)
        {
        }

        public AddinException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
