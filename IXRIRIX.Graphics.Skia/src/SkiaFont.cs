/*
 * Pairs a Skia typeface with a size; the family and style are read from the typeface on each
 * access instead of being stored.
 */
using SkiaSharp;
using IXRIRIX.Common.Graphics;

namespace IXRIRIX.Graphics.Skia
{
    public class SkiaFont : IFont
    {
        public SKTypeface Typeface { get; }

        public SkiaFont(SKTypeface typeface, float size)
        {
            Size = size;
            Typeface = typeface;
        }

        public float Size { get; }

        public string Family => Typeface.FamilyName;


        public string Style => Typeface.Style.ToString();
         
    }
}
