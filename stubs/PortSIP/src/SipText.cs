// Replaces the PortSIP VoIP SDK: the SIP message text (RFC 3261 section 7) the signalling engine reads and writes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PortSIP
{
    /// <summary>One SIP request or response: start line, ordered headers, body.</summary>
    internal sealed class SipText
    {
        private static readonly Dictionary<string, string> Compact = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "i", "Call-ID" }, { "f", "From" }, { "t", "To" }, { "v", "Via" }, { "m", "Contact" },
            { "l", "Content-Length" }, { "c", "Content-Type" }, { "o", "Event" }, { "r", "Refer-To" },
        };

        public string Method;
        public string Uri;
        public int Status;
        public string Reason;
        public readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public string Body = "";

        public bool IsRequest => Method != null;

        public string this[string name]
        {
            get => Headers.Where(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
            set
            {
                var i = Headers.FindIndex(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
                Headers.RemoveAll(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (value != null)
                    Headers.Insert(i < 0 ? Headers.Count : i, new KeyValuePair<string, string>(name, value));
            }
        }

        public IEnumerable<string> All(string name) =>
            Headers.Where(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value);

        public void Add(string name, string value) => Headers.Add(new KeyValuePair<string, string>(name, value));

        public int CSeqNumber => int.Parse(this["CSeq"].Trim().Split(' ')[0]);
        public string CSeqMethod => this["CSeq"].Trim().Split(' ').Last();
        public string TopBranch => Param(this["Via"], "branch");

        public static SipText Parse(string text)
        {
            var split = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            var head = split < 0 ? text : text.Substring(0, split);
            var msg = new SipText { Body = split < 0 ? "" : text.Substring(split + 4) };
            var lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
            var first = lines[0].Split(new[] { ' ' }, 3);
            if (first[0].StartsWith("SIP/", StringComparison.OrdinalIgnoreCase))
            {
                msg.Status = int.Parse(first[1]);
                msg.Reason = first.Length > 2 ? first[2] : "";
            }
            else
            {
                msg.Method = first[0].ToUpperInvariant();
                msg.Uri = first[1];
            }

            foreach (var line in lines.Skip(1))
            {
                if (line.Length == 0) continue;
                if ((line[0] == ' ' || line[0] == '\t') && msg.Headers.Count > 0)
                {
                    var last = msg.Headers[msg.Headers.Count - 1];
                    msg.Headers[msg.Headers.Count - 1] = new KeyValuePair<string, string>(last.Key, last.Value + " " + line.Trim());
                    continue;
                }
                var colon = line.IndexOf(':');
                if (colon <= 0) continue;
                var name = line.Substring(0, colon).Trim();
                msg.Add(Compact.TryGetValue(name, out var full) ? full : name, line.Substring(colon + 1).Trim());
            }
            return msg;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(IsRequest ? $"{Method} {Uri} SIP/2.0\r\n" : $"SIP/2.0 {Status} {Reason}\r\n");
            foreach (var h in Headers.Where(h => !h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)))
                sb.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
            sb.Append("Content-Length: ").Append(Encoding.UTF8.GetByteCount(Body ?? "")).Append("\r\n\r\n");
            sb.Append(Body);
            return sb.ToString();
        }

        /// <summary>A ;name=value parameter of a header value (outside its &lt;uri&gt;), or null.</summary>
        public static string Param(string value, string name)
        {
            if (value == null) return null;
            var gt = value.LastIndexOf('>');
            foreach (var part in value.Substring(gt + 1).Split(';').Skip(1))
            {
                var kv = part.Split(new[] { '=' }, 2);
                if (kv[0].Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                    return kv.Length > 1 ? kv[1].Trim().Trim('"') : "";
            }
            return null;
        }

        /// <summary>The URI inside a name-addr ("Name" &lt;sip:u@h&gt;;tag=x) or an addr-spec (sip:u@h;tag=x).</summary>
        public static string UriOf(string value)
        {
            if (value == null) return null;
            var lt = value.IndexOf('<');
            if (lt >= 0)
                return value.Substring(lt + 1, value.IndexOf('>', lt) - lt - 1);
            return value.Split(';')[0].Trim();
        }

        /// <summary>The user part of a sip: URI, or the URI itself when it has no user.</summary>
        public static string UserOf(string uri)
        {
            uri = UriOf(uri) ?? "";
            var colon = uri.IndexOf(':');
            var rest = colon >= 0 ? uri.Substring(colon + 1) : uri;
            var at = rest.IndexOf('@');
            return at >= 0 ? rest.Substring(0, at) : rest.Split(';')[0];
        }

        public static string NewToken() => Guid.NewGuid().ToString("N").Substring(0, 10);

        public static string Md5(string s) =>
            string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));

        /// <summary>Digest parameters of a WWW-/Proxy-Authenticate or Authorization value.</summary>
        public static Dictionary<string, string> DigestParams(string value)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var s = value.Trim();
            if (s.StartsWith("Digest", StringComparison.OrdinalIgnoreCase)) s = s.Substring(6);
            var i = 0;
            while (i < s.Length)
            {
                while (i < s.Length && (s[i] == ',' || char.IsWhiteSpace(s[i]))) i++;
                var eq = s.IndexOf('=', i);
                if (eq < 0) break;
                var key = s.Substring(i, eq - i).Trim();
                i = eq + 1;
                string val;
                if (i < s.Length && s[i] == '"')
                {
                    var end = s.IndexOf('"', i + 1);
                    val = s.Substring(i + 1, end - i - 1);
                    i = end + 1;
                }
                else
                {
                    var end = s.IndexOf(',', i);
                    if (end < 0) end = s.Length;
                    val = s.Substring(i, end - i).Trim();
                    i = end;
                }
                result[key] = val;
            }
            return result;
        }
    }
}
