// Stand-in for a NetSapiens PBX's ns-api (v1) REST service, as 034 Device.NetSapiens calls it:
// POST /ns-api/oauth2/token (password, mfa and refresh_token grants) and POST /ns-api/?object=O&action=A&format=json
// with a form (or multipart) body and a Bearer token. It keeps subscribers, devices, contacts, ui configs, call
// queues and agents, call records and live calls. Call events are POSTed to the socket.io stand-in
// (stubs/NetSapiensEvents, EventsUrl) which pushes them to the subscribed sockets. The far end of a call is
// played through OfferCall / AnswerAt / RemoteAnswer / RemoteHangup (the exe: POST /stub/incoming, /stub/answer).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace StubServers.NetSapiens
{
    public class NetSapiensServer : HttpStubServer
    {
        public class Subscriber
        {
            public string User, Domain, Login, Password, FirstName, LastName, CallidNmbr, Scope, Group, Email, Site, MfaPasscode;
        }

        public class DeviceRow { public string Aor, User, Domain, UserAgent, AuthKey; }
        public class AgentRow { public string Queue, Device, EntryDevice, EntryOption; }
        public class Cdr { public string Id, Uid, OrigToUri, Number; public int Type; public long TimeStart; public double Duration; }

        public class Leg
        {
            public string CallId = Guid.NewGuid().ToString("N"), User, Domain, Type, Match, Info = "alerting";
            public string FromUri, FromUser, FromName, ReqUser, ToUri, Uri;
        }

        public class CallSession
        {
            public string Id, Ani, Dnis, ByCallid;
            public Leg Orig, Term;
            public bool CallToTalk;
            public DateTime Start = DateTime.UtcNow;
            public DateTime? Answered;
        }

        private class Token { public string User, Domain; public DateTime Expires; public bool MfaPending; }

        public const string DefaultDomain = "stub.ns";
        private readonly object _sync = new object();
        private readonly Dictionary<string, Token> _tokens = new Dictionary<string, Token>();
        private readonly Dictionary<string, Token> _refreshTokens = new Dictionary<string, Token>();
        private readonly Dictionary<string, string> _uiConfig = new Dictionary<string, string>();
        private readonly List<CallSession> _calls = new List<CallSession>();
        private readonly HttpClient _push = new HttpClient();
        private Task _pushChain = Task.CompletedTask;
        private int _nextSession;

        public List<Subscriber> Subscribers { get; } = new List<Subscriber>();
        public List<DeviceRow> Devices { get; } = new List<DeviceRow>();
        public List<(string Queue, string Description)> Queues { get; } = new List<(string, string)>();
        public List<AgentRow> Agents { get; } = new List<AgentRow>();
        public List<Cdr> Cdrs { get; } = new List<Cdr>();
        /// <summary>Completed transfers: the far party and where it was sent (a number, or the far end of the consult call).</summary>
        public List<(string From, string To)> Transfers { get; } = new List<(string, string)>();
        public List<(string Name, string Hostname, int Port)> NdpServers { get; } = new List<(string, string, int)>();

        /// <summary>Where call events go: the socket.io stand-in's /push.</summary>
        public string EventsUrl { get; set; } = "http://127.0.0.1:8001";
        /// <summary>When set, the token grants require this client id and secret.</summary>
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public int TokenLifetimeSeconds { get; set; } = 3600;
        public override string Name => "NetSapiens";

        public NetSapiensServer()
        {
            Subscribers.Add(new Subscriber { User = "1001", Login = "1001@" + DefaultDomain, Password = "secret1", FirstName = "Alice", LastName = "Agent", CallidNmbr = "15550001001", Scope = "Call Center Agent", Group = "Sales", Email = "alice@stub.ns", Site = "Main" });
            Subscribers.Add(new Subscriber { User = "1002", Login = "1002@" + DefaultDomain, Password = "secret2", FirstName = "Bob", LastName = "Basic", CallidNmbr = "15550001002", Scope = "Basic User", Group = "Support", Email = "bob@stub.ns", Site = "Main" });
            Subscribers.Add(new Subscriber { User = "1003", Login = "1003@" + DefaultDomain, Password = "secret3", FirstName = "Carol", LastName = "Clerk", CallidNmbr = "15550001003", Scope = "Basic User", Group = "Sales", Email = "carol@stub.ns", Site = "Branch" });
            foreach (var s in Subscribers)
            {
                s.Domain = DefaultDomain;
                Devices.Add(new DeviceRow { Aor = $"sip:{s.User}@{DefaultDomain}", User = s.User, Domain = DefaultDomain, UserAgent = "Desk Phone T46", AuthKey = Guid.NewGuid().ToString("N") });
            }
            Devices.Add(new DeviceRow { Aor = $"sip:1001wp@{DefaultDomain}", User = "1001", Domain = DefaultDomain, UserAgent = "SNAPmobile Web 1.4 (Chrome)", AuthKey = Guid.NewGuid().ToString("N") });
            Queues.Add(("5001", "Sales Queue"));
            Queues.Add(("5002", "Support Queue"));
            Queues.Add(("5003", "Billing Queue"));
            Agents.Add(new AgentRow { Queue = "5001", Device = $"sip:1001@{DefaultDomain}", EntryDevice = "1001", EntryOption = "manual" });
            Agents.Add(new AgentRow { Queue = "5002", Device = $"sip:1001@{DefaultDomain}", EntryDevice = "1001", EntryOption = "manual" });
            Agents.Add(new AgentRow { Queue = "5003", Device = $"sip:1001@{DefaultDomain}", EntryDevice = "oos", EntryOption = "manual" });
            NdpServers.Add(("ndp1", "127.0.0.1", 5060));
            _uiConfig[Key(DefaultDomain, "*", "PORTAL_DEVICE_NDP_SERVER")] = "ndp1";
            _uiConfig[Key(DefaultDomain, "*", "PORTAL_CALL_QUEUE_GRANULAR_LOGIN")] = "no";
        }

        private static string Key(string domain, string user, string name) => $"{domain}|{user}|{name}".ToLowerInvariant();

        protected override void Handle(HttpListenerContext ctx)
        {
            int status = 200;
            object result;
            try
            {
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                var p = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
                var ct = ctx.Request.ContentType ?? "";
                if (ct.StartsWith("multipart/form-data")) ReadMultipart(body, ct, p);
                else p.Add(HttpUtility.ParseQueryString(body));
                var path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                if (ctx.Request.HttpMethod != "POST") throw new StubError(405, "POST only");
                lock (_sync)
                {
                    if (path == "/ns-api/oauth2/token") result = Grant(p);
                    else if (path == "/ns-api") result = Api(p, Authorize(ctx.Request.Headers["Authorization"]));
                    // the stand-in's own request: an outside caller rings a subscriber (POST /stub/incoming?from=NUMBER&to=USER)
                    else if (path == "/stub/incoming") result = new { session = OfferCall(p["from"], p["name"] ?? "", p["to"]) };
                    // and the phone of a number answers the call ringing at it (POST /stub/answer?to=NUMBER)
                    else if (path == "/stub/answer") result = new { session = AnswerAt(p["to"]) };
                    else throw new StubError(404, "no such path");
                }
            }
            catch (StubError e)
            {
                status = e.Status;
                result = new { error = e.Code, error_description = e.Message };
            }
            catch (Exception e)
            {
                status = 400;
                result = new { error = "bad_request", error_description = e.Message };
            }
            var bytes = Encoding.UTF8.GetBytes(result as string ?? JsonConvert.SerializeObject(result));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static void ReadMultipart(string body, string contentType, System.Collections.Specialized.NameValueCollection p)
        {
            var boundary = "--" + contentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            foreach (var part in body.Split(new[] { boundary }, StringSplitOptions.None))
            {
                var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0) continue;
                var name = System.Text.RegularExpressions.Regex.Match(part.Substring(0, split), "name=\"?([^\";\r\n]+)").Groups[1].Value;
                var value = part.Substring(split + 4);
                p[name] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
            }
        }

        private class StubError : Exception
        {
            public int Status { get; }
            public string Code { get; }
            public StubError(int status, string message, string code = "error") : base(message) { Status = status; Code = code; }
        }

        // ---- tokens ----

        private object Grant(System.Collections.Specialized.NameValueCollection p)
        {
            // Client credentials are checked only when ClientId is set; otherwise any client id
            // and secret, or none, are accepted. A NetSapiens server requires a registered client
            // id and secret for these grants.
            if (ClientId != null && (p["client_id"] != ClientId || p["client_secret"] != ClientSecret))
                throw new StubError(401, "Invalid client credentials", "invalid_client");
            switch (p["grant_type"])
            {
                case "password":
                    var s = Subscribers.FirstOrDefault(x => string.Equals(x.Login, p["username"], StringComparison.OrdinalIgnoreCase));
                    if (s == null || s.Password != p["password"]) throw new StubError(400, "Invalid username or password", "invalid_grant");
                    if (!string.IsNullOrEmpty(s.MfaPasscode))
                    {
                        var pending = Guid.NewGuid().ToString("N");
                        _tokens[pending] = new Token { User = s.User, Domain = s.Domain, Expires = DateTime.UtcNow.AddMinutes(5), MfaPending = true };
                        return new { access_token = pending, mfa = "required", mfa_type = "totp", mfa_vendor = "stub" };
                    }
                    return Issue(s.User, s.Domain);
                case "mfa":
                    if (!_tokens.TryGetValue(p["access_token"] ?? "", out var t) || !t.MfaPending || t.Expires < DateTime.UtcNow)
                        throw new StubError(400, "Unknown or expired MFA request", "invalid_grant");
                    if (Sub(t.User, t.Domain).MfaPasscode != p["passcode"]) throw new StubError(400, "Invalid passcode", "invalid_grant");
                    _tokens.Remove(p["access_token"]);
                    return Issue(t.User, t.Domain);
                case "refresh_token":
                    if (!_refreshTokens.TryGetValue(p["refresh_token"] ?? "", out var rt)) throw new StubError(400, "Invalid refresh token", "invalid_grant");
                    _refreshTokens.Remove(p["refresh_token"]);
                    return Issue(rt.User, rt.Domain);
                default:
                    throw new StubError(400, "Unsupported grant type", "unsupported_grant_type");
            }
        }

        private object Issue(string user, string domain)
        {
            var at = Guid.NewGuid().ToString("N");
            var rt = Guid.NewGuid().ToString("N");
            _tokens[at] = new Token { User = user, Domain = domain, Expires = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds) };
            _refreshTokens[rt] = new Token { User = user, Domain = domain };
            return new { access_token = at, refresh_token = rt, expires_in = TokenLifetimeSeconds, token_type = "Bearer", domain, user };
        }

        private Token Authorize(string header)
        {
            var value = header != null && header.StartsWith("Bearer ") ? header.Substring(7) : "";
            if (!_tokens.TryGetValue(value, out var t) || t.MfaPending || t.Expires < DateTime.UtcNow)
                throw new StubError(401, "Invalid or expired access token", "invalid_token");
            return t;
        }

        private Subscriber Sub(string user, string domain) =>
            Subscribers.FirstOrDefault(s => s.User == user && string.Equals(s.Domain, domain, StringComparison.OrdinalIgnoreCase));

        // ---- ns-api objects ----

        private object Api(System.Collections.Specialized.NameValueCollection p, Token t)
        {
            var domain = string.IsNullOrEmpty(p["domain"]) ? t.Domain : p["domain"];
            if (!string.Equals(domain, t.Domain, StringComparison.OrdinalIgnoreCase)) throw new StubError(403, "Domain not allowed for this token", "forbidden");
            var user = p["user"];
            if (p["object"] == "call" && p["uid"]?.Split('@')[0] != t.User) throw new StubError(403, "Calls of another user", "forbidden");
            switch (p["object"] + "/" + p["action"])
            {
                case "subscriber/read":
                    return Subscribers.Where(s => string.Equals(s.Login, p["login"], StringComparison.OrdinalIgnoreCase) && s.Domain == t.Domain)
                        .Select(s => new { user = s.User, domain = s.Domain, first_name = s.FirstName, last_name = s.LastName, callid_nmbr = s.CallidNmbr, scope = s.Scope, group = s.Group, email = s.Email }).ToArray();
                case "device/read":
                    return Devices.Where(d => d.Domain == domain && d.User == user && (string.IsNullOrEmpty(p["device"]) || d.Aor == p["device"]))
                        .Select(d => new { aor = d.Aor, user_agent = d.UserAgent, aor_user = d.Aor.Substring(4).Split('@')[0], subscriber_name = d.User, subscriber_domain = d.Domain, authentication_key = d.AuthKey }).ToArray();
                case "device/create":
                    if (Sub(user, domain) == null) throw new StubError(404, "No such subscriber");
                    if (Devices.Any(d => d.Aor == p["device"])) throw new StubError(409, "Device exists");
                    Devices.Add(new DeviceRow { Aor = p["device"], User = user, Domain = domain, AuthKey = Guid.NewGuid().ToString("N") });
                    return new object[0];
                case "uiconfig/read":
                    var name = p["config_name"];
                    if (!_uiConfig.TryGetValue(Key(domain, user, name), out var v) && !_uiConfig.TryGetValue(Key(domain, "*", name), out v)) return new object[0];
                    return new[] { new { config_name = name, config_value = v } };
                case "uiconfig/update":
                    if (p["config_value"] == null) throw new StubError(400, "config_value missing");
                    _uiConfig[Key(domain, user, p["config_name"])] = p["config_value"];
                    return new object[0];
                case "ndpserver/read":
                    return NdpServers.Where(n => string.IsNullOrEmpty(p["server"]) || n.Name == p["server"]).Select(n => new { hostname = n.Hostname, port = n.Port }).ToArray();
                case "callqueue/list":
                    return Queues.Select(q => new { queue_name = q.Queue, description = q.Description, domain }).ToArray();
                case "agent/read":
                    return Agents.Where(a => (string.IsNullOrEmpty(p["device"]) || a.Device == p["device"]) && (string.IsNullOrEmpty(p["queue"]) || a.Queue == p["queue"]))
                        .Select(a => new { queue_name = a.Queue, device_aor = a.Device, entry_device = a.EntryDevice, entry_option = a.EntryOption }).ToArray();
                case "agent/update":
                    return UpdateAgent(p);
                case "cdr2/read":
                    var from = DateTime.ParseExact(p["start_date"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    var to = DateTime.ParseExact(p["end_date"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    return Cdrs.Where(c => c.Uid == p["uid"]).Where(c => { var at = DateTimeOffset.FromUnixTimeSeconds(c.TimeStart).LocalDateTime; return at >= from && at < to; })
                        .OrderByDescending(c => c.TimeStart).Take(int.Parse(p["limit"] ?? "100"))
                        .Select(c => new { cdr_id = c.Id, orig_to_uri = c.OrigToUri, number = c.Number, type = c.Type, time_start = c.TimeStart, duration = c.Duration }).ToArray();
                case "contact/read":
                    var own = Contacts(domain, user).Select(c => (object)c);
                    if (p["includeDomain"] == "yes")
                        own = own.Concat(Subscribers.Where(s => s.Domain == domain).Select(s => new Dictionary<string, object>
                        {
                            ["uid"] = s.User + "@" + s.Domain, ["user"] = s.User, ["first_name"] = s.FirstName, ["last_name"] = s.LastName,
                            ["email"] = s.Email, ["group"] = s.Group, ["site"] = s.Site
                        }));
                    return own.ToArray();
                case "contact/create":
                case "contact/update":
                    var list = Contacts(domain, user);
                    var contact = p["action"] == "create" ? new Dictionary<string, object> { ["contact_id"] = Guid.NewGuid().ToString("N") }
                        : list.FirstOrDefault(c => (string)c["contact_id"] == p["contact_id"]) ?? throw new StubError(404, "No such contact");
                    if (p["action"] == "create") list.Add(contact);
                    foreach (var k in new[] { "first_name", "last_name", "home_phone", "cell_phone", "work_phone", "email", "fax" })
                        if (p[k] != null) contact[k] = p[k];
                    return contact;
                case "contact/delete":
                    var removed = Contacts(domain, user).RemoveAll(c => p["contact_id"] != null ? (string)c["contact_id"] == p["contact_id"]
                        : (string)c.GetValueOr("first_name") == p["first_name"] && (string)c.GetValueOr("last_name") == p["last_name"]);
                    if (removed == 0) throw new StubError(404, "No such contact");
                    return new object[0];
                case "call/call": return MakeCall(p, t);
                case "call/answer": return AnswerCall(p, t);
                case "call/disconnect": return Disconnect(p, t);
                case "call/hold_term": return HoldCall(p, t, true);
                case "call/unhold": return HoldCall(p, t, false);
                case "call/xfer": return Transfer(p, t);
                default:
                    throw new StubError(400, $"Unknown object/action {p["object"]}/{p["action"]}");
            }
        }

        private readonly Dictionary<string, List<Dictionary<string, object>>> _contacts = new Dictionary<string, List<Dictionary<string, object>>>();

        private List<Dictionary<string, object>> Contacts(string domain, string user)
        {
            var key = Key(domain, user, "contacts");
            return _contacts.TryGetValue(key, out var list) ? list : _contacts[key] = new List<Dictionary<string, object>>();
        }

        private object UpdateAgent(System.Collections.Specialized.NameValueCollection p)
        {
            var queue = p["queue"];
            string option;
            switch (p["entry_action"])
            {
                case "make_im": option = "immediate"; break;
                case "make_ma": option = "manual"; break;
                case "update":
                    if (string.IsNullOrEmpty(queue)) throw new StubError(400, "update needs a queue");
                    option = p["entry_option"];
                    break;
                default: throw new StubError(400, "Unknown entry_action");
            }
            var rows = Agents.Where(a => a.Device == p["device"] && a.EntryDevice != "oos" && (string.IsNullOrEmpty(queue) || a.Queue == queue)).ToList();
            if (rows.Count == 0) throw new StubError(404, "No such agent");
            rows.ForEach(a => a.EntryOption = option);
            return new object[0];
        }

        // ---- calls ----

        private CallSession FindByCallId(string callId) =>
            _calls.FirstOrDefault(c => c.Orig.CallId == callId || c.Term.CallId == callId) ?? throw new StubError(404, "No such call");

        /// <summary>The caller's own (device) leg of a session.</summary>
        private static Leg Mine(CallSession c, string user) => c.Term.Type == "device" && c.Term.User == user ? c.Term : c.Orig;
        private static Leg Other(CallSession c, string user) => Mine(c, user) == c.Term ? c.Orig : c.Term;

        private object MakeCall(System.Collections.Specialized.NameValueCollection p, Token t)
        {
            var uid = p["uid"].Split('@');
            var dst = p["destination"];
            var origination = p["origination"];
            if (!Devices.Any(d => d.Aor == origination && d.User == uid[0])) throw new StubError(404, "Unknown origination device");
            var far = Subscribers.FirstOrDefault(s => s.User == dst && s.Domain == uid[1]);
            // Call-To-Talk: the platform rings the user's own device first and then the destination.
            var c = new CallSession
            {
                Id = "stub-" + ++_nextSession, Ani = uid[0], Dnis = dst, ByCallid = p["callid"], CallToTalk = true,
                Orig = new Leg { User = dst, Domain = uid[1], Type = "gateway", FromUri = "Call-To-Talk", FromUser = dst, FromName = far == null ? "" : (far.FirstName + " " + far.LastName), ReqUser = uid[0], ToUri = origination, Uri = $"sip:{dst}@{uid[1]}", Match = $"sip:{dst}@{uid[1]}" },
                Term = new Leg { User = uid[0], Domain = uid[1], Type = "device", Match = origination, ToUri = origination, Uri = origination },
            };
            _calls.Add(c);
            Push(c);
            if (p["auto"] == "yes")
            {
                // The device answers the dialback by itself; the destination is now ringing.
                c.Term.Info = c.Orig.Info = "progressing";
                Push(c);
            }
            return new object[0];
        }

        private object AnswerCall(System.Collections.Specialized.NameValueCollection p, Token t)
        {
            var c = FindByCallId(p["callid"]);
            var mine = Mine(c, p["uid"].Split('@')[0]);
            if (mine.Info != "alerting") throw new StubError(409, "Call is not ringing");
            if (c.CallToTalk) mine.Info = c.Orig.Info = "progressing";
            else { mine.Info = c.Orig.Info = "active"; c.Answered = DateTime.UtcNow; }
            Push(c);
            return new object[0];
        }

        private object HoldCall(System.Collections.Specialized.NameValueCollection p, Token t, bool hold)
        {
            var c = FindByCallId(p["callid"]);
            if (c.Answered == null) throw new StubError(409, "Call is not connected");
            c.Orig.Info = c.Term.Info = hold ? "held" : "active";
            Push(c);
            return new object[0];
        }

        private object Disconnect(System.Collections.Specialized.NameValueCollection p, Token t)
        {
            End(FindByCallId(p["callid"]));
            return new object[0];
        }

        private object Transfer(System.Collections.Specialized.NameValueCollection p, Token t)
        {
            var user = p["uid"].Split('@')[0];
            var held = FindByCallId(p["callid"]);
            var farParty = Other(held, user);
            if (!string.IsNullOrEmpty(p["dest_sessionId"]))
            {
                // Attended: the far ends of the held and the consult call are joined, the user leaves both.
                var consult = _calls.FirstOrDefault(c => c.Id == p["dest_sessionId"]) ?? throw new StubError(404, "No such session");
                if (p["hostname"] != "127.0.0.1") throw new StubError(400, "Wrong hostname");
                End(held);
                End(consult);
                Transfers.Add((farParty.User, Other(consult, user).User));
                return new object[0];
            }
            // Blind: the user's leg is dropped and the far party is sent to the destination.
            var dest = p["destination"].Substring(4).Split('@')[0];
            End(held);
            Transfers.Add((farParty.User, dest));
            var target = Subscribers.FirstOrDefault(s => s.User == dest && s.Domain == t.Domain);
            if (target != null) OfferCall(farParty.FromUser ?? farParty.User, farParty.FromName ?? "", dest);
            return new object[0];
        }

        private void End(CallSession c)
        {
            _calls.Remove(c);
            var now = DateTime.UtcNow;
            var duration = c.Answered == null ? 0 : Math.Round((now - c.Answered.Value).TotalSeconds);
            var start = new DateTimeOffset(c.Start).ToUnixTimeSeconds();
            var local = c.CallToTalk ? c.Term : c.Term.Type == "device" ? c.Term : null;
            if (local != null)
            {
                var uid = local.User + "@" + local.Domain;
                if (c.CallToTalk)
                {
                    Cdrs.Add(new Cdr { Id = Guid.NewGuid().ToString("N"), Uid = uid, OrigToUri = $"sip:X{local.User}@{local.Domain}", Number = c.Dnis, Type = 1, TimeStart = start, Duration = duration });
                    Cdrs.Add(new Cdr { Id = Guid.NewGuid().ToString("N"), Uid = uid, OrigToUri = $"sip:{c.Dnis}@{local.Domain}", Number = local.User, Type = 0, TimeStart = start, Duration = duration });
                }
                else
                    Cdrs.Add(new Cdr { Id = Guid.NewGuid().ToString("N"), Uid = uid, OrigToUri = $"sip:{local.User}@{local.Domain}", Number = c.Ani, Type = c.Answered == null ? 2 : 1, TimeStart = start, Duration = duration });
            }
            Push(c, true);
        }

        /// <summary>The far party <paramref name="from"/> calls subscriber <paramref name="toUser"/>; returns the session id.</summary>
        public string OfferCall(string from, string fromName, string toUser)
        {
            lock (_sync)
            {
                var s = Subscribers.First(x => x.User == toUser);
                var device = Devices.First(d => d.User == toUser && d.Domain == s.Domain).Aor;
                var c = new CallSession
                {
                    Id = "stub-" + ++_nextSession, Ani = from, Dnis = toUser,
                    Orig = new Leg { User = from, Domain = s.Domain, Type = "gateway", FromUri = $"sip:{from}@{s.Domain}", FromUser = from, FromName = fromName, ReqUser = toUser, ToUri = $"sip:{toUser}@{s.Domain}", Uri = $"sip:{from}@{s.Domain}", Match = $"sip:{from}@{s.Domain}" },
                    Term = new Leg { User = toUser, Domain = s.Domain, Type = "device", Match = device, ToUri = $"sip:{toUser}@{s.Domain}", Uri = device },
                };
                _calls.Add(c);
                Push(c);
                return c.Id;
            }
        }

        /// <summary>The far party of a placed call answers it.</summary>
        public void RemoteAnswer(string sessionId)
        {
            lock (_sync)
            {
                var c = _calls.First(x => x.Id == sessionId);
                c.Orig.Info = c.Term.Info = "active";
                c.Answered = DateTime.UtcNow;
                Push(c);
            }
        }

        /// <summary>
        /// The phone of <paramref name="number"/> answers the call ringing at it: the far party of a call a
        /// subscriber placed, or a subscriber's device called from outside. Returns the session id.
        /// </summary>
        public string AnswerAt(string number)
        {
            lock (_sync)
            {
                var c = _calls.FirstOrDefault(x => x.Answered == null && (x.CallToTalk
                            ? x.Dnis == number && x.Term.Info == "progressing"
                            : x.Term.User == number && x.Term.Info == "alerting"))
                        ?? throw new StubError(404, "No call ringing at " + number);
                RemoteAnswer(c.Id);
                return c.Id;
            }
        }

        /// <summary>The far party hangs up.</summary>
        public void RemoteHangup(string sessionId)
        {
            lock (_sync) End(_calls.First(x => x.Id == sessionId));
        }

        /// <summary>A user's ui config value ("*" for the domain-wide one) in the default domain.</summary>
        public string GetUiConfig(string user, string name)
        {
            lock (_sync) return _uiConfig.TryGetValue(Key(DefaultDomain, user, name), out var v) ? v : null;
        }

        public void SetUiConfig(string user, string name, string value)
        {
            lock (_sync) _uiConfig[Key(DefaultDomain, user, name)] = value;
        }

        public IReadOnlyList<CallSession> Calls { get { lock (_sync) return _calls.ToList(); } }

        /// <summary>Sends the session's state, in the order raised, to the socket users on both legs.</summary>
        private void Push(CallSession c, bool remove = false)
        {
            var data = new Dictionary<string, object>
            {
                ["hostname"] = "127.0.0.1", ["sessionId"] = c.Id, ["ani"] = c.Ani, ["dnis"] = c.Dnis, ["remove"] = remove ? "yes" : "no",
                ["by_callid"] = c.ByCallid, ["term_id"] = c.Term.Match,
                ["orig_call_info"] = c.Orig.Info, ["orig_callid"] = c.Orig.CallId, ["orig_domain"] = c.Orig.Domain, ["orig_from_uri"] = c.Orig.FromUri,
                ["orig_from_user"] = c.Orig.FromUser, ["orig_from_name"] = c.Orig.FromName, ["orig_logi_uri"] = c.Orig.FromUri, ["orig_req_user"] = c.Orig.ReqUser,
                ["orig_to_uri"] = c.Orig.ToUri, ["orig_user"] = c.Orig.User, ["orig_match"] = c.Orig.Match, ["orig_type"] = c.Orig.Type,
                ["term_call_info"] = c.Term.Info, ["term_callid"] = c.Term.CallId, ["term_domain"] = c.Term.Domain, ["term_logi_uri"] = c.Term.Uri,
                ["term_to_uri"] = c.Term.ToUri, ["term_user"] = c.Term.User, ["term_uri"] = c.Term.Uri, ["term_match"] = c.Term.Match, ["term_type"] = c.Term.Type,
            };
            foreach (var leg in new[] { c.Orig, c.Term }.Where(l => l.Type == "device"))
            {
                var tokens = _tokens.Where(x => x.Value.User == leg.User && x.Value.Domain == leg.Domain && !x.Value.MfaPending).Select(x => x.Key).ToArray();
                var json = JsonConvert.SerializeObject(new { domain = leg.Domain, user = leg.User, type = "call", data, tokens });
                _pushChain = _pushChain.ContinueWith(async _ =>
                {
                    try { await _push.PostAsync(EventsUrl.TrimEnd('/') + "/push", new StringContent(json, Encoding.UTF8, "application/json")); }
                    catch (Exception e) { Console.Error.WriteLine("NetSapiens push failed: " + e.Message); }
                }).Unwrap();
            }
        }
    }

    internal static class DictionaryExtensions
    {
        public static object GetValueOr(this Dictionary<string, object> d, string key) => d.TryGetValue(key, out var v) ? v : null;
    }
}
