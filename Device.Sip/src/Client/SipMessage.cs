using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Device.Sip.Utils;
using IXRIRIX.Common.Extensions;
using DialogInfo = Device.Sip.Client.Extras.dialoginfo;

namespace Device.Sip.Client
{
    /// <summary>
    /// A SIP message read from its text: headers, body, the parts of a multipart body (a BLF list NOTIFY carries one
    /// dialog-info document per part) and the parties named in From, To and P-Asserted-Identity.
    /// </summary>
    public class SipMessage
    {
        public SipMessage(string message)
        {
            var parsed = SipParser.Parse(message, true);

            Headers = parsed.Headers;
            Body = parsed.Body ?? string.Empty;
            Extras = ReadExtras(Headers["Content-Type"], Body);
        }

        #region Properties

        public NameValueCollection Headers { get; }

        public string Body { get; }

        public Extra[] Extras { get; }

        public NameAddress FromContact => NameAddress.Parse(Headers["From"]);

        public NameAddress ToContact => NameAddress.Parse(Headers["To"]);

        /// <summary>
        /// The first P-Asserted-Identity, or null when the message has none.
        /// </summary>
        public NameAddress AssertedIdentityContact => NameAddress.Parse(Headers["P-Asserted-Identity"]);

        public string CallInfo => Headers["Call-Info"];

        public string UserAgent => Headers["User-Agent"];

        public string Server => Headers["Server"];

        #endregion

        #region Methods

        private static Extra[] ReadExtras(string contentType, string body)
        {
            if (contentType is null || !contentType.TrimStart().StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
                return new Extra[0];

            var boundary = contentType.Split(';')
                                      .Select(s => s.Trim())
                                      .FirstOrDefault(s => s.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))?
                                      .Substring(9).Trim('"');

            if (boundary.IsNullOrEmpty())
                return new Extra[0];

            var result = new List<Extra>();

            // The text before the first delimiter is preamble, and "--" after the last one closes the body.
            foreach (var part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None).Skip(1))
            {
                var text = part.Trim();

                if (text.Length == 0 || text.StartsWith("--"))
                    continue;

                var parsed = SipParser.Parse(text, false);
                var type = parsed.Headers["Content-Type"];
                object content = parsed.Body;

                if (type != null && type.IndexOf("dialog-info+xml", StringComparison.OrdinalIgnoreCase) >= 0 &&
                    parsed.Body.TryDeserialize<DialogInfo>(out var info))
                {
                    content = info;
                }

                result.Add(new Extra { ContentType = type, Content = content });
            }

            return result.ToArray();
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// One part of a multipart body: a dialog-info document when it is one, otherwise its text.
        /// </summary>
        public class Extra
        {
            public string ContentType { get; set; }

            public object Content { get; set; }
        }

        /// <summary>
        /// A party as a header names it: Address is the URI ("sip:100@host", no parameters), Name the display name
        /// (null when there is none).
        /// </summary>
        public class NameAddress
        {
            public string Address { get; set; }

            public string Name { get; set; }

            public static NameAddress Parse(string value)
            {
                if (value.IsNullOrEmpty())
                    return null;

                var lt = value.IndexOf('<');

                if (lt < 0)
                    return new NameAddress { Address = value.Split(';', ',')[0].Trim() };

                var gt = value.IndexOf('>', lt);
                var name = value.Substring(0, lt).Trim().Trim('"');

                return new NameAddress
                {
                    Address = value.Substring(lt + 1, (gt < 0 ? value.Length : gt) - lt - 1).Trim(),
                    Name = name.Length == 0 ? null : name,
                };
            }
        }

        #endregion
    }
}
