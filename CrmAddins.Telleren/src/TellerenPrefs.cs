/*
 * Acts as a read-only preference store: it lists no keys, ignores writes and never raises
 * StringSet. It answers only the Login.ProductCode key.
 */
using System.Collections.Generic;
using System.Linq;

namespace CrmAddins.Telleren
{
    using IXRIRIX.Common.Preferences;

    internal class TellerenPrefs : IPreferences
    {
        public IEnumerable<PreferencesKey> EnumerateKeys()
        {
            return Enumerable.Empty<PreferencesKey>();
        }

        public string GetString(PreferencesKey key)
        {
            if (key.Key == "Login.ProductCode")
            {
                return "TELLEREN";
            }

            // Every other key returns null rather than throwing.
            return null;
        }

        public void SetString(PreferencesKey key, string value)
        {
        }

        public event System.EventHandler<StringSetEventArgs> StringSet;
    }
}
