/*
 * Runs a telephony device over an XSI CTI connection: one client with its event channel, the
 * startup info and the user profile are kept in a lock-guarded holder, and the device and its four
 * nested features send every server request through that holder with a shared exception handler.
 * The keep-alive loop owns the connection lifecycle. Each pass builds the connection if none is
 * held, checks how old the client's last heartbeat is, and refreshes peer subscriptions. On
 * failure it drops the connection and lengthens the retry delay. An unauthorized reply erases the
 * stored password and forces a pass that throws TerminateKeepAliveException, while a terminated
 * channel forces a pass that can build a new connection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using IXRIRIX.Common;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Utils;

using Device.Xsi.Client;
using Device.Xsi.Client.Cti;
using Device.Xsi.Client.Cti.Exceptions;
using Device.Xsi.Client.EventArgs;
using Device.Xsi.Extensions;
using CallCenter = Device.Xsi.Client.CallCenter;
using CallState = IXRIRIX.Common.CallState;

namespace Device.Xsi
{
    /// <summary>
    /// Exposes telephony, peers, call history and agent features through nested classes that reach
    /// back into this device's Cti holder. Connection building, keep-alive, subscriptions and
    /// service calls override the XsiDevice base.
    /// </summary>
    [DeviceDescription("XSI (cti)", DeviceType = Type, Author = "John Sample")]
    public class CtiXsiDevice: XsiDevice, IDisposable
    {
        /// <summary>
        /// Bundles what one live connection needs: the client, the event channel opened on it, the
        /// startup info it was built from, and the profile fetched after connecting. Profile is
        /// assigned after construction, and agent GetUser reads its DirectoryMode.
        /// </summary>
        private class CtiXsiObject
        {
            public XsiCtiClient Client { get; }
            public XsiCtiChannel Channel { get; }
            public СtiXsiStartupInfo StartupInfo { get; }
            public Profile Profile { get; set; }

            public CtiXsiObject(XsiCtiClient client, XsiCtiChannel channel, СtiXsiStartupInfo info)
            {
                Client = client;
                Channel = channel;
                StartupInfo = info;
            }
        }

        /// <summary>
        /// Passed to the base constructor and used by the DeviceDescription attribute; 'new' hides
        /// the base member of the same name.
        /// </summary>
        public new const DeviceType Type = DeviceType.XsiCti;
        /// <summary>
        /// Longest gap in milliseconds allowed since the client's LastKeepAlive before a keep-alive
        /// pass throws "Heartbeat exceeded!". It is twice KeepAliveInterval.
        /// </summary>
        public const int KeepAliveCheckTimeout = 60000;
        /// <summary>
        /// Added to the failure delay after each failed pass until the delay reaches the cap below.
        /// Starting from 30 s after a fresh connection, successive failures give 60, 90, and so on
        /// up to 300 s.
        /// </summary>
        private const int KeepAliveIntervalOnExceptionIncrement = 30 * 1000;
        private const int KeepAliveIntervalOnExceptionMaxValue = 300 * 1000;     // 300 sec
        /// <summary>
        /// Normal delay between passes. It is set at the start of every pass, and the failure delay
        /// is reset to it when a pass builds a new connection.
        /// </summary>
        private const int KeepAliveInterval = 30 * 1000;                        // 30 sec
        private readonly CtiTelephonyFeature _telephonyFeatures;
        private readonly CtiPeerFeature _peerFeature;
        private readonly CtiCallHistoryFeature _callHistoryFeature;
        private readonly CtiAgentFeature _agentFeature;

        /// <summary>
        /// Set only after a connection is fully built, so only the second and later builds report
        /// the "Device.Reconnected" analytics event.
        /// </summary>
        private bool _wasConnected;
        /// <summary>
        /// Set by XsiExceptionHandler on an unauthorized reply. Nothing in this class clears it, so
        /// every later keep-alive pass throws TerminateKeepAliveException before trying to connect.
        /// </summary>
        private bool _passwordHasBeenChanged;

        /// <summary>
        /// Holds the current connection object, or null when none is held; the delegates below
        /// check for null where a missing connection is expected. Every server call in this class
        /// goes through its Update methods, which receive XsiExceptionHandler to decide what to
        /// keep when the delegate fails.
        /// </summary>
        private AsyncLocked<CtiXsiObject> Cti { get; } = new AsyncLocked<CtiXsiObject>();

        /// <summary>
        /// Each feature gets this device so it can reach Cti and XsiExceptionHandler.
        /// </summary>
        public CtiXsiDevice() : base(Type)
        {
            _telephonyFeatures = new CtiTelephonyFeature(this);
            _peerFeature = new CtiPeerFeature(this);
            _callHistoryFeature = new CtiCallHistoryFeature(this);
            _agentFeature = new CtiAgentFeature(this);
        }

        /// <summary>
        /// Returns this device's own feature objects for the four types it implements; any other
        /// type falls through to the base.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.Telephony:             return _telephonyFeatures;
                case FeatureType.Peers:                 return _peerFeature;
                case FeatureType.CallHistory:           return _callHistoryFeature;
                case FeatureType.Agent:                 return _agentFeature;
            }
            return base.GetFeature(type);
        }

        /// <summary>
        /// Failure handler shared by every Cti call. It searches the exception chain for an HTTP
        /// 401 or an unauthorized authoritative failure. In that case it sets the password flag,
        /// erases the password and disconnects the client. It then returns null in place of the old
        /// object and starts a keep-alive pass on the thread pool. That pass throws
        /// TerminateKeepAliveException. Any other failure keeps the old object unchanged.
        /// </summary>
        private async Task<CtiXsiObject> XsiExceptionHandler(CtiXsiObject old, Exception arg)
        {
            // if http code = 401, then the password has been changed via the web interface
            var hre = arg.FindException<HttpResponseException>();
            var afe = arg.FindException<AuthoritiveFailureException>();
            if ((hre != null && hre.StatusCode == System.Net.HttpStatusCode.Unauthorized) ||
                 (afe != null && afe.Failure == AuthoritiveFailureException.FailureType.Unauthorized))
            {
                _passwordHasBeenChanged = true;
                ErasePassword();
                await DropClient(old);
                Task.Run(new System.Action(ForceKeepAlive));
                return null;
            }

            return old;
        }

        /// <summary>
        /// Maps the user id through the startup info's FixUserId before asking the held client for
        /// that user's calls.
        /// </summary>
        protected override Task<Calls> GetCalls(string userId) =>
            Cti.UpdateObjectForResultOnException(
                async o =>
                {
                    var id = o.StartupInfo.FixUserId(userId);
                    return await o.Client.GetCalls(id);
                }, XsiExceptionHandler, true);

        /// <summary>
        /// Unlike most calls here, it passes false as the last argument and handles a missing
        /// connection itself by returning false. True means the request was sent.
        /// </summary>
        protected override Task<bool> CallCenterRequest(CallCenter cc) =>
            Cti.UpdateObjectForResultOnException(
                async o =>
                {
                    if (o?.Client == null)
                        return false;

                    await o.Client.CallCenterRequest(cc);
                    return true;
                }, XsiExceptionHandler, false);

        /// <summary>
        /// One keep-alive pass: connect if needed, check the heartbeat, then refresh subscriptions.
        /// Any failure drops the connection and is rethrown so the caller schedules the next pass
        /// with the failure delay. Unauthorized failures instead end the loop with
        /// TerminateKeepAliveException.
        /// </summary>
        protected override async Task KeepAliveProc(DeviceBase.KeepAliveState arg)
        {
            // InitialState is the startup info object returned by InnerLoad.
            var info = (СtiXsiStartupInfo) arg.InitialState;

            arg.NextIterationDelay = KeepAliveInterval;

            try
            {
                // This throw lands in the catch below. There it drops the connection and raises
                // the failure delay, then rethrows the same TerminateKeepAliveException.
                if (_passwordHasBeenChanged)
                {
                    throw new TerminateKeepAliveException("Unauthorized, because the password has been changed");
                }

                // True only when this pass built a new connection. In that case the failure
                // backoff restarts at 30 s and peer subscriptions are set up once for the
                // configured username.
                if (await CreateConnectionIfNeeded(info, arg.CancellationToken))
                {
                    arg.NextIterationDelayOnException = KeepAliveInterval;
                    await _peerFeature.InitialSubscription(info.Username);
                }

                await Cti.UpdateObjectOnException(
                    async o =>
                    {
                        if (o != null)
                        {
                            // LastKeepAlive comes from the client. If the gap is over 60 s, the
                            // connection counts as stale even though no request failed. With no
                            // connection held, the check is skipped.
                            var diff = DateTime.Now - o.Client.LastKeepAlive;
                            if (diff.TotalMilliseconds > KeepAliveCheckTimeout)
                            {
                                throw new Exception("Heartbeat exceeded!");
                            }
                        }
                    }, XsiExceptionHandler);

                await _peerFeature.UpdateSubscriptions();
            }
            catch (Exception ex)
            {
                // Every failure, including a stale heartbeat, leaves no connection held and
                // reports the hook as Disconnected.
                await DropConnection(HookState.Disconnected);

                // Here 401 is read from BadStatusCodeException, not from the HttpResponseException
                // that XsiExceptionHandler checks. Either kind of unauthorized failure erases the
                // password and stops the loop for good.
                var badStatusCodeException = ex.FindException<BadStatusCodeException>();
                var authoritiveFailureException = ex.FindException<AuthoritiveFailureException>();
                if ((badStatusCodeException != null && badStatusCodeException.StatusCode == 401) ||
                     (authoritiveFailureException != null && authoritiveFailureException.Failure == AuthoritiveFailureException.FailureType.Unauthorized))
                {
                    ErasePassword();
                    throw new TerminateKeepAliveException("Unauthorized", badStatusCodeException);
                }

                // Raises the delay only while it is below the cap, so 270 s becomes 300 s and then
                // stays there.
                if (arg.NextIterationDelayOnException < KeepAliveIntervalOnExceptionMaxValue)
                {
                    arg.NextIterationDelayOnException += KeepAliveIntervalOnExceptionIncrement;
                }

                throw;
            }
        }

        /// <summary>
        /// The Boolean is false only when no connection is held. A BadStatusCodeException still
        /// counts as handled but yields no subscription.
        /// </summary>
        protected override Task<Tuple<bool, Subscription>> SubscribeUser(string hostId, EventPackage ep, bool isSelf) =>
            Cti.UpdateObjectForResultOnException(
                async o =>
                {
                    try
                    {
                        if (o == null)
                            return Tuple.Create(false, (Subscription) null);

                        // The subscription is created on this connection's channel with the common
                        // SubscriptionExpiresIn lifetime, for the host id mapped through
                        // FixUserId.
                        var sub = await o.Channel.AddSubscription(o.StartupInfo.FixUserId(hostId), ep, CancellationToken.None, SubscriptionExpiresIn, isSelf);
                        return Tuple.Create(true, sub);
                    }
                    catch (BadStatusCodeException)
                    {
                        //--> вылетает эксепшн, если подписываемся на несуществующую учетку - это защита от подписки на несущ. учетки.
                        return Tuple.Create(true, (Subscription) null);
                    }
                }, XsiExceptionHandler);

        /// <summary>
        /// Deletes a recorded subscription on the current channel, using the host id, event
        /// package, subscription id and self flag that were stored when it was created.
        /// </summary>
        protected override Task UnsubscribeUser(XsiSubscriptionManager.SubscriptionItem item) =>
            Cti.UpdateObjectOnException(
                async o =>
                await o.Channel.DeleteSubscription(o.StartupInfo.FixUserId(item.HostId), item.EventPackage, item.SubscriptionId, CancellationToken.None, item.IsSelf),
                XsiExceptionHandler, true);

        /// <summary>
        /// FetchService, UpdateService, AddService and DeleteService forward a named service
        /// request to the held client through the same Cti wrapper and failure handler.
        /// </summary>
        protected override Task<object> FetchService(string name, Type responseType) =>
            Cti.UpdateObjectForResultOnException(
                o => o.Client.FetchService(name, responseType),
                XsiExceptionHandler, true);

        protected override Task UpdateService(string name, object payload) =>
            Cti.UpdateObjectOnException(
                o => o.Client.UpdateService(name, payload),
                XsiExceptionHandler, true);

        protected override Task AddService(string name, object payload) =>
            Cti.UpdateObjectOnException(
                o => o.Client.AddService(name, payload),
                XsiExceptionHandler, true);

        protected override Task DeleteService(string name) =>
            Cti.UpdateObjectOnException(
                o => o.Client.DeleteService(name),
                XsiExceptionHandler, true);

        /// <summary>
        /// The local list is copied and emptied before any server call, so the manager ends up
        /// empty even with no connection or a failed delete. A failed delete ends the loop, and all
        /// errors are swallowed.
        /// </summary>
        protected override async Task ClearAllSubscriptions()
        {
            try
            {
                await Cti.UpdateObjectOnException(
                    async o =>
                    {
                        var items = SubscriptionManager.GetItems();
                        SubscriptionManager.Clear();

                        if (o == null)
                            return;

                        foreach (var item in items)
                        {
                            await o.Channel.DeleteSubscription(o.StartupInfo.FixUserId(item.HostId), item.EventPackage, item.SubscriptionId, CancellationToken.None, item.IsSelf);
                        }
                    }, XsiExceptionHandler);
            }
            catch   {}
        }

        /// <summary>
        /// Detaches the data and subscription handlers so a discarded client no longer feeds this
        /// device. Errors from Disconnect are swallowed. A null object or client does nothing.
        /// </summary>
        private async Task DropClient(CtiXsiObject o)
        {
            if (o?.Client == null)
                return;

            o.Client.Subscription -= OnSubscription;
            o.Client.Received -= OnReceived;
            o.Client.Sent -= OnSent;
            try
            {
                await o.Client.Disconnect();
            }
            catch   {}
        }

        /// <summary>
        /// Disconnects the held client and replaces it with null, so the next
        /// CreateConnectionIfNeeded builds a new one. Only then does the base handle the hook
        /// state.
        /// </summary>
        protected override async Task DropConnection(HookState hs)
        {
            await Cti.UpdateObject(async o =>
            {
                await DropClient(o);
                return null;
            });

            await base.DropConnection(hs);
        }

        /// <summary>
        /// The returned startup info is what KeepAliveProc later casts from arg.InitialState.
        /// </summary>
        protected override async Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            return await СtiXsiStartupInfo.Create(cfg);
        }

        /// <summary>
        /// Builds a connection only when none is held; the Boolean reports whether one was built.
        /// The whole build runs inside the Cti update, so other Cti calls meet either no object or
        /// a complete one. On failure the exception propagates to KeepAliveProc.
        /// </summary>
        private Task<bool> CreateConnectionIfNeeded(СtiXsiStartupInfo info, CancellationToken ct) =>
            Cti.UpdateObjectForResult(
                async (CtiXsiObject oldCti) =>
                {
                    if (oldCti != null)
                        return Tuple.Create(false, oldCti);

                    // The host comes from the startup info on every build attempt.
                    var host = info.GetNextHost();

                    Logger.Debug($"Trying to create connection to {host}:{info.Port} for username: {info.Username}");
                    if (_wasConnected)
                        Analyst.Current.TrackEvent("Device.Reconnected");

                    // Branding user-agent string plus this assembly's version; the two application
                    // ids differ only by the " #1" and " #2" suffixes.
                    var applicationId = $"{Branding.Xsi.UserAgentString.Value} {Assembly.GetExecutingAssembly().GetName().Version}";
                    var conn = new XsiCtiClient
                    {
                        Host = host,
                        Port = info.Port,
                        Username = info.Username,
                        Password = info.Password,
                        Actions = info.Actions,
                        Events = info.Events,
                        Secure = info.Secure,
                        PrimaryApplicationId = $"{applicationId} #1",
                        SecondaryApplicationId = $"{applicationId} #2"
                    };
                    // Handlers are attached before connecting so traffic from the handshake is
                    // logged too; DropClient detaches these again.
                    conn.Subscription       += OnSubscription;
                    conn.Received           += OnReceived;
                    conn.Sent               += OnSent;
                    conn.ChannelTerminated  += OnChannelTerminated;

                    CtiXsiObject cti = null;

                    try
                    {
                        // Recorded subscriptions belong to an earlier channel; clearing them
                        // before connecting keeps the new channel from deleting or renewing ids it
                        // never created.
                        SubscriptionManager.Clear();

                        await conn.ConnectAsync();
                        Logger.Debug("Connection established!");

                        var profile = await conn.GetProfile(ct);
                        UpdateOwnerContactFromProfile(profile, info);

                        // The call-center fetch, the unavailable-code lookup and the supervisor
                        // lookup run concurrently. The code lookup uses the enterprise or
                        // service-provider query depending on the profile.
                        if (UcEnvironment.IsCallCenterEnabled)
                        {
                            var taskCallCenter = conn.FetchServiceAs<CallCenter>("callcenter", CancellationToken.None);
                            var taskCode = profile.IsEnterprise
                                            ? conn.GetEnterpriseUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value)
                                            : conn.GetServiceProviderUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value);
                            var taskSupervisors = conn.GetSupervisors();

                            // Waits for all three lookups without rethrowing, so each task's
                            // outcome is checked below on its own.
                            await TaskUtils.SilentWhenAll(taskCallCenter, taskCode, taskSupervisors);

                            // The agent feature is set up only if the call-center fetch succeeded.
                            // A faulted code or supervisor lookup just passes null for that part,
                            // and a failed call-center fetch only logs a warning.
                            if (taskCallCenter.Exception == null)
                            {
                                var cc = taskCallCenter.Result;
                                ACDAgentUnavailableCodes code = null;
                                if (!taskCode.IsFaulted)
                                {
                                    code = taskCode.Result;
                                }
                                Supervisors supervisors = null;
                                if (!taskSupervisors.IsFaulted)
                                {
                                    supervisors = taskSupervisors.Result;
                                }
                                _agentFeature.Initialize(cc, info, code, supervisors);
                            }
                            else
                            {
                                Logger.Warning("Call center feature is missing: " + taskCallCenter.Exception.Message);
                            }
                        }
                        // Each connection opens its event channel under a fresh GUID string.
                        var channel = await conn.AddChannelAsync(Guid.NewGuid().ToString(), ct);

                        cti = new CtiXsiObject(conn, channel, info)
                        {
                            Profile = profile
                        };

                        // Readiness is reported only after the channel exists, just before the new
                        // object is handed to the holder.
                        ReadyState(true);
                    }
                    catch (Exception ex)
                    {
                        // The half-built client is disconnected and the error rethrown, so no
                        // object is stored and the next pass tries again.
                        Logger.Exception(ex);
            
                        await conn.Disconnect();
                        throw;
                    }

                    _wasConnected = true;
                    return Tuple.Create(true, cti);
                });

        /// <summary>
        /// Runs on the thread pool so the client's event is not blocked. ForceKeepAlive runs
        /// whether or not the drop succeeded, and that pass builds a new connection because none is
        /// held.
        /// </summary>
        private void OnChannelTerminated(object sender, ChannelTerminatedEventArgs e)
        {
            Task.Run(() => DropConnection(_telephonyFeatures.HookState)).ContinueWith(t =>
            {
                ForceKeepAlive();
            });
        }

        /// <summary>
        /// Raw outgoing traffic is logged under the device type with its buffer and encoding;
        /// OnReceived does the same for incoming traffic.
        /// </summary>
        private void OnSent(object sender, CtiDataEventArgs e)
        {
            DataLogger.Log(DeviceType.ToString(), DataDirection.Send, e.Buffer, e.Encoding);
        }

        private void OnReceived(object sender, CtiDataEventArgs e)
        {
            DataLogger.Log(DeviceType.ToString(), DataDirection.Received, e.Buffer, e.Encoding);
        }

        #region Features

        /// <summary>
        /// Agent and call-center requests, each sent through the device's Cti holder and failure
        /// handler.
        /// </summary>
        private class CtiAgentFeature: XsiAgentFeature<CtiXsiDevice>
        {
            public CtiAgentFeature(CtiXsiDevice p) : base(p) {}

            public override Task RequestAssistance() =>
                Device.Cti.UpdateObjectOnException(
                    o => o.Client.RequestAssistance(),
                    Device.XsiExceptionHandler, true);

            protected override Task<UserAdditionalEnterpriseGroupDetails> GetUser(string userId) =>
                Device.Cti.UpdateObjectForResultOnException(
                    async cti =>
                    {
                        // The profile's directory mode picks the enterprise or group directory.
                        // Either one is queried from offset 0 for one entry, filtered by the
                        // mapped user id.
                        var directoryMode = cti.Profile.DirectoryMode;
                        var dic = DictionaryUtils.CreateStringDictionaryAndAdd("userId", cti.StartupInfo.FixUserId(userId));
                        var group = directoryMode == DirectoryMode.Enterprise
                                        ? (IXsiGroup) await cti.Client.GetEnterpriseDirectories(CancellationToken.None, 0, 1, dic)
                                        : await cti.Client.GetGroupDirectories(CancellationToken.None, 0, 1, dic);
                        // First throws InvalidOperationException when the directory returns no
                        // user.
                        return @group.Users.First();
                    }, Device.XsiExceptionHandler, true);

            protected override Task<ACDDNIS> GetAcdDnis(string userId) =>
                Device.Cti.UpdateObjectForResultOnException(
                    cti => cti.Client.GetAcdDnis(cti.StartupInfo.FixUserId(userId)),
                    Device.XsiExceptionHandler, true);

            protected override Task<ACDCallDispostionCodes> GetDispositionCodes(string userId) =>
                Device.Cti.UpdateObjectForResultOnException(
                    cti => cti.Client.GetDispositionCodes(cti.StartupInfo.FixUserId(userId)),
                    Device.XsiExceptionHandler, true);
        }

        /// <summary>
        /// Call history is read from the held client's call logs.
        /// </summary>
        private class CtiCallHistoryFeature: XsiCallHistoryFeature<CtiXsiDevice>
        {
            public CtiCallHistoryFeature(CtiXsiDevice device) : base(device) { }

            protected override Task<CallLogs> InnerFetchCallHistory() =>
                Device.Cti.UpdateObjectForResultOnException(
                    o => o.Client.GetCallLogs(),
                    Device.XsiExceptionHandler, true);
        }

        private class CtiTelephonyFeature: XsiTelephonyFeature<CtiXsiDevice>
        {
            public CtiTelephonyFeature(CtiXsiDevice device) : base(device) { }

            /// <summary>
            /// Null or empty numbers are returned as given, and numbers without a leading "+" are
            /// unchanged. A number starting with "+" is rebuilt through AreaProvider for the
            /// device's Area, and its dial string is sent. For example, "5551234" passes through
            /// unchanged.
            /// </summary>
            private string FixNumberWithPlus(string number)
            {
                if (number.IsNullOrEmpty())
                    return number;

                if (number.StartsWith("+", StringComparison.OrdinalIgnoreCase))
                {
                    return AreaProvider.Default.CreateNumber(number, Device.Area).DialString;
                }

                return number;
            }

            /// <summary>
            /// With no call given, a null host id is passed, so the code is not tied to a specific
            /// call.
            /// </summary>
            public override Task SetOutcome(string outcome, IXRIRIX.Common.Device.Call call = null) =>
                Device.Cti.UpdateObjectOnException(
                    o => o.Client.SetDispositionCode(outcome, call?.HostId),
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// Deflect below issues the same BlindTransfer request.
            /// </summary>
            public override Task TransferBlind(IXRIRIX.Common.Device.Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint) =>
                Device.Cti.UpdateObjectOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Client.BlindTransfer(call.HostId, FixNumberWithPlus(destination.DialString)),
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// The dialing endpoint id is split on ':' and its first two tokens go to Dial. A
            /// "RemoteOffice" or "xsi" prefix is blanked, so "xsi:abc" becomes "" and "abc". For
            /// "FlexibleSeatingGuest:xyz", the second token is blanked instead, giving
            /// "FlexibleSeatingGuest" and "".
            /// </summary>
            protected override async Task<IXRIRIX.Common.Device.Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                var tokens = dialingEndpoint.Id.Split(':');
                if (tokens[0] == "RemoteOffice" || tokens[0] == "xsi")
                {
                    tokens[0] = "";
                }
				
				if (tokens[0] == "FlexibleSeatingGuest")
				{
					tokens[1] = "";
				}

                var startInfo = await Device.Cti.UpdateObjectForResultOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Client.Dial(FixNumberWithPlus(destination.DialString), tokens.Optional(0), tokens.Optional(1), FixNumberWithPlus(origin)),
                    Device.XsiExceptionHandler, true);

                // The outgoing call is registered as Initializing with its server call id straight
                // away, so later events for that id update this entry; one the events told of already keeps its state.
                var callIU = new CallUpdateInfo(startInfo.callId, CallState.Initializing)
                {
                    Direction = CallDirection.Outgoing,
                    Called = Device.CreateContact(new ContactInfo(destination.DialString)),
                    Caller = Device.OwnerContactInt
                };
                return CallHub.UpdateCall(callIU, keepKnown: true);
            }

            /// <summary>
            /// A picked-up call is registered as already Answered and Incoming under the server
            /// call id. The positional true asks UpdateCall to keep what is already known, as in
            /// InnerMakeCallAsync.
            /// </summary>
            public override async Task<IXRIRIX.Common.Device.Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                var startInfo = await Device.Cti.UpdateObjectForResultOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Client.DirectedCallPickup(FixNumberWithPlus(destination.DialString), CancellationToken.None),
                    Device.XsiExceptionHandler, true);
                return CallHub.UpdateCall(new CallUpdateInfo(startInfo.callId, CallState.Answered) { Direction = CallDirection.Incoming }, true);
            }

            protected override Task InnerAnswer(IXRIRIX.Common.Device.Call call, DialingEndpoint dialingEndpoint = null) =>
                Device.Cti.UpdateObjectOnException(
                    o => o.Client.Talk(call.HostId),
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// If the release fails for any reason, the call is still removed from CallHub before
            /// the error is rethrown.
            /// </summary>
            public override async Task Hangup(IXRIRIX.Common.Device.Call call)
            {
                try
                {
                    await Device.Cti.UpdateObjectOnException(
                        o => o.Client.ReleaseCall(call.HostId), Device.XsiExceptionHandler, true);
                }
                catch
                {
                    CallHub.RemoveCallByHostId(call.HostId);
                    throw;
                }
            }

            public override Task Hold(IXRIRIX.Common.Device.Call call) =>
                Device.Cti.UpdateObjectOnException(
                    o => o.Client.HoldCall(call.HostId),
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// Resumes a held call with Talk. On failure the call is dropped from CallHub only when
            /// the exception chain holds no XsiException; the error is always rethrown.
            /// </summary>
            protected override async Task InnerUnhold(IXRIRIX.Common.Device.Call call)
            {
                try
                {
                    await Device.Cti.UpdateObjectOnException(
                        o => o.Client.Talk(call.HostId), Device.XsiExceptionHandler, true);
                }
                catch (Exception ex)
                {
                    var realEx = ex.FindException<XsiException>();
                    if (realEx == null)
                        CallHub.RemoveCallByHostId(call.HostId);

                    throw;
                }
            }

            public override Task Deflect(IXRIRIX.Common.Device.Call call, PreparedNumber destination) =>
                Device.Cti.UpdateObjectOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Client.BlindTransfer(call.HostId, FixNumberWithPlus(destination.DialString)),
                    Device.XsiExceptionHandler, true);

            public override Task SendDigits(IXRIRIX.Common.Device.Call call, string digits) =>
                Device.Cti.UpdateObjectOnException(
                    o => o.Client.TransmitDtmf(call.HostId, digits),
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// Joins the held call and the active call via ConsultTransfer; Conference below passes
            /// the same pair to Conference.
            /// </summary>
            public override Task TransferComplete(IXRIRIX.Common.Device.Call heldcall, IXRIRIX.Common.Device.Call call) =>
                Device.Cti.UpdateObjectOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Client.ConsultTransfer(heldcall.HostId, call.HostId),
                    Device.XsiExceptionHandler, true);

            public override Task Conference(IXRIRIX.Common.Device.Call heldcall, IXRIRIX.Common.Device.Call call) =>
                Device.Cti.UpdateObjectOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Client.Conference(heldcall.HostId, call.HostId),
                    Device.XsiExceptionHandler, true);
        }

        /// <summary>
        /// Peer presence and directory requests. They use BLF posts and subscription renewals on
        /// the held channel, plus directory paging and search.
        /// </summary>
        private class CtiPeerFeature : XsiPeerFeature<CtiXsiDevice>
        {
            public CtiPeerFeature(CtiXsiDevice p) : base(p) { }

            protected override Task InnerPostBusyLampField(BusyLampField blf) =>
                Device.Cti.UpdateObjectOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Client.PostBusyLampField(blf),
                    Device.XsiExceptionHandler, true);

            protected override Task<BusyLampField> InnerGetBusyLampField() =>
                Device.Cti.UpdateObjectForResultOnException(
                    o => o.Client.GetBusyLampField(),
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// Renews an existing subscription on the current channel with the common lifetime,
            /// keeping its stored id and event package.
            /// </summary>
            protected override Task<Subscription> InnerUpdateSubscription(XsiSubscriptionManager.SubscriptionItem item) =>
                Device.Cti.UpdateObjectForResultOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    o => o.Channel.UpdateSubscription(o.StartupInfo.FixUserId(item.HostId), item.EventPackage, item.SubscriptionId, CancellationToken.None, SubscriptionExpiresIn, item.IsSelf),
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// The device's directory mode picks the enterprise or group directory. Any other mode
            /// throws NotSupportedException with the mode name. Unlike the agent lookup, the user
            /// id is passed without FixUserId.
            /// </summary>
            protected override Task<IXsiGroup> InnerFetchPeersPage(string userId, int start, int count) =>
                Device.Cti.UpdateObjectForResultOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    async o =>
                    {
                        IXsiGroup res;
                        var xsiParams = DictionaryUtils.CreateStringDictionaryAndAdd("userId", userId);
                        switch (Device.DirectoryMode)
                        {
                            case DirectoryMode.Enterprise:
                                res = await o.Client.GetEnterpriseDirectories(CancellationToken.None, start, count, xsiParams);
                                break;
                            case DirectoryMode.Group:
                                res = await o.Client.GetGroupDirectories(CancellationToken.None, start, count, xsiParams);
                                break;
                            default:
                                throw new NotSupportedException(Device.DirectoryMode.ToString());
                        }
                        return res;
                    },
                    Device.XsiExceptionHandler, true);

            /// <summary>
            /// Same directory choice as the page fetch, but offset, count and filter come from the
            /// search parameters.
            /// </summary>
            protected override Task<IXsiGroup> InnerSearchPeers(SearchParameters p) =>
                Device.Cti.UpdateObjectForResultOnException(
                    // ReSharper disable once PossibleInvalidOperationException
                    async o =>
                    {
                        IXsiGroup res;
                        switch (Device.DirectoryMode)
                        {
                            case DirectoryMode.Enterprise:
                                res = await o.Client.GetEnterpriseDirectories(CancellationToken.None, p.Offset, p.Count, p.ToXsiFilter());
                                break;
                            case DirectoryMode.Group:
                                res = await o.Client.GetGroupDirectories(CancellationToken.None, p.Offset, p.Count, p.ToXsiFilter());
                                break;
                            default:
                                throw new NotSupportedException(Device.DirectoryMode.ToString());
                        }
                        return res;
                    },
                    Device.XsiExceptionHandler, true);
        }

        #endregion

        /// <summary>
        /// Only the peer feature is disposed here.
        /// </summary>
        public void Dispose()
        {
            _peerFeature?.Dispose();
        }
    }
}
