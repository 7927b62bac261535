/*
 * Handles call-center agent work for subscribers whose scope marks them as call center agents.
 * After each new connection, Initialize reads whether granular login is on, lists all call queues,
 * and asks each of the user's devices which queues it is an agent for. From that it keeps a
 * queue-to-device map and a deduplicated queue list. UpdateAgents reads each device's agent
 * entries again and raises one HasJoined event per queue per device. Join and Unjoin change the
 * agent state on every device mapped to the queue and then call UpdateAgents so listeners see the
 * new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Device.NetSapiens.Client.DTO.Json;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.EventArgs;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;

namespace Device.NetSapiens
{
    public partial class NetSapiensDevice
    {
        private class NetSapiensAgentFeature : AgentFeature<NetSapiensDevice>
        {
            /// <summary>
            /// Agent entries whose EntryDevice equals this exactly, with case counting, are left
            /// out everywhere. Entries with a null EntryDevice are kept.
            /// </summary>
            private const string EntryDeviceOos = "oos";
            private const string GranularLoginConfigName = "PORTAL_CALL_QUEUE_GRANULAR_LOGIN";

            // call_queues available and assigned to this subscriber (user and its devices)
            private CallQueueDto[] _filteredCallQueue;

            /// <summary>
            /// Maps queue name, ignoring case, to the AORs of the devices that are agents in it.
            /// Entries are only ever added, and each set ignores duplicate AORs.
            /// </summary>
            private readonly Dictionary<string, HashSet<string>> _callQueueToDeviceMap =
                new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Chooses the agent actions: "update" with the queue id when true, and
            /// "make_im"/"make_ma" with no queue id when false.
            /// </summary>
            private bool _isGranularLogin = false;

            public NetSapiensAgentFeature(NetSapiensDevice device)
                : base(device)
            {
            }

            public Task Initialize()
            {
                Logger.Trace();
                return Device.Connection.ReaderLock(async o =>
                {
                    if (!o.IsAcdEnabled)
                    {
                        return;
                    }

                    //NetSapiens checks the agent's availability using Granular Login
                    var configs = await o.RestClient.ReadUiConfig(o.User, GranularLoginConfigName);

                    // True only when a config entry with exactly this name has the value "yes",
                    // ignoring case. A missing entry gives false.
                    _isGranularLogin =
                        configs.FirstOrDefault(f => f.ConfigName == GranularLoginConfigName)
                            ?.ConfigValue.Equals("yes", StringComparison.OrdinalIgnoreCase) ?? false;

                    var queues = new List<CallQueueDto>();
                    //list out all of the available call queues
                    var callQueue = await o.RestClient.GetCallQueue();

                    //retrieve the user's devices, AORs
                    foreach (var device in o.Devices.ToEnumerableWithNullCheck())
                    {
                        // A failure for one device skips only that device, so queues found for the
                        // other devices are still kept.
                        try
                        {
                            //Filter down queues to AOR
                            var dtos = await o.RestClient.ReadAgent(null, device.Aor);

                            //Retrieve available AORs
                            var availableQueues = dtos.Where(w => w.EntryDevice?.Equals(EntryDeviceOos) != true)
                                .Select(s => s.QueueList).ToSet();

                            Logger.Debug(
                                $"Device: {device.Aor}, available queues: {availableQueues.Count}, total queues: {callQueue.Length}");

                            // filter only to those agent familiar with
                            foreach (var q in callQueue.Where(w => availableQueues.Contains(w.QueueName)))
                            {
                                queues.Add(q);
                                // The device's AOR is added to the set for every matching queue,
                                // and a new set is created the first time a queue appears.
                                _callQueueToDeviceMap.GetOrAdd(q.QueueName, () => new HashSet<string>()).Add(device.Aor);
                            }
                        }
                        catch
                        {
                            //Not critical
                        }
                    }

                    // A queue listed for several devices was added once per device, so only one
                    // entry per queue name is kept for FetchCallCenters.
                    _filteredCallQueue = queues.Dedup(d => d.QueueName)
                        .ToArray(); // currently they do not like duplicates as they might be present on all lists
                }, throwAny: true);
            }

            /// <summary>
            /// Events are raised per device, so a queue shared by two devices produces two events
            /// with separate HasJoined values.
            /// </summary>
            public Task UpdateAgents()
            {
                // call_queue_sessions shows who is available and how many waiting - fairly pointless.
                // call_queue_agent_availibility shows details of each like reason, but they dont seem to update realtime
                return Device.Connection.ReaderLock(async o =>
                {
                    if (!o.IsAcdEnabled)
                    {
                        return;
                    }

                    //Go through all devices
                    foreach (var device in o.Devices.ToEnumerableWithNullCheck())
                    {
                        var devices = await o.RestClient.ReadAgent(null, device.Aor);
                        //Asking if we are available? THen we can see call center
                        var wantToJoin = new Dictionary<string, bool>();
                        foreach (var queue in devices.ToEnumerableWithNullCheck().Where(w =>
                            w.EntryDevice?.Equals(EntryDeviceOos) != true))
                        {
                            // A null entry option counts as not joined.
                            var entryOption = queue.EntryOption.ToStringEmptyIfNull();
                            var hasJoined =
                                entryOption.Equals("available", StringComparison.OrdinalIgnoreCase) ||
                                entryOption.Equals("immediate", StringComparison.OrdinalIgnoreCase);

                            // Once a queue is true it stays true. For entries "manual" then
                            // "available" the result is false then true. In the reverse order,
                            // true is set first and is not overwritten.
                            if (!wantToJoin.TryGetValue(queue.QueueList, out var currentHasJoined) || !currentHasJoined)
                            {
                                wantToJoin[queue.QueueList] = hasJoined;
                            }
                        }

                        foreach (var entry in wantToJoin)
                        {
                            var args = new CallCenterInfoEventArgs(entry.Key, Bundle.FromDictionary(new Dictionary<string, object>
                            {
                                { "HasJoined", entry.Value }
                            }));
                            RaiseCallCenterInfo(args);
                        }
                    }
                }, throwAny: true);
            }

            /// <summary>
            /// Built from the list cached by Initialize. Before Initialize has run, or for
            /// non-agents, the result is an empty array.
            /// </summary>
            public override Task<CallCenter[]> FetchCallCenters()
            {
                return
                    Task.FromResult(_filteredCallQueue.ToEnumerableWithNullCheck().Select(s =>
                            new NetSapiensCallCenter(this, s))
                        .Cast<CallCenter>()
                        .ToArray());
            }

            /// <summary>
            /// Agent state changes are not sent to the server; the call completes at once.
            /// </summary>
            public override Task ChangeState(AgentStatePair agentState)
            {
                return Task.CompletedTask;
            }

            /// <summary>
            /// The map is keyed by queue name, so callCenter.Id must match a queue stored by
            /// Initialize, or the indexer throws. All mapped devices are updated at the same time
            /// with entry option "immediate", and UpdateAgents then raises fresh HasJoined events.
            /// </summary>
            public override async Task Join(CallCenter callCenter)
            {
                await Device.Connection.ReaderLock(o =>
                    {
                        var collection = _callQueueToDeviceMap[callCenter.Id];
                        var callCenterId = _isGranularLogin ? callCenter.Id : null;
                        var action = _isGranularLogin ? "update" : "make_im";

                        return Task.WhenAll(collection.Select(dev => o.RestClient
                            .UpdateAgentState(dev, action, "immediate", callCenterId)));
                    }, throwAny: true);

                await UpdateAgents();
            }

            /// <summary>
            /// The same as Join, but it uses "make_ma" and entry option "manual" to take the
            /// devices out of the queue.
            /// </summary>
            public override async Task Unjoin(CallCenter callCenter)
            {
                await Device.Connection.ReaderLock(o =>
                    {
                        var collection = _callQueueToDeviceMap[callCenter.Id];
                        var callCenterId = _isGranularLogin ? callCenter.Id : null;
                        var action = _isGranularLogin ? "update" : "make_ma";

                        return Task.WhenAll(collection.Select(dev => o.RestClient
                            .UpdateAgentState(dev, action, "manual", callCenterId)));
                    }, throwAny: true);

                await UpdateAgents();
            }

            public override Task RequestAssistance()
            {
                // Use queue caller instead
                return Task.CompletedTask;
            }

            public override Task SetOutgoingNumber(OutgoingNumber outgoingNumber)
            {
                // Always Using Calling User ID
                return Task.CompletedTask;
            }

            public override Task SetDefaultOutgoingNumber()
            {
                // Always Using Calling User ID
                return Task.CompletedTask;
            }

            /// <summary>
            /// Monitoring a call center needs no server call here.
            /// </summary>
            protected override Task InnerMonitor(CallCenter callCenter)
            {
                return Task.CompletedTask;
            }

            protected override Task InnerUnmonitor(CallCenter callCenter)
            {
                return Task.CompletedTask;
            }
        }
    }
}
