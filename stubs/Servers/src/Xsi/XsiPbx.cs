// Stand-in for a BroadWorks application server behind the XSI interfaces: users, their calls, services and
// call centres, kept in memory. XsiHttpServer (Xsi-Actions/Xsi-Events over HTTP) and XsiCtiServer (the XSI CTI
// interface over TCP) both answer from one XsiPbx.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace StubServers.Xsi
{
    public class XsiUser
    {
        public string UserId, Password, FirstName, LastName, Number, Extension, Email, Department;
        public string GroupId = "group1", ServiceProvider = "enterprise1";
        public bool IsEnterprise = true;
        /// <summary>Access devices: (deviceType, linePort, sip username, sip password).</summary>
        public List<(string Type, string LinePort, string User, string Password)> Devices = new List<(string, string, string, string)>();
        public readonly Dictionary<string, XElement> Services = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);
        public readonly List<(string Kind, string Number, string Name, DateTime Time, string Id)> CallLogs = new List<(string, string, string, DateTime, string)>();
        public string AgentState = "Available", UnavailableCode;
        public readonly Dictionary<string, bool> Joined = new Dictionary<string, bool>();
        public string OutgoingDnis;
        public bool IsCallCenter;
        public string FullName => (FirstName + " " + LastName).Trim();
    }

    public class XsiCallCenterInfo
    {
        public string ServiceUserId, Name, Number, Extension;
        public List<(string Code, string Description)> DispositionCodes = new List<(string, string)>();
        public List<(string Name, string Number)> Dnis = new List<(string, string)>();
        public List<string> Agents = new List<string>(), Supervisors = new List<string>();
    }

    public class PbxCall
    {
        public string Id, Owner, Personality, State = "Alerting", RemoteNumber, RemoteName, ConferenceId, Disposition;
        /// <summary>The call centre a call came through (its service user id), or null.</summary>
        public string AcdUserId;
        public PbxCall Peer;
        public long StartTime, AnswerTime;
        public readonly List<string> Digits = new List<string>();
    }

    /// <summary>A subscription of a channel set to one package of one target (user or call centre).</summary>
    public class PbxSubscription
    {
        public string Id, TargetId, Package, ChannelSetId;
    }

    /// <summary>Where the events of a channel set go: an HTTP streaming channel or a CTI connection.</summary>
    public interface IEventSink
    {
        string ChannelSetId { get; }
        string ChannelId { get; }
        void Send(string eventXml);
    }

    public class XsiPbx
    {
        public const string Ns = "http://schema.broadsoft.com/xsi";
        public static readonly XNamespace X = Ns;
        public static readonly XNamespace XsiInstance = "http://www.w3.org/2001/XMLSchema-instance";

        private int _seq;
        public readonly object Sync = new object();
        public readonly List<XsiUser> Users = new List<XsiUser>();
        public readonly List<XsiCallCenterInfo> CallCenters = new List<XsiCallCenterInfo>();
        public readonly List<PbxCall> Calls = new List<PbxCall>();
        public readonly List<PbxSubscription> Subscriptions = new List<PbxSubscription>();
        public readonly List<IEventSink> Sinks = new List<IEventSink>();
        /// <summary>Completed transfers, (user, call id, destination) in order, for callers that check them.</summary>
        public readonly List<(string User, string CallId, string To)> Transfers = new List<(string, string, string)>();

        /// <summary>Base URL of the device configuration files, set by the server that hosts them.</summary>
        public string ConfigBaseUrl { get; set; }

        public string NextId(string prefix) => prefix + Interlocked.Increment(ref _seq);

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public XsiUser AddUser(string userId, string password, string first, string last, string number, string extension)
        {
            var u = new XsiUser { UserId = userId, Password = password, FirstName = first, LastName = last, Number = number, Extension = extension, Email = userId };
            foreach (var s in DefaultServices())
                u.Services[s.Name.LocalName] = s;
            lock (Sync)
                Users.Add(u);
            return u;
        }

        public XsiCallCenterInfo AddCallCenter(string serviceUserId, string name, string number, string extension)
        {
            var cc = new XsiCallCenterInfo { ServiceUserId = serviceUserId, Name = name, Number = number, Extension = extension };
            lock (Sync)
            {
                CallCenters.Add(cc);
                // A call centre is a service user of the directory too, so its name can be looked up.
                Users.Add(new XsiUser { UserId = serviceUserId, FirstName = name, LastName = "", Number = number, Extension = extension, IsCallCenter = true });
            }
            return cc;
        }

        private static IEnumerable<XElement> DefaultServices()
        {
            XElement S(string root, params object[] c) => new XElement(X + root, c);
            XElement E(string n, object v) => new XElement(X + n, v);
            yield return S("DoNotDisturb", E("active", false), E("ringSplash", false));
            yield return S("CallForwardingAlways", E("active", false), E("ringSplash", false));
            yield return S("CallForwardingBusy", E("active", false));
            yield return S("CallForwardingNoAnswer", E("active", false), E("numberOfRings", 3));
            yield return S("CallForwardingNotReachable", E("active", false));
            yield return S("CallingLineIDDeliveryBlocking", E("active", false));
            yield return S("RemoteOffice", E("active", false));
            yield return S("BroadWorksAnywhere", E("alertAllLocationsForClickToDialCalls", false), E("alertAllLocationsForGroupPagingCalls", false));
            yield return S("PersonalAssistant", E("presence", "None"), E("enableTransferToAttendant", false), E("ringSplash", false), E("enableExpirationTime", false));
            yield return S("SimultaneousRingPersonal", E("active", false), E("incomingCalls", "Do not Ring if on a Call"));
        }

        public XsiUser FindUser(string id) => Users.FirstOrDefault(u => string.Equals(u.UserId, id, StringComparison.OrdinalIgnoreCase));

        /// <summary>The user or call centre a dialled address reaches: by user id, number or extension ("tel:" and "+" ignored).</summary>
        public XsiUser FindByAddress(string address)
        {
            var a = (address ?? "").Replace("tel:", "").Replace("sip:", "").Trim();
            return Users.FirstOrDefault(u => string.Equals(u.UserId, a, StringComparison.OrdinalIgnoreCase)
                || a == u.Extension || a.TrimStart('+') == (u.Number ?? "").TrimStart('+'));
        }

        public XsiUser Authenticate(string user, string password)
        {
            lock (Sync)
            {
                var u = FindUser(user);
                return u != null && !u.IsCallCenter && u.Password == password ? u : null;
            }
        }

        #region Calls

        private PbxCall NewCall(XsiUser owner, string personality, string remoteNumber, string remoteName)
        {
            var c = new PbxCall { Id = NextId("callhalf-"), Owner = owner.UserId, Personality = personality, RemoteNumber = remoteNumber, RemoteName = remoteName, StartTime = Now };
            // A call ringing at a call centre waits in its queue until Distribute offers it to an agent.
            if (owner.IsCallCenter)
                c.AcdUserId = owner.UserId;
            Calls.Add(c);
            return c;
        }

        /// <summary>
        /// Offers the calls queued at each call centre, oldest first, to its agents that are joined, Available and on no
        /// call, in the order of its agent list: the agent's half rings with the call centre as its acdCallInfo, linked to
        /// the caller's half, and the call leaves the queue. Run when a call arrives or ends and when an agent changes.
        /// </summary>
        public void Distribute()
        {
            lock (Sync)
                foreach (var cc in CallCenters)
                {
                    var queued = Calls.Where(c => c.Owner == cc.ServiceUserId && c.State == "Alerting").ToList();
                    foreach (var q in queued)
                    {
                        var agent = cc.Agents.Select(FindUser).FirstOrDefault(a => a != null && a.AgentState == "Available"
                            && a.Joined.TryGetValue(cc.ServiceUserId, out var j) && j && !Calls.Any(c => c.Owner == a.UserId && c.State != "Released"));
                        if (agent == null)
                            break;
                        var offer = NewCall(agent, "Terminator", q.RemoteNumber, q.RemoteName);
                        offer.AcdUserId = cc.ServiceUserId;
                        offer.Peer = q.Peer;
                        if (q.Peer != null)
                            q.Peer.Peer = offer;
                        q.Peer = null;
                        End(q, false);
                        Emit(offer, "CallReceivedEvent");
                    }
                    if (queued.Count > 0)
                        Publish(cc.ServiceUserId, "Call Center Monitoring", MonitoringEvent(cc.ServiceUserId));
                }
        }

        /// <summary>
        /// An agent's disposition code for a call centre call: the call named, else the agent's last call centre call
        /// (e.g. in wrap-up after it ended). The code must be one of that call centre's; the stand-in prints it.
        /// </summary>
        public string SetDisposition(XsiUser user, string callId, string code)
        {
            lock (Sync)
            {
                var c = callId == null ? Calls.LastOrDefault(x => x.Owner == user.UserId && x.AcdUserId != null) : FindCall(user.UserId, callId);
                var cc = CallCenters.FirstOrDefault(x => x.ServiceUserId == c?.AcdUserId);
                if (cc == null)
                    return "No call center call";
                var d = cc.DispositionCodes.FirstOrDefault(x => x.Code == code);
                if (d.Code == null)
                    return "Disposition code not found: " + code;
                c.Disposition = code;
                Console.WriteLine($"disposition code {code} ({d.Description}) of {cc.Name} set by {user.UserId} on {c.Id} (caller {c.RemoteNumber})");
                if (c.State != "Released")
                    Publish(user.UserId, "Advanced Call", EventData("AgentDispositionCodeAddedEvent", new XElement(X + "callId", c.Id), new XElement(X + "dispositionCode", code)));
                return null;
            }
        }

        public PbxCall FindCall(string owner, string callId) =>
            Calls.FirstOrDefault(c => c.Id == callId && string.Equals(c.Owner, owner, StringComparison.OrdinalIgnoreCase) && c.State != "Released");

        /// <summary>A call from outside (or from another number) rings at the user.</summary>
        public PbxCall OfferCall(string userId, string fromNumber, string fromName)
        {
            lock (Sync)
            {
                var c = NewCall(FindUser(userId), "Terminator", fromNumber, fromName);
                Emit(c, "CallReceivedEvent");
                return c;
            }
        }

        /// <summary>The user dials an address; a user reached by it rings, an outside number stays ringing until RemoteAnswer.</summary>
        public PbxCall Dial(XsiUser user, string address)
        {
            lock (Sync)
            {
                var target = FindByAddress(address);
                var a = NewCall(user, "Originator", target?.Number ?? address, target?.FullName);
                Emit(a, "CallOriginatedEvent");
                if (target != null)
                {
                    var b = NewCall(target, "Terminator", user.Number, user.FullName);
                    a.Peer = b;
                    b.Peer = a;
                    Emit(b, "CallReceivedEvent");
                    Distribute();
                }
                return a;
            }
        }

        /// <summary>The outside party of an outgoing call answers.</summary>
        public void RemoteAnswer(string callId)
        {
            lock (Sync)
            {
                var c = Calls.FirstOrDefault(x => x.Id == callId && x.State == "Alerting");
                if (c == null)
                    return;
                c.State = "Active";
                c.AnswerTime = Now;
                Emit(c, "CallAnsweredEvent");
            }
        }

        /// <summary>Talk: answers a ringing incoming call or retrieves a held one.</summary>
        public string Talk(XsiUser user, string callId)
        {
            lock (Sync)
            {
                var c = FindCall(user.UserId, callId);
                if (c == null)
                    return "Call not found";
                if (c.State == "Alerting" && c.Personality == "Terminator")
                {
                    c.State = "Active";
                    c.AnswerTime = Now;
                    Emit(c, "CallAnsweredEvent");
                    if (c.Peer != null && c.Peer.State == "Alerting")
                    {
                        c.Peer.State = "Active";
                        c.Peer.AnswerTime = c.AnswerTime;
                        Emit(c.Peer, "CallAnsweredEvent");
                    }
                    return null;
                }
                if (c.State == "Held")
                {
                    c.State = "Active";
                    Emit(c, "CallRetrievedEvent");
                    return null;
                }
                return "Call cannot be answered or retrieved";
            }
        }

        public string Hold(XsiUser user, string callId)
        {
            lock (Sync)
            {
                var c = FindCall(user.UserId, callId);
                if (c == null || c.State != "Active")
                    return "Call cannot be held";
                c.State = "Held";
                Emit(c, "CallHeldEvent");
                return null;
            }
        }

        public string Release(XsiUser user, string callId)
        {
            lock (Sync)
            {
                var c = FindCall(user.UserId, callId);
                if (c == null)
                    return "Call not found";
                if (c.ConferenceId != null)
                {
                    // Hanging up the conference ends it with all its calls.
                    var members = Calls.Where(x => x.ConferenceId == c.ConferenceId && x.State != "Released").ToList();
                    EmitConference(user.UserId, "ConferenceReleasedEvent", members);
                    foreach (var m in members)
                        End(m, true);
                    return null;
                }
                End(c, true);
                Distribute();
                return null;
            }
        }

        /// <summary>Ends a call (and the other side's half), logging it in the owners' call logs.</summary>
        private void End(PbxCall c, bool withPeer, string evt = "CallReleasedEvent")
        {
            if (c.State == "Released")
                return;
            var answered = c.AnswerTime != 0;
            c.State = "Released";
            Emit(c, evt);
            var owner = FindUser(c.Owner);
            owner?.CallLogs.Add((c.Personality == "Originator" ? "placed" : answered ? "received" : "missed", c.RemoteNumber, c.RemoteName,
                DateTimeOffset.FromUnixTimeMilliseconds(c.StartTime).UtcDateTime, c.Id));
            if (withPeer && c.Peer != null)
                End(c.Peer, false);
        }

        public string SendDtmf(XsiUser user, string callId, string digits)
        {
            lock (Sync)
            {
                var c = FindCall(user.UserId, callId);
                if (c == null || c.State != "Active")
                    return "DTMF needs an active call";
                c.Digits.Add(digits);
                return null;
            }
        }

        /// <summary>Blind transfer: the other party is sent on to the address, and the user's call ends.</summary>
        public string BlindTransfer(XsiUser user, string callId, string address)
        {
            lock (Sync)
            {
                var c = FindCall(user.UserId, callId);
                if (c == null)
                    return "Call not found";
                Transfers.Add((user.UserId, callId, address));
                var target = FindByAddress(address);
                if (c.Peer != null && target != null)
                {
                    var other = c.Peer;
                    var t = NewCall(target, "Terminator", other.RemoteNumber == user.Number ? FindUser(other.Owner).Number : c.RemoteNumber, c.RemoteName);
                    t.Peer = other;
                    other.Peer = t;
                    other.RemoteNumber = target.Number;
                    other.RemoteName = target.FullName;
                    Emit(t, "CallReceivedEvent");
                    Emit(other, "CallUpdatedEvent");
                    c.Peer = null;
                }
                else if (target != null)
                {
                    Emit(NewCall(target, "Terminator", c.RemoteNumber, c.RemoteName), "CallReceivedEvent");
                }
                End(c, c.Peer != null, "CallReleasedEvent");
                Distribute();
                return null;
            }
        }

        /// <summary>Consult transfer: the parties of the held and the consult call are joined, and both of the user's calls end.</summary>
        public string ConsultTransfer(XsiUser user, string heldId, string consultId)
        {
            lock (Sync)
            {
                var held = FindCall(user.UserId, heldId);
                var consult = FindCall(user.UserId, consultId);
                if (held == null || consult == null || held.State != "Held")
                    return "Consult transfer needs a held call and a second call";
                Transfers.Add((user.UserId, heldId, consult.RemoteNumber));
                // Each remaining party now talks to the other: its half is re-pointed (and linked when both are users).
                var heldPeer = held.Peer;
                var consultPeer = consult.Peer;
                if (heldPeer != null)
                {
                    heldPeer.Peer = consultPeer;
                    heldPeer.RemoteNumber = consult.RemoteNumber;
                    heldPeer.RemoteName = consult.RemoteName;
                    Emit(heldPeer, "CallUpdatedEvent");
                }
                if (consultPeer != null)
                {
                    consultPeer.Peer = heldPeer;
                    consultPeer.RemoteNumber = held.RemoteNumber;
                    consultPeer.RemoteName = held.RemoteName;
                    Emit(consultPeer, "CallUpdatedEvent");
                }
                held.Peer = consult.Peer = null;
                End(held, false);
                End(consult, false);
                return null;
            }
        }

        public string Conference(XsiUser user, IEnumerable<string> callIds)
        {
            lock (Sync)
            {
                var members = callIds.Distinct().Select(id => FindCall(user.UserId, id)).ToList();
                if (members.Count < 2 || members.Any(m => m == null || m.State == "Alerting"))
                    return "Conference needs two connected calls";
                var confId = NextId("conf-");
                foreach (var m in members)
                {
                    m.ConferenceId = confId;
                    m.State = "Active";
                }
                EmitConference(user.UserId, "ConferenceStartedEvent", members);
                return null;
            }
        }

        /// <summary>Directed pickup: the user takes over a call ringing at the address.</summary>
        public PbxCall Pickup(XsiUser user, string address)
        {
            lock (Sync)
            {
                var target = FindByAddress(address);
                var ringing = target == null ? null : Calls.FirstOrDefault(c => c.Owner == target.UserId && c.State == "Alerting" && c.Personality == "Terminator");
                if (ringing == null)
                    return null;
                var mine = NewCall(user, "Terminator", ringing.RemoteNumber, ringing.RemoteName);
                mine.State = "Active";
                mine.AnswerTime = Now;
                mine.Peer = ringing.Peer;
                if (mine.Peer != null)
                {
                    mine.Peer.Peer = mine;
                    mine.Peer.State = "Active";
                    mine.Peer.AnswerTime = mine.AnswerTime;
                    Emit(mine.Peer, "CallAnsweredEvent");
                }
                ringing.Peer = null;
                End(ringing, false, "CallPickedUpEvent");
                Emit(mine, "CallAnsweredEvent");
                return mine;
            }
        }

        #endregion

        #region Documents

        public XElement CallXml(PbxCall c)
        {
            var cc = CallCenters.FirstOrDefault(a => a.ServiceUserId == c.AcdUserId);
            var x = new XElement(X + "call",
                new XElement(X + "callId", c.Id),
                new XElement(X + "extTrackingId", c.Id + ":1"),
                new XElement(X + "personality", c.Personality),
                new XElement(X + "state", c.State),
                new XElement(X + "remoteParty",
                    c.RemoteName == null ? null : new XElement(X + "name", c.RemoteName),
                    new XElement(X + "address", "tel:" + c.RemoteNumber)),
                new XElement(X + "endpoint", new XAttribute(XsiInstance + "type", "xsi:AccessEndpoint"),
                    new XElement(X + "addressOfRecord", c.Owner)),
                c.State == "Alerting" && c.Personality == "Terminator" ? new XElement(X + "allowAnswer") : null,
                cc == null ? null : new XElement(X + "acdCallInfo", new XElement(X + "acdUserId", cc.ServiceUserId),
                    new XElement(X + "acdName", cc.Name), new XElement(X + "acdNumber", "tel:" + cc.Number)),
                new XElement(X + "startTime", c.StartTime),
                c.AnswerTime == 0 ? null : new XElement(X + "answerTime", c.AnswerTime),
                c.State == "Released" ? new XElement(X + "releaseCause", new XElement(X + "internalReleaseCause", "NormalClearing")) : null);
            return x;
        }

        private void Emit(PbxCall c, string eventType)
        {
            Publish(c.Owner, "Advanced Call", EventData(eventType, CallXml(c)));
        }

        private void EmitConference(string owner, string eventType, IEnumerable<PbxCall> members)
        {
            Publish(owner, "Advanced Call", EventData(eventType, new XElement(X + "conference",
                new XElement(X + "state", eventType == "ConferenceReleasedEvent" ? "Released" : "Active"),
                new XElement(X + "conferenceParticipantList", members.Select(m =>
                    new XElement(X + "conferenceParticipant", new XElement(X + "callId", m.Id)))))));
        }

        public static XElement EventData(string type, params object[] content) =>
            new XElement(X + "eventData", new XAttribute(XsiInstance + "type", "xsi:" + type), content);

        /// <summary>The state event a fresh subscription starts with, or null when its package has none.</summary>
        public XElement Snapshot(PbxSubscription s)
        {
            var u = FindUser(s.TargetId);
            switch (s.Package)
            {
                case "Advanced Call":
                    var calls = Calls.Where(c => string.Equals(c.Owner, s.TargetId, StringComparison.OrdinalIgnoreCase) && c.State != "Released").ToList();
                    return EventData("CallSubscriptionEvent",
                        new XElement(X + "hookStatus", calls.Any() ? "Off-Hook" : "On-Hook"),
                        new XElement(X + "calls", calls.Select(CallXml)));
                case "Do Not Disturb":
                    return u == null ? null : EventData("DoNotDisturbEvent", ServiceAs(u, "DoNotDisturb", "info"));
                case "Call Center Monitoring":
                    return MonitoringEvent(s.TargetId);
            }
            return null;
        }

        public XElement MonitoringEvent(string ccId)
        {
            var cc = CallCenters.FirstOrDefault(c => c.ServiceUserId == ccId);
            if (cc == null)
                return null;
            var agents = cc.Agents.Select(FindUser).Where(a => a != null).ToList();
            var staffed = agents.Where(a => a.Joined.TryGetValue(ccId, out var j) && j).ToList();
            var queued = Calls.Count(c => c.Owner == ccId && c.State != "Released");
            XElement V(string n, int v) => new XElement(X + n, new XElement(X + "value", v));
            // The handling, wait and answer-speed figures are always 0 in this stub, whereas a
            // BroadWorks server reports them from its own calls.
            return EventData("CallCenterMonitoringEvent", new XElement(X + "monitoringStatus",
                V("averageHandlingTime", 0), V("expectedWaitTime", 0), V("averageSpeedOfAnswer", 0), V("longestWaitTime", 0),
                V("numCallsInQueue", queued),
                new XElement(X + "numAgentsAssigned", agents.Count),
                new XElement(X + "numAgentsStaffed", staffed.Count),
                new XElement(X + "numStaffedAgentsIdle", staffed.Count(a => a.AgentState == "Available")),
                new XElement(X + "numStaffedAgentsUnavailable", staffed.Count(a => a.AgentState == "Unavailable"))));
        }

        /// <summary>A copy of a user's service document under another element name (e.g. "info" inside an event).</summary>
        public static XElement ServiceAs(XsiUser u, string service, string name)
        {
            var s = u.Services[service];
            return new XElement(X + name, s.Elements());
        }

        /// <summary>Sends an event to every channel whose set subscribed to this package of this target.</summary>
        public void Publish(string targetId, string package, XElement eventData)
        {
            List<(PbxSubscription S, IEventSink Sink)> to;
            lock (Sync)
                to = (from s in Subscriptions
                      where string.Equals(s.TargetId, targetId, StringComparison.OrdinalIgnoreCase) && s.Package == package
                      from k in Sinks
                      where k.ChannelSetId == s.ChannelSetId
                      select (s, k)).ToList();
            foreach (var (s, k) in to)
                k.Send(EventXml(s, k, eventData));
        }

        public string EventXml(PbxSubscription s, IEventSink sink, XElement eventData)
        {
            var e = new XElement(X + "Event",
                new XAttribute(XNamespace.Xmlns + "xsi", Ns),
                new XAttribute(XNamespace.Xmlns + "xsi1", XsiInstance.NamespaceName),
                new XAttribute(XsiInstance + "type", "xsi:SubscriptionEvent"),
                new XElement(X + "eventID", Guid.NewGuid().ToString()),
                new XElement(X + "sequenceNumber", Interlocked.Increment(ref _seq)),
                new XElement(X + "userId", s.TargetId),
                new XElement(X + "externalApplicationId", "app"),
                new XElement(X + "subscriptionId", s.Id),
                new XElement(X + "channelId", sink.ChannelId),
                new XElement(X + "targetId", s.TargetId),
                new XElement(eventData));
            return e.ToString(SaveOptions.DisableFormatting);
        }

        #endregion
    }
}
