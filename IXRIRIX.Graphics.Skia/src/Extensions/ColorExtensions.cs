/*
 * Converts colors between the engine-neutral UcColor and SkiaSharp's SKColor in both directions,
 * keeping all four channels; note SKColor's constructor takes alpha last, while FromArgb takes it
 * first.
 */
using SkiaSharp;
using IXRIRIX.Common.Graphics.Primitives;

namespace IXRIRIX.Graphics.Skia.Extensions
{
    public static class ColorExtensions
    {
        public static UcColor ToUcColor(this SKColor color)
        {
            return UcColor.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
        }

        public static SKColor ToSkColor(this UcColor color)
        {
            return new SKColor(color.R, color.G, color.B, color.A);
        }
    }
}
