/*
 * Converts points between UcPointF and SKPoint by copying X and Y unchanged, so a round trip gives
 * back the same coordinates.
 */
using SkiaSharp;
using IXRIRIX.Common.Graphics.Primitives;

namespace IXRIRIX.Graphics.Skia.Extensions
{
    public static class PointExtensions
    {
        public static SKPoint ToSKPoint(this UcPointF ucPoint)
        {
            return new SKPoint(ucPoint.X, ucPoint.Y);
        }

        public static UcPointF ToUcPointF(this SKPoint ucPoint)
        {
            return new UcPointF(ucPoint.X, ucPoint.Y);
        }
    }
}
