/*
 * Connects a Webex REST client to the device framework and exposes three features through
 * GetFeature: telephony, peer presence and call history. InnerLoad builds the client and the owner
 * contact. The keep-alive loop then sets a next-iteration delay of 1000 on each pass. On the first
 * pass it seeds the peer state. Each pass runs call monitoring and peer monitoring together, marks
 * the device ready after a pass that succeeds, and marks it not ready when a pass throws.
 * Telephony actions forward to the client by each call's HostId, and peer lookups share one cache
 * keyed by peer id.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Device.Webex.Client;
using Device.Webex.Client.DTO;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Exceptions;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Tasks;
using IXRIRIX.Common.Threading;
using IXRIRIX.Common.Utils;

namespace Device.Webex
{
    /// <summary>
    /// Device that the framework finds through this attribute. It reaches every Webex operation
    /// through Client, so features must only be used between InnerLoad and InnerUnload.
    /// </summary>
    [DeviceDescription("Webex", DeviceType = DeviceType.Webex)]
    public class WebexDevice : DeviceBase, IDisposable
    {
        #region Client
        /// <summary>
        /// Null before InnerLoad and again after InnerUnload; each feature calls the server through
        /// this property.
        /// </summary>
        private WebexClient Client { get; set; }
        #endregion

        #region Feature Set
        private readonly WebexPeerFeature _peerFeature;
        private readonly WebexCallHistoryFeature _callHistoryFeature;
        private readonly WebexTelephonyFeature _telephonyFeature;

        /// <summary>
        /// Supports only Peer, CallHistory and Telephony; any other feature type yields null, so
        /// callers must check the result.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.Peer: return _peerFeature;
                case FeatureType.CallHistory: return _callHistoryFeature;
                case FeatureType.Telephony: return _telephonyFeature;
                default: return null;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The features are created eagerly and keep a back-reference to this device, but they do
        /// not touch Client until the device is loaded.
        /// </summary>
        public WebexDevice()
            : base(DeviceType.Webex)
        {
            // Create our class feature objects
            _peerFeature = new WebexPeerFeature(this);
            _callHistoryFeature = new WebexCallHistoryFeature(this);
            _telephonyFeature = new WebexTelephonyFeature(this);
        }
        #endregion

        #region Init/Shutdown
        /// <summary>
        /// The API base URL comes from branding and falls back to the public Webex endpoint. The
        /// owner contact is built from the configured external number and name, and the load result
        /// is null.
        /// </summary>
        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            // Initialize the Webex services.
            this.Client = new WebexClient(new WebexTokenService(), Branding.Current.TryGetStringOrDefault("WebexApiUrlString", "https://webexapis.com"));

            // Update owner's info.
            this.OwnerContactExt = this.CreateContact(new ContactInfo(cfg.ExternalTel, cfg.OwnerName));

            // Nothing to configure.
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Disposes the client and clears the reference, so any feature call made after unloading
        /// fails instead of using a disposed client.
        /// </summary>
        protected override Task InnerUnload(bool reset)
        {
            this.Client?.Dispose();
            this.Client = null;

            // Cleanup complete
            return System.Threading.Tasks.Task.CompletedTask;
        }
        #endregion

        #region Keep-alive Handling
        /// <summary>
        /// Each pass fetches the call list and, when the throttle allows, presence. One failed pass
        /// leaves the device not ready until a later pass succeeds.
        /// </summary>
        protected override async Task KeepAliveProc(KeepAliveState arg)
        {
            arg.NextIterationDelay = 1000;

            try
            {
                // Only the first pass seeds my availability and starts the peer throttle clock.
                // Because of this, the first MonitorPeers call returns early until the configured
                // interval has passed.
                if (arg.IsFirstTime)
                {
                    await _peerFeature.Initialize();
                }

                // Monitor calls and peer availability together
                await Task.WhenAll(
                    _telephonyFeature.MonitorCalls(),
                    _peerFeature.MonitorPeers()
                );

                // Mark ready
                if (!IsReady)
                    ReadyState(true, IXRIRIX.Common.HookState.OnHook);
            }
            catch
            {
                // Mark as not ready before re-throwing
                IsReady = false;
                // The exception is re-thrown so the base keep-alive logic still sees the failure.
                // A later successful pass calls ReadyState again because IsReady is now false.
                throw;
            }
        }
        #endregion

        #region Dispose()
        /// <summary>
        /// Releases the peer feature before the client, so nothing on the peer side is still
        /// holding the client when it is disposed.
        /// </summary>
        public void Dispose()
        {
            // Unlist async events before disposing it.
            _peerFeature?.Dispose();
            this.Client?.Dispose();
        }
        #endregion



        #region Telephony Feature
        /// <summary>
        /// Turns framework call actions into Webex client requests and keeps the CallHub in step
        /// with the server's list of active calls.
        /// </summary>
        private class WebexTelephonyFeature : TelephonyFeature<WebexDevice>
        {
            public WebexTelephonyFeature(WebexDevice device)
                : base(device)
            {
            }

            public override Call CreateCall(CallUpdateInfo info)
            {
                return new WebexCall(this, info);
            }

            /// <summary>
            /// Puts the call in the hub straight away in Dialing state under the server-assigned
            /// id. The next MonitorCalls pass then updates that same entry rather than adding a
            /// second one.
            /// </summary>
            protected override async Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                var dialResult = await Device.Client.Dial(destination.DialString);

                var remoteParty = Device.CreateContact(new ContactInfo(destination.DialString));

                return this.CallHub.UpdateCall(new CallUpdateInfo(dialResult.CallId, CallState.Dialing)
                {
                    Direction     = CallDirection.Outgoing,
                    Called        = remoteParty,
                    Caller        = Device.OwnerContactInt
                }) ;
            }

            public override Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                Device.Client.Pickup(destination.DialString);
                // We cannot create a call now, since we don't know its ID. A later monitoring
                // cycle will see the call and appropriately adjust UI for it.
                return Task.FromResult<Call>(null);
            }

            protected override Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                // Like the other call actions below, this uses the call's HostId as the
                // server-side call identifier.
                return Device.Client.Answer(call.HostId);
            }

            public override Task Hangup(Call call)
            {
                return Device.Client.Hangup(call.HostId);
            }

            public override Task Hold(Call call)
            {
                return Device.Client.Hold(call.HostId);
            }

            protected override Task InnerUnhold(Call call)
            {
                return Device.Client.Resume(call.HostId);
            }

            public override Task Deflect(Call call, PreparedNumber destination)
            {
                return Device.Client.Divert(call.HostId, destination.DialString);
            }

            public override Task SendDigits(Call call, string digits)
            {
                return Device.Client.TransmitDtmf(call.HostId, digits);
            }

            /// <summary>
            /// A blind transfer uses the same Divert request as Deflect, so the two differ only in
            /// the framework method that starts them.
            /// </summary>
            public override Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                return Device.Client.Divert(call.HostId, destination.DialString);
            }

            public override Task<Call> TransferConsult(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                // Consult transfer has no Webex-specific handling and uses the base
                // implementation.
                return base.TransferConsult(call, destination, dialingEndpoint);
            }

            public override Task TransferComplete(Call heldcall, Call call)
            {
                // The held call is passed first and the active call second, which is the order
                // Client.Transfer receives them in.
                return Device.Client.Transfer(heldcall.HostId, call.HostId);
            }

            #region Call Monitoring
            /// <summary>
            /// Case-insensitive, so "Connected" and "connected" map the same way. A remotely held
            /// call is treated as Talking, and any state not listed becomes Unknown in
            /// MonitorCalls.
            /// </summary>
            private static readonly Dictionary<string, CallState> CallStateMap = new Dictionary<string, CallState>(StringComparer.OrdinalIgnoreCase)
            {
                ["alerting"]         = CallState.RingingInbound,
                ["connecting"]       = CallState.Connecting,
                ["connected"]        = CallState.Talking,
                ["held"]             = CallState.OnHold,
                ["disconnected"]     = CallState.Disconnected,
                ["remoteheld"]       = CallState.Talking
            };

            /// <summary>
            /// Reconciles the hub with the server on every keep-alive pass. Each listed call is
            /// created or updated under its Webex id, and then every hub call whose id was not seen
            /// is removed.
            /// </summary>
            public async Task MonitorCalls()
            {
                ListOfCallsDto calls = await Device.Client.GetCalls();

                HashSet<string> seen = new HashSet<string>();

                // If the server returns no items, seen stays empty and the hub is reconciled
                // against an empty set.
                foreach (var call in calls.Items.ToEnumerableWithNullCheck())
                {
                    var callState = CallStateMap.GetValueOrDefault(call.State, CallState.Unknown);

                    // IMPORTANT:
                    // the "myParty" is always local.
                    // the "otherParty" is remote.
                    var myParty = Device.OwnerContactInt;
                    // Stays null when the server gives no remote party, so caller or called may be
                    // null in the update.
                    Contact otherParty = null;

                    if (call.RemoteParty != null)
                    {
                        var name = call.RemoteParty.Name;
                        // The placeholder name "Unavailable" is blanked so it never shows as a
                        // contact name.
                        if (name == "Unavailable") name = "";
                        otherParty = Device.CreateContact(new ContactInfo(call.RemoteParty.Number, name));
                    }

                    var caller = otherParty;
                    var called = myParty;

                    // Both "originator" and "clickToDial" mean the owner started the call. When
                    // isInComingCall is true, the call is recorded as Outgoing with the owner as
                    // caller; when it is false, it is recorded as Incoming with the remote party
                    // as caller.
                    bool isInComingCall = call.Personality == "originator" || call.Personality == "clickToDial";

                    if (isInComingCall)
                    {
                        // the otherParty is the called party.
                        // the myParty is the caller.
                        caller = myParty;
                        called = otherParty;
                        // For a call the owner started, "alerting" means the far end is ringing.
                        // For example, state "alerting" with personality "originator" is reported
                        // as Dialing and Outgoing, not as RingingInbound.
                        if (callState == CallState.RingingInbound)
                        {
                            callState = CallState.Dialing;
                        }
                    }

                    // Create / Update the call in CallHub. 
                    var updateInfo = new CallUpdateInfo(call.Id, callState)
                    {
                        Direction = isInComingCall ? CallDirection.Outgoing : CallDirection.Incoming,
                        Caller = caller,
                        Called = called
                    };

                    // The hub keys calls by id, so repeated passes update one entry per Webex
                    // call.
                    this.CallHub.UpdateCall(updateInfo);

                    // Track seen call
                    seen.Add(call.Id);
                }

                // Remove calls that no longer exist
                this.CallHub.RemoveCallsExcept(seen);
            }
            #endregion

        }
        #endregion


        #region Peer Feature
        /// <summary>
        /// Handles presence and directory lookups. Its peer details cache is shared by search,
        /// monitoring and profile fetches.
        /// </summary>
        private class WebexPeerFeature : PeerFeature<WebexDevice>
        {
            /// <summary>
            /// Marks peer ids created by SearchPeers. GetDetailsByPeer strips the prefix to query
            /// by Webex person id.
            /// </summary>
            private const string WebexIdPrefix = "webex-id:";
            /// <summary>
            /// Maps peer id to person details. It is concurrent because MonitorPeers fetches
            /// details for all monitored peers in parallel.
            /// </summary>
            private readonly ConcurrentDictionary<string, ListOfPeopleDto.ItemDto> _peerInfos = new ConcurrentDictionary<string, ListOfPeopleDto.ItemDto>();

            /// <summary>
            /// Last availability reported for the owner; it is compared on each monitor pass so
            /// change events fire only on real changes.
            /// </summary>
            private AvailabilityPair _myAvailability;
            /// <summary>
            /// UTC time of the last completed monitor pass, used for throttling.
            /// </summary>
            private DateTime         _lastMonitored;

            private static readonly Dictionary<string, Availability> StatusToAvailabilityMap;

            static WebexPeerFeature()
            {
                // Lookups ignore case, so a status such as "donotdisturb" still matches
                // "DoNotDisturb".
                StatusToAvailabilityMap = new Dictionary<string, Availability>(StringComparer.OrdinalIgnoreCase)
                {
                    ["active"] = Availability.Available,
                    ["call"] = Availability.InACall,
                    ["meeting"] = Availability.InAMeeting,
                    ["presenter"] = Availability.Presenting,
                    ["DoNotDisturb"] = Availability.DoNotDisturb,
                    ["inactive"] = Availability.Inactive,
                    ["OutOfOffice"] = Availability.OutOfOffice,
                    ["pending"] = Availability.InvalidOrBlocked,
                    ["unknown"] = Availability.Unknown,
                };
            }

            public WebexPeerFeature(WebexDevice parent)
                :   base(parent)
            {

            }

            /// <summary>
            /// Maps the owner's Webex status. A status with no entry in the map falls back to the
            /// base result.
            /// </summary>
            public override async Task<AvailabilityPair> FetchMyAvailability()
            {
                var me = await Device.Client.GetMe();

                if (StatusToAvailabilityMap.TryGetValue(me.Status, out var availability))
                {
                    return new AvailabilityPair(availability);
                }
                return await base.FetchMyAvailability(); // returns unknown
            }

            /// <summary>
            /// Monitoring is the only capability advertised, and a new array is built on each read.
            /// </summary>
            public override PeerFeatureCap[] Caps
            {
                get
                {
                    return new[]
                    {
                        PeerFeatureCap.Monitoring
                    };
                }
            }
            #region Utils


            /// <summary>
            /// Read from branding once per feature instance, with 1 passed to ToSafe as the
            /// fallback.
            /// </summary>
            private Lazy<int> PeerMonitorIntervalSeconds { get; } = new Lazy<int>(() => Branding.Current.GetString("WebexPeerMonitorIntervalSecondsInteger").ToSafe(1));


            /// <summary>
            /// Resolves a peer in this order: prefixed Webex id first, then email, then display
            /// name. A lookup that finds nothing returns null and leaves any earlier cache entry
            /// untouched; a hit overwrites the cache.
            /// </summary>
            private async Task<ListOfPeopleDto.ItemDto> GetDetailsByPeer(Peer peer, bool force = true)
            {
                ListOfPeopleDto.ItemDto dto = null;

                // The cache is used only when force is false. The default of true always goes to
                // the server.
                if (!force && _peerInfos.TryGetValue(peer.Id, out var cachedDto) && cachedDto != null)
                {
                    return cachedDto;
                }

                // For example, "webex-id:abc" is resolved with GetPeopleById("abc").
                if (peer.Id.StartsWith(WebexIdPrefix))
                {
                    var id = peer.Id.StripPrefix(WebexIdPrefix, StringComparison.OrdinalIgnoreCase);

                    dto = await Device.Client.GetPeopleById(id);
                }
                else if (peer.EmailAddress.IsEmailString())
                {
                    // Only the first person matching the email is used.
                    dto = (await Device.Client.GetPeople(peer.EmailAddress)).Items.ToEnumerableWithNullCheck().FirstOrDefault();
                }
                else if (peer.Contact?.DisplayName.IsNullOrEmpty() == false)
                {
                    // Name lookup is the last resort and also takes only the first match.
                    dto = (await Device.Client.GetPeople(displayName: peer.Contact.DisplayName)).Items.ToEnumerableWithNullCheck().FirstOrDefault();
                }

                // Return null?
                if (dto == null) { return null; }

                // Update peer info and return.
                _peerInfos[peer.Id] = dto;
                return dto;
            }

            #endregion

            #region Monitor / Unmonitor
            /// <summary>
            /// Updates the owner's availability and then every monitored peer, at most once per
            /// configured interval.
            /// </summary>
            public async Task MonitorPeers()
            {
                // throttle our calls to the Webex server.
                if ((DateTime.UtcNow - _lastMonitored).TotalSeconds < PeerMonitorIntervalSeconds.Value)
                {
                    return;
                }

                // 1. Update caller availability
                var avail = await FetchMyAvailability();
                // The event is raised only when the value differs from the one stored last time.
                if (!avail.Equals(_myAvailability))
                {
                    _myAvailability = avail;
                    OnMyAvailabilityChanged(avail);
                }

                // 2. Update monitored peers
                await TaskUtils.SilentWhenAll(GetMonitoredPeers(false).Select(async s =>
                {
                    // IMPORTANT: let's FORCE webex because webex presence expires after a period of inactivity.
                    //            so here we always get the peer details from Webex aggressively to keep the presence fresh and not stale.
                    var dto = await GetDetailsByPeer(s.ToPeer(this), true);
                    // A peer that cannot be resolved keeps its previous availability.
                    if (dto == null)
                    {
                        return;
                    }

                    // Unmapped statuses leave the peer's stored availability unchanged.
                    if (StatusToAvailabilityMap.TryGetValue(dto.Status, out var availability))
                    {
                        s.Info.UpdateFrom(DictionaryUtils.CreateDictionaryAndAdd("Availability", new AvailabilityPair(availability)));
                    }
                }));

                // This is set only after both steps finish. If an earlier await throws, the next
                // keep-alive pass tries again without waiting for the interval.
                _lastMonitored = DateTime.UtcNow;
            }

            /// <summary>
            /// A peer is accepted for monitoring only if a forced lookup resolves it, and that
            /// lookup also fills the cache.
            /// </summary>
            protected override async Task<MonitorResult> InnerMonitorPeer(Peer peer)
            {
                // Return valid if we get details by peer (or non-null for short)
                return await GetDetailsByPeer(peer) == null ? MonitorResult.Invalid : MonitorResult.Valid;
            }

            /// <summary>
            /// No server-side subscription exists, so there is nothing to release. MonitorPeers
            /// polls whatever the base reports as monitored.
            /// </summary>
            protected override Task InnerUnmonitorPeer(Peer peer)
            {
                return Task.CompletedTask;
            }
            #endregion

            #region Search etc.
            /// <summary>
            /// Uses the email and only the first name from the parameters. Each result is cached
            /// under its prefixed id, so a later non-forced lookup of that peer needs no request.
            /// </summary>
            public override async Task<Peer[]> SearchPeers(SearchParameters p)
            {
                // Webex apparently only supports one display name per search.
                var firstDisplayName = p.Names.FirstOrDefault();

                var result = await Device.Client.GetPeople(p.EmailAddress, firstDisplayName);

                return result.Items.Select(s =>
                    {
                        // Only the first phone number and the first email are kept for the
                        // contact.
                        var phoneNumber = s.PhoneNumbers.ToEnumerableWithNullCheck().Select(f => f.Value).FirstOrDefault();
                        var email = s.Emails.ToEnumerableWithNullCheck().FirstOrDefault();

                        var contact = Device.CreateContact(new ContactInfo(phoneNumber, s.DisplayName, null)
                        {
                            FirstName = s.FirstName,
                            LastName = s.LastName,
                            InternalInfo = new ContactInfo.InternalContactInfo()
                            {
                                Email = email
                            }
                        });

                        var id = $"{WebexIdPrefix}{s.Id}";
                        _peerInfos[id] = s;

                        return new Peer(this, id, contact, avatarURI: null, emailAddress: email);
                    })
                    .ToArray();
            }

            /// <summary>
            /// Listing all peers is not offered; throwing with zero sizes steers callers to
            /// SearchPeers.
            /// </summary>
            public override Task<Peer[]> FetchPeers()
            {
                // This is just a stub function. For Webex, we should be using SearchPeers() only.
                throw new MaximumPeerFetchSizeExceededException(0, 0);
            }

            public override Task<Peer> FetchPeerById(string id)
            {
                // We CAN implement this, but we don't have to. If we do, we can change the icon "Search" in the phone with Android-like "Browse" icon.
                throw new NotSupportedException();
            }

            /// <summary>
            /// Uses cached details when available, so profiles of peers found by search cost only
            /// the avatar download. It returns null when the peer cannot be resolved.
            /// </summary>
            public override async Task<PeerProfile> FetchPeerProfile(Peer peer)
            {
                var dto = await GetDetailsByPeer(peer, force: false);
                if (dto == null) return null;

                var avatarUri = dto.Avatar;

                byte[] photo = null;
                if (!avatarUri.IsNullOrEmpty())
                {
                    photo = await Device.Client.DownloadAvatar(avatarUri);
                }

                // Photo is null when there is no avatar URL or the download returned null.
                return new PeerProfile
                {
                    Fullname = dto.DisplayName,
                    Nickname = dto.NickName,
                    Photo = photo.IfNull<byte[], RawImage>(
                        whenNull: () => null,
                        whenNotNull: bytes => new RawImage(bytes) // wrap in RawImage object
                    )
                };
            }

            /// <summary>
            /// Always fetches the owner fresh and downloads the avatar only when a URL is present.
            /// </summary>
            public override async Task<PeerProfile> FetchMyProfile()
            {
                var me = await Device.Client.GetMe();
                RawImage avatar = null;

                if (!me.Avatar.IsNullOrEmpty())
                {
                    avatar = new RawImage(await Device.Client.DownloadAvatar(me.Avatar));
                }

                return new PeerProfile
                {
                    Fullname = me.DisplayName,
                    Nickname = me.NickName,
                    Photo = avatar
                };
            }

            /// <summary>
            /// Called from the first keep-alive pass. It sets the availability baseline without
            /// raising a change event, and it starts the throttle interval.
            /// </summary>
            public async Task Initialize()
            {
                _myAvailability = await FetchMyAvailability();

                _lastMonitored  = DateTime.UtcNow;
            }
            #endregion
        }
        #endregion


        #region Call History Feature
        /// <summary>
        /// Builds history entries from the Webex call history, assigning caller and called by entry
        /// type.
        /// </summary>
        private class WebexCallHistoryFeature : CallHistoryFeature<WebexDevice>
        {
            public WebexCallHistoryFeature(WebexDevice device)
                :   base (device)
            {
            }

            /// <summary>
            /// An entry of type "placed" is outgoing with the owner as caller. Every other type is
            /// incoming with the owner as called, and it counts as answered unless its type is
            /// "missed".
            /// </summary>
            public override async Task<CallHistoryItem[]> FetchCallHistory()
            {
                var result = await Device.Client.GetCallHistory();

                return result.Items.ToEnumerableWithNullCheck()
                    .Select(s =>
                    {
                        Contact called;
                        Contact caller;

                        // These defaults apply to placed calls: outgoing and answered.
                        CallDirection direction = CallDirection.Outgoing;
                        bool isAnswered = true;

                        var name = s.Name;
                        // The "Unavailable" placeholder is blanked here, just as in MonitorCalls.
                        if (name == "Unavailable") name = "";

                        // let's create the contacts.
                        if (s.Type == "placed")
                        {
                            caller = Device.OwnerContactInt;
                            called = Device.CreateContact(new ContactInfo(s.Number, name));
                        }
                        else
                        {
                            caller = Device.CreateContact(new ContactInfo(s.Number, name));
                            called = Device.OwnerContactInt;
                            direction = CallDirection.Incoming;
                            isAnswered = s.Type != "missed";
                        }

                        // The entry's key is the text form of its timestamp, and its start time is
                        // that same instant converted to UTC.
                        return new CallHistoryItem(s.Time.ToString())
                        {
                            StartTimeUtc = s.Time.UtcDateTime,
                            CalledContact = called,
                            CallerContact = caller,
                            Direction = direction,
                            IsAnswered = isAnswered
                        };
                    })
                    .ToArray();
            }
        }
        #endregion
    }
}
