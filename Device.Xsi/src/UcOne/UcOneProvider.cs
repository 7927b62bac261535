using System;
using System.Threading.Tasks;
using Device.Xsi;
using Device.Xsi.Client;
using Device.Xsi.Client.Http;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Preferences;

namespace Device.UcOne
{
    /// <summary>
    /// The XSI provider over HTTP (Xsi-Actions): logs in with the user's BroadWorks credentials against the
    /// login server's Xsi-Actions URL. Its primary device profile is a soft client, which loads HttpXsiDevice.
    /// Each request uses a fresh client, following up to two redirects as the device does.
    /// </summary>
    public class UcOneProvider : XsiProvider
    {
        public const string ProviderId = "UcOneProvider";

        public UcOneProvider() : base(ProviderId)
        {
        }

        public override async Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
        {
            await Execute(creds, async c =>
            {
                await c.ChangePassword(oldPassword, newPassword).ConfigureAwait(false);
                return true;
            }).ConfigureAwait(false);
            Preferences.Default.SetEncryptedString("Login.NewPassword", newPassword, "ENCRYPTION_KEY_PLACEHOLDER");
        }

        protected override Task<Services> InnerGetServices(LoginCredentials credentials) =>
            Execute(credentials, c => c.GetServices());

        protected override Task<AccessDevices1> InnerGetDeviceProfiles(LoginCredentials credentials) =>
            Execute(credentials, c => c.GetDeviceProfile());

        protected override Task<T> InnerFetchService<T>(LoginCredentials credentials, string service) =>
            Execute(credentials, c => c.FetchServiceAs<T>(service));

        protected override Task<Profile> InnerGetUserProfile(LoginCredentials credentials) =>
            Execute(credentials, c => c.GetUserProfile());

        private static async Task<T> Execute<T>(LoginCredentials credentials, Func<XsiHttpClient, Task<T>> func)
        {
            var result = await XsiHttpClient.InitializeWith(func, credentials.Username, credentials.Password, credentials.AccessToken?.Value,
                credentials.Server, UcEnvironment.XsiEventsUrl, UcEnvironment.XsiUserAgent).ConfigureAwait(false);
            result.Item2.Dispose();
            return result.Item1;
        }
    }
}
