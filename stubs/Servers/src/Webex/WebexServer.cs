// Replaces the Webex Calling REST API (webexapis.com /v1/...) the 033 device and provider poll with a
// bearer token, plus the OAuth endpoints its sign-in form uses (/oauth/authorize, /oauth/token) and the
// avatar downloads. It keeps people, tokens, calls and call history; calls between two people show on
// both sides, an outside number answers after RemoteAnswerMs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServers.Webex
{
    public class WebexServer : HttpStubServer
    {
        public class Person
        {
            public string Id;
            public string Email;
            public string Password;
            public string DisplayName;
            public string FirstName;
            public string LastName;
            public string Number;
            public string Extension;
            public string Status = "active";
            public bool HasAvatar = true;
        }

        public class Leg
        {
            public Person Person;
            public string Number;
            public string Name;
            public string CallId;
            public string Personality;
            public string State;
        }

        public class SimCall
        {
            public string SessionId;
            public List<Leg> Legs = new List<Leg>();
            public DateTime Created = DateTime.UtcNow;
            public DateTime? Answered;
            public string Dtmf = "";
        }

        private readonly object _sync = new object();
        private readonly Dictionary<string, Person> _tokens = new Dictionary<string, Person>();
        private readonly Dictionary<string, Person> _codes = new Dictionary<string, Person>();
        private readonly Dictionary<string, Person> _refresh = new Dictionary<string, Person>();
        private readonly Dictionary<Person, List<JObject>> _history = new Dictionary<Person, List<JObject>>();
        private long _next = 100;
        private bool _disposed;

        public List<Person> People { get; } = new List<Person>
        {
            new Person { Id = "p-alice", Email = "alice@webex.test", Password = "alice-pw", DisplayName = "Alice Archer", FirstName = "Alice", LastName = "Archer", Number = "+15550100001", Extension = "2001" },
            new Person { Id = "p-bob", Email = "bob@webex.test", Password = "bob-pw", DisplayName = "Bob Baker", FirstName = "Bob", LastName = "Baker", Number = "+15550100002", Extension = "2002", Status = "meeting" },
            new Person { Id = "p-carol", Email = "carol@webex.test", Password = "carol-pw", DisplayName = "Carol Cole", FirstName = "Carol", LastName = "Cole", Number = "+15550100003", Extension = "2003", Status = "DoNotDisturb", HasAvatar = false },
        };

        public List<SimCall> Calls { get; } = new List<SimCall>();

        /// <summary>Milliseconds after which an outside number answers; below 0 it never does by itself.</summary>
        public int RemoteAnswerMs { get; set; } = 2000;

        public override string Name => "Webex";

        public string BaseUrl => "http://127.0.0.1:" + Port;

        /// <summary>Issues an access token for a person, as a completed OAuth sign-in would.</summary>
        public string IssueToken(string email)
        {
            lock (_sync)
            {
                var token = "wx-" + Guid.NewGuid().ToString("N");
                _tokens[token] = People.First(p => p.Email == email);
                return token;
            }
        }

        public override void Dispose()
        {
            lock (_sync) _disposed = true;
            base.Dispose();
        }

        protected override void Handle(HttpListenerContext ctx)
        {
            int status;
            string contentType = "application/json";
            byte[] body;
            try
            {
                string text;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
                var path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                lock (_sync)
                {
                    if (path.StartsWith("/avatars/"))
                    {
                        var p = People.FirstOrDefault(x => x.Id == path.Substring(9));
                        status = p?.HasAvatar == true ? 200 : 404;
                        contentType = "image/png";
                        // The body is a short text marker, not a PNG image, even though it is
                        // served as image/png.
                        body = p?.HasAvatar == true ? Encoding.ASCII.GetBytes("PNG:" + p.Id) : new byte[0];
                    }
                    else if (path.StartsWith("/oauth/"))
                    {
                        var res = OAuth(path, ctx.Request, text, ctx.Response);
                        status = res.Item1;
                        contentType = res.Item2;
                        body = Encoding.UTF8.GetBytes(res.Item3);
                    }
                    else
                    {
                        var auth = ctx.Request.Headers["Authorization"] ?? "";
                        var me = auth.StartsWith("Bearer ") && _tokens.TryGetValue(auth.Substring(7), out var who) ? who : null;
                        JToken result;
                        if (me == null)
                            throw new ApiException(401, "The request requires a valid access token set in the Authorization request header.");
                        result = Api(me, ctx.Request.HttpMethod, path, ctx.Request.QueryString, text.Length > 0 ? JObject.Parse(text) : new JObject());
                        status = result == null ? 204 : 200;
                        body = result == null ? new byte[0] : Encoding.UTF8.GetBytes(result.ToString(Formatting.None));
                    }
                }
            }
            catch (ApiException e)
            {
                status = e.Status;
                body = Encoding.UTF8.GetBytes(new JObject { ["message"] = e.Message, ["trackingId"] = "STUB_" + Guid.NewGuid().ToString("N") }.ToString(Formatting.None));
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(new JObject { ["message"] = e.Message, ["trackingId"] = "STUB_" + Guid.NewGuid().ToString("N") }.ToString(Formatting.None));
            }
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = contentType;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        class ApiException : Exception
        {
            public int Status;
            public ApiException(int status, string message) : base(message) { Status = status; }
        }

        #region OAuth

        private Tuple<int, string, string> OAuth(string path, HttpListenerRequest rq, string text, HttpListenerResponse response)
        {
            var f = HttpUtility.ParseQueryString(text);
            if (path == "/oauth/authorize" && rq.HttpMethod == "GET")
                return Tuple.Create(200, "text/html", "<html><body><form method=\"post\" action=\"/oauth/authorize\">" +
                    $"<input type=\"hidden\" name=\"redirect_uri\" value=\"{HttpUtility.HtmlAttributeEncode(rq.QueryString["redirect_uri"])}\"/>" +
                    $"<input type=\"hidden\" name=\"state\" value=\"{HttpUtility.HtmlAttributeEncode(rq.QueryString["state"])}\"/>" +
                    "<input name=\"username\"/><input name=\"password\" type=\"password\"/><button type=\"submit\">Sign in</button></form></body></html>");
            if (path == "/oauth/authorize")
            {
                // client_id, response_type and scope are not checked. Any listed person whose
                // password matches is signed in.
                var p = People.FirstOrDefault(x => x.Email == f["username"] && x.Password == f["password"]);
                if (p == null) return Tuple.Create(401, "text/html", "<html><body>Wrong username or password</body></html>");
                var code = "code-" + Guid.NewGuid().ToString("N");
                _codes[code] = p;
                var redirect = f["redirect_uri"] ?? "";
                response.RedirectLocation = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + code + (f["state"] != null ? "&state=" + Uri.EscapeDataString(f["state"]) : "");
                return Tuple.Create(302, "text/html", "");
            }
            if (path == "/oauth/token")
            {
                Person p = null;
                if (f["grant_type"] == "authorization_code" && f["code"] != null && _codes.TryGetValue(f["code"], out p)) _codes.Remove(f["code"]);
                // A refresh token stays usable after it is redeemed, and each redemption adds
                // another one. client_id, client_secret and redirect_uri are never checked here.
                // OAuth 2.0 requires a confidential client to authenticate and a redirect_uri that
                // matches the one sent to the authorize step.
                if (f["grant_type"] == "refresh_token" && f["refresh_token"] != null) _refresh.TryGetValue(f["refresh_token"], out p);
                if (p == null) return Tuple.Create(400, "application/json", "{\"error\":\"invalid_grant\",\"error_description\":\"The grant is invalid or expired\"}");
                var token = "wx-" + Guid.NewGuid().ToString("N");
                var refresh = "wr-" + Guid.NewGuid().ToString("N");
                _tokens[token] = p;
                _refresh[refresh] = p;
                // expires_in is reported, but access tokens here are never removed, so they stay
                // valid for the whole life of this server.
                return Tuple.Create(200, "application/json", new JObject { ["access_token"] = token, ["refresh_token"] = refresh, ["expires_in"] = 1209600, ["token_type"] = "Bearer" }.ToString(Formatting.None));
            }
            return Tuple.Create(404, "application/json", "{\"message\":\"Not found\"}");
        }

        #endregion

        #region API

        private JToken Api(Person me, string method, string path, NameValueCollection query, JObject body)
        {
            if (method == "GET")
            {
                switch (path)
                {
                    case "/v1/people/me": return PersonJson(me);
                    case "/v1/organizations":
                        return new JObject
                        {
                            ["items"] = new JArray(new JObject
                            {
                                ["id"] = "org-1", ["displayName"] = "Stub Org", ["xsiDomain"] = "127.0.0.1",
                                ["xsiActionsEndpoint"] = query["callingData"]?.ToLower() == "true" ? BaseUrl + "/com.broadsoft.xsi-actions" : null,
                                ["xsiEventsEndpoint"] = query["callingData"]?.ToLower() == "true" ? BaseUrl + "/com.broadsoft.xsi-events" : null,
                            })
                        };
                    case "/v1/people":
                        var max = int.TryParse(query["max"], out var m) ? m : 100;
                        var email = query["email"];
                        var name = query["displayName"];
                        if (email == null && name == null) throw new ApiException(400, "Either email or displayName must be given.");
                        return new JObject
                        {
                            ["items"] = new JArray(People.Where(p => (email == null || p.Email.Equals(email, StringComparison.OrdinalIgnoreCase))
                                    && (name == null || p.DisplayName.StartsWith(name, StringComparison.OrdinalIgnoreCase))).Take(max).Select(PersonJson))
                        };
                    case "/v1/telephony/calls":
                        return new JObject { ["items"] = new JArray(Calls.SelectMany(c => c.Legs.Where(l => l.Person == me).Select(l => CallJson(c, l)))) };
                    case "/v1/telephony/calls/history":
                        return new JObject { ["items"] = new JArray(_history.TryGetValue(me, out var h) ? h.AsEnumerable().Reverse() : Enumerable.Empty<JObject>()) };
                }
                if (path.StartsWith("/v1/people/"))
                    return PersonJson(People.FirstOrDefault(p => p.Id == path.Substring(11)) ?? throw new ApiException(404, "The requested resource could not be found."));
                throw new ApiException(404, "The requested resource could not be found.");
            }
            if (method != "POST") throw new ApiException(405, "Method not allowed");
            switch (path)
            {
                case "/v1/telephony/calls/dial":
                    var dial = (string)body["dialString"];
                    if (string.IsNullOrEmpty(dial)) throw new ApiException(400, "dialString is required.");
                    var call = new SimCall { SessionId = "cs-" + (++_next) };
                    var mine = new Leg { Person = me, Number = me.Number, Name = me.DisplayName, CallId = NewCallId(), Personality = "originator", State = "connecting" };
                    call.Legs.Add(mine);
                    var far = AddLeg(call, dial, "terminator", "alerting");
                    Calls.Add(call);
                    Later(300, () => { if (Calls.Contains(call) && mine.State == "connecting") mine.State = "alerting"; });
                    ScheduleRemoteAnswer(call, far);
                    return new JObject { ["callId"] = mine.CallId, ["callSessionId"] = call.SessionId };
                case "/v1/telephony/calls/pickup":
                    var target = (string)body["dst"];
                    var ringing = Calls.FirstOrDefault(c => c.Legs.Any(l => l.Person != null && l.Person != me && l.State == "alerting" && l.Personality == "terminator"
                        && (target == null || l.Person.Number == target || l.Person.Extension == target)))
                        ?? throw new ApiException(404, "There is no call to pick up.");
                    var picked = ringing.Legs.First(l => l.Personality == "terminator" && l.State == "alerting");
                    picked.Person = me;
                    picked.Number = me.Number;
                    picked.Name = me.DisplayName;
                    Connect(ringing);
                    return null;
            }
            var (c, leg) = FindCall(me, (string)(body["callId"] ?? body["callId1"]));
            var other = c.Legs.FirstOrDefault(l => l != leg);
            switch (path)
            {
                case "/v1/telephony/calls/answer":
                    if (leg.State != "alerting" || leg.Personality != "terminator") throw new ApiException(400, "The call is not ringing.");
                    Connect(c);
                    return null;
                case "/v1/telephony/calls/hangup":
                    EndCall(c);
                    return null;
                case "/v1/telephony/calls/hold":
                    if (leg.State != "connected") throw new ApiException(400, "The call is not connected.");
                    leg.State = "held";
                    if (other != null) other.State = "remoteHeld";
                    return null;
                case "/v1/telephony/calls/resume":
                    if (leg.State != "held") throw new ApiException(400, "The call is not held.");
                    leg.State = "connected";
                    if (other != null) other.State = "connected";
                    return null;
                case "/v1/telephony/calls/transmitDtmf":
                    if (leg.State != "connected") throw new ApiException(400, "The call is not connected.");
                    c.Dtmf += (string)body["dtmf"];
                    return null;
                case "/v1/telephony/calls/divert":
                    var dst = (string)body["dst"];
                    var toVoicemail = (bool?)body["toVoicemail"] ?? false;
                    if (!toVoicemail && string.IsNullOrEmpty(dst)) throw new ApiException(400, "dst is required.");
                    End(c, leg);
                    if (toVoicemail || other == null)
                    {
                        EndCall(c);
                        return null;
                    }
                    other.Personality = "originator";
                    other.State = "alerting";
                    c.Answered = null;
                    var diverted = AddLeg(c, dst, "terminator", "alerting");
                    ScheduleRemoteAnswer(c, diverted);
                    return null;
                case "/v1/telephony/calls/transfer":
                    var (c2, leg2) = FindCall(me, (string)body["callId2"]);
                    var far1 = c.Legs.First(l => l != leg);
                    var far2 = c2.Legs.First(l => l != leg2);
                    End(c, leg);
                    End(c2, leg2);
                    c2.Legs.Remove(far2);
                    Calls.Remove(c2);
                    far1.Personality = "originator";
                    far2.Personality = "terminator";
                    c.Legs.Add(far2);
                    Connect(c);
                    return null;
            }
            throw new ApiException(404, "The requested resource could not be found.");
        }

        private (SimCall, Leg) FindCall(Person me, string callId)
        {
            foreach (var c in Calls)
                foreach (var l in c.Legs)
                    if (l.Person == me && l.CallId == callId) return (c, l);
            throw new ApiException(404, "Call not found.");
        }

        private string NewCallId() => "call-" + (++_next);

        private Leg AddLeg(SimCall call, string dial, string personality, string state)
        {
            var person = People.FirstOrDefault(p => p.Number == dial || p.Extension == dial);
            var leg = new Leg { Person = person, Number = person?.Number ?? dial, Name = person?.DisplayName, CallId = NewCallId(), Personality = personality, State = state };
            call.Legs.Add(leg);
            return leg;
        }

        private void ScheduleRemoteAnswer(SimCall call, Leg leg)
        {
            if (leg.Person == null && RemoteAnswerMs >= 0)
                Later(RemoteAnswerMs, () => { if (Calls.Contains(call) && leg.State == "alerting") Connect(call); });
        }

        private void Connect(SimCall call)
        {
            call.Answered = DateTime.UtcNow;
            foreach (var l in call.Legs) l.State = "connected";
        }

        private void EndCall(SimCall call)
        {
            var legs = call.Legs.ToList();
            foreach (var l in legs) End(call, l, legs.FirstOrDefault(x => x != l));
            Calls.Remove(call);
        }

        /// <summary>Takes a leg out of its call and writes the person's history entry.</summary>
        private void End(SimCall call, Leg leg, Leg other = null)
        {
            other = other ?? call.Legs.FirstOrDefault(l => l != leg);
            call.Legs.Remove(leg);
            if (leg.Person == null) return;
            if (!_history.TryGetValue(leg.Person, out var list)) _history[leg.Person] = list = new List<JObject>();
            list.Add(new JObject
            {
                ["type"] = leg.Personality == "originator" ? "placed" : call.Answered.HasValue ? "received" : "missed",
                ["name"] = other?.Name ?? "Unavailable",
                ["number"] = other?.Number ?? "",
                ["privacyEnabled"] = false,
                ["time"] = call.Created.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
            });
        }

        private JObject CallJson(SimCall call, Leg leg)
        {
            var other = call.Legs.FirstOrDefault(l => l != leg);
            var json = new JObject
            {
                ["id"] = leg.CallId,
                ["callSessionId"] = call.SessionId,
                ["personality"] = leg.Personality,
                ["state"] = leg.State,
                ["remoteParty"] = other == null ? null : new JObject { ["name"] = other.Name ?? "Unavailable", ["number"] = other.Number, ["personId"] = other.Person?.Id, ["privacyEnabled"] = false, ["callType"] = other.Person != null ? "location" : "external" },
                ["appearance"] = 1,
                ["created"] = call.Created.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"),
            };
            if (call.Answered.HasValue) json["answered"] = call.Answered.Value.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
            return json;
        }

        private JObject PersonJson(Person p) => new JObject
        {
            ["id"] = p.Id,
            ["emails"] = new JArray(p.Email),
            ["phoneNumbers"] = new JArray(new JObject { ["type"] = "work", ["value"] = p.Number }, new JObject { ["type"] = "work_extension", ["value"] = p.Extension }),
            ["displayName"] = p.DisplayName,
            ["nickName"] = p.FirstName,
            ["firstName"] = p.FirstName,
            ["lastName"] = p.LastName,
            ["avatar"] = p.HasAvatar ? BaseUrl + "/avatars/" + p.Id : null,
            ["orgId"] = "org-1",
            ["status"] = p.Status,
            ["type"] = "person",
        };

        #endregion

        /// <summary>An outside number (or a person's number) calls the person with this number or extension.</summary>
        public void IncomingCall(string from, string to)
        {
            lock (_sync)
            {
                var call = new SimCall { SessionId = "cs-" + (++_next) };
                AddLeg(call, from, "originator", "alerting");
                var target = AddLeg(call, to, "terminator", "alerting");
                if (target.Person == null) throw new ArgumentException("No person with number " + to);
                Calls.Add(call);
            }
        }

        /// <summary>The outside party with this number answers its ringing calls.</summary>
        public void RemoteAnswer(string number)
        {
            lock (_sync)
                foreach (var c in Calls.Where(c => c.Legs.Any(l => l.Person == null && l.Number == number && l.State == "alerting")).ToList())
                    Connect(c);
        }

        /// <summary>The outside party with this number hangs up.</summary>
        public void RemoteHangup(string number)
        {
            lock (_sync)
                foreach (var c in Calls.Where(c => c.Legs.Any(l => l.Person == null && l.Number == number)).ToList())
                    EndCall(c);
        }

        private void Later(int ms, Action action)
        {
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (_sync)
                    if (!_disposed) action();
            });
        }
    }
}
