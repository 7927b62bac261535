/*
 * Connects a telephony device to a UC server and builds telephony, call-history and peer features
 * on that connection. A keep-alive loop creates the connection under a writer lock. It logs in,
 * reads the user, device and equipment records, and starts the device and call monitors, then
 * pings on every pass. Any failure drops the connection, marks the device Failed and rethrows.
 * Feature commands take the reader lock, so several can run at once but never while the client is
 * being replaced. Packets the server pushes are routed by their monitor id to refresh device data,
 * update calls or update monitored peers.
 */
using Device.UcServer.Client;
using Device.UcServer.Client.EventArgs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;

namespace Device.UcServer
{
    [DeviceDescription("UcServer", DeviceType = DeviceType.Telephony)]
    public class UcServerDevice : DeviceBase, IDisposable
    {
        /// <summary>
        /// Returns true only for "1" or for "true" in any case; "TRUE" gives true, while "yes" or
        /// "0" give false. The value must not be null, because Equals is called on it.
        /// </summary>
        public static bool IsTrue(string v)
        {
            return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Set by InnerLoad. Connection setup reads the host, port, credentials, extension and
        /// license from it, and FetchPeers reads its Id.
        /// </summary>
        public DeviceLoadInfo Config { get; private set; }

        /// <summary>
        /// Null whenever there is no usable connection. It is assigned only after every setup step
        /// has succeeded, and it is replaced or cleared only while the writer lock is held.
        /// </summary>
        private UcClient _uc;

        /// <summary>
        /// The logged-in user's record from GetMyUser. It supplies the owner contact fields and the
        /// photo used for the device's own profile.
        /// </summary>
        private DbPacket _userData;
        /// <summary>
        /// The monitored device's record. Its Id is the target of every command sent, and
        /// device-monitor events replace it.
        /// </summary>
        private DbPacket _deviceData;
        /// <summary>
        /// Equipment record fetched from the device's EquipmentId. It is read only for its local
        /// area, which is the fallback DDI for the external owner contact.
        /// </summary>
        private DbPacket _equipmentData;

        /// <summary>
        /// Writer lock covers creating and dropping _uc. Reader lock covers each use of it, so
        /// commands can overlap each other but not a reconnect.
        /// </summary>
        private readonly AsyncReaderWriterLock _ucLock = new AsyncReaderWriterLock();

        private readonly UcTelephonyFeature _telephonyFeature;
        private readonly UcCallHistoryFeature _callHistoryFeature;
        private readonly UcPeerFeature _peerFeature;

        /// <summary>
        /// Prefixes of incoming MonitorId values. The part before the first ':' decides which
        /// handler gets the packet.
        /// </summary>
        private const string DeviceMonitorId = "MyDevice";
        private const string CallsMonitorId = "MyCalls";
        private const string PeerMonitorId = "Peer";

        /// <summary>
        /// The three features are created once here and keep this device for its whole life;
        /// GetFeature hands out these same instances.
        /// </summary>
        public UcServerDevice() : base(DeviceType.Telephony)
        {
            _telephonyFeature = new UcTelephonyFeature(this);
            _callHistoryFeature = new UcCallHistoryFeature(this);
            _peerFeature = new UcPeerFeature(this);
        }

        /// <summary>
        /// Maps each supported feature type to its instance; any other type gives null.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.Telephony:
                    return _telephonyFeature;
                case FeatureType.CallHistory:
                    return _callHistoryFeature;
                case FeatureType.Peer:
                    return _peerFeature;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Both the normal and the after-exception delay are 15000 ms. An iteration creates the
        /// connection if needed, reports ready only when it just created one, then pings. An
        /// exception first drops the connection as Failed and is then rethrown, so the base loop
        /// still sees the failure.
        /// </summary>
        protected override async Task KeepAliveProc(KeepAliveState arg)
        {
            var initialState = arg.InitialState;
            arg.NextIterationDelay = 15000;
            arg.NextIterationDelayOnException = 15000;
            try
            {
                var created = await CreateConnectionIfNeeded(initialState, arg.CancellationToken);
                if (created)
                    ReadyState(true, UcToHookStateMap.GetValueOrDefault(_deviceData.get_Value("State"), HookState.Unknown));

                await Ping();
            }
            catch (Exception e)
            {
                await DropConnection(HookState.Failed);
                throw;
            }
        }

        /// <summary>
        /// With no connection it returns without sending anything. Otherwise it sends a Ping
        /// against the device id with an empty call id.
        /// </summary>
        protected async Task Ping()
        {
            using (await _ucLock.ReaderLockAsync())
            {
                if (_uc == null)
                    return;

                await _uc.SendCommand(_deviceData.Id, "Ping", "");
            }
        }

        /// <summary>
        /// The finally blocks make sure _uc is cleared even when Disconnect throws.
        /// ReadyState(false, …) is reported even when there was no connection to drop.
        /// </summary>
        private async Task DropConnection(HookState hookState)
        {
            try
            {
                using (await _ucLock.WriterLockAsync())
                {
                    if (_uc == null)
                        return;

                    try
                    {
                        await _uc.Disconnect();
                    }
                    finally
                    {
                        _uc = null;
                    }
                }
            }
            finally
            {
                ReadyState(false, hookState);
            }
        }

        /// <summary>
        /// Returns false, and changes nothing, while the current client's TCP connection is still
        /// up. Otherwise it builds a fresh client and returns true after it is fully set up.
        /// </summary>
        private async Task<bool> CreateConnectionIfNeeded(object info, CancellationToken ct)
        {
            using (await _ucLock.WriterLockAsync())
            {
                if (_uc != null && _uc.TcpClient.Connected)
                    return false;

                // A client whose socket has dropped is disposed and cleared first. If the setup
                // below fails, _uc is then left null rather than holding the dead client.
                _uc?.Dispose();
                _uc = null;

                UcClient uc = null;
                try
                {
                    uc = new UcClient();
                    // Handlers are attached before Connect, so the login exchange is logged and
                    // monitor packets that arrive during setup are already routed.
                    uc.Sent += UcOnSent;
                    uc.Received += UcOnReceived;
                    uc.Packet += UcOnPacket;
                    uc.Host = Config.Host;

                    // The port is set only when configured; otherwise UcClient keeps its own
                    // default.
                    var port = Config.Port;
                    if (port.HasValue)
                        uc.Port = port.Value;

                    await uc.Connect();
                    await uc.Login("Integrator client", Config.Username, Config.Password);

                    // The license is optional custom data; the resource request is made only when
                    // the key is present.
                    var license = Config.CustomData.GetValueOrDefault("UcServerLicense", null);
                    if (license != null)
                        await uc.RequestResource(license);

                    var userData = await uc.GetMyUser();
                    _userData = userData;

                    // This must come before GetEquipment, which reads EquipmentId from this
                    // record. Device-monitor events arrive tagged with DeviceMonitorId.
                    var deviceData = await uc.MonitorDevice(Config.Extension, DeviceMonitorId);
                    _deviceData = deviceData;

                    var equipmentData = await uc.GetEquipment(_deviceData.get_Value("EquipmentId"));
                    _equipmentData = equipmentData;

                    // The equipment local area is passed in as the fallback DDI for the external
                    // owner contact.
                    UpdateOwnerContact(_userData, _deviceData, _equipmentData.get_Value("LocationArea\\LocalArea"));

                    // Started last, so call events reach ProcessEvent only once _deviceData, the
                    // command target, is set.
                    await uc.MonitorCalls(Config.Extension, CallsMonitorId);
                }
                catch (Exception e)
                {
                    // A partly set-up client is disconnected before the exception is rethrown, and
                    // _uc stays null.
                    await (uc?.Disconnect() ?? Task.CompletedTask);
                    throw;
                }

                // Published only after every step has succeeded. Clearing the local keeps
                // ownership with the field.
                _uc = uc;
                uc = null;
            }

            return true;
        }

        /// <summary>
        /// Builds the internal owner contact from the device short name plus the user's email and
        /// department, and the external one from the DDI. An empty user department falls back to
        /// the device's department. An empty user DDI falls back to localArea, e.g. a DDI of ""
        /// with local area "L" gives the external number "L".
        /// </summary>
        private void UpdateOwnerContact(DbPacket userData, DbPacket deviceData, string localArea)
        {
            var extension = deviceData.get_Value("ShortName");
            var name = userData.get_Value("Name");
            var email = userData.get_Value("Email");
            var department = userData.get_Value("Department");
            var localDDI = userData.get_Value("DDI");
            if (department.IsNullOrEmpty())
                department = deviceData.get_Value("Department");
            if (localDDI.IsNullOrEmpty())
                localDDI = localArea;

            OwnerContactInt = CreateContact(new ContactInfo(extension, name)
            {
                InternalInfo = new ContactInfo.InternalContactInfo { Email = email, Department = department },
            });
            OwnerContactExt = CreateContact(new ContactInfo(localDDI, name));
        }

        /// <summary>
        /// Packets with an empty MonitorId are not handled here; only monitor events are routed.
        /// </summary>
        private void UcOnPacket(object sender, UcPacketEventArgs e)
        {
            var monitorId = e.Packet.get_Value("MonitorId");
            if (monitorId.Length > 0)
                OnMonitoredEvent(monitorId, e.Packet);
        }

        /// <summary>
        /// Routes by the text before the first ':', e.g. "Peer:42" goes to the peer feature and
        /// "MyCalls" to telephony. A prefix that matches none of the three is ignored.
        /// </summary>
        private void OnMonitoredEvent(string monitorId, DbPacket packet)
        {
            switch (monitorId.Split(':')[0])
            {
                case DeviceMonitorId:
                    // The device record becomes the Values sub-packet, and the outer packet's Id
                    // is written into its "Id" value. Commands read the Id from this replaced
                    // record.
                    _deviceData = packet.SubPacket("Values");
                    _deviceData.SetValue("Id", packet.Id, false);
                    break;
                case CallsMonitorId:
                    _telephonyFeature.ProcessEvent(packet);
                    break;
                case PeerMonitorId:
                    _peerFeature.ProcessEvent(packet);
                    break;
            }
        }

        private void UcOnReceived(object sender, UcDataEventArgs e)
        {
            // Raw bytes are logged under the device type name, decoded with Encoding.Default.
            DataLogger.Log(DeviceType.ToString(), DataDirection.Receive, e.Buffer, Encoding.Default);
        }

        private void UcOnSent(object sender, UcDataEventArgs e)
        {
            DataLogger.Log(DeviceType.ToString(), DataDirection.Transmit, e.Buffer, Encoding.Default);
        }

        /// <summary>
        /// Only stores the configuration; the connection is made later by KeepAliveProc.
        /// </summary>
        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            Config = cfg;
            return Task.FromResult((object)cfg);
        }

        /// <summary>
        /// Closes the connection and reports the device Offline rather than Failed.
        /// </summary>
        protected override Task InnerUnload(bool reset)
        {
            return DropConnection(HookState.Offline);
        }

        /// <summary>
        /// Disposes only the peer feature; the connection is closed through InnerUnload.
        /// </summary>
        public void Dispose()
        {
            _peerFeature?.Dispose();
        }

        /// <summary>
        /// Case-insensitive. A code missing from the map gives default(CallDirection) at each
        /// lookup below.
        /// </summary>
        private static readonly Dictionary<string, CallDirection> UcToDirectionMap =
            new Dictionary<string, CallDirection>(StringComparer.OrdinalIgnoreCase)
            {
                { "N", CallDirection.Unknown },
                { "I", CallDirection.Inbound },
                { "O", CallDirection.Outbound },
            };

        /// <summary>
        /// Case-insensitive server hook states. Lookups fall back to HookState.Unknown.
        /// </summary>
        private static readonly Dictionary<string, HookState> UcToHookStateMap =
            new Dictionary<string, HookState>(StringComparer.OrdinalIgnoreCase)
            {
                { "FAILED", HookState.Failed },
                { "HELD", HookState.Held },
                { "NOCALLS", HookState.NoCalls },
                { "NOLICENSE", HookState.NoLicense },
                { "NOMONITOR", HookState.NoMonitor },
                { "OFFHOOK", HookState.OffHook },
                { "OFFLINE", HookState.Offline },
                { "ONHOOK", HookState.OnHook },
                { "RINGING", HookState.Ringing },
            };

        /// <summary>
        /// Case-insensitive server call states; "HELD" becomes LocalHold and "HELDXFER"
        /// TransferHold. A state not listed gives CallState.Unknown, which ProcessEvent skips.
        /// </summary>
        private static readonly Dictionary<string, CallState> UcToCallStateMap =
            new Dictionary<string, CallState>(StringComparer.OrdinalIgnoreCase)
            {
                { "BUSY", CallState.Busy },
                { "CONFERENCED", CallState.Conferenced },
                { "CONNECTED", CallState.Connected },
                { "DIALBACK", CallState.DialBack },
                { "DIALING", CallState.Dialing },
                { "DIALTONE", CallState.DialTone },
                { "DISCONNECTED", CallState.Disconnected },
                { "HELD", CallState.LocalHold },
                { "HELDXFER", CallState.TransferHold },
                { "INITIALIZING", CallState.Initializing },
                { "NETWORK", CallState.Network },
                { "PARK", CallState.Park },
                { "RINGBACK", CallState.Ringback },
                { "RINGING", CallState.Ringing },
                { "TRANSFERING", CallState.Transferring },
                { "UPDATE", CallState.Update },
            };

        /// <summary>
        /// Each command takes the reader lock and throws if there is no connection. It then sends
        /// the command name against the device id, with the call's HostId and any name/value pairs
        /// after it.
        /// </summary>
        private class UcTelephonyFeature : TelephonyFeature<UcServerDevice>
        {
            public UcTelephonyFeature(UcServerDevice device) : base(device)
            {
            }

            public override Call CreateCall(CallUpdateInfo info)
            {
                return new UcServerCall(this, info);
            }

            /// <summary>
            /// The held call is the command's call id, and the consult call is passed as ConsultId.
            /// </summary>
            public override async Task Conference(Call heldcall, Call consultcall)
            {
                Logger.Trace($"{nameof(heldcall)}: {heldcall}, {nameof(consultcall)}: {consultcall}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "ConferenceComplete",
                        heldcall.HostId, "ConsultId", consultcall.HostId);
                }
            }

            /// <summary>
            /// An empty dial string is rejected before the lock is taken.
            /// </summary>
            public override async Task Deflect(Call call, PreparedNumber destination)
            {
                Logger.Trace($"{nameof(call)}: {call}, {nameof(destination)}: {destination}");

                var sNumber = destination.DialString;
                if (sNumber.Length == 0)
                    throw new InvalidOperationException("No destination provided");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "Deflect",
                        call.HostId, "Destination", sNumber);
                }
            }

            /// <summary>
            /// Sends a Feature command with an empty call id, code and state, and returns null
            /// instead of a call.
            /// </summary>
            public override async Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                Logger.Trace($"{nameof(destination)}: {destination}");

                var sCode = "";
                var sState = "";

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "Feature",
                        "", "Feature", sCode, "State", sState);
                    return null;
                }
            }

            public override async Task Hangup(Call call)
            {
                Logger.Trace($"{nameof(call)}: {call}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "Hangup", call.HostId);
                }
            }

            public override async Task Hold(Call call)
            {
                Logger.Trace($"{nameof(call)}: {call}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "Hold", call.HostId);
                }
            }

            /// <summary>
            /// The outbound call is registered in CallHub as Initializing under the generated id
            /// before any server event arrives. Later events that carry the same Id update that
            /// entry through ProcessEvent.
            /// </summary>
            protected override async Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint,
                string origin = null)
            {
                Logger.Trace($"{nameof(destination)}: {destination}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");

                    // A lower-case GUID string, passed to the server as NewConnectionId and used
                    // as the local call's id.
                    var newConnectionId = Guid.NewGuid().ToString().ToLower();

                    var sNumber = destination.DialString;
                    // Checked inside the lock, after the connection check, so with no connection
                    // the null check throws first.
                    if (sNumber.Length == 0)
                        throw new InvalidOperationException("No destination provided");

                    Device._uc.SendCommand(Device._deviceData.Id, "MakeCall",
                        "", "Destination", sNumber, "NewConnectionId", newConnectionId);

                    var info = new CallUpdateInfo(newConnectionId, CallState.Initializing)
                    {
                        Direction = CallDirection.Outbound,
                        IsCallerOwner = true,
                        Called = Device.CreateContact(new ContactInfo(sNumber))
                    };
                    return CallHub.UpdateCall(info, true);
                }
            }

            /// <summary>
            /// Sends Pickup for the destination and returns null; no local call entry is created
            /// here.
            /// </summary>
            public override async Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                Logger.Trace($"{nameof(destination)}: {destination}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");

                    var sNumber = destination.DialString;
                    if (sNumber.Length == 0)
                        throw new InvalidOperationException("No destination provided");

                    Device._uc.SendCommand(Device._deviceData.Id, "Pickup",
                        "", "Destination", sNumber);
                    return null;
                }
            }

            public override async Task SendDigits(Call call, string digits)
            {
                Logger.Trace($"{nameof(call)}: {call}, {nameof(digits)}: {digits}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "SendDtmf",
                        call.HostId, "Dtmf", digits);
                }
            }

            public override async Task TransferComplete(Call heldcall, Call consultcall)
            {
                Logger.Trace($"{nameof(heldcall)}: {heldcall}, {nameof(consultcall)}: {consultcall}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "TransferComplete",
                        heldcall.HostId, "ConsultId", consultcall.HostId);
                }
            }

            protected override async Task InnerUnhold(Call call)
            {
                Logger.Trace($"{nameof(call)}: {call}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "Unhold", call.HostId);
                }
            }

            protected override async Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                Logger.Trace($"{nameof(call)}: {call}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.SendCommand(Device._deviceData.Id, "Answer", call.HostId);
                }
            }

            /// <summary>
            /// The event name is compared in upper case. ADD, INITIAL and UPDATE turn the Values
            /// sub-packet into a call update, REMOVE drops the call by host id, and anything else
            /// is ignored. For example, State "ringing" with Direction "I" gives a Ringing, Inbound
            /// update.
            /// </summary>
            internal void ProcessEvent(DbPacket packet)
            {
                Logger.Trace($"{nameof(packet)}: {packet}");

                var id = packet.get_Value("Id");
                switch (packet.get_Value("Event").ToUpper())
                {
                    case "ADD":
                    case "INITIAL":
                    case "UPDATE":
                        var values = packet.SubPacket("Values");
                        var state = UcToCallStateMap.GetValueOrDefault(values.get_Value("State"), CallState.Unknown);
                        var directionState = UcToDirectionMap.GetValueOrDefault(values.get_Value("Direction"), default(CallDirection));

                        // Unmapped states and calls flagged Completed "1" are not passed on. Such
                        // a call leaves CallHub only through a REMOVE event.
                        if (state != CallState.Unknown && values.get_Value("Completed") != "1")
                        {
                            // Nested fields are read by backslash-separated paths inside the
                            // Values sub-packet.
                            var caller = new ContactInfo(values.get_Value("Call\\CallerContact\\Tel"),
                                values.get_Value("Call\\CallerContact\\DisplayName"),
                                values.get_Value("Call\\CallerContact\\Id"));

                            var called = new ContactInfo(values.get_Value("Call\\CalledContact\\Tel"),
                                values.get_Value("Call\\CalledContact\\DisplayName"),
                                values.get_Value("Call\\CalledContact\\Id"));

                            var info = new CallUpdateInfo(id, state)
                            {
                                Caller = Device.CreateContact(caller),
                                Called = Device.CreateContact(called),
                                Direction = directionState,
                            };
                            CallHub.UpdateCall(info, true);
                        }
                        return;

                    case "REMOVE":
                        CallHub.RemoveCallByHostId(id, true);
                        return;

                    default:
                        return;
                }
            }
        }

        private class UcCallHistoryFeature : CallHistoryFeature<UcServerDevice>
        {
            public UcCallHistoryFeature(UcServerDevice p) : base(p)
            {
            }

            /// <summary>
            /// Each entity is turned into a history item. An entity whose conversion throws, such
            /// as a Start string in another format, is left out and the loop goes on.
            /// </summary>
            public override async Task<CallHistoryItem[]> FetchCallHistory()
            {
                Logger.Trace();

                using (var l = await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");

                    var packet = await Device._uc.FetchCallHistory(Device._deviceData.Id, 1);
                    var callHistory = new List<CallHistoryItem>();

                    foreach (var item in packet.SubPacket("Entities"))
                    {
                        try
                        {
                            var callerContact = new ContactInfo(
                                item.get_Value("CallHistory\\CallerTel"),
                                item.get_Value("CallerContact\\Name"),
                                item.get_Value("CallerContact\\ForeignId"));

                            var calledContact = new ContactInfo(
                                item.get_Value("CallHistory\\CalledTel"),
                                item.get_Value("CalledContact\\Name"),
                                item.get_Value("CalledContact\\ForeignId"));

                            // A missing or non-numeric duration counts as 0 s; "75" gives 1 min 15
                            // s.
                            if (!int.TryParse(item.get_Value("CallHistory\\DurationTotal"), out var durationSec))
                                durationSec = 0;
                            // ParseExact yields DateTimeKind.Unspecified, which ToUniversalTime
                            // treats as local time.
                            var dt = DateTime.ParseExact(item.get_Value("Start"), "yyyy/MM/dd HH:mm:ss",
                                System.Globalization.CultureInfo.InvariantCulture);

                            // A Missed value of "1" or "true" marks the call unanswered. The call
                            // counts as external when GetString returns anything but its "XXX"
                            // fallback for the Trunk path.
                            callHistory.Add(new CallHistoryItem(item.get_Value("Id"))
                            {
                                CallerContact = Device.CreateContact(callerContact),
                                CalledContact = Device.CreateContact(calledContact),
                                Direction = UcToDirectionMap.GetValueOrDefault(item.get_Value("Direction"), default(CallDirection)),
                                Duration = TimeSpan.FromSeconds(durationSec),
                                IsAnswered = !IsTrue(item.get_Value("CallHistory\\Missed")),
                                IsExternal = item.GetString(@"CallHistory\Trunk", "XXX") != "XXX",
                                StartTimeUtc = dt.ToUniversalTime(),
                            });

                        }
                        catch (Exception e) { }
                    }

                    return callHistory.ToArray();
                }
            }
        }

        /// <summary>
        /// Lists peers, loads profile photos and tracks monitored peers. Photo references cached in
        /// _photoDict by FetchPeers and by peer events let FetchPeerProfile find a peer's picture.
        /// </summary>
        private class UcPeerFeature : PeerFeature<UcServerDevice>
        {
            private readonly UcServerDevice _p;
            public override int PeerCacheInterval => 60;
            /// <summary>
            /// Maps a peer id to its photo reference. FetchPeers and ProcessEvent both write to it,
            /// and FetchPeerProfile reads it.
            /// </summary>
            private readonly ConcurrentDictionary<string, string> _photoDict = new ConcurrentDictionary<string, string>();

            public UcPeerFeature(UcServerDevice p) : base(p)
            {
                _p = p;
            }

            public override async Task<Peer> FetchPeerById(string id)
            {
                Logger.Trace("id: " + id);

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");

                    var packet = await Device._uc.FetchPeer(id);
                    return new Peer(this, packet.get_Value("Id"), GetContactFromPeerData(packet));
                }
            }

            /// <summary>
            /// A null peer means the device's own user, whose photo comes from _userData. Other
            /// peers use the cached reference. An empty reference gives null without a request;
            /// otherwise the picture is downloaded.
            /// </summary>
            public override async Task<PeerProfile> FetchPeerProfile(Peer peer)
            {
                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");

                    var photo = (peer == null)
                        ? Device._userData.get_Value("photo")
                        : _photoDict.GetValueOrDefault(peer.Id, null);
                    if (photo.IsNullOrEmpty())
                        return null;

                    var image = await Device._uc.GetPicture(photo);
                    var profile = new PeerProfile
                    {
                        Photo = image,
                    };
                    return profile;
                }
            }

            public override Task<PeerProfile> FetchMyProfile()
            {
                return FetchPeerProfile(null);
            }

            /// <summary>
            /// Only a device whose config Id is "primary" lists peers; any other returns an empty
            /// array without touching the connection. Users are added first, then devices. Hidden
            /// entries are skipped, and so is a device whose short name is already taken. For
            /// example, a user with CurrentTel "201" hides a device whose ShortName is "201".
            /// </summary>
            public override async Task<Peer[]> FetchPeers()
            {
                Logger.Trace();

                if (Device.Config.Id != "primary")
                    return new Peer[0];

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");

                    var deviceData = await Device._uc.FetchDevicePeers();
                    var userData = await Device._uc.FetchUserPeers();

                    // Numbers already listed. Devices are checked against it, but users are not,
                    // so two users with the same number both appear.
                    var hash = new HashSet<string>();
                    var peers = new List<Peer>();

                    foreach (var item in userData.SubPacket("Entities"))
                    {
                        try
                        {
                            if (IsTrue(item.get_Value("Hide")))
                                continue;

                            hash.Add(item.get_Value("CurrentTel"));
                            // The photo reference is cached per user id for later FetchPeerProfile
                            // calls.
                            _photoDict[item.get_Value("Id")] = item.get_Value("photo");
                            // Each user or device entity that throws while being read is left out,
                            // and the rest of the list is still built.
                            peers.Add(new Peer(this, item.get_Value("Id"), GetContactFromPeerData(item), null, item.get_Value("email")));
                        }
                        catch (Exception e) { }
                    }

                    foreach (var item in deviceData.SubPacket("Entities"))
                    {
                        try
                        {
                            if (IsTrue(item.get_Value("Hide")))
                                continue;

                            if (!hash.Add(item.get_Value("ShortName")))
                                continue;

                            peers.Add(new Peer(this, item.get_Value("Id"), GetContactFromPeerData(item), null));
                        }
                        catch (Exception e) { }
                    }

                    return peers.ToArray();
                }
            }

            /// <summary>
            /// ClassType starting with "U" marks a user, whose number is CurrentTel. Any other
            /// value marks a device, whose number is ShortName.
            /// </summary>
            private static Contact GetContactFromPeerData(DbPacket peer)
            {
                var isUser = (peer.get_Value("ClassType")).Left(1) == "U";
                return Contact.Create(
                    new ContactInfo(isUser ? peer.get_Value("CurrentTel") : peer.get_Value("ShortName"), peer.get_Value("Name"), peer.get_Value("Id"))
                    {
                        InternalInfo = new ContactInfo.InternalContactInfo
                        {
                            Type = isUser ? InternalContactType.User : InternalContactType.Device,
                            Email = peer.get_Value("Email"),
                            Department = peer.get_Value("Department"),
                            Ddi = peer.get_Value("DDI"),
                        }
                    });
            }

            /// <summary>
            /// With no connection it returns Detached instead of throwing. The server is told
            /// whether the peer is a user. Only an exact "SUCCESS" result gives Valid; any other
            /// result gives Invalid.
            /// </summary>
            protected override async Task<MonitorResult> InnerMonitorPeer(Peer peer)
            {
                Logger.Trace($"{nameof(peer)}:{peer}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    if (Device._uc == null)
                        return MonitorResult.Detached;

                    var reply = await Device._uc.MonitorPeer(peer.Id, peer.Contact.Cast<InternalContact>().Type == InternalContactType.User);
                    return reply.get_Value("Result") == "SUCCESS" ? MonitorResult.Valid : MonitorResult.Invalid;
                }
            }

            /// <summary>
            /// Unlike InnerMonitorPeer, this throws when there is no connection.
            /// </summary>
            protected override async Task InnerUnmonitorPeer(Peer peer)
            {
                Logger.Trace($"{nameof(peer)}:{peer}");

                using (await Device._ucLock.ReaderLockAsync())
                {
                    Device._uc.ThrowIfNull("uc!");
                    await Device._uc.UnmonitorPeer(peer.Id);
                }
            }

            /// <summary>
            /// Builds a state dictionary from the event's Values. IsOnline is true only for an
            /// exact, case-sensitive "ONLINE". OtherParty is added only when ContactState is
            /// non-empty, as a contact with that text as its name and an empty number. REMOVE and
            /// unknown events change nothing.
            /// </summary>
            internal void ProcessEvent(DbPacket packet)
            {
                var id = packet.get_Value("Id");
                switch (packet.get_Value("Event").ToUpper())
                {
                    case "ADD":
                    case "INITIAL":
                    case "UPDATE":
                        var values = packet.SubPacket("Values");
                        var hookState = UcToHookStateMap.GetValueOrDefault(values.get_Value("State"), HookState.Unknown);

                        var state = new Dictionary<string, object>
                        {
                            {"DirectionState", UcToDirectionMap.GetValueOrDefault(values.get_Value("DirectionState"), default(CallDirection)) },
                            {"HookState", hookState },
                            {"IsOnline", values.get_Value("UserState") == "ONLINE" }
                        };
                        if (values.get_Value("ContactState").Length > 0)
                        {
                            var otherParty = new ContactInfo("", values.get_Value("ContactState"));
                            state["OtherParty"] = Device.CreateContact(otherParty);
                        }

                        var peerId = GetMonitoredPeerById(id);
                        // The photo is cached under the packet's Id before the monitored-peer
                        // check. Events for peers that are not monitored still refresh the cached
                        // reference that FetchPeerProfile reads.
                        _photoDict[packet.Id] = packet.get_Value(@"Values\Photo");
                        if (peerId == null)
                            return;
                        peerId.Info.UpdateFrom(state);
                        return;

                    case "REMOVE":
                        return;

                    default:
                        return;
                }
            }
        }
    }
}
