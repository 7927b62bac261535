using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensibility.WebServer;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.Storage;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The CRM integrations the user set up (configuration item "CrmAddins"): which add-in class,
    /// name, on or off, cache and activity choices; each add-in keeps its own settings in its
    /// key-value storage. Once the session is logged in the enabled ones are made and loaded into
    /// the CRM add-in manager.
    /// </summary>
    public class ConfigCrmAddins
    {
        public const string Key = "CrmAddins";

        /// <summary>One configured integration as it is stored.</summary>
        public class Entry
        {
            public string AddinId { get; set; }
            public string TypeFullName { get; set; }
            public string AssemblyLocation { get; set; }
            public bool IsLegacy { get; set; }
            public string Name { get; set; }
            public bool Enabled { get; set; } = true;
            public bool Cached { get; set; }
            public int CacheFrequencyMinutes { get; set; } = 60;
            public bool CreateActivityOnCallEnd { get; set; }
            public bool ShowActivityOnCall { get; set; }
        }

        private readonly UcSession _session;
        private readonly CrmAddinManager _manager;
        private readonly IKeyValueStorageFactory _storageFactory;
        private readonly ICrmAddinLegacyFactory _legacyFactory;
        private readonly IEnumerable<CrmAddinInfo> _legacyAddins;
        private readonly IWebServerExtensibility _webServer;

        public ConfigCrmAddins(UcSession session, CrmAddinManager manager, IKeyValueStorageFactory storageFactory,
            ICrmAddinLegacyFactory legacyFactory = null, IEnumerable<CrmAddinInfo> legacyAddins = null, IWebServerExtensibility webServer = null)
        {
            _session = session;
            _manager = manager;
            _storageFactory = storageFactory;
            _legacyFactory = legacyFactory;
            _legacyAddins = legacyAddins ?? Enumerable.Empty<CrmAddinInfo>();
            _webServer = webServer;
            session.LoggedIn += async (s, e) => await LoadSaved().ConfigureAwait(false);
        }

        /// <summary>The add-in classes that can be added: this program's, then the legacy ones.</summary>
        public CrmAddinInfo[] AvailableAddins =>
            TypeEnumerator.CrmAddins.Select(s => s.Info).OrderBy(a => a.GetDescription())
                .Concat(_legacyAddins.OrderBy(a => a.GetDescription())).ToArray();

        public Entry[] Entries
        {
            get => ConfigItems.Get(_session, Key) is string json && !json.IsNullOrEmpty() ? json.DeserializeFromJson<Entry[]>() ?? new Entry[0] : new Entry[0];
            set => ConfigItems.Set(_session, Key, value.SerializeToJson());
        }

        public CrmAddinInfo InfoOf(Entry e) =>
            AvailableAddins.FirstOrDefault(a => a.Type.TypeFullName == e.TypeFullName && a.Type.IsLegacy == e.IsLegacy)
            ?? new CrmAddinInfo(new CrmAddinType(e.TypeFullName, e.AssemblyLocation, e.IsLegacy), e.Name);

        public CrmAddinModel ModelOf(Entry e) => CrmAddinModel.FromBlob(e.AddinId, InfoOf(e), e.Name, null, e.Enabled);

        public IKeyValueStorage StorageOf(string addinId) => _storageFactory.GetCrmAddinStorage(addinId);

        /// <summary>Where a test of unsaved settings keeps them.</summary>
        public IKeyValueStorage ScratchStorageOf(string addinId) => _storageFactory.GetTempStorage("CrmAddinTest-" + addinId);

        /// <summary>A new instance of the entry's add-in class (not loaded).</summary>
        public ICrmAddin Create(Entry e)
        {
            var info = InfoOf(e);
            if (info.Type.IsLegacy)
                return (_legacyFactory ?? throw new NotSupportedException("Legacy add-ins are not available")).CreateLegacyCrmAddin(info.Type, e.AddinId);
            var type = info.Type.GetRealType() ?? throw new InvalidOperationException("Add-in class not found: " + e.TypeFullName);
            return (ICrmAddin)(type.CreateInstanceWithBestAvailableConstructor(e.AddinId, HttpClientFactory.Default, _webServer)
                               ?? Activator.CreateInstance(type));
        }

        /// <summary>Loads every enabled integration; one that fails is logged and left out.</summary>
        public async Task LoadSaved()
        {
            foreach (var e in Entries.Where(w => w.Enabled))
            {
                try
                {
                    await Reload(e).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.Warning($"CRM add-in {e.Name} ({e.AddinId}): {ex.Message}");
                }
            }
        }

        /// <summary>Unloads the entry's instance if loaded, then loads a new one when enabled (with its cache when chosen).</summary>
        public async Task Reload(Entry e)
        {
            await _manager.UnloadAddin(e.AddinId).ConfigureAwait(false);
            if (!e.Enabled)
                return;
            await _manager.LoadAddin(ModelOf(e), Create(e), StorageOf(e.AddinId), e.Cached ? TimeSpan.FromMinutes(Math.Max(1, e.CacheFrequencyMinutes)) : (TimeSpan?)null).ConfigureAwait(false);
        }

        public async Task Remove(Entry e)
        {
            await _manager.UnloadAddin(e.AddinId).ConfigureAwait(false);
            var storage = StorageOf(e.AddinId);
            foreach (var key in await storage.GetAllKeys().ConfigureAwait(false))
                await storage.RemoveKey(key).ConfigureAwait(false);
        }

        /// <summary>The search "Test search" makes: the text as a number, an e-mail address or names.</summary>
        public static SearchParameters TestSearchParameters(string text)
        {
            var number = text.ExtractPhoneNumber();
            var isNumber = !number.IsNullOrEmpty() && text.All(c => char.IsDigit(c) || "+()-/ .".IndexOf(c) >= 0);
            return new SearchParameters
            {
                Query = text,
                TelephoneNumber = isNumber ? AreaProvider.Default.CreateNumber(number) : null,
                EmailAddress = text.Contains("@") ? text.Trim() : null,
                Names = isNumber || text.Contains("@") ? null : text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                Count = 10,
            };
        }
    }

    /// <summary>
    /// Configuration items ("ConfigurationItems.ToolBarAlwaysOnTop" ...): kept by the session's
    /// configuration providers (the cloud's first, unless started with --nocloudconfig), in the
    /// preferences when none is there.
    /// </summary>
    public static class ConfigItems
    {
        public static string Get(UcSession session, string key)
        {
            var item = Provider(session)?.Items.FirstOrDefault(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase));
            return item != null ? item.Value : Common.Preferences.Preferences.Default?.GetString(key);
        }

        public static void Set(UcSession session, string key, string value)
        {
            var provider = Provider(session);
            if (provider != null)
                provider.GetOrAddItem(key).Value = value;
            else
                Common.Preferences.Preferences.Default?.SetString(key, value);
        }

        /// <summary>Stores the changed items of every provider.</summary>
        public static async Task Save(UcSession session)
        {
            var provider = Provider(session);
            if (provider != null && provider.Items.Any(i => i.IsChanged))
                await provider.SaveConfig().ConfigureAwait(false);
        }

        private static IConfigurationProvider Provider(UcSession session) =>
            session?.Providers.Where(p => !(p is IProfileProvider) && !UcEnvironment.NoCloudConfig).OfType<IConfigurationProvider>().FirstOrDefault()
            ?? session?.ProfileProvider as IConfigurationProvider;
    }
}
