using IXRIRIX.Common.Branding;

namespace IXRIRIX.Common.Extensions
{
    /// <summary>
    /// Reading the branding, and the names of the keys the views read.
    /// </summary>
    public static class BrandingExtensions
    {
        /// <summary>
        /// Views and branding sources look values up by these texts, so changing a value changes
        /// which key is read.
        /// </summary>
        public const string LoginWindowHeaderBackColorName = "LoginWindowHeaderBackColor";
        public const string LoginWindowHeaderBottomColorName = "LoginWindowHeaderBottomColor";
        public const string LoginWindowIconImageName = "LoginWindowIconImage";
        public const string LoginWindowLogoImageName = "LoginWindowLogoImage";
        public const string PresenceShowHoverImageName = "PresenceShowHoverImage";
        public const string PresenceShowImageName = "PresenceShowImage";
        public const string PresenceWindowIconImageName = "PresenceWindowIconImage";
        public const string SplashImageName = "SplashImage";
        public const string SplashIntervalMillisecondsIntegerName = "SplashIntervalMillisecondsInteger";
        public const string SplashMinIntervalMillisecondsIntegerName = "SplashMinIntervalMillisecondsInteger";
        public const string TelephonyActionConsultHoverImageName = "TelephonyActionConsultHoverImage";
        public const string TelephonyActionConsultImageName = "TelephonyActionConsultImage";
        public const string TelephonyActionMakeCallHoverImageName = "TelephonyActionMakeCallHoverImage";
        public const string TelephonyActionMakeCallImageName = "TelephonyActionMakeCallImage";
        public const string TelephonyActionPickupHoverImageName = "TelephonyActionPickupHoverImage";
        public const string TelephonyActionPickupImageName = "TelephonyActionPickupImage";
        /// <summary>
        /// Each action has a normal and a hover image under separate keys, and each is looked up on
        /// its own.
        /// </summary>
        public const string TelephonyActionTeamsHoverImageName = "TelephonyActionTeamsHoverImage";
        public const string TelephonyActionTeamsImageName = "TelephonyActionTeamsImage";
        public const string TelephonyActionTransferHoverImageName = "TelephonyActionTransferHoverImage";
        public const string TelephonyActionTransferImageName = "TelephonyActionTransferImage";
        public const string TelephonyActionWebexHoverImageName = "TelephonyActionWebexHoverImage";
        public const string TelephonyActionWebexImageName = "TelephonyActionWebexImage";

        /// <summary>The value as text, or null when the key is absent.</summary>
        public static string GetString(this IBranding branding, string name)
            => branding != null && branding.TryGet(name, out var v) ? BrandingValueConverter.AsString(v) : null;

        /// <summary>
        /// Unlike GetString, a key present with a null value also falls back to defaultValue. A
        /// null branding gives defaultValue too.
        /// </summary>
        public static string TryGetStringOrDefault(this IBranding branding, string name, string defaultValue = null)
            => branding != null && branding.TryGet(name, out var v) && v != null ? BrandingValueConverter.AsString(v) : defaultValue;

        /// <summary>The bytes of an image value, or null when the key is absent.</summary>
        public static byte[] GetByteArray(this IBranding branding, string name)
        {
            // A value that can't convert to bytes yields null just like a missing key, so callers
            // can't tell the two cases apart.
            if (branding != null && branding.TryGet(name, out var v)
                && BrandingValueConverter.Default.TryConvert(v, typeof(byte[]), out var bytes))
            {
                return (byte[])bytes;
            }
            return null;
        }
    }
}
