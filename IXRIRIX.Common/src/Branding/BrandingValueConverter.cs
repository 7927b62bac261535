using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace IXRIRIX.Common.Branding
{
    /// <summary>
    /// Turns a raw branding value (a string, or a byte array holding an image) into the type a
    /// brandable member wants. Strings: "True"/"1" for booleans; "#AARRGGBB", "#RRGGBB", "R,G,B"
    /// or a colour name for colours; "Family;Size[;Style]" for fonts; "W,H" for sizes; items
    /// separated by new lines or ';' for string arrays, each "key=value" for maps.
    /// Other types are built through a constructor taking byte[] (images), or an implicit or
    /// explicit conversion from Color, Size or SizeF.
    /// </summary>
    public class BrandingValueConverter
    {
        public static BrandingValueConverter Default { get; } = new BrandingValueConverter();

        public static string AsString(object raw)
        {
            switch (raw)
            {
                case null: return null;
                case string s: return s;
                // Booleans become "True"/"False", which bool.TryParse reads back.
                case bool b: return b ? bool.TrueString : bool.FalseString;
                // Invariant culture makes numbers round-trip under any thread culture, e.g. 1.5
                // becomes "1.5" and never "1,5".
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return raw.ToString();
            }
        }

        public virtual bool TryConvert(object raw, Type target, out object result)
        {
            result = null;
            if (raw == null)
            {
                return false;
            }

            // A Nullable target is handled as its underlying type, e.g. int? as int.
            target = Nullable.GetUnderlyingType(target) ?? target;
            // A value that already has the target type is passed through unchanged. The exception
            // is an Image asked for as object, which is turned into PNG bytes so that callers get
            // a byte[].
            if (target.IsInstanceOfType(raw) && !(raw is Image && target == typeof(object)))
            {
                result = raw;
                return true;
            }

            try
            {
                if (raw is Image image)
                {
                    raw = ToPng(image);
                }

                if (raw is byte[] bytes)
                {
                    return TryConvertBytes(bytes, target, out result);
                }

                var s = AsString(raw);
                return TryConvertString(s, target, out result);
            }
            catch (Exception)
            {
                result = null;
                return false;
            }
        }

        protected virtual bool TryConvertBytes(byte[] bytes, Type target, out object result)
        {
            result = null;
            if (target == typeof(byte[]) || target == typeof(object))
            {
                result = bytes;
            }
            else if (target == typeof(Image) || target == typeof(Bitmap))
            {
                // The stream is left open because a Bitmap needs its source stream for as long as
                // it lives. Empty bytes give null, which counts as failure.
                result = bytes.Length == 0 ? null : new Bitmap(new MemoryStream(bytes));
            }
            else if (target == typeof(Icon))
            {
                if (bytes.Length == 0) return false;
                using (var bmp = new Bitmap(new MemoryStream(bytes)))
                {
                    result = Icon.FromHandle(bmp.GetHicon());
                }
            }
            else if (target == typeof(string))
            {
                result = Convert.ToBase64String(bytes);
            }
            else
            {
                // Any type with a public constructor taking byte[] can be built from image bytes.
                var ctor = target.GetConstructor(new[] { typeof(byte[]) });
                if (ctor != null)
                {
                    result = ctor.Invoke(new object[] { bytes });
                }
            }
            // Success means a non-null result. No branch may yield null on success.
            return result != null;
        }

        protected virtual bool TryConvertString(string s, Type target, out object result)
        {
            result = null;
            if (target == typeof(string) || target == typeof(object))
            {
                result = s;
            }
            else if (target == typeof(bool))
            {
                // Matching: "true"/"false" in any case, "1"/"yes" give true, "0"/"no"/blank give
                // false. Anything else fails, e.g. " YES " is true and "2" fails.
                var t = s.Trim();
                if (bool.TryParse(t, out var b)) result = b;
                else if (t == "1" || t.Equals("yes", StringComparison.OrdinalIgnoreCase)) result = true;
                else if (t == "0" || t.Equals("no", StringComparison.OrdinalIgnoreCase) || t.Length == 0) result = false;
            }
            else if (target.IsEnum)
            {
                // Case is ignored. An unknown name throws, which is caught in TryConvert.
                result = Enum.Parse(target, s.Trim(), true);
            }
            else if (target == typeof(string[]))
            {
                result = SplitArray(s);
            }
            else if (target == typeof(NameValueCollection))
            {
                var nvc = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
                foreach (var item in SplitArray(s))
                {
                    var i = item.IndexOf('=');
                    // Items without '=' or with an empty key are skipped. Only the first '='
                    // splits, so "a=b=c" gives key "a" and value "b=c". A repeated key keeps its
                    // last value, and keys match case-insensitively.
                    if (i > 0) nvc[item.Substring(0, i).Trim()] = item.Substring(i + 1).Trim();
                }
                result = nvc;
            }
            else if (target == typeof(Color))
            {
                result = ParseColor(s);
            }
            else if (target == typeof(Font))
            {
                result = ParseFont(s);
            }
            else if (target == typeof(Size))
            {
                var n = ParseNumbers(s);
                // "200,100" or "200x100" gives 200×100. Fractions are truncated, and fewer than
                // two numbers throws, which is caught.
                result = new Size((int)n[0], (int)n[1]);
            }
            else if (target == typeof(SizeF))
            {
                var n = ParseNumbers(s);
                result = new SizeF(n[0], n[1]);
            }
            else if (target == typeof(Image) || target == typeof(Bitmap) || target == typeof(Icon) || target == typeof(byte[]))
            {
                // Image-like targets read a string as Base64.
                return s.Length != 0 && TryConvertBytes(Convert.FromBase64String(s), target, out result);
            }
            else if (typeof(IConvertible).IsAssignableFrom(target))
            {
                // Handles the numeric types and similar through the invariant culture, e.g. "5060"
                // to int.
                result = Convert.ChangeType(s.Trim(), target, CultureInfo.InvariantCulture);
            }
            else
            {
                // a type of our own graphics layer (a colour or size) that converts from the
                // System.Drawing one
                foreach (var source in new[] { typeof(Color), typeof(Size), typeof(SizeF) })
                {
                    var op = FindConversion(target, source);
                    if (op != null && TryConvertString(s, source, out var drawing))
                    {
                        result = op.Invoke(null, new[] { drawing });
                        break;
                    }
                }
            }
            return result != null;
        }

        private static MethodInfo FindConversion(Type target, Type source)
        {
            // Operators are looked up on both types, implicit or explicit, with exactly one
            // parameter of the source type.
            return target.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Concat(source.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == target
                                     && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == source);
        }

        public static string[] SplitArray(string s)
        {
            // Example: "a; b\r\n\r\nc" gives ["a","b","c"], and null gives an empty array. Items
            // can't contain ';' or new lines.
            return (s ?? string.Empty).Split(new[] { '\r', '\n', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Trim()).Where(p => p.Length != 0).ToArray();
        }

        private static float[] ParseNumbers(string s)
        {
            // Commas, semicolons, 'x' and spaces all separate numbers, so "1.5 x 2" gives [1.5,
            // 2].
            return s.Split(new[] { ',', ';', 'x', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => float.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
        }

        public static Color ParseColor(string s)
        {
            s = s.Trim();
            if (s.StartsWith("#"))
            {
                var hex = s.Substring(1);
                var v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                // Up to six hex digits are forced opaque: "#FF0000" is opaque red and "#80FF0000"
                // has alpha 0x80. "#F00" is read as 0x000F00, not as a short form.
                return hex.Length <= 6 ? Color.FromArgb(255, Color.FromArgb((int)v)) : Color.FromArgb((int)v);
            }
            var parts = s.Split(',');
            if (parts.Length == 3 || parts.Length == 4)
            {
                var n = parts.Select(p => int.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
                // Four parts are alpha first: "128,255,0,0". A component outside 0–255 throws.
                return n.Length == 3 ? Color.FromArgb(n[0], n[1], n[2]) : Color.FromArgb(n[0], n[1], n[2], n[3]);
            }
            // FromName doesn't throw for an unknown name; it returns an unknown colour, hence this
            // check.
            var named = Color.FromName(s);
            if (!named.IsKnownColor)
            {
                throw new FormatException("Not a colour: " + s);
            }
            return named;
        }

        public static Font ParseFont(string s)
        {
            var parts = s.Split(';');
            // The size defaults to 9 and the style to Regular. The style may combine flags, e.g.
            // "Family;10;Bold, Italic".
            var size = parts.Length > 1 ? float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture) : 9f;
            var style = parts.Length > 2 ? (FontStyle)Enum.Parse(typeof(FontStyle), parts[2].Trim(), true) : FontStyle.Regular;
            return new Font(parts[0].Trim(), size, style);
        }

        private static byte[] ToPng(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}
