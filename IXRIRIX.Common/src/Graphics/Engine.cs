using System;
using System.IO;
using IXRIRIX.Common.Graphics.Primitives;

namespace IXRIRIX.Common.Graphics
{
    /// <summary>
    /// Per-axis placement of DrawString text relative to its point.
    /// </summary>
    public enum GraphicsAlignment
    {
        Near,
        Center,
        Far,
    }

    /// <summary>
    /// Draws images (avatars with hook state, badges) without a UI toolkit.
    /// </summary>
    public interface IGraphicsEngine
    {
        IImage CreateImage(RawImage img);

        /// <summary>
        /// Width and height in pixels.
        /// </summary>
        IImage CreateBlankImage(int w, int h);

        IBrush CreateBrush(UcColor color);

        IPen CreatePen(UcColor color, float thickness);

        IPath CreatePath();

        UcSizeF MeasureString(string text, IFont font);

        /// <summary>
        /// `style` is passed through as text; IFont.Style gives it back.
        /// </summary>
        IFont CreateFont(string family, string style, float fontSize);
    }

    /// <summary>Supplies font files the system lacks.</summary>
    public interface IFontLoader
    {
        /// <summary>
        /// The font file's bytes for `family`.
        /// </summary>
        byte[] LoadFont(string family);
    }

    /// <summary>
    /// Owners dispose images. Clone gives an independent copy to draw on.
    /// </summary>
    public interface IImage : IDisposable, ICloneable
    {
        IGraphicsEngine Graphics { get; }

        int Width { get; }

        int Height { get; }

        IPaint CreatePaint();

        /// <summary>Fast pixel access between BeginEdit and EndEdit.</summary>
        void BeginEdit();

        /// <summary>
        /// Ends the fast-access span opened by BeginEdit; calls should be paired.
        /// </summary>
        void EndEdit();

        UcColor GetPixel(int x, int y);

        void SetPixel(int x, int y, UcColor color);

        void Save(Stream ms);

        RawImage ToRawImage();
    }

    public interface IPaint : IDisposable
    {
        bool HighQuality { get; set; }

        void Clear(UcColor color);

        void FillEllipse(IBrush brush, UcRectF rect);

        void DrawEllipse(IPen pen, UcRectF rect);

        void DrawString(string text, IBrush brush, IFont font, UcPointF point, GraphicsAlignment hAlign, GraphicsAlignment vAlign);

        /// <summary>
        /// Later drawing is limited to `path` until ResetClip.
        /// </summary>
        void SetClip(IPath path);

        void ResetClip();

        /// <summary>
        /// The `srcRect` part of `image` is scaled into `destRect`.
        /// </summary>
        void DrawImage(IImage image, UcRectF srcRect, UcRectF destRect);

        /// <summary>
        /// Drawn at its own size with its top-left corner at `location`.
        /// </summary>
        void DrawImageUnscaled(IImage image, UcPointF location);

        void FillRoundedRectangle(IBrush brush, UcRectF rect, int radius);

        void DrawRoundedRectangle(IPen pen, UcRectF rect, int radius);

        void FillPath(IBrush brush, IPath path);

        void DrawLine(IPen pen, UcPointF p1, UcPointF p2);

        void FillRectangle(IBrush brush, UcRectF rect);
    }

    public interface IPath : IDisposable
    {
        void AddEllipse(UcRectF rect);

        void AddRectangle(UcRectF rect);
    }

    public interface IPen : IDisposable
    {
    }

    public interface IBrush
    {
    }

    public interface IFont
    {
        float Size { get; }

        string Family { get; }

        string Style { get; }
    }
}
