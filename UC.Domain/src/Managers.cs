using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Logging;
using UC.Domain.Models;

namespace UC.Domain.Managers
{
    public interface IDeviceHubManager
    {
        event EventHandler DevicesLoaded;
        DeviceModel[] AllLoadedDevices { get; }
        DeviceModel[] AllLoadedTelephonyDevices { get; }
        DeviceLoadInfo[] AvailableDevices { get; }
    }

    public interface IMergedCallHubManager
    {
        Task<MergedCallModel> MakeCall(PreparedNumber destination, DialingEndpoint dialingEndpoint = null);
        Task PickupCall(string destination);
        Task Answer(MergedCallModel call);
        Task Hangup(MergedCallModel call);
        Task Hold(MergedCallModel call);
        Task Unhold(MergedCallModel call);
        Task Deflect(MergedCallModel call, string destination);
        Task TransferBlind(MergedCallModel call, string destination);
        Task TransferConsult(MergedCallModel call, string destination);
        Task TransferVm(MergedCallModel call, string destination);
        Task SendDigits(MergedCallModel call, string digits);
        Task TransferCancel(MergedCallModel call);
        Task TransferComplete(MergedCallModel call);
        Task Conference(MergedCallModel call);
    }

    public interface ICallHistoryManager
    {
        event EventHandler CallHistoryChanged;
        CallHistoryItemModel[] CallHistory { get; }
        CallHistoryItemModel[] MissedCalls { get; }
        Task Refresh();
    }

    public interface IPeerHubManager
    {
        event EventHandler AvailabilityChanged;
        AvailabilityPair Availability { get; }
        Availability[] SupportedAvailabilities { get; }
        Task SetMyAvailability(AvailabilityPair availability);
        Task<PeerHubPeerModel[]> SearchPeers(SearchParametersModel p);
    }

    public interface IProfileSettingsManager
    {
        Task<ProfileSettingModel> FetchSetting(Type settingType);
        Task PushSetting(ProfileSettingModel setting);
    }

    public interface INotificationManager
    {
        /// <summary>Opens the dialer with the text filled in.</summary>
        void ComposeCall(string text);
    }

    public interface IConfigManager
    {
    }

    public class DeviceHubManager : IDeviceHubManager
    {
        private readonly UcSession _session;

        public DeviceHubManager(UcSession session)
        {
            _session = session;
            session.LoggedIn += (s, e) => DevicesLoaded?.Invoke(this, System.EventArgs.Empty);
            // After login, every change of the device list is reported as a new load.
            session.DeviceHub.DevicesChanged += (s, e) => { if (session.IsLoggedIn) DevicesLoaded?.Invoke(this, System.EventArgs.Empty); };
        }

        public event EventHandler DevicesLoaded;
        public DeviceModel[] AllLoadedDevices => _session.DeviceHub.Devices.Select(DeviceModel.FromDevice).ToArray();
        public DeviceModel[] AllLoadedTelephonyDevices => _session.DeviceHub.Devices.Where(d => d.TelephonyFeature() != null).Select(DeviceModel.FromDevice).ToArray();
        public DeviceLoadInfo[] AvailableDevices => _session.AvailableDevices;
    }

    /// <summary>Call control on merged calls: each action goes to the device call it fits.</summary>
    public class MergedCallHubManager : IMergedCallHubManager
    {
        private readonly UcSession _session;

        public MergedCallHubManager(UcSession session)
        {
            _session = session;
        }

        private DeviceHub Hub => _session.DeviceHub;

        public Task<MergedCallModel> MakeCall(PreparedNumber destination, DialingEndpoint dialingEndpoint = null) =>
            _session.MergedCallHub.MakeCall(destination, dialingEndpoint ?? Hub.PreferredDialingEndpoint);

        public Task PickupCall(string destination) => Hub.TelephonyFeature().PickupCall((PreparedNumber)destination, Hub.PreferredDialingEndpoint);

        /// <summary>Answers the ringing call on the preferred line's device, else the first ringing one.</summary>
        public Task Answer(MergedCallModel call)
        {
            var ep = Hub.PreferredDialingEndpointOrDefault;
            var ringing = call.Calls.Where(c => (c.CallState & CallState.Ringing) != 0).ToArray();
            // The ringing call on the preferred line's address, else any ringing call, else the
            // main call.
            var target = ringing.FirstOrDefault(c => c.AorsOrDefault.Contains(ep.LineId)) ?? ringing.FirstOrDefault() ?? call.MainCall;
            // The line is passed only when the call requires it; otherwise null lets the device
            // pick. ep is never null here.
            return target.Answer(target.AnswerRequiresPrimary ? ep : null);
        }

        public Task Hangup(MergedCallModel call) => call.MainCall.Hangup();
        public Task Hold(MergedCallModel call) => call.MainCall.Hold();
        public Task Unhold(MergedCallModel call) => call.MainCall.Unhold();
        public Task Deflect(MergedCallModel call, string destination) => call.MainCall.Deflect((PreparedNumber)destination);
        public Task TransferBlind(MergedCallModel call, string destination) => call.MainCall.TransferBlind((PreparedNumber)destination, Hub.PreferredDialingEndpoint);
        public Task TransferConsult(MergedCallModel call, string destination) => call.MainCall.TransferConsult((PreparedNumber)destination, Hub.PreferredDialingEndpoint);
        /// <summary>
        /// Sent as a blind transfer to the given destination.
        /// </summary>
        public Task TransferVm(MergedCallModel call, string destination) => TransferBlind(call, destination);
        public Task SendDigits(MergedCallModel call, string digits) => call.MainCall.SendDigits(digits);

        /// <summary>Ends the consult call and takes the held one back.</summary>
        public async Task TransferCancel(MergedCallModel call)
        {
            var (held, consult) = Pair(call);
            // The consult call is hung up first; if that fails, the held call stays on hold.
            await consult.Hangup().ConfigureAwait(false);
            await held.Unhold().ConfigureAwait(false);
        }

        public Task TransferComplete(MergedCallModel call)
        {
            var (held, consult) = Pair(call);
            // Pair takes both calls from one feature, so that feature handles the transfer.
            return held.Feature.TransferComplete(held, consult);
        }

        public Task Conference(MergedCallModel call)
        {
            var (held, consult) = Pair(call);
            return held.Feature.Conference(held, consult);
        }

        /// <summary>The held call and the live call of the same device, one of them being the given call.</summary>
        private (Call held, Call consult) Pair(MergedCallModel call)
        {
            // Both calls come from the main call's own feature. If the main call is held, the
            // consult is the first other live call. Otherwise the main call is the consult, and
            // the held one is the first held other call.
            var c = call.MainCall;
            var others = c.Feature.Calls.Where(o => o != c).ToArray();
            var held = c.IsHeld ? c : others.FirstOrDefault(o => o.IsHeld);
            var consult = c.IsHeld ? others.FirstOrDefault(o => !o.IsHeld) : c;
            if (held == null || consult == null)
                throw new InvalidOperationException("A held call and a second call are needed");
            return (held, consult);
        }
    }

    /// <summary>The call history of all devices, newest first; refreshed at login and when a call ends.</summary>
    public class CallHistoryManager : ICallHistoryManager
    {
        private readonly UcSession _session;

        public CallHistoryManager(UcSession session)
        {
            _session = session;
            // These async handlers can't pass exceptions back to the session, so SafeRefresh logs
            // them. CallRemoved also fires for every call of a detached device.
            session.LoggedIn += async (s, e) => await SafeRefresh().ConfigureAwait(false);
            session.DeviceHub.TelephonyFeature().CallRemoved += async (s, e) => await SafeRefresh().ConfigureAwait(false);
        }

        public event EventHandler CallHistoryChanged;
        public CallHistoryItemModel[] CallHistory { get; private set; } = new CallHistoryItemModel[0];
        /// <summary>
        /// Missed means unanswered and not outgoing.
        /// </summary>
        public CallHistoryItemModel[] MissedCalls => CallHistory.Where(c => !c.IsAnswered && c.Direction != CallDirection.Outgoing).ToArray();

        public async Task Refresh()
        {
            var items = new List<CallHistoryItemModel>();
            // Devices are fetched one after another. A failing fetch aborts the refresh, and the
            // previous history stays.
            foreach (var d in _session.DeviceHub.Devices)
            {
                var f = d.CallHistoryFeature();
                if (f != null)
                    items.AddRange((await f.FetchCallHistory().ConfigureAwait(false)).Select(i => CallHistoryItemModel.FromItem(i, d.LoadInfo?.Id)));
            }
            CallHistory = items.OrderByDescending(i => i.StartTimeUtc).ToArray();
            CallHistoryChanged?.Invoke(this, System.EventArgs.Empty);
        }

        private async Task SafeRefresh()
        {
            try
            {
                await Refresh().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Warning("Call history: " + e.Message);
            }
        }
    }

    /// <summary>Own availability (through the devices' peer features) and the directory search.</summary>
    public class PeerHubManager : IPeerHubManager
    {
        private readonly UcSession _session;
        /// <summary>
        /// Unknown until some feature raises MyAvailabilityChanged; the last one raised wins.
        /// </summary>
        private AvailabilityPair _availability = new AvailabilityPair(IXRIRIX.Common.Availability.Unknown);

        public PeerHubManager(UcSession session)
        {
            _session = session;
            session.DeviceHub.DevicesChanged += (s, e) =>
            {
                // Removing before adding keeps one handler per feature and device, since
                // DevicesChanged fires again on every change.
                foreach (var f in PeerFeatures)
                {
                    f.MyAvailabilityChanged -= OnMyAvailabilityChanged;
                    f.MyAvailabilityChanged += OnMyAvailabilityChanged;
                }
                foreach (var d in session.DeviceHub.Devices)
                {
                    d.ReadyChanged -= OnDeviceReadyChanged;
                    d.ReadyChanged += OnDeviceReadyChanged;
                }
            };
            session.LoggedIn += (s, e) =>
            {
                // A device may have become ready before login, when the handler returned early, so
                // each device is checked again here.
                foreach (var d in session.DeviceHub.Devices)
                    OnDeviceReadyChanged(d, System.EventArgs.Empty);
            };
        }

        /// <summary>
        /// Once a device of the logged-in session is ready, every colleague of its directory is
        /// monitored, so their hook state is known.
        /// </summary>
        private async void OnDeviceReadyChanged(object sender, System.EventArgs e)
        {
            var device = (IDevice)sender;
            var f = device.PeerFeature();
            // The handler runs on every readiness change. Only a ready device of a logged-in
            // session goes on.
            if (!_session.IsLoggedIn || !device.IsReady || f == null)
                return;
            try
            {
                foreach (var peer in await f.FetchPeers().ConfigureAwait(false))
                    if (f.GetMonitoredPeerById(peer.Id) == null)
                        await f.MonitorPeer(peer).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Warning("Monitoring of the colleagues: " + ex.Message);
            }
        }

        private IEnumerable<IPeerFeature> PeerFeatures => _session.DeviceHub.Devices.Select(d => d.PeerFeature()).Where(f => f != null);

        public event EventHandler AvailabilityChanged;
        public AvailabilityPair Availability => _availability;

        public Availability[] SupportedAvailabilities => new[]
        {
            IXRIRIX.Common.Availability.Available, IXRIRIX.Common.Availability.Busy, IXRIRIX.Common.Availability.DoNotDisturb,
            IXRIRIX.Common.Availability.OutOfOffice,
        };

        public async Task SetMyAvailability(AvailabilityPair availability)
        {
            // A feature that doesn't support this availability is logged and skipped. Any other
            // failure ends the loop, and the remaining features aren't updated.
            foreach (var f in PeerFeatures)
            {
                try
                {
                    await f.UpdateMyAvailability(availability).ConfigureAwait(false);
                }
                catch (NotSupportedException e)
                {
                    Logger.Info($"Availability {availability.Availability}: {e.Message}");
                }
            }
        }

        public async Task<PeerHubPeerModel[]> SearchPeers(SearchParametersModel p)
        {
            var result = new List<PeerHubPeerModel>();
            foreach (var d in _session.DeviceHub.Devices)
            {
                var f = d.PeerFeature();
                if (f == null)
                    continue;
                // Each directory is asked for all its matches from the start. Paging is applied
                // once, to the combined list at the end.
                var parameters = CrmAddinManager.ToSearchParameters(p);
                parameters.Offset = 0;
                parameters.Count = int.MaxValue;
                Peer[] peers;
                try
                {
                    peers = await f.SearchPeers(parameters).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // A directory that can't take this search (Webex finds names and e-mail addresses only) finds nobody.
                    Logger.Warning($"Peer search on {d.LoadInfo?.Id}: {e.Message}");
                    continue;
                }
                foreach (var peer in peers)
                {
                    var m = f.GetMonitoredPeerById(peer.Id);
                    var model = new PeerHubPeerModel
                    {
                        Id = peer.Id,
                        DeviceId = d.LoadInfo?.Id,
                        Contact = ContactModel.FromContact(peer.Contact),
                        Email = peer.EmailAddress,
                        HookState = m != null && m.Info.GetAs("HookState", out HookState hs) ? hs : HookState.Unknown,
                        IsOnline = m != null && m.Info.GetAs("IsOnline", out bool online) && online,
                    };
                    // Profiles are fetched one by one for every match, before the paging.
                    if (p.WithPictures)
                        model.Picture = (await f.FetchPeerProfile(peer).ConfigureAwait(false))?.Photo?.Buffer;
                    result.Add(model);
                }
            }
            // Paging spans the directories in device order. For example, Offset 20 and Count 10
            // over two directories of 15 matches each give the last 10 matches of the second.
            return result.Skip(p.Offset).Take(p.Count).ToArray();
        }

        private void OnMyAvailabilityChanged(object sender, AvailabilityPairEventArgs e)
        {
            _availability = e.Availability;
            AvailabilityChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }

    /// <summary>Call settings through the primary device's profile-settings feature.</summary>
    public class ProfileSettingsManager : IProfileSettingsManager
    {
        private readonly UcSession _session;

        public ProfileSettingsManager(UcSession session)
        {
            _session = session;
        }

        /// <summary>
        /// The first device in hub order that offers the feature, looked up on every call. Throws
        /// NotSupportedException when no device does.
        /// </summary>
        private IProfileSettingsFeature Feature =>
            _session.DeviceHub.Devices.Select(d => d.ProfileSettingsFeature()).FirstOrDefault(f => f != null)
            ?? throw new NotSupportedException("No device offers call settings");

        public async Task<ProfileSettingModel> FetchSetting(Type settingType) =>
            ProfileSettingModel.FromSetting(await Feature.FetchSetting(settingType).ConfigureAwait(false));

        public Task PushSetting(ProfileSettingModel setting) => Feature.UpdateSetting(setting.Setting);
    }
}
