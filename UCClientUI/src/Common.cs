using System;
using System.Globalization;

namespace UCClientUI
{
    /// <summary>Conversions the legacy client uses on the server's text values.</summary>
    public static class Common
    {
        /// <summary>True for "1", "-1", "TRUE", "YES", "Y" and "ON" in any case.</summary>
        public static bool IsTrue(string sValue)
        {
            switch ((sValue ?? "").Trim().ToUpperInvariant())
            {
                case "1":
                case "-1":
                case "TRUE":
                case "YES":
                case "Y":
                case "ON":
                    return true;
            }
            return false;
        }

        /// <summary>A window handle's low 32 bits, or the number rounded as the VB CInt does.</summary>
        public static int ConvertToInt32(object oValue)
        {
            if (oValue is IntPtr p)
                return unchecked((int)p.ToInt64());
            return Convert.ToInt32(oValue, CultureInfo.InvariantCulture);
        }

        /// <summary>"ONHOOK" gives "Onhook"; with bEachWord every word starts upper-case.</summary>
        public static string Proper(string sText, bool bEachWord)
        {
            if (string.IsNullOrEmpty(sText))
                return "";
            var lower = sText.ToLowerInvariant().ToCharArray();
            for (var i = 0; i < lower.Length; i++)
                if (i == 0 || (bEachWord && char.IsWhiteSpace(lower[i - 1])))
                    lower[i] = char.ToUpperInvariant(lower[i]);
            return new string(lower);
        }
    }
}
