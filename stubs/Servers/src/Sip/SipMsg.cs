// Stand-in SIP server (replaces a SIP PBX / registrar): the SIP message text it reads and writes (RFC 3261 section 7).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace StubServers.Sip
{
    internal sealed class SipMsg
    {
        /// <summary>
        /// Only these compact forms are expanded. RFC 3261 defines others, such as "s" for Subject
        /// and "k" for Supported, and those stay under their one-letter name.
        /// </summary>
        private static readonly Dictionary<string, string> Compact = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "i", "Call-ID" }, { "f", "From" }, { "t", "To" }, { "v", "Via" }, { "m", "Contact" },
            { "l", "Content-Length" }, { "c", "Content-Type" }, { "o", "Event" }, { "r", "Refer-To" },
        };

        public string Method, Uri, Reason;
        public int Status;
        public readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public string Body = "";

        public bool IsRequest => Method != null;

        public string this[string name]
        {
            get => All(name).FirstOrDefault();
            set
            {
                Headers.RemoveAll(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (value != null) Add(name, value);
            }
        }

        public IEnumerable<string> All(string name) =>
            Headers.Where(h => h.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value);

        public SipMsg Add(string name, string value)
        {
            Headers.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        public int CSeqNumber => int.Parse(this["CSeq"].Trim().Split(' ')[0]);
        public string CSeqMethod => this["CSeq"].Trim().Split(' ').Last();
        public string TopBranch => Param(this["Via"], "branch");
        public string FromTag => Param(this["From"], "tag");
        public string ToTag => Param(this["To"], "tag");

        public static SipMsg Parse(string text)
        {
            var split = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            var msg = new SipMsg { Body = split < 0 ? "" : text.Substring(split + 4) };
            var lines = (split < 0 ? text : text.Substring(0, split)).Split(new[] { "\r\n" }, StringSplitOptions.None);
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
                // Each line is read as a separate header. RFC 3261 lets a header continue on a
                // following line that starts with whitespace, but here such a line is skipped if
                // it has no colon and is otherwise taken as a header of its own.
                var colon = line.IndexOf(':');
                if (colon <= 0) continue;
                var name = line.Substring(0, colon).Trim();
                msg.Add(Compact.TryGetValue(name, out var full) ? full : name, line.Substring(colon + 1).Trim());
            }
            return msg;
        }

        public override string ToString()
        {
            var sb = new StringBuilder(IsRequest ? $"{Method} {Uri} SIP/2.0\r\n" : $"SIP/2.0 {Status} {Reason}\r\n");
            foreach (var h in Headers.Where(h => !h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)))
                sb.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
            sb.Append("Content-Length: ").Append(Encoding.UTF8.GetByteCount(Body)).Append("\r\n\r\n").Append(Body);
            return sb.ToString();
        }

        public static string Param(string value, string name)
        {
            if (value == null) return null;
            foreach (var part in value.Substring(value.LastIndexOf('>') + 1).Split(';').Skip(1))
            {
                var kv = part.Split(new[] { '=' }, 2);
                if (kv[0].Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                    return kv.Length > 1 ? kv[1].Trim().Trim('"') : "";
            }
            return null;
        }

        public static string UriOf(string value)
        {
            if (value == null) return null;
            var lt = value.IndexOf('<');
            return lt >= 0 ? value.Substring(lt + 1, value.IndexOf('>', lt) - lt - 1) : value.Split(';')[0].Trim();
        }

        /// <summary>User part of a sip: URI (without URI parameters or headers).</summary>
        public static string UserOf(string value)
        {
            var uri = UriOf(value) ?? "";
            var rest = uri.Substring(uri.IndexOf(':') + 1);
            var at = rest.IndexOf('@');
            return (at >= 0 ? rest.Substring(0, at) : rest).Split(';', '?')[0];
        }

        public static string Token() => Guid.NewGuid().ToString("N").Substring(0, 10);

        public static string Md5(string s) =>
            string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));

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
                int end;
                if (i < s.Length && s[i] == '"')
                {
                    end = s.IndexOf('"', i + 1);
                    result[key] = s.Substring(i + 1, end - i - 1);
                    i = end + 1;
                }
                else
                {
                    end = s.IndexOf(',', i);
                    if (end < 0) end = s.Length;
                    result[key] = s.Substring(i, end - i).Trim();
                    i = end;
                }
            }
            return result;
        }

        /// <summary>Cuts one message off a TCP byte stream (headers to the blank line, then Content-Length bytes).</summary>
        public static bool TryFrame(List<byte> data, out string text)
        {
            text = null;
            while (data.Count >= 2 && data[0] == '\r' && data[1] == '\n')
                data.RemoveRange(0, 2);
            var raw = data.ToArray();
            var end = -1;
            for (var i = 0; i + 3 < raw.Length && end < 0; i++)
                if (raw[i] == '\r' && raw[i + 1] == '\n' && raw[i + 2] == '\r' && raw[i + 3] == '\n') end = i;
            if (end < 0) return false;
            var length = int.TryParse(Parse(Encoding.UTF8.GetString(raw, 0, end))["Content-Length"], out var l) ? l : 0;
            if (raw.Length < end + 4 + length) return false;
            text = Encoding.UTF8.GetString(raw, 0, end + 4 + length);
            data.RemoveRange(0, end + 4 + length);
            return true;
        }
    }
}
