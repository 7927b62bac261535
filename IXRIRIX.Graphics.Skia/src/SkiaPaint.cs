/*
 * Implements the drawing interface on a SkiaSharp canvas: each call casts the abstract brush, pen,
 * font, path or image to its Skia type, builds a short-lived SKPaint, draws with it and disposes
 * it. HighQuality is the shared state, read by every paint built after it is set. SetClip and
 * ResetClip push and pop canvas state, so they must be called in pairs.
 */
using SkiaSharp;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Graphics.Skia.Extensions;

namespace IXRIRIX.Graphics.Skia
{
    public class SkiaPaint : IPaint
    {
        /// <summary>
        /// Dispose disposes this canvas, so the paint takes ownership of the canvas passed to the
        /// constructor.
        /// </summary>
        public SKCanvas Canvas { get; }
        public SkiaPaint(SKCanvas c)
        {
            Canvas = c;
        }

        public void Dispose()
        {
            // Disposing the canvas leaves the bitmap it draws on alive; the image owns that
            // bitmap.
            Canvas.Dispose();
        }

        /// <summary>
        /// Each draw call reads this, so a change affects only later calls; true turns on
        /// antialiasing and high filter quality, false turns both off.
        /// </summary>
        public bool HighQuality { get; set; }


        public void Clear(UcColor color)
        {
            Canvas.Clear(color.ToSkColor());
        }

        public void FillEllipse(IBrush brush, UcRectF rect)
        {
            // An object from another backend fails this cast with InvalidCastException; the same
            // holds for every cast in this class.
            var skiaBrush = (SkiaBrush) brush;
            using (var p = new SKPaint {Color = skiaBrush.Color, IsAntialias = HighQuality})
            {
                p.FilterQuality = HighQuality ? SKFilterQuality.High : SKFilterQuality.Low;

                p.Style = SKPaintStyle.Fill;
                p.Color = skiaBrush.Color;
                // DrawOval fits the ellipse inside rect, touching the middle of each side.
                Canvas.DrawOval(rect.ToSkRect(), p);
            }
        }

        public void DrawString(string text, IBrush brush, IFont font, UcPointF point, GraphicsAlignment hAlign, GraphicsAlignment vAlign)
        {
            // Empty text would measure to an empty rect and draw nothing, so it returns early.
            if (string.IsNullOrEmpty(text))
                return;

            var skiaFont = (SkiaFont) font;
            var skiaBrush = (SkiaBrush) brush;

            using (var p = new SKPaint
            {
                Color = skiaBrush.Color,
                IsAntialias = HighQuality,
                Style = SKPaintStyle.Fill,
                Typeface = skiaFont.Typeface,
                TextSize = skiaFont.Size,
                TextAlign = SKTextAlign.Center
            })
            {
                p.FilterQuality = HighQuality ? SKFilterQuality.High : SKFilterQuality.Low;
                var s = SKRect.Empty;
                // MeasureText fills s with the ink bounds of the text at this size; only their
                // width and height are used.
                p.MeasureText(text, ref s);

                var ox = point.X;
                var oy = point.Y;

                switch (hAlign)
                {
                    // With a width of 40 and point.X of 100, Near gives ox 120, so the text spans
                    // 100 to 140; Far gives 80, spanning 60 to 100; Center leaves 100.
                    case GraphicsAlignment.Near:
                        ox += s.Width / 2f;
                        break;
                    case GraphicsAlignment.Far:
                        ox -= s.Width / 2f;
                        break;
                }

                // DrawText treats y as the baseline, so Near drops it by the full height to put
                // the top of the ink near point.Y, Center by half, and Far keeps point.Y as the
                // baseline.
                switch (vAlign)
                {
                    case GraphicsAlignment.Center:
                        oy += s.Height / 2f;
                        break;
                    case GraphicsAlignment.Near:
                        oy += s.Height;
                        break;
                }
                Canvas.DrawText(text, ox, oy, p);
            }
        }

        public void SetClip(IPath path)
        {
            var skiaPath = (SkiaPath) path;

            // Save pushes the canvas state so ResetClip can pop it; each SetClip needs exactly one
            // ResetClip, and nested clips intersect.
            Canvas.Save();
            // Antialias is off, so clip edges are hard pixel boundaries whatever HighQuality is.
            Canvas.ClipPath(skiaPath.Path, SKClipOperation.Intersect, false);
        }

        public void DrawImage(IImage photo, UcRectF srcRect, UcRectF destRect)
        {
            var skphoto = (SkiaImage) photo;
            using (var p = new SKPaint {IsAntialias = HighQuality})
            {
                p.FilterQuality = HighQuality ? SKFilterQuality.High : SKFilterQuality.Low;
                // Only the srcRect part of the bitmap is drawn, stretched to fill destRect.
                Canvas.DrawBitmap(skphoto.Bitmap, srcRect.ToSkRect(), destRect.ToSkRect(), p);
            }
        }

        public void ResetClip()
        {
            // Restore undoes the state saved by SetClip, including any transforms made since.
            Canvas.Restore();
        }

        public void DrawEllipse(IPen pen, UcRectF rect)
        {
            using (var p = CreatePenPaint(pen))
                Canvas.DrawOval(rect.ToSkRect(), p);
        }

        public void DrawImageUnscaled(IImage imageToDraw, UcPointF location)
        {
            var img = (SkiaImage) imageToDraw;
            using (var paint = new SKPaint {IsAntialias = HighQuality})
            {
                paint.FilterQuality = HighQuality ? SKFilterQuality.High : SKFilterQuality.Low;
                // The bitmap keeps its own pixel size, with its top-left corner at location.
                Canvas.DrawBitmap(img.Bitmap, location.ToSKPoint(), paint);
            }
        }


        /// <summary>
        /// The same radius is used on both axes, so corners are circular.
        /// </summary>
        public void FillRoundedRectangle(IBrush brush, UcRectF rect, int radius)
        {
            // The int radius is passed as the x and y corner radii of the rounded rectangle.
            using (var p = CreateFillPaint(brush))
                Canvas.DrawRoundRect(rect.ToSkRect(), radius, radius, p);
        }

        public void DrawRoundedRectangle(IPen pen, UcRectF rect, int radius)
        {
            // Stroke style draws only the outline, centered on the rectangle edge, so half the pen
            // thickness falls outside rect.
            using (var p = CreatePenPaint(pen))
                Canvas.DrawRoundRect(rect.ToSkRect(), radius, radius, p);
        }

        public void FillPath(IBrush brush, IPath path)
        {
            using (var p = CreateFillPaint(brush))
                Canvas.DrawPath(((SkiaPath) path).Path, p);
        }

        public void DrawLine(IPen pen, UcPointF p1, UcPointF p2)
        {
            var skpen = (SkiaPen) pen;
            using (var p = CreatePenPaint(pen))
                Canvas.DrawLine(p1.ToSKPoint(), p2.ToSKPoint(), p);
        }

        public void FillRectangle(IBrush brush, UcRectF rect)
        {
            using(var p = CreateFillPaint(brush))
                Canvas.DrawRect(rect.ToSkRect(), p);
        }

        /// <summary>
        /// The caller owns the returned paint and must dispose it.
        /// </summary>
        private SKPaint CreateFillPaint(IBrush brush)
        {
            // Only the brush's color is used; the paint has no shader, so fills are solid.
            var b = (SkiaBrush) brush;
            return new SKPaint()
            {
                Color = b.Color, 
                IsAntialias = HighQuality,
                FilterQuality = HighQuality ? SKFilterQuality.High : SKFilterQuality.Low,
                Style = SKPaintStyle.Fill

            };
        }

        private SKPaint CreatePenPaint(IPen pen)
        {
            // Thickness 0 gives Skia's hairline stroke, one pixel wide at any scale.
            var p = (SkiaPen) pen;
            return new SKPaint()
            {
                Color = p.Color,
                StrokeWidth = p.Thickness,
                IsAntialias = HighQuality,
                FilterQuality = HighQuality ? SKFilterQuality.High : SKFilterQuality.Low,
                Style = SKPaintStyle.Stroke
            };
        }
    }
}
