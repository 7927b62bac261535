using System;
using System.Collections.Specialized;
using IXRIRIX.Common.Extensions;

namespace IXRIRIX.Common.Branding
{
    /// <summary>
    /// The branding in force, and typed views of the keys the code reads.
    /// </summary>
    public static class Branding
    {
        private static IBranding _current;

        /// <summary>
        /// Null until Load is first called. Every LazyBrandingValue then yields its default.
        /// </summary>
        public static IBranding Current => _current;

        public static event EventHandler Loaded;

        /// <summary>
        /// Loads <paramref name="branding"/> and makes it current.
        /// </summary>
        public static void Load(IBranding branding)
        {
            // The new branding is loaded before it becomes current, so readers during the load
            // still see the old one. A null branding is accepted, and it makes every lazy value
            // fall back to its default.
            branding?.Load();
            _current = branding;
            // Raised after the swap, with a null sender, so handlers read the new values. It is
            // raised even when the branding is null.
            Loaded?.Invoke(null, System.EventArgs.Empty);
        }

        public static class General
        {
            public static LazyBrandingValue<bool> AppBarEnabled { get; } = LazyBrandingValue.Optional("GeneralAppBarEnabledBoolean", false);
            public static LazyBrandingValue<bool> ConferenceShowParticipants { get; } = LazyBrandingValue.Optional("GeneralConferenceShowParticipantsBoolean", false);
        }

        public static class Addin
        {
            /// <summary>
            /// This empty array is returned to every reader while the key is absent, so the same
            /// instance is shared by all callers.
            /// </summary>
            public static LazyBrandingValue<string[]> ApiExcludeCrmAddins { get; } = LazyBrandingValue.Optional("AddinApiExcludeCrmAddinsStringArray", new string[0]);
            public static LazyBrandingValue<bool> ApiRequireApplicationId { get; } = LazyBrandingValue.Optional("AddinApiRequireApplicationIdBoolean", false);
            public static LazyBrandingValue<bool> ApiRequireLoginBoolean { get; } = LazyBrandingValue.Optional("AddinApiRequireLoginBoolean", false);
            public static LazyBrandingValue<string[]> ApiWhitelist { get; } = LazyBrandingValue.Optional("AddinApiWhitelistStringArray", new string[0]);
        }

        public static class Xsi
        {
            public static LazyBrandingValue<string[]> ExcludeCallSettingsStringArray { get; } = LazyBrandingValue.Optional("XsiExcludeCallSettingsStringArray", new string[0]);
            public static LazyBrandingValue<string> ImAddressField { get; } = LazyBrandingValue.Optional<string>("XsiImAddressFieldString", null);
            public static LazyBrandingValue<bool> LargeDirectoryStaticMonitor { get; } = LazyBrandingValue.Optional("XsiLargeDirectoryStaticMonitorBoolean", false);
            public static LazyBrandingValue<bool> AllowSendDtmfAction { get; } = LazyBrandingValue.Optional("XsiAllowSendDtmfActionBoolean", true);
            public static LazyBrandingValue<string> UserAgentString { get; } = LazyBrandingValue.Optional("XsiUserAgentString", "Integrator");
        }

        public static class Sip
        {
            public static LazyBrandingValue<string> Proxy { get; } = LazyBrandingValue.Optional<string>("SipProxyString", null);
            /// <summary>
            /// A string such as "5061" is read through IConvertible with the invariant culture.
            /// </summary>
            public static LazyBrandingValue<int> Port { get; } = LazyBrandingValue.Optional("SipProxyPortInteger", 5060);
            public static LazyBrandingValue<string> TransportType { get; } = LazyBrandingValue.Optional("SipTransportType", "UDP");
        }

        public static class License
        {
            /// <summary>
            /// The default collection is one shared instance, so anything added to it is seen by
            /// every later read that falls back to it.
            /// </summary>
            public static LazyBrandingValue<NameValueCollection> LicensesMap { get; } = LazyBrandingValue.Optional("LicensesMapStringArray", new NameValueCollection());
        }

        public static class Other
        {
            public static LazyBrandingValue<bool> SmartBusyAsDnd { get; } = LazyBrandingValue.Optional("SmartBusyAsDndBoolean", false);
        }

        /// <summary>
        /// Look-and-feel keys (read through <see cref="BrandablePropertyAttribute"/>; named here
        /// so that attributes can write nameof(...)).
        /// </summary>
        public static class Skin
        {
            /// <summary>
            /// nameof makes the key the property name, e.g. "PresenceWindowMinSize". Renaming the
            /// property changes the key that is read.
            /// </summary>
            public static LazyBrandingValue<string> PresenceWindowMinSize { get; } = LazyBrandingValue.Optional<string>(nameof(PresenceWindowMinSize), null);
            public static LazyBrandingValue<string> CallHistoryWindowMinSize { get; } = LazyBrandingValue.Optional<string>(nameof(CallHistoryWindowMinSize), null);
            public static LazyBrandingValue<string> GeneralDarkHeaderBackColor { get; } = LazyBrandingValue.Optional<string>(nameof(GeneralDarkHeaderBackColor), null);
            public static LazyBrandingValue<byte[]> PresenceWindowIconImage { get; } = LazyBrandingValue.Optional<byte[]>(nameof(PresenceWindowIconImage), null);
        }
    }

    /// <summary>
    /// Keys read by name through nameof(CommonResources.X).
    /// </summary>
    public static class CommonResources
    {
        /// <summary>
        /// Unlike the lazy values, this goes straight to Branding.Current and has no default of its
        /// own.
        /// </summary>
        public static byte[] CallHistoryWindowIconImage => Branding.Current.GetByteArray(nameof(CallHistoryWindowIconImage));
    }

    public static class LazyBrandingValue
    {
        /// <summary>
        /// A value read from the current branding when asked, <paramref name="defaultValue"/> when
        /// the key is absent or can't be read as <typeparamref name="T"/>.
        /// </summary>
        public static LazyBrandingValue<T> Optional<T>(string key, T defaultValue) => new LazyBrandingValue<T>(key, defaultValue);
    }

    public sealed class LazyBrandingValue<T>
    {
        public LazyBrandingValue(string key, T defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
        }

        public string Key { get; }

        public T DefaultValue { get; }

        public T Value
        {
            // Nothing is cached. Each read asks the current branding again, so values follow a
            // later Load.
            get
            {
                var branding = Branding.Current;
                // The default is used when there is no branding, the key is absent, the stored
                // value is null, or conversion fails.
                if (branding != null && branding.TryGet(Key, out var raw) && raw != null
                    && BrandingValueConverter.Default.TryConvert(raw, typeof(T), out var converted))
                {
                    return (T)converted;
                }
                return DefaultValue;
            }
        }

        /// <summary>
        /// Throws NullReferenceException when v is null.
        /// </summary>
        public static implicit operator T(LazyBrandingValue<T> v) => v.Value;

        /// <summary>
        /// Returns null, not an empty string, when the value is null.
        /// </summary>
        public override string ToString() => Value?.ToString();
    }
}
