using IXRIRIX.Common.Graphics;
using MyWebWindow.Misc;
using MyWebWindow.Utils;

namespace IXRIRIX.Common.X.Extensions
{
    /// <summary>
    /// Images for pages and windows; a missing image stays null.
    /// </summary>
    public static class RawImageExtensions
    {
        public static string ToDataUri(this RawImage image)
        {
            return image == null ? null : HtmlUtils.ToDataUri(image.Buffer, image.MimeType);
        }

        public static BufferImage ToBufferImage(this RawImage image)
        {
            return image == null ? null : new BufferImage(image.Buffer, image.MimeType);
        }
    }
}
