/*
 * Connects add-ins to the UC session, its device and call hubs, and the CRM, peer, profile and
 * call-history managers through one IAddinHost object. The constructor subscribes to session, hub
 * and manager events. Each handler wraps what changed in an EventModel subclass and passes it to
 * OnEvent, which raises Event with no recipient id. HandleNewClient instead raises an Initial
 * event addressed to one recipient. Queries and commands mostly forward to a manager or hub, and
 * call commands look calls up by id in the merged call hub. Sounds started by PlaySound stay in a
 * dictionary under a generated id until StopSound removes them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.AddinHost.Models;
using IXRIRIX.Common;
using IXRIRIX.Common.Application;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Presentation;
using UC.Domain;
using UC.Domain.Blobs;
using UC.Domain.EventArgs;
using UC.Domain.Managers;
using UC.Domain.MergedCallHub;
using UC.Domain.Models;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Services.EventBusMessages;

namespace IXRIRIX.AddinHost {
	public class DefaultAddinHost : IAddinHost {
		/// <summary>
		/// Call states in which HangupFirstCall will hang up a call. HashSet lookup matches exact
		/// flag combinations, so a state that is not listed is skipped: Talking | LocalHold |
		/// RemoteHold is not a member, for example.
		/// </summary>
		private static readonly HashSet<CallState> HangupCallStates = new HashSet<CallState> {
			CallState.Setup,
			CallState.Setup | CallState.RemoteHold,
			CallState.Setup | CallState.LocalHold,
			CallState.Ringing,
			CallState.Ringing | CallState.RemoteHold,
			CallState.Ringing | CallState.LocalHold,
			CallState.LocalHold | CallState.RemoteHold,
			CallState.Talking,
			CallState.Talking | CallState.LocalHold,
			CallState.Talking | CallState.RemoteHold
		};

		private readonly UcSession _session;
		private readonly ICrmAddinManager _crmAddinManager;
		private readonly IDeviceHubManager _deviceHubManager;
		private readonly IMergedCallHubManager _mergedCallHubManager;
		private readonly IPeerHubManager _peerHubManager;
		private readonly INotificationManager _notificationManager;
		private readonly IProfileSettingsManager _profileSettingsManager;
		private readonly ICallHistoryManager _callHistoryManager;
		private readonly IApplication _app;
		private readonly IViewService _viewService;
		private readonly IEventBusService _eventBusService;
		private readonly AudioAdapter _audioAdapter;
		private readonly VirtualAddinHostDevice _virtualDevice;
		/// <summary>
		/// Maps the GUID string returned by PlaySound to its sound, so StopSound can find it later.
		/// Entries are removed only by StopSound.
		/// </summary>
		private readonly ConcurrentDictionary<string, ISound> _playingSounds = new ConcurrentDictionary<string, ISound>();

		/// <summary>
		/// Stores the dependencies and subscribes to their events. Handlers can therefore fire as
		/// soon as construction finishes. The subscriptions are never removed in this class.
		/// </summary>
		public DefaultAddinHost(
			UcSession session,
			ICrmAddinManager crmAddinManager,
			IDeviceHubManager deviceHubManager,
			IMergedCallHubManager mergedCallHubManager,
			IPeerHubManager peerHubManager,
			INotificationManager notificationManager,
			IProfileSettingsManager profileSettingsManager,
			ICallHistoryManager callHistoryManager,
			IApplication app,
			IViewService viewService,
			IEventBusService eventBusService
		) {
			_session = session;
			_audioAdapter = new AudioAdapter();

			_session.DeviceHub.TelephonyFeature().HookStateChanged += OnHookStateChanged;
			_session.DeviceHub.TelephonyFeature().DndChanged += OnDndChanged;
			_session.DeviceHub.OwnerContactExtChanged += DeviceHubOnOwnerExtContactChanged;
			_session.DeviceHub.OwnerContactIntChanged += DeviceHubOnOwnerIntContactChanged;
			_session.ConfigurationUpdated += SessionOnConfigurationUpdated;

			_crmAddinManager = crmAddinManager;
			_crmAddinManager.LoadedAddinsChanged += CrmAddinManagerOnLoadedAddinsChanged;
			_crmAddinManager.CallInfoFetched += CrmAddinManagerOnCallInfoFetched;

			_deviceHubManager = deviceHubManager;
			_deviceHubManager.DevicesLoaded += DeviceHubManagerOnDevicesLoaded;

			_mergedCallHubManager = mergedCallHubManager;

			_peerHubManager = peerHubManager;

			_notificationManager = notificationManager;

			_profileSettingsManager = profileSettingsManager;

			_callHistoryManager = callHistoryManager;
			_callHistoryManager.CallHistoryChanged += CallHistoryManagerOnCallHistoryChanged;

			_app = app;

			_viewService = viewService;

			_peerHubManager.AvailabilityChanged += PeerHubManagerOnAvailabilityChanged;

			_eventBusService = eventBusService;
			_eventBusService.EventPosted += EventBusServiceOnEventPosted;

			_session.MergedCallHub.MergedCallsChanged += MergedCallHubOnMergedCallsChanged;
			_session.MergedCallHub.MakeCallRequest += MergedCallHubOnMakeCallRequest;

			_virtualDevice = new VirtualAddinHostDevice();

			// The virtual device is loaded and added to the device hub on a background task. It
			// may not be in the hub yet when the constructor returns, and an exception from Load
			// is not observed here.
			Task.Run(async () => {
				await _virtualDevice.Load(new DeviceLoadInfo {Id = "VirtuallAddinHostDevice", DeviceName = "Virtual Addin Host Device"});
				_session.DeviceHub.AddDevice(_virtualDevice);
			});
		}

		private void CrmAddinManagerOnCallInfoFetched(object sender, FetchCrmInfoEventArgs e) {
			OnEvent(new CrmLookupEventModel(e.Call, e.Result, e.Number));
		}

		/// <summary>
		/// Only a QuitEventBusMessage is turned into an Unload event; every other bus message is
		/// ignored. Unload itself raises the same event type.
		/// </summary>
		private void EventBusServiceOnEventPosted(object sender, EventPostedEventArgs e) {
			if (e.Message is QuitEventBusMessage) {
				OnEvent(new EventModel(EventType.Unload));
			}
		}

		private void OnDndChanged(object sender, DndChangedEventArgs e) {
			OnEvent(new DndChangedEventModel(e.NewDnd));
		}

		private void MergedCallHubOnMakeCallRequest(object sender, MakeCallRequestEventArgs e) {
			OnEvent(new MakeCallRequestEventModel(e.Request));
		}

		private void SessionOnConfigurationUpdated(object sender, System.EventArgs e) {
			OnEvent(new EventModel(EventType.ConfigurationChanged));
		}

		private void DeviceHubManagerOnDevicesLoaded(object sender, System.EventArgs e) {
			OnEvent(new EventModel(EventType.DeviceConfigurationChanged));
		}

		private void CrmAddinManagerOnLoadedAddinsChanged(object sender, System.EventArgs e) {
			OnEvent(new EventModel(EventType.CrmConfigurationChanged));
		}

		/// <summary>
		/// The payload is read from the manager's current lists, not from the event arguments, so
		/// it reflects the history at the moment the handler runs.
		/// </summary>
		private void CallHistoryManagerOnCallHistoryChanged(object sender, System.EventArgs e) {
			OnEvent(new CallHistoryChangedEventModel(_callHistoryManager.CallHistory, _callHistoryManager.MissedCalls));
		}

		private void DeviceHubOnOwnerIntContactChanged(object sender, ContactChangedEventArgs e) {
			OnEvent(new OwnerContactChangedEventModel(EventType.OwnerContactIntChanged, ContactModel.FromContact(e.Contact)));
		}

		private void DeviceHubOnOwnerExtContactChanged(object sender, ContactChangedEventArgs e) {
			OnEvent(new OwnerContactChangedEventModel(EventType.OwnerContactExtChanged, ContactModel.FromContact(e.Contact)));
		}

		/// <summary>
		/// The availability sent is whatever the peer manager holds when the handler runs.
		/// </summary>
		private void PeerHubManagerOnAvailabilityChanged(object sender, System.EventArgs e) {
			OnEvent(new AvailabilityChangedEventModel {
				Payload = _peerHubManager.Availability
			});
		}

		private void OnHookStateChanged(object sender, HookStateChangedEventArgs e) {
			OnEvent(new HookStateChangedEventModel(e.NewState));
		}

		/// <summary>
		/// This assumes the event sender is the MergedCallHub; the payload carries that hub's full
		/// current call list, not only the calls that changed.
		/// </summary>
		private void MergedCallHubOnMergedCallsChanged(object sender, System.EventArgs e) {
			var mergedCallHub = sender.Cast<MergedCallHub>();
			OnEvent(new CallsChangedEventModel {
				Payload = new CallsChangedEventModel.CallsChangedModel {
					Calls = mergedCallHub.MergedCalls
				}
			});
		}

		private DeviceHub DeviceHub => _session.DeviceHub;

		private MergedCallHub CallHub => _session.MergedCallHub;

		private ITelephonyFeature TelephonyFeature => DeviceHub.TelephonyFeature();

		public void RemoveDevice(IDevice device) {
			DeviceHub.RemoveDevice(device);
		}

		public void AddDevice(IDevice device) {
			DeviceHub.AddDevice(device);
		}

		/// <summary>
		/// Maps a view name to a ViewRole without regard to case, so "CallHistory" and
		/// "callhistory" both work. Any other name throws NotSupportedException before anything is
		/// queued.
		/// </summary>
		public Task ShowView(string view) {
			var viewRole = view.ToStringEmptyIfNull().ToLower() switch {
				"configuration" => ViewRole.Configuration,
				"callhistory" => ViewRole.CallHistory,
				_ => throw new NotSupportedException(view),
			};
			// Navigation is handed to the UI context, and the returned task is already complete,
			// so callers cannot await the navigation or see its errors.
			UiContext.Execute(async () => {
				await _viewService.NavigateTo(viewRole, this);
			});
			return Task.CompletedTask;
		}

		public MergedCallModel[] Calls => CallHub.MergedCalls;

		public CrmAddinModel[] CrmAddins => _crmAddinManager.LoadedAddins.ToArray();

		public Task<CrmAddressBookRecordTypeModel[]> GetRecordTypesForAddin(CrmAddinModel addin) => Task.FromResult(_crmAddinManager.GetRecordTypesForAddin(addin));

		public Task<ProfileSettingModel> FetchProfileSetting<T>() where T : IProfileSetting => _profileSettingsManager.FetchSetting(typeof(T));

		/// <summary>
		/// Results arrive through a callback and are collected in a ConcurrentBag, which accepts
		/// adds from several threads. The returned array is not in a guaranteed order. A null
		/// addinId is passed through unchanged.
		/// </summary>
		public async Task<CrmAddinSearchResultModel[]> SearchCrm(SearchParametersModel p, string addinId = null) {
			var bag = new ConcurrentBag<CrmAddinSearchResultModel>();
			await _crmAddinManager.Search(p, addinId, model => { bag.Add(model); });
			return bag.ToArray();
		}

		public Task<PeerHubPeerModel[]> SearchPeers(SearchParametersModel p) => _peerHubManager.SearchPeers(p);

		public ContactModel OwnerContactExt => ContactModel.FromContact(DeviceHub.OwnerContactExt);

		/// <summary>
		/// Built fresh on each read from the session's user profile, with InternalTel used as the
		/// number, dial string and display number. OwnerContactExt and the OwnerContactIntChanged
		/// event payload come from the device hub instead.
		/// </summary>
		public ContactModel OwnerContactInt {
			get {
				var p = _session.UserProfile;
				return new ContactModel(p.InternalTel) {
					Department = p.Department,
					DialString = p.InternalTel,
					DisplayTel = p.InternalTel,
					DisplayName = p.Name,
					Email = p.Email,
					Type = ContactModel.ContactType.Device
				};
			}
		}

		public bool IsReady => _session.IsLoggedIn;

		public ConfigurationBlob Configuration => _session.GetConfigurationBlob();

		public UserProfile UserProfile => _session.UserProfile;

		public LoginCredentials LoginCredentials => _session.Credentials;

		public HookState HookState {
			get => TelephonyFeature.HookState;
			set => TelephonyFeature.HookState = value;
		}

		public bool IsDnd => TelephonyFeature.IsDnd;

		public DeviceModel[] Devices => _deviceHubManager.AllLoadedDevices;

		public AvailabilityPair Availability => _peerHubManager.Availability;

		public Availability[] SupportedAvailabilities => _peerHubManager.SupportedAvailabilities;

		public CallHistoryItemModel[] MissedCalls => _callHistoryManager.MissedCalls;

		public DeviceModel[] TelephonyDevices => _deviceHubManager.AllLoadedTelephonyDevices;

		/// <summary>
		/// Hangs up only the first telephony call whose state is in HangupCallStates. If there is
		/// none, it returns a completed task.
		/// </summary>
		public Task HangupFirstCall() {
			var firstCall = DeviceHub.TelephonyFeature().Calls.FirstOrDefault(w => HangupCallStates.Contains(w.CallState));
			return firstCall == null ? Task.CompletedTask : firstCall.Hangup();
		}

		/// <summary>
		/// Picks the first call whose state is exactly Ringing and whose AORs contain the line id
		/// of the preferred dialing endpoint, then answers it on that endpoint. A ringing call with
		/// a hold flag set does not match.
		/// </summary>
		public Task AnswerRingingCall() {
			var firstCall = DeviceHub.TelephonyFeature().Calls.FirstOrDefault(w => w.CallState == CallState.Ringing && w.AorsOrDefault.Contains(DeviceHub.PreferredDialingEndpointOrDefault.LineId));
			return firstCall?.Answer(DeviceHub.PreferredDialingEndpointOrDefault) ?? Task.CompletedTask;
		}

		public Task ComposeCall(string text) {
			_notificationManager.ComposeCall(text);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Returns a number only when the text parses to exactly one prepared number. Zero or
		/// several numbers give null. The number is created against the device hub's area.
		/// </summary>
		public PhoneNumber ParseNumber(string text) {
			Logger.Trace("text: " + text);
			var preparedNumbers = PreparedNumber.ParseSimpleText(text).ToArray();
			if (preparedNumbers.Length != 1) {
				Logger.Debug("No numbers parsed from " + text);
				return null;
			}
			var preparedNumber = preparedNumbers.First();
			return AreaProvider.Default.CreateNumber(preparedNumber.DialString, DeviceHub.Area);
		}

		/// <summary>
		/// Sends a change only when the new or the current availability is DoNotDisturb, and then
		/// returns the requested value. Other changes are not sent and return the current
		/// availability; for example, switching from one non-DND value to another leaves it as it
		/// was. A failure is logged and also returns the current availability.
		/// </summary>
		public async Task<Availability> ChangeAvailability(Availability availability) {
			var currentAvailability = _peerHubManager.Availability;
			try {
				if (availability == IXRIRIX.Common.Availability.DoNotDisturb || currentAvailability.Availability == IXRIRIX.Common.Availability.DoNotDisturb) {
					await _peerHubManager.SetMyAvailability(new AvailabilityPair(availability));
					return availability;
				}
			} catch (Exception e) {
				Logger.Exception(e);
			}
			return currentAvailability.Availability;
		}

		/// <summary>
		/// An unparseable destination throws InvalidOperationException synchronously instead of
		/// returning a faulted task.
		/// </summary>
		public Task<MergedCallModel> MakeCall(string destination) {
			if (PreparedNumber.TryParseSimpleText(destination, out var preparedNumber)) {
				return _mergedCallHubManager.MakeCall(preparedNumber);
			}
			throw new InvalidOperationException("Bad phone number: " + destination);
		}

		public Task Pickup(string destination) => _mergedCallHubManager.PickupCall(destination);

		/// <summary>
		/// The destination argument is used only by Deflect, the TransferBlind, TransferConsult and
		/// TransferVm actions, and SendDigits, where it carries the digits. Any other action
		/// ignores it. An unknown action throws NotImplementedException synchronously.
		/// </summary>
		public Task DoCallAction(CallAction action, string callId, string destination) {
			var call = CallHub[callId];
			switch (action) {
				case CallAction.Answer:
					return _mergedCallHubManager.Answer(call);
				case CallAction.Hangup:
					return _mergedCallHubManager.Hangup(call);
				case CallAction.Hold:
					return _mergedCallHubManager.Hold(call);
				case CallAction.Unhold:
					return _mergedCallHubManager.Unhold(call);
				case CallAction.Deflect:
					return _mergedCallHubManager.Deflect(call, destination);
				case CallAction.TransferBlind:
					return _mergedCallHubManager.TransferBlind(call, destination);
				case CallAction.TransferConsult:
					return _mergedCallHubManager.TransferConsult(call, destination);
				case CallAction.TransferVm:
					return _mergedCallHubManager.TransferVm(call, destination);
				case CallAction.SendDigits:
					return _mergedCallHubManager.SendDigits(call, destination);
				case CallAction.TransferCancel:
					return _mergedCallHubManager.TransferCancel(call);
				case CallAction.TransferComplete:
					return _mergedCallHubManager.TransferComplete(call);
				case CallAction.Conference:
					return _mergedCallHubManager.Conference(call);
				default:
					throw new NotImplementedException(action.ToString());
			}
		}

		public Task<VersionModel> GetVersion() => Task.FromResult(Version);

		public event EventHandler<AddinHostEventEventArgs> Event;

		/// <summary>
		/// Actions of the Search kind are posted to the event bus as a CrmActionEventBusMessage
		/// rather than run by the CRM manager. All other kinds are run with the optional call
		/// source.
		/// </summary>
		public async Task DoCrmAction(string actionUniqueId, ICallSourceModel callSourceModel = null) {
			var action = await _crmAddinManager.DecodeAction(actionUniqueId);
			if (action.SpecialKind == AddinActionKind.Search) {
				_eventBusService.Post(new CrmActionEventBusMessage(action));
			} else {
				await _crmAddinManager.DoAction(action, callSourceModel);
			}
		}

		/// <summary>
		/// Builds a new VersionModel on each read from the branding string and the platform
		/// version.
		/// </summary>
		private VersionModel Version => new VersionModel {
			ProductName = Branding.Current.GetString("ProductNameString"),
			ProductVersion = Platform.Current.Version.ToString()
		};

		/// <summary>
		/// Sends an Initial event with the current calls and version to the given recipient only.
		/// OnEvent events leave the recipient null.
		/// </summary>
		public void HandleNewClient(string recipientId) {
			Event.Raise(this, new AddinHostEventEventArgs(new InitialEventModel {Payload = new InitialEventModel.PayloadModel {Calls = _session.MergedCallHub.MergedCalls, Version = Version}}, recipientId));
		}

		public void RunProgram(string program, string args) {
			Process.Start(program, args);
		}

		/// <summary>
		/// Each call loads the file anew, stores the sound under a new GUID and starts playback.
		/// The caller needs the returned id to stop it.
		/// </summary>
		public string PlaySound(string fileName) {
			var id = Guid.NewGuid().ToString();
			var audioFile = _audioAdapter.LoadSound(AudioDeviceType.Playback, RawSound.FromFile(fileName));
			_playingSounds[id] = audioFile;
			audioFile.Play();
			return id;
		}

		public DeviceLoadInfo[] AvailableDevices => _deviceHubManager.AvailableDevices;

		/// <summary>
		/// An unknown or already stopped id does nothing.
		/// </summary>
		public void StopSound(string id) {
			if (_playingSounds.TryRemove(id, out var sound)) {
				sound.Stop();
			}
		}

		/// <summary>
		/// Every hub and manager notification passes through here with no recipient id.
		/// </summary>
		private void OnEvent(EventModel em) {
			Event.Raise(this, new AddinHostEventEventArgs(em));
		}

		public Task PushProfileSetting(ProfileSettingModel s) => _profileSettingsManager.PushSetting(s);

		/// <summary>
		/// Raises Unload before logging out, so listeners are notified while the session is still
		/// logged in.
		/// </summary>
		public async Task Unload() {
			try {
				OnEvent(new EventModel(EventType.Unload));

				if (_session.IsLoggedIn) {
					await _session.Logout();
				}
			} finally {
				// The application is ended on the UI context even if raising the event or logging
				// out throws.
				UiContext.Execute(_app.End);
			}
		}

		public bool CheckFeature(ControlledFeature f) => _session.CheckFeature(f);

		/// <summary>
		/// Only raises a RegisterApiAddress event carrying the address; nothing is stored in the
		/// host.
		/// </summary>
		public Task RegisterApiAddress(string apiAddress) {
			OnEvent(new RegisterApiAddressEventModel(apiAddress));
			return Task.CompletedTask;
		}
	}
}
