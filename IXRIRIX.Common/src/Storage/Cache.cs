using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IXRIRIX.Common.Logging;
using Newtonsoft.Json;

namespace IXRIRIX.Common.Storage
{
    /// <summary>
    /// An offline copy of server answers, kept as one entry (<c>name</c>) of a user's (or a temporary)
    /// store. Values keep their types across runs, so a cached answer reads back as the type it was
    /// stored as. Each entry may expire; an expired entry is still given when the reader asks to ignore
    /// expiry (the server is unreachable).
    /// </summary>
    public class Cache : IDisposable
    {
        public const int DefaultExpiresInMinutes = 24 * 60;

        private static readonly JsonSerializerSettings Json = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        private readonly IKeyValueStorageFactory _storageFactory;
        private readonly string _name;
        private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();
        private IKeyValueStorage _storage;

        private class Entry
        {
            public object Value { get; set; }
            public DateTime? Expires { get; set; }
        }

        public Cache(IKeyValueStorageFactory storageFactory, string name)
        {
            _storageFactory = storageFactory;
            _name = name;
        }

        public bool HasInitialized { get; private set; }

        /// <summary>Opens the store of <paramref name="name"/> (a user, or a temporary store) and reads the entries kept there.</summary>
        public async Task Initialize(string name, bool isTemporary)
        {
            _storage = isTemporary ? _storageFactory.GetTempStorage(name) : _storageFactory.GetUserStorage(name);
            string text = null;
            try
            {
                text = await _storage.GetString(_name).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            lock (_entries)
            {
                _entries.Clear();
                if (!string.IsNullOrEmpty(text))
                {
                    try
                    {
                        foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, Entry>>(text, Json))
                            _entries[kv.Key] = kv.Value;
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"The cache {_name} can't be read, it starts empty: {e.Message}");
                    }
                }
                HasInitialized = true;
            }
        }

        /// <summary>Keeps <paramref name="value"/> for <paramref name="expiresInMinutes"/> (negative: for good) and writes the store.</summary>
        public void Update(string key, object value, int expiresInMinutes = DefaultExpiresInMinutes)
        {
            string text;
            lock (_entries)
            {
                _entries[key] = new Entry
                {
                    Value = value,
                    Expires = expiresInMinutes < 0 ? (DateTime?)null : DateTime.UtcNow.AddMinutes(expiresInMinutes),
                };
                text = JsonConvert.SerializeObject(_entries, Json);
            }

            try
            {
                // Run off the caller's context: a store may await on it.
                Task.Run(() => _storage?.SetString(_name, text) ?? Task.CompletedTask).Wait();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>The kept value; with <paramref name="onlyValid"/> an expired entry counts as missing.</summary>
        public bool TryGetValue(string key, out object value, bool onlyValid = true)
        {
            lock (_entries)
            {
                if (_entries.TryGetValue(key, out var entry) && (!onlyValid || entry.Expires == null || entry.Expires > DateTime.UtcNow))
                {
                    value = entry.Value;
                    return true;
                }
            }

            value = null;
            return false;
        }

        public void Dispose()
        {
            lock (_entries)
            {
                _entries.Clear();
                HasInitialized = false;
            }
        }
    }
}
