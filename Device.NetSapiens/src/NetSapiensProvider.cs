/*
 * Adapts a phone platform's REST API to the app's profile, device, policy, configuration and
 * credentials interfaces. Every public operation runs through ExecuteWithToken, which loads tokens
 * saved in Preferences under a tag derived from username and server, then logs in, refreshes or
 * reuses them and builds a RestClient for the caller's callback. If anything fails except a
 * permissions error, it logs in again and retries the callback once. Branding values supply the
 * OAuth client id and secret, the SIP suffix, the proxy and several behaviour switches. SaveConfig
 * does nothing until InitializeConfig has stored the credentials and subscriber user.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Preferences;
using Device.NetSapiens.Client;
using Device.NetSapiens.Client.DTO.Json;
using Newtonsoft.Json;

namespace Device.NetSapiens
{
    /// <summary>
    /// One instance serves all users; per-user state lives in Preferences under the tag from
    /// CreatePrefTag, and only the configuration fields below hold per-instance state.
    /// </summary>
    public class NetSapiensProvider : IProfileProvider, IProvider, IPolicyProvider, IConfigurationProvider, ICredentialsProvider
    {
        /// <summary>
        /// Matches "sip:", then digits, then captures the non-digit run before "@" as symbol;
        /// "sip:1001sp@domain" gives "sp", while "sip:1001@domain" matches with an empty symbol.
        /// </summary>
        private static readonly Regex NameCapture = new Regex("sip:\\d+(?<symbol>\\D*)@\\S+", RegexOptions.Compiled);
        /// <summary>
        /// Keys compare case-insensitively; both listed policy names map to the ACD feature only.
        /// </summary>
        public static readonly Dictionary<string, ControlledFeature[]> PolicyNameToPolicyFeatureMap = new Dictionary<string, ControlledFeature[]>(StringComparer.OrdinalIgnoreCase) { { "Call Center Agent", new[] { ControlledFeature.ACD } }, { "Office Manager", new[] { ControlledFeature.ACD } }};
        /// <summary>
        /// Read by GetCountry, with case-insensitive policy names.
        /// </summary>
        private static readonly Dictionary<string, string> PolicyToCountryCodeMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "US and Canada", "1" }, { "United Kingdom", "44" } };
        /// <summary>
        /// Set only after InitializeConfig succeeds; while null, SaveConfig returns without
        /// writing.
        /// </summary>
        private LoginCredentials _cfgCredentials;
        /// <summary>
        /// The subscriber user found by InitializeConfig, used as the owner when SaveConfig writes
        /// the configuration.
        /// </summary>
        private string _cfgUsername;
        /// <summary>
        /// User-agent prefixes used by GetDeviceProfiles to classify registered devices; all
        /// comparisons ignore case.
        /// </summary>
        private const string TeamsConnectorUserAgent = "Teams Connector";
        private const string SipUserAgent = "SIP Softphone";
        private const string SnapMobileWebUserAgent = "SNAPmobile Web";
        private const string SnapMobileUserAgent = "SNAPmobile";

        /// <summary>
        /// Controls whether GetDeviceProfiles creates a SIP softphone device when the subscriber
        /// has none.
        /// </summary>
        private static bool CanCreateSip => Branding.Current.GetString("NetSapiensSoftphoneCanCreateBoolean").ToSafe(true);
        /// <summary>
        /// When false, the OAuth profile from GetDeviceProfiles carries no dialing endpoints.
        /// </summary>
        private static bool UseDialingEndpoints => Branding.Current.GetString("BehaviorUseDialingEndpoints").ToSafe(true);

        /// <summary>
        /// Appended to the subscriber user to build a new softphone AOR, and compared with the
        /// NameCapture symbol to recognise existing ones.
        /// </summary>
        public static string SipSuffix => Branding.Current.TryGetStringOrDefault("NetSapiensSoftphoneSuffixString", "sp");
        public static string ClientId => Branding.Current.GetString("OAuthClientIdString");
        public static string ClientSecret => Branding.Current.GetString("OAuthClientSecretString");

        /// <summary>
        /// Exchanges the refresh token and persists the new access token, refresh token and
        /// absolute UTC expiry; the returned AccessToken carries a relative lifetime instead.
        /// ExecuteWithToken calls it while holding the per-user lock.
        /// </summary>
        public static async Task<AccessToken> RefreshToken(string username, string server, string refreshToken)
        {
            var prefTag = CreatePrefTag(username, server);
            var at = await RestClient.RefreshToken(ClientId, ClientSecret, server, refreshToken);
            Preferences.Default.SetString("Login.AccessToken", at.AccessToken, prefTag);
            Preferences.Default.SetString("Login.RefreshToken", at.RefreshToken, prefTag);
            Preferences.Default.SetDateTime("Login.ExpiresAt", DateTime.UtcNow.AddSeconds(at.ExpiresInSeconds), prefTag);
            return new AccessToken(at.AccessToken, at.RefreshToken, TimeSpan.FromSeconds(at.ExpiresInSeconds));
        }

        /// <summary>
        /// "username_server" is lowercased before hashing, so case variants of the same login share
        /// one storage tag.
        /// </summary>
        public static string CreatePrefTag(string username, string server)
        {
            var tmp = (username + "_" + server).ToLower();
            return ("NetSapiens_" + tmp.Sha1()).ToLower();
        }
        /// <summary>
        /// Reads stored tokens without the lock and without any network call. A missing expiry
        /// becomes DateTime.MaxValue, so such a token is treated as never expiring.
        /// </summary>
        public static AccessToken GetAccessToken(string username, string server)
        {
            var prefTag = CreatePrefTag(username, server);
            var exp = Preferences.Default.GetDateTime("Login.ExpiresAt", prefTag) ?? DateTime.MaxValue;
            var accessToken = Preferences.Default.GetString("Login.AccessToken", prefTag);
            var refreshToken = Preferences.Default.GetString("Login.RefreshToken", prefTag);
            return new AccessToken(accessToken, refreshToken, exp);
        }
        /// <summary>
        /// The callback runs while the lock is held, so for one user each API call through this
        /// instance, including any login or refresh, runs one at a time.
        /// </summary>
        private async Task<T> ExecuteWithToken<T>(LoginCredentials credentials, Func<RestClient, Task<T>> callback)
        {
            var prefTag = CreatePrefTag(credentials.Username, credentials.Server);

            // Token state is read under the per-user lock, so a caller that waited on the lock
            // acts on the token that another caller has just replaced.
            using (await _lock.LockAsync(prefTag))
            {
                // Expiry falls back to DateTime.MaxValue, so a token stored without an expiry is
                // never refreshed and is used until a call fails.
                var accessToken = Preferences.Default.GetString("Login.AccessToken", prefTag);
                var refreshToken = Preferences.Default.GetString("Login.RefreshToken", prefTag);
                var domain = Preferences.Default.GetString("Login.Domain", prefTag);
                var exp = Preferences.Default.GetDateTime("Login.ExpiresAt", prefTag) ?? DateTime.MaxValue;
                try
                {
                    RestClient.ClientStartupInfo clientInfo;
                    // With no stored token a full password login is done, and the delegate lets
                    // the login show a two-factor code prompt; all four values are then persisted.
                    if (accessToken.IsNullOrEmpty())
                    {
                        clientInfo = await RestClient.Authenticate(credentials.Username, credentials.Password, ClientId, ClientSecret, credentials.Server, () => Platform.Current.ShowInputDialog("Two Factor Authentication", "Please enter the code from your Authenticator application", ""));
                        Preferences.Default.SetString("Login.AccessToken", clientInfo.AccessToken, prefTag);
                        Preferences.Default.SetString("Login.RefreshToken", clientInfo.RefreshToken, prefTag);
                        Preferences.Default.SetString("Login.Domain", clientInfo.Domain, prefTag);
                        // Expiry is stored as an absolute UTC time so later calls can compare it
                        // with DateTime.UtcNow.
                        Preferences.Default.SetDateTime("Login.ExpiresAt", DateTime.UtcNow.AddSeconds(clientInfo.ExpiresInSeconds), prefTag);
                    }
                    else if (exp < DateTime.UtcNow && !refreshToken.IsNullOrEmpty())
                    {
                        // An expired token is refreshed only when a refresh token exists; the
                        // domain is reused from preferences.
                        var tokenInfo = await RefreshToken(credentials.Username, credentials.Server, refreshToken);

                        clientInfo = new RestClient.ClientStartupInfo
                        {
                            BaseUri = credentials.Server,
                            AccessToken = tokenInfo.Value,
                            RefreshToken = tokenInfo.RefreshToken,
                            Domain = domain,
                            ExpiresInSeconds = tokenInfo.ExpiresInSeconds
                        };
                    }
                    else
                    {
                        // Reached for a still-valid token, or for an expired one with no refresh
                        // token; then the remaining seconds are negative, for example -30 for a
                        // token that expired 30 seconds ago, and the first failing call triggers
                        // the re-login below.
                        clientInfo = new RestClient.ClientStartupInfo
                        {
                            BaseUri = credentials.Server,
                            AccessToken = accessToken,
                            RefreshToken = refreshToken,
                            Domain = domain,
                            ExpiresInSeconds = (long)(exp - DateTime.UtcNow).TotalSeconds
                        };
                    }

                    var client = new RestClient(clientInfo);

                    // Failures from the callback land in the catches below as well, so a failed
                    // API call, not only a bad token, leads to a fresh login and a second attempt.
                    return await callback(client);
                }
                catch (Exception ex) when (ex is InvalidOperationException)
                {
                    // InvalidOperationException is treated as a permissions failure with no retry.
                    throw new AuthoritiveFailureException(AuthoritiveFailureException.FailureType.Permissions);
                }
                catch (Exception)
                {
                    // The previous access token failed, let's attempt to reauthenticate again.
                    try
                    {
                        // Any other failure causes a full login that overwrites the stored tokens,
                        // which may show the two-factor prompt again, and then the callback runs
                        // one more time.
                        var clientInfo = await RestClient.Authenticate(credentials.Username, credentials.Password, ClientId, ClientSecret, credentials.Server, () => Platform.Current.ShowInputDialog("Two Factor Authentication", "Please enter the code from your Authenticator application", ""));
                        Preferences.Default.SetString("Login.AccessToken", clientInfo.AccessToken, prefTag);
                        Preferences.Default.SetString("Login.RefreshToken", clientInfo.RefreshToken, prefTag);
                        Preferences.Default.SetString("Login.Domain", clientInfo.Domain, prefTag);
                        Preferences.Default.SetDateTime("Login.ExpiresAt", DateTime.UtcNow.AddSeconds(clientInfo.ExpiresInSeconds), prefTag);

                        var client = new RestClient(clientInfo);

                        return await callback(client);
                    }
                    catch (Exception exx) when (exx is InvalidOperationException)
                    {
                        // The same mapping as on the first attempt, so a second
                        // InvalidOperationException is also reported as a permissions failure.
                        throw new AuthoritiveFailureException(AuthoritiveFailureException.FailureType.Permissions);
                    }
                    catch (Exception exx) when (exx is HttpResponseException emsgx && 400 <= (int)emsgx.StatusCode && (int)emsgx.StatusCode <= 499)
                    {
                        // Only 4xx responses become permissions failures, keeping the cause as
                        // inner exception; 5xx responses and other exceptions from the retry
                        // propagate unchanged.
                        throw new AuthoritiveFailureException(AuthoritiveFailureException.FailureType.Permissions, exx);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the profile from the first subscriber returned for the username, and uses the
        /// subscriber user as the internal number.
        /// </summary>
        public Task<UserProfile> GetUserProfile(LoginCredentials credentials)
        {
            return ExecuteWithToken(credentials, async rest =>
            {
                var subscriber = (await rest.GetSubscriber(credentials.Username))[0];

                var countryCode = Branding.Current.TryGetStringOrDefault("GeneralDefaultCountryCodeString", "");
                // A branding code of "+44" becomes "44"; an empty code leaves nothing to strip.
                countryCode = countryCode.StripPrefix("+", StringComparison.OrdinalIgnoreCase);

                var internalTel = subscriber.CallidNmbr.ToSafeString();
                // The country code is stripped from the caller-id number and put back after "+";
                // with code "1", caller id "12345" gives "+12345", while a caller id lacking the
                // prefix just gets "+1" added.
                internalTel = internalTel.StripPrefix(countryCode, StringComparison.OrdinalIgnoreCase);

                return new UserProfile
                {
                    UserId = credentials.Username,
                    Name = (subscriber.FirstName + " " + subscriber.LastName).Trim(),
                    Department = subscriber.Group,
                    InternalTel = subscriber.User,
                    ExternalTel = "+" + countryCode + internalTel,
                    Email = subscriber.Email
                };
            });
        }
        /// <summary>
        /// Unknown policy names give an empty string.
        /// </summary>
        public static string GetCountry(string policy) => PolicyToCountryCodeMap.GetValueOrDefault(policy, "");

        public string Id => ProviderId;
        /// <summary>
        /// Holds the configuration items loaded by InitializeConfig and edited through
        /// GetOrAddItem; it tracks changes so SaveConfig can commit them and DiscardChanges can
        /// drop them.
        /// </summary>
        private readonly KeyValueItemDictionary _cfg = new KeyValueItemDictionary();
        /// <summary>
        /// Name under which the configuration JSON is read and written as a UI config entry.
        /// </summary>
        const string ConfigName = "GALNOTEC_CONFIGURATION";
        /// <summary>
        /// UI config entry whose value is the key for the NDP server lookup.
        /// </summary>
        const string NdpServerConfigName = "PORTAL_DEVICE_NDP_SERVER";
        const string ProviderId = "NetSapiensProvider";
        /// <summary>
        /// Keyed by preference tag; as an instance field it only serialises calls made through this
        /// provider object.
        /// </summary>
        private readonly AsyncDuplicateLock _lock = new AsyncDuplicateLock();

        /// <summary>
        /// Returns the OAuth softphone profile first, followed by any SIP softphone and Teams
        /// connector profiles found or created for the subscriber.
        /// </summary>
        public Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials)
        {
            return ExecuteWithToken(credentials, async rest =>
            {
                var subscriber = (await rest.GetSubscriber(credentials.Username))[0];
                // When this branding flag is true the whole device scan and creation branch below
                // is skipped, so only the OAuth profile is returned and it has no dialing
                // endpoints.
                var canCreateSoftphone = Branding.Current.TryGetStringOrDefault("BehaviorSimpleDeviceBoolean", bool.FalseString).ToSafe(false);
                var devices = await rest.GetDevices(subscriber.User, subscriber.Domain);
                var hasSoftphone = false;
                // The NDP server key comes from the subscriber's UI config; the first server
                // returned is used, or none if the list is empty.
                var config = await rest.ReadUiConfig(subscriber.User, NdpServerConfigName);
                var device = config.FirstOrDefault(f => f.ConfigName == NdpServerConfigName);
                var ndpKey = device?.ConfigValue;
                var servers = await rest.GetNdpServer(ndpKey);
                var selectedServer = servers.FirstOrDefault();
                var server = new Uri(credentials.Server);
                var at = new AccessToken(rest.StartupInfo.AccessToken, rest.StartupInfo.RefreshToken, TimeSpan.FromSeconds(rest.StartupInfo.ExpiresInSeconds));
                var proxy = Branding.Current.TryGetStringOrDefault("SipProxyString", "");
                var port = 5060;
                // A branding proxy of "host:5080" gives host "host" and port 5080; a value without
                // exactly one colon is used whole as the host with port 5060.
                if (!proxy.IsNullOrEmpty())
                {
                    var testProxies = proxy.Split(':');
                    if (testProxies.Length == 2)
                    {
                        proxy = testProxies[0];
                        int.TryParse(testProxies[1], out port);
                    }
                }
                else
                {
                    // Without a branding proxy, the NDP server host and port are used, falling
                    // back to the login server's host and 5060.
                    proxy = selectedServer?.Hostname ?? server.Host;
                    port = selectedServer?.Port ?? 5060;
                }

                var result = new List<DeviceProfile>();
                // Captured by the lambda below and incremented once per device with a user agent,
                // so ordinals follow the order the API returned the devices in.
                var ordinal = 0;
                Dictionary<string, DialingEndpointInfo> dialEndpoints = null;
                if (!canCreateSoftphone)
                {
                    // Only devices that report a user agent become dialing endpoints, keyed by
                    // AOR; two devices with the same AOR make ToDictionary throw.
                    dialEndpoints = devices
                        .Where(w => !w.UserAgent.IsNullOrEmpty())
                        .ToDictionary(d => d.Aor, d =>
                    {
                        // The user part of the AOR; the last constructor argument below is true
                        // when it equals the device's AorUser.
                        var number = d.Aor.StripPrefix("sip:", StringComparison.OrdinalIgnoreCase).SplitLeft("@");
                        var userAgent = d.UserAgent;
                        var deviceClass = DeviceClass.OAuthSoftphone;
                        // Both web and mobile client prefixes map to WebClient; any other user
                        // agent stays an OAuth softphone.
                        if (userAgent.StartsWith(SnapMobileWebUserAgent, StringComparison.OrdinalIgnoreCase))
                        {
                            deviceClass = DeviceClass.WebClient;
                        }
                        else if (userAgent.StartsWith(SnapMobileUserAgent, StringComparison.OrdinalIgnoreCase))
                        {
                            deviceClass = DeviceClass.WebClient;
                        }
                        // Keeps the first two words of the user agent, so "SNAPmobile Web 1.2"
                        // becomes "SNAPmobile Web".
                        userAgent = string.Join(" ", userAgent.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries).Take(2));
                        return new DialingEndpointInfo(d.Aor, d.Aor, userAgent, deviceClass, number.Equals(d.AorUser, StringComparison.OrdinalIgnoreCase)) { Ordinal = ordinal++ };
                    });

                    // Only devices owned by the signed-in subscriber become profiles; lambdas
                    // returning null are filtered out afterwards.
                    result.AddRange(devices.Where(w => w.SubscriberName.ToString() == subscriber.User).Select(s =>
                    {
                        if ((s.UserAgent ?? string.Empty).ToLower().StartsWith(TeamsConnectorUserAgent, StringComparison.OrdinalIgnoreCase))
                        {
                            // Profiled devices are removed from the dialing endpoints so they are
                            // not offered twice; removing an AOR that is absent, such as a device
                            // with no user agent, does nothing.
                            dialEndpoints.Remove(s.Aor);
                            return new DeviceProfile(s.Aor)
                            {
                                DeviceClass = DeviceClass.PhoneToPhone,
                                DeviceType = DeviceType.TeamsConnector,
                                Username = credentials.Username
                            };
                        }
                        var match = NameCapture.Matches(s.Aor);
                        // AORs not shaped like "sip:digits…@host" produce no profile but stay
                        // among the dialing endpoints.
                        if (match.Count == 0) return null;
                        // Only AORs whose symbol equals SipSuffix are SIP softphones; they use the
                        // proxy and port chosen above and set hasSoftphone so no new device is
                        // created.
                        if (match[0].Groups["symbol"].Value.Equals(SipSuffix, StringComparison.OrdinalIgnoreCase))
                        {
                            hasSoftphone = true;
                            dialEndpoints.Remove(s.Aor);
                            return new DeviceProfile(s.Aor)
                            {
                                Username = s.AorUser.ToString(),
                                Password = s.AuthenticationKey,
                                Server = proxy,
                                Port = port,
                                Domain = s.SubscriberDomain,
                                Extension = s.Aor.StripPrefix("sip:", StringComparison.OrdinalIgnoreCase).SplitLeft("@"),
                                DeviceType = DeviceType.SipSoftphone,
                                DeviceClass = DeviceClass.Softphone,
                                AccessToken = at,
                                CustomData = { { "RemoveTelSuffix", bool.TrueString } }
                            }.WithAudioInfo().WithNetworkInfo();
                        }
                        return null;
                    }).Where(w => w != null));

                    if (!hasSoftphone && CanCreateSip)
                    {
                        // For user "1001" and suffix "sp" the new contact is "sip:1001sp@domain";
                        // the device list is then read again for that contact to get its
                        // credentials.
                        var sipContact = "sip:" + subscriber.User + SipSuffix + "@" + subscriber.Domain;
                        await rest.CreateDevice(subscriber.User, subscriber.Domain, sipContact);
                        var createdDevices = await rest.GetDevices(subscriber.User, subscriber.Domain, sipContact);
                        if (createdDevices?.FirstOrDefault() != null)
                        {
                            dialEndpoints.Remove(createdDevices[0].Aor);
                            // This new profile prefers the NDP host over the branding proxy and
                            // ignores any branding port, unlike the profiles of existing
                            // softphones above.
                            result.Add(new DeviceProfile(createdDevices[0].Aor)
                            {
                                Username = createdDevices[0].AorUser,
                                Password = createdDevices[0].AuthenticationKey,
                                Server = selectedServer?.Hostname ?? proxy,
                                Port = selectedServer?.Port ?? 5060,
                                Domain = createdDevices[0].SubscriberDomain,
                                Extension = createdDevices[0].Aor.StripPrefix("sip:", StringComparison.OrdinalIgnoreCase).SplitLeft("@"),
                                DeviceType = DeviceType.SipSoftphone,
                                DeviceClass = DeviceClass.Softphone,
                                AccessToken = at,
                                CustomData = { { "RemoveTelSuffix", bool.TrueString } }
                            }.WithAudioInfo().WithNetworkInfo());
                        }
                    }
                }

                if (!UseDialingEndpoints)
                {
                    // Dropping the map here also covers the branch above, which may already have
                    // built it.
                    dialEndpoints = null;
                }

                // Inserted at index 0 so the OAuth softphone always comes first; it carries the
                // login password and the remaining dialing endpoints.
                result.Insert(0, new DeviceProfile("sip:" + credentials.Username)
                {
                    Username = credentials.Username,
                    Password = credentials.Password,
                    Server = credentials.Server,
                    DeviceType = DeviceType.OAuthSoftphone,
                    DeviceClass = DeviceClass.OAuthSoftphone,
                    Domain = rest.StartupInfo.Domain,
                    Extension = subscriber.User,
                    DialingEndpoints = dialEndpoints?.Values.ToArray(),
                    AccessToken = at
                });


                return result.ToArray();
            });
        }

        /// <summary>
        /// Throws when called instead of returning a faulted task, because the method is not async.
        /// </summary>
        public Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only the ACD policy can be active, and only when the subscriber scope equals "Call
        /// Center Agent" exactly, since array Contains compares strings case-sensitively; the other
        /// four are always inactive.
        /// </summary>
        public Task<Policy[]> GetPolicies(LoginCredentials credentials)
        {
            return ExecuteWithToken(credentials, async rest =>
            {
                var res = new List<Policy>();
                var subscriber = (await rest.GetSubscriber(credentials.Username))[0];
                var acdScopes = new[] { "Call Center Agent" };
                res.Add(new Policy { Id = "ACD", PolicyFeature = ControlledFeature.ACD, IsActive = acdScopes.Contains(subscriber.Scope) });
                res.Add(new Policy { Id = "NoAgentState", PolicyFeature = ControlledFeature.NoAgentState, IsActive = false });
                res.Add(new Policy { Id = "NoAcdOutgoing", PolicyFeature = ControlledFeature.NoAcdOutgoing, IsActive = false });
                res.Add(new Policy { Id = "NoAcdCallOutcome", PolicyFeature = ControlledFeature.NoAcdCallOutcome, IsActive = false });
                res.Add(new Policy { Id = "NoPickup", PolicyFeature = ControlledFeature.NoPickup, IsActive = false });
                return res.ToArray();
            });
        }

        public event EventHandler PoliciesChanged;
        /// <summary>
        /// Delegates to the item dictionary, so added items are saved by SaveConfig or dropped by
        /// DiscardChanges.
        /// </summary>
        public KeyValueItem GetOrAddItem(string key, string defaultValue = null)
        {
            return _cfg.GetOrAddItem(key, defaultValue);
        }

        /// <summary>
        /// Loads the configuration JSON, a flat string-to-string object, into the item dictionary,
        /// then stores the credentials and subscriber user for SaveConfig.
        /// </summary>
        public async Task InitializeConfig(LoginCredentials creds)
        {
            _cfgUsername = (await ExecuteWithToken(creds, async client =>
            {
                var subscriber = (await client.GetSubscriber(creds.Username))[0];
                // Takes the first entry returned without checking its name, and no entry leaves
                // cfg null.
                var cfg = (await client.ReadUiConfig(subscriber.User, ConfigName)).FirstOrDefault()?.ConfigValue;
                // Clearing inside the callback means a retried attempt starts again from an empty
                // dictionary.
                _cfg.Clear();
                try
                {
                    var configDict = cfg != null
                        ? cfg.DeserializeFromJson<Dictionary<string, string>>()
                        : null;
                    if (configDict != null)
                        _cfg.AddRange(configDict.ToDictionary(s => s.Key, s => new KeyValueItem(s.Key, s.Value)));
                }
                catch
                {
                    // JSON that cannot be read as a string dictionary is logged and leaves the
                    // configuration empty instead of failing the initialisation.
                    Logger.Error("Bad config data");
                }
                return subscriber;
            })).User;
            // Set only after the load succeeds, so a failed InitializeConfig keeps SaveConfig a
            // no-op or bound to the earlier login.
            _cfgCredentials = creds;
        }
        public IEnumerable<KeyValueItem> Items => _cfg.Values;

        public event EventHandler ConfigurationChanged;
        /// <summary>
        /// Writes every item's current value, not just the changed ones, as indented JSON under the
        /// subscriber user found by InitializeConfig.
        /// </summary>
        public async Task SaveConfig()
        {
            if (_cfgCredentials == null) return;
            await ExecuteWithToken(_cfgCredentials, async client =>
            {
                var kv = _cfg.ToDictionary(d => d.Key, d => d.Value.Value);
                await client.WriteUiConfig(_cfgUsername, ConfigName, kv.SerializeToJson(Formatting.Indented));
                // The value is unused; it only fits the generic callback of ExecuteWithToken.
                return false;
            });
            // Commits only after the write succeeds, so a failed save keeps the changes pending.
            _cfg.CommitChanges();
        }

        public Task DiscardChanges()
        {
            // Completes synchronously; no server call is made.
            _cfg.DiscardChanges();
            return Task.CompletedTask;
        }
        /// <summary>
        /// The returned credentials get LicensingUsername set to "user@domain" from the subscriber
        /// lookup.
        /// </summary>
        public Task<LoginCredentials> ProvideCredentials(LoginCredentials creds, bool auto)
        {
            return ExecuteWithToken(creds, async rest =>
            {
                var sub = (await rest.GetSubscriber(creds.Username))[0];
                var newCreds = (LoginCredentials)creds.Clone();
                newCreds.LicensingUsername = sub.User + "@" + sub.Domain;
                return newCreds;
            });
        }
    }
}
