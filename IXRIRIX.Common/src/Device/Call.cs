using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Misc;

namespace IXRIRIX.Common.Device
{
    /// <summary>
    /// What a device learned about a call. Unset fields (null, Unknown) leave the call's current
    /// value as it is.
    /// </summary>
    public class CallUpdateInfo
    {
        public CallUpdateInfo(string id, CallState state = CallState.Unknown)
        {
            Id = id;
            State = state;
        }

        public string Id { get; }
        public CallState State { get; set; }
        public CallDirection Direction { get; set; }
        public bool? IsCallerOwner { get; set; }
        public bool? IsCalledOwner { get; set; }
        public Contact Caller { get; set; }
        public Contact Called { get; set; }
        public DateTime? StartTimeUtc { get; set; }
        public Contact AcdGroup { get; set; }
        public string AcdGroupId { get; set; }
        public string Outcome { get; set; }
        public string EndpointAdd { get; set; }
        public string EndpointRemove { get; set; }
        public string EndpointReplace { get; set; }
        public Sounds? Sound { get; set; }
        public object Data { get; set; }

        public override string ToString() => $"{Id} {State}";
    }

    /// <summary>A call of one device, kept up to date by the device through its CallHub.</summary>
    public class Call
    {
        /// <summary>
        /// The set is guarded by SyncRoot, as are the fields written by Apply.
        /// </summary>
        private readonly HashSet<string> _aors = new HashSet<string>();

        protected internal Call(ITelephonyFeature feature, CallUpdateInfo info)
        {
            Feature = feature;
            HostId = info.Id;
            // This must be set before Apply so that an info carrying its own start time overwrites
            // the creation time.
            StartTimeUtc = DateTime.UtcNow;
            // No Updated is raised for the first values; CallHub announces a new call through
            // CallCreated instead.
            Apply(info);
        }

        public ITelephonyFeature Feature { get; }
        public string HostId { get; }
        public object SyncRoot { get; } = new object();
        public CallState CallState { get; private set; }
        public CallDirection Direction { get; private set; }
        public bool IsCallerOwner { get; private set; }
        public bool IsCalledOwner { get; private set; }
        public Contact CallerContact { get; private set; }
        public Contact CalledContact { get; private set; }
        public DateTime StartTimeUtc { get; private set; }
        public DateTime? AnswerTimeUtc { get; private set; }
        public Contact AcdGroup { get; private set; }
        public string AcdGroupId { get; private set; }
        public string Outcome { get; private set; }
        public Sounds Sound { get; private set; }

        /// <summary>The addresses (lines) the call is present on.</summary>
        public IReadOnlyCollection<string> Aors
        {
            get
            {
                lock (SyncRoot)
                    return _aors.ToArray();
            }
        }

        /// <summary>The call's addresses, or the primary line when it names none.</summary>
        public IReadOnlyCollection<string> AorsOrDefault => Aors.Count > 0 ? Aors : new[] { "Primary" };

        /// <summary>The party that is not the owner of the device.</summary>
        public Contact OtherParty => IsCallerOwner || Direction == CallDirection.Outgoing ? CalledContact : CallerContact;

        public bool IsHeld => (CallState & CallState.LocalHold) != 0;

        public SimpleCallState SimpleCallState
        {
            get
            {
                // Checks are ordered by priority: any end flag wins, then hold, talking, ringing
                // and setup. Example: Talking|LocalHold gives Held.
                var s = CallState;
                if ((s & (CallState.Disconnected | CallState.Ended | CallState.Failed | CallState.Busy | CallState.Idle)) != 0)
                    return SimpleCallState.Ended;
                if ((s & CallState.LocalHold) != 0)
                    return SimpleCallState.Held;
                if ((s & (CallState.Talking | CallState.Conference)) != 0)
                    return SimpleCallState.Talking;
                if ((s & CallState.Ringing) != 0)
                    return SimpleCallState.Ringing;
                return (s & CallState.Setup) != 0 ? SimpleCallState.Setup : SimpleCallState.Unknown;
            }
        }

        public event EventHandler<UpdatedEventArgs> Updated;

        /// <summary>Whether answering is done on the primary line only.</summary>
        public virtual bool AnswerRequiresPrimary => false;

        /// <summary>What can be done with the call in its state.</summary>
        public virtual CallAction Actions
        {
            get
            {
                var s = CallState;
                var a = CallAction.None;
                if ((s & CallState.Ringing) != 0)
                    a |= CallAction.Answer | CallAction.Deflect | CallAction.Hangup;
                if ((s & CallState.Setup) != 0)
                    a |= CallAction.Hangup;
                if ((s & (CallState.Talking | CallState.Conference)) != 0)
                {
                    a |= CallAction.Hangup | CallAction.SendDigits | CallAction.TransferBlind | CallAction.MuteAll | CallAction.Hoff
                         | CallAction.DropAll | CallAction.DropLocal | CallAction.Remove | CallAction.CallUs | CallAction.HandleScreenShare
                         | CallAction.RequestCallBackFwdMobil | CallAction.RequestCallBackFwdOffice;
                    // ?: binds looser than |, so the else branch adds both Hold and
                    // TransferConsult, and a held talking call gets only Unhold.
                    a |= (s & CallState.LocalHold) != 0 ? CallAction.Unhold : CallAction.Hold | CallAction.TransferConsult;
                }
                else if ((s & CallState.LocalHold) != 0)
                    a |= CallAction.Unhold | CallAction.Hangup | CallAction.TransferBlind;

                // A held call and another live call of the same device can be joined.
                var others = Feature?.Calls.Where(c => c != this && (c.CallState & (CallState.Talking | CallState.Setup)) != 0);
                if ((s & CallState.LocalHold) != 0 && others != null && others.Any())
                    a |= CallAction.TransferComplete | CallAction.Conference | CallAction.TransferCancel;
                return a;
            }
        }

        /// <summary>Takes over the set fields of the info and returns the names of what changed.</summary>
        public virtual UpdateResult Update(CallUpdateInfo info)
        {
            // Apply holds the lock, and Updated is raised after the lock is released.
            var r = Apply(info);
            if (r.HasChanges)
                Updated?.Invoke(this, new UpdatedEventArgs(r));
            return r;
        }

        private UpdateResult Apply(CallUpdateInfo info)
        {
            var r = new UpdateResult();
            lock (SyncRoot)
            {
                void Set<T>(string name, T value, Action<T> apply, T current)
                {
                    // A new value equal to the current one, by the type's default equality, is not
                    // reported as a change.
                    if (EqualityComparer<T>.Default.Equals(value, current))
                        return;
                    apply(value);
                    r.Add(name);
                }

                // Unknown means "not set", so a call can never be put back into the Unknown state.
                if (info.State != CallState.Unknown)
                {
                    // The answer time is taken only the first time a Talking flag appears. Later
                    // hold or end states keep it, and it is not reported among the changed names.
                    if ((info.State & CallState.Talking) != 0 && AnswerTimeUtc == null)
                        AnswerTimeUtc = DateTime.UtcNow;
                    Set(nameof(CallState), info.State, v => CallState = v, CallState);
                }
                if (info.Direction != CallDirection.Unknown)
                    Set(nameof(Direction), info.Direction, v => Direction = v, Direction);
                if (info.IsCallerOwner.HasValue)
                    Set(nameof(IsCallerOwner), info.IsCallerOwner.Value, v => IsCallerOwner = v, IsCallerOwner);
                if (info.IsCalledOwner.HasValue)
                    Set(nameof(IsCalledOwner), info.IsCalledOwner.Value, v => IsCalledOwner = v, IsCalledOwner);
                // Null means "not set" for these fields, so a party, group or outcome can't be
                // cleared through an update.
                if (info.Caller != null)
                    Set(nameof(CallerContact), info.Caller, v => CallerContact = v, CallerContact);
                if (info.Called != null)
                    Set(nameof(CalledContact), info.Called, v => CalledContact = v, CalledContact);
                if (info.StartTimeUtc.HasValue)
                    Set(nameof(StartTimeUtc), info.StartTimeUtc.Value, v => StartTimeUtc = v, StartTimeUtc);
                if (info.AcdGroup != null)
                    Set(nameof(AcdGroup), info.AcdGroup, v => AcdGroup = v, AcdGroup);
                if (info.AcdGroupId != null)
                    Set(nameof(AcdGroupId), info.AcdGroupId, v => AcdGroupId = v, AcdGroupId);
                if (info.Outcome != null)
                    Set(nameof(Outcome), info.Outcome, v => Outcome = v, Outcome);
                if (info.Sound.HasValue)
                    Set(nameof(Sound), info.Sound.Value, v => Sound = v, Sound);
                // Replace runs before Add and Remove, so an info that replaces with X and removes
                // X leaves no address. Replace reports Aors as changed even when the set ends up
                // the same.
                if (info.EndpointReplace != null)
                {
                    _aors.Clear();
                    _aors.Add(info.EndpointReplace);
                    r.Add(nameof(Aors));
                }
                // HashSet.Add and Remove return false when nothing changes, so duplicates and
                // unknown addresses report nothing.
                if (info.EndpointAdd != null && _aors.Add(info.EndpointAdd))
                    r.Add(nameof(Aors));
                if (info.EndpointRemove != null && _aors.Remove(info.EndpointRemove))
                    r.Add(nameof(Aors));
            }
            return r;
        }

        public Task Answer(DialingEndpoint dialingEndpoint = null) => Feature.Answer(this, dialingEndpoint);
        public Task Hangup() => Feature.Hangup(this);
        public Task Hold() => Feature.Hold(this);
        public Task Unhold() => Feature.Unhold(this);
        public Task Deflect(PreparedNumber destination) => Feature.Deflect(this, destination);
        public Task SendDigits(string digits) => Feature.SendDigits(this, digits);
        public Task TransferBlind(PreparedNumber destination, DialingEndpoint dialingEndpoint = null) => Feature.TransferBlind(this, destination, dialingEndpoint);
        public Task<Call> TransferConsult(PreparedNumber destination, DialingEndpoint dialingEndpoint = null) => Feature.TransferConsult(this, destination, dialingEndpoint);

        public override string ToString() => $"{HostId} {CallState} {CallerContact} -> {CalledContact}";
    }

    /// <summary>
    /// The calls of one device (or of one monitored peer). Its hook state follows the calls:
    /// ringing while a call rings, off hook while one is set up or talking, held when all are held,
    /// and back on hook when the last one goes.
    /// </summary>
    public class CallHub
    {
        /// <summary>
        /// Every access to the list is locked, and the events are raised after the lock is released
        /// so handlers can call back into the hub.
        /// </summary>
        private readonly List<Call> _calls = new List<Call>();
        private HookState _hookState = HookState.Unknown;
        private bool _isDnd;

        public CallHub(ITelephonyFeature feature)
        {
            Feature = feature;
        }

        public ITelephonyFeature Feature { get; }

        public event EventHandler<CallEventArgs> CallCreated;
        public event EventHandler<CallEventArgs> CallRemoved;
        public event EventHandler<CallEventArgs> CallUpdated;
        public event EventHandler<HookStateChangedEventArgs> HookStateChanged;
        public event EventHandler<DndChangedEventArgs> DndChanged;

        public Call[] Calls
        {
            get
            {
                lock (_calls)
                    return _calls.ToArray();
            }
        }

        public HookState HookState
        {
            // Hook and DND state are not locked, and their events are raised only on a real
            // change.
            get => _hookState;
            set
            {
                var old = _hookState;
                if (old == value)
                    return;
                _hookState = value;
                HookStateChanged?.Invoke(this, new HookStateChangedEventArgs(old, value));
            }
        }

        public bool IsDnd
        {
            get => _isDnd;
            set
            {
                if (_isDnd == value)
                    return;
                _isDnd = value;
                DndChanged?.Invoke(this, new DndChangedEventArgs(value));
            }
        }

        /// <summary>The other party of the latest call, or null without calls.</summary>
        public Contact OtherParty => Calls.LastOrDefault()?.OtherParty;

        public CallDirection DirectionState => Calls.LastOrDefault()?.Direction ?? CallDirection.Unknown;

        public Call GetCallById(string id)
        {
            lock (_calls)
                return _calls.FirstOrDefault(c => c.HostId == id);
        }

        /// <summary>Updates the call with the info's id; a call not known yet is made unless createIfMissing is false (033, 034 and 018 omit the flag and expect it made). With keepKnown a known call keeps what it has and takes from the info only the parties and direction it lacks.</summary>
        public Call UpdateCall(CallUpdateInfo info, bool createIfMissing = true, bool keepKnown = false)
        {
            Call call;
            var created = false;
            lock (_calls)
            {
                call = _calls.FirstOrDefault(c => c.HostId == info.Id);
                // The rebuilt info has State Unknown and null values elsewhere, so Update can only
                // fill in a missing direction or party. A call not known yet ignores keepKnown and
                // takes the full info.
                if (call != null && keepKnown)
                    info = new CallUpdateInfo(info.Id)
                    {
                        Direction = call.Direction == CallDirection.Unknown ? info.Direction : CallDirection.Unknown,
                        Caller = call.CallerContact == null ? info.Caller : null,
                        Called = call.CalledContact == null ? info.Called : null
                    };
                if (call == null)
                {
                    if (!createIfMissing)
                        return null;
                    // Without a feature, a plain Call with a null Feature is made.
                    call = Feature != null ? Feature.CreateCall(info) : new Call(null, info);
                    _calls.Add(call);
                    created = true;
                }
            }
            // A new call raises only CallCreated, never CallUpdated for its first values.
            if (created)
                CallCreated?.Invoke(this, new CallEventArgs(call));
            else if (call.Update(info).HasChanges)
                CallUpdated?.Invoke(this, new CallEventArgs(call));
            // The hook state is recomputed even when nothing changed; the setter suppresses
            // repeated values.
            UpdateHookState();
            return call;
        }

        public bool RemoveCallByHostId(string id, bool notify = true)
        {
            Call call;
            lock (_calls)
            {
                call = _calls.FirstOrDefault(c => c.HostId == id);
                if (call == null || !_calls.Remove(call))
                    return false;
            }
            // Without notify, no event is raised, but the hook state still follows the removal.
            if (notify)
                CallRemoved?.Invoke(this, new CallEventArgs(call));
            UpdateHookState();
            return true;
        }

        public void RemoveCallsExcept(IEnumerable<string> ids)
        {
            // Null ids keep nothing, so every call is removed.
            var keep = new HashSet<string>(ids ?? Enumerable.Empty<string>());
            // The loop runs over a snapshot, so removing calls during it is allowed.
            foreach (var c in Calls.Where(c => !keep.Contains(c.HostId)))
                RemoveCallByHostId(c.HostId);
        }

        public void ClearCalls()
        {
            foreach (var c in Calls)
                RemoveCallByHostId(c.HostId);
        }

        private void UpdateHookState()
        {
            var states = Calls.Select(c => c.CallState).ToArray();
            if (states.Length == 0)
            {
                // A hub in Unknown, or any state other than these three, keeps its state when it
                // has no calls.
                if (_hookState == HookState.Ringing || _hookState == HookState.OffHook || _hookState == HookState.Held)
                    HookState = HookState.OnHook;
                return;
            }
            // Ringing beats off hook, and off hook beats held. Calls that are listed but match
            // none of these, such as ended ones, leave the hook state as it was.
            if (states.Any(s => (s & CallState.Ringing) != 0))
                HookState = HookState.Ringing;
            else if (states.Any(s => (s & (CallState.Setup | CallState.Talking | CallState.Conference)) != 0 && (s & CallState.LocalHold) == 0))
                HookState = HookState.OffHook;
            else if (states.Any(s => (s & CallState.LocalHold) != 0))
                HookState = HookState.Held;
        }
    }
}
