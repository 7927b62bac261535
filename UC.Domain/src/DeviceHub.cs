using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Localization;
using UC.Domain.EventArgs;

namespace UC.Domain
{
    /// <summary>
    /// The devices of the session seen as one: their calls, hook state and do-not-disturb merged
    /// in one telephony feature, the owner and the dialing endpoints taken from the primary device
    /// (the one with profile id "primary", else the first telephony device).
    /// </summary>
    public class DeviceHub : IDevice
    {
        private readonly List<IDevice> _devices = new List<IDevice>();
        private readonly MergedTelephonyFeature _telephony;
        private Contact _ownerInt;
        private Contact _ownerExt;
        private DialingEndpoint _preferred;

        public DeviceHub()
        {
            _telephony = new MergedTelephonyFeature(this);
        }

        public IDevice[] Devices
        {
            get
            {
                // Callers get a copy, so they iterate it and raise events outside the lock.
                lock (_devices)
                    return _devices.ToArray();
            }
        }

        public event EventHandler DevicesChanged;
        public event EventHandler<ContactChangedEventArgs> OwnerContactIntChanged;
        public event EventHandler<ContactChangedEventArgs> OwnerContactExtChanged;
        /// <summary>
        /// Subscriptions to these IDevice events on the hub are dropped and never raised; owner
        /// changes come through OwnerContactIntChanged and OwnerContactExtChanged instead.
        /// </summary>
        event EventHandler IDevice.ReadyChanged { add { } remove { } }
        event EventHandler IDevice.OwnerContactChanged { add { } remove { } }

        public IDevice PrimaryDevice
        {
            get
            {
                // Virtual devices, the hub among them, are passed over first; a virtual one
                // qualifies only when no other device has telephony. The result is null when no
                // device has telephony.
                var telephony = Devices.Where(d => !d.IsVirtual && d.TelephonyFeature() != null).ToArray();
                return telephony.FirstOrDefault(d => d.LoadInfo?.Id == "primary" || d.LoadInfo?.DeviceClass == DeviceClass.Primary)
                       ?? telephony.FirstOrDefault() ?? Devices.FirstOrDefault(d => d.TelephonyFeature() != null);
            }
        }

        public Contact OwnerContactInt => _ownerInt;
        public Contact OwnerContactExt => _ownerExt;

        public Area Area
        {
            get => (PrimaryDevice as DeviceBase)?.Area;
            set
            {
                foreach (var d in Devices.OfType<DeviceBase>())
                    d.Area = value;
            }
        }

        /// <summary>The lines of all devices, primary first.</summary>
        public DialingEndpoint[] DialingEndpoints =>
            Devices.SelectMany(d => d.LoadInfo?.DialingEndpoints ?? new DialingEndpointInfo[0])
                .OrderBy(e => e.IsPrimary ? 0 : 1).ThenBy(e => e.Ordinal).Select(e => e.ToDialingEndpoint()).ToArray();

        public DialingEndpoint PreferredDialingEndpoint
        {
            get => _preferred;
            set => _preferred = value;
        }

        /// <summary>
        /// Never null: the preferred endpoint, else the first line, else a new endpoint "Primary".
        /// </summary>
        public DialingEndpoint PreferredDialingEndpointOrDefault =>
            _preferred ?? DialingEndpoints.FirstOrDefault() ?? new DialingEndpoint("Primary");

        public void AddDevice(IDevice device)
        {
            lock (_devices)
            {
                // A device already added is ignored, so its handlers are never attached twice.
                if (_devices.Contains(device))
                    return;
                _devices.Add(device);
            }
            // The order matters. Handlers come first, then the owner, since the primary may now be
            // this device. DevicesChanged comes last, so its listeners see the updated owner and
            // merged telephony.
            device.OwnerContactChanged += DeviceOnOwnerContactChanged;
            _telephony.Attach(device);
            UpdateOwner();
            DevicesChanged?.Invoke(this, System.EventArgs.Empty);
        }

        public void RemoveDevice(IDevice device)
        {
            lock (_devices)
            {
                // Removing a device that isn't in the hub raises nothing.
                if (!_devices.Remove(device))
                    return;
            }
            device.OwnerContactChanged -= DeviceOnOwnerContactChanged;
            _telephony.Detach(device);
            UpdateOwner();
            DevicesChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>The device whose lines include the endpoint, else the primary device.</summary>
        public IDevice DeviceForEndpoint(DialingEndpoint ep) =>
            (ep == null ? null : Devices.FirstOrDefault(d => d.LoadInfo?.DialingEndpoints?.Any(e => e.Id == ep.Id) == true)) ?? PrimaryDevice;

        private void DeviceOnOwnerContactChanged(object sender, System.EventArgs e) => UpdateOwner();

        private void UpdateOwner()
        {
            var primary = PrimaryDevice;
            var oldInt = _ownerInt;
            var oldExt = _ownerExt;
            _ownerInt = primary?.OwnerContactInt;
            _ownerExt = primary?.OwnerContactExt;
            // Owners are compared by reference, so an equal but new contact object still raises.
            // Both fields are set before either event.
            if (!ReferenceEquals(oldInt, _ownerInt))
                OwnerContactIntChanged?.Invoke(this, new ContactChangedEventArgs(_ownerInt));
            if (!ReferenceEquals(oldExt, _ownerExt))
                OwnerContactExtChanged?.Invoke(this, new ContactChangedEventArgs(_ownerExt));
        }

        #region IDevice

        public DeviceType DeviceType => DeviceType.Telephony;
        public DeviceLoadInfo LoadInfo => PrimaryDevice?.LoadInfo;
        public bool IsReady => Devices.Any(d => d.IsReady);
        public bool IsVirtual => true;

        /// <summary>
        /// Telephony is always the merged feature. Other features come from the primary or first
        /// device, and are null when there are no devices.
        /// </summary>
        public IFeature GetFeature(FeatureType type) =>
            type == FeatureType.Telephony ? _telephony : (PrimaryDevice ?? Devices.FirstOrDefault())?.GetFeature(type);

        /// <summary>
        /// Loading does nothing for the hub itself.
        /// </summary>
        public Task Load(DeviceLoadInfo info) => Task.CompletedTask;

        /// <summary>
        /// Unloads all devices at once; the task faults if any of them fails.
        /// </summary>
        public Task Unload(bool reset = false) => Task.WhenAll(Devices.Select(d => d.Unload(reset)));

        #endregion

        /// <summary>The telephony of all devices: their calls together, the primary device's hook state.</summary>
        private class MergedTelephonyFeature : ITelephonyFeature
        {
            private readonly DeviceHub _hub;
            /// <summary>
            /// Starts as Unknown, so the first Refresh that finds a known primary hook state raises
            /// HookStateChanged.
            /// </summary>
            private HookState _hookState = HookState.Unknown;
            private bool _isDnd;

            public MergedTelephonyFeature(DeviceHub hub)
            {
                _hub = hub;
            }

            public IDevice Device => _hub;

            private IEnumerable<ITelephonyFeature> Features =>
                _hub.Devices.Select(d => d.TelephonyFeature()).Where(f => f != null);

            private ITelephonyFeature Primary => _hub.PrimaryDevice?.TelephonyFeature();

            public event EventHandler<HookStateChangedEventArgs> HookStateChanged;
            public event EventHandler<DndChangedEventArgs> DndChanged;
            public event EventHandler<CallEventArgs> CallCreated;
            public event EventHandler<CallEventArgs> CallRemoved;

            public Call[] Calls => Features.SelectMany(f => f.Calls).ToArray();

            public HookState HookState
            {
                // Read from the primary only, but written to every device.
                get => Primary?.HookState ?? HookState.Unknown;
                set
                {
                    foreach (var f in Features)
                        f.HookState = value;
                }
            }

            public bool IsDnd => Features.Any(f => f.IsDnd);

            public void Attach(IDevice device)
            {
                var f = device.TelephonyFeature();
                if (f == null)
                    return;
                f.HookStateChanged += OnHookStateChanged;
                f.DndChanged += OnDndChanged;
                f.CallCreated += OnCallCreated;
                f.CallRemoved += OnCallRemoved;
                // Adding a device can change the primary and with it the merged hook state.
                Refresh();
            }

            public void Detach(IDevice device)
            {
                var f = device.TelephonyFeature();
                if (f == null)
                    return;
                f.HookStateChanged -= OnHookStateChanged;
                f.DndChanged -= OnDndChanged;
                f.CallCreated -= OnCallCreated;
                f.CallRemoved -= OnCallRemoved;
                // The detached device's calls leave Calls, so each is reported removed here. Its
                // handlers are already unhooked, so the device's own CallRemoved can't report them
                // a second time.
                foreach (var c in f.Calls)
                    CallRemoved?.Invoke(this, new CallEventArgs(c));
                Refresh();
            }

            private void OnCallCreated(object sender, CallEventArgs e) => CallCreated?.Invoke(this, e);
            private void OnCallRemoved(object sender, CallEventArgs e) => CallRemoved?.Invoke(this, e);
            /// <summary>
            /// Device hook and do-not-disturb events are not forwarded; the merged values are
            /// recomputed. A hook change on a non-primary device raises nothing, and do-not-disturb
            /// fires only when the any-device value flips.
            /// </summary>
            private void OnHookStateChanged(object sender, HookStateChangedEventArgs e) => Refresh();
            private void OnDndChanged(object sender, DndChangedEventArgs e) => Refresh();

            private void Refresh()
            {
                var hs = HookState;
                var oldHs = _hookState;
                // The stored state is updated before the event, so a handler that causes another
                // Refresh sees no change and raises nothing more.
                _hookState = hs;
                if (oldHs != hs)
                    HookStateChanged?.Invoke(this, new HookStateChangedEventArgs(oldHs, hs));
                var dnd = IsDnd;
                if (dnd != _isDnd)
                {
                    _isDnd = dnd;
                    DndChanged?.Invoke(this, new DndChangedEventArgs(dnd));
                }
            }

            /// <summary>
            /// Throws when no device has telephony.
            /// </summary>
            private ITelephonyFeature For(DialingEndpoint ep) =>
                _hub.DeviceForEndpoint(ep)?.TelephonyFeature() ?? throw new InvalidOperationException("No telephony device");

            public Call CreateCall(CallUpdateInfo info) => throw new NotSupportedException();
            public Task<Call> MakeCall(PreparedNumber destination, DialingEndpoint ep = null, string origin = null) => For(ep).MakeCall(destination, ep, origin);
            public Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint ep) => For(ep).FeatureCall(destination, ep);
            public Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint ep) => For(ep).PickupCall(destination, ep);
            /// <summary>
            /// Actions on an existing call go to the feature that owns the call.
            /// </summary>
            public Task Answer(Call call, DialingEndpoint ep = null) => call.Feature.Answer(call, ep);
            public Task Hangup(Call call) => call.Feature.Hangup(call);
            public Task Hold(Call call) => call.Feature.Hold(call);
            public Task Unhold(Call call) => call.Feature.Unhold(call);
            public Task Deflect(Call call, PreparedNumber destination) => call.Feature.Deflect(call, destination);
            public Task SendDigits(Call call, string digits) => call.Feature.SendDigits(call, digits);
            public Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint ep) => call.Feature.TransferBlind(call, destination, ep);
            public Task<Call> TransferConsult(Call call, PreparedNumber destination, DialingEndpoint ep) => call.Feature.TransferConsult(call, destination, ep);
            public Task TransferComplete(Call heldcall, Call call) => heldcall.Feature.TransferComplete(heldcall, call);
            public Task Conference(Call heldcall, Call call) => heldcall.Feature.Conference(heldcall, call);
            /// <summary>
            /// Without a call, the outcome goes to the primary device's feature.
            /// </summary>
            public Task SetOutcome(string outcome, Call call = null) => (call?.Feature ?? Primary).SetOutcome(outcome, call);
        }
    }
}
