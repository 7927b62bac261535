/*
 * Defines the contract an add-in uses to work with its host: read-only snapshots of configuration,
 * profile, devices, availability, missed calls and owner contacts, plus async operations for call
 * control, CRM and peer search, profile settings, sounds and unloading. Changes reach subscribers
 * through the single Event, and EventType names each kind of notification carried there.
 */
using System;
using System.Threading.Tasks;
using IXRIRIX.AddinHost.Models;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.Localization;
using UC.Domain;
using UC.Domain.Blobs;
using UC.Domain.Models;
using IXRIRIX.Presentation.Misc;

namespace IXRIRIX.AddinHost
{
	/// <summary>
	/// Kinds of host notifications; the names cover call, availability, contact, history,
	/// configuration and DND changes, requests from the host side, and unload.
	/// </summary>
	public enum EventType
	{
		Initial,
		CallsChanged,
		HookStateChanged,
		AvailabilityChanged,
		OwnerContactIntChanged,
		OwnerContactExtChanged,
		CallHistoryChanged,
		CrmConfigurationChanged,
		DeviceConfigurationChanged,
		ConfigurationChanged,
		MakeCallRequest,
		DndChanged,
		Unload,
		CrmLookup,
		RegisterApiAddress,
		CallActionRequest,
		CustomCallAction
	}

	public interface IAddinHost
	{
		ConfigurationBlob Configuration
		{
			get;
		}

		UserProfile UserProfile
		{
			get;
		}

		LoginCredentials LoginCredentials
		{
			get;
		}

		/// <summary>
		/// HookState is the only member of the interface with a setter; every other property is
		/// read-only.
		/// </summary>
		HookState HookState
		{
			get;
			set;
		}

		DeviceLoadInfo[] AvailableDevices
		{
			get;
		}

		bool IsDnd
		{
			get;
		}

		DeviceModel[] Devices
		{
			get;
		}

		AvailabilityPair Availability
		{
			get;
		}

		Availability[] SupportedAvailabilities
		{
			get;
		}

		CallHistoryItemModel[] MissedCalls
		{
			get;
		}

		DeviceModel[] TelephonyDevices
		{
			get;
		}

		Task HangupFirstCall();

		Task AnswerRingingCall();

		Task<MergedCallModel> MakeCall(string text);

		Task ComposeCall(string text);

		PhoneNumber ParseNumber(string text);

		Task<Availability> ChangeAvailability(Availability availability);

		void RemoveDevice(IDevice device);

		void AddDevice(IDevice device);

		Task ShowView(string view);

		CrmAddinModel[] CrmAddins
		{
			get;
		}

		Task<CrmAddressBookRecordTypeModel[]> GetRecordTypesForAddin(CrmAddinModel addin);

		/// <summary>
		/// The type argument chooses which profile setting is fetched; callers cast the returned
		/// model's Setting to that same type before changing it and sending it back with
		/// PushProfileSetting.
		/// </summary>
		Task<ProfileSettingModel> FetchProfileSetting<T>() where T : IProfileSetting;

		/// <summary>
		/// A null addinId is the default, so callers may omit it.
		/// </summary>
		Task<CrmAddinSearchResultModel[]> SearchCrm(SearchParametersModel sp, string addinId = null);

		Task<PeerHubPeerModel[]> SearchPeers(SearchParametersModel p);

		ContactModel OwnerContactExt
		{
			get;
		}

		ContactModel OwnerContactInt
		{
			get;
		}

		Task Pickup(string dst);

		Task DoCallAction(CallAction action, string callId, string destination);

		Task<VersionModel> GetVersion();

		event EventHandler<AddinHostEventEventArgs> Event;

		Task DoCrmAction(string actionId, ICallSourceModel callSourceModel = null);

		void HandleNewClient(string recipientId);

		string PlaySound(string fileName);

		void StopSound(string id);

		Task PushProfileSetting(ProfileSettingModel s);

		Task Unload();

		bool CheckFeature(ControlledFeature f);

		Task RegisterApiAddress(string apiAddress);
	}
}
