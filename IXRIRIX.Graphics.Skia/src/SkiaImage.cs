/*
 * Wraps an SKBitmap as an engine image, offering per-pixel access, canvas drawing, cloning and
 * encoding to a stream or byte buffer. Pixel reads and writes go through SKBitmap unless BeginEdit
 * has captured the raw pixel pointer; after that they hit memory directly until EndEdit clears it.
 * Saving encodes in the image's Codec format and falls back to PNG, and ToRawImage maps whichever
 * format was used to a MIME type.
 */
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Graphics.Skia.Extensions;

namespace IXRIRIX.Graphics.Skia
{
    public class SkiaImage : IImage
    {
        public SKBitmap Bitmap { get; }
        public SKEncodedImageFormat Codec { get; }
        public SkiaImage(SKBitmap bitmap, IGraphicsEngine graphics, SKEncodedImageFormat codec = SKEncodedImageFormat.Png)
        {
            Bitmap = bitmap;
            Codec = codec;
            Graphics = graphics;
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }

        public IGraphicsEngine Graphics { get; }

        public IPaint CreatePaint()
        {
            // Each call makes a new canvas over this bitmap, so drawing through the returned paint
            // changes this image's own pixels.
            var canvas = new SKCanvas(Bitmap);
            return new SkiaPaint(canvas);
        }

        public unsafe void BeginEdit()
        {
            _editPtr = (uint*) Bitmap.GetPixels();
        }

        public unsafe void EndEdit()
        {
            _editPtr = null;
        }

        public unsafe UcColor GetPixel(int x, int y)
        {
            // Direct mode indexes row-major with Width pixels per row, e.g. (3,2) in a 100-wide
            // image is element 203; callers must keep x and y inside the image, as nothing here
            // checks them.
            if (_editPtr != null)
                return new SKColor(*(_editPtr + Bitmap.Width*y + x)).ToUcColor();
            else
                return Bitmap.GetPixel(x, y).ToUcColor();
        }

        public unsafe void SetPixel(int x, int y, UcColor color)
        {
            if (_editPtr != null)
                *(_editPtr + Bitmap.Width*y + x) = (uint) color.ToSkColor();
            else
                Bitmap.SetPixel(x, y, color.ToSkColor());
        }

        public int Width => Bitmap.Width;

        public int Height => Bitmap.Height;

        public void Save(Stream ms)
        {
            InnerSave(ms);
        }

        public RawImage ToRawImage()
        {
            using (var ms = new MemoryStream())
            {
                var type = InnerSave(ms);
                // The format actually used is looked up here; one outside the five MimeTypes keys
                // makes the dictionary indexer throw KeyNotFoundException.
                return new RawImage(ms.ToArray(), MimeTypes[type]);
            }
        }

        private SKEncodedImageFormat InnerSave(Stream ms)
        {
            using (var image = SKImage.FromPixels(Bitmap.PeekPixels()))
            {
                var format = Codec;
                // A null result means Skia could not encode in this format, which triggers the
                // single retry as PNG below.
                var raw = image.Encode(format, 100);
                try
                {
                    if (raw == null)
                    {
                        format = SKEncodedImageFormat.Png;
                        raw = image.Encode(format, 100);
                    }

                    raw.ThrowIfNull("Cannot save the image!");

                    var buff = raw.ToArray();
                    ms.Write(buff, 0, buff.Length);
                    ms.Flush();
                    // Returning the format used, not Codec, lets ToRawImage pick the MIME type
                    // that matches the bytes written.
                    return format;
                }
                finally
                {
                    // The encoded data is released whether the write succeeds or throws.
                    raw?.Dispose();
                }
            }
        }

        public object Clone()
        {
            // Bitmap.Copy gives the clone its own pixels; it shares the engine and codec but
            // starts outside edit mode.
            return new SkiaImage(Bitmap.Copy(), Graphics, Codec);
        }

        private unsafe uint* _editPtr;

        private static readonly Dictionary<SKEncodedImageFormat, string> MimeTypes =
            new Dictionary<SKEncodedImageFormat, string>
            {
                {SKEncodedImageFormat.Png, "image/png"},
                {SKEncodedImageFormat.Jpeg, "image/jpeg"},
                {SKEncodedImageFormat.Bmp, "image/bmp"},
                {SKEncodedImageFormat.Gif, "image/gif"},
                {SKEncodedImageFormat.Ico, "image/ico"}
            };
    }
}
