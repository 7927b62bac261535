using System;
using System.Linq;
using System.Text;

namespace IXRIRIX.Common.Localization
{
    /// <summary>
    /// A numbering area: the E.164 prefix it covers ("44", "4420") with its name, and the
    /// prefixes dialled from it (trunk "0", international "00").
    /// </summary>
    public class Area
    {
        public Area(string code, string name, string countryCode, string trunkPrefix = "0", string internationalPrefix = "00")
        {
            Code = code ?? string.Empty;
            Name = name ?? string.Empty;
            CountryCode = countryCode ?? string.Empty;
            TrunkPrefix = trunkPrefix ?? string.Empty;
            InternationalPrefix = internationalPrefix ?? "00";
        }

        public string Code { get; }
        public string Name { get; }
        public string CountryCode { get; }
        public string TrunkPrefix { get; }
        public string InternationalPrefix { get; }

        public override string ToString() => $"{Name} (+{Code})";
    }

    /// <summary>
    /// A phone number read in an area. <see cref="Tel"/> is the number in E.164 form ("+4420...")
    /// when it can be placed, else as written (internal extensions); <see cref="DialString"/> is
    /// what to dial from the area.
    /// </summary>
    public class PhoneNumber
    {
        public PhoneNumber(string tel, string dialString, string displayTel, Area area)
        {
            Tel = tel;
            DialString = dialString;
            DisplayTel = displayTel;
            Area = area;
        }

        public string Tel { get; }
        public string DialString { get; }
        public string DisplayTel { get; }

        /// <summary>The area the number belongs to (null when unknown).</summary>
        public Area Area { get; }

        public string DisplayName => Area?.Name ?? string.Empty;

        public bool IsInternational => Tel.StartsWith("+", StringComparison.Ordinal);

        public override string ToString() => Tel;
    }

    /// <summary>
    /// Places numbers in areas. Subclasses look areas up by E.164 prefix.
    /// </summary>
    public abstract class AreaProvider
    {
        public static AreaProvider Default { get; private set; } = new EmptyAreaProvider();

        public static void Initialize(AreaProvider provider)
        {
            Default = provider ?? new EmptyAreaProvider();
        }

        /// <summary>The area with the longest code that starts <paramref name="e164Digits"/>, or null.</summary>
        protected abstract Area FindArea(string e164Digits);

        /// <summary>The area of one's own number (null when it can't be placed).</summary>
        public Area CreateArea(string myTel)
        {
            var n = CreateNumber(myTel);
            return n.Area;
        }

        public PhoneNumber CreateNumber(string text, Area area = null)
        {
            var raw = Clean(text);
            string e164 = null;
            if (raw.StartsWith("+", StringComparison.Ordinal))
            {
                e164 = raw.Substring(1);
            }
            else if (area != null && area.InternationalPrefix.Length != 0 && raw.StartsWith(area.InternationalPrefix, StringComparison.Ordinal))
            {
                e164 = raw.Substring(area.InternationalPrefix.Length);
            }
            else if (area == null && raw.StartsWith("00", StringComparison.Ordinal))
            {
                e164 = raw.Substring(2);
            }
            else if (area != null && area.TrunkPrefix.Length != 0 && raw.StartsWith(area.TrunkPrefix, StringComparison.Ordinal) && raw.Length > area.TrunkPrefix.Length + 3)
            {
                e164 = area.CountryCode + raw.Substring(area.TrunkPrefix.Length);
            }

            if (e164 == null || e164.Length == 0 || !e164.All(char.IsDigit))
            {
                return new PhoneNumber(raw, raw, raw, null);
            }

            var found = FindArea(e164);
            var tel = "+" + e164;
            string dial;
            if (area != null && area.CountryCode.Length != 0 && e164.StartsWith(area.CountryCode, StringComparison.Ordinal))
            {
                dial = area.TrunkPrefix + e164.Substring(area.CountryCode.Length);
            }
            else
            {
                dial = tel;
            }

            var display = found == null || found.CountryCode.Length == 0
                ? tel
                : "+" + found.CountryCode + " " + e164.Substring(found.CountryCode.Length);
            return new PhoneNumber(tel, dial, display, found);
        }

        private static string Clean(string text)
        {
            var sb = new StringBuilder();
            foreach (var c in (text ?? string.Empty).Trim())
            {
                if (char.IsDigit(c) || c == '*' || c == '#' || (c == '+' && sb.Length == 0) || char.IsLetter(c) || c == '@') sb.Append(c);
            }
            return sb.ToString();
        }

        private class EmptyAreaProvider : AreaProvider
        {
            protected override Area FindArea(string e164Digits) => null;
        }
    }
}
