/*
 * Each operation opens a fresh XSI CTI client, makes one call on it and disposes it when the
 * method returns. GetClient builds the connection settings from the credentials' server URL and
 * branding values. It may swap the URL's host for hosts found by a DNS lookup, then tries them in
 * order and returns the first client that connects.
 */
using System;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Preferences;
using Device.Xsi.Client;
using Device.Xsi.Client.Cti;
using static IXRIRIX.Common.Extensions.BrandingExtensions;
using static IXRIRIX.Common.Extensions.PreferencesExtensions;
using static IXRIRIX.Common.Extensions.StringExtensions;

namespace Device.Xsi
{
    public class CtiXsiProvider : XsiProvider
    {
        public static readonly Regex UrlWithPort = new Regex(@"(https?:\/\/.*):(\d*)\/?(.*)");
        
        /// <summary>
        /// Null when branding has no lookup string, which disables the DNS lookup in GetClient.
        /// </summary>
        public static string ServerLookup 
            => Branding.Current.TryGetStringOrDefault("XsiServerLookupString", null);

        public CtiXsiProvider() : base(nameof(CtiXsiProvider))
        {
        }

        public override async Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
        {
            using var client = await GetClient(creds).ConfigureAwait(false);
            await client.ChangePassword(oldPassword, newPassword).ConfigureAwait(false);
            // Runs only after the server accepted the change, since a failed call throws first.
            Preferences.Default.SetEncryptedString("Login.NewPassword", newPassword, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        protected override async Task<Client.Services> InnerGetServices(LoginCredentials credentials)
        {
            using var client = await GetClient(credentials).ConfigureAwait(false);
            return await client.GetServices().ConfigureAwait(false);
        }

        protected override async Task<T> InnerFetchService<T>(LoginCredentials credentials, string service)
        {
            using var client = await GetClient(credentials).ConfigureAwait(false);
            return await client.FetchServiceAs<T>(service).ConfigureAwait(false);
        }

        protected override async Task<AccessDevices1> InnerGetDeviceProfiles(LoginCredentials credentials)
        {
            using var client = await GetClient(credentials).ConfigureAwait(false);
            return await client.GetDeviceProfile().ConfigureAwait(false);
        }

        protected override async Task<Client.Profile> InnerGetUserProfile(LoginCredentials credentials)
        {
            using var client = await GetClient(credentials).ConfigureAwait(false);
            return await client.GetProfile().ConfigureAwait(false);
        }

        private async Task<XsiCtiClient> GetClient(LoginCredentials credentials)
        {
            var uri = new Uri(credentials.Server);

            // A missing or unparsable branding value falls back to false, meaning a plain
            // connection.
            var secure = Branding.Current.TryGetStringOrDefault("XsiCtiTlsBoolean", bool.FalseString).To<bool>(false);
            var host = uri.Host;
            var port = UcEnvironment.Port
                       ?? (UrlWithPort.IsMatch(credentials.Server)
                           ? uri.Port
                           : (secure
                               ? 8012
                               : 8011));
            var actions = uri.AbsolutePath.StripPrefix("/", StringComparison.OrdinalIgnoreCase);

            if (string.IsNullOrEmpty(actions)) actions = "com.broadsoft.xsi-actions";

            var hosts = new[] { host };

            if (!ServerLookup.IsNullOrEmpty())
            {
                var lookupHosts = await CtiHelper.ResolveDns(ServerLookup, false).ConfigureAwait(false);

                // A null or empty lookup result keeps the host from the URL.
                if (lookupHosts != null && lookupHosts.Length > 0)
                {
                    hosts = lookupHosts;
                }
            }

            foreach (var serverHost in hosts)
            {
                XsiCtiClient client = null;
                try
                {
                    client = new XsiCtiClient
                    {
                        Host = serverHost,
                        Port = port,
                        Username = credentials.Username,
                        Password = credentials.Password,
                        Actions = actions,
                        Secure = secure,
                    };

                    await client.ConnectAsync().ConfigureAwait(false);
                    
                    return client;
                }
                catch (Exception)
                {
                    // A failed connect is swallowed after disposal so the next host is tried.
                    client?.Dispose();
                }
            }

            // Reached only when every host failed to connect.
            throw new InvalidOperationException("Couldn't connect to any server");
        }
    }
}
