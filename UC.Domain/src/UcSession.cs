using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using UC.Domain.Models;

namespace UC.Domain
{
    /// <summary>
    /// The logged-in session: the chosen provider's credentials, user profile, policies, licences
    /// and configuration, and the devices made from its device profiles, gathered in DeviceHub.
    /// </summary>
    public class UcSession
    {
        private readonly List<IProvider> _providers;
        private Policy[] _policies = new Policy[0];

        public UcSession(IEnumerable<IProvider> providers = null)
        {
            _providers = (providers ?? Enumerable.Empty<IProvider>()).ToList();
            DeviceHub = new DeviceHub();
            // MergedCallHub subscribes to the DeviceHub's telephony in its constructor, so
            // DeviceHub must be assigned first.
            MergedCallHub = new Models.MergedCallHub(this);
        }

        public IReadOnlyList<IProvider> Providers => _providers;
        public DeviceHub DeviceHub { get; }
        public Models.MergedCallHub MergedCallHub { get; }
        public IProfileProvider ProfileProvider { get; private set; }
        public LoginCredentials Credentials { get; private set; }
        public UserProfile UserProfile { get; private set; }
        public Policy[] Policies => _policies;
        public License[] Licences { get; private set; } = new License[0];
        public DeviceLoadInfo[] AvailableDevices { get; private set; } = new DeviceLoadInfo[0];
        public bool IsLoggedIn { get; private set; }

        public event EventHandler LoggedIn;
        public event EventHandler LoggedOut;
        public event EventHandler ConfigurationUpdated;

        /// <summary>
        /// Logs in through the profile provider with the given id; a credentials provider (by id,
        /// or the profile provider itself when it is one) first turns the typed credentials into
        /// the ones the phone system takes. Providers that serve no phone system (cloud policies,
        /// configuration) add their policies, licences and configuration.
        /// </summary>
        public async Task Login(LoginCredentials credentials, string profileProviderId, string credentialsProviderId = null, bool auto = false)
        {
            // Logging in while logged in ends the old session first.
            if (IsLoggedIn)
                await Logout().ConfigureAwait(false);
            var profileProvider = _providers.OfType<IProfileProvider>().FirstOrDefault(p => p.Id == profileProviderId)
                                  ?? throw new InvalidOperationException("No provider " + profileProviderId);
            // Without an id, credentials pass through only the profile provider, and only when it
            // is also a credentials provider. An unknown id throws.
            var credentialsProvider = credentialsProviderId == null
                ? profileProvider as ICredentialsProvider
                : _providers.OfType<ICredentialsProvider>().First(p => p.Id == credentialsProviderId);
            // The helpers are the profile provider first, then every provider that is neither a
            // profile nor a credentials provider. The profile provider's policies and licences
            // therefore come first.
            var helpers = _providers.Where(p => !(p is IProfileProvider) && !(p is ICredentialsProvider)).Cast<object>().ToList();
            helpers.Insert(0, profileProvider);
            try
            {
                var creds = credentials;
                if (credentialsProvider != null)
                    creds = await credentialsProvider.ProvideCredentials(creds, auto).ConfigureAwait(false);
                Credentials = creds;
                ProfileProvider = profileProvider;
                UserProfile = await profileProvider.GetUserProfile(creds).ConfigureAwait(false);

                var policies = new List<Policy>();
                foreach (var p in helpers.OfType<IPolicyProvider>())
                {
                    policies.AddRange(await p.GetPolicies(creds).ConfigureAwait(false) ?? new Policy[0]);
                    // Subscribed on each login. Logout unsubscribes from every provider, and
                    // removing a handler that was never added has no effect.
                    p.PoliciesChanged += OnPoliciesChanged;
                }
                _policies = policies.ToArray();

                var licences = new List<License>();
                foreach (var p in helpers.OfType<ILicenseProvider>())
                    licences.AddRange(await p.GetLicences(creds).ConfigureAwait(false) ?? new License[0]);
                Licences = licences.ToArray();
                // With BehaviorCheckLicenseBoolean on, a login whose licence providers grant no licence is refused.
                if (Licences.Length == 0 && helpers.OfType<ILicenseProvider>().Any() && Branding.Current.TryGetStringOrDefault("BehaviorCheckLicenseBoolean").To(false))
                    throw new UserFriendlyException("Not licensed: no licence was granted to this user.");

                foreach (var p in helpers.OfType<IConfigurationProvider>())
                {
                    await p.InitializeConfig(creds).ConfigureAwait(false);
                    p.ConfigurationChanged += OnConfigurationChanged;
                }

                var profiles = await profileProvider.GetDeviceProfiles(creds).ConfigureAwait(false) ?? new DeviceProfile[0];
                AvailableDevices = profiles.Select(p => DeviceLoadInfo.FromProfile(p, UserProfile)).ToArray();
                foreach (var info in AvailableDevices)
                {
                    // Device types are looked up in the profile provider's assembly.
                    var device = DeviceDescriptionAttribute.CreateDevice(info.DeviceType, profileProvider.GetType().Assembly);
                    // A profile with no matching device type is logged and skipped, and the login
                    // goes on.
                    if (device == null)
                    {
                        Logger.Warning($"No device serves {info.DeviceType} (profile {info.Id})");
                        continue;
                    }
                    await device.Load(info).ConfigureAwait(false);
                    DeviceHub.AddDevice(device);
                }
                // Set only once every device has loaded. On any failure the catch logs out, which
                // unloads the devices already added, and rethrows. LoggedIn is raised only on
                // success, and LoggedOut is not raised for a failed login.
                IsLoggedIn = true;
            }
            catch
            {
                await Logout().ConfigureAwait(false);
                throw;
            }
            LoggedIn?.Invoke(this, System.EventArgs.Empty);
        }

        public async Task Logout()
        {
            var wasLoggedIn = IsLoggedIn;
            IsLoggedIn = false;
            // Virtual devices survive logout. Each device is removed from the hub before it
            // unloads; an unload failure is logged and the device is still disposed.
            foreach (var d in DeviceHub.Devices.Where(d => !d.IsVirtual))
            {
                DeviceHub.RemoveDevice(d);
                try
                {
                    await d.Unload().ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
                (d as IDisposable)?.Dispose();
            }
            foreach (var p in _providers.OfType<IPolicyProvider>())
                p.PoliciesChanged -= OnPoliciesChanged;
            foreach (var p in _providers.OfType<IConfigurationProvider>())
                p.ConfigurationChanged -= OnConfigurationChanged;
            _policies = new Policy[0];
            UserProfile = null;
            Credentials = null;
            AvailableDevices = new DeviceLoadInfo[0];
            // LoggedOut is raised only when a session actually ended.
            if (wasLoggedIn)
                LoggedOut?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>A feature is on unless a policy for it is off.</summary>
        public bool CheckFeature(ControlledFeature feature) =>
            _policies.Where(p => p.PolicyFeature == feature).All(p => p.IsActive);

        public ConfigurationBlob GetConfigurationBlob() =>
            new ConfigurationBlob(_providers.OfType<IConfigurationProvider>().Concat(ProfileProvider is IConfigurationProvider c ? new[] { c } : new IConfigurationProvider[0])
                .Distinct().SelectMany(p => p.Items));

        /// <summary>
        /// Exceptions are caught here because an async void handler has no caller to receive them.
        /// </summary>
        private async void OnPoliciesChanged(object sender, System.EventArgs e)
        {
            try
            {
                var creds = Credentials;
                var policies = new List<Policy>();
                // Policies are read again from every policy provider, profile provider first, with
                // the current credentials.
                foreach (var p in new object[] { ProfileProvider }.Concat(_providers.Where(p => !(p is IProfileProvider))).OfType<IPolicyProvider>())
                    policies.AddRange(await p.GetPolicies(creds).ConfigureAwait(false) ?? new Policy[0]);
                // The array is replaced as a whole, so CheckFeature sees either the old set or the
                // new one.
                _policies = policies.ToArray();
                ConfigurationUpdated?.Invoke(this, System.EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        private void OnConfigurationChanged(object sender, System.EventArgs e) => ConfigurationUpdated?.Invoke(this, System.EventArgs.Empty);
    }
}
