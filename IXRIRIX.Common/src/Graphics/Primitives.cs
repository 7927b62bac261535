using System;
using System.Globalization;

namespace IXRIRIX.Common.Graphics.Primitives
{
    public struct UcSize : IEquatable<UcSize>
    {
        public UcSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static implicit operator UcSize(System.Drawing.Size s) => new UcSize(s.Width, s.Height);

        public bool Equals(UcSize other) => Width == other.Width && Height == other.Height;
        public override bool Equals(object obj) => obj is UcSize s && Equals(s);
        /// <summary>
        /// `*` binds before `^` and overflow wraps. For 16x16: 16*397 = 6352, and 6352 ^ 16 = 6336.
        /// </summary>
        public override int GetHashCode() => Width * 397 ^ Height;
        public override string ToString() => $"{Width}x{Height}";
    }

    public struct UcSizeF : IEquatable<UcSizeF>
    {
        public UcSizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }
        public float Height { get; }

        public static UcSizeF Size16 { get; } = new UcSizeF(16, 16);
        public static UcSizeF Size24 { get; } = new UcSizeF(24, 24);

        public static implicit operator UcSizeF(System.Drawing.SizeF s) => new UcSizeF(s.Width, s.Height);
        public static implicit operator UcSizeF(UcSize s) => new UcSizeF(s.Width, s.Height);

        /// <summary>
        /// Exact float comparison with no tolerance. float.Equals treats NaN as equal to NaN,
        /// unlike ==.
        /// </summary>
        public bool Equals(UcSizeF other) => Width.Equals(other.Width) && Height.Equals(other.Height);
        public override bool Equals(object obj) => obj is UcSizeF s && Equals(s);
        public override int GetHashCode() => Width.GetHashCode() * 397 ^ Height.GetHashCode();
        /// <summary>
        /// Invariant culture keeps "1.5x2" from becoming "1,5x2" under cultures with a comma
        /// decimal separator.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}x{1}", Width, Height);
    }

    public struct UcColor : IEquatable<UcColor>
    {
        /// <summary>
        /// System.Random is not thread-safe, so every use takes a lock on it.
        /// </summary>
        private static readonly Random Random = new Random();

        public UcColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        /// <summary>
        /// Each value keeps only its low 8 bits: 256 becomes 0 and -1 becomes 255. Pass values from
        /// 0 to 255.
        /// </summary>
        public static UcColor FromArgb(int a, int r, int g, int b) => new UcColor((byte)a, (byte)r, (byte)g, (byte)b);
        public static UcColor FromArgb(int r, int g, int b) => FromArgb(255, r, g, b);

        /// <summary>
        /// Alpha 0 on white.
        /// </summary>
        public static UcColor Transparent => FromArgb(0, 255, 255, 255);
        public static UcColor Black => FromArgb(0, 0, 0);
        public static UcColor Gray => FromArgb(128, 128, 128);
        public static UcColor Green => FromArgb(0, 128, 0);
        public static UcColor OrangeRed => FromArgb(255, 69, 0);
        public static UcColor WhiteSmoke => FromArgb(245, 245, 245);

        /// <summary>A random opaque colour, mixed with <paramref name="mix"/> (pastel against white).</summary>
        public static UcColor GenerateRandomColor(UcColor mix)
        {
            lock (Random)
            {
                // Averages a random channel with `mix` using integer division. Against white, a
                // random 100 gives (100+255)/2 = 177, so every channel falls between 127 and 255.
                return FromArgb((Random.Next(256) + mix.R) / 2, (Random.Next(256) + mix.G) / 2, (Random.Next(256) + mix.B) / 2);
            }
        }

        /// <summary>"#RRGGBB", or "#RRGGBBAA" when not opaque (CSS).</summary>
        public string ToHex() => A == 255 ? $"#{R:X2}{G:X2}{B:X2}" : $"#{R:X2}{G:X2}{B:X2}{A:X2}";

        public static implicit operator UcColor(System.Drawing.Color c) => FromArgb(c.A, c.R, c.G, c.B);

        public bool Equals(UcColor other) => A == other.A && R == other.R && G == other.G && B == other.B;
        public override bool Equals(object obj) => obj is UcColor c && Equals(c);
        /// <summary>
        /// Packs ARGB into one int, so distinct colours get distinct hashes. Alpha of 128 or more
        /// gives a negative value.
        /// </summary>
        public override int GetHashCode() => (A << 24) | (R << 16) | (G << 8) | B;
        public override string ToString() => ToHex();
    }
}

namespace IXRIRIX.Common.Graphics.Primitives
{
    public struct UcPointF
    {
        public UcPointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }
        public float Y { get; }
    }

    public struct UcRectF
    {
        public UcRectF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; }
        public float Y { get; }
        public float Width { get; }
        public float Height { get; }
        /// <summary>
        /// The edge just past the rectangle: X 10 and Width 5 give 15.
        /// </summary>
        public float Right => X + Width;
        public float Bottom => Y + Height;
    }
}
