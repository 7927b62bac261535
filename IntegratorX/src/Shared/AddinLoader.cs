using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Logging;
using IXRIRIX.Presentation.Presenters;
using UC.Domain;

namespace IntegratorX.Shared
{
    /// <summary>
    /// The add-ins of the program: the classes marked [AddinDescription] in the assemblies beside
    /// it. Each is loaded with its configuration item ("Addins.&lt;id&gt;") once the session is
    /// logged in, and unloaded when it logs out or the pass ends.
    /// </summary>
    public class AddinLoader : IDisposable
    {
        private readonly UcSession _session;
        private readonly Lazy<IEnumerable<AddinBase>> _addins;
        private readonly List<AddinBase> _loaded = new List<AddinBase>();

        public AddinLoader(UcSession session, Lazy<IEnumerable<AddinBase>> addins)
        {
            _session = session;
            _addins = addins;
            _session.LoggedIn += OnLoggedIn;
            _session.LoggedOut += OnLoggedOut;
        }

        /// <summary>The add-in classes of the assemblies in the program folder.</summary>
        public static Type[] FindAddinTypes()
        {
            var types = new List<Type>();
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                try
                {
                    var asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetName().Name == AssemblyName.GetAssemblyName(file).Name)
                              ?? Assembly.LoadFrom(file);
                    types.AddRange(asm.GetExportedTypes().Where(t => !t.IsAbstract && typeof(AddinBase).IsAssignableFrom(t) && t.GetCustomAttribute<AddinDescriptionAttribute>() != null));
                }
                catch (Exception)
                {
                    // not a managed assembly, or one that can't load here
                }
            }

            return types.ToArray();
        }

        /// <summary>Done once the add-ins of the last login are loaded.</summary>
        public Task Loaded { get; private set; } = Task.CompletedTask;

        private void OnLoggedIn(object sender, EventArgs e) => Loaded = Load();

        private async Task Load()
        {
            foreach (var addin in _addins.Value)
            {
                try
                {
                    await addin.Load(ConfigItems.Get(_session, ConfigPresenter.AddinItem(addin.Id))).ConfigureAwait(false);
                    lock (_loaded)
                        _loaded.Add(addin);
                    Logger.Debug($"Add-in loaded: {addin.Id}");
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, "load add-in " + addin.Id);
                }
            }
        }

        private async void OnLoggedOut(object sender, EventArgs e) => await Unload().ConfigureAwait(false);

        private async Task Unload()
        {
            AddinBase[] loaded;
            lock (_loaded)
            {
                loaded = _loaded.ToArray();
                _loaded.Clear();
            }

            foreach (var addin in loaded)
            {
                try
                {
                    await addin.Unload().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, "unload add-in " + addin.Id);
                }
            }
        }

        public void Dispose()
        {
            _session.LoggedIn -= OnLoggedIn;
            _session.LoggedOut -= OnLoggedOut;
            // Off the UI thread: an add-in may continue on the UI context while it unloads.
            Task.Run(Unload).Wait(TimeSpan.FromSeconds(10));
        }
    }
}
