using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using UC.Domain.MergedCallHub;

namespace UC.Domain.Models
{
    /// <summary>
    /// The calls of all devices merged into the calls the user sees: calls of different devices
    /// with the same other party and direction are one call (a shared line). MergedCallsChanged
    /// is raised on every change of a call.
    /// </summary>
    public class MergedCallHub
    {
        private readonly UcSession _session;
        private readonly object _sync = new object();
        /// <summary>
        /// Maps each device call to the id of the merged call it was last part of, so a merged call
        /// keeps its id across rebuilds while any of its calls remain.
        /// </summary>
        private readonly Dictionary<Call, string> _mergedIds = new Dictionary<Call, string>();
        /// <summary>
        /// Replaced as a whole on every rebuild and never changed in place, so an array read from
        /// MergedCalls keeps its contents.
        /// </summary>
        private MergedCallModel[] _merged = new MergedCallModel[0];

        public MergedCallHub(UcSession session)
        {
            _session = session;
            var telephony = session.DeviceHub.TelephonyFeature();
            telephony.CallCreated += OnCallCreated;
            telephony.CallRemoved += OnCallRemoved;
        }

        public event EventHandler MergedCallsChanged;
        public event EventHandler<MakeCallRequestEventArgs> MakeCallRequest;

        public MergedCallModel[] MergedCalls
        {
            get
            {
                lock (_sync)
                    return _merged;
            }
        }

        /// <summary>
        /// Matches either the merged id or the host id of any of its device calls.
        /// </summary>
        public MergedCallModel this[string id] => MergedCalls.FirstOrDefault(m => m.Id == id || m.Calls.Any(c => c.HostId == id));

        /// <summary>The merged call a device call belongs to.</summary>
        public MergedCallModel FindByCall(Call call) => MergedCalls.FirstOrDefault(m => m.Calls.Contains(call));

        /// <summary>
        /// Tells the add-ins that a call is being placed, then places it on the endpoint's device
        /// (the preferred line when none is named).
        /// </summary>
        public async Task<MergedCallModel> MakeCall(PreparedNumber destination, DialingEndpoint dialingEndpoint = null, string origin = null)
        {
            dialingEndpoint ??= _session.DeviceHub.PreferredDialingEndpointOrDefault;
            MakeCallRequest?.Invoke(this, new MakeCallRequestEventArgs(new MakeCallRequestModel
            {
                Destination = destination.DialString,
                DialingEndpointId = dialingEndpoint?.Id,
                Origin = origin,
            }));
            var call = await _session.DeviceHub.TelephonyFeature().MakeCall(destination, dialingEndpoint, origin).ConfigureAwait(false);
            // When no merged call holds the placed call yet, a one-call model is returned; it is
            // not part of MergedCalls.
            return call == null ? null : FindByCall(call) ?? new MergedCallModel(new[] { call }, _session);
        }

        private void OnCallCreated(object sender, CallEventArgs e)
        {
            e.Call.Updated += CallOnUpdated;
            Rebuild();
        }

        private void OnCallRemoved(object sender, CallEventArgs e)
        {
            e.Call.Updated -= CallOnUpdated;
            Rebuild();
        }

        private void CallOnUpdated(object sender, UpdatedEventArgs e) => Rebuild();

        private void Rebuild()
        {
            var calls = _session.DeviceHub.TelephonyFeature().Calls;
            lock (_sync)
            {
                // Drops the ids of calls the feature no longer lists, so the map never outgrows
                // the current calls.
                foreach (var gone in _mergedIds.Keys.Except(calls).ToList())
                    _mergedIds.Remove(gone);
                var groups = new List<List<Call>>();
                // Start-time order makes the earliest call found its group, so a new group's id is
                // the host id of its earliest call.
                foreach (var call in calls.OrderBy(c => c.StartTimeUtc))
                {
                    // A group takes at most one call per feature. Two calls on the same device
                    // with the same party therefore stay separate.
                    var group = groups.FirstOrDefault(g => g.All(o => o.Feature != call.Feature) && g.Any(o => SameCall(o, call)));
                    if (group == null)
                        groups.Add(group = new List<Call>());
                    group.Add(call);
                }
                _merged = groups.Select(g =>
                {
                    // The group keeps the first id any of its calls already had, taken in start
                    // order. When two groups join, the earlier call's id wins.
                    var id = g.Select(c => _mergedIds.TryGetValue(c, out var i) ? i : null).FirstOrDefault(i => i != null) ?? g[0].HostId;
                    foreach (var c in g)
                        _mergedIds[c] = id;
                    return new MergedCallModel(g, _session, id);
                }).ToArray();
            }
            // Raised after the lock is released, and on every rebuild, even one that changed
            // nothing.
            MergedCallsChanged?.Invoke(this, System.EventArgs.Empty);
        }

        private static bool SameCall(Call a, Call b)
        {
            var pa = a.OtherParty?.DialString;
            // A call with no dial string for its other party never matches, so calls with an
            // unknown party are never merged.
            return !string.IsNullOrEmpty(pa) && pa == b.OtherParty?.DialString && a.Direction == b.Direction;
        }
    }
}

namespace UC.Domain.MergedCallHub
{
    using UC.Domain.Models;

    /// <summary>A request to place a call, as MergedCallHub tells it before placing the call.</summary>
    public class MakeCallRequestEventArgs : System.EventArgs
    {
        public MakeCallRequestEventArgs(MakeCallRequestModel request)
        {
            Request = request;
        }

        public MakeCallRequestModel Request { get; }
    }
}
