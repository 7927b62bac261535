/*
 * Drives a telephony account through three clients: a REST client for login, account data and call
 * records, a websocket client for live call control, and an optional supplementary client for the
 * extension list. Each keep-alive round builds the connection if none is held, then pings it.
 * Building means logging in, setting the owner contacts, picking the newest API version whose
 * subscription succeeds, taking a call snapshot and loading peers. Websocket messages go through
 * MessageHandler into the telephony feature, which turns them into CallHub updates. All features
 * share the one connection under the AsyncLocked reader lock, and any keep-alive failure drops
 * that connection and marks the device not ready.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Device.VeldeDor.Client;
using Device.VeldeDor.Client.Extensions;
using Device.VeldeDor.Client.RestDTO;
using Device.VeldeDor.Client.SupplementaryDTO;
using Device.VeldeDor.Client.WsDTO;
using Device.VeldeDor.DataAccess;
using Device.VeldeDor.Exceptions;
using Device.VeldeDor.Extensions;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Networking;

namespace Device.VeldeDor
{
    /// <summary>
    /// Device class that owns the shared connection and builds one instance of each feature once,
    /// each pointing back to this device.
    /// </summary>
    [DeviceDescription("VeldeDor", Author = "Sample Author", DeviceType = DeviceType.VeldeDorDevice)]
    public class VeldeDorDevice : DeviceBase, IDisposable
    {
        #region Constants

        private const int DefaultPort = 8445;

        #endregion Constants

        #region Features

        /// <summary>
        /// Feature instances are created once in the constructor and handed out by GetFeature, so
        /// callers always get the same objects.
        /// </summary>
        private readonly VeldeDorTelephonyFeature _telephonyFeature;
        private readonly VeldeDorPeerFeature _peerFeature;
        private readonly VeldeDorCallHistoryFeature _callHistoryFeature;

        #endregion Features

        #region Variables

        /// <summary>
        /// Holds the live connection, or null when logged out; create and drop go through
        /// UpdateObject, while feature calls read it through ReaderLock.
        /// </summary>
        private AsyncLocked<PortaConnectionObject> Connection { get; } = new AsyncLocked<PortaConnectionObject>();
        /// <summary>
        /// Serializes MessageHandler so call events are applied to CallHub one at a time.
        /// </summary>
        private object sync = new object();
        /// <summary>
        /// API version picked by the last connect; ProcessCall reads it to decide whether
        /// click-to-dial calls swap caller and called.
        /// </summary>
        private VeldeDorWsClient.ApiVersion? Version = null;

        #endregion Variables

        #region Constructor

        public VeldeDorDevice() : base(DeviceType.VeldeDorDevice)
        {
            _telephonyFeature = new VeldeDorTelephonyFeature(this);
            _peerFeature = new VeldeDorPeerFeature(this);
            _callHistoryFeature = new VeldeDorCallHistoryFeature(this);
        }

        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Feature types not listed return null, so callers must check the result.
        /// </summary>
        public override IFeature GetFeature(FeatureType type) => type switch {
            FeatureType.Telephony => _telephonyFeature,
            FeatureType.Peer => _peerFeature,
            FeatureType.CallHistory => _callHistoryFeature,
            _ => null,
        };

        #endregion Public methods

        #region KeepAlive

        /// <summary>
        /// Any failure in connecting or pinging drops the connection with LoginFail and rethrows so
        /// the base keep-alive sees it; because Connection is then null, the next round logs in
        /// from scratch.
        /// </summary>
        protected override async Task KeepAliveProc(KeepAliveState arg)
        {
            try
            {
                // InitialState is the object InnerLoad returned, so the cast holds only if
                // InnerLoad ran first.
                await CreateConnectionIfNeeded(arg.InitialState.Cast<VeldeDorStartupInfo>());
                await SendKeepAlive();
            }
            catch (Exception)
            {
                await DropConnection(HookState.LoginFail);
                throw;
            }
        }

        private Task SendKeepAlive()
        {
            // Runs under the reader lock, so a ping cannot overlap a connect or a drop, which use
            // UpdateObject.
            return Connection.ReaderLock(r => r.WsClient.KeepAlive(), throwAny: true);
        }

        /// <summary>
        /// Replaces the held connection with null; errors from Die are only logged, so the finally
        /// block always disposes the clients and reports not ready, even when no connection was
        /// held.
        /// </summary>
        private Task DropConnection(HookState hookState)
        {
            return Connection.UpdateObject(async o => {
                try
                {
                    await (o?.Die() ?? Task.CompletedTask);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
                finally
                {
                    o?.Dispose();
                    ReadyState(false, hookState);
                }
                return null;
            });

        }

        /// <summary>
        /// An existing connection is returned unchanged, so repeated keep-alives only ping.
        /// Otherwise the steps run in order: REST login, account info and owner contacts, websocket
        /// connect, version negotiation, snapshot, then a peer list that may fail. Only after all
        /// of these is the device reported ready.
        /// </summary>
        private Task CreateConnectionIfNeeded(VeldeDorStartupInfo info)
        {
            return Connection.UpdateObject(async old => {
                if (old != null)
                {
                    return old;
                }
                // Every HTTP request and response is passed to DataLogger tagged with the device
                // type, and the websocket client logs the same way.
                var restClient = await VeldeDorRestClient.Create(info.Login, info.Password, info.BaseRestUrl, HttpClientFactory.Default.CreateHttpClient(h => new HttpClientLoggingHandler2(h, rq => DataLogger.Log(this.DeviceType.ToString(), DataDirection.TX, rq), rp => DataLogger.Log(this.DeviceType.ToString(), DataDirection.RX, rp))));
                VeldeDorWsClient wsClient = null;
                try
                {
                    var account = await restClient.GetAccountInfo();
                    var login = account.Info.IAccount;
                    // The owner contacts are set before the websocket starts, so call processing
                    // can use OwnerContactInt.
                    UpdateOwner(account, info.Extension, info.Email);
                    wsClient = new VeldeDorWsClient(
                        restClient.SessionId, login, info.BaseWebsocketUrl, rq => DataLogger.Log(this.DeviceType.ToString(), DataDirection.TX, rq), rp => DataLogger.Log(this.DeviceType.ToString(), DataDirection.RX, rp)
                    )
                    {
                        MessageHandler = MessageHandler,
                        AnswerMode = Shared.AnswerMode.Value,
                    };
                    await wsClient.Connect();
                    // Cleared so a version from an earlier connection cannot survive a failed
                    // negotiation.
                    Version = null;
                    // Versions are tried from the highest enum value down; a false result or an
                    // exception moves on to the next lower one, and the first success ends the
                    // loop.
                    foreach (var v in Enum.GetValues(typeof(VeldeDorWsClient.ApiVersion)).Cast<VeldeDorWsClient.ApiVersion>().OrderByDescending(o => o))
                    {
                        try
                        {
                            // A false result is turned into an exception so both kinds of failure
                            // land in the empty catch below and the loop continues.
                            if (!await wsClient.SubscribeCallControl(v, "enable_api_notifications", "sip.call_control_notifications")) throw new VeldeDorDeviceException("Failed to subscribe!");
                            Version = v;
                            break;
                        }
                        catch (Exception)
                        { }
                    }
                    // When no version is accepted, the login fails with
                    // TerminateKeepAliveException; the outer catch releases both clients and
                    // rethrows.
                    if (!Version.HasValue) throw new TerminateKeepAliveException("Unauthorized");
                    try
                    {
                        // A failed snapshot is reported the same way as a refused subscription.
                        await wsClient.SnapshotCallControl();
                    }
                    catch (Exception)
                    {
                        throw new TerminateKeepAliveException("Unauthorized");
                    }
                }
                catch (Exception)
                {
                    // A failed login leaves nothing open: the clients of this attempt are released.
                    wsClient?.Dispose();
                    restClient.Dispose();
                    throw;
                }
                // Peer loading is best effort: on failure it is only logged, peers stays empty,
                // and supplementaryClient may be null or set depending on where the failure
                // happened.
                ExtensionListExtendedItemDto[] peers = {};
                VeldeDorSupplementaryClient supplementaryClient = null;
                try
                {
                    supplementaryClient = Shared.CreateSupplementaryClient(info.BaseRestUrl, info.Environment);
                    peers = await supplementaryClient.GetExtensionsList(restClient.SessionId, info.Environment);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
                // The returned object becomes the held connection. Version has a value here
                // because the check above would have thrown otherwise.
                ReadyState(true, HookState.Login);
                return new PortaConnectionObject(restClient, wsClient, supplementaryClient, Version.Value, info) { Peers = peers };
            });
        }

        /// <summary>
        /// Bundles the clients and settings of one login; it is owned by Connection and disposed by
        /// DropConnection.
        /// </summary>
        class PortaConnectionObject : IDisposable
        {
            public PortaConnectionObject(VeldeDorRestClient restClient, VeldeDorWsClient wsClient, VeldeDorSupplementaryClient supplementaryClient, VeldeDorWsClient.ApiVersion version, VeldeDorStartupInfo startupInfo)
            {
                RestClient = restClient;
                WsClient = wsClient;
                Version = version;
                SupplementaryClient = supplementaryClient;
                Proxy = startupInfo.Proxy;
                Environment = startupInfo.Environment;

            }

            public VeldeDorRestClient RestClient { get; }
            public VeldeDorWsClient WsClient { get; }
            public VeldeDorWsClient.ApiVersion Version { get; }
            public VeldeDorSupplementaryClient SupplementaryClient { get; }
            public string Proxy { get; }
            public string Environment { get; }

            public ExtensionListExtendedItemDto[] Peers { get; set; }
            /// <summary>
            /// Disposes all three clients; each one may be null.
            /// </summary>
            public void Dispose()
            {
                SupplementaryClient?.Dispose();
                RestClient?.Dispose();
                WsClient?.Dispose();
            }

            /// <summary>
            /// Completes at once; DropConnection awaits it before disposing.
            /// </summary>
            public Task Die()
            {
                return Task.CompletedTask;
            }
        }


        #endregion KeepAlive

        #region Message Handler

        /// <summary>
        /// Dispatches websocket messages by runtime type: a call list and a single call info both
        /// go through ProcessCalls, and any other type is ignored.
        /// </summary>
        private void MessageHandler(object obj)
        {
            lock (sync)
                switch (obj)
                {
                    case RootCallListDto listDto:
                        _telephonyFeature.ProcessCalls(listDto.CallsList);
                        break;
                    case RootCallInfoDto callInfoDto:
                        _telephonyFeature.ProcessCalls(new[] { callInfoDto.CallInfo });
                        break;
                }
        }

        #endregion Message Handler

        #region Telephony

        /// <summary>
        /// Maps user actions to websocket commands and websocket call events to CallHub updates;
        /// every action casts the call to VeldeDorCall and uses its current Tag and TransportId.
        /// </summary>
        class VeldeDorTelephonyFeature : TelephonyFeature<VeldeDorDevice>
        {
            public VeldeDorTelephonyFeature(VeldeDorDevice device) : base(device)
            {
            }

            public override Call CreateCall(CallUpdateInfo info)
            {
                return new VeldeDorCall(this, info);
            }

            /// <summary>
            /// Sends MakeCall with the negotiated version and the login, then registers the call at
            /// once as outgoing and Initiating with ClickToDial set. The call key is the id left of
            /// "~" (for example "abc~2" becomes "abc"), while the full id is kept as OriginalId and
            /// the tag is lowercased.
            /// </summary>
            protected override Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                return Device.Connection.ReaderLockForResult(async o =>
                {
                    var dto = await o.WsClient.MakeCall(o.Version, destination.ToString(), this.Device.LoadInfo.Username);
                    var call = (VeldeDorCall)CallHub.UpdateCall(new CallUpdateInfo(dto.CallId.SplitLeft("~"), CallState.Initiating)
                    {
                        Direction = CallDirection.Outgoing,
                        Called = Device.CreateContact(new ContactInfo(destination.DialString)),
                        Caller = Device.OwnerContactInt,
                        Data = new VeldeDorCall.StateObject { OriginalId = dto.CallId, Tag = dto.Tag.ToLower(), ClickToDial = true },
                    }, true);
                    return (Call)call;
                });
            }

            public override Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                throw new NotImplementedException();
            }

            public override Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                throw new NotImplementedException();
            }

            protected override Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                return Device.Connection.ReaderLock(o =>
                {
                    var c = (VeldeDorCall)call;
                    var state = c.CurrentState;
                    // Answers through every id the call holds; the returned task completes when
                    // the first of these requests finishes.
                    return Task.WhenAny(c.Ids.Select(s => o.WsClient.Answer(s, state.Tag, state.TransportId)));
                });
            }

            public override Task Hangup(Call call)
            {
                return Device.Connection.ReaderLock(o =>
                {
                    var c = (VeldeDorCall)call;
                    var state = c.CurrentState;
                    // Like Answer, the hangup goes to every id and completes with the first one.
                    return Task.WhenAny(c.Ids.Select(s => o.WsClient.Hangup(s, state.Tag, state.TransportId)));
                });
            }

            public override Task Hold(Call call)
            {
                return Device.Connection.ReaderLock(o =>
                {
                    var c = (VeldeDorCall)call;
                    var state = c.CurrentState;
                    // Hold also completes as soon as the first request finishes.
                    return Task.WhenAny(c.Ids.Select(s => o.WsClient.Hold(s, state.Tag, state.TransportId)));
                });
            }

            protected override Task InnerUnhold(Call call)
            {
                return Device.Connection.ReaderLock(o =>
                {
                    var c = (VeldeDorCall)call;
                    var state = c.CurrentState;
                    // Unhold waits for the requests on all ids to finish.
                    return Task.WhenAll(c.Ids.Select(s => o.WsClient.Unhold(s, state.Tag, state.TransportId)));
                });
            }

            public override Task Deflect(Call call, PreparedNumber destination)
            {
                throw new NotSupportedException();
            }

            public override Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                return Device.Connection.ReaderLock(o =>
                {
                    var c = (VeldeDorCall)call;
                    var state = c.CurrentState;
                    // Each id gets a transfer to the destination's string form, and the task waits
                    // for all of them.
                    return Task.WhenAll(c.Ids.Select(s => o.WsClient.TransferCall(s, state.Tag, state.TransportId, destination.ToString())));
                });
            }

            /// <summary>
            /// Joins the two calls using the held call's first id and tag together with the other
            /// call's id and tag.
            /// </summary>
            public override Task TransferComplete(Call heldcall, Call call)
            {
                return Device.Connection.ReaderLock(o =>
                {
                    var ch = (VeldeDorCall)heldcall;
                    var sh = ch.CurrentState;
                    var idh = ch.Ids.First();
                    var c = (VeldeDorCall)call;
                    var s = c.CurrentState;
                    var id = ch.Ids.First();
                    // The active call's side of the join uses its full OriginalId.
                    id = s.OriginalId;
                    return o.WsClient.JoinCalls(idh, sh.Tag, id, s.Tag);
                });
            }

            public override Task Conference(Call heldcall, Call call)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Applies the events in list order, so later entries override earlier ones for the
            /// same call.
            /// </summary>
            internal void ProcessCalls(CallInfoDto[] callsList)
            {
                foreach (var info in callsList)
                {
                    ProcessCall(info);
                }
            }

            /// <summary>
            /// Events are keyed by the id left of "~", so several legs can share one call. The call
            /// holds one tag per leg; each terminated leg removes its tag, and the call is removed
            /// only when no tags remain.
            /// </summary>
            internal void ProcessCall(CallInfoDto info)
            {
                var id = info.Call.CallId.SplitLeft("~");
                var call = (VeldeDorCall)CallHub.GetCallById(id);
                var state = CallState.Unknown;
                // Once a call is in InternalResult, every later event for it takes this removal
                // path, whatever its state.
                if (info.State == "terminated" || (call?.CallState == CallState.InternalResult))
                {
                    if (call != null)
                    {
                        call.CallTags.Remove(info.Call.Tag.ToLower());
                        if (info.Reason == "Disconnected On Blind Transfer")
                        {
                            // A leg that ends with this reason marks the call InternalResult, so
                            // its other legs are then only cleaned up.
                            CallHub.UpdateCall(new CallUpdateInfo(id, CallState.InternalResult), true);
                        }
                        if (!call.CallTags.Any())
                            CallHub.RemoveCallByHostId(call.HostId, true);
                    }
                    return;
                }
                // Taken from the call already in CallHub; false for a call not seen before.
                var clicktodial = call?.CurrentState.ClickToDial ?? false;
                var owner_caller = info.Caller.AccountId == Device.LoadInfo.Username;
                var owner_callee = info.Callee.AccountId == Device.LoadInfo.Username;
                // Only events in which the device's login is the caller or the callee account are
                // used.
                if (!owner_caller && !owner_callee) return; // skip unrelated calls
                // The caller number becomes the extension when it equals the login, and always
                // when the device is the caller.
                var callerTel = GetTel(info.Caller.DisplayId);
                if (callerTel == Device.LoadInfo.Username)
                    callerTel = Device.LoadInfo.Extension;
                if (owner_caller)
                    callerTel = Device.LoadInfo.Extension;
                // The extension id is preferred over the display id for the callee.
                var calleeTel = info.Callee.ExtensionId ?? info.Callee.DisplayId;
                if (calleeTel == Device.LoadInfo.Username)
                    calleeTel = Device.LoadInfo.Extension;
                else
                {
                    // A callee with an account id or a number of at most six characters is left as
                    // it is. Otherwise, with AddPlus on, outside click-to-dial and unless this is
                    // an outgoing call that is trying or ringing, the number gets a single "+":
                    // "4930123456" and "+4930123456" both become "+4930123456".
                    var pubonly = !info.Callee.AccountId.IsNullOrEmpty();
                    if (calleeTel.Length <= 6)
                        pubonly = true;
                    if (Shared.AddPlus.Value && !pubonly && !clicktodial) {
                        if (!(info.Type == "outgoing" && (info.State == "trying" || info.State == "ringing")))
                            calleeTel = "+" + calleeTel.StripPrefix("+", StringComparison.OrdinalIgnoreCase);
                    }
                }
                // GetTel returns its input unchanged.
                calleeTel = GetTel(calleeTel);
                // "early", "held" and unlisted states are ignored; "trying" counts only when the
                // device is the caller; "ringing" is outbound when the event says outgoing or the
                // known call is outgoing, and inbound otherwise.
                switch (info.State)
                {
                    case "early":
                    case "held":
                        return;
                    case "trying":
                        state = CallState.OutboundQueued;
                        if (!owner_caller)
                            return;
                        break;
                    case "ringing":
                        state = CallState.OutboundAlerting;
                        if (info.Type == "outgoing" || call?.Direction == CallDirection.Outgoing)
                            break;
                        state = CallState.InboundAlerting;
                        break;
                    case "connected":
                        state = CallState.Answered;
                        break;
                    case "holding":
                        state = CallState.OnHold;
                        break;
                    default:
                        return;
                }
                var caller = Device.CreateContact(new ContactInfo(callerTel));
                var called = Device.CreateContact(new ContactInfo(calleeTel));
                // For click-to-dial calls, Version60 reports the two sides swapped, so they are
                // swapped back. The call stays Initiating until it is answered, at which point the
                // flag clears and it becomes an ordinary call.
                if (clicktodial)
                {
                    if (Device.Version == VeldeDorWsClient.ApiVersion.Version60)
                    {
                        (caller, called) = (called, caller);
                    }
                    if (state == CallState.Answered)
                        clicktodial = false;
                    if (clicktodial)
                        state = CallState.Initiating;
                }

                CallHub.UpdateCall(new CallUpdateInfo(id, state)
                {
                    Called = called,
                    Caller = caller,
                    Data = new VeldeDorCall.StateObject()
                    {
                        OriginalId = info.Call.CallId,
                        Tag = info.Call.Tag,
                        TransportId = info.TransportId,
                        ClickToDial = clicktodial,
                    },
                }, true);
            }

            /// <summary>
            /// Identity mapping applied to both caller and callee numbers.
            /// </summary>
            static string GetTel(string str)
            {
                return str;
            }
        }

        #endregion Telephony

        #region Peers

        /// <summary>
        /// Only FetchPeers does anything; it serves the peer list cached at connect time.
        /// </summary>
        class VeldeDorPeerFeature : PeerFeature<VeldeDorDevice>
        {
            public VeldeDorPeerFeature(VeldeDorDevice parent) : base(parent)
            {
            }

            public override Task<Peer> FetchPeerById(string id)
            {
                throw new NotImplementedException();
            }

            public override Task<Peer[]> FetchPeers()
            {
                // Each cached extension is converted with the connection's Proxy; the list is not
                // fetched again until the next login.
                return this.Device.Connection.ReaderLockForResult(o => Task.FromResult(o.Peers.ToEnumerableWithNullCheck().Select(s => s.ToPeer(Device, o.Proxy)).ToArray()));
            }

            protected override Task<MonitorResult> InnerMonitorPeer(Peer peer)
            {
                throw new NotImplementedException();
            }

            protected override Task InnerUnmonitorPeer(Peer peer)
            {
                throw new NotImplementedException();
            }
        }

        #endregion Peers

        #region CallHistory

        /// <summary>
        /// Builds the call history from REST call records, matching numbers against the cached
        /// peers.
        /// </summary>
        class VeldeDorCallHistoryFeature : CallHistoryFeature<VeldeDorDevice>
        {
            public VeldeDorCallHistoryFeature(VeldeDorDevice device) : base(device)
            {
            }

            /// <summary>
            /// Returns null when there is no connection. Otherwise one request fetches up to 50
            /// records from DateTime.MinValue to now, with the filter values passed as shown.
            /// </summary>
            public override Task<CallHistoryItem[]> FetchCallHistory()
            {
                return this.Device.Connection.ReaderLockForResult(async o =>
                {
                    if (o == null) return null;
                    var items = await o.RestClient.GetXdrList(new GetXdrListRequestDto
                    {
                        ToDate = DateTime.Now,
                        FromDate = DateTime.MinValue,
                        Limit = 50,
                        Offset = 0,
                        IService = 3,
                        IServiceType = 3,
                        ShowUnsuccessful = 1
                    });
                    // Looks peers up by account id. If two peers share an id, ToDictionary throws
                    // and the catch leaves the map empty, so every contact is then built from its
                    // bare number.
                    var peerDict = new System.Collections.Generic.Dictionary<string, ExtensionListExtendedItemDto>();
                    try
                    {
                        peerDict = o.Peers.Where(p => p?.Extension?.AccountId != null).ToDictionary(d => d.Extension.AccountId, d => d);
                    }
                    catch(Exception) { }
                    return items.XdrList.ToEnumerableWithNullCheck().Select(s =>
                    {
                        string calledtype = "";
                        string calledname = CleanNumber(s.Cld);
                        // This value is moved into the contact type and the number is left empty.
                        if (calledname == "UMLISTEN")
                        {
                            calledtype = calledname;
                            calledname = "";
                        }
                        var calledContact = peerDict.TryGetValue(calledname, out var calledPeer) ? calledPeer.CreateContact(Device, o.Proxy, out _) : Device.CreateContact(new ContactInfo(calledname, calledtype, ""));
                        var callername = CleanNumber(s.Cli);
                        var callerContact = peerDict.TryGetValue(callername, out var callerPeer) ? callerPeer.CreateContact(Device, o.Proxy, out _) : Device.CreateContact(new ContactInfo(callername, "", ""));
                        // Direction is outgoing when BitFlags masked with 12 equals 4 (6 gives 4
                        // and is outgoing; 8 gives 8 and is incoming). Duration is ChargedQuantity
                        // in seconds, and the call counts as answered when the connect and
                        // disconnect times differ.
                        return new CallHistoryItem(s.IXdr.ToString())
                        {
                            Direction = ((s.BitFlags & 12) == 4) ? CallDirection.Outgoing : CallDirection.Incoming,
                            CalledContact = calledContact,
                            CallerContact = callerContact,
                            Duration = TimeSpan.FromSeconds(s.ChargedQuantity),
                            StartTimeUtc = s.BillTime.UtcDateTime,
                            IsAnswered = s.UnixConnectTime != s.UnixDisconnectTime
                        };
                    }).ToArray();
                }, false);
            }

            /// <summary>
            /// Keeps the part before the first space and maps "PRIVATE" in any case to an empty
            /// string. Numbers longer than ten characters get a "+": "4930123456789" becomes
            /// "+4930123456789", while "1234567890" stays as it is.
            /// </summary>
            static string CleanNumber(string tel)
            {
                tel = tel.SplitLeft(" ");
                if (tel.ToUpper() == "PRIVATE") return "";
                if (tel.Length > 10)
                    tel = "+" + tel;
                return tel;
            }
        }

        #endregion CallHistory

        #region Peer

        /// <summary>
        /// The internal owner contact uses the extension when one is given, otherwise the account
        /// number, and carries the email; the external contact always uses the account number.
        /// </summary>
        void UpdateOwner(AccountInfoResponseDto accountInfo, string ext = null, string email = null)
        {
            var (name, number) = accountInfo.GetNameAndNumber();
            OwnerContactInt = CreateContact(new ContactInfo(ext ?? number, name) { InternalInfo = new ContactInfo.InternalContactInfo() { Email = email } });
            OwnerContactExt = CreateContact(new ContactInfo(number, name));
        }
        #endregion Peer

        #region Startup/Teardown

        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            var baseUrl = new Uri(cfg.Host);
            if (baseUrl.IsDefaultPort) baseUrl = baseUrl.ChangePort(DefaultPort);

            return Task.FromResult<object>(new VeldeDorStartupInfo() {
                Login = cfg.Username,
                Password = cfg.Password,
                BaseRestUrl = baseUrl.ToString(),
                BaseWebsocketUrl = baseUrl.ChangeScheme(baseUrl.Scheme == Uri.UriSchemeHttp ? "ws" : "wss")?.ToString() + "ws",
                Extension = cfg.Extension,
                Email = cfg.Email,
                Proxy = cfg.CustomData.GetValueOrDefault("VeldeDorProxyString", (string)null),
                Environment = cfg.CustomData.GetValueOrDefault("VeldeDorEnvironmentString", (string)null),
            });
        }

        /// <summary>
        /// Unloading drops the connection and reports Logout.
        /// </summary>
        protected override Task InnerUnload(bool reset)
        {
            return DropConnection(HookState.Logout);
        }

        /// <summary>
        /// Disposes only the peer feature; the connection is released through InnerUnload.
        /// </summary>
        public void Dispose()
        {
            _peerFeature?.Dispose();
        }

        /// <summary>
        /// Settings from InnerLoad, stored as the keep-alive initial state and cast back in
        /// KeepAliveProc; InnerLoad sets the URL fields, so their defaults are replaced.
        /// </summary>
        class VeldeDorStartupInfo
        {
            public string Environment { get; set; }
            public string Proxy { get; set; }
            public string Password { get; set; }
            public string Login { get; set; }
            public string BaseRestUrl { get; set; } = "https://localhost:8445";
            public string BaseWebsocketUrl { get; set; } = "wss://localhost:8445/ws";
            public string Extension { get; set; }
            public string Email { get; set; }
        }
        #endregion Startup/Teardown
    }
}
