/*
 * Checks that the Skia engine draws fills, clipped fills and text onto a blank image, that
 * encoding to PNG and decoding keeps those pixels, and that Near and Far text alignment put the
 * glyph on the expected side of its anchor point. A live image is read with GetPixel between
 * BeginEdit and EndEdit; the decoded copy is read directly.
 */
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Graphics.Skia;
using Xunit;

namespace Integrator.Tests.SkiaGraphicsEngine
{
    public class SkiaGraphicsTests
    {
        /// <summary>
        /// A pixel is dark only when all three channels are below 128, so black glyph pixels count
        /// and the white background never does.
        /// </summary>
        private static bool IsDark(UcColor c) => c.R < 128 && c.G < 128 && c.B < 128;

        [Fact]
        public void DrawsShapesClipsAndTextThenEncodesAndDecodesThePicture()
        {
            IGraphicsEngine engine = new SkiaGraphics();
            RawImage raw;
            using (var image = engine.CreateBlankImage(80, 40))
            {
                using (var paint = image.CreatePaint())
                {
                    paint.Clear(UcColor.FromArgb(255, 255, 255));
                    paint.FillRectangle(engine.CreateBrush(UcColor.FromArgb(255, 0, 0)), new UcRectF(0, 0, 10, 10));
                    // a ring: the ellipse cuts a hole into the rectangle of the clip path
                    using (var clip = engine.CreatePath())
                    {
                        // The clip is the 20x20 square from (0,20) with an ellipse spanning 5..15
                        // by 25..35 inside it; the blue fill covers the square but not the hole,
                        // so (2,22) is blue and the centre (10,30) stays white.
                        clip.AddRectangle(new UcRectF(0, 20, 20, 20));
                        clip.AddEllipse(new UcRectF(5, 25, 10, 10));
                        paint.SetClip(clip);
                        paint.FillRectangle(engine.CreateBrush(UcColor.FromArgb(0, 0, 255)), new UcRectF(0, 0, 80, 40));
                        paint.ResetClip();
                    }
                    var font = engine.CreateFont("DejaVu Sans", "Regular", 24);
                    Assert.True(engine.MeasureString("H", font).Height > 10);
                    paint.DrawString("H", engine.CreateBrush(UcColor.Black), font, new UcPointF(50, 20), GraphicsAlignment.Center, GraphicsAlignment.Center);
                }
                image.BeginEdit();
                // (5,5) lies inside the red 10x10 square at the origin.
                Assert.Equal(UcColor.FromArgb(255, 0, 0), image.GetPixel(5, 5));
                image.EndEdit();
                // The picture is encoded here, while the image is still open; the checks below
                // expect PNG.
                raw = image.ToRawImage();
            }

            Assert.Equal("image/png", raw.MimeType);
            using (var decoded = engine.CreateImage(raw))
            {
                Assert.Equal(80, decoded.Width);
                Assert.Equal(UcColor.FromArgb(255, 0, 0), decoded.GetPixel(5, 5));
                Assert.Equal(UcColor.FromArgb(0, 0, 255), decoded.GetPixel(2, 22));
                Assert.Equal(UcColor.FromArgb(255, 255, 255), decoded.GetPixel(10, 30));
                // (30,5) lies outside every fill, so it keeps the white clear colour.
                Assert.Equal(UcColor.FromArgb(255, 255, 255), decoded.GetPixel(30, 5));
                // the H's left stem and bar lie around the point, nothing far left or right of it
                var stem = 0;
                // Row 20 is scanned from 38 to 62 around the anchor (50,20); ten or more dark
                // pixels there show that the centred H's bar crosses the point.
                for (var x = 38; x <= 62; x++)
                    if (IsDark(decoded.GetPixel(x, 20))) stem++;
                Assert.True(stem >= 10, "the bar of the H crosses the point");
                Assert.False(IsDark(decoded.GetPixel(75, 20)));
                Assert.False(IsDark(decoded.GetPixel(50, 2)));
            }

            // near-aligned text starts right of and below its point, far-aligned text ends left of and above it
            using (var image = engine.CreateBlankImage(80, 80))
            {
                using (var paint = image.CreatePaint())
                {
                    paint.Clear(UcColor.FromArgb(255, 255, 255));
                    var font = engine.CreateFont("DejaVu Sans", "Regular", 16);
                    paint.DrawString("H", engine.CreateBrush(UcColor.Black), font, new UcPointF(20, 20), GraphicsAlignment.Near, GraphicsAlignment.Near);
                    paint.DrawString("H", engine.CreateBrush(UcColor.Black), font, new UcPointF(60, 60), GraphicsAlignment.Far, GraphicsAlignment.Far);
                }
                image.BeginEdit();
                // Counts dark pixels in the 20x20 square whose top-left corner is (left, top).
                int Dark(int left, int top)
                {
                    var n = 0;
                    for (var x = left; x < left + 20; x++)
                        for (var y = top; y < top + 20; y++)
                            if (IsDark(image.GetPixel(x, y))) n++;
                    return n;
                }
                // Near/Near at (20,20) puts the glyph in the square starting there, and Far/Far at
                // (60,60) puts it in the square ending there, starting at (40,40); the squares at
                // (0,0) and (60,60) must stay empty.
                Assert.Equal((0, 0), (Dark(0, 0), Dark(60, 60)));
                Assert.True(Dark(20, 20) > 10 && Dark(40, 40) > 10);
                image.EndEdit();
            }
        }
    }
}
