using System.Drawing;
using System.IO;
using IXRIRIX.Common.Graphics.Primitives;

namespace IXRIRIX.Common.Graphics.Default.Extensions
{
    /// <summary>Conversions to and from System.Drawing (the WinForms side).</summary>
    public static class DrawingExtensions
    {
        /// <summary>The decoded image; null for an empty buffer.</summary>
        public static Image ToImage(this RawImage image)
            => image == null || image.Buffer.Length == 0 ? null : Image.FromStream(new MemoryStream(image.Buffer));

        /// <summary>
        /// System.Drawing takes alpha first.
        /// </summary>
        public static Color ToColor(this UcColor color) => Color.FromArgb(color.A, color.R, color.G, color.B);

        public static UcSize ToUcSize(this Size size) => new UcSize(size.Width, size.Height);

        /// <summary>
        /// Integer coordinates widen to float exactly.
        /// </summary>
        public static UcPointF ToUcPointF(this Point point) => new UcPointF(point.X, point.Y);
    }
}

namespace IXRIRIX.Common.Graphics.Extensions
{
    public static class SizeExtensions
    {
        public static UcSizeF ToUcSizeF(this Size size) => new UcSizeF(size.Width, size.Height);
    }
}
