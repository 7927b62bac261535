using System;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Graphics.Primitives;

namespace IXRIRIX.Common.Device.Features
{
    public interface IFeature
    {
        IDevice Device { get; }
    }

    /// <summary>
    /// The device is kept with its concrete type so that subclasses reach device-specific members
    /// without casts. IFeature sees it as a plain IDevice.
    /// </summary>
    public abstract class Feature<T> : IFeature where T : class, IDevice
    {
        protected Feature(T device)
        {
            Device = device;
        }

        public T Device { get; }
        IDevice IFeature.Device => Device;
    }

    public interface ITelephonyFeature : IFeature
    {
        Call[] Calls { get; }
        HookState HookState { get; set; }
        bool IsDnd { get; }
        event EventHandler<HookStateChangedEventArgs> HookStateChanged;
        event EventHandler<DndChangedEventArgs> DndChanged;
        event EventHandler<CallEventArgs> CallCreated;
        event EventHandler<CallEventArgs> CallRemoved;
        Call CreateCall(CallUpdateInfo info);
        Task<Call> MakeCall(PreparedNumber destination, DialingEndpoint dialingEndpoint = null, string origin = null);
        Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint);
        Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint);
        Task Answer(Call call, DialingEndpoint dialingEndpoint = null);
        Task Hangup(Call call);
        Task Hold(Call call);
        Task Unhold(Call call);
        Task Deflect(Call call, PreparedNumber destination);
        Task SendDigits(Call call, string digits);
        Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint);
        Task<Call> TransferConsult(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint);
        Task TransferComplete(Call heldcall, Call call);
        Task Conference(Call heldcall, Call call);
        Task SetOutcome(string outcome, Call call = null);
    }

    /// <summary>
    /// Telephony of a device: its CallHub and the call actions. An action the device does not
    /// override throws NotSupportedException; blind transfer and consult transfer have a base
    /// form built from the other actions.
    /// </summary>
    public abstract class TelephonyFeature<T> : Feature<T>, ITelephonyFeature where T : class, IDevice
    {
        protected TelephonyFeature(T device) : base(device)
        {
            // There is one hub per feature. The calls, hook state, DND state and events below all
            // live in the hub.
            CallHub = new CallHub(this);
        }

        public CallHub CallHub { get; }
        public Call[] Calls => CallHub.Calls;

        public HookState HookState
        {
            get => CallHub.HookState;
            set => CallHub.HookState = value;
        }

        public bool IsDnd
        {
            get => CallHub.IsDnd;
            set => CallHub.IsDnd = value;
        }

        /// <summary>
        /// Handlers are attached to the hub itself, so they are raised by the hub and detached
        /// there.
        /// </summary>
        public event EventHandler<HookStateChangedEventArgs> HookStateChanged
        {
            add => CallHub.HookStateChanged += value;
            remove => CallHub.HookStateChanged -= value;
        }

        public event EventHandler<DndChangedEventArgs> DndChanged
        {
            add => CallHub.DndChanged += value;
            remove => CallHub.DndChanged -= value;
        }

        public event EventHandler<CallEventArgs> CallCreated
        {
            add => CallHub.CallCreated += value;
            remove => CallHub.CallCreated -= value;
        }

        public event EventHandler<CallEventArgs> CallRemoved
        {
            add => CallHub.CallRemoved += value;
            remove => CallHub.CallRemoved -= value;
        }

        public virtual Call CreateCall(CallUpdateInfo info) => new Call(this, info);

        /// <summary>
        /// MakeCall, Answer and Unhold are not virtual. A device changes their behaviour by
        /// overriding the Inner methods instead.
        /// </summary>
        public Task<Call> MakeCall(PreparedNumber destination, DialingEndpoint dialingEndpoint = null, string origin = null) =>
            InnerMakeCallAsync(destination, dialingEndpoint, origin);

        public Task Answer(Call call, DialingEndpoint dialingEndpoint = null) => InnerAnswer(call, dialingEndpoint);

        public Task Unhold(Call call) => InnerUnhold(call);

        /// <summary>
        /// Unsupported actions return a faulted task rather than throwing. The
        /// NotSupportedException therefore surfaces only when the caller awaits.
        /// </summary>
        protected virtual Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null) => NotSupported<Call>();
        public virtual Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint) => NotSupported<Call>();
        public virtual Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint) => NotSupported<Call>();
        /// <summary>
        /// A Task&lt;bool&gt; is a Task, so one helper serves the actions that return no result.
        /// </summary>
        protected virtual Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint) => NotSupported<bool>();
        public virtual Task Hangup(Call call) => NotSupported<bool>();
        public virtual Task Hold(Call call) => NotSupported<bool>();
        protected virtual Task InnerUnhold(Call call) => NotSupported<bool>();
        public virtual Task Deflect(Call call, PreparedNumber destination) => NotSupported<bool>();
        public virtual Task SendDigits(Call call, string digits) => NotSupported<bool>();
        public virtual Task TransferComplete(Call heldcall, Call call) => NotSupported<bool>();
        public virtual Task Conference(Call heldcall, Call call) => NotSupported<bool>();
        public virtual Task SetOutcome(string outcome, Call call = null) => NotSupported<bool>();

        /// <summary>Managed blind transfer: a consult call to the destination, completed at once.</summary>
        public virtual async Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
        {
            // The transfer is completed only after the consult call has been placed. If the
            // consult fails, TransferComplete is never called. A device that overrides Hold, the
            // Inner make-call method and TransferComplete gets blind transfer without overriding
            // it.
            var consult = await TransferConsult(call, destination, dialingEndpoint).ConfigureAwait(false);
            await TransferComplete(call, consult).ConfigureAwait(false);
        }

        /// <summary>Holds the call (unless held already) and calls the destination.</summary>
        public virtual async Task<Call> TransferConsult(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
        {
            // A call that is held already is not held again. On a device without Hold, an unheld
            // call faults here before any call is placed.
            if (!call.IsHeld)
                await Hold(call).ConfigureAwait(false);
            // The consult call is placed without an origin.
            return await MakeCall(destination, dialingEndpoint).ConfigureAwait(false);
        }

        private static Task<TR> NotSupported<TR>() => Task.FromException<TR>(new NotSupportedException());
    }

    public enum PeerFeatureCap
    {
        Monitoring,
        Search,
        Profile,
        Availability,
    }

    public interface IPeerFeature : IFeature
    {
        PeerFeatureCap[] Caps { get; }
        string PeerCacheKey { get; }
        int PeerCacheInterval { get; }
        event EventHandler<AvailabilityPairEventArgs> MyAvailabilityChanged;
        Task<AvailabilityPair> FetchMyAvailability();
        Task UpdateMyAvailability(AvailabilityPair availability);
        Task<Peer[]> FetchPeers();
        Task<Peer> FetchPeerById(string id);
        Task<Peer[]> SearchPeers(SearchParameters p);
        Task<PeerProfile> FetchPeerProfile(Peer peer);
        Task<PeerProfile> FetchMyProfile();
        Task<MonitoredPeer> MonitorPeer(Peer peer);
        Task UnmonitorPeer(Peer peer);
        MonitoredPeer GetMonitoredPeerById(string id);
        MonitoredPeer[] GetMonitoredPeers(bool includeInvalid);
    }

    public class AvailabilityPairEventArgs : System.EventArgs
    {
        public AvailabilityPairEventArgs(AvailabilityPair availability)
        {
            Availability = availability;
        }

        public AvailabilityPair Availability { get; }
    }

    /// <summary>
    /// Directory and presence of a device. Monitored peers are kept here by id; a monitor the
    /// device could not place now (Detached) is placed again when the device becomes ready.
    /// </summary>
    public abstract class PeerFeature<T> : Feature<T>, IPeerFeature, IDisposable where T : class, IDevice
    {
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, MonitoredPeer> _monitored =
            new System.Collections.Concurrent.ConcurrentDictionary<string, MonitoredPeer>();

        protected PeerFeature(T device) : base(device)
        {
            // The feature stays subscribed to the device until Dispose runs.
            device.ReadyChanged += DeviceOnReadyChanged;
        }

        public virtual PeerFeatureCap[] Caps => new[] { PeerFeatureCap.Monitoring };
        /// <summary>
        /// Devices of the same type share a cache key unless a device overrides it.
        /// </summary>
        public virtual string PeerCacheKey => Device.DeviceType.ToString();
        public virtual int PeerCacheInterval => 300;

        public event EventHandler<AvailabilityPairEventArgs> MyAvailabilityChanged;

        protected void OnMyAvailabilityChanged(AvailabilityPair availability) =>
            MyAvailabilityChanged?.Invoke(this, new AvailabilityPairEventArgs(availability));

        /// <summary>
        /// A device without presence reports Unknown.
        /// </summary>
        public virtual Task<AvailabilityPair> FetchMyAvailability() => Task.FromResult(new AvailabilityPair(Availability.Unknown));

        /// <summary>
        /// A device without a presence of its own sets what its code can: its do-not-disturb service,
        /// on for DoNotDisturb and off for any other choice.
        /// </summary>
        public virtual async Task UpdateMyAvailability(AvailabilityPair availability)
        {
            // A device with neither its own presence nor profile settings cannot set availability
            // at all.
            var settings = Device.ProfileSettingsFeature() ?? throw new NotSupportedException(Device.DeviceType + " sets no availability");
            // The cast throws InvalidCastException if the settings feature returns any other
            // setting type.
            var dnd = (DoNotDisturbProfileSetting)await settings.FetchSetting(typeof(DoNotDisturbProfileSetting)).ConfigureAwait(false);
            // Only DoNotDisturb turns DND on. Every other availability, and the Text, just turn it
            // off.
            var on = availability.Availability == Availability.DoNotDisturb;
            // No update is sent when DND is already in the wanted state.
            if (dnd.Enabled == on)
                return;
            dnd.Enabled = on;
            await settings.UpdateSetting(dnd).ConfigureAwait(false);
        }

        public virtual Task<Peer[]> FetchPeers() => Task.FromResult(new Peer[0]);
        public virtual Task<Peer> FetchPeerById(string id) => Task.FromException<Peer>(new NotSupportedException());
        public virtual Task<PeerProfile> FetchPeerProfile(Peer peer) => Task.FromResult<PeerProfile>(null);
        public virtual Task<PeerProfile> FetchMyProfile() => Task.FromResult<PeerProfile>(null);
        protected virtual Task<MonitorResult> InnerMonitorPeer(Peer peer) => Task.FromResult(MonitorResult.Invalid);
        protected virtual Task InnerUnmonitorPeer(Peer peer) => Task.CompletedTask;
        protected virtual MonitoredPeer CreateMonitoredPeer(Peer peer) => new MonitoredPeer(peer);

        /// <summary>Searches the peer list for the query, number, names or e-mail address.</summary>
        public virtual async Task<Peer[]> SearchPeers(SearchParameters p)
        {
            // A null or empty search term never matches. A null field is searched as empty text.
            // Matching is a case-insensitive substring test.
            bool Has(string s, string what) => !string.IsNullOrEmpty(what) && (s ?? "").IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0;
            var peers = await FetchPeers().ConfigureAwait(false);
            // A peer is kept when any single criterion matches.
            return peers.Where(x =>
                    Has(x.Contact?.DisplayName, p.Query) || Has(x.Contact?.Tel, p.Query) || Has(x.EmailAddress, p.Query)
                    || Has(x.Contact?.Tel, p.TelephoneNumber?.DialString) || Has(x.EmailAddress, p.EmailAddress)
                    || (p.Names ?? new string[0]).Any(n => Has(x.Contact?.DisplayName, n)))
                .Skip(p.Offset).Take(p.Count > 0 ? p.Count : int.MaxValue).ToArray();
        }

        public async Task<MonitoredPeer> MonitorPeer(Peer peer)
        {
            // A second request for the same id reuses the first MonitoredPeer and its Peer object,
            // but places the monitor again.
            var monitored = _monitored.GetOrAdd(peer.Id, _ => CreateMonitoredPeer(peer));
            await Place(monitored).ConfigureAwait(false);
            return monitored;
        }

        public async Task UnmonitorPeer(Peer peer)
        {
            // The device is told only about peers that were monitored. An unknown id does nothing.
            if (_monitored.TryRemove(peer.Id, out _))
                await InnerUnmonitorPeer(peer).ConfigureAwait(false);
        }

        /// <summary>
        /// A null id gives null. ConcurrentDictionary would throw on a null key.
        /// </summary>
        public MonitoredPeer GetMonitoredPeerById(string id) => id != null && _monitored.TryGetValue(id, out var p) ? p : null;

        public MonitoredPeer[] GetMonitoredPeers(bool includeInvalid) =>
            _monitored.Values.Where(p => includeInvalid || !p.IsInvalid).ToArray();

        private async Task Place(MonitoredPeer monitored)
        {
            var result = await InnerMonitorPeer(monitored.Peer).ConfigureAwait(false);
            // Invalid marks the peer with the result's message. Detached waits for the device to
            // become ready. Any other result counts as placed.
            if (result == MonitorResult.Invalid)
                monitored.MakeInvalid(result.Message);
            else if (result == MonitorResult.Detached)
                monitored.Detach();
            else
                monitored.Attach();
        }

        private void DeviceOnReadyChanged(object sender, System.EventArgs e)
        {
            // Only becoming ready triggers a retry, not going away.
            if (!Device.IsReady)
                return;
            // Only detached peers that are still valid are placed again. The tasks are not
            // awaited, so the handler returns at once and the placements run independently.
            foreach (var p in _monitored.Values.Where(p => p.IsDetached && !p.IsInvalid))
                Task.Run(() => Place(p));
        }

        public virtual void Dispose()
        {
            // Monitors are forgotten here without InnerUnmonitorPeer being called for them.
            Device.ReadyChanged -= DeviceOnReadyChanged;
            _monitored.Clear();
        }
    }

    public interface ICallHistoryFeature : IFeature
    {
        Task<CallHistoryItem[]> FetchCallHistory();
    }

    public abstract class CallHistoryFeature<T> : Feature<T>, ICallHistoryFeature where T : class, IDevice
    {
        protected CallHistoryFeature(T device) : base(device)
        {
        }

        public virtual Task<CallHistoryItem[]> FetchCallHistory() => Task.FromResult(new CallHistoryItem[0]);
    }

    public interface IAgentFeature : IFeature
    {
        AgentStatePair AgentState { get; }
        string OutgoingNumberId { get; }
        BreakReasonInfo[] BreakReasons { get; }
        AgentStateInfo[] SupportedAgentStates { get; }
        event EventHandler AgentStateChanged;
        event EventHandler<CallCenterInfoEventArgs> CallCenterInfo;
        Task<CallCenter[]> FetchCallCenters();
        Task Monitor(CallCenter callCenter);
        Task Unmonitor(CallCenter callCenter);
        Task Join(CallCenter callCenter);
        Task Unjoin(CallCenter callCenter);
        Task ChangeState(AgentStatePair agentState);
        Task RequestAssistance();
        Task SetOutgoingNumber(OutgoingNumber outgoingNumber);
        Task SetDefaultOutgoingNumber();
    }

    /// <summary>Call-centre agent of a device: its state, call centres and outgoing number.</summary>
    public abstract class AgentFeature<T> : Feature<T>, IAgentFeature where T : class, IDevice
    {
        private AgentStatePair _agentState;
        private string _outgoingNumberId;

        protected AgentFeature(T device) : base(device)
        {
        }

        public event EventHandler AgentStateChanged;
        public event EventHandler<CallCenterInfoEventArgs> CallCenterInfo;

        public AgentStatePair AgentState
        {
            get => _agentState;
            set
            {
                // AgentStateChanged is raised on every assignment, even when the value is the
                // same.
                _agentState = value;
                AgentStateChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public string OutgoingNumberId
        {
            get => _outgoingNumberId;
            set
            {
                // A change of outgoing number raises the same AgentStateChanged event as a state
                // change.
                _outgoingNumberId = value;
                AgentStateChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public BreakReasonInfo[] BreakReasons { get; set; } = new BreakReasonInfo[0];

        public virtual AgentStateInfo[] SupportedAgentStates => new AgentStateInfo[0];

        protected void RaiseCallCenterInfo(CallCenterInfoEventArgs e) => CallCenterInfo?.Invoke(this, e);

        public virtual Task<CallCenter[]> FetchCallCenters() => Task.FromResult(new CallCenter[0]);
        public Task Monitor(CallCenter callCenter) => InnerMonitor(callCenter);
        public Task Unmonitor(CallCenter callCenter) => InnerUnmonitor(callCenter);
        /// <summary>
        /// Monitoring succeeds as a no-op by default, while Join and the other actions below fault
        /// with NotSupportedException.
        /// </summary>
        protected virtual Task InnerMonitor(CallCenter callCenter) => Task.CompletedTask;
        protected virtual Task InnerUnmonitor(CallCenter callCenter) => Task.CompletedTask;
        public virtual Task Join(CallCenter callCenter) => Task.FromException(new NotSupportedException());
        public virtual Task Unjoin(CallCenter callCenter) => Task.FromException(new NotSupportedException());
        public virtual Task ChangeState(AgentStatePair agentState) => Task.FromException(new NotSupportedException());
        public virtual Task RequestAssistance() => Task.FromException(new NotSupportedException());
        public virtual Task SetOutgoingNumber(OutgoingNumber outgoingNumber) => Task.FromException(new NotSupportedException());
        public virtual Task SetDefaultOutgoingNumber() => Task.FromException(new NotSupportedException());
    }

    public interface IProfileSettingsFeature : IFeature
    {
        Task<IProfileSetting> FetchSetting(Type settingType);
        Task<IProfileSetting[]> FetchSettings();
        Task UpdateSetting(IProfileSetting callSetting);
    }

    public interface IAudioFeature : IFeature
    {
        Task Setup(AudioInfo info);
    }

    public interface INetworkFeature : IFeature
    {
        void Setup(NetworkInfo info);
    }

    public interface IVideoFeature : IFeature
    {
        void Setup(string cameraId, VideoCodecs codecs, UcSizeF resolution);
        void AcceptRemoteVideo(Call call, nint hWnd);
        void ChangeRemoteVideoBitrate(Call call, int bitrateKbps);
        void StartLocalVideo(nint local);
        void StopLocalVideo();
        void SendVideo(Call call);
        void StopVideo(Call call);
    }
}

namespace IXRIRIX.Common.Device
{
    using IXRIRIX.Common.Device.Features;

    public static class DeviceFeatureExtensions
    {
        /// <summary>
        /// A null device, or a feature of another type, gives null instead of throwing.
        /// </summary>
        public static ITelephonyFeature TelephonyFeature(this IDevice device) => device?.GetFeature(FeatureType.Telephony) as ITelephonyFeature;
        public static IPeerFeature PeerFeature(this IDevice device) => device?.GetFeature(FeatureType.Peer) as IPeerFeature;
        public static IAgentFeature AgentFeature(this IDevice device) => device?.GetFeature(FeatureType.Agent) as IAgentFeature;
        public static ICallHistoryFeature CallHistoryFeature(this IDevice device) => device?.GetFeature(FeatureType.CallHistory) as ICallHistoryFeature;
        public static IProfileSettingsFeature ProfileSettingsFeature(this IDevice device) => device?.GetFeature(FeatureType.ProfileSettings) as IProfileSettingsFeature;

        /// <summary>Places a call to a number typed as text.</summary>
        public static Task<Call> MakeCall(this ITelephonyFeature f, string text, DialingEndpoint dialingEndpoint, string origin = null) =>
            f.MakeCall((PreparedNumber)text, dialingEndpoint, origin);

        public static Task<Call> PickupCall(this ITelephonyFeature f, string text, DialingEndpoint dialingEndpoint) =>
            f.PickupCall((PreparedNumber)text, dialingEndpoint);
    }
}
