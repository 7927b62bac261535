/*
 * Provides the abstract base for devices that talk to an XSI telephony server. It keeps a registry
 * of server event subscriptions and sends each incoming event to one of two places: the agent
 * (call center) feature, or the call hub of the user's own line or of a monitored peer. Along the
 * way it turns XSI call data into CallUpdateInfo records. Nested feature classes handle agent
 * state and call center membership, profile settings, call history, calls and peer monitoring. The
 * peer feature runs a background loop that subscribes each host to the advanced-call package and
 * then, when no request is waiting, adds optional packages. Subclasses supply the server transport
 * through the abstract methods, and OnSubscription only acts on subscription ids already
 * registered in SubscriptionManager.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Device.Xsi.Client;
using Device.Xsi.Client.EventArgs;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Exceptions;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Utils;
using IXRIRIX.Common.Contacts;
using AgentState = IXRIRIX.Common.AgentState;
using CallState = IXRIRIX.Common.CallState;
using Call = IXRIRIX.Common.Device.Call;
using CallCenter = IXRIRIX.Common.Device.CallCenter;

namespace Device.Xsi
{
    /// <summary>
    /// Base class shared by concrete XSI devices. Static agent-state tables are built once for all
    /// instances, while each instance owns its subscription registry and its profile settings
    /// feature. Subclasses implement the transport methods, and the nested abstract features call
    /// back into them through Device.
    /// </summary>
    public abstract class XsiDevice : DeviceBase
    {
        /// <summary>
        /// Registry of live server subscriptions. The device and every nested feature share it.
        /// Items are found by subscription id when events arrive, and by host id when a peer or
        /// call center stops being monitored. Items are aged for refresh in UpdateSubscriptions.
        /// </summary>
        protected readonly XsiSubscriptionManager SubscriptionManager = new XsiSubscriptionManager();

        #region Subscriptions

        /// <summary>
        /// Dial prefix that ProcessCall strips from the remote number of outgoing calls, so a
        /// picked-up call shows the number it picked up.
        /// </summary>
        private const string PickupCode = "*97";

        /// <summary>
        /// Subscription lifetime shared with subclasses. UpdateSubscriptions refreshes items once
        /// they reach SubscriptionCheckAfter, before this lifetime runs out.
        /// </summary>
        protected const int SubscriptionExpiresIn = 3600;

        /// <summary>
        /// Age threshold compared against SubscriptionItem.SecondsSinceCreated when choosing which
        /// subscriptions to refresh.
        /// </summary>
        private const int SubscriptionCheckAfter = 3000;

        /// <summary>
        /// Optional packages queued for the user's own line after its advanced-call subscription
        /// succeeds. The constructor fills this and it is never reassigned.
        /// </summary>
        private readonly EventPackage[] _selfSubscription;

        /// <summary>
        /// Optional packages queued for each monitored peer after its advanced-call subscription
        /// succeeds.
        /// </summary>
        private readonly EventPackage[] _peerSubscription;

        #endregion

        #region Static

        /// <summary>
        /// Packages subscribed for each monitored call center in InnerMonitor. HasJoined is
        /// announced only when every one of them was newly subscribed.
        /// </summary>
        private static readonly EventPackage[] Monitoring;

        /// <summary>
        /// Single table of supported agent states. Both lookup maps and SupportedAgentStates are
        /// built from it, so adding a state here makes it usable in every direction.
        /// </summary>
        private static readonly XsiAgentStateInfo[] AgentStatesStore;

        /// <summary>
        /// Looks up the XSI state info for an application agent state. ChangeState indexes it
        /// directly.
        /// </summary>
        private static readonly Dictionary<AgentState, XsiAgentStateInfo> AgentStateToXsiAgentStateInfoMap;

        /// <summary>
        /// Converts the server's agent state into the application state. It is used both for the
        /// initial state in Initialize and for later AgentStateEvent updates.
        /// </summary>
        private static readonly Dictionary<Client.AgentState, AgentState> XsiAgentStateMap;

        /// <summary>
        /// AgentStatesStore is assigned before the two maps because both are projected from it.
        /// Reversing the order would call ToDictionary on null.
        /// </summary>
        static XsiDevice()
        {
            Monitoring = new[]
            {
                EventPackage.CallCenterMonitoring,
                EventPackage.CallCenterQueue
            };

            AgentStatesStore = new[]
            {
                new XsiAgentStateInfo(Client.AgentState.Available, AgentState.Available),
                new XsiAgentStateInfo(Client.AgentState.Unavailable, AgentState.Unavailable, "Unavailable"),
                new XsiAgentStateInfo(Client.AgentState.WrapUp, AgentState.WrapUp, "Wrap-up"),
                new XsiAgentStateInfo(Client.AgentState.SignOut, AgentState.SignOut, "Signed out")
            };

            // Each map needs one entry per state in AgentStatesStore. A duplicate client or XSI
            // state would make ToDictionary throw in the static constructor.
            AgentStateToXsiAgentStateInfoMap = AgentStatesStore.ToDictionary(d => d.State);
            XsiAgentStateMap = AgentStatesStore.ToDictionary(d => d.XsiState, d => d.State);
        }

        #endregion

        #region Features

        private readonly XsiProfileSettingsFeature _xsiProfileSettingsFeature;

        #endregion

        /// <summary>
        /// Picks which optional packages follow the advanced-call subscription, and creates the
        /// profile settings feature that GetFeature hands out.
        /// </summary>
        protected XsiDevice(DeviceType type)
            : base(type)
        {
            // Desktop only. On mobile both optional-subscription lists stay empty, so only the
            // advanced-call package is ever subscribed.
            if (!IXRIRIX.Common.Platform.Platform.Current.IsMobile())
            {
                var tmp = new List<EventPackage>();
                tmp.AddRange(new[]
                {
                    EventPackage.DoNotDisturb,
                    EventPackage.CallForwardingAlways,
                    EventPackage.VoiceMailMessageSummary
                });

                // The agent package is added for the user's own line only, and only when call
                // center support is enabled.
                if (UcEnvironment.IsCallCenterEnabled)
                    tmp.Add(EventPackage.CallCenterAgent);

                _selfSubscription = tmp.ToArray();
                // Peers get do-not-disturb only, so a peer's call hub can show IsDnd. Forwarding,
                // voicemail and agent events stay limited to the user's own line.
                _peerSubscription = new[]
                {
                    EventPackage.DoNotDisturb,
                }.ToArray();
            }
            else
            {
                // Empty arrays rather than null, so the optional-subscription foreach in the peer
                // loop needs no null check on mobile.
                _selfSubscription = new EventPackage[0];
                _peerSubscription = new EventPackage[0];
            }

            _xsiProfileSettingsFeature = new XsiProfileSettingsFeature(this);
        }

        /// <summary>
        /// ProfileSettings is served by this class's own feature instance. Every other feature type
        /// is resolved by DeviceBase.
        /// </summary>
        public override IFeature GetFeature(FeatureType type)
        {
            switch (type)
            {
                case FeatureType.ProfileSettings:
                    return _xsiProfileSettingsFeature;

                default:
                    return base.GetFeature(type);
            }
        }

        /// <summary>
        /// Set from the profile in UpdateOwnerContactFromProfile. PeerCacheKey is built from it, so
        /// peer lists cached under one directory mode are kept apart from those of another.
        /// </summary>
        protected DirectoryMode DirectoryMode { get; private set; }

        /// <summary>
        /// Used by the peer loop for static peers in a large directory, to take a one-time snapshot
        /// of a host's current calls instead of subscribing.
        /// </summary>
        protected abstract Task<Calls> GetCalls(string userId);

        /// <summary>
        /// Subscriptions are cleared first, while the connection is still up. The connection is
        /// dropped even if clearing throws.
        /// </summary>
        protected override async Task InnerUnload(bool reset)
        {
            try
            {
                await ClearAllSubscriptions();
            }
            finally
            {
                await DropConnection(HookState.Disconnected);
            }
        }

        /// <summary>
        /// Overwrites the stored login password preference with an empty encrypted value.
        /// </summary>
        protected void ErasePassword()
        {
            Preferences.Default.SetEncryptedString("Login.Password", string.Empty);
        }

        /// <summary>
        /// Callers treat a true result as the server accepting the request, and only then change
        /// local state. Each request sets the matching ...Specified flags to mark which fields it
        /// carries.
        /// </summary>
        protected abstract Task<bool> CallCenterRequest(Client.CallCenter cc);

        /// <summary>
        /// Item1 is the validity flag and Item2 the created subscription, which is null when
        /// nothing was created. The peer loop turns these into Detached, Invalid or Valid.
        /// </summary>
        protected abstract Task<Tuple<bool, Subscription>> SubscribeUser(string hostId, EventPackage ep, bool isSelf);

        /// <summary>
        /// Removes one registered subscription on the server. Callers unregister the item from
        /// SubscriptionManager themselves, even when this throws.
        /// </summary>
        protected abstract Task UnsubscribeUser(XsiSubscriptionManager.SubscriptionItem item);

        /// <summary>
        /// The four service methods below are what the profile settings maps reach through
        /// XsiProfileSettingsFeature. There, names and payload types come from each map entry.
        /// </summary>
        protected abstract Task<object> FetchService(string name, Type responseType);

        protected abstract Task UpdateService(string name, object payload);

        protected abstract Task AddService(string xsiName, object payload);

        protected abstract Task DeleteService(string xsiName);

        /// <summary>
        /// Called first in InnerUnload, while the connection is still up.
        /// </summary>
        protected abstract Task ClearAllSubscriptions();

        /// <summary>
        /// Marks the device not ready and pushes the given hook state to the telephony feature.
        /// Overrides can tear down their transport and still call this for the shared state.
        /// </summary>
        protected virtual Task DropConnection(HookState hookState)
        {
            IsReady = false;
            this.TelephonyFeature().HookState = hookState;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Must run before call history is built, because FetchCallHistory passes OwnerContactInt
        /// as the owner of every entry. The internal contact carries email and department, and the
        /// external one only number and name.
        /// </summary>
        protected void UpdateOwnerContactFromProfile(Profile profile, XsiStartupInfo info)
        {
            DirectoryMode = profile.DirectoryMode;

            OwnerContactInt = CreateContact(new ContactInfo(
                info.InternalTel,
                info.OwnerName,
                null,
                new ContactInfo.InternalContactInfo
                {
                    Email = info.Info.Email,
                    Department = info.Info.Department
                }));

            OwnerContactExt = CreateContact(new ContactInfo(
                info.ExternalTel,
                info.OwnerName,
                null));
        }

        /// <summary>
        /// Returns true when the event belongs to the call center, or is a bare ACD subscription
        /// notice with nothing to apply, so the caller stops there. Returns false when no agent
        /// feature exists.
        /// </summary>
        private bool HandleAcdEvent(XsiSubscriptionManager.SubscriptionItem item, SubscriptionEvent e)
        {
            Logger.Debug("Call center event: " + e.subscriptionId);

            // Without an agent feature the method returns false, so even call center event types
            // fall through to the call hub switch in OnSubscription.
            var acdFeature = this.AgentFeature().Cast<IXsiAgentFeature>();
            if (acdFeature == null)
                return false;

            var ed = e.eventData;
            switch (ed)
            {
                case ACDAgentJoinUpdateEvent aauce:
                    acdFeature.HandleJoinEvent(aauce);
                    return true;
                case CallCenterMonitoringEvent ccme:
                    acdFeature.HandleCallCenterMonitoringEvent(item.HostId, ccme);
                    return true;
                case AgentStateEvent ase:
                    acdFeature.HandleAgentStateEvent(ase);
                    return true;

                // A bare subscription notice is consumed here so it does not reach the call hub
                // handling.
                case ACDSubscriptionEvent _:
                    return true;
            }

            // Any other event type returns false, and OnSubscription goes on to route it to a call
            // hub.
            return false;
        }

        /// <summary>
        /// Entry point for every server event. The order is: resolve the subscription item by id,
        /// offer the event to the call center handler, then choose the call hub of the own line or
        /// of the peer, and finally dispatch by event type.
        /// </summary>
        protected void OnSubscription(object sender, SubscriptionEventEventArgs e)
        {
            Logger.Trace($"e: {e}");

            // Taken before the lookup so the type switch below works on the same payload the ACD
            // handler saw.
            var ed = e.Event.eventData;

            // Events are matched to subscriptions by subscription id. Events for ids the manager
            // does not know are logged and ignored.
            var item = SubscriptionManager.GetItemById(e.Event.subscriptionId);

            if (item == null)
            {
                Logger.Debug("Strange subscription arrived: " + e.Event.subscriptionId);
                return;
            }

            if (HandleAcdEvent(item, e.Event))
                return;

            // Self events go to the telephony feature's hub. Peer events go to the hub of the
            // monitored peer whose id equals the subscription's host id.
            CallHub callHub;
            if (item.IsSelf)
                callHub = this.TelephonyFeature().Cast<IXsiTelephonyFeature>().CallHub;
            else
            {
                // Peer events are dropped once the peer is no longer monitored or has no call hub.
                var peer = (XsiMonitoredPeer) this.PeerFeature().GetMonitoredPeerById(item.HostId);
                // The cast relies on monitored peers being XsiMonitoredPeer instances, as
                // XsiPeerFeature.CreateMonitoredPeer creates them.
                if (peer?.CallHub == null)
                    return;
                callHub = peer.CallHub;
            }

            // The specific call event cases come before CallEvent, so any of them that derive from
            // CallEvent reach their own handler instead of the generic one. Unmatched payloads are
            // ignored.
            switch (ed)
            {
                case DoNotDisturbEvent dnd:
                    // A DND event with no info block turns DND off.
                    callHub.IsDnd = dnd.info?.active ?? false;
                    break;

                case CallSubscriptionEvent cse:

                    // Hook state is inferred from events for peers only. The user's own hook state
                    // is set elsewhere, for example in DropConnection.
                    if (!item.IsSelf)
                        callHub.HookState = cse.hookStatus == hookStatus.OnHook ? HookState.Idle : HookState.Busy;

                    OnCallSubscriptionEvent(cse, callHub);
                    break;

                case CallRedirectedEvent cre:
                    OnCallRedirectedEvent(cre, callHub);
                    break;

                case CallEvent evt:
                    OnCallEvent(evt, callHub);
                    break;

                case ConferenceEvent ce:
                    OnConferenceEvent(ce, callHub);
                    break;

                case AgentDispositionCodeAddedEvent adcae:
                    HandleAgentDispositionCodeAddedEvent(adcae, callHub);
                    break;
            }
        }

        /// <summary>
        /// Adds the disposition code to an existing call. The update carries only the outcome, with
        /// the state given as Unknown.
        /// </summary>
        private void HandleAgentDispositionCodeAddedEvent(AgentDispositionCodeAddedEvent e, CallHub callHub)
        {
            Logger.Trace($"{nameof(e)}: {e}, {nameof(callHub)}: {callHub}");
            callHub.UpdateCall(new CallUpdateInfo(e.callId, CallState.Unknown) {Outcome = e.dispositionCode},
                true);
        }

        /// <summary>
        /// Started and updated conferences both mark each participant call as Conference. A release
        /// removes each participant call from the hub.
        /// </summary>
        private void OnConferenceEvent(ConferenceEvent conferenceEvent, CallHub callHub)
        {
            Logger.Trace($"{nameof(conferenceEvent)}: {conferenceEvent}, {nameof(callHub)}: {callHub}");
            // A conference with no participant list changes nothing.
            var participants = conferenceEvent.conference.conferenceParticipantList;

            if (participants == null)
                return;

            if (conferenceEvent is ConferenceStartedEvent)
            {
                foreach (var conferenceParticipant in participants)
                {
                    callHub.UpdateCall(new CallUpdateInfo(conferenceParticipant.callId)
                        {State = CallState.Conference}, true);
                }
            }
            else if (conferenceEvent is ConferenceUpdatedEvent)
            {
                foreach (var conferenceParticipant in participants)
                {
                    callHub.UpdateCall(new CallUpdateInfo(conferenceParticipant.callId)
                        {State = CallState.Conference}, true);
                }
            }
            else if (conferenceEvent is ConferenceReleasedEvent)
            {
                foreach (var conferenceParticipant in participants)
                {
                    callHub.RemoveCallByHostId(conferenceParticipant.callId, true);
                }
            }
        }

        /// <summary>
        /// States that map to Ended remove the call by its host id. Any other state, including
        /// Unknown, is passed to ProcessCall as a full update.
        /// </summary>
        private void OnCallEvent(CallEvent callEvent, CallHub callHub)
        {
            Logger.Trace($"{nameof(callEvent)}: {callEvent}, {nameof(callHub)}: {callHub}");
            var call = callEvent.call;
            var callState = GetCallState(callEvent);

            if (callState == CallState.Ended)
            {
                callHub.RemoveCallByHostId(call.callId, true);
                return;
            }

            ProcessCall(callHub, call, callState);
        }

        /// <summary>
        /// Calls named in a redirect have left this line, so they are removed from this hub rather
        /// than updated.
        /// </summary>
        private void OnCallRedirectedEvent(CallRedirectedEvent callRedirectedEvent, CallHub callHub)
        {
            Logger.Trace($"{nameof(callRedirectedEvent)}: {callRedirectedEvent}");

            if (callRedirectedEvent.calls == null)
                return;

            foreach (var call in callRedirectedEvent.calls)
            {
                callHub.RemoveCallByHostId(call.callId, true);
            }
        }

        /// <summary>
        /// Handles the full call list a subscription event reports. Calls whose state does not map
        /// are skipped one by one, and the rest of the list is still processed.
        /// </summary>
        private void OnCallSubscriptionEvent(CallSubscriptionEvent callSubscriptionEvent, CallHub callHub)
        {
            Logger.Trace($"{nameof(callSubscriptionEvent)}: {callSubscriptionEvent}, {nameof(callHub)}: {callHub}");
            if (callSubscriptionEvent.calls == null)
                return;

            foreach (var call in callSubscriptionEvent.calls)
            {
                // The private overload decides the state, and forces Conference for every call
                // when the event carries a conference.
                if (!GetCallState(call, callSubscriptionEvent, out var callState))
                    continue;

                // A connected call is first posted as Alerting or Initiating with its direction.
                // This lets the hub create the call in a ringing state before it moves to
                // Connected.
                if (callState == CallState.Connected)
                    callHub.UpdateCall(new CallUpdateInfo(call.callId, call.IsIncoming ? CallState.Alerting : CallState.Initiating)
                    {
                        Direction = call.IsIncoming ? CallDirection.Incoming : CallDirection.Outgoing
                    }, true);
                
                ProcessCall(callHub, call, callState);
            }
        }

        /// <summary>
        /// Builds one CallUpdateInfo from an XSI call and posts it to the hub. Example: an outgoing
        /// call to "tel:*972001" with no redirection gives Called = contact "2001", Caller = null
        /// and IsCallerOwner = true. An incoming call redirected by a hunt group gives Caller = the
        /// remote party with its name blanked, and Called = the hunt-group party.
        /// </summary>
        protected void ProcessCall(CallHub callHub, Client.Call call, CallState state)
        {
            Logger.Trace($"{nameof(callHub)}: {callHub} {nameof(call)}: {call}, {nameof(state)}: {state}");
            // Strips the "tel:" scheme. A missing address gives an empty number rather than null.
            var callerNumberFull = call.remoteParty.address?.Value.Replace("tel:", string.Empty) ?? "";
            // The name may still be blanked by the checks below, before any contact is created
            // from it.
            var callerName = call.remoteParty.name;

            // hgNumber stays null only when the call has no redirections. That null is what later
            // sets IsCallerOwner or IsCalledOwner.
            string hgNumber = null;
            string hgName = null;

            // ACD contact and id stay null for calls that carry no call center info.
            Contact acdContact = null;
            string acdUserId = null;

            var isOutgoing = !call.IsIncoming;
            var direction = isOutgoing ? CallDirection.Outgoing : CallDirection.Incoming;

            // For an outgoing call-pickup, the pickup prefix is removed so the remaining digits
            // are the number that was picked up. For example, "*972001" becomes "2001".
            if (isOutgoing && callerNumberFull.StartsWith(PickupCode))
                callerNumberFull = callerNumberFull.Substring(PickupCode.Length);

            // A name equal to the number, or the literal "transfer", is blanked so the contact
            // shows the number alone.
            if (callerName == callerNumberFull || callerName.ToSafeString()
                    .Equals("transfer", StringComparison.InvariantCulture))
                callerName = "";

            if (call.redirections != null)
            {
                // Only the first redirection is used. That party becomes the hunt-group contact,
                // and for hunt-group redirects the caller name is cleared.
                if (call.redirections[0].reason.ToSafeString()
                    .Equals("hunt-group", StringComparison.InvariantCulture))
                    callerName = "";

                // Falls back to an empty string rather than null, so any redirected call gets a
                // hunt-group contact, even one without a party address.
                hgNumber = call.redirections?[0].party?.address?.Value.Replace("tel:", string.Empty) ?? "";
                hgName = call.redirections?[0].party?.name;
            }

            // Incoming call center info takes precedence. The outgoing info is read only when the
            // incoming block is absent.
            if (call.acdCallInfo != null)
            {
                var acdNumber = call.acdCallInfo?.acdNumber?.Value.Replace("tel:", string.Empty) ?? "";
                var acdName = call.acdCallInfo?.acdName;
                acdContact = CreateContact(new ContactInfo(acdNumber, acdName, null));
                acdUserId = call.acdCallInfo?.acdUserId;
            }
            else if (call.acdOutgoingCallInfo != null)
            {
                var acdNumber = call.acdOutgoingCallInfo?.acdNumber?.Value.Replace("tel:", string.Empty) ?? "";
                var acdName = call.acdOutgoingCallInfo?.acdName;
                acdContact = CreateContact(new ContactInfo(acdNumber, acdName, null));
                acdUserId = call.acdOutgoingCallInfo?.acdUserId;
            }

            // Built after the pickup prefix is stripped and the name is blanked, so the contact
            // shows the cleaned values.
            var callerNumber = CreateContact(new ContactInfo(callerNumberFull, callerName, null));

            var hgNumberAndName = hgNumber == null ? null : CreateContact(new ContactInfo(hgNumber, hgName, null));

            // Stays null for endpoint types not listed below, and for calls with no endpoint.
            string endpointReplace = null;
            switch (call.endpoint)
            {
                case AccessEndpoint ae:
                    // The address of record is used as given, without removing any scheme.
                    endpointReplace = ae.addressOfRecord;
                    break;

                case RemoteOfficeEndpoint _:
                    endpointReplace = "RemoteOffice";
                    break;

                case BroadWorksAnywhereEndpoint bwae:
                    // StripPrefix removes "tel:" only at the start, unlike the Replace calls used
                    // for the other numbers.
                    var toReplace = bwae.address.Value.StripPrefix("tel:");
                    // International "+" numbers are turned into a dial string through the area
                    // provider. Other numbers are kept as given.
                    if (toReplace.StartsWith("+"))
                    {
                        // For example, "+4930123" is passed through the area provider and replaced
                        // by its dial string. The exact digits depend on the area settings.
                        toReplace = AreaProvider.Default.CreateNumber(toReplace).DialString;
                    }

                    endpointReplace = toReplace;
                    break;
            }

            // With no redirection, the owner is the local side of the call. With one, the
            // redirecting party stands in for the owner's side, and neither IsCallerOwner nor
            // IsCalledOwner is set.
            var cui = new CallUpdateInfo(call.callId)
            {
                Direction = direction,
                IsCallerOwner = isOutgoing && hgNumberAndName == null,
                Caller = isOutgoing ? hgNumberAndName : callerNumber,
                IsCalledOwner = !isOutgoing && hgNumberAndName == null,
                Called = isOutgoing ? callerNumber : hgNumberAndName,
                StartTimeUtc = DateTimeUtils.DateTimeFromUnixTimestampMillis(call.startTime),
                State = state,
                AcdGroup = acdContact,
                AcdGroupId = acdUserId,
                EndpointReplace = endpointReplace,
                Data = new XsiCall.Data()
                {
                    AllowAnswer = call.allowAnswer != null
                }
            };

            // Data.AllowAnswer is true whenever the server included an allowAnswer element,
            // whatever that element holds.
            callHub.UpdateCall(cui, true);
        }

        /// <summary>
        /// Maps a single call event to an application state. Unmapped event types, and the cases
        /// that return Unknown, still reach ProcessCall through OnCallEvent.
        /// </summary>
        protected CallState GetCallState(CallEvent ed)
        {
            switch (ed)
            {
                // A picked-up call is ended on this hub, because it carries on on the picking
                // side.
                case CallReleasedEvent _:
                case CallPickedUpEvent _:
                    return CallState.Ended;

                case CallBargedInEvent _:
                case CallMonitoredEvent _:
                    return CallState.Conference;

                case CallReceivedEvent _:
                    return CallState.Alerting;

                case CallAnsweredEvent _:
                    return CallState.Connected;

                // A release with normal clearing counts as an ordinary hang-up. Any other cause is
                // reported as Failed.
                case CallReleasingEvent releasingEvent:

                    return releasingEvent.call.releaseCause.internalReleaseCause == IntReqReleaseCauseType.NormalClearing
                        ? CallState.Disconnected
                        : CallState.Failed;

                // Only a call the server reports as Held becomes OnHold. A held event carrying any
                // other call state gives Unknown.
                case CallHeldEvent heldEvent:
                    switch (heldEvent.call.state)
                    {
                        case Client.CallState.Held:
                            return CallState.OnHold;
                    }

                    return CallState.Unknown;

                case CallOriginatedEvent _:
                    return CallState.Initiating;

                // Both park retrieval and ordinary retrieval return the call to Connected.
                case CallParkRetrievedEvent _:
                    return CallState.Connected;

                case CallRetrievedEvent _:
                    return CallState.Connected;

                case CallCollectingEvent _:
                    return CallState.Dialed;

                // An originating call whose state is still Null is in Setup. Otherwise it is
                // treated as Dialed.
                case CallOriginatingEvent originatingEvent:
                    switch (originatingEvent.call.state)
                    {
                        case Client.CallState.Null:
                            return CallState.Setup;
                    }

                    return CallState.Dialed;
                
                // Transfers and forwards produce no new state here. The call keeps its details
                // through ProcessCall, with State set to Unknown.
                case CallTransferredEvent _:
                    return CallState.Unknown;

                case CallForwardedEvent _:
                    return CallState.Unknown;
            }

            return CallState.Unknown;
        }

        /// <summary>
        /// Returns false for call states with no mapping, and the caller then skips that call. Any
        /// conference in the event marks every call as Conference.
        /// </summary>
        private static bool GetCallState(Client.Call call, CallSubscriptionEvent se, out CallState callState)
        {
            // When false is returned, callState holds Ended, and the caller ignores it.
            bool returnValue = true;

            callState = CallState.Ended;
            if (se.conference != null)
            {
                callState = CallState.Conference;
            }
            else switch (call.state)
            {
                // A call with no server state yet counts as Alerting, like a ringing call.
                case Client.CallState.Null:
                    callState = CallState.Alerting;
                    break;
                case Client.CallState.Held:
                    callState = CallState.OnHold;
                    break;
                case Client.CallState.Active:
                // A call held by the remote side is still active from this line's point of view,
                // so it counts as Connected.
                case Client.CallState.RemoteHeld:
                    callState = CallState.Connected;
                    break;
                default:
                    returnValue = false;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Agent feature backed by call center requests. Initialize must run before
        /// FetchCallCenters returns anything. Join state is tracked locally in _actualInfos and
        /// published as HasJoined bundles, while agent state changes arrive through
        /// HandleAgentStateEvent.
        /// </summary>
        protected abstract class XsiAgentFeature<T> : AgentFeature<T>, IXsiAgentFeature where T : XsiDevice
        {
            protected abstract Task<UserAdditionalEnterpriseGroupDetails> GetUser(string userId);

            protected abstract Task<ACDDNIS> GetAcdDnis(string userId);

            protected abstract Task<ACDCallDispostionCodes> GetDispositionCodes(string userId);

            /// <summary>
            /// Last known joined flag per call center id. It is written by InnerJoin and
            /// HandleJoinEvent, and read with GetOrAdd in InnerMonitor, so a cached value wins over
            /// the DTO's available flag.
            /// </summary>
            private readonly ConcurrentDictionary<string, bool> _actualInfos = new ConcurrentDictionary<string, bool>();

            /// <summary>
            /// Null until Initialize runs, and FetchCallCenters returns an empty array while it
            /// stays null.
            /// </summary>
            private Client.CallCenter _callCenterDto;
            private XsiStartupInfo _info;
            private Supervisors _supervisors;

            /// <summary>
            /// Stores the call center DTO, startup info and supervisors. It then sets the outgoing
            /// number, the break reasons and the current agent state from that DTO. Later calls to
            /// FetchCallCenters read the stored values.
            /// </summary>
            internal void Initialize(Client.CallCenter callCenter, XsiStartupInfo info, ACDAgentUnavailableCodes unavailableCodes = null,
                Supervisors supervisors = null)
            {
                _supervisors = supervisors;
                _callCenterDto = callCenter;
                _info = info;

                // The outgoing number is set only when outgoing calls go out as call center and a
                // DNIS is configured.
                if (_callCenterDto.makeOutgoingCallsAsCallCenter && _callCenterDto.outgoingCallDNIS != null)
                {
                    OutgoingNumberId = XsiOutgoingNumber.CreateId(
                        info.FixUserId(_callCenterDto.outgoingCallDNIS.serviceUserId),
                        _callCenterDto.outgoingCallDNIS.name);
                }

                // With no unavailable codes, BreakReasons becomes an empty array rather than null.
                BreakReasons =
                    unavailableCodes?.ToBreakReasons().Cast<BreakReasonInfo>().ToArray() ?? new BreakReasonInfo[0];

                // A state missing from the map falls back to the enum's default value.
                AgentState = new AgentStatePair(XsiDevice.XsiAgentStateMap.GetValueOrDefault(_callCenterDto.agentACDState),
                    _callCenterDto.agentUnavailableCode);
            }

            protected XsiAgentFeature(T p) : base(p)
            {
            }

            public override async Task<CallCenter[]> FetchCallCenters()
            {
                if (_callCenterDto == null)
                {
                    return new CallCenter[0];
                }

                // Each call center's details are fetched in parallel. A failed lookup leaves its
                // part null instead of failing the list. The display name falls back to the
                // service user id.
                return (await Task.WhenAll(_callCenterDto.callCenterList.Select(async s =>
                {
                    // The three lookups for one call center are started together before any is
                    // awaited, so they overlap with each other and with those of the other call
                    // centers.
                    var dcTask = GetDispositionCodes(s.serviceUserId);
                    var dnisTask = GetAcdDnis(s.serviceUserId);
                    var userTask = GetUser(s.serviceUserId);

                    // SilentWhenAll does not throw, so each task's Exception is checked before its
                    // Result is read.
                    await TaskUtils.SilentWhenAll(new Task[]
                    {
                        dcTask,
                        dnisTask,
                        userTask
                    });

                    // A failed user lookup leaves user null, and the name stays the service user
                    // id.
                    var user = userTask.Exception == null ? userTask.Result : null;

                    var name = s.serviceUserId;
                    if (user != null)
                    {
                        // HtmlDecode turns entity-encoded text back into plain characters. For
                        // example, "Smith &amp; Co" becomes "Smith & Co".
                        var firstName = HttpUtility.HtmlDecode(user.firstName);
                        var lastName = HttpUtility.HtmlDecode(user.lastName);

                        name = string.Join(" ", firstName, lastName);
                    }

                    // The success branch reads Result only when there is no exception. The failure
                    // branch logs the exception and yields null.
                    var dispositionCodes = dcTask.Exception.IfNullOrDefault(
                        ex =>
                            dcTask.Result,
                        ex =>
                        {
                            Logger.Exception(ex, nameof(FetchCallCenters));
                            return null;
                        });
                    var acdDnis = dnisTask.Exception.IfNullOrDefault(
                        ex => dnisTask.Result,
                        ex =>
                        {
                            Logger.Exception(ex, nameof(FetchCallCenters));
                            return null;
                        });

                    // Supervisors are matched on serviceUserID. If several call center entries
                    // match, their supervisor lists are concatenated.
                    var supervisorList = _supervisors?
                        .callCenters.Where(w => w.serviceUserID == s.serviceUserId)
                        .SelectMany(z => z.supervisorList).ToArray();

                    if (supervisorList == null)
                        supervisorList = new UserDetailInfo[0];

                    // The id is normalized with FixUserId, while the raw DTO entry s is passed
                    // along unchanged.
                    return new XsiCallCenter(this, _info.FixUserId(s.serviceUserId), name, s, supervisorList, dispositionCodes, acdDnis);
                }))).Where(w => w != null).ToArray();
            }

            /// <summary>
            /// Projects the shared store into a new array on each read.
            /// </summary>
            public override AgentStateInfo[] SupportedAgentStates => XsiDevice.AgentStatesStore.Cast<AgentStateInfo>().ToArray();

            protected override Task InnerUnmonitor(CallCenter callCenter)
            {
                // Assumes an XsiCallCenter. Any other type ends in a NullReferenceException at
                // xsi.Id.
                var xsi = callCenter as XsiCallCenter;

                // All subscription items for the call center are removed in parallel, and the task
                // completes when each one has been handled.
                return Task.WhenAll(Device.SubscriptionManager.GetItemsByHostId(xsi.Id).Select(async s =>
                {
                    try
                    {
                        await Device.UnsubscribeUser(s);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex, nameof(InnerUnmonitor));
                    }
                    finally
                    {
                        // Unregistering runs even when the unsubscribe fails, so the local
                        // registry never keeps an item whose server state is unknown.
                        s.Unregister();
                    }
                }).ToArray());
            }

            /// <summary>
            /// Subscribes the call center to each Monitoring package that is not already registered
            /// for it, in parallel. Each newly created subscription is registered under the call
            /// center id.
            /// </summary>
            protected override async Task InnerMonitor(CallCenter c)
            {
                var xsi = c as XsiCallCenter;

                // The existing items are read once before the parallel subscribes, so packages
                // registered during this call are not seen by the check below.
                var items = Device.SubscriptionManager.GetItemsByHostId(xsi.Id);
                var result = await Task.WhenAll(XsiDevice.Monitoring.Select(async eventPackage =>
                {
                    try
                    {
                        // Packages already subscribed for this call center are skipped. Such a
                        // skip counts as false, so HasJoined is announced only when every package
                        // was newly subscribed.
                        if (items.Any(a => a.EventPackage == eventPackage))
                            return false;

                        var response = await Device.SubscribeUser(xsi.Id, eventPackage, false);

                        if (response.Item2 == null)
                            return false;

                        // Registered with isSelf false, so OnSubscription routes later non-ACD
                        // events for this host to the peer lookup.
                        Device.SubscriptionManager.Register(response.Item2.subscriptionId, eventPackage, xsi.Id, false);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex, nameof(InnerMonitor));
                        return false;
                    }
                }));

                if (result.Any())
                {
                    // The cached join state is preferred. The DTO's available flag is used only
                    // when nothing is cached yet.
                    if (result.All(a => a))
                        RaiseCallCenterInfo(new CallCenterInfoEventArgs(xsi.Id, Bundle.FromDictionary(
                            new Dictionary<string, object>
                            {
                                {
                                    "HasJoined",
                                    _actualInfos.GetOrAdd(xsi.Id, xsi.CallCenterDetailsDto.available)
                                }
                            })));
                }
            }

            /// <summary>
            /// Sends one request that both sets the make-outgoing-as-call-center flag and supplies
            /// or omits the DNIS key. For example, passing null sends makeOutgoingCallsAsCallCenter
            /// = false with no DNIS.
            /// </summary>
            public override async Task SetOutgoingNumber(OutgoingNumber outgoingNumber)
            {
                var xsiOutgoingNumber = outgoingNumber as XsiOutgoingNumber;

                // A null or non-XSI number clears calling as call center. The local id changes
                // only after the server accepts the request.
                var nonEmptyOutgoingNumber = xsiOutgoingNumber != null;

                DNISKey dnisKey = null;
                if (nonEmptyOutgoingNumber)
                {
                    var xsiCC = xsiOutgoingNumber.CallCenter as XsiCallCenter;
                    // The DNIS name goes through FixName, and the service user id is the call
                    // center's normalized Id.
                    dnisKey = new DNISKey
                    {
                        name = XsiOutgoingNumber.FixName(xsiOutgoingNumber.Dto.name),
                        serviceUserId = xsiCC.Id
                    };
                }

                if (await Device.CallCenterRequest(new Client.CallCenter
                {
                    agentUnavailableCodeSpecified = false,
                    makeOutgoingCallsAsCallCenter = nonEmptyOutgoingNumber,
                    makeOutgoingCallsAsCallCenterSpecified = true,

                    outgoingCallDNISSpecified = nonEmptyOutgoingNumber,
                    outgoingCallDNIS = dnisKey
                }))
                {
                    OutgoingNumberId = xsiOutgoingNumber?.Id;
                }
            }

            /// <summary>
            /// Null is the signal for turning off calling as call center.
            /// </summary>
            public override Task SetDefaultOutgoingNumber()
            {
                return SetOutgoingNumber(null);
            }

            public override Task Join(CallCenter callCenter)
            {
                return InnerJoin(callCenter);
            }

            public override Task Unjoin(CallCenter callCenter)
            {
                return InnerJoin(callCenter, false);
            }

            /// <summary>
            /// Sends the availability flag for the single call center. Join sends true and Unjoin
            /// sends false.
            /// </summary>
            private async Task InnerJoin(CallCenter callCenter, bool join = true)
            {
                var xsiCallCenter = callCenter as XsiCallCenter;
                var d = Device;

                if (await d.CallCenterRequest(new Client.CallCenter
                {
                    agentUnavailableCodeSpecified = false,
                    callCenterList = new []
                    {
                        new CallCenterDetails
                        {
                            serviceUserId = xsiCallCenter.Id,
                            available = join,
                            availableSpecified = true
                        }
                    }
                }))
                {
                    // The cache is updated only when the server accepts the join or unjoin, and
                    // HasJoined is raised with that value.
                    _actualInfos[xsiCallCenter.Id] = join;
                    RaiseCallCenterInfo(new CallCenterInfoEventArgs(xsiCallCenter.Id, Bundle.FromDictionary(
                        new Dictionary<string, object>
                        {
                            {"HasJoined", _actualInfos[xsiCallCenter.Id]}
                        })));
                }
            }

            /// <summary>
            /// Looks up the XSI state and, if a break reason id is given, the matching break
            /// reason. It then sends both in one request. For example, Unavailable with reason code
            /// "12" sends agentACDState Unavailable with agentUnavailableCode "12".
            /// </summary>
            public override Task ChangeState(AgentStatePair agentState)
            {
                // Throws KeyNotFoundException for a state outside AgentStatesStore.
                var stateInfo = XsiDevice.AgentStateToXsiAgentStateInfoMap[agentState.AgentState];

                XsiBreakReasonInfo breakReasonInfo = null;
                if (agentState.BreakReasonId != null)
                {
                    // An unknown break reason id throws InvalidOperationException from First.
                    breakReasonInfo = BreakReasons.ToEnumerableWithNullCheck()
                        .Cast<XsiBreakReasonInfo>()
                        .First(f => f.Dto.code == agentState.BreakReasonId);
                }

                // The local AgentState is not changed here. It updates when the server's
                // AgentStateEvent reaches HandleAgentStateEvent.
                return Device.CallCenterRequest(new Client.CallCenter
                {
                    agentACDState = stateInfo.XsiState,
                    agentACDStateSpecified = true,

                    agentUnavailableCode = breakReasonInfo?.Dto.code,
                    agentUnavailableCodeSpecified = breakReasonInfo != null
                });
            }

            /// <summary>
            /// Copies the queue statistics into a bundle keyed by fixed names and raises it for the
            /// call center id taken from the subscription's host.
            /// </summary>
            public void HandleCallCenterMonitoringEvent(string id, CallCenterMonitoringEvent ccme)
            {
                var ccmInfo = ccme.monitoringStatus;

                var callCenterInfoBundle = Bundle.FromDictionary(new Dictionary<string, object>

                {
                    { "AverageHandlingTime", ccmInfo.averageHandlingTime.value },
                    { "AverageSpeedOfAnswer", ccmInfo.averageSpeedOfAnswer.value },
                    { "LongestWaitTime", ccmInfo.longestWaitTime.value },
                    { "ExpectedWaitTime", ccmInfo.expectedWaitTime.value },
                    { "NumAgentsAssigned", ccmInfo.numAgentsAssigned },
                    { "NumAgentsStaffed", ccmInfo.numAgentsStaffed },
                    { "NumStaffedAgentsIdle", ccmInfo.numStaffedAgentsIdle },
                    { "NumStaffedAgentsUnavailable", ccmInfo.numStaffedAgentsUnavailable },
                    { "NumCallsInQueue", ccmInfo.numCallsInQueue.value }
                });
                RaiseCallCenterInfo(new CallCenterInfoEventArgs(id, callCenterInfoBundle));
            }

            /// <summary>
            /// Replaces the agent state pair with the server's state and unavailable code. A state
            /// missing from the map falls back to the enum default.
            /// </summary>
            public void HandleAgentStateEvent(AgentStateEvent ase)
            {
                AgentState = new AgentStatePair(XsiDevice.XsiAgentStateMap.GetValueOrDefault(ase.agentStateInfo.state),
                    ase.agentStateInfo.unavailableCode);
            }

            /// <summary>
            /// Keeps the join cache in step with joins and unjoins made elsewhere, such as on the
            /// server side, and announces the new value.
            /// </summary>
            public void HandleJoinEvent(ACDAgentJoinUpdateEvent aaj)
            {
                var itemHostId = aaj.ccAgentJoinUpdateData.joinInfo.acdUserId;
                // The join info's joined element is present only when the agent has joined, so
                // null means unjoined.
                var hasJoined = aaj.ccAgentJoinUpdateData.joinInfo.joined != null;

                // Written before the event is raised, so a later InnerMonitor reads this value
                // through GetOrAdd.
                _actualInfos[itemHostId] = hasJoined;

                var callCenterInfo = new CallCenterInfoEventArgs(itemHostId, Bundle.FromDictionary(
                    new Dictionary<string, object>
                    {
                        {"HasJoined", hasJoined}
                    }));
                RaiseCallCenterInfo(callCenterInfo);
            }
        }

        /// <summary>
        /// Bridges the profile settings maps to the device. Map callbacks receive this object as
        /// their settings provider and reach the server through the Fetch, Update, Add and Delete
        /// pass-throughs.
        /// </summary>
        private class XsiProfileSettingsFeature : Feature<XsiDevice>, IProfileSettingsFeature,
            XsiProfileSettingsMaps.ISettingsProvider
        {
            public XsiProfileSettingsFeature(XsiDevice p) : base(p)
            {
            }

            public Task<IProfileSetting> FetchSetting(Type settingType)
            {
                // Throws if no map entry exists for the requested setting type.
                return XsiProfileSettingsMaps.SettingsInfos.First(f => f.SettingType == settingType)
                    .FetchingCallback(this);
            }

            /// <summary>
            /// Returns the fetched settings in no fixed order, because they are collected in a
            /// ConcurrentBag from parallel fetches.
            /// </summary>
            public async Task<IProfileSetting[]> FetchSettings()
            {
                var result = new ConcurrentBag<IProfileSetting>();
                // Branding can exclude a setting by its type name, with or without the
                // "ProfileSetting" suffix, ignoring case.
                var ignored = Branding.Xsi.ExcludeCallSettingsStringArray.Value.ToSet(StringComparer.OrdinalIgnoreCase);

                // Fetches run in parallel and failures are swallowed, so settings that fail are
                // simply left out of the result.
                await TaskUtils.SilentWhenAll(XsiProfileSettingsMaps.SettingsInfos
                    .Where(w =>
                    {
                        var n1 = w.SettingType.Name;
                        var n2 = n1.StripSuffix("ProfileSetting",
                            StringComparison.OrdinalIgnoreCase);

                        // For example, a type named FooProfileSetting is skipped when the branding
                        // list holds either "FooProfileSetting" or "foo".
                        return !(ignored.Contains(n1) || ignored.Contains(n2));
                    })
                    .Select(async s =>
                    {
                        var fetchedSetting = await s.FetchingCallback(this);
                        result.Add(fetchedSetting);
                    }));

                return result.ToArray();
            }

            public Task UpdateSetting(IProfileSetting callSetting)
            {
                // Saving is looked up by the setting's runtime type in SettingsMap. Fetching, in
                // contrast, searches SettingsInfos.
                return XsiProfileSettingsMaps.SettingsMap[callSetting.GetType()].SavingCallback(this, callSetting);
            }

            /// <summary>
            /// The four methods below are the ISettingsProvider side, forwarding each map call to
            /// the matching device method.
            /// </summary>
            public Task Delete(string xsiName)
            {
                return Device.DeleteService(xsiName);
            }

            public Task Add(string xsiName, object payload)
            {
                return Device.AddService(xsiName, payload);
            }

            public Task<object> Fetch(string xsiName, Type xsiType)
            {
                return Device.FetchService(xsiName, xsiType);
            }

            public Task Update(string xsiName, object setting)
            {
                return Device.UpdateService(xsiName, setting);
            }
        }

        /// <summary>
        /// Turns the server call logs into CallHistoryItem entries through ToCallHistoryItem. The
        /// owner is Device.OwnerContactInt, and contacts are built through the device.
        /// </summary>
        protected abstract class XsiCallHistoryFeature<T> : Feature<T>, ICallHistoryFeature where T : XsiDevice
        {
            protected abstract Task<CallLogs> InnerFetchCallHistory();

            public async Task<CallHistoryItem[]> FetchCallHistory()
            {
                var cl = await InnerFetchCallHistory();
                // A null log set gives an empty history rather than an error.
                if (cl == null)
                {
                    return new CallHistoryItem[0];
                }
                var result = new List<CallHistoryItem>();

                // Every history contact is created through Device.CreateContact, the same way as
                // call contacts elsewhere in this class.
                Func<string, string, Contact> contactFactory = (tel, displayName) =>
                    Device.CreateContact(new ContactInfo(tel, displayName));
                // Missing entry lists are skipped. The result lists missed, then placed, then
                // received calls, in that order.
                var missed = cl.missed.callLogsEntry?.Select(s =>
                        s.ToCallHistoryItem(CallLogsCollectionType.Missed, Device.OwnerContactInt, contactFactory));
                var placed = cl.placed.callLogsEntry?.Select(s =>
                    s.ToCallHistoryItem(CallLogsCollectionType.Placed, Device.OwnerContactInt, contactFactory));
                var received = cl.received.callLogsEntry?.Select(s =>
                    s.ToCallHistoryItem(CallLogsCollectionType.Received, Device.OwnerContactInt, contactFactory));

                if (missed != null)
                {
                    result.AddRange(missed);
                }

                if (placed != null)
                {
                    result.AddRange(placed);
                }

                if (received != null)
                {
                    result.AddRange(received);
                }

                return result.ToArray();
            }

            private readonly XsiDevice _p;

            protected XsiCallHistoryFeature(T device) : base(device)
            {
                _p = device;
            }
        }

        /// <summary>
        /// Lets OnSubscription reach a telephony feature's call hub without knowing its generic
        /// type.
        /// </summary>
        protected interface IXsiTelephonyFeature
        {
            CallHub CallHub { get; }
        }

        /// <summary>
        /// Telephony feature for XSI devices. It creates XsiCall objects for the hub and exposes
        /// the hub through IXsiTelephonyFeature.
        /// </summary>
        protected abstract class XsiTelephonyFeature<T> : TelephonyFeature<T>, IXsiTelephonyFeature where T : XsiDevice
        {
            protected XsiTelephonyFeature(T device) : base(device)
            {
            }

            /// <summary>
            /// Feature codes are dialed as ordinary calls through the base InnerMakeCallAsync.
            /// </summary>
            public override Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                return InnerMakeCallAsync(destination, dialingEndpoint);
            }

            public override Call CreateCall(CallUpdateInfo info)
            {
                // Whether DTMF sending is allowed comes from branding, read each time a call is
                // created.
                return new XsiCall(this, info, Branding.Xsi.AllowSendDtmfAction.Value);
            }

            /// <summary>
            /// Explicit implementation so the hub is visible only through the interface, which is
            /// the path OnSubscription uses.
            /// </summary>
            CallHub IXsiTelephonyFeature.CallHub => CallHub;
        }

        /// <summary>
        /// Handlers HandleAcdEvent calls on the agent feature for call center events.
        /// </summary>
        internal interface IXsiAgentFeature
        {
            void HandleJoinEvent(ACDAgentJoinUpdateEvent aaj);

            void HandleCallCenterMonitoringEvent(string itemHostId, CallCenterMonitoringEvent ccme);

            void HandleAgentStateEvent(AgentStateEvent ase);
        }

        /// <summary>
        /// Peer directory and monitoring. Monitor requests go into _subscriptionQueue, and the
        /// constructor's background loop completes each request's TaskCompletionSource. The
        /// directory is fetched in pages through the abstract Inner methods.
        /// </summary>
        protected abstract class XsiPeerFeature<T> : PeerFeature<T> where T : XsiDevice
        {
            /// <summary>
            /// One queued subscription request. Result is null for optional packages, and every
            /// Result?. call tolerates that.
            /// </summary>
            private class SubscriptionObject
            {
                public string HostId { get; set; }

                public bool IsSelf { get; set; }

                public EventPackage EventPackage { get; set; }

                public TaskCompletionSource<MonitorResult> Result { get; set; }

                /// <summary>
                /// Set from Peer.IsStatic and used to pick the one-time call snapshot over a
                /// subscription.
                /// </summary>
                public bool IsStatic { get; set; }
            }

            /// <summary>
            /// Starts the worker that serves monitor requests in batches and fills idle time with
            /// optional subscriptions. It runs until its cancellation token is set.
            /// </summary>
            protected XsiPeerFeature(T p) : base(p)
            {
                RunningTask.Start(async ct =>
                {
                    // Holds optional packages waiting to be subscribed. It lives inside the
                    // worker, so only this loop adds to it or takes from it.
                    var optionals = new ConcurrentQueue<SubscriptionObject>();

                    // Each pass first empties the request queue batch by batch, then works through
                    // optionals until a new request arrives.
                    while (!ct.IsCancellationRequested)
                    {
                        // Drains the request queue in batches of up to NumberOfSimultaneousTasks.
                        // The first Take blocks until a request arrives or the token is cancelled;
                        // the rest are taken without waiting.
                        do
                        {
                            var takenObjs = new List<SubscriptionObject>
                            {
                                _subscriptionQueue.Take(ct)
                            };

                            // The loop starts at 1 because the blocking Take has already filled
                            // the first slot.
                            for (var i = 1;
                                i < NumberOfSimultaneousTasks;
                                i++)
                            {
                                if (!_subscriptionQueue.TryTake(out var takenObj))
                                    break;

                                takenObjs.Add(takenObj);
                            }

                            // A batch is awaited in full before the next Take, so at most
                            // NumberOfSimultaneousTasks subscriptions run at once.
                            await Task.WhenAll(
                                takenObjs.Select(async takenObj =>
                                {
                                    try
                                    {
                                        // Static peers in a large directory are not subscribed.
                                        // Their current calls are fetched once and the peer is
                                        // reported as Detached.
                                        if (takenObj.IsStatic &&
                                            Branding.Xsi.LargeDirectoryStaticMonitor.Value)
                                        {
                                            // The snapshot is taken before the result is set, so a
                                            // failing fetch goes to the catch below and the
                                            // request ends there.
                                            var calls = await Device.GetCalls(takenObj.HostId);

                                            // The monitor request completes before the snapshot is
                                            // applied. The one-second delay below covers that gap.
                                            takenObj.Result?.SetResult(MonitorResult.Detached);

                                            // Fire-and-forget. The one-second delay gives the
                                            // caller time to register the monitored peer before
                                            // its call hub is filled. If the peer is still not
                                            // found, the snapshot is dropped.
                                            Task.Run(async () =>
                                            {
                                                await Task.Delay(1000);

                                                var matchingPeer =
                                                    GetMonitoredPeerById(takenObj.HostId) as XsiMonitoredPeer;
                                                if (matchingPeer == null)
                                                    return;

                                                // The snapshot replaces the hub contents. Every
                                                // listed call is shown as Connected, because the
                                                // call list carries no state.
                                                matchingPeer.CallHub.ClearCalls();

                                                if (calls.call != null)
                                                {
                                                    foreach (var call in calls.call)
                                                    {
                                                        matchingPeer.CallHub.UpdateCall(
                                                            new CallUpdateInfo(call.callId, CallState.Connected), true);
                                                    }
                                                }
                                            });
                                        }
                                        else
                                        {
                                            // Self requests subscribe with isSelf true, which
                                            // decides both the registration flag and which
                                            // optional list follows.
                                            var result = await Device.SubscribeUser(takenObj.HostId,
                                                EventPackage.AdvancedCall, takenObj.IsSelf);
                                            var validity = result.Item1;
                                            var subscription = result.Item2;
                                            // A false validity flag means the host cannot be
                                            // monitored (Detached). A valid flag with no
                                            // subscription means the request itself was rejected
                                            // (Invalid).
                                            if (!validity)
                                            {
                                                takenObj.Result?.SetResult(MonitorResult.Detached);
                                            }
                                            else if (subscription == null)
                                            {
                                                takenObj.Result?.SetResult(MonitorResult.Invalid);
                                            }
                                            else
                                            {
                                                Device.SubscriptionManager.Register(subscription.subscriptionId,
                                                    EventPackage.AdvancedCall,
                                                    takenObj.HostId, takenObj.IsSelf);

                                                takenObj.Result?.SetResult(MonitorResult.Valid);

                                                // Each optional package is queued only after the
                                                // call subscription succeeds, so a peer that failed
                                                // the main subscription never gets any of them.
                                                foreach (var ep in takenObj.IsSelf
                                                    ? p._selfSubscription
                                                    : p._peerSubscription)
                                                    optionals.Enqueue(new SubscriptionObject
                                                    {
                                                        EventPackage = ep,
                                                        HostId = takenObj.HostId,
                                                        IsSelf = takenObj.IsSelf
                                                    });
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The server error may be wrapped, for example inside an
                                        // AggregateException, so inner exceptions are searched for
                                        // the first XsiException.
                                        var xex =
                                            ex.EnumerateInnerExceptions()
                                                .OfType<Client.XsiException>()
                                                .FirstOrDefault();
                                        if (xex != null)
                                        {
                                            // Error code 100015 still gives result code 1, but
                                            // with no message, so nothing is shown to the user for
                                            // it. Any other server error passes its message along.
                                            var message = xex.Error.errorCode != 100015 ? xex.Message : null;
                                            // Server errors complete the request with a
                                            // MonitorResult of code 1 instead of faulting the
                                            // caller's task.
                                            takenObj.Result?.SetResult(new MonitorResult(1,
                                                message));
                                        }
                                        else
                                        {
                                            // Failures that carry no server error fault the
                                            // waiting task, so the caller's await throws.
                                            takenObj.Result?.SetException(ex);
                                        }
                                    }
                                })
                                .ToArray());
                        } while (_subscriptionQueue.Count > 0);

                        // Optional subscriptions (do-not-disturb, forwarding, voicemail, agent)
                        // run only while no monitor request is waiting, so peers get their primary
                        // call subscription first. Each pass stops as soon as a new request is
                        // queued.
                        while (_subscriptionQueue.Count == 0 &&
                               !ct.IsCancellationRequested &&
                               optionals.TryDequeue(out var takenObj))
                        {
                            // Optional subscriptions are best effort. A missing subscription or an
                            // exception leaves the package unsubscribed, and this loop does not
                            // try it again.
                            try
                            {
                                var result =
                                    await Device.SubscribeUser(takenObj.HostId, takenObj.EventPackage,
                                        takenObj.IsSelf);

                                if (result.Item2 != null)
                                {
                                    Device.SubscriptionManager.Register(result.Item2.subscriptionId,
                                        takenObj.EventPackage, takenObj.HostId, takenObj.IsSelf);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }, null);
            }

            /// <summary>
            /// Peer caches are keyed by directory mode, so switching mode does not reuse a peer
            /// list fetched in the other mode.
            /// </summary>
            public override string PeerCacheKey => Device.DirectoryMode.ToString();

            /// <summary>
            /// Upper bound on monitor requests taken into one batch, and so on concurrent
            /// SubscribeUser calls in the first phase of the loop.
            /// </summary>
            private const int NumberOfSimultaneousTasks = 100;

            /// <summary>
            /// A blocking collection over a FIFO queue, so requests are served in arrival order and
            /// Take can wait for new work.
            /// </summary>
            private readonly BlockingCollection<SubscriptionObject> _subscriptionQueue =
                new BlockingCollection<SubscriptionObject>(new ConcurrentQueue<SubscriptionObject>());

            /// <summary>
            /// Queues the user's own line with isSelf true. On success, its self packages are
            /// queued as optionals.
            /// </summary>
            public Task InitialSubscription(string meId)
            {
                return InnerMonitorPeer(meId, true);
            }

            public Task UpdateSubscriptions()
            {
                // Only subscriptions at least SubscriptionCheckAfter seconds old are refreshed,
                // well inside the SubscriptionExpiresIn window (3000 of 3600 seconds).
                var items =
                    Device.SubscriptionManager.GetItems(w => w.SecondsSinceCreated >= SubscriptionCheckAfter);

                // Returning a completed task avoids calling Task.WhenAll on an empty set.
                if (!items.Any())
                    return Task.CompletedTask;

                return Task.WhenAll(items.Select(async s =>
                {
                    try
                    {
                        // A failing refresh is swallowed, and the item keeps its old id and age,
                        // so it is picked up again on the next call.
                        var sub = await InnerUpdateSubscription(s);
                        // The server may issue a new id when refreshing. The manager re-keys the
                        // item so later events still find it.
                        Device.SubscriptionManager.Update(s.SubscriptionId, sub.subscriptionId);
                    }
                    catch
                    {
                    }
                }).ToArray());
            }

            protected abstract Task InnerPostBusyLampField(BusyLampField blf);

            protected abstract Task<BusyLampField> InnerGetBusyLampField();

            protected abstract Task<Subscription> InnerUpdateSubscription(XsiSubscriptionManager.SubscriptionItem item);

            protected abstract Task<IXsiGroup> InnerFetchPeersPage(string userId, int start, int count);

            protected abstract Task<IXsiGroup> InnerSearchPeers(SearchParameters p);

            /// <summary>
            /// Queues one request and awaits its completion by the worker loop. Continuations run
            /// asynchronously, so the worker is not blocked by the code that follows the caller's
            /// await.
            /// </summary>
            protected async Task<MonitorResult> InnerMonitorPeer(string hostId, bool isSelf, bool isStatic = false)
            {
                Logger.Trace($"hostId: {hostId}, isSelf: {isSelf}");

                var takenObj = new SubscriptionObject
                {
                    HostId = hostId,
                    IsSelf = isSelf,
                    Result = new TaskCompletionSource<MonitorResult>(TaskCreationOptions.RunContinuationsAsynchronously),
                    IsStatic = isStatic
                };

                // Add does not block here, because the collection has no bounded capacity.
                _subscriptionQueue.Add(takenObj);

                // Completes only when the worker loop sets a result. If the worker has stopped,
                // this await never returns.
                return await takenObj.Result.Task;
            }

            /// <summary>
            /// Each monitored peer gets its own XsiMonitoredPeer built on the device's telephony
            /// feature. OnSubscription relies on this type when it casts.
            /// </summary>
            protected override MonitoredPeer CreateMonitoredPeer(Peer peer)
            {
                return new XsiMonitoredPeer(Device.TelephonyFeature(), peer);
            }

            /// <summary>
            /// Peers are monitored as non-self, and static peers keep their flag so the worker can
            /// choose the snapshot path.
            /// </summary>
            protected override Task<MonitorResult> InnerMonitorPeer(Peer peer)
            {
                return InnerMonitorPeer(peer.Id, false, peer.IsStatic);
            }

            /// <summary>
            /// Items are handled one after another here, while call centers in XsiAgentFeature
            /// unsubscribe in parallel.
            /// </summary>
            protected override async Task InnerUnmonitorPeer(Peer peer)
            {
                // Peer unmonitoring deletes each item's subscription and unregisters the item.
                // Errors from individual items are swallowed.
                var items = Device.SubscriptionManager.GetItemsByHostId(peer.Id);
                foreach (var item in items)
                {
                    try
                    {
                        await Device.UnsubscribeUser(item);
                    }
                    catch
                    {
                    }
                    // Runs after every attempt, whether or not the unsubscribe succeeded.
                    item.Unregister();
                }
            }

            public override async Task<Peer> FetchPeerById(string id)
            {
                // A non-null id limits the paged query to that one user. Returns null when nothing
                // matches.
                var dtoUser = await InnerFetchPeers(id);
                return dtoUser.FirstOrDefault();
            }

            /// <summary>
            /// A null user id fetches the whole directory, page by page.
            /// </summary>
            public override Task<Peer[]> FetchPeers()
            {
                return InnerFetchPeers(null);
            }

            /// <summary>
            /// A null group gives an empty result. Users are converted with true as ToPeer's second
            /// argument, where InnerFetchPeers passes false.
            /// </summary>
            public override async Task<Peer[]> SearchPeers(SearchParameters p)
            {
                var group = await InnerSearchPeers(p);
                if (group == null)
                {
                    return new Peer[0];
                }

                return group.Users.Select(s => s.ToPeer(Device, true, IXRIRIX.Common.Branding.Branding.Xsi.ImAddressField.Value)).ToArray();
            }

            /// <summary>
            /// Collects every page into one array, starting at offset 0 and advancing by the
            /// records the server reports for each page. The directory size check runs on each page
            /// before its users are added.
            /// </summary>
            private async Task<Peer[]> InnerFetchPeers(string userId)
            {
                var result = new List<Peer>();

                var total = 0;
                bool moreAvailable;
                do
                {
                    // Each page asks for up to MaximumPeerFetchSize records starting at the
                    // running total.
                    var dtoGroup = await InnerFetchPeersPage(userId, total, UcEnvironment.MaximumPeerFetchSize);

                    // A null page ends the fetch and returns what has been collected so far.
                    if (dtoGroup == null)
                    {
                        break;
                    }
                        
                    // A directory larger than the configured maximum fails the whole fetch instead
                    // of returning a partial list.
                    if (dtoGroup.totalAvailableRecords > UcEnvironment.MaximumPeerFetchSize)
                    {
                        throw new MaximumPeerFetchSizeExceededException(UcEnvironment.MaximumPeerFetchSize,
                            dtoGroup.totalAvailableRecords);
                    }

                    var partNumbers =
                        dtoGroup.Users.Select(s => s.ToPeer(Device, false, IXRIRIX.Common.Branding.Branding.Xsi.ImAddressField.Value)).ToArray();
                    result.AddRange(partNumbers);

                    // Paging goes by the record count the server reports. For example, with 250
                    // available records and pages of 100, the offsets are 0, 100, 200, and the
                    // loop stops at 300 >= 250. A null page ends the loop early.
                    total += dtoGroup.numberOfRecords;
                    moreAvailable = total < dtoGroup.totalAvailableRecords;
                } while (moreAvailable);

                return result.ToArray();
            }
        }
    }
}
