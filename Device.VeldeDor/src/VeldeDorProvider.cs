/*
 * Builds profiles and policies from a VeldeDor account. GetAccountInfo does the network work: it
 * logs in over REST, reads session data and account info, and asks the supplementary service for
 * the caller's extension. The result is cached per credential key under a per-key async lock.
 * GetDeviceProfiles and GetUserProfile both start from that cached object, so the network is hit
 * only once per key. Policies are fixed and need no network.
 */
using Device.VeldeDor.Client;
using Device.VeldeDor.Client.Extensions;
using Device.VeldeDor.Client.RestDTO;
using Device.VeldeDor.Client.SupplementaryDTO;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrossCutting;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Networking;
using static Device.VeldeDor.Client.RestDTO.AccountInfoResponseDto;

namespace Device.VeldeDor
{
    /// <summary>
    /// Supplies a user profile, device profiles and fixed policies for a VeldeDor account. Account
    /// data is fetched once per username and server pair, then reused from an in-memory cache for
    /// later calls.
    /// </summary>
    public class VeldeDorProvider : IProfileProvider, IPolicyProvider
    {
        /// <summary>
        /// Keys used in DeviceProfile.CustomData and in branding lookups, shared with other code
        /// through these public constants.
        /// </summary>
        public const string VeldeDorEnvironmentString = "VeldeDorEnvironmentString";
        public const string VeldeDorProxyString = "VeldeDorProxyString";
        public const string VeldeDorTeamsAddonString = "VeldeDorTeamsAddonString";

        public string Id => "VeldeDorProvider";

#pragma warning disable 0067
        public event EventHandler PoliciesChanged;
#pragma warning restore 0067

        /// <summary>
        /// Locks per key, so concurrent calls with the same credentials run one at a time while
        /// different credentials do not block each other.
        /// </summary>
        private readonly AsyncDuplicateLock _lock = new AsyncDuplicateLock();
        /// <summary>
        /// Cache keyed by username, server and password. Nothing in this class removes entries, so
        /// an entry is reused for the life of the provider.
        /// </summary>
        private readonly ConcurrentDictionary<string, AccountInfoObject> _sessions = new ConcurrentDictionary<string, AccountInfoObject>();

        /// <summary>
        /// Throws at call time instead of returning a faulted task, because the method is not
        /// async.
        /// </summary>
        public Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Holds the session data from the last fetch, whichever user it was for. It is only set on
        /// a cache miss; GetDeviceProfiles reads the session data stored with each cache entry.
        /// </summary>
        private SessionDataResponseDto sessionDataResponseDto;
        /// <summary>
        /// Immutable result of one fetch. MyExtension is null when the supplementary service
        /// returned no entry matching the account id.
        /// </summary>
        private class AccountInfoObject
        {
            public AccountInfoObject(AccountInfoResponseDto accountInfo, ExtensionListExtendedItemDto me, SessionDataResponseDto sessionData)
            {
                this.AccountInfo = accountInfo;
                this.MyExtension = me;
                this.SessionData = sessionData;
            }
            public SessionDataResponseDto SessionData { get; }
            public AccountInfoResponseDto AccountInfo { get; }
            public ExtensionListExtendedItemDto MyExtension { get; }
        }

        /// <summary>
        /// Signs in, reads session data and account info, then finds the caller's extension through
        /// the supplementary service. The result is cached per user, server and password. Login failures
        /// reported by VeldeDor are turned into an authoritative failure.
        /// </summary>
        private async Task<AccountInfoObject> GetAccountInfo(LoginCredentials credentials)
        {
            try
            {
                /*
                 * VeldeDor Supplementary webAPI
                 */
                var key = credentials.Username + "_" + credentials.Server + "_" + credentials.Password;
                // The cache check happens inside the lock. A second caller waiting on the same key
                // therefore finds the first caller's entry and does not log in again.
                using (await _lock.LockAsync(key))
                {
                    if (!_sessions.TryGetValue(key, out var accountInfo))
                    {
                        // The REST client and its session are disposed at the end of this block,
                        // once all three lookups have completed.
                        using (var rest = await VeldeDorRestClient.Create(credentials.Username, credentials.Password, credentials.Server))
                        {
                            // Session data must come first, because its IEnv value picks the
                            // supplementary URL and is also sent to that service.
                            var sessionData = await rest.GetSessionData();
                            sessionDataResponseDto = sessionData;
                            using (var suppl = Shared.CreateSupplementaryClient(rest.BaseUrl, sessionData.IEnv.ToString()))
                            {
                                var accountResponseDto = await rest.GetAccountInfo();
                                var me = accountResponseDto.Info;
                                // The account id filters the supplementary request, and the result
                                // is filtered again by AccountId. If ext is null, the whole ?.
                                // chain yields null and MyExtension is null.
                                var ext = await suppl.GetExtensionsList(rest.SessionId, sessionData.IEnv.ToString(), me.Id);
                                accountInfo = new AccountInfoObject(accountResponseDto, ext?.ToEnumerableWithNullCheck()
                                    .FirstOrDefault(w => w.Extension.AccountId == me.Id), sessionData);
                                // The entry is stored only after every call has succeeded, so a
                                // failure leaves no entry and the next call retries from the
                                // start.
                                _sessions[key] = accountInfo;
                            }
                        }
                    }
                    return accountInfo;
                }
            }
            catch (Exception e)
            {
                // Only the two login-failure codes, compared case-insensitively, become an
                // authoritative failure. Every other exception, including other
                // PortaClientException codes, is rethrown with its stack intact.
                if (e is Client.Exceptions.PortaClientException portaClientException)
                {
                    if (portaClientException.Code.Equals("server.session.login.failed", StringComparison.OrdinalIgnoreCase) ||
                        portaClientException.Code.Equals("server.session.auth_failed", StringComparison.OrdinalIgnoreCase))
                        throw new AuthoritiveFailureException(AuthoritiveFailureException.FailureType.Failed, portaClientException);
                }
                throw;
            }
        }

        public async Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials)
        {
            var accountInfoObject = await GetAccountInfo(credentials);
            // Null when no extension was matched, which leaves Extension empty on the base and
            // teams profiles.
            var me = accountInfoObject.MyExtension?.Extension.Id;
            var profiles = new List<DeviceProfile>();

            //Teams
            var teamsAddon = Branding.Current.GetString(VeldeDorTeamsAddonString);
            // A SIP profile is offered only when the account has a non-empty H323Password, which
            // becomes the SIP password.
            var sipEnabled = !accountInfoObject.AccountInfo.Info.H323Password.IsNullOrEmpty();
            // Teams is enabled when any assigned add-on's EndUserName equals the branded Teams
            // add-on name.
            var teamsEnabled = accountInfoObject.AccountInfo.Info.AssignedAddons.Any(a => a.EndUserName == teamsAddon);
            // A per-environment proxy from branding wins; otherwise the global SIP proxy is used.
            // If IEnv is 2 and the map has "2", that entry's value is used.
            var sipProxy = Shared.SipProxyMap.Value?[accountInfoObject.SessionData.IEnv.ToString()] ?? Branding.Sip.Proxy.Value;

            // The base profile is always added first. It carries the proxy and environment in
            // CustomData for code that reads it later.
            profiles.Add(new DeviceProfile(nameof(VeldeDor))
            {
                Username = credentials.Username,
                Password = credentials.Password,
                DeviceType = DeviceType.VeldeDor,
                DeviceClass = DeviceClass.Default,
                Extension = me,
                Server = credentials.Server,
                CustomData = { { VeldeDorProxyString, sipProxy }, { VeldeDorEnvironmentString, accountInfoObject.SessionData.IEnv.ToString() } }                                
            });

            // The SIP profile signs in with the account's own login and H323Password, not the
            // user's credentials, and uses the chosen proxy as its server.
            if (sipEnabled)
                profiles.Add(new DeviceProfile(nameof(VeldeDor) + ":sip")
                {
                    Username = accountInfoObject.AccountInfo.Info.Login,
                    Password = accountInfoObject.AccountInfo.Info.H323Password,
                    DeviceClass = DeviceClass.Softphone,
                    DeviceType = DeviceType.Sip,
                    Extension = accountInfoObject.AccountInfo.Info.Login,
                    CountryPhoneCode = credentials.CountryPhoneCode,
                    Server = sipProxy,
                    Port = Branding.Sip.Port.Value,
                    CustomData = new Dictionary<string, string>
                        {
                            { "SipTransportType", Branding.Sip.TransportType.Value.ToSafeString() }

                        }
                }.WithAudioInfo().WithNetworkInfo());

            if (teamsEnabled)
                profiles.Add(new DeviceProfile(nameof(VeldeDor) + ":teams")
                {
                    DeviceType = DeviceType.VeldeDorTeam,
                    DeviceClass = DeviceClass.VeldeDorTeam,
                    Extension = me,
                    Username = credentials.Username,
                });

            // Profiles are ordered as base, then SIP, then Teams, with only the enabled ones
            // included.
            return profiles.ToArray();
        }
        public async Task<UserProfile> GetUserProfile(LoginCredentials credentials)
        {
            var accountInfoObject = await GetAccountInfo(credentials);
            // The external number comes from account info, while email, department and internal
            // number come from the matched extension and are null when there is none.
            var(name, number) = accountInfoObject.AccountInfo.GetNameAndNumber();
            return new UserProfile
            {
                Name = name,
                Email = accountInfoObject.MyExtension?.AccountEmail,
                Department = accountInfoObject.MyExtension?.Extension.PrimaryGroupName,
                InternalTel = accountInfoObject.MyExtension?.Extension.Id,
                ExternalTel = number
            };
        }
        public Task<Policy[]> GetPolicies(LoginCredentials credentials)
        {
            // The same three inactive policies are returned for every caller, and the credentials
            // are not used.
            return Task.FromResult(new List<Policy>()
            {
                new Policy{ Id="Conference", IsActive = false , PolicyFeature = ControlledFeature.ConferenceManagement },
                new Policy{ Id="Acd", IsActive = false , PolicyFeature = ControlledFeature.AcdAgent },
                new Policy{ Id="Pickup", IsActive = false , PolicyFeature = ControlledFeature.PickupGroup }
            }.ToArray());
        }
    }
}
