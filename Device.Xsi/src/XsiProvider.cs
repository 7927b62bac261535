/*
 * Builds the user, policy and device data for XSI-based providers, leaving server access to
 * subclasses through the four abstract Inner methods. GetPolicies turns the user's assigned
 * services into feature policies. GetUserProfile normalizes the phone number into a profile.
 * GetDeviceProfiles collects access devices, remote locations and per-device config files, then
 * merges them into one primary profile plus at most one SIP, one XSI-teams and one XSI device. The
 * startup-info classes at the end carry the login data a device needs, and the CTI variant can
 * rotate through several resolved hosts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Device.Xsi.Client;
using Device.Xsi.Extensions;
using Newtonsoft.Json;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Networking;

using DeviceType = IXRIRIX.Common.DeviceType;

namespace Device.Xsi
{
    /// <summary>
    /// Subclasses supply the server calls; this base class only reshapes their results. Id selects
    /// CTI or soft-client equipment in EquipType.
    /// </summary>
    public abstract class XsiProvider : IProfileProvider, IPolicyProvider
    {
        /// <summary>
        /// HTTP timeout, in seconds, for each device config.xml download in
        /// GetDeviceProfilesFromUrl.
        /// </summary>
        public const int ProfileTimeoutSeconds = 5;

        /// <summary>
        /// Keys are compared case-insensitively, so "donotdisturb" also matches. One service can
        /// grant several features, and several services can grant the same feature, such as
        /// CallCenterAgent.
        /// </summary>
        public static readonly Dictionary<string, ControlledFeature[]> PolicyNameToPolicyFeatureMap = new Dictionary<string, ControlledFeature[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "DoNotDisturb", new[] { ControlledFeature.DoNotDisturb } },
            { "CallForwardingAlways", new[] { ControlledFeature.CallForwardingAlways } },
            { "DirectedCallPickup", new[] { ControlledFeature.DirectedCallPickup } },

            //map for call center
            { "CallCenterStandardUser", new[] { ControlledFeature.CallCenterAgent } },
            { "CallCenterProUser", new[] { ControlledFeature.CallCenterAgent } },
            { "CallCenter-Basic", new[] { ControlledFeature.CallCenterAgent} },
            { "CallCenter-Standard", new[] { ControlledFeature.CallCenterAgent, ControlledFeature.CallCenterInbound } },
            { "CallCenter-Premium", new[] { ControlledFeature.CallCenterAgent, ControlledFeature.CallCenterInbound, ControlledFeature.CallCenterOutbound, ControlledFeature.CallCenterSupervisor } }
        };

        protected XsiProvider(string providerId)
        {
            Id = providerId;
        }

        public string Id { get; }

        public async Task<Policy[]> GetPolicies(LoginCredentials credentials)
        {
            // Every service the server returns is checked against the map; unmapped service names
            // are ignored.
            Services services = await InnerGetServices(credentials);
            List<Policy> policies = new List<Policy>();

            foreach (var service in services.service)
            {
                ControlledFeature[] features;
                // The name is passed through RemoveSpaces before lookup, but the policy keeps the
                // raw service name as its Id. A user holding both CallCenter-Basic and
                // CallCenter-Standard gets two active CallCenterAgent policies, so duplicates are
                // possible.
                if (PolicyNameToPolicyFeatureMap.TryGetValue(service.name.RemoveSpaces(), out features))
                {
                    foreach (var feature in features)
                    {
                        policies.Add(new Policy
                        {
                            Id = service.name,
                            PolicyFeature = feature,
                            IsActive = true
                        });
                    }
                }
            }

            // Every feature in the map appears in the result at least once: a feature no service
            // granted is added as inactive with the feature name as Id. For example, a user whose
            // only service is DoNotDisturb gets one active policy plus inactive ones for the other
            // seven distinct features.
            foreach (ControlledFeature feature in PolicyNameToPolicyFeatureMap.Values.SelectMany(s => s).Distinct())
            {
                if (policies.All(a => a.PolicyFeature != feature))
                {
                    policies.Add(new Policy
                    {
                        Id = feature.ToString(),
                        PolicyFeature = feature,
                        IsActive = false
                    });
                }
            }

            return policies.ToArray();
        }

        public event EventHandler PoliciesChanged;

        public abstract Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword);

        public async Task<UserProfile> GetUserProfile(LoginCredentials credentials)
        {
            Profile profile = await InnerGetUserProfile(credentials);

            // A null number becomes an empty string, so the result is "+" followed by the country
            // code alone.
            var numberInString = profile.details.number.ToStringEmptyIfNull();
            // Only numbers without a "+" get the country-code prefix. For example, number
            // "5551234" with countryCode "1" becomes "+15551234", while "+445551234" is left as
            // is.
            numberInString = numberInString.Contains("+") ? numberInString : $"+{profile.countryCode}{numberInString}";
            var number = AreaProvider.Default.CreateNumber(numberInString);

            UserProfile res = new UserProfile
            {
                Name = System.Web.HttpUtility.HtmlDecode(profile.FullName),
                Department = profile.additionalDetails.department,
                Email = profile.additionalDetails.emailAddress,
                UserId = profile.details.userId,
                InternalTel = profile.details.extension,
                ExternalTel = number.Tel,
            };

            return res;
        }

        public async Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials)
        {
            List<DeviceProfile> result = new List<DeviceProfile>();
            bool teamsAdded = false;
            bool sipAdded = false;
            bool xsiAdded = false;

            // When the branding flag is true, no device data is fetched. The primary profile is
            // then returned with null DialingEndpoints, and no SIP, teams or XSI profiles are
            // added.
            bool simple = Branding.Current.TryGetStringOrDefault("BehaviorSimpleDeviceBoolean", bool.FalseString).ToSafe(false);

            Dictionary<string, DialingEndpointInfo> endpoints = null;

            // Shared counter for dialing endpoints: the primary endpoint always gets 0, and every
            // other endpoint takes the next value in the order it is created, continuing through
            // remote locations.
            int ordinal = 1;

            if (!simple)
            {
                try
                {
                    AccessDevices1 devices = await InnerGetDeviceProfiles(credentials);

                    endpoints = devices.accessDevice
                        .ToEnumerableWithNullCheck()
                        .ToSafeDictionary(d => d.deviceLinePort, group =>
                        {
                            // The selector receives the devices that share a line port and uses
                            // only the first of them.
                            AccessDevice first = group.First();
                            bool primary = first.endpointType == Device.Xsi.Client.EndpointType.Primary;
                            IXRIRIX.Common.DeviceClass deviceClassForType = IXRIRIX.Common.DeviceClass.Primary;
                            string deviceType = first.deviceType;

                            // The teams client is recognized from the version text, not from
                            // deviceType, and the displayed type is overwritten to match.
                            if (first.version.ToStringEmptyIfNull().Contains("bc-uc: teams"))
                            {
                                if (first.version.ToStringEmptyIfNull().Contains("(teams-ios") || first.version.ToStringEmptyIfNull().Contains("(teams-android"))
                                {
                                    // for mobile web calls
                                    deviceType = "Webex mobile";
                                    deviceClassForType = IXRIRIX.Common.DeviceClass.WebexMobileTeams;
                                }
                                else
                                {
                                    // for web calls
                                    deviceType = "Webex";
                                    deviceClassForType = IXRIRIX.Common.DeviceClass.WebexTeams;
                                }
                            }

                            // Non-primary endpoints get ids like "<endpointType>:<linePort>",
                            // while the primary one is always named "Primary".
                            DialingEndpointInfo endpoint = new DialingEndpointInfo(
                                primary ? "Primary" : (first.endpointType + ":" + first.deviceLinePort),
                                first.deviceLinePort,
                                deviceType,  deviceClassForType, primary) { Ordinal = primary ? 0 : ordinal++ };
                            return endpoint;
                        });

                    try
                    {
                        // Remote-location services are optional. Any failure, including
                        // Dictionary.Add throwing on a phone number already used as a key, is
                        // swallowed, and the loop stops there.
                        BroadWorksAnywhereInfo anywhere = await InnerFetchService<BroadWorksAnywhereInfo>(credentials, "broadworksanywhere");

                        foreach (BroadWorksAnywhereLocationInfo location in anywhere.locations.ToEnumerableWithNullCheck())
                        {
                            if (location.active)
                            {
                                // Only active locations become dialing endpoints, keyed by their
                                // phone number.
                                endpoints.Add(location.phoneNumber.Value, new DialingEndpointInfo(
                                    "BroadworksAnywhere:" + location.phoneNumber.Value,
                                    location.phoneNumber.Value,
                                    location.description,
                                    DeviceClass.Remote, false) { Ordinal = ordinal++ });
                            }
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        RemoteOffice remoteOffice = await InnerFetchService<RemoteOffice>(credentials, "remoteoffice");

                        if (remoteOffice.active)
                        {
                            // Remote Office adds a single fixed-key endpoint when active. Like the
                            // step above, failure leaves the endpoints from earlier steps in
                            // place.
                            endpoints.Add("RemoteOffice", new DialingEndpointInfo("RemoteOffice", "RemoteOffice", "Remote Office", DeviceClass.Remote, false) { Ordinal = ordinal++ });
                        }
                    }
                    catch
                    {
                    }

                    // Config downloads for all devices run concurrently. Each device can yield
                    // several profiles, which are flattened into one array.
                    DeviceProfile[] deviceProfiles = (await Task.WhenAll(devices.accessDevice
                        .ToEnumerableWithNullCheck()
                        .Select(s => CreateDeviceProfiles(s, credentials))))
                        .SelectMany(s => s)
                        .ToArray();

                    foreach (DeviceProfile dev in deviceProfiles)
                    {
                        // A device that has its own profile is removed from the dialing list, so
                        // it is not offered twice. Only the first SIP profile that has server,
                        // username and password is kept.
                        if (dev.DeviceClass == DeviceClass.Sip)
                        {
                            endpoints.Remove(dev.Id);
                            if (!sipAdded && dev.Server != null && dev.Username != null && dev.Password != null)
                            {
                                result.Add(dev);
                                sipAdded = true;
                            }
                        }
                        else if (dev.DeviceClass == DeviceClass.XsiTeams)
                        {
                            endpoints.Remove(dev.Id);
                            if (!teamsAdded)
                            {
                                result.Add(dev);
                                teamsAdded = true;
                            }
                        }
                        else if (dev.DeviceClass == DeviceClass.Xsi)
                        {
                            // The endpoint is read before removal so the XSI profile can reuse its
                            // display name. If the endpoint is missing, the name becomes null.
                            endpoints.TryGetValue(dev.Id, out DialingEndpointInfo info);
                            endpoints.Remove(dev.Id);
                            if (!xsiAdded)
                            {
                                dev.DeviceName = info?.Name;
                                result.Add(dev);
                                xsiAdded = true;
                            }
                        }
                    }
                }
                catch (AuthoritiveFailureException e)
                {
                    // An AuthoritiveFailureException with Failure None is swallowed, so the method
                    // returns whatever was gathered up to that point. Any other failure type, and
                    // any other exception type, propagates to the caller.
                    if (e.Failure != AuthoritiveFailureException.FailureType.None)
                    {
                        throw;
                    }
                }
            }

            // The primary profile is inserted at index 0 so it always comes first. It carries the
            // caller's credentials and every endpoint still left in the dictionary.
            result.Insert(0, new DeviceProfile("xsi")
            {
                DeviceClass = DeviceClass.Primary,
                DeviceType = EquipType,
                DialingEndpoints = endpoints?.Values.ToArray(),
                Server = credentials.Server,
                AccessToken = credentials.AccessToken,
                Username = credentials.Username,
                Password = credentials.Password
            });

            // The Webex profile is appended last and only when the branding flag is true. It needs
            // nothing fetched, so it is added even in simple mode.
            if (Branding.Current.TryGetStringOrDefault("XsiAddWebexDeviceBoolean", bool.FalseString).To(false))
            {
                result.Add(new DeviceProfile("webex") { DeviceClass = DeviceClass.Webex, DeviceType = DeviceType.Webex, Server = credentials.Server, AccessToken = credentials.AccessToken });
            }

            return result.ToArray();
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so only an Id of exactly "CtiXsiProvider"
        /// yields CTI.
        /// </summary>
        private DeviceType EquipType => Id.Equals("CtiXsiProvider") ? DeviceType.CTI : DeviceType.SoftClient;

        /// <summary>
        /// One access device can produce config-file profiles, a teams profile, or both; a device
        /// with neither gives an empty array.
        /// </summary>
        private async Task<DeviceProfile[]> CreateDeviceProfiles(AccessDevice s, LoginCredentials creds)
        {
            List<DeviceProfile> result = new List<DeviceProfile>();
            if (!string.IsNullOrEmpty(s.deviceTypeUrl))
            {
                DeviceProfile[] profiles = await GetDeviceProfilesFromUrl(
                    new Uri(new Uri(s.deviceTypeUrl), "config.xml"),
                    s.deviceLinePort,
                    s.deviceName,
                    s.deviceType,
                    s.version,
                    s.deviceUserNamePassword?.userName,
                    s.deviceUserNamePassword?.password);

                result.AddRange(profiles);
            }

            // Xsi-teams device should be created if device type or device name is of teams type.
            if ((s.deviceType == Branding.Current.GetString("XsiTeamsDeviceNameString")) ||
                (s.deviceName == Branding.Current.GetString("XsiTeamsDeviceNameString")))
            {
                // The teams profile is keyed by line port so the caller can remove the matching
                // dialing endpoint.
                result.Add(new DeviceProfile(s.deviceLinePort) { DeviceClass = DeviceClass.XsiTeams, DeviceType = DeviceType.XsiTeams, Username = creds.Username });
            }

            return result.ToArray();
        }

        private static async Task<DeviceProfile[]> GetDeviceProfilesFromUrl(Uri uri, string deviceLinePort, string deviceName, string deviceType, string deviceVersion, string userName, string password)
        {
            var result = new List<DeviceProfile>();

            // Credentials are attached only when both name and password are present. They are
            // registered for both Basic and Digest, so whichever scheme the server challenges with
            // can be answered.
            using (var httpClient = HttpClientFactory.Default.CreateHttpClient(handler =>
            {
                if (userName != null && password != null)
                {
                    CredentialCache cC = new CredentialCache();
                    cC.Add(uri, "Basic", new NetworkCredential(userName, password));
                    cC.Add(uri, "Digest", new NetworkCredential(userName, password));
                    handler.Credentials = cC;
                }

                return handler;
            }))
            {
                // Failed downloads leave this minimal document, so parsing still runs and yields
                // whatever ToDeviceProfiles produces for it.
                string responseString = "<xml />";

                httpClient.Timeout = TimeSpan.FromSeconds(ProfileTimeoutSeconds);

                try
                {
                    responseString = await httpClient.ExecuteWithHeaders(uri.ToString());
                }
                catch (Exception e)
                {
                    // A 404 gets a descriptive error line naming the device, and other failures
                    // log the exception. Neither one is rethrown, so one bad device does not fail
                    // the whole Task.WhenAll.
                    if (e is HttpResponseException ex && ex.StatusCode == HttpStatusCode.NotFound)
                    {
                        Logger.Error($"Can't get device profiles from {uri} (device line port: {deviceLinePort}, device name: {deviceName}, device type: {deviceType})");
                    }
                    else
                    {
                        Logger.Exception(e);
                    }
                }

                DeviceProfile[] deviceProfiles = responseString.ToXDocument()
                    .ToDeviceProfiles(deviceLinePort, deviceName, deviceType, deviceVersion);

                // A null parse result is treated as no profiles.
                if (deviceProfiles != null)
                {
                    result.AddRange(deviceProfiles);
                }
            }

            return result.ToArray();
        }

        protected abstract Task<Services> InnerGetServices(LoginCredentials credentials);
        protected abstract Task<AccessDevices1> InnerGetDeviceProfiles(LoginCredentials credentials);
        protected abstract Task<T> InnerFetchService<T>(LoginCredentials credentials, string service);
        protected abstract Task<Profile> InnerGetUserProfile(LoginCredentials credentials);
    }

    internal class HttpXsiStartupInfo : XsiStartupInfo
    {
        public HttpXsiStartupInfo(DeviceLoadInfo info) : base(info)
        {
            // The raw host string from the load info is kept as the server address.
            Server = info.Host;

        }

        public string Server { get; }
    }

    internal class СtiXsiStartupInfo : XsiStartupInfo
    {
        private int _hostIndex;

        public static async Task<СtiXsiStartupInfo> Create(DeviceLoadInfo info)
        {
            // When a lookup name is configured, the DNS results replace the host parsed from the
            // URL. The port, security flag and paths still come from info.Host.
            if (!CtiXsiProvider.ServerLookup.IsNullOrEmpty())
            {
                var dns = await CtiHelper.ResolveDns(CtiXsiProvider.ServerLookup, false);
                return new СtiXsiStartupInfo(info, dns);
            }

            return new СtiXsiStartupInfo(info);
        }

        private СtiXsiStartupInfo(DeviceLoadInfo info, string[] dns = null) : base(info)
        {
            CtiHelper.ParseUrl(info.Host, out string host, out int port, out bool secure, out string actions, out string events);
            Actions = actions;
            Events = events;
            Secure = secure;

            // Only a null list falls back to the parsed host. An empty DNS result is kept as is,
            // and GetNextHost then throws on indexing.
            Hosts = dns ?? new[] { host };
            Port = port;
        }

        public string[] Hosts { get; }

        public int Port { get; }

        public bool Secure { get; }

        public string Actions { get; }

        public string Events { get; }

        /// <summary>
        /// Round-robin over Hosts: the index wraps to 0 once it passes the end. With three hosts,
        /// successive calls return entries 0, 1, 2, 0 and so on, and the state lives in _hostIndex
        /// on this instance.
        /// </summary>
        public string GetNextHost()
        {
            if (_hostIndex >= Hosts.Length)
            {
                _hostIndex = 0;
            }

            var result = Hosts[_hostIndex];

            _hostIndex++;

            return result;
        }
    }

    public class XsiStartupInfo
    {
        /// <summary>
        /// Copies the login and owner details once. Because the setters are public, later changes
        /// do not flow back to Info.
        /// </summary>
        protected XsiStartupInfo(DeviceLoadInfo info)
        {
            Info = info;
            Username = info.Username;
            Password = info.Password;
            AccessToken = info.AccessToken;
            Domain = info.Domain;

            Uri uri = new Uri(info.Host);

            OwnerName = info.OwnerName;
            InternalTel = info.InternalTel;
            ExternalTel = info.ExternalTel;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public AccessToken AccessToken { get; set; }
        public DeviceLoadInfo Info { get; }
        public string Domain { get; set; }
        public string InternalTel { get; set; }
        public string ExternalTel { get; set; }
        public string OwnerName { get; set; }

        /// <summary>
        /// Returns userId unchanged when it is null, empty or already an email. Otherwise it
        /// prefers the domain taken from Username, falls back to Domain, and skips the conversion
        /// when neither gives one.
        /// </summary>
        public string FixUserId(string userId)
        {
            if (string.IsNullOrEmpty(userId) || userId.IsEmailString())
            {
                return userId;
            }

            // If Username cannot be split as an email, the configured Domain is used. For example,
            // Username "jdoe" with Domain "corp" gives "corp".
            if (!Username.SplitEmailString(out string _, out string newDomain))
            {
                newDomain = Domain;
            }

            if (string.IsNullOrEmpty(newDomain))
            {
                return userId;
            }

            return userId.ToEmailString(newDomain);
        }
    }
}
