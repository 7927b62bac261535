/*
 * Splits text into an optional first prefix line, a run of key-value headers and a trailing body.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using IXRIRIX.Common.Extensions;

namespace Device.Sip.Utils
{
    public static class SipParser
    {
        public class Parsed
        {
            public String                 Prefix  { get; set; }
            public String                 Body    { get; set; }
            public NameValueCollection    Headers { get; } = new NameValueCollection();
        }

        public static Parsed Parse(String str, Boolean hasPrefix)
        {
            String key = null, val = null;

            // Splitting on '\n' and then trimming trailing whitespace also removes the '\r' from
            // CRLF line ends.
            var lines = str.Split('\n')
                           .Select(s => s.TrimEnd(Array.Empty<Char>()))
                           .ToArray();

            if (lines.Length == 0)
                return null;

            var ret = new Parsed();
            var idx = 0;

            if (hasPrefix)
            {
                ret.Prefix = lines[0];
                idx = 1;
            }

            while (idx < lines.Length)
            {
                // Headers stop at the first line that ExtractKeyValue rejects. A repeated key is
                // appended to the existing entry.
                if (!lines[idx].ExtractKeyValue(ref key, ref val, ":"))
                    break;

                ret.Headers.Add(key, val);
                idx++;
            }

            // The body holds the rejected line and everything after it, trimmed at both ends. It
            // is empty when every line was a header.
            ret.Body = String.Join("\n", lines.Skip(idx)).Trim();

            return ret;
        }
    }
}
