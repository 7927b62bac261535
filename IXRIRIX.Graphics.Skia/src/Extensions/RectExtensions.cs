/*
 * Converts a UcRectF to SKRect, whose constructor takes left, top, right and bottom edges rather
 * than a width and height.
 */
using IXRIRIX.Common.Graphics.Primitives;
using SkiaSharp;

namespace IXRIRIX.Graphics.Skia.Extensions
{
    public static class RectExtensions
    {
        public static SKRect ToSkRect(this UcRectF r)
        {
            return new SKRect(r.X, r.Y, r.Right, r.Bottom);
        }
    }
}
