using System;
using System.Text;
using MyWebWindow.Utils;

namespace MyWebWindow
{
    /// <summary>
    /// What a locator found for a URL: text or bytes with a MIME type, or another URL to use as is.
    /// </summary>
    public class Resource
    {
        public Resource(string text, string mimeType)
        {
            Text = text;
            MimeType = mimeType;
        }

        public Resource(byte[] binary, string mimeType, Encoding encoding = null)
        {
            Binary = binary;
            MimeType = mimeType;
            // The encoding only matters for binary content. Without one, UTF-8 is used.
            Encoding = encoding ?? Encoding.UTF8;
        }

        private Resource()
        {
        }

        /// <summary>
        /// A URL resource has no text, binary content or MIME type.
        /// </summary>
        public static Resource FromUrl(string url) => new Resource { Url = url };

        public string Text { get; }
        public byte[] Binary { get; }
        public Encoding Encoding { get; } = Encoding.UTF8;
        public string Url { get; private set; }
        public bool IsUrl => Url != null;
        public string MimeType { get; }

        /// <summary>
        /// For example, "text/html", "application/json" and "image/svg+xml" all count as text.
        /// </summary>
        public bool IsTextMimeType => MimeType != null &&
                                      (MimeType.StartsWith("text/", StringComparison.OrdinalIgnoreCase) ||
                                       MimeType.EndsWith("javascript", StringComparison.OrdinalIgnoreCase) ||
                                       MimeType.EndsWith("json", StringComparison.OrdinalIgnoreCase) ||
                                       MimeType.EndsWith("xml", StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Text wins. Otherwise the binary content is decoded with Encoding.
        /// </summary>
        public string GetStringRepresentation() => Text ?? Encoding.GetString(Binary);

        public string ToDataUri()
        {
            // Without a MIME type the data URI is typed as octet-stream.
            var mimeType = MimeType ?? "application/octet-stream";
            return Text != null ? HtmlUtils.ToDataUri(Text, mimeType) : HtmlUtils.ToDataUri(Binary, mimeType);
        }
    }
}
