/*
 * Logs in to a UC server and answers license, device, user and policy queries from the user
 * record, policy record and license tier it caches on first use. Every query first awaits
 * FetchData, which holds an async lock and contacts the server only while no user record is
 * cached. After that, later calls reuse the stored data whatever credentials they pass. The
 * configuration members work on an in-memory key/value dictionary and their save, discard and
 * initialise calls do nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Device.UcServer.UCX;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using UCClient = Device.UcServer.Client.UcClient;

namespace Device.UcServer
{
    // ReSharper disable once UnusedMember.Global
    public class UcServerProvider : IProfileProvider, IProvider, ILicenseProvider, IConfigurationProvider, IPolicyProvider
    {
        #region Public Properties

        public const string ProviderId = "UcServerProvider";

        /// <summary>
        /// Ids given to the desk, second and mobile device profiles built by GetDeviceProfiles.
        /// </summary>
        public const string PrimaryId = "primary";
        public const string SecondId = "second";
        public const string MobileId = "mobile";


        #endregion

        #region IProfileProvider Implementation

        public string Id => ProviderId;

        public async Task<License[]> GetLicences(LoginCredentials credentials)
        {
            await FetchData(credentials);
            // If no license tier reported a positive count during FetchData, the field is still
            // unset and no licenses are returned.
            if (_license.IsNullOrEmpty())
                return new License[0];

            // The tier name goes through the branding map, and the raw name is used when the map
            // yields null. For example, "Team" with no mapping gives License("Team", "Team", 1).
            var info = Branding.License.LicensesMap.Value[_license] ?? _license;
            return new[] { new License(info, info, 1) };
        }

        private async Task FetchData(LoginCredentials creds)
        {
            // The lock serialises concurrent callers so only one login runs; a caller that waits
            // here then finds the user record already cached and skips the server.
            using (await _lock.LockAsync())
            {
                if (_user == null)
                {
                    creds.Server.ExtractHostPort(out var host, out var port);
                    // A server string without a port leaves port negative, so 21050 is used
                    // instead.
                    if (port < 0)
                        port = 21050;
                    using (var client = new UCClient())
                    {
                        try
                        {
                            client.Host = host;
                            client.Port = port;
                            await client.Connect();
                            await client.Login("Integrator Client", creds.Username, creds.Password);
                            _user = await client.GetMyUser();
                            _policy = await client.GetPolicy(_user.Value("PolicyId"));

                            // Tiers are tried in this order and the first whose Count parses above
                            // zero is kept. A request failure or an unparsable Count only moves on
                            // to the next tier. If none qualifies, the license field keeps its
                            // earlier value.
                            foreach (var l in new[] { "Unite", "Team", "Solo" })
                                try
                                {
                                    if (int.Parse((await client.RequestResource(l))["Count"]) <= 0)
                                        continue;
                                    _license = l;
                                    break;
                                }
                                catch
                                {
                                    // ignored
                                }

                            // A user with no direct number but with a desk device gets one derived
                            // from that device's equipment. The local area is used, or the country
                            // when that is empty, prefixed with "+": an area value of "123" stores
                            // "+123". The value is written into the cached user record, so
                            // GetUserProfile later returns it as ExternalTel.
                            if (_user != null && _user.Value("Ddi").IsNullOrEmpty() &&
                                !_user.Value("DeskDevice").IsNullOrEmpty())
                            {
                                var device = await client.GetDevice(_user.Value("DeskDevice"));
                                var equip = await client.GetEquipment(device.Value("EquipmentId"));
                                var ddi = equip.Value("LocationArea\\LocalArea");
                                if (ddi.IsNullOrEmpty())
                                    ddi = equip.Value("LocationCountry");
                                _user.Value("Ddi", "+" + ddi);
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.Log();
                            // Any exception whose inner chain carries the message "invaliduser",
                            // ignoring case, becomes an AuthoritiveFailureException of type
                            // Invalid. Other errors are rethrown unchanged after logging.
                            var aex = ex.EnumerateInnerExceptions().FirstOrDefault(a =>
                                a.Message.Equals("invaliduser", StringComparison.OrdinalIgnoreCase));
                            if (aex != null)
                                throw new AuthoritiveFailureException(AuthoritiveFailureException.FailureType.Invalid,
                                    aex);
                            throw;
                        }
                        finally
                        {
                            // Disconnect runs after both success and failure, before the using
                            // block disposes the client.
                            await client.Disconnect();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds up to three profiles from the cached user's device fields. Only the desk profile
        /// carries the license tier, in CustomData under UcServerLicense.
        /// </summary>
        public async Task<DeviceProfile[]> GetDeviceProfiles(LoginCredentials credentials)
        {
            await FetchData(credentials);
            var list = new List<DeviceProfile>();
            var primary = _user.Value("DeskDevice");
            var second = _user.Value("SecondDevice");
            var mobile = _user.Value("MobileDevice");
            // An empty device field skips its profile, so a user with no devices gets an empty
            // array.
            if (!primary.IsNullOrEmpty())
                list.Add(new DeviceProfile(PrimaryId)
                {
                    DeviceClass = DeviceClass.Desktop,
                    DeviceType = DeviceType.Ip,
                    Extension = primary,
                    Server = credentials.Server,
                    Username = credentials.Username,
                    Password = credentials.Password,
                    DeviceName = primary,
                    CustomData = new Dictionary<string, string>{{UcServerLicense, _license}}
                });

            if (!second.IsNullOrEmpty())
                list.Add(new DeviceProfile(SecondId)
                {
                    DeviceClass = DeviceClass.Desktop,
                    DeviceType = DeviceType.Ip,
                    Extension = second,
                    Server = credentials.Server,
                    Username = credentials.Username,
                    Password = credentials.Password,
                    DeviceName = second
                });
            if (!mobile.IsNullOrEmpty())
                list.Add(new DeviceProfile(MobileId)
                {
                    DeviceClass = DeviceClass.SoftPhone,
                    DeviceType = DeviceType.Ip,
                    Extension = mobile,
                    Server = credentials.Server,
                    Username = credentials.Username,
                    Password = credentials.Password,
                    DeviceName = mobile
                });

            return list.ToArray();
        }

        public Task ChangePassword(LoginCredentials creds, string oldPassword, string newPassword)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ExternalTel may be the number that FetchData derived from equipment; InternalTel is the
        /// desk device value.
        /// </summary>
        public async Task<UserProfile> GetUserProfile(LoginCredentials credentials)
        {
            await FetchData(credentials);
            return new UserProfile
            {
                Department = _user.Value("Department"),
                Email = _user.Value("Email"),
                ExternalTel = _user.Value("Ddi"),
                InternalTel = _user.Value("DeskDevice"),
                Name = _user.Value("Name"),
                UserId = _user.Value("Id")
            };
        }

        #endregion

        #region IConfigurationProvider Implementation

        /// <summary>
        /// Delegates to the shared dictionary, whose entries are also exposed through Items.
        /// </summary>
        public KeyValueItem GetOrAddItem(string key, string defaultValue = null)
        {
            return _items.GetOrAddItem(key, defaultValue);
        }

        public Task InitializeConfig(LoginCredentials creds)
        {
            return Task.CompletedTask;
        }

        public event EventHandler ConfigurationChanged;

        public IEnumerable<KeyValueItem> Items => _items.Values;

        public Task SaveConfig()
        {
            return Task.CompletedTask;
        }

        public Task DiscardChanges()
        {
            return Task.CompletedTask;
        }

        #endregion

        #region IPolicyProvider Implementation

        /// <summary>
        /// Builds twelve policies from the cached policy record. The "Forward" value drives three
        /// forwarding features and "EditOwn" drives two address-book editing features, so those
        /// features always share one setting.
        /// </summary>
        public async Task<Policy[]> GetPolicies(LoginCredentials credentials)
        {
            await FetchData(credentials);
            return new List<Policy>
            {
                new Policy {Id = "Agent", PolicyFeature = ControlledFeature.Login, IsActive = IsPolicyTrue(_policy.Value("Agent"))},
                new Policy {Id = "ViewAb", PolicyFeature = ControlledFeature.AddressBookView, IsActive = IsPolicyTrue(_policy.Value("ViewAb"))},
                new Policy {Id = "History", PolicyFeature = ControlledFeature.HistoryView, IsActive = IsPolicyTrue(_policy.Value("History"))},
                new Policy {Id = "Forward1", PolicyFeature = ControlledFeature.ForwardingOffline, IsActive = IsPolicyTrue(_policy.Value("Forward"))},
                new Policy {Id = "Forward2", PolicyFeature = ControlledFeature.ForwardingBusy, IsActive = IsPolicyTrue(_policy.Value("Forward"))},
                new Policy {Id = "Forward3", PolicyFeature = ControlledFeature.ForwardingNoReply, IsActive = IsPolicyTrue(_policy.Value("Forward"))},
                new Policy {Id = "Control", PolicyFeature = ControlledFeature.Control, IsActive = IsPolicyTrue(_policy.Value("Control"))},
                new Policy {Id = "OtherHistory", PolicyFeature = ControlledFeature.OtherHistory, IsActive = IsPolicyTrue(_policy.Value("OtherHistory"))},
                new Policy {Id = "EditOwn1", PolicyFeature = ControlledFeature.AddressBookEditing, IsActive = IsPolicyTrue(_policy.Value("EditOwn"))},
                new Policy {Id = "EditOwn2", PolicyFeature = ControlledFeature.AddressBookEditingOtherContacts, IsActive = IsPolicyTrue(_policy.Value("EditOwn"))},
                new Policy {Id = "Pickup", PolicyFeature = ControlledFeature.Pickup, IsActive = IsPolicyTrue(_policy.Value("Pickup"))},
                new Policy {Id = "Presence", PolicyFeature = ControlledFeature.Presence, IsActive = IsPolicyTrue(_policy.Value("Presence"))}
            }.ToArray();
        }

        public event EventHandler PoliciesChanged;

        #endregion

        #region Private

        /// <summary>
        /// Key in a device profile's CustomData that holds the license tier chosen in FetchData.
        /// </summary>
        internal const string UcServerLicense = "UcServerLicense";

        /// <summary>
        /// A missing or empty policy value counts as allowed; anything else is judged by
        /// UcServerDevice.IsTrue.
        /// </summary>
        private bool IsPolicyTrue(string v)
        {
            if (v.IsNullOrEmpty())
                return true;
            return UcServerDevice.IsTrue(v);
        }

        private readonly KeyValueItemDictionary _items = new KeyValueItemDictionary();
        /// <summary>
        /// User record from the server, set once by FetchData; its non-null value is what stops
        /// later calls from logging in again.
        /// </summary>
        private DbPacket _user;
        private DbPacket _policy;
        /// <summary>
        /// Name of the first license tier with a positive count; it stays null if none qualified.
        /// </summary>
        private string _license;
        private readonly AsyncLock _lock = new AsyncLock();

        #endregion
    }
}
