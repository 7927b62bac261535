using System;
using System.Globalization;
using IXRIRIX.Common.Preferences;

namespace IXRIRIX.Common.Extensions
{
    public static class PreferencesExtensions
    {
        public static string GetString(this IPreferences preferences, string key, string tag)
            => preferences.GetString(new PreferencesKey(key, tag));

        public static void SetString(this IPreferences preferences, string key, string value, string tag)
            => preferences.SetString(new PreferencesKey(key, tag), value);

        public static DateTime? GetDateTime(this IPreferences preferences, string key, string tag = null)
        {
            var s = preferences.GetString(new PreferencesKey(key, tag));
            // RoundtripKind keeps the Kind written by the "o" format in SetDateTime. A missing or
            // unreadable value gives null.
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : (DateTime?)null;
        }

        /// <summary>
        /// A null value is stored as a null string, which GetDateTime reads back as null.
        /// </summary>
        public static void SetDateTime(this IPreferences preferences, string key, DateTime? value, string tag = null)
            => preferences.SetString(new PreferencesKey(key, tag), value?.ToString("o", CultureInfo.InvariantCulture));

        /// <summary>
        /// Stores the value encrypted with <paramref name="encryptionKey"/> (the platform's key when
        /// null).
        /// </summary>
        public static void SetEncryptedString(this IPreferences preferences, string key, string value, string encryptionKey = null)
            => preferences.SetString(key, value == null ? null : value.Encrypt(encryptionKey ?? DefaultKey));

        /// <summary>
        /// The decrypted value; null when absent or when it was encrypted with another key.
        /// </summary>
        public static string GetEncryptedString(this IPreferences preferences, string key, string encryptionKey = null)
        {
            var s = preferences.GetString(key);
            if (s == null) return null;
            try
            {
                return s.Decrypt(encryptionKey ?? DefaultKey);
            }
            catch (Exception e) when (e is FormatException || e is System.Security.Cryptography.CryptographicException)
            {
                // A value that fails the key check or isn't Base64 reads as absent instead of
                // throwing.
                return null;
            }
        }

        /// <summary>
        /// Used when no platform or platform key is set. A value reads back only with the same key
        /// it was written with.
        /// </summary>
        private static string DefaultKey => Platform.Platform.Current?.EncryptionKey ?? string.Empty;
    }
}
