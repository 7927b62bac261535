/*
 * Holds raw image bytes with their MIME type, loaded from a file or given directly, and renders
 * them as a base64 data URI through HtmlUtils.ToDataUri for embedding in HTML.
 */
using System.IO;
using MyWebWindow.Utils;

namespace MyWebWindow.Misc
{
    public class BufferImage
    {
        public static BufferImage FromFile(string fileName, string mimeType = "image/png")
        {
            return new BufferImage(File.ReadAllBytes(fileName), mimeType);
        }
        public BufferImage(byte[] buffer, string mimeType)
        {
            Buffer = buffer;
            MimeType = mimeType;
        }

        public byte[] Buffer { get; }

        public string MimeType { get; }

        public string ToHtmlBase64()
        {
            return HtmlUtils.ToDataUri(Buffer, MimeType);
        }
    }
}
