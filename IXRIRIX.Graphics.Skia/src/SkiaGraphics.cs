/*
 * Acts as the Skia-backed graphics engine: it decodes or allocates images and creates brushes,
 * pens, paths and fonts from engine-neutral values, converting colors through ToSkColor. Each
 * image it creates keeps a reference back to this engine. An optional font loader supplies font
 * bytes when the system has no typeface for a requested family.
 */
using System.IO;
using SkiaSharp;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Graphics.Skia.Extensions;

namespace IXRIRIX.Graphics.Skia
{
    public class SkiaGraphics : IGraphicsEngine
    {
        private readonly IFontLoader _fontLoader;

        public SkiaGraphics(IFontLoader fontLoader = null)
        {
            _fontLoader = fontLoader;
        }

        public IImage CreateImage(RawImage img)
        {
            // The codec is disposed once decoding is done, but its EncodedFormat is handed to the
            // image so later saves reuse the source format.
            using (var codec = SKCodec.Create(new MemoryStream(img.Buffer)))
            {
                var bitmap = SKBitmap.Decode(codec);
                return new SkiaImage(bitmap, this, codec.EncodedFormat);
            }
        }

        public IImage CreateBlankImage(int w, int h)
        {
            return new SkiaImage(new SKBitmap(w, h), this);
        }

        public IBrush CreateBrush(UcColor color)
        {
            return new SkiaBrush(color.ToSkColor());
        }

        public IPen CreatePen(UcColor color, float thickness)
        {
            return new SkiaPen(color.ToSkColor(), thickness);
        }

        public IPath CreatePath()
        {
            // EvenOdd fill means overlapping shapes, such as a rectangle inside an ellipse, leave
            // a hole where they overlap when the path is filled.
            return new SkiaPath(new SKPath {FillType = SKPathFillType.EvenOdd});
        }

        public UcSizeF MeasureString(string text, IFont ucFont)
        {
            // Only fonts made by this engine work here; any other IFont makes this cast throw
            // InvalidCastException.
            var skiaFont = (SkiaFont) ucFont;
            using (var p = new SKPaint
            {
                Typeface = skiaFont.Typeface,
                TextSize = skiaFont.Size,
            })
            {
                var s = SKRect.Empty;
                // The size comes from the glyph bounds rectangle that MeasureText fills in, not
                // from the advance width it returns.
                p.MeasureText(text, ref s);
                return new UcSizeF(s.Width, s.Height);
            }
        }

        public IFont CreateFont(string family, string style, float fontSize)
        {
            var tf = SKTypeface.FromFamilyName(family, ParseStyle(style));
            // When no installed typeface matches, the loader's bytes for the family are read and
            // the first face in them is used.
            if (tf == null && _fontLoader != null)
                tf = SKTypeface.FromStream(new MemoryStream(_fontLoader.LoadFont(family)), 0);
            return new SkiaFont(tf, fontSize);
        }

        private static SKFontStyle ParseStyle(string style)
        {
            return SKFontStyle.Normal;
        }
    }
}
