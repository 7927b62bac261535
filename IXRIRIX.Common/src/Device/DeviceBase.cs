using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Device
{
    /// <summary>A phone device the session loads: its features, readiness and owner.</summary>
    public interface IDevice
    {
        DeviceType DeviceType { get; }
        DeviceLoadInfo LoadInfo { get; }
        bool IsReady { get; }
        bool IsVirtual { get; }
        Contact OwnerContactInt { get; }
        Contact OwnerContactExt { get; }
        IFeature GetFeature(FeatureType type);
        Task Load(DeviceLoadInfo info);
        Task Unload(bool reset = false);
        event EventHandler ReadyChanged;
        event EventHandler OwnerContactChanged;
    }

    /// <summary>
    /// Base of every device: Load keeps the load info, runs InnerLoad and then a keep-alive loop
    /// that calls KeepAliveProc until the device is unloaded or the proc throws
    /// TerminateKeepAliveException; between rounds it waits NextIterationDelay (after a failure
    /// NextIterationDelayOnException), or less when ForceKeepAlive is called.
    /// </summary>
    public abstract class DeviceBase : IDevice
    {
        public const int DefaultKeepAliveDelay = 30000;

        private readonly object _sync = new object();
        private CancellationTokenSource _keepAliveCts;
        private Task _keepAliveTask;
        private TaskCompletionSource<bool> _force = NewForce();
        private bool _isReady;
        private Contact _ownerContactInt;
        private Contact _ownerContactExt;

        protected DeviceBase(DeviceType deviceType)
        {
            DeviceType = deviceType;
        }

        public DeviceType DeviceType { get; }
        public DeviceLoadInfo LoadInfo { get; private set; }
        public virtual bool IsVirtual => false;
        public bool IsLoaded => LoadInfo != null;

        /// <summary>The dialling area of the owner's line, used to read numbers without a country code.</summary>
        public Area Area { get; set; }

        public bool IsReady
        {
            get => _isReady;
            set
            {
                if (_isReady == value)
                    return;
                _isReady = value;
                ReadyChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event EventHandler ReadyChanged;
        public event EventHandler OwnerContactChanged;

        public Contact OwnerContactInt
        {
            get => _ownerContactInt;
            protected set
            {
                _ownerContactInt = value;
                OwnerContactChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public Contact OwnerContactExt
        {
            get => _ownerContactExt;
            protected set
            {
                _ownerContactExt = value;
                OwnerContactChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public virtual IFeature GetFeature(FeatureType type) => null;

        /// <summary>Builds a contact of this device's phone system.</summary>
        public Contact CreateContact(ContactInfo info) => Contact.Create(info ?? new ContactInfo(""));

        /// <summary>Sets readiness and the hook state the telephony feature reports.</summary>
        protected void ReadyState(bool isReady, HookState? hookState = null)
        {
            IsReady = isReady;
            var telephony = GetFeature(FeatureType.Telephony) as ITelephonyFeature;
            if (telephony != null)
                telephony.HookState = hookState ?? (isReady ? HookState.OnHook : HookState.Offline);
        }

        /// <summary>Ends the current wait of the keep-alive loop so the next round runs now.</summary>
        public void ForceKeepAlive()
        {
            lock (_sync)
                _force.TrySetResult(true);
        }

        public async Task Load(DeviceLoadInfo info)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            await Unload().ConfigureAwait(false);
            LoadInfo = info;
            Area = Area ?? AreaProvider.Default.CreateArea(info.ExternalTel ?? "");
            // The owner comes from the load info until the device learns better from its server.
            OwnerContactInt = CreateContact(new ContactInfo(info.InternalTel ?? info.Extension ?? "", info.OwnerName)
                { InternalInfo = new ContactInfo.InternalContactInfo { Email = info.Email, Department = info.Department } });
            OwnerContactExt = CreateContact(new ContactInfo(info.ExternalTel ?? "", info.OwnerName));
            var initialState = await InnerLoad(info).ConfigureAwait(false);
            var cts = new CancellationTokenSource();
            lock (_sync)
            {
                _keepAliveCts = cts;
                _keepAliveTask = Task.Run(() => KeepAliveLoop(new KeepAliveState(initialState, cts.Token)));
            }
        }

        public async Task Unload(bool reset = false)
        {
            Task loop;
            lock (_sync)
            {
                if (_keepAliveCts == null)
                    return;
                _keepAliveCts.Cancel();
                _force.TrySetResult(true);
                loop = _keepAliveTask;
                _keepAliveCts = null;
                _keepAliveTask = null;
            }
            try
            {
                await loop.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            await InnerUnload(reset).ConfigureAwait(false);
            IsReady = false;
        }

        private async Task KeepAliveLoop(KeepAliveState state)
        {
            var ct = state.CancellationToken;
            while (!ct.IsCancellationRequested)
            {
                // Taken before the round, so a ForceKeepAlive made during the round starts the next one at once.
                Task force;
                lock (_sync)
                {
                    if (_force.Task.IsCompleted)
                        _force = NewForce();
                    force = _force.Task;
                }

                int delay;
                try
                {
                    await KeepAliveProc(state).ConfigureAwait(false);
                    delay = state.NextIterationDelay;
                }
                catch (TerminateKeepAliveException e)
                {
                    Logger.Debug($"{DeviceType}: keep-alive ended: {e.Message}");
                    return;
                }
                catch (Exception e) when (!ct.IsCancellationRequested)
                {
                    Logger.Warning($"{DeviceType}: keep-alive failed: {e.Message}");
                    delay = state.NextIterationDelayOnException;
                }
                catch (Exception)
                {
                    return;
                }
                state.IsFirstTime = false;
                await Task.WhenAny(Task.Delay(Math.Max(0, delay), ct), force).ConfigureAwait(false);
            }
        }

        private static TaskCompletionSource<bool> NewForce() => new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        protected virtual Task KeepAliveProc(KeepAliveState arg) =>
            throw new TerminateKeepAliveException($"{DeviceType} has no keep-alive");

        /// <summary>Prepares the device; the result becomes KeepAliveState.InitialState.</summary>
        protected abstract Task<object> InnerLoad(DeviceLoadInfo cfg);

        protected abstract Task InnerUnload(bool reset);

        public override string ToString() => $"{DeviceType} {LoadInfo?.Id}";

        /// <summary>State handed to each keep-alive round.</summary>
        public class KeepAliveState
        {
            public KeepAliveState(object initialState, CancellationToken ct)
            {
                InitialState = initialState;
                CancellationToken = ct;
            }

            public object InitialState { get; }
            public CancellationToken CancellationToken { get; }
            public bool IsFirstTime { get; internal set; } = true;
            public int NextIterationDelay { get; set; } = DefaultKeepAliveDelay;
            public int NextIterationDelayOnException { get; set; } = DefaultKeepAliveDelay;
        }
    }

    /// <summary>Marks a device class and tells the DeviceType it serves.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DeviceDescriptionAttribute : Attribute
    {
        public DeviceDescriptionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public DeviceType DeviceType { get; set; }
        public string Author { get; set; }
        public string BrandingDescription { get; set; }

        /// <summary>
        /// Finds the device class for a DeviceType among the loaded assemblies. A type no class
        /// serves goes to the only device class of the assembly the profile came from, since
        /// providers name their own devices by the kind of phone (Ip, OAuthSoftphone ...).
        /// </summary>
        public static Type FindDeviceClass(DeviceType type, Assembly fromAssembly = null)
        {
            // SIP softphone profiles go to the SIP device; Teams connector profiles have no device.
            if (type == DeviceType.SipSoftphone || type == DeviceType.SoftPhone)
                type = DeviceType.Sip;
            if (type == DeviceType.TeamsConnector || type == DeviceType.VeldeDorTeam)
                return null;
            var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes)
                .Where(t => !t.IsAbstract && typeof(IDevice).IsAssignableFrom(t))
                .Select(t => new { Type = t, Attr = t.GetCustomAttribute<DeviceDescriptionAttribute>() })
                .Where(x => x.Attr != null).ToList();
            var exact = all.FirstOrDefault(x => x.Attr.DeviceType == type);
            if (exact != null)
                return exact.Type;
            var own = fromAssembly == null ? null : all.Where(x => x.Type.Assembly == fromAssembly).ToList();
            return own != null && own.Count == 1 ? own[0].Type : null;
        }

        public static IDevice CreateDevice(DeviceType type, Assembly fromAssembly = null)
        {
            var t = FindDeviceClass(type, fromAssembly);
            return t == null ? null : (IDevice)Activator.CreateInstance(t, true);
        }

        private static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
