/*
 * DemoAddinHost implements IAddinHost on top of a UcSession and the telephony feature of a single
 * current device. Changes to the session's merged calls are repackaged as CallsChangedEventModel
 * and raised through Event. Methods that touch calls or hook state go through _telephony, so
 * AddDevice must come before them and RemoveDevice makes them fail again.
 * MemoryKeyValueStorageFactory hands out a new in-memory store on every request, and
 * MemoryKeyValueStorage keeps its values in one dictionary guarded by an async reader/writer lock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.AddinHost;
using IXRIRIX.AddinHost.Models;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Storage;
using UC.Domain;
using UC.Domain.Blobs;
using UC.Domain.Models;
using IXRIRIX.Extensibility.WebServer.Default;
using IKeyValueStorage = IXRIRIX.Common.Storage.IKeyValueStorage;

namespace CrmAddins.Telleren
{
    /// <summary>
    /// Only one device is tracked at a time: a second AddDevice replaces _device and _telephony,
    /// while the earlier device stays registered in the session's device hub.
    /// </summary>
    public class DemoAddinHost : IAddinHost
    {
        public ConfigurationBlob Configuration { get; }

        private UcSession _ucSession;

        /// <summary>
        /// Both fields are null until AddDevice and again after RemoveDevice, and members that
        /// dereference _telephony throw NullReferenceException in that window.
        /// </summary>
        private IDevice _device;
        private ITelephonyFeature _telephony;

        /// <summary>
        /// Subscribing here means call changes are forwarded from the moment the host is created,
        /// before any device is added.
        /// </summary>
        internal DemoAddinHost(UcSession session)
        {
            _ucSession = session;
            _ucSession.MergedCallHub.MergedCallsChanged += MergedCallHub_MergedCallsChanged;
        }

        /// <summary>
        /// If the sender is not a MergedCallHub, the event still fires, with a null Calls array.
        /// </summary>
        private void MergedCallHub_MergedCallsChanged(object sender, System.EventArgs e)
        {
            InvokeCallsChanged((sender as MergedCallHub)?.MergedCalls);
        }

        public void AddDevice(IDevice device)
        {
            _ucSession.DeviceHub.AddDevice(device);

            _device = device;
            _telephony = _device.TelephonyFeature();
        }

        /// <summary>
        /// The current device is cleared whichever device is passed, so removing a device other
        /// than the last one added still leaves the host without telephony.
        /// </summary>
        public void RemoveDevice(IDevice device)
        {
            _ucSession.DeviceHub.RemoveDevice(device);

            _device = null;
            _telephony = null;
        }

        /// <summary>
        /// Event is invoked synchronously, on whatever thread MergedCallHub raises its change
        /// notification.
        /// </summary>
        private void InvokeCallsChanged(MergedCallModel[] calls)
        {
            var payload = new CallsChangedEventModel.CallsChangedModel
            {
                Calls = calls
            };
            var model = new CallsChangedEventModel {Payload = payload};
            var eventArgs = new AddinHostEventEventArgs(model, null);
            Event?.Invoke(this, eventArgs);
        }

        #region IAddinHost

        public UserProfile UserProfile { get; }
        public LoginCredentials LoginCredentials { get; }

        /// <summary>
        /// Reads and writes go straight to the current device's telephony feature; no value is
        /// cached here.
        /// </summary>
        public HookState HookState
        {
            get => _telephony.HookState;
            set => _telephony.HookState = value;
        }

        public bool IsDnd { get; }

        public DeviceModel[] Devices { get; }
        public AvailabilityPair Availability { get; }
        public Availability[] SupportedAvailabilities { get; }
        public CallHistoryItemModel[] MissedCalls { get; }
        public DeviceModel[] TelephonyDevices { get; }

        /// <summary>
        /// First throws InvalidOperationException when no call is ringing; with several ringing
        /// calls, the first one in the Calls order is answered.
        /// </summary>
        public Task AnswerRingingCall()
        {
            var call = _telephony.Calls.First(c => c.SimpleCallState == SimpleCallState.Ringing);
            return _telephony.Answer(call, null);
        }

        public Task<Availability> ChangeAvailability(Availability availability)
        {
            throw new System.NotImplementedException();
        }

        public Task ComposeCall(string text)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Calls are matched by HostId. An unknown id is logged and a completed task is returned
        /// without throwing, while an action outside the handled cases throws.
        /// </summary>
        public Task DoCallAction(CallAction action, string callId, string destination)
        {
            var call = _telephony.Calls.FirstOrDefault(c => c.HostId == callId);
            if (call == null)
            {
                Logger.Error($"Cannot {action}, Call not found: {callId}");
                return Task.CompletedTask;
            }

            switch (action)
            {
                case CallAction.Answer:
                    return call.Answer(null);
                case CallAction.Hangup:
                    return call.Hangup();
                case CallAction.Hold:
                    return call.Hold();
                // For SendDigits, the destination argument carries the digit string that is sent
                // on the call.
                case CallAction.SendDigits:
                    return call.SendDigits(destination);
                case CallAction.Unhold:
                    return call.Unhold();
                default:
                    throw new System.NotImplementedException();
            }
        }

        public Task DoCrmAction(string actionId, ICallSourceModel callSourceModel = null)
        {
            throw new System.NotImplementedException();
        }

        public Task<CrmAddinModel[]> GetCrmAddins()
        {
            throw new System.NotImplementedException();
        }

        public Task<CrmAddressBookRecordTypeModel[]> GetRecordTypesForAddin(CrmAddinModel addin)
        {
            throw new System.NotImplementedException();
        }

        public Task<ContactModel> GetOwnerContact()
        {
            throw new System.NotImplementedException();
        }

        #region IAddinHost

        public Task<VersionModel> GetVersion()
        {
            throw new System.NotImplementedException();
        }

        public void HandleNewClient(string recipientId)
        {
            throw new System.NotImplementedException();
        }

        public void RunProgram(string program, string args)
        {
            throw new System.NotImplementedException();
        }

        string IAddinHost.PlaySound(string fileName)
        {
            throw new System.NotImplementedException();
        }

        public void StopSound(string id)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        /// <summary>
        /// This hangs up whichever call comes first in the Calls collection, and First throws
        /// InvalidOperationException when there are no calls.
        /// </summary>
        public Task HangupFirstCall()
        {
            return _telephony.Calls.First().Hangup();
        }

        /// <summary>
        /// The method waits for the device to create the call, then wraps that single call in a
        /// MergedCallModel bound to this session.
        /// </summary>
        public async Task<MergedCallModel> MakeCall(string text)
        {
            var call = await _telephony.MakeCall(text, null, null).ConfigureAwait(false);
            return new MergedCallModel(new[] { call }, _ucSession, null, null);
        }

        /// <summary>
        /// The number is created relative to Area, which stays null until it is assigned through
        /// the internal setter.
        /// </summary>
        public PhoneNumber ParseNumber(string text)
        {
            return AreaProvider.Default.CreateNumber(text, Area);
        }

        public ContactModel OwnerContactInt { get; }

        /// <summary>
        /// Awaiting here makes a pickup failure surface through the returned task.
        /// </summary>
        public async Task Pickup(string dst)
        {
            await _telephony.PickupCall(dst, null).ConfigureAwait(false);
        }

        public Task<CrmAddinSearchResultModel[]> SearchCrm(SearchParametersModel sp, string addinId = null)
        {
            throw new System.NotImplementedException();
        }

        public Task<PeerHubPeerModel[]> SearchPeers(SearchParametersModel p)
        {
            throw new System.NotImplementedException();
        }

        public ContactModel OwnerContactExt { get; }

        public Task ShowView(string view)
        {
            throw new System.NotImplementedException();
        }

        public CrmAddinModel[] CrmAddins { get; }

        public event System.EventHandler<AddinHostEventEventArgs> Event;

        public DeviceLoadInfo[] AvailableDevices => throw new System.NotImplementedException();

        Task<VersionModel> IAddinHost.GetVersion()
        {
            throw new System.NotImplementedException();
        }

        public Task<ProfileSettingModel> FetchProfileSetting<T>() where T : IProfileSetting
        {
            throw new System.NotImplementedException();
        }

        public Task PushProfileSetting(ProfileSettingModel s)
        {
            throw new System.NotImplementedException();
        }

        public Task Unload()
        {
            throw new System.NotImplementedException();
        }

        public bool CheckFeature(ControlledFeature f)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Set from inside the assembly; ParseNumber passes it unchanged to AreaProvider.
        /// </summary>
        internal Area Area { get; set; }

        public Task RegisterApiAddress(string apiAddress)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Each call returns a fresh, empty store. Values written through one store are therefore not
    /// visible through a later store requested with the same id or name, and nothing outlives the
    /// returned object.
    /// </summary>
    public class MemoryKeyValueStorageFactory : IKeyValueStorageFactory
    {
        public IKeyValueStorage GetCrmAddinStorage(string crmAddinId)
        {
            return new MemoryKeyValueStorage();
        }

        public IKeyValueStorage GetTempStorage(string name)
        {
            return new MemoryKeyValueStorage();
        }

        public IKeyValueStorage GetUserStorage(string username)
        {
            return new MemoryKeyValueStorage();
        }

        public void MoveUserStorage(string oldPath, string newPath)
        {
            // NOOP
        }
    }

    /// <summary>
    /// Strings and byte arrays share one dictionary, so a key holds only the last value set, of
    /// either type.
    /// </summary>
    public class MemoryKeyValueStorage : IKeyValueStorage
    {
        /// <summary>
        /// Readers share the lock and writers hold it alone, because Dictionary does not support a
        /// write happening alongside other access.
        /// </summary>
        private IXRIRIX.Common.Misc.AsyncReaderWriterLock _locker = new IXRIRIX.Common.Misc.AsyncReaderWriterLock();

        private Dictionary<string, object> _storage = new Dictionary<string, object>();

        public async Task<byte[]> GetBytes(string key)
        {
            // ConfigureAwait(true) resumes on the captured context once the reader lock is
            // acquired.
            using (await _locker.ReaderLockAsync().ConfigureAwait(true))
            {
                // A missing key returns null. A key holding a string makes the cast throw
                // InvalidCastException.
                return _storage.TryGetValue(key, out var value) ? (byte[])value : null;
            }
        }

        public async Task SetBytes(string key, byte[] bytes)
        {
            using (await _locker.WriterLockAsync().ConfigureAwait(true))
            {
                // Storing null is allowed. Afterwards GetBytes returns null, just as for a missing
                // key, but HasKey returns true.
                _storage[key] = bytes;
            }
        }

        public async Task<string> GetString(string key)
        {
            using (await _locker.ReaderLockAsync().ConfigureAwait(true))
            {
                // As with GetBytes, a key that holds a byte array makes this cast throw
                // InvalidCastException.
                return _storage.TryGetValue(key, out var value) ? (string)value : null;
            }
        }

        public async Task SetString(string key, string value)
        {
            using (await _locker.WriterLockAsync().ConfigureAwait(true))
            {
                _storage[key] = value;
            }
        }

        public async Task<string[]> GetAllKeys()
        {
            using (await _locker.ReaderLockAsync().ConfigureAwait(true))
            {
                // ToArray copies the keys while the reader lock is held, so the caller gets a
                // snapshot that later writes do not change.
                return _storage.Keys.ToArray();
            }
        }

        public async Task<bool> HasKey(string key)
        {
            using (await _locker.ReaderLockAsync().ConfigureAwait(true))
            {
                return _storage.ContainsKey(key);
            }
        }

        /// <summary>
        /// Removing a key that is not present does nothing and does not throw.
        /// </summary>
        public async Task RemoveKey(string key)
        {
            using (await _locker.WriterLockAsync().ConfigureAwait(true))
            {
                if (_storage.ContainsKey(key))
                {
                    _storage.Remove(key);
                }
            }
        }
    }
}
