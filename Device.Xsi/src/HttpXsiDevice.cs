/*
 * Connects this device to an XSI server over HTTP and keeps one shared connection object, made of
 * a client, an event channel, startup info and a profile, inside the Xsi holder. Every request
 * from the device and its nested telephony, peer, agent and call history features goes through
 * that holder and passes XsiExceptionHandler. KeepAliveProc runs on each keep-alive pass. It
 * builds the connection when there is none or its channel is faulted, checks the heartbeat age,
 * sends a heartbeat and renews peer subscriptions. Any failure drops the connection and lengthens
 * the delay before the next pass. An unauthorized response erases the password and ends the
 * keep-alive loop.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Device.Xsi.Client;
using Device.Xsi.Client.EventArgs;
using Device.Xsi.Client.Http;
using Device.Xsi.Extensions;
using IXRIRIX.Common;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Utils;
using CallCenter = Device.Xsi.Client.CallCenter;
using Call = IXRIRIX.Common.Device.Call;
using CallState = IXRIRIX.Common.CallState;

namespace Device.Xsi
{
    [DeviceDescription("XSI (http)", DeviceType = DeviceType.AsynchronousXsi, Author = "Sample Author")]
    public class HttpXsiDevice : XsiDevice, IDisposable
    {
        #region Constants

        /// <summary>
        /// Milliseconds the channel may go without a heartbeat before keep-alive treats the
        /// connection as lost. This is more than two keep-alive intervals (2 × 15000 = 30000), so
        /// one missed heartbeat alone does not trip it.
        /// </summary>
        private const int HeartbeatCheckTimeout = 35000;
        /// <summary>
        /// Delay between keep-alive passes. It is also the value the failure delay is reset to
        /// after a new connection is built.
        /// </summary>
        private const int KeepAliveInterval = 15000;
        /// <summary>
        /// Added to the failure delay after each failed pass. Starting from 15000, failures give
        /// 45000, 75000 and so on.
        /// </summary>
        private const int KeepAliveIntervalOnExceptionIncrement = 30000;
        /// <summary>
        /// The failure delay grows only while it is below this value. Once it reaches or passes it,
        /// the delay stops growing.
        /// </summary>
        private const int KeepAliveIntervalOnExceptionMaxValue = 300000;

        #endregion

        #region Fields

        /// <summary>
        /// Set by XsiExceptionHandler on an HTTP 401. On the next keep-alive pass it ends the loop
        /// with TerminateKeepAliveException before any reconnect is tried.
        /// </summary>
        private bool _passwordHasBeenChanged;

        /// <summary>
        /// Built once in the constructor and handed out by GetFeature. Each one reaches the server
        /// through this device's Xsi holder.
        /// </summary>
        private readonly HttpTelephonyFeature _telephonyFeature;
        private readonly HttpPeerFeature _peerFeature;
        private readonly HttpAcdFeature _agentFeature;
        private readonly HttpCallHistoryFeature _callHistoryFeature;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the current connection object. DropConnection and the unauthorized branch of
        /// XsiExceptionHandler both return null as the object to keep, so the lambdas below may
        /// receive null.
        /// </summary>
        private AsyncLocked<HttpXsiObject> Xsi { get; } = new AsyncLocked<HttpXsiObject>();

        #endregion

        #region Constructors

        public HttpXsiDevice()
            : base(DeviceType.AsynchronousXsi)
        {
            _telephonyFeature = new HttpTelephonyFeature(this);
            _peerFeature = new HttpPeerFeature(this);
            _callHistoryFeature = new HttpCallHistoryFeature(this);
            _agentFeature = new HttpAcdFeature(this);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Converts the user id with FixUserId from the connection's startup info before asking the
        /// client for that user's calls.
        /// </summary>
        protected override Task<Device.Xsi.Client.Calls> GetCalls(string userId)
        {
            return Xsi
                .UpdateObjectForResultOnException(o =>
                {
                    var sid = o.StartupInfo.FixUserId(userId);

                    return o.Client.GetCalls(sid);
                },
                    XsiExceptionHandler);
        }

        /// <summary>
        /// Returns false when there is no connection or client. Returns true once the call center
        /// request has completed.
        /// </summary>
        protected override Task<bool> CallCenterRequest(CallCenter cc)
        {
            return Xsi.UpdateObjectForResultOnException(async o => {
                if (o?.Client == null)
                {
                    return false;
                }

                await o.Client.СallCenterRequest(cc);
                return true;
            }, XsiExceptionHandler, false);
        }

        /// <summary>
        /// The tuple's flag is the success result and its second item is the subscription. A 403
        /// found anywhere in the inner exception chain counts as success with a null subscription.
        /// Any other error is rethrown.
        /// </summary>
        protected override Task<Tuple<bool, Subscription>> SubscribeUser(string hostId, EventPackage ep, bool isSelf)
        {
            return Xsi.UpdateObjectForResultOnException(async xsi =>
            {
                if (xsi == null)
                    return new Tuple<bool, Subscription>(false, null);

                try
                {
                    var s = await xsi.Channel.Subscribe(xsi.StartupInfo.FixUserId(hostId), ep, SubscriptionExpiresIn, isSelf);
                    return new Tuple<bool, Subscription>(true, s);
                }
                catch (Exception e)
                {
                    if (e.EnumerateInnerExceptions().OfType<HttpResponseException>().Any(a => a.StatusCode == HttpStatusCode.Forbidden))
                    {
                        return new Tuple<bool, Subscription>(true, null);
                    }
                    throw;
                }
            }, XsiExceptionHandler, false);
        }

        /// <summary>
        /// Cancels the server-side subscription by the id stored in the subscription manager item.
        /// </summary>
        protected override Task UnsubscribeUser(XsiSubscriptionManager.SubscriptionItem item)
        {
            return Xsi.UpdateObjectOnException(xsi => xsi.Channel.Unsubscribe(item.SubscriptionId), XsiExceptionHandler);
        }

        /// <summary>
        /// Wraps the load config in HttpXsiStartupInfo. KeepAliveProc casts arg.InitialState back
        /// to this same type to get the server, username and credentials.
        /// </summary>
        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            return Task.FromResult((object)new HttpXsiStartupInfo(cfg));
        }

        /// <summary>
        /// Telephony, Peer, CallHistory and AgentStatus are served by the nested HTTP features.
        /// Every other type falls through to the base device.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.Telephony:
                    return _telephonyFeature;
                case FeatureType.Peer:
                    return _peerFeature;
                case FeatureType.CallHistory:
                    return _callHistoryFeature;
                case FeatureType.AgentStatus:
                    return _agentFeature;
                default:
                    return base.GetFeature(type);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: check the password flag, make sure a connection exists,
        /// check for a faulted channel and a stale heartbeat, send a heartbeat, then renew peer
        /// subscriptions. An exception at any step drops the connection and is rethrown after the
        /// delay and 401 handling.
        /// </summary>
        protected override async Task KeepAliveProc(KeepAliveState arg)
        {
            var info = (HttpXsiStartupInfo)arg.InitialState;
            // Reset on every pass, so a successful pass always waits the normal interval before
            // the next one.
            arg.NextIterationDelay = KeepAliveInterval;

            try
            {
                if (_passwordHasBeenChanged)
                {
                    throw new TerminateKeepAliveException("Unauthorized, because the password has been changed", null);
                }

                // True only when a new connection object was built. The failure delay then goes
                // back to the base interval, and the owner's initial peer subscriptions are made
                // on the new channel.
                if (await CreateConnectionIfNeeded(info))
                {
                    arg.NextIterationDelayOnException = KeepAliveInterval;
                    await _peerFeature.InitialSubscription(info.Username);
                }

                await Xsi
                    .UpdateObjectOnException(async xsi =>
                    {
                        if (xsi.Channel.State == XsiHttpChannel.ChannelState.Faulted)
                        {
                            throw new Exception("Faulted!");
                        }

                        // LastHeartBeatTime is read under the channel's SyncRoot. For example, a
                        // last heartbeat 40 s ago gives 40000 > 35000, so this throws and the
                        // outer catch drops the connection.
                        lock (xsi.Channel.SyncRoot)
                        {
                            if ((DateTime.Now - xsi.Channel.LastHeartBeatTime).TotalMilliseconds > HeartbeatCheckTimeout)
                            {
                                throw new Exception("Heartbeat exceeded!");
                            }
                        }
                        
                        try
                        {
                            await xsi.Channel.SendHeartbeat();
                        }
                        catch //try again before giving up
                        {
                            // If this second send also fails, its exception reaches the outer
                            // catch like any other failure.
                            await xsi.Channel.SendHeartbeat();
                        }
                        
                    }, XsiExceptionHandler, false);

                // Reached only after the channel passed the fault and heartbeat checks.
                await _peerFeature.UpdateSubscriptions();
            }
            catch (Exception ex)
            {
                // The connection is dropped before the error is examined. The next pass then finds
                // no object and CreateConnectionIfNeeded builds a fresh one.
                await DropConnection(HookState.ConnectionReset);
                
                var httpException = ex.FindException<HttpResponseException>();
                // Same 401 rule as XsiExceptionHandler: the stored password is erased and the loop
                // ends instead of retrying.
                if (httpException != null && httpException.StatusCode == HttpStatusCode.Unauthorized)
                {
                    ErasePassword();
                    throw new TerminateKeepAliveException("Unauthorized", httpException);
                }
                
                // Backoff step. A pass that fails at 45000 makes the next failure delay 75000.
                if (arg.NextIterationDelayOnException < KeepAliveIntervalOnExceptionMaxValue)
                {
                    arg.NextIterationDelayOnException += KeepAliveIntervalOnExceptionIncrement;
                }

                throw;
            }
        }

        /// <summary>
        /// FetchService, UpdateService, AddService and DeleteService each forward to the client
        /// method of the same name through the holder.
        /// </summary>
        protected override Task<object> FetchService(string name, Type responseType)
        {
            return Xsi.UpdateObjectForResultOnException(xsi => xsi.Client.FetchService(name, responseType),
                XsiExceptionHandler);
        }

        protected override Task UpdateService(string name, object payload)
        {
            return Xsi.UpdateObjectOnException(xsi => xsi.Client.UpdateService(name, payload),
                XsiExceptionHandler);
        }
        
        protected override Task AddService(string xsiName, object payload)
        {
            return Xsi.UpdateObjectOnException(xsi => xsi.Client.AddService(xsiName, payload),
               XsiExceptionHandler);
        }


        protected override Task DeleteService(string xsiName)
        {
            return Xsi.UpdateObjectOnException(xsi => xsi.Client.DeleteService(xsiName),
                XsiExceptionHandler);
        }

        /// <summary>
        /// The item list is read before SubscriptionManager.Clear, so the subscription ids are
        /// still available for the unsubscribe calls after the manager is emptied.
        /// </summary>
        protected override Task ClearAllSubscriptions()
        {
            return Xsi.UpdateObjectOnException(async o =>
                {
                    if (o == null)
                        return;

                    var items = SubscriptionManager.GetItems();
                    SubscriptionManager.Clear();

                    // All unsubscribe calls are started together and awaited as one group.
                    await items
                        .Select(s => o.Channel.Unsubscribe(s.SubscriptionId))
                        .SilentWhenAll();
                },
                XsiExceptionHandler, false);
        }

        /// <summary>
        /// Die stops and disposes the channel and client. Returning null leaves the holder empty
        /// before the base device updates its hook state.
        /// </summary>
        protected override async Task DropConnection(HookState hookState)
        {
            await Xsi.UpdateObject(async xsi =>
            {
                if(xsi != null)
                    await xsi.Die();
                return null;
            });

            await base.DropConnection(hookState);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The first tuple item tells KeepAliveProc whether a new connection was built, and the
        /// second is the object to keep. An existing object with a channel that is not faulted is
        /// returned unchanged with false. Otherwise a new client, profile and channel are set up
        /// and the old object is disposed.
        /// </summary>
        private async Task<bool> CreateConnectionIfNeeded(HttpXsiStartupInfo info)
        {
            return await Xsi.UpdateObjectForResult(async oldXsi =>
            {
                if (oldXsi != null)
                {
                    // The channel state is read under the channel's SyncRoot, the same lock
                    // KeepAliveProc uses for the heartbeat time.
                    lock (oldXsi.Channel.SyncRoot)
                    {
                        if (oldXsi.Channel.State != XsiHttpChannel.ChannelState.Faulted)
                        {
                            return new Tuple<bool, HttpXsiObject>(false, oldXsi);
                        }
                    }
                }
         
                // A non-null old object at this point means its channel was faulted, so this pass
                // counts as a reconnect.
                if (oldXsi != null)
                {
                    Analyst.Current.TrackEvent("Device.Reconnected");
                }

                Logger.Debug("Trying to create connection to " + info.Server + " for username: " + info.Username);

                // Existing subscriptions belong to the channel being replaced. KeepAliveProc's
                // InitialSubscription call rebuilds them after this returns true.
                SubscriptionManager.Clear();

                Func<XsiHttpClient, Task<Profile>> f = client => client.GetUserProfile();

                // The lambda f fetches the user profile as part of initialization. Item1 of the
                // result is that profile and Item2 is the client.
                var res = await XsiHttpClient.InitializeWith(f, info.Username, info.Password, info.AccessToken?.Value, info.Server, UcEnvironment.XsiEventsUrl, UcEnvironment.XsiUserAgent, 2);

                var xsi = res.Item2;

                // Request and response logging is wired to the new client before any further calls
                // are made on it.
                xsi.Request += OnRequest;
                xsi.Response += OnResponse;

                var profile = res.Item1;
                Logger.Debug($"Profile found: {profile}");
                
                UpdateOwnerContactFromProfile(profile, info);

                // The call center settings, the unavailable codes and the supervisors are
                // requested together. Only a failed call center fetch leaves the agent feature
                // uninitialized. Failed codes or supervisors are passed on as null.
                if (UcEnvironment.IsCallCenterEnabled)
                {
                    var ccf = xsi.FetchServiceAs<CallCenter>("callcenter");
                    // Enterprise profiles read enterprise-level codes, and all others read
                    // service-provider-level codes. Both use the profile's group id and service
                    // provider.
                    var aucf = profile.IsEnterprise
                        ? xsi.GetEnterpriseUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value)
                        : xsi.GetServiceProviderUnavailableCodes(profile.details.groupId, profile.details.serviceProvider.Value);
                    var sf = xsi.GetSupervisors();

                    // ReSharper disable once MethodSupportsCancellation
                    await new Task[] { ccf, aucf, sf }.SilentWhenAll();

                    if (ccf.Exception == null)
                    {
                        // ReSharper disable once SuspiciousTypeConversion.Global
                        var ccc = ccf.Result;

                        ACDAgentUnavailableCodes auc = null; 
                        if (!aucf.IsFaulted)
                            auc = aucf.Result;

                        Supervisors svs = null;
                        if (!sf.IsFaulted)
                            svs = sf.Result;

                        _agentFeature.Initialize(ccc, info, auc, svs);
                    }
                    else
                    {
                        Logger.Warning("Call center feature is missing: " + ccf.Exception.Message);
                    }
                }

                // Subscription is attached before Initialize, but StateChanged only after it. A
                // state change raised during Initialize therefore does not reach
                // ChannelOnStateChanged.
                var c = xsi.CreateChannel();
                c.Subscription += OnSubscription;
                await c.Initialize();
                c.StateChanged += ChannelOnStateChanged;

                var o = new HttpXsiObject(xsi, c, info)
                {
                    Profile = profile
                };
                
                // The device is marked ready before the old object is disposed and before the new
                // object is returned to the holder.
                ReadyState(true, HookState.ConnectionUp);

                // Disposes only the old object's client. The old channel is not stopped here.
                oldXsi?.Dispose();

                return new Tuple<bool, HttpXsiObject>(true, o);

            });
        }

        /// <summary>
        /// Runs on the channel's state change. When the channel is faulted, the connection is
        /// dropped on the thread pool using the current hook state. ForceKeepAlive is then called
        /// however the drop ended, because ContinueWith runs on success and on failure.
        /// </summary>
        private void ChannelOnStateChanged(object sender, EventArgs e)
        {
            var ch = sender.Cast<XsiHttpChannel>();
            if (ch.State == XsiHttpChannel.ChannelState.Faulted)
            {
                Task
                    .Run(() => DropConnection(_telephonyFeature.HookState))
                    .ContinueWith(t => ForceKeepAlive());
            }
        }

        /// <summary>
        /// Decides which object the holder keeps after a failed request. An HTTP 401 sets the
        /// password flag, erases the password, stops the old connection, queues ForceKeepAlive and
        /// returns null. Any other error keeps the old object.
        /// </summary>
        private async Task<HttpXsiObject> XsiExceptionHandler(HttpXsiObject old, Exception arg)
        {
            var te = arg.FindException<HttpResponseException>();

            if (te != null && te.StatusCode == HttpStatusCode.Unauthorized)
            {
                _passwordHasBeenChanged = true;

                ErasePassword();

                if (old != null)
                {
                    await old.Die(); //disconnect
                }

                // The next keep-alive pass sees _passwordHasBeenChanged and ends the loop.
                Task.Run((Action)ForceKeepAlive);

                return null;
            }

            return old;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Logs the raw response content under this device type as incoming data.
        /// </summary>
        private void OnResponse(object sender, HttpResponseEventArgs e)
        {
            DataLogger.Log(DeviceType.ToString(), DataDirection.In, e.Content);
        }

        /// <summary>
        /// Logs the printed request under this device type as outgoing data.
        /// </summary>
        private void OnRequest(object sender, HttpRequestEventArgs e)
        {
            DataLogger.Log(DeviceType.ToString(), DataDirection.Out, e.Request.Print());
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the peer feature is disposed here. The connection object is released through
        /// DropConnection.
        /// </summary>
        public void Dispose()
        {
            _peerFeature?.Dispose();
        }

        #endregion

        #region Nested Classes

        #region Nested type: HttpAcdFeature

        /// <summary>
        /// Agent (ACD) feature whose server calls go through the owning device's Xsi holder and
        /// exception handler.
        /// </summary>
        private class HttpAcdFeature : XsiAgentFeature<HttpXsiDevice>
        {
            public HttpAcdFeature(HttpXsiDevice device) : base(device)
            {
            }

            public override Task RequestAssistance()
            {
                return Device.Xsi.UpdateObjectOnException(p => p.Client.RequestAssistance(),
                    Device.XsiExceptionHandler);
            }

            /// <summary>
            /// Looks up one user by asking for a page starting at 0 with one entry. The directory
            /// used depends on the profile's DirectoryMode. First throws InvalidOperationException
            /// when the server returns no users.
            /// </summary>
            protected override Task<UserAdditionalEnterpriseGroupDetails> GetUser(string userId)
            {
                return Device.Xsi
                    .UpdateObjectForResultOnException(async p =>
                    {
                        var profile = p.Profile;
                        var parameters = DictionaryUtils.CreateStringDictionaryAndAdd("userId", p.StartupInfo.FixUserId(userId));

                        IXsiGroup xg;
                        if (profile.DirectoryMode == DirectoryMode.Enterprise)
                        {
                            xg = await p.Client.GetEnterpriseDirectories(0, 1, parameters);
                        }
                        else
                        {
                            xg = await p.Client.GetGroupDirectories(0, 1, parameters);
                        }

                        return xg.Users.First();
                    },
                        Device.XsiExceptionHandler);
            }

            /// <summary>
            /// Converts the user id with FixUserId before reading the agent's DNIS settings.
            /// </summary>
            protected override Task<ACDDNIS> GetAcdDnis(string userId)
            {
                return Device.Xsi
                    .UpdateObjectForResultOnException(async p =>
                    {
                        var uid = p.StartupInfo.FixUserId(userId);
                        return await p.Client.GetAcdDnis(uid);
                    },
                        Device.XsiExceptionHandler);
            }

            /// <summary>
            /// Converts the user id with FixUserId before reading the agent's disposition codes.
            /// </summary>
            protected override Task<ACDCallDispostionCodes> GetDispositionCodes(string userId)
            {
                return Device.Xsi
                    .UpdateObjectForResultOnException(async p =>
                    {
                        var uid = p.StartupInfo.FixUserId(userId);
                        return await p.Client.GetDispositionCodes(uid);
                    },
                        Device.XsiExceptionHandler);
            }
        }

        #endregion

        #region Nested type: HttpCallHistoryFeature

        private class HttpCallHistoryFeature : XsiCallHistoryFeature<HttpXsiDevice>
        {
            #region Constructors

            public HttpCallHistoryFeature(HttpXsiDevice device) : base(device)
            {
            }

            #endregion


            #region Overrides

            /// <summary>
            /// Reads the call logs for the connected user through the current client.
            /// </summary>
            protected override Task<CallLogs> InnerFetchCallHistory()
            {
                return Device.Xsi.UpdateObjectForResultOnException(o => o.Client.GetCallLogs(),
                    Device.XsiExceptionHandler);
            }

            #endregion
        }

        #endregion

        #region Nested type: HttpXsiObject

        /// <summary>
        /// Bundles everything tied to one connection so the holder can swap it as a single value.
        /// Profile is set after construction by CreateConnectionIfNeeded.
        /// </summary>
        private class HttpXsiObject : IDisposable
        {
            #region Constructors

            public HttpXsiObject(XsiHttpClient xsi, XsiHttpChannel channel, HttpXsiStartupInfo info)
            {
                Client = xsi;
                Channel = channel;
                StartupInfo = info;               
            }

            #endregion

            #region Properties

            public Profile Profile { get; set; }

            public XsiHttpClient Client { get; }

            public XsiHttpChannel Channel { get; }

            public HttpXsiStartupInfo StartupInfo { get; }

            #endregion

            #region Methods

            #region IDisposable Members

            /// <summary>
            /// Disposes only the client. Die also stops and disposes the channel.
            /// </summary>
            public void Dispose()
            {
                Client?.Dispose();
            }

            #endregion

            /// <summary>
            /// Errors from stopping the channel are swallowed. The finally block disposes the
            /// client and the channel whether Stop succeeded or not.
            /// </summary>
            public async Task Die()
            {
                try
                {
                    if (Channel != null)
                        await Channel?.Stop();
                }
                catch
                {
                }
                finally
                {
                    Client?.Dispose();
                    Channel?.Dispose();
                }
            }

            #endregion
        }

        #endregion

        #region Nested type: HttpTelephonyFeature

        private class HttpTelephonyFeature : XsiTelephonyFeature<HttpXsiDevice>
        {
            #region Constructors

            public HttpTelephonyFeature(HttpXsiDevice p)
                : base(p)
            {
            }

            #endregion

            #region Overrides

            /// <summary>
            /// Blind transfer by the call's host id to the destination's dial string.
            /// </summary>
            public override Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                return Device.Xsi.UpdateObjectOnException(o =>
                {
                    return o.Client.BlindTransfer(call.HostId, destination.DialString);
                },
                    Device.XsiExceptionHandler);
            }


            /// <summary>
            /// The endpoint id is split on ':'. For example, "RemoteOffice:123" becomes ["",
            /// "123"], so the first part is passed as empty and the second as "123".
            /// "FlexibleSeatingGuest:abc" keeps its first part and passes an empty second part.
            /// </summary>
            protected override async Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                var ss = dialingEndpoint.Id.Split(':');

                if (ss[0] == "RemoteOffice" || ss[0] == "xsi")
                    ss[0] = "";

                if(ss[0] == "FlexibleSeatingGuest")
                    ss[1] = "";

                var start = await Device.Xsi.UpdateObjectForResultOnException(
                    o => o.Client.MakeCall(destination.DialString, ss.Optional(0), ss.Optional(1), origin), Device.XsiExceptionHandler);

                // The call is registered as Dialing from the id the server returns. Later channel
                // events update it by that id; one the channel has told of already keeps its state.
                return CallHub.UpdateCall(new CallUpdateInfo(start.callId, CallState.Dialing)
                {
                    Direction = CallDirection.Outgoing,
                    Called = Device.CreateContact(new ContactInfo(destination.DialString)),
                    Caller = Device.OwnerContactInt
                }, keepKnown: true);
            }

            /// <summary>
            /// Registers the picked-up call in Picking state as incoming, using the call id the
            /// server returns.
            /// </summary>
            public override async Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                var start = await Device.Xsi.UpdateObjectForResultOnException(o => o.Client.DirectedCallPickup(destination.DialString), Device.XsiExceptionHandler);
                return CallHub.UpdateCall(new CallUpdateInfo(start.callId, CallState.Picking) { Direction = CallDirection.Incoming });
            }

            protected override Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                return Device.Xsi.UpdateObjectOnException(o => o.Client.Talk(call.HostId), Device.XsiExceptionHandler);
            }

            /// <summary>
            /// On any failure the call is removed from CallHub by host id before the error is
            /// rethrown, so a failed hangup does not leave the call listed.
            /// </summary>
            public override async Task Hangup(Call call)
            {
                try
                {
                    await Device.Xsi.UpdateObjectOnException(o => o.Client.Hangup(call.HostId), Device.XsiExceptionHandler);
                }
                catch
                {
                    // ReSharper disable once RedundantArgumentDefaultValue
                    CallHub.RemoveCallByHostId(call.HostId, true);
                    throw;
                }
            }

            public override Task Hold(Call call)
            {
                return Device.Xsi.UpdateObjectOnException(o => o.Client.Hold(call.HostId), Device.XsiExceptionHandler);
            }


            public override Task SetOutcome(string outcome, Call call = null)
            {
                return Device.Xsi
                    .UpdateObjectOnException(o => o.Client.SetDispositionCode(outcome, call?.HostId),
                        Device.XsiExceptionHandler);
            }

            /// <summary>
            /// Talk is also used to resume a held call. The call is removed from CallHub only when
            /// no XsiException is in the error chain, and the error is rethrown either way.
            /// </summary>
            protected override async Task InnerUnhold(Call call)
            {
                try
                {
                    await Device.Xsi.UpdateObjectOnException(o => o.Client.Talk(call.HostId), Device.XsiExceptionHandler);
                }
                catch (Exception e)
                {
                    var ex = e.FindException<XsiException>();
                    if (ex == null)
                    {
                        CallHub.RemoveCallByHostId(call.HostId);
                    }
                    throw;
                }
            }

            /// <summary>
            /// Deflect uses the same blind transfer request as TransferBlind.
            /// </summary>
            public override Task Deflect(Call call, PreparedNumber destination)
            {
                return Device.Xsi.UpdateObjectOnException(o => o.Client.BlindTransfer(call.HostId, destination.DialString),
                Device.XsiExceptionHandler);
            }

            public override Task SendDigits(Call call, string digits)
            {
                return Device.Xsi.UpdateObjectOnException(o => o.Client.TransmitDtmf(call.HostId, digits),
                    Device.XsiExceptionHandler);
            }

            /// <summary>
            /// The held call's id is passed first, then the active call's id.
            /// </summary>
            public override Task TransferComplete(Call heldcall, Call call)
            {
                return Device.Xsi.UpdateObjectOnException(o => o.Client.ConsultTransfer(heldcall.HostId, call.HostId),
                    Device.XsiExceptionHandler);
            }

            public override Task Conference(Call heldcall, Call call)
            {
                return Device.Xsi.UpdateObjectOnException(o => o.Client.Conference(heldcall.HostId, call.HostId),
                    Device.XsiExceptionHandler);
            }

            #endregion
        }

        #endregion

        #region Nested type: HttpPeerFeature

        /// <summary>
        /// Peer and directory feature whose server calls go through the owning device's Xsi holder.
        /// </summary>
        private class HttpPeerFeature : XsiPeerFeature<HttpXsiDevice>
        {
            /// <summary>
            /// Fixed number of entries asked for on each search request.
            /// </summary>
            private const int SearchPageSize = 50;

            public HttpPeerFeature(HttpXsiDevice p) : base(p)
            {
            }

            #region Overrides

            protected override Task InnerPostBusyLampField(BusyLampField blf)
            {
                return Device.Xsi
                    .UpdateObjectOnException(xsi => xsi.Client.PostBusyLampField(blf), Device.XsiExceptionHandler);
            }

            protected override Task<BusyLampField> InnerGetBusyLampField()
            {
                return Device.Xsi
                    .UpdateObjectForResultOnException(xsi => xsi.Client.GetBusyLampField(), Device.XsiExceptionHandler);
            }


            /// <summary>
            /// Renews the subscription for the item's event package with a fixed expiry of 3600.
            /// </summary>
            protected override Task<Subscription> InnerUpdateSubscription(XsiSubscriptionManager.SubscriptionItem item)
            {
                return Device.Xsi.UpdateObjectForResultOnException(xsi =>
                        xsi.Channel.UpdateSubscription(item.SubscriptionId, item.EventPackage, 3600, true),
                    Device.XsiExceptionHandler);
            }

            /// <summary>
            /// Returns null when there is no connection. Otherwise it reads a directory page by
            /// Device.DirectoryMode. Enterprise and Group are the only modes handled, and any other
            /// mode throws NotSupportedException.
            /// </summary>
            protected override Task<IXsiGroup> InnerFetchPeersPage(string userId, int start, int count)
            {
                return Device.Xsi.UpdateObjectForResultOnException(async xsi =>
                    {
                        if (xsi == null)
                            return null;

                        var client = xsi.Client;
                        var mode = Device.DirectoryMode;

                        IXsiGroup group;
                        if (mode == DirectoryMode.Enterprise)
                        {
                            group = await client.GetEnterpriseDirectories(start, count, DictionaryUtils.CreateStringDictionaryAndAdd("userId", userId));
                        }
                        else if (mode == DirectoryMode.Group)
                        {
                            group = await client.GetGroupDirectories(start, count, DictionaryUtils.CreateStringDictionaryAndAdd("userId", userId));
                        }
                        else
                        {
                            throw new NotSupportedException(mode.ToString());
                        }

                        return group;
                    },
                    Device.XsiExceptionHandler, false);
            }

            /// <summary>
            /// Uses the search's Offset as the start and SearchPageSize as the count. For example,
            /// Offset 100 asks for 50 entries from start 100, with the search filter built by
            /// ToXsiFilter.
            /// </summary>
            protected override Task<IXsiGroup> InnerSearchPeers(SearchParameters p)
            {
                return Device.Xsi.UpdateObjectForResultOnException(async xsi =>
                {
                    if (xsi == null)
                        return null;

                    var client = xsi.Client;
                    var mode = Device.DirectoryMode;

                    IXsiGroup group;
                    if (mode == DirectoryMode.Enterprise)
                    {
                        group = await client.GetEnterpriseDirectories(p.Offset, SearchPageSize, p.ToXsiFilter());
                    }
                    else if (mode == DirectoryMode.Group)
                    {
                        group = await client.GetGroupDirectories(p.Offset, SearchPageSize, p.ToXsiFilter());
                    }
                    else
                    {
                        throw new NotSupportedException(mode.ToString());
                    }

                    return group;
                }, Device.XsiExceptionHandler, false);
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
