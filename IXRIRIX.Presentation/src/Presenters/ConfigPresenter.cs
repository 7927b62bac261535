using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.Application;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Storage;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Fragments.Configuration;
using IXRIRIX.Presentation.ViewModels;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The configuration window: a menu of pages (general settings, the add-ins' own settings, the
    /// CRM integrations, about); a page's fragments are made by the view when the page is first
    /// shown and filled from the settings; Save writes every shown page back, Cancel drops it.
    /// </summary>
    public class ConfigPresenter : IViewPresenter
    {
        public const string ToolBarAlwaysOnTopItem = "ConfigurationItems.ToolBarAlwaysOnTop";
        public const string ShowPreviewForCallsItem = "ConfigurationItems.ShowPreviewForCallNotifications";
        public const string ShowPreviewForMessagesItem = "ConfigurationItems.ShowPreviewForMessageNotifications";
        public const string ShowPreviewForMissedCallsItem = "ConfigurationItems.ShowPreviewForMissedCalls";
        public const string PreviewWindowTtlItem = "ConfigurationItems.PreviewWindowTtl";
        public const string PreviewAlwaysOnTopItem = "ConfigurationItems.PreviewWindowAlwaysOnTop";

        /// <summary>Configuration item holding an add-in's settings text.</summary>
        public static string AddinItem(string addinId) => "Addins." + addinId;

        private const string CrmPrefix = "crm:";
        private const string AddinPrefix = "addin:";
        /// <summary>
        /// This value shares the "crm:" prefix, so its case must stay in the CreatePage switch,
        /// ahead of the lookup of entries by prefix.
        /// </summary>
        private const string AddCrm = "crm:add";
        private const string OtherApplication = "#OtherApplication";

        private readonly UcSession _session;
        private readonly ConfigCrmAddins _crmAddins;
        private readonly AddinBase[] _addins;
        /// <summary>
        /// Pages are made once per item id and kept. SaveAll walks every kept fragment, so edits on
        /// a page survive switching to another page.
        /// </summary>
        private readonly Dictionary<string, IFragment[]> _pages = new Dictionary<string, IFragment[]>();
        private readonly Dictionary<string, (CrmAddinModelViewModel vm, ICrmConfiguration cfg)> _crmEdits = new Dictionary<string, (CrmAddinModelViewModel, ICrmConfiguration)>();
        private readonly Dictionary<string, IAddinConfigControl> _addinControls = new Dictionary<string, IAddinConfigControl>();
        /// <summary>
        /// Deletions wait here until Save; Cancel never removes anything from storage.
        /// </summary>
        private readonly List<ConfigCrmAddins.Entry> _removed = new List<ConfigCrmAddins.Entry>();
        private List<ConfigCrmAddins.Entry> _entries = new List<ConfigCrmAddins.Entry>();
        private ConfigGroupMenuItemViewModel[] _groups = new ConfigGroupMenuItemViewModel[0];
        private IConfigMenuFragment _menu;
        private IView _view;

        public ConfigPresenter(UcSession session, ConfigCrmAddins crmAddins, IEnumerable<AddinBase> addins = null)
        {
            _session = session;
            _crmAddins = crmAddins;
            _addins = (addins ?? Enumerable.Empty<AddinBase>()).ToArray();
        }

        public IView View
        {
            get => _view;
            set
            {
                _view = value;
                _menu = value as IConfigMenuFragment;
                if (_menu == null)
                    return;
                // A working copy. _crmAddins.Entries is replaced only by SaveAll.
                _entries = _crmAddins.Entries.ToList();
                _groups = BuildMenu();
                _menu.MenuItems = _groups;
                _menu.ContentWanted += OnContentWanted;
                _menu.MenuItemClicked += (s, e) => Select(e.Item);
                _menu.Save += (s, e) => Saved = SaveAll();
                _menu.Delete += (s, e) => DeleteItem(e.Item);
                _menu.Help += (s, e) => HelpOn(e.Item);
                Select(_groups.SelectMany(g => g.Items).FirstOrDefault());
            }
        }

        /// <summary>The work of the latest Save.</summary>
        public Task Saved { get; private set; } = Task.CompletedTask;

        /// <summary>The latest page made for the view (through ContentWanted).</summary>
        public Task PageMade { get; private set; } = Task.CompletedTask;

        /// <summary>The latest check, test search, update step or unlock.</summary>
        public Task TestDone { get; private set; } = Task.CompletedTask;

        private ConfigGroupMenuItemViewModel[] BuildMenu()
        {
            var general = new ConfigGroupMenuItemViewModel("general", "General", Icon("ConfigurationSectionsGeneralImage"));
            general.Items.Add(new ConfigMenuItemViewModel("language", "Language"));
            general.Items.Add(new ConfigMenuItemViewModel("toolbar", "Call toolbar"));
            general.Items.Add(new ConfigMenuItemViewModel("preview", "Preview window"));
            general.Items.Add(new ConfigMenuItemViewModel("analytics", "Customer feedback"));
            general.Items.Add(new ConfigMenuItemViewModel("logs", "Logs"));
            // The Updates page appears only with an update service URL and the branding flag
            // parsing as true; a missing flag means false.
            if (VersionCheckerService.Current?.Url != null && Branding.Current.TryGetStringOrDefault("GeneralUpdateEnabledBoolean").To(false))
                general.Items.Add(new ConfigMenuItemViewModel("updates", "Updates"));
            var groups = new List<ConfigGroupMenuItemViewModel> { general };

            var addins = new ConfigGroupMenuItemViewModel("addins", "Add-ins", Icon("ConfigurationSectionsEventImage"));
            foreach (var a in _addins)
                addins.Items.Add(new ConfigMenuItemViewModel(AddinPrefix + a.Id, a.Description ?? a.Id));
            // The add-ins group is left out when there are none; Integrations and About are always
            // there.
            if (addins.Items.Count > 0)
                groups.Add(addins);

            var crm = new ConfigGroupMenuItemViewModel("integrations", "Integrations", Icon("ConfigurationSectionsIntegrationImage"));
            crm.Items.Add(new ConfigMenuItemViewModel(AddCrm, "Add integration"));
            foreach (var e in _entries)
                crm.Items.Add(CrmItem(e));
            groups.Add(crm);

            var about = new ConfigGroupMenuItemViewModel("about", "About", Icon("ConfigurationSectionsAboutImage"));
            about.Items.Add(new ConfigMenuItemViewModel("about", "About"));
            groups.Add(about);
            return groups.ToArray();
        }

        private static ConfigMenuItemViewModel CrmItem(ConfigCrmAddins.Entry e) =>
            new ConfigMenuItemViewModel(CrmPrefix + e.AddinId, e.Name) { CanDelete = true, CanHelp = true };

        /// <summary>
        /// A missing branding image gives the menu item no icon instead of failing the menu.
        /// </summary>
        private static RawImage Icon(string key)
        {
            try
            {
                return RawImage.FromBranding(key);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void Select(ConfigMenuItemViewModel item)
        {
            if (item == null)
                return;
            // Keeps one selection across all groups.
            foreach (var other in _groups.SelectMany(g => g.Items).Where(i => i != item))
                other.IsSelected = false;
            item.IsSelected = true;
        }

        private void OnContentWanted(object sender, FragmentsConfigMenuItemViewModelEventArgs e) => PageMade = MakePage(e);

        private async Task MakePage(FragmentsConfigMenuItemViewModelEventArgs e)
        {
            try
            {
                if (!_pages.TryGetValue(e.Item.Id, out var fragments))
                {
                    // Make yields null when the provider gives no fragment of the wanted type.
                    // Those are dropped, so a page can end up with no fragments.
                    fragments = (await CreatePage(e.Item.Id).ConfigureAwait(true)).Where(f => f != null).ToArray();
                    _pages[e.Item.Id] = fragments;
                }
                e.Completed?.Invoke(fragments, null);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Configuration page " + e.Item.Id);
                e.Completed?.Invoke(null, ex);
            }
        }

        /// <summary>
        /// Returns null when the provider's fragment isn't a T.
        /// </summary>
        private T Make<T>(ConfigFragmentType type) where T : class => _menu.ConfigFragmentProvider.CreateConfigFragment(type) as T;

        private static readonly ISet<AppCap> Caps = new HashSet<AppCap> { AppCap.AlwaysOnCallToolbar, AppCap.ActivityControl };

        private async Task<IFragment[]> CreatePage(string id)
        {
            switch (id)
            {
                case "language":
                    var language = Make<ILanguageCfgFragment>(ConfigFragmentType.LanguageSetup);
                    if (language != null)
                    {
                        language.Languages = Languages().Select(l => new EnumViewModel(l.Code, l.Name ?? l.Code)).ToArray();
                        language.SelectedLanguage = Translator.CurrentLanguage.Code;
                    }
                    return new IFragment[] { language };
                case "toolbar":
                    var toolbar = Make<IToolbarCfgFragment>(ConfigFragmentType.CallToolbarSetup);
                    if (toolbar != null)
                    {
                        toolbar.ApplyCaps(Caps);
                        // A missing or unparsable item falls back to the default. "True" or "true"
                        // gives true; "yes" gives the default.
                        toolbar.ToolbarAlwaysOnTop = Item(ToolBarAlwaysOnTopItem, false);
                    }
                    return new IFragment[] { toolbar };
                case "preview":
                    var preview = Make<IPreviewCfgFragment>(ConfigFragmentType.PreviewWindowSetup);
                    if (preview != null)
                    {
                        preview.ShowPreviewForCallNotifications = Item(ShowPreviewForCallsItem, true);
                        preview.ShowPreviewForMessageNotifications = Item(ShowPreviewForMessagesItem, true);
                        preview.ShowPreviewForMissedCalls = Item(ShowPreviewForMissedCallsItem, true);
                        preview.PreviewWindowTtl = Item(PreviewWindowTtlItem, 5);
                        preview.AlwaysOnTop = Item(PreviewAlwaysOnTopItem, true);
                    }
                    return new IFragment[] { preview };
                case "analytics":
                    var analytics = Make<IAnalyticsCfgFragment>(ConfigFragmentType.ActivateAnalytics);
                    // Without a PreferencesAnalyticsEngine, the preference decides. Anything but
                    // "false" (any case), including a missing value, counts as on.
                    if (analytics != null)
                        analytics.SendAnalytics = (Analyst.Current as PreferencesAnalyticsEngine)?.Enabled
                                                  ?? !bool.FalseString.Equals(Common.Preferences.Preferences.Default?.GetString(PreferencesAnalyticsEngine.EnabledPreference), StringComparison.OrdinalIgnoreCase);
                    return new IFragment[] { analytics };
                case "logs":
                    var logs = Make<ILoggingFragment>(ConfigFragmentType.LoggingSetup);
                    if (logs != null)
                        logs.OpenFolderContaining += (s, e) => Common.Platform.Platform.Current?.OpenFile(LogsFolder);
                    return new IFragment[] { logs };
                case "about":
                    return new[] { _menu.ConfigFragmentProvider.CreateConfigFragment(ConfigFragmentType.BrandingLogo) };
                case "updates":
                    var updates = Make<IUpdateCfgFragment>(ConfigFragmentType.Updates);
                    if (updates != null)
                        ShowUpdates(updates);
                    return new IFragment[] { updates };
                case AddCrm:
                    var add = Make<IAddNewCrmAddinCfgFragment>(ConfigFragmentType.AddNewCrmAddin);
                    if (add != null)
                    {
                        add.AvailableAddins = AddableAddins();
                        add.Added += (s, e) => AddCrmAddin(add, e);
                        add.Unlock += (s, e) =>
                        {
                            // The code is read when Unlock is clicked, before Starting runs.
                            var code = add.UnlockCode;
                            TestDone = Run(e.Starting, e.Completed, async () =>
                            {
                                await Unlock(code).ConfigureAwait(true);
                                // Rebuilt after a successful unlock, so newly available
                                // integrations appear.
                                add.AvailableAddins = AddableAddins();
                            });
                        };
                    }
                    return new IFragment[] { add };
            }

            if (id.StartsWith(AddinPrefix))
            {
                // First throws if no add-in has this id. MakePage catches it and reports the
                // failure.
                var addin = _addins.First(a => AddinPrefix + a.Id == id);
                var page = Make<IAddinCfgFragment>(ConfigFragmentType.AddinConfiguration);
                var control = addin.CreateConfigControl();
                // A control is kept only when it is shown. SaveAll writes back only the kept
                // controls.
                if (page != null && control != null)
                {
                    control.LoadConfig(ConfigItems.Get(_session, AddinItem(addin.Id)));
                    _addinControls[addin.Id] = control;
                    page.ConfigControl = control;
                }
                return new IFragment[] { page };
            }

            var entry = _entries.First(e => CrmPrefix + e.AddinId == id);
            var edit = Make<IEditCrmAddinCfgFragment>(ConfigFragmentType.EditCrmAddin);
            // Without an edit fragment nothing goes into _crmEdits, so SaveAll writes back nothing
            // for this entry.
            if (edit == null)
                return new IFragment[0];
            var vm = new CrmAddinModelViewModel(_crmAddins.ModelOf(entry))
            {
                Cached = entry.Cached,
                CacheFrequencyMinutes = entry.CacheFrequencyMinutes,
                CreateActivityOnCallEnd = entry.CreateActivityOnCallEnd,
                ShowActivityOnCall = entry.ShowActivityOnCall,
            };
            ICrmConfiguration cfg = null;
            // A failure to load settings is only logged. The page still shows, without
            // Configuration, and cfg stays null, so only the entry's own fields are saved.
            try
            {
                cfg = _crmAddins.Create(entry).CreateConfiguration();
                if (cfg != null)
                    await cfg.LoadConfig(_crmAddins.StorageOf(entry.AddinId)).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logger.Warning($"Settings of {entry.Name}: {ex.Message}");
            }
            edit.Addin = vm;
            if (cfg != null)
                edit.Configuration = cfg;
            edit.ApplyCaps(Caps);
            edit.PerformTestLoad += (s, e) => TestDone = Test(e.Starting, e.Completed, async _ => { }, entry, cfg);
            // reportSuccess is false because a successful search already answers through Completed
            // with the records. A second Completed(null) would send them as null.
            edit.PerformTestSearch += (s, e) => TestDone = Test(e.Starting, x => e.Completed?.Invoke(null, x), async addin =>
            {
                // With "Cache" on, the search runs in the address book as the cache reads it.
                var parameters = ConfigCrmAddins.TestSearchParameters(e.Text ?? string.Empty);
                // Reads the page's current "Cache" choice, not the saved one.
                var records = vm.Cached && addin is ICursorFeature cursor
                    ? CrmAddinManager.Find(await CrmAddinManager.ReadAll(cursor).ConfigureAwait(true), parameters)
                    : await (addin as ISearchFeature ?? throw new NotSupportedException("The integration can't search")).Search(parameters).ConfigureAwait(true) ?? new AddressBookRecord[0];
                var model = _crmAddins.ModelOf(entry);
                e.Completed?.Invoke(records.Select(r =>
                {
                    // Sets the add-in only on records that carry none.
                    r.Addin ??= addin;
                    return CrmAddressBookRecordModel.FromRecord(model, r);
                }).ToArray(), null);
            }, entry, cfg, reportSuccess: false);
            _crmEdits[entry.AddinId] = (vm, cfg);
            return new IFragment[] { edit };
        }

        /// <summary>
        /// "Check connection" and "Test search": a new instance of the add-in loaded with the
        /// settings as the page shows them (in a scratch storage, so nothing is saved), used, then
        /// unloaded.
        /// </summary>
        private async Task Test(Func<Task<bool>> starting, Action<Exception> completed, Func<ICrmAddin, Task> use,
            ConfigCrmAddins.Entry entry, ICrmConfiguration cfg, bool reportSuccess = true)
        {
            try
            {
                if (starting != null && !await starting().ConfigureAwait(true))
                    return;
                // The scratch storage is emptied, then filled with the saved settings, then
                // overlaid with the page's edits. Keys the page doesn't write keep their saved
                // values, and keys left by an earlier test are gone.
                var scratch = _crmAddins.ScratchStorageOf(entry.AddinId);
                var saved = _crmAddins.StorageOf(entry.AddinId);
                foreach (var key in await scratch.GetAllKeys().ConfigureAwait(true))
                    await scratch.RemoveKey(key).ConfigureAwait(true);
                foreach (var key in await saved.GetAllKeys().ConfigureAwait(true))
                    await scratch.SetBytes(key, await saved.GetBytes(key).ConfigureAwait(true)).ConfigureAwait(true);
                if (cfg != null)
                    await cfg.SaveConfig(scratch).ConfigureAwait(true);
                var addin = _crmAddins.Create(entry);
                await addin.Load(scratch).ConfigureAwait(true);
                try
                {
                    await use(addin).ConfigureAwait(true);
                }
                finally
                {
                    // Unload runs whether or not use succeeds.
                    await addin.Unload().ConfigureAwait(true);
                }
                if (reportSuccess)
                    completed?.Invoke(null);
            }
            catch (Exception ex)
            {
                Logger.Warning($"Test of {entry.Name}: {ex.Message}");
                completed?.Invoke(ex);
            }
        }

        /// <summary>The integrations that can be added, and the entry that asks for an unlock code.</summary>
        private CrmAddinInfoViewModel[] AddableAddins() =>
            _crmAddins.AvailableAddins.Select(a => new CrmAddinInfoViewModel(a))
                .Concat(UnlockUrl.IsNullOrEmpty() ? new CrmAddinInfoViewModel[0] : new[] { new CrmAddinInfoViewModel(OtherApplication, "Other application...") }).ToArray();

        /// <summary>
        /// With no unlock URL in the branding, the "Other application..." entry is not offered.
        /// </summary>
        private static string UnlockUrl => Branding.Current?.TryGetStringOrDefault("UnlockCrmAddinUrlString");

        /// <summary>Asks the unlock service (branding UnlockCrmAddinUrlString) to accept the code; a refusal throws.</summary>
        private static async Task Unlock(string code)
        {
            // A null code is posted as empty. EnsureSuccessStatusCode throws on any non-success
            // status.
            using (var http = HttpClientFactory.Default.CreateHttpClient())
            using (var rs = await http.PostAsync(UnlockUrl, new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string> { ["code"] = code ?? "" })).ConfigureAwait(true))
                rs.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// The Updates page: what the update service offers; Download fetches its installer
        /// (showing the progress, cancelled by the same button), Install starts it.
        /// </summary>
        private void ShowUpdates(IUpdateCfgFragment page)
        {
            var service = VersionCheckerService.Current;
            var state = new UpdateViewModel { State = "Looking for updates..." };
            page.UpdateState = state;
            UpdateInfo update = null;
            string file = null;
            // The check starts when the page is made. Run's Completed with null on success is
            // ignored here.
            TestDone = Run(null, x => { if (x != null) state.State = "The update service can't be reached"; }, async () =>
            {
                update = await service.Check().ConfigureAwait(true);
                state.State = update == null ? "The newest version is installed" : $"Version {update.Version} is available";
                state.CanDownload = update != null;
            });
            page.Download += (s, e) => TestDone = Run(e.Starting, e.Completed, async () =>
            {
                // Prevents a second download while one runs. It is re-enabled on any failure,
                // cancellation included, and the failure is rethrown so Run reports it.
                state.CanDownload = false;
                try
                {
                    file = await service.Download(update, new Progress<double>(p => state.DownloadProgress = p), e.CancellationToken).ConfigureAwait(true);
                }
                catch (Exception)
                {
                    state.CanDownload = true;
                    throw;
                }
                state.State = $"Version {update.Version} is downloaded";
                state.CanInstall = true;
            });
            // file is set only by a finished download, which is also the only place that sets
            // CanInstall.
            page.Install += (s, e) => TestDone = Run(e.Starting, e.Completed, () => service.Install(file));
        }

        /// <summary>Runs work the page asked for: Starting first (false cancels), then Completed with the failure or null.</summary>
        private static async Task Run(Func<Task<bool>> starting, Action<Exception> completed, Func<Task> work)
        {
            try
            {
                if (starting != null && !await starting().ConfigureAwait(true))
                    return;
                await work().ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logger.Warning("Configuration: " + ex.Message);
                completed?.Invoke(ex);
                return;
            }
            completed?.Invoke(null);
        }

        private void AddCrmAddin(IAddNewCrmAddinCfgFragment add, AsyncEventArgs e)
        {
            try
            {
                // Items are matched by the view model's Id. With nothing selected this throws, and
                // the failure is reported through Completed.
                var info = _crmAddins.AvailableAddins.FirstOrDefault(a => new CrmAddinInfoViewModel(a).Id == add.SelectedAddinId)
                           ?? throw new InvalidOperationException("Choose an integration");
                var entry = new ConfigCrmAddins.Entry
                {
                    AddinId = Guid.NewGuid().ToString("N"),
                    TypeFullName = info.Type.TypeFullName,
                    AssemblyLocation = info.Type.AssemblyLocation,
                    IsLegacy = info.Type.IsLegacy,
                    Name = info.GetDescription(),
                };
                // Only the working list changes here; the entry is stored on Save. It joins the
                // reload list only once its page has been opened.
                _entries.Add(entry);
                var item = CrmItem(entry);
                _groups.First(g => g.Id == "integrations").Items.Add(item);
                e.Completed?.Invoke(null);
                Select(item);
            }
            catch (Exception ex)
            {
                e.Completed?.Invoke(ex);
            }
        }

        private void DeleteItem(ConfigMenuItemViewModel item)
        {
            // Only CRM entries can be deleted; any other item finds no entry and is ignored.
            var entry = item == null ? null : _entries.FirstOrDefault(e => CrmPrefix + e.AddinId == item.Id);
            if (entry == null)
                return;
            _entries.Remove(entry);
            _removed.Add(entry);
            // Drops the cached page and edits. Otherwise SaveAll would look up the deleted entry
            // in _entries, fail, and abort the save.
            _pages.Remove(item.Id);
            _crmEdits.Remove(entry.AddinId);
            _groups.First(g => g.Id == "integrations").Items.Remove(item);
            Select(_groups.SelectMany(g => g.Items).FirstOrDefault());
        }

        private static void HelpOn(ConfigMenuItemViewModel item)
        {
            var url = Branding.Current?.TryGetStringOrDefault("CrmHelpUrlString");
            // Help opens only for CRM items, and only when the branding gives a help URL.
            if (item != null && item.Id.StartsWith(CrmPrefix) && !url.IsNullOrEmpty())
                Common.Platform.Platform.Current?.OpenUrlInBrowser(url);
        }

        /// <summary>Writes back every page that was shown, then reloads the CRM integrations that changed.</summary>
        private async Task SaveAll()
        {
            var reload = new List<ConfigCrmAddins.Entry>();
            try
            {
                foreach (var f in _pages.Values.SelectMany(p => p))
                {
                    switch (f)
                    {
                        // Written only when a language is picked and it differs from the current
                        // one. It goes to the preferences, not ConfigItems.
                        case ILanguageCfgFragment language when !language.SelectedLanguage.IsNullOrEmpty() && language.SelectedLanguage != Translator.CurrentLanguage.Code:
                            Common.Preferences.Preferences.Default?.SetString(Translator.LanguagePreference, language.SelectedLanguage);
                            break;
                        case IToolbarCfgFragment toolbar:
                            ConfigItems.Set(_session, ToolBarAlwaysOnTopItem, toolbar.ToolbarAlwaysOnTop.ToString());
                            break;
                        case IPreviewCfgFragment preview:
                            ConfigItems.Set(_session, ShowPreviewForCallsItem, preview.ShowPreviewForCallNotifications.ToString());
                            ConfigItems.Set(_session, ShowPreviewForMessagesItem, preview.ShowPreviewForMessageNotifications.ToString());
                            ConfigItems.Set(_session, ShowPreviewForMissedCallsItem, preview.ShowPreviewForMissedCalls.ToString());
                            ConfigItems.Set(_session, PreviewWindowTtlItem, preview.PreviewWindowTtl.ToString());
                            ConfigItems.Set(_session, PreviewAlwaysOnTopItem, preview.AlwaysOnTop.ToString());
                            break;
                        case IAnalyticsCfgFragment analytics:
                            if (Analyst.Current is PreferencesAnalyticsEngine engine)
                                engine.Enabled = analytics.SendAnalytics;
                            else
                                Common.Preferences.Preferences.Default?.SetString(PreferencesAnalyticsEngine.EnabledPreference, analytics.SendAnalytics.ToString());
                            break;
                    }
                }

                foreach (var kv in _addinControls)
                {
                    var text = kv.Value.SaveConfig();
                    // Text that is unchanged, or null, is skipped. Changed text is stored, and the
                    // add-in is reloaded with it at once.
                    if (text == null || text == ConfigItems.Get(_session, AddinItem(kv.Key)))
                        continue;
                    ConfigItems.Set(_session, AddinItem(kv.Key), text);
                    var addin = _addins.First(a => a.Id == kv.Key);
                    await addin.Unload().ConfigureAwait(true);
                    await addin.Load(text).ConfigureAwait(true);
                }

                foreach (var kv in _crmEdits)
                {
                    var entry = _entries.First(e => e.AddinId == kv.Key);
                    var vm = kv.Value.vm;
                    // An emptied name keeps the old one.
                    entry.Name = vm.Name.IsNullOrEmpty() ? entry.Name : vm.Name;
                    entry.Enabled = vm.Enabled;
                    entry.Cached = vm.Cached;
                    entry.CacheFrequencyMinutes = vm.CacheFrequencyMinutes;
                    entry.CreateActivityOnCallEnd = vm.CreateActivityOnCallEnd;
                    entry.ShowActivityOnCall = vm.ShowActivityOnCall;
                    if (kv.Value.cfg != null)
                        await kv.Value.cfg.SaveConfig(_crmAddins.StorageOf(entry.AddinId)).ConfigureAwait(true);
                    reload.Add(entry);
                }

                foreach (var entry in _removed)
                    await _crmAddins.Remove(entry).ConfigureAwait(true);
                // Cleared once removed, so a later Save doesn't remove the entries again.
                _removed.Clear();
                _crmAddins.Entries = _entries.ToArray();
                await ConfigItems.Save(_session).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Save configuration");
                await ShowError(ex).ConfigureAwait(true);
                return;
            }

            // Each reload stands alone; one failing doesn't stop the others.
            foreach (var entry in reload)
            {
                try
                {
                    await _crmAddins.Reload(entry).ConfigureAwait(true);
                }
                catch (Exception ex)
                {
                    Logger.Warning($"CRM add-in {entry.Name}: {ex.Message}");
                    await ShowError(ex).ConfigureAwait(true);
                }
            }
        }

        private bool Item(string key, bool defaultValue) => bool.TryParse(ConfigItems.Get(_session, key), out var b) ? b : defaultValue;

        private int Item(string key, int defaultValue) => int.TryParse(ConfigItems.Get(_session, key), out var i) ? i : defaultValue;

        private static Language[] Languages()
        {
            try
            {
                // Falls back to the default language when the provider isn't SQLite-based, has no
                // languages or fails, so the list is never empty.
                var languages = (Translator.Provider as UC.Localization.SqliteTranslatorProvider)?.GetLanguages();
                if (languages != null && languages.Length > 0)
                    return languages;
            }
            catch (Exception e)
            {
                Logger.Warning("Languages: " + e.Message);
            }
            return new[] { Language.Default };
        }

        /// <summary>The folder of the program's log files.</summary>
        public static string LogsFolder => FileName.AppData.ChangeKey("Logs").FullPath;

        /// <summary>
        /// Without a platform there is nothing to show, and the returned task is already complete.
        /// </summary>
        private static Task ShowError(Exception e) => Common.Platform.Platform.Current?.ShowException(e, "Error") ?? Task.CompletedTask;
    }
}
