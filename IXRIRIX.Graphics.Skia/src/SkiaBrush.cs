/*
 * Holds the one solid color carried by a brush from SkiaGraphics.CreateBrush; the color is fixed
 * once constructed.
 */
using System;
using SkiaSharp;
using IXRIRIX.Common.Graphics;

namespace IXRIRIX.Graphics.Skia
{
    public class SkiaBrush : IBrush, IDisposable
    {
        public SKColor Color { get; }

        public SkiaBrush(SKColor color)
        {
            Color = color;
        }

        public void Dispose()
        {
        }
    }
}
