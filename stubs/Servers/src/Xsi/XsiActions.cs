// Stand-in for the BroadWorks Xsi-Actions and Xsi-Events resources (the part both transports share): takes a
// request by method and path below "/com.broadsoft.xsi-actions/v2.0/" or "/com.broadsoft.xsi-events/v2.0/" and
// answers it from the XsiPbx state.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace StubServers.Xsi
{
    public class XsiReply
    {
        public int Status = 200;
        public XElement Body;

        public static XsiReply Ok(XElement body = null) => new XsiReply { Body = body };

        public static XsiReply Error(int status, string summary, int code = 0) => new XsiReply
        {
            Status = status,
            Body = XsiActions.Doc("ErrorInfo", new XElement(XsiPbx.X + "summary", summary),
                new XElement(XsiPbx.X + "summaryEnglish", summary), new XElement(XsiPbx.X + "errorCode", code))
        };
    }

    public class XsiActions
    {
        private static readonly XNamespace X = XsiPbx.X;
        private readonly XsiPbx _pbx;

        public XsiActions(XsiPbx pbx)
        {
            _pbx = pbx;
        }

        public static XElement Doc(string root, params object[] content) =>
            new XElement(X + root, new XAttribute("xmlns", XsiPbx.Ns), new XAttribute(XNamespace.Xmlns + "xsi", XsiPbx.Ns),
                new XAttribute(XNamespace.Xmlns + "xsi1", XsiPbx.XsiInstance.NamespaceName), content);

        private static XElement E(string name, object value) => value == null ? null : new XElement(X + name, value);

        /// <summary>Subscription requests of the events root: add (POST user/{id}), renew (PUT subscription/{id}), delete.</summary>
        public XsiReply Events(XsiUser auth, string method, string path, XElement body, string ctiKind = null)
        {
            var m = Regex.Match(path, @"^user/([^/?]+)$");
            if (m.Success && method == "POST")
            {
                var id = body?.Element(X + "subscriptionId")?.Value;
                if (ctiKind == "DeleteSubscriptionRequest")
                    return Unsubscribe(id);
                if (ctiKind == "UpdateSubscriptionRequest")
                    return Renew(id);
                return Subscribe(Uri.UnescapeDataString(m.Groups[1].Value), body);
            }
            m = Regex.Match(path, @"^subscription/([^/?]+)$");
            if (m.Success && method == "PUT")
                return Renew(m.Groups[1].Value);
            if (m.Success && method == "DELETE")
                return Unsubscribe(m.Groups[1].Value);
            return XsiReply.Error(404, "Not found: " + path);
        }

        private XsiReply Subscribe(string targetId, XElement body)
        {
            var package = body?.Element(X + "event")?.Value;
            var set = body?.Element(X + "channelSetId")?.Value;
            PbxSubscription s;
            lock (_pbx.Sync)
            {
                if (_pbx.FindUser(targetId) == null)
                    return XsiReply.Error(404, "User not found: " + targetId, 110842);
                s = new PbxSubscription { Id = _pbx.NextId("sub-"), TargetId = targetId, Package = package, ChannelSetId = set };
                _pbx.Subscriptions.Add(s);
            }

            // The state snapshot follows the answer, once the client has recorded the new subscription id.
            Task.Delay(300).ContinueWith(_ =>
            {
                XElement snap;
                lock (_pbx.Sync)
                    snap = _pbx.Snapshot(s);
                if (snap == null)
                    return;
                foreach (var sink in _pbx.Sinks.ToArray().Where(k => k.ChannelSetId == s.ChannelSetId))
                    sink.Send(_pbx.EventXml(s, sink, snap));
            });
            return XsiReply.Ok(SubscriptionDoc(s));
        }

        /// <summary>
        /// expires is always 3600 whatever the request asks for, and nothing ever expires. Renew
        /// only echoes the subscription back, unlike a real Xsi-Events server, which extends it.
        /// </summary>
        private XElement SubscriptionDoc(PbxSubscription s) => Doc("Subscription", E("subscriptionId", s.Id), E("targetIdType", "User"),
            E("targetId", s.TargetId), E("event", s.Package), E("expires", 3600), E("channelSetId", s.ChannelSetId));

        private XsiReply Renew(string id)
        {
            lock (_pbx.Sync)
            {
                var s = _pbx.Subscriptions.FirstOrDefault(x => x.Id == id);
                return s == null ? XsiReply.Error(404, "Subscription not found", 110870) : XsiReply.Ok(SubscriptionDoc(s));
            }
        }

        private XsiReply Unsubscribe(string id)
        {
            lock (_pbx.Sync)
                return _pbx.Subscriptions.RemoveAll(x => x.Id == id) > 0 ? XsiReply.Ok() : XsiReply.Error(404, "Subscription not found", 110870);
        }

        /// <summary>Xsi-Actions resources.</summary>
        public XsiReply Actions(XsiUser auth, string method, string path, NameValueCollection q, XElement body)
        {
            var parts = path.Split('/').Select(Uri.UnescapeDataString).ToArray();
            string P(int i) => parts.Length > i ? parts[i] : null;
            bool Is(int i, string v) => string.Equals(P(i), v, StringComparison.OrdinalIgnoreCase);

            if (Is(0, "callcenter"))
                return CallCenterProfile(P(1), P(3));
            // The two unavailable codes are fixed here; a real server answers with the codes
            // configured for the group.
            if (Is(0, "group") && Is(2, "services") && Is(3, "callcenter") && Is(4, "unavailablecodes"))
                return XsiReply.Ok(Doc("ACDAgentUnavailableCodes", E("enableAgentUnavailableCodes", true),
                    new XElement(X + "unavailableCodes",
                        new XElement(X + "unavailableCodeDetail", E("code", "100"), E("description", "Lunch"), E("active", true)),
                        new XElement(X + "unavailableCodeDetail", E("code", "200"), E("description", "Meeting"), E("active", true)))));
            if (!Is(0, "user"))
                return XsiReply.Error(404, "Not found: " + path);

            XsiUser user;
            lock (_pbx.Sync)
                user = _pbx.FindUser(P(1));
            if (user == null)
                return XsiReply.Error(404, "User not found", 110842);
            var self = user == auth;

            if (Is(2, "profile") && parts.Length == 3 && method == "GET")
                return XsiReply.Ok(Profile(user));
            if (!self)
            {
                // Other users' calls can be read (static monitoring); nothing else of theirs.
                if (Is(2, "calls") && parts.Length == 3 && method == "GET")
                    return XsiReply.Ok(CallsDoc(user));
                return XsiReply.Error(403, "Forbidden", 4003);
            }

            switch (P(2)?.ToLowerInvariant())
            {
                case "profile":
                    if (Is(3, "device"))
                        return XsiReply.Ok(Devices(user));
                    if (Is(3, "password") && method == "PUT")
                    {
                        if (body?.Element(X + "oldPassword")?.Value != user.Password)
                            return XsiReply.Error(400, "The old password is not correct", 4310);
                        user.Password = body.Element(X + "newPassword")?.Value;
                        return XsiReply.Ok();
                    }
                    break;
                case "services":
                    return Services(user, method, string.Join("/", parts.Skip(3)), body);
                case "calls":
                    return Calls(user, method, parts.Skip(3).ToArray(), q, body);
                case "directories":
                    return Directory(user, P(3), q);
            }
            return XsiReply.Error(404, "Not found: " + path);
        }

        #region Profile, services

        private XElement Profile(XsiUser u) => Doc("Profile",
            new XElement(X + "details", E("userId", u.UserId), E("firstName", u.FirstName), E("lastName", u.LastName), E("groupId", u.GroupId),
                new XElement(X + "serviceProvider", new XAttribute("isEnterprise", u.IsEnterprise ? "true" : "false"), u.ServiceProvider),
                E("number", u.Number), E("extension", u.Extension)),
            new XElement(X + "additionalDetails", E("emailAddress", u.Email), E("department", u.Department)),
            E("countryCode", "1"));

        private XElement Devices(XsiUser u) => Doc("AccessDevices", u.Devices.Select((d, i) => new XElement(X + "accessDevice",
            E("deviceName", d.Type + " " + (i + 1)), E("deviceLevel", "Group"), E("deviceLinePort", d.LinePort), E("deviceType", d.Type),
            E("deviceTypeUrl", _pbx.ConfigBaseUrl == null ? null : _pbx.ConfigBaseUrl + Uri.EscapeDataString(u.UserId) + "/" + i + "/"),
            E("endpointType", i == 0 ? "Primary" : "Shared Call Appearance"), E("version", d.Type + " 1.0"),
            new XElement(X + "deviceUserNamePassword", E("userName", d.User), E("password", d.Password)))));

        private static readonly Dictionary<string, string> ServiceNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "donotdisturb", "DoNotDisturb" }, { "callforwardingalways", "CallForwardingAlways" }, { "callforwardingbusy", "CallForwardingBusy" },
            { "callforwardingnoanswer", "CallForwardingNoAnswer" }, { "callforwardingnotreachable", "CallForwardingNotReachable" },
            { "callinglineiddeliveryblocking", "CallingLineIDDeliveryBlocking" }, { "remoteoffice", "RemoteOffice" },
            { "broadworksanywhere", "BroadWorksAnywhere" }, { "personalassistant", "PersonalAssistant" },
            { "simultaneousringpersonal", "SimultaneousRingPersonal" },
        };

        private XsiReply Services(XsiUser u, string method, string name, XElement body)
        {
            // The service list is fixed and the same for every user. It does not follow
            // ServiceNames, so services such as Remote Office work but are not listed.
            if (name == "" && method == "GET")
                return XsiReply.Ok(Doc("Services",
                    new[] { "Do Not Disturb", "Call Forwarding Always", "Call Forwarding Busy", "Call Forwarding No Answer", "Directed Call Pickup", "Call Center - Premium" }
                        .Select(s => new XElement(X + "service", E("name", s), E("uri", "/v2.0/user/" + u.UserId + "/services/" + s.Replace(" ", "").ToLowerInvariant())))));
            if (string.Equals(name, "callcenter", StringComparison.OrdinalIgnoreCase))
                return method == "GET" ? XsiReply.Ok(CallCenterDoc(u)) : UpdateCallCenter(u, body);
            if (!ServiceNames.TryGetValue(name, out var root))
                return XsiReply.Error(404, "Service not assigned: " + name, 4008);

            lock (_pbx.Sync)
            {
                var stored = u.Services[root];
                if (method == "GET")
                    return XsiReply.Ok(Doc(root, stored.Elements()));
                if (method != "PUT")
                    return XsiReply.Error(405, "Method not allowed");

                var merged = new XElement(stored);
                foreach (var e in body?.Elements() ?? Enumerable.Empty<XElement>())
                {
                    merged.Element(e.Name)?.Remove();
                    merged.Add(new XElement(e));
                }
                // Forwarding can only be switched on with a number to forward to.
                if (root.StartsWith("CallForwarding") && (bool?)merged.Element(X + "active") == true
                    && string.IsNullOrEmpty(merged.Element(X + "forwardToPhoneNumber")?.Value))
                    return XsiReply.Error(400, "Forward to phone number is required", 1116);
                u.Services[root] = merged;
            }

            if (root == "DoNotDisturb")
                _pbx.Publish(u.UserId, "Do Not Disturb", XsiPbx.EventData("DoNotDisturbEvent", XsiPbx.ServiceAs(u, root, "info")));
            if (root == "CallForwardingAlways")
                _pbx.Publish(u.UserId, "Call Forwarding Always", XsiPbx.EventData("CallForwardingAlwaysEvent", XsiPbx.ServiceAs(u, root, "info")));
            return XsiReply.Ok();
        }

        #endregion

        #region Call centre

        private XElement CallCenterDoc(XsiUser u)
        {
            lock (_pbx.Sync)
                return Doc("CallCenter", E("agentACDState", u.AgentState), E("agentUnavailableCode", u.UnavailableCode),
                    E("makeOutgoingCallsAsCallCenter", u.OutgoingDnis != null),
                    u.OutgoingDnis == null ? null : new XElement(X + "outgoingCallDNIS", E("serviceUserId", u.OutgoingDnis.Split('|')[0]), E("name", u.OutgoingDnis.Split('|')[1])),
                    new XElement(X + "callCenterList", _pbx.CallCenters.Where(c => c.Agents.Contains(u.UserId)).Select(c =>
                        new XElement(X + "callCenterDetails", E("serviceUserId", c.ServiceUserId), E("phoneNumber", c.Number), E("extension", c.Extension),
                            E("available", u.Joined.TryGetValue(c.ServiceUserId, out var j) && j)))));
        }

        private XsiReply UpdateCallCenter(XsiUser u, XElement body)
        {
            var joins = new List<(string Id, bool Joined)>();
            bool stateChanged = false;
            lock (_pbx.Sync)
            {
                var state = body?.Element(X + "agentACDState")?.Value;
                if (state != null)
                {
                    u.AgentState = state;
                    u.UnavailableCode = state == "Unavailable" ? body.Element(X + "agentUnavailableCode")?.Value : null;
                    stateChanged = true;
                }
                var mocc = body?.Element(X + "makeOutgoingCallsAsCallCenter");
                if (mocc != null)
                {
                    var dnis = body.Element(X + "outgoingCallDNIS");
                    u.OutgoingDnis = (bool)mocc && dnis != null ? dnis.Element(X + "serviceUserId")?.Value + "|" + dnis.Element(X + "name")?.Value : null;
                }
                foreach (var d in body?.Element(X + "callCenterList")?.Elements(X + "callCenterDetails") ?? Enumerable.Empty<XElement>())
                {
                    var id = d.Element(X + "serviceUserId")?.Value;
                    var cc = _pbx.CallCenters.FirstOrDefault(c => c.ServiceUserId == id && c.Agents.Contains(u.UserId));
                    if (cc == null)
                        return XsiReply.Error(400, "Not an agent of call center " + id, 4410);
                    var available = (bool?)d.Element(X + "available") ?? false;
                    u.Joined[id] = available;
                    joins.Add((id, available));
                }
            }

            if (stateChanged)
                _pbx.Publish(u.UserId, "Call Center Agent", XsiPbx.EventData("AgentStateEvent",
                    new XElement(X + "agentStateInfo", E("state", u.AgentState), E("unavailableCode", u.UnavailableCode))));
            foreach (var (id, joined) in joins)
            {
                _pbx.Publish(u.UserId, "Call Center Agent", XsiPbx.EventData("ACDAgentJoinUpdateEvent",
                    new XElement(X + "ccAgentJoinUpdateData", new XElement(X + "joinInfo", E("acdUserId", id), joined ? new XElement(X + "joined") : null))));
                XElement monitoring;
                lock (_pbx.Sync)
                    monitoring = _pbx.MonitoringEvent(id);
                _pbx.Publish(id, "Call Center Monitoring", monitoring);
            }
            _pbx.Distribute();
            return XsiReply.Ok();
        }

        private XsiReply CallCenterProfile(string ccId, string what)
        {
            var cc = _pbx.CallCenters.FirstOrDefault(c => c.ServiceUserId == ccId);
            if (cc == null)
                return XsiReply.Error(404, "Call center not found", 4402);
            if (string.Equals(what, "dispositioncodes", StringComparison.OrdinalIgnoreCase))
                return XsiReply.Ok(Doc("CallDispositionCodes", cc.DispositionCodes.Select(d =>
                    new XElement(X + "dispositionCode", E("code", d.Code), E("description", d.Description), E("active", true), E("level", "Group")))));
            if (string.Equals(what, "dnis", StringComparison.OrdinalIgnoreCase))
                return XsiReply.Ok(Doc("ACDDNIS", new XElement(X + "displaySettings", E("displayDNISNumber", true), E("displayDNISName", true)),
                    cc.Dnis.Select(d => new XElement(X + "dnis", E("name", d.Name), E("phoneNumber", d.Number)))));
            return XsiReply.Error(404, "Not found");
        }

        #endregion

        #region Calls

        private XElement CallsDoc(XsiUser u)
        {
            lock (_pbx.Sync)
                return Doc("Calls", _pbx.Calls.Where(c => c.Owner == u.UserId && c.State != "Released").Select(_pbx.CallXml));
        }

        private XsiReply Calls(XsiUser u, string method, string[] rest, NameValueCollection q, XElement body)
        {
            string R(int i) => rest.Length > i ? rest[i] : null;
            bool Is(int i, string v) => string.Equals(R(i), v, StringComparison.OrdinalIgnoreCase);
            XsiReply Done(string error) => error == null ? XsiReply.Ok() : XsiReply.Error(400, error, 1000);
            XsiReply Start(PbxCall c) => c == null ? XsiReply.Error(400, "No call to pick up", 1002)
                : XsiReply.Ok(Doc("CallStartInfo", E("callId", c.Id), E("externalTrackingId", c.Id + ":1")));

            if (rest.Length == 0 && method == "GET")
                return XsiReply.Ok(CallsDoc(u));
            if (Is(0, "new") && method == "POST")
                return string.IsNullOrEmpty(q["address"]) ? XsiReply.Error(400, "Address is required", 1116) : Start(_pbx.Dial(u, q["address"]));
            if (Is(0, "DirectedCallPickup") && method == "POST")
                return Start(_pbx.Pickup(u, q["address"]));
            if (Is(0, "Conference") && method == "POST")
            {
                var ids = body?.Descendants(X + "callId").Select(e => e.Value).ToList() ?? new List<string>();
                ids.Add(R(1));
                return Done(_pbx.Conference(u, ids));
            }
            if (Is(0, "dispositioncode") && method == "PUT")
                return Done(_pbx.SetDisposition(u, null, R(1)));
            // Escalation is accepted and ignored: no call to a supervisor is placed, unlike on a
            // real server.
            if (Is(0, "escalate") && method == "POST")
                return XsiReply.Ok();

            var id = R(0);
            if (rest.Length == 1 && method == "DELETE")
                return Done(_pbx.Release(u, id));
            if (Is(1, "Talk") && method == "PUT")
                return Done(_pbx.Talk(u, id));
            if (Is(1, "Hold") && method == "PUT")
                return Done(_pbx.Hold(u, id));
            if (Is(1, "BlindTransfer") && method == "PUT")
                return Done(_pbx.BlindTransfer(u, id, q["address"]));
            if (Is(1, "ConsultTransfer") && method == "PUT")
                return Done(_pbx.ConsultTransfer(u, id, R(2)));
            if (Is(1, "TransmitDTMF") && method == "PUT")
                return Done(_pbx.SendDtmf(u, id, q["PlayDTMF"]));
            if (Is(1, "dispositioncode") && method == "PUT")
                return Done(_pbx.SetDisposition(u, id, R(2)));
            return XsiReply.Error(404, "Not found: calls/" + string.Join("/", rest));
        }

        #endregion

        #region Directories

        private XsiReply Directory(XsiUser u, string kind, NameValueCollection q)
        {
            switch (kind?.ToLowerInvariant())
            {
                case "calllogs":
                    lock (_pbx.Sync)
                    {
                        XElement Logs(string k) => new XElement(X + k, u.CallLogs.Where(l => l.Kind == k).Select(l => new XElement(X + "callLogsEntry",
                            E("countryCode", 1), E("phoneNumber", l.Number ?? "Private"), E("name", l.Name ?? "Unavailable"),
                            E("time", l.Time.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")), E("callLogId", l.Id))));
                        return XsiReply.Ok(Doc("CallLogs", Logs("placed"), Logs("received"), Logs("missed")));
                    }
                case "supervisors":
                    lock (_pbx.Sync)
                        return XsiReply.Ok(Doc("Supervisors", new XElement(X + "callCenters", _pbx.CallCenters.Where(c => c.Agents.Contains(u.UserId)).Select(c =>
                            new XElement(X + "callCenter", E("serviceUserID", c.ServiceUserId), new XElement(X + "supervisorList",
                                c.Supervisors.Select(_pbx.FindUser).Where(s => s != null).Select(s => new XElement(X + "supervisorDetails",
                                    E("userId", s.UserId), E("firstName", s.FirstName), E("lastName", s.LastName), E("phoneNumber", s.Number), E("extension", s.Extension)))))))));
                case "enterprise":
                case "group":
                    return XsiReply.Ok(DirectoryPage(u, kind.ToLowerInvariant(), q));
                // Personal and common directories are always empty here, whatever entries or
                // filters the request carries.
                case "personal":
                case "enterprisecommon":
                case "groupcommon":
                    return XsiReply.Ok(Doc(kind == "personal" ? "Personal" : kind == "enterprisecommon" ? "EnterpriseCommon" : "GroupCommon", E("numberOfRecords", 0)));
            }
            return XsiReply.Error(404, "Not found: directories/" + kind);
        }

        /// <summary>
        /// A page of the enterprise or group directory. Filters are XSI search criteria: "*" is a wildcard, a "/i"
        /// suffix ignores case, and searchCriteriaModeOr=true lets any one criterion match.
        /// </summary>
        private XElement DirectoryPage(XsiUser u, string kind, NameValueCollection q)
        {
            var fields = new[] { "userId", "firstName", "lastName", "number", "extension", "emailAddress" };
            var criteria = fields.Where(f => !string.IsNullOrEmpty(q[f])).Select(f => (Field: f, Pattern: q[f])).ToList();
            var or = string.Equals(q["searchCriteriaModeOr"], "true", StringComparison.OrdinalIgnoreCase);
            int.TryParse(q["start"], out var start);
            if (!int.TryParse(q["results"], out var results))
                results = 50;

            List<XsiUser> all;
            lock (_pbx.Sync)
                all = _pbx.Users.Where(x => kind == "enterprise" ? x.ServiceProvider == u.ServiceProvider : x.GroupId == u.GroupId).ToList();

            string Value(XsiUser x, string f) => f == "userId" ? x.UserId : f == "firstName" ? x.FirstName : f == "lastName" ? x.LastName
                : f == "number" ? x.Number : f == "extension" ? x.Extension : x.Email;
            bool Match(XsiUser x, (string Field, string Pattern) c)
            {
                var p = c.Pattern;
                var ignoreCase = p.EndsWith("/i");
                if (ignoreCase)
                    p = p.Substring(0, p.Length - 2);
                var rx = "^" + Regex.Escape(p.Replace(@"\/", "/")).Replace(@"\*", ".*") + "$";
                return Regex.IsMatch(Value(x, c.Field) ?? "", rx, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
            }

            var found = all.Where(x => criteria.Count == 0 || (or ? criteria.Any(c => Match(x, c)) : criteria.All(c => Match(x, c)))).ToList();
            var page = found.Skip(Math.Max(0, start - 1)).Take(results).ToList();
            return Doc(kind == "enterprise" ? "Enterprise" : "Group",
                E("startIndex", Math.Max(1, start)), E("numberOfRecords", page.Count), E("totalAvailableRecords", found.Count),
                new XElement(X + (kind == "enterprise" ? "enterpriseDirectory" : "groupDirectory"), page.Select(x => new XElement(X + "directoryDetails",
                    E("userId", x.UserId), E("firstName", x.FirstName), E("lastName", x.LastName), E("groupId", x.GroupId), E("number", x.Number),
                    E("extension", x.Extension), E("emailAddress", x.Email), E("department", x.Department)))));
        }

        #endregion
    }
}
