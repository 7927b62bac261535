using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXRIRIX.Common.IO;
using Newtonsoft.Json;

namespace IXRIRIX.Common.Preferences
{
    /// <summary>
    /// A preference name, optionally qualified by a tag (one account or server among several):
    /// the stored key is then "Name[Tag]".
    /// </summary>
    public struct PreferencesKey : IEquatable<PreferencesKey>
    {
        /// <summary>
        /// A null tag gives the bare name. "Server" with tag "a" gives "Server[a]". An empty tag
        /// gives "Server[]", which is a different key from "Server".
        /// </summary>
        public PreferencesKey(string key, string tag = null)
        {
            Key = tag == null ? key : $"{key}[{tag}]";
        }

        public string Key { get; }

        /// <summary>
        /// A plain string becomes an untagged key.
        /// </summary>
        public static implicit operator PreferencesKey(string key) => new PreferencesKey(key);

        /// <summary>
        /// Keys compare ordinally and case-sensitively. default(PreferencesKey) has a null Key and
        /// hashes to 0.
        /// </summary>
        public bool Equals(PreferencesKey other) => string.Equals(Key, other.Key, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is PreferencesKey k && Equals(k);

        public override int GetHashCode() => Key?.GetHashCode() ?? 0;

        public override string ToString() => Key;
    }

    public class StringSetEventArgs : System.EventArgs
    {
        public StringSetEventArgs(PreferencesKey key, string value)
        {
            Key = key;
            Value = value;
        }

        public PreferencesKey Key { get; }
        public string Value { get; }
    }

    /// <summary>
    /// The user's settings: strings by key. Setting null removes the key.
    /// </summary>
    public interface IPreferences
    {
        IEnumerable<PreferencesKey> EnumerateKeys();

        string GetString(PreferencesKey key);

        void SetString(PreferencesKey key, string value);

        event EventHandler<StringSetEventArgs> StringSet;
    }

    public static class Preferences
    {
        public static IPreferences Default { get; private set; }

        public static void Initialize(IPreferences preferences)
        {
            Default = preferences;
        }
    }

    /// <summary>
    /// Preferences kept in one JSON file (an object of string values), written on every change.
    /// An unreadable file starts empty.
    /// </summary>
    public class JsonFilePreferences : IPreferences
    {
        private readonly FileName _file;
        private readonly object _sync = new object();
        private Dictionary<string, string> _values;

        public JsonFilePreferences(FileName file)
        {
            _file = file;
        }

        public event EventHandler<StringSetEventArgs> StringSet;

        private Dictionary<string, string> Values
        {
            get
            {
                // The file is loaded lazily on first use. Every caller holds _sync, so it is
                // loaded once.
                if (_values == null)
                {
                    Dictionary<string, string> values = null;
                    try
                    {
                        var text = _file.ReadAllTextIfExists();
                        if (!string.IsNullOrEmpty(text))
                        {
                            values = JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
                        }
                    }
                    catch (Exception e) when (e is JsonException || e is IOException)
                    {
                        Logging.Logger.Exception(e, "Preferences file unreadable: " + _file);
                    }
                    // A file holding JSON null also starts empty. The copy fixes ordinal key
                    // comparison.
                    _values = new Dictionary<string, string>(values ?? new Dictionary<string, string>(), StringComparer.Ordinal);
                }
                return _values;
            }
        }

        public IEnumerable<PreferencesKey> EnumerateKeys()
        {
            lock (_sync)
            {
                // Returns a copy, so callers enumerate it without holding the lock.
                return Values.Keys.Select(k => new PreferencesKey(k)).ToArray();
            }
        }

        public string GetString(PreferencesKey key)
        {
            lock (_sync)
            {
                // A default key (null Key) reads as null instead of throwing.
                return key.Key != null && Values.TryGetValue(key.Key, out var v) ? v : null;
            }
        }

        public void SetString(PreferencesKey key, string value)
        {
            lock (_sync)
            {
                if (value == null)
                {
                    Values.Remove(key.Key);
                }
                else
                {
                    Values[key.Key] = value;
                }
                // The whole file is rewritten, even when the key was absent or the value
                // unchanged. Writing inside the lock keeps concurrent writes from interleaving.
                _file.WriteAllText(JsonConvert.SerializeObject(Values, Formatting.Indented));
            }
            // Raised outside the lock, so handlers run without holding _sync. It fires on every
            // call, including removals, which carry a null Value.
            StringSet?.Invoke(this, new StringSetEventArgs(key, value));
        }
    }
}
