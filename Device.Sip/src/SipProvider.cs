/*
 * Acts as the provider for SIP logins. Credentials pass through unchanged, no policies are
 * returned, and the user and device profiles are built from the login fields. GetDeviceProfiles
 * first checks for a server and works out the username and domain. It then loads a SIP client with
 * them before it builds the single soft-phone profile. The client is unloaded whether or not
 * loading succeeds, and password changes are not supported.
 */
using System;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;

namespace Device.Sip
{
    public class SipProvider : IPolicyProvider, IProvider, ICredentialsProvider, IProfileProvider
    {
        private const  string        ProviderId = "SipProvider";
        public         string        Id         => ProviderId;

        /// <summary>
        /// Returns the same credentials object, and the auto flag is ignored.
        /// </summary>
        public Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, bool auto) => Task.FromResult(creds);

        public Task<Policy[]> GetPolicies(LoginCredentials credentials) => Task.FromResult(new Policy[0]);

        public event EventHandler PoliciesChanged;

        /// <summary>
        /// Username fills both the name and the user id. The country code gets a leading plus, so
        /// "44" becomes "+44", and a null code gives just "+".
        /// </summary>
        public Task<UserProfile> GetUserProfile(LoginCredentials credentials) =>
            Task.FromResult(new UserProfile
                            {
                                Name        = credentials.Username,
                                UserId      = credentials.Username,
                                InternalTel = credentials.Extension,
                                ExternalTel = "+" + credentials.CountryPhoneCode
                            });

        public Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials)
        {
            // This check comes first because the server is used as the proxy and also as the
            // fallback domain.
            if (credentials.Server.IsNullOrEmpty())
                throw new UserFriendlyException("Server is missing!");

            // When the username does not split as an email string, the full username is kept and
            // the server also serves as the domain.
            if (!credentials.Username.SplitEmailString(out var username, out var domain))
            {
                username = credentials.Username;
                domain = credentials.Server;
            }

            var client = new Client.SipClient(IXRIRIX.Common.Branding.Branding.Current.GetString("SipLicenseKeyString"));
            // Any exception from Load is logged and rethrown, so the method returns no profile in
            // that case. The finally block unloads the client on both paths, so no client outlives
            // this call.
            try
            {
                client.Load(new Client.SipClientLoadInfo
                            {
                                Username = username,
                                Password = credentials.Password,
                                Domain   = domain,
                                Proxy    = credentials.Server,
                                Ext      = credentials.Extension,
                                DisplayName = "test"
                            });
            }
            catch (System.Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
            finally
            {
                client.Unload();
            }

            return Task.FromResult(new[]
                                   {
                                       new DeviceProfile("sip")
                                       {
                                           DeviceClass        = DeviceClass.IpWired,
                                           DeviceType         = DeviceType.SoftPhone,
                                           
                                           Username           = username, // always store stripped username
                                           Domain             = domain,

                                           Extension          = credentials.Extension,
                                           CountryPhoneCode   = credentials.CountryPhoneCode,

                                           Server             = credentials.Server,
                                           Password           = credentials.Password
                                       }.WithAudioInfo()
                                        .WithNetworkInfo()
                                   });
        }

        /// <summary>
        /// Throws when called, instead of returning a faulted task.
        /// </summary>
        public Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword) => throw new System.NotSupportedException();
    }
}
