/*
 * Wraps an SKPath that it owns and disposes, adding ellipses and rectangles given as UcRectF
 * bounds; each ellipse is inscribed in its rectangle.
 */
using SkiaSharp;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Graphics.Skia.Extensions;

namespace IXRIRIX.Graphics.Skia
{
    public class SkiaPath : IPath
    {
        public SKPath Path { get; }

        public SkiaPath(SKPath path)
        {
            Path = path;
        }
        public void Dispose()
        {
            Path.Dispose();
        }

        public void AddEllipse(UcRectF rect)
        {
            Path.AddOval(rect.ToSkRect());
        }

        public void AddRectangle(UcRectF rect)
        {
            Path.AddRect(rect.ToSkRect());
        }
    }
}
