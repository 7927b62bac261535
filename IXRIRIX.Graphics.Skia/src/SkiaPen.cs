/*
 * Holds a pen's color and stroke thickness for SkiaGraphics.CreatePen; both are fixed once
 * constructed, so changing either needs a new pen.
 */
using SkiaSharp;
using IXRIRIX.Common.Graphics;

namespace IXRIRIX.Graphics.Skia
{
    public class SkiaPen : IPen
    {
        public SKColor Color { get; }
        public float Thickness { get; }

        public SkiaPen(SKColor color, float thickness)
        {
            Color = color;
            Thickness = thickness;
        }

        public void Dispose()
        {

        }
    }
}
