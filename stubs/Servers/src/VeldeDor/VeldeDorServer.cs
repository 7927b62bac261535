// Replaces the VeldeDor PBX the 012 device and providers talk to, on one port: its REST API
// (/rest/..., form fields auth_info + params holding JSON), the call-control WebSocket (/ws, the
// JSON protocol of Device.VeldeDor.Client.VeldeDorWsClient), the supplementary web API
// (/api/GetExtensionsList) and the OAuth server used by BoomProvider (/oauth/authorize, /oauth/token,
// /oauth/userinfo). It keeps accounts, sessions, calls and call records, and pushes call changes to the
// subscribed sockets of every account in a call.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServers.VeldeDor
{
    public class VeldeDorServer : IStubServer
    {
        public class Account
        {
            public long IAccount;
            /// <summary>Account id (its number); also its login.</summary>
            public string Id;
            public string Password;
            public string FirstName;
            public string LastName;
            public string Email;
            public string Extension;
            public string Group;
            public string H323Password;
            public int Env = 1;
            public List<string> Addons = new List<string>();
        }

        public class Leg
        {
            public Account Party;
            public string Number;
            public string No;
            public string Tag;
            public string TransportId;
            public string State;
            public bool Caller;
        }

        public class SimCall
        {
            public string Session;
            public List<Leg> Legs = new List<Leg>();
            public DateTime Start = DateTime.UtcNow;
            public DateTime? Connected;
            public Leg CallerLeg => Legs.FirstOrDefault(l => l.Caller);
            public Leg CalleeLeg => Legs.FirstOrDefault(l => !l.Caller);
        }

        class Xdr
        {
            public long Id; public string Cli, Cld; public bool Outgoing; public DateTime Start; public DateTime? Connect; public DateTime End;
        }

        class Socket
        {
            public WsConnection Conn;
            public Account Account;
            public string Notification;
            public Task Last = Task.CompletedTask;
            public void Send(string text) { Last = Last.ContinueWith(_ => Conn.SendAsync(text)).Unwrap(); }
        }

        private readonly object _sync = new object();
        private readonly WsHttpListener _http;
        private readonly Dictionary<string, Account> _sessions = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> _codes = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> _refreshTokens = new Dictionary<string, Account>();
        private readonly List<Socket> _sockets = new List<Socket>();
        private readonly Dictionary<Account, List<Xdr>> _xdrs = new Dictionary<Account, List<Xdr>>();
        private readonly byte[] _jwtKey = Guid.NewGuid().ToByteArray();
        private long _next = 1000;
        private bool _disposed;

        public List<Account> Accounts { get; } = new List<Account>
        {
            new Account { IAccount = 1, Id = "31201001", Password = "secret1", FirstName = "Anna", LastName = "Berg", Email = "anna@veldedor.test", Extension = "101", Group = "Sales" },
            new Account { IAccount = 2, Id = "31201002", Password = "secret2", FirstName = "Bram", LastName = "Smit", Email = "bram@veldedor.test", Extension = "102", Group = "Sales" },
            new Account { IAccount = 3, Id = "31201003", Password = "secret3", FirstName = "Cleo", LastName = "Dijk", Email = "cleo@veldedor.test", Extension = "103", Group = "Support", H323Password = "sip103" },
        };

        public List<SimCall> Calls { get; } = new List<SimCall>();

        /// <summary>Call-control API versions the socket accepts.</summary>
        public HashSet<int> ApiVersions { get; } = new HashSet<int> { 60, 70 };

        /// <summary>Call-control subscriptions refused because their API version is not accepted.</summary>
        public int RefusedSubscriptions { get; private set; }

        /// <summary>Call-control sockets now open.</summary>
        public int OpenSockets { get { lock (_sync) return _sockets.Count; } }

        /// <summary>Closes every call-control socket, as a server that drops its connections.</summary>
        public void DropSockets()
        {
            lock (_sync)
                foreach (var s in _sockets) s.Conn.Close();
        }

        /// <summary>Milliseconds after which an outside number answers a call; below 0 it never does by itself.</summary>
        public int RemoteAnswerMs { get; set; } = 2000;

        public string Name => "VeldeDor";

        public VeldeDorServer()
        {
            _http = new WsHttpListener(Handle, HandleSocket);
        }

        public int Start(int port) => _http.Start(port);

        public void Dispose()
        {
            lock (_sync)
            {
                _disposed = true;
                DropSockets();
            }
            _http.Dispose();
        }

        #region HTTP

        private HttpResponse Handle(HttpRequest rq)
        {
            var path = rq.Path.TrimEnd('/');
            lock (_sync)
            {
                if (path.StartsWith("/rest/Generic/get_session_data/"))
                {
                    var arg = JObject.Parse(path.Substring("/rest/Generic/get_session_data/".Length));
                    var a = SessionAccount((string)arg["session_id"]);
                    return a == null ? AuthFailed() : Ok(new JObject { ["i_env"] = a.Env });
                }
                if (path.StartsWith("/rest/"))
                    return Rest(path, HttpUtility.ParseQueryString(rq.Body ?? ""));
                switch (path)
                {
                    case "/api/GetExtensionsList": return Extensions(JObject.Parse(rq.Body));
                    case "/oauth/authorize": return Authorize(rq);
                    case "/oauth/token": return Token(HttpUtility.ParseQueryString(rq.Body ?? ""));
                    case "/oauth/userinfo": return UserInfo(rq);
                    case "/stub/incoming":
                        var q = HttpUtility.ParseQueryString(rq.Query);
                        return Ok(new JObject { ["session"] = IncomingCall(q["from"], q["to"]) });
                }
            }
            return HttpResponse.Json(404, "{\"faultcode\":\"Client.NotFound\",\"faultstring\":\"Not found\"}");
        }

        private HttpResponse Rest(string path, NameValueCollection form)
        {
            var p = JObject.Parse(form["params"] ?? "{}");
            if (path == "/rest/Session/login")
            {
                var a = Accounts.FirstOrDefault(x => x.Id == (string)p["login"] && x.Password == (string)p["password"]);
                if (a == null)
                    return Fault("Server.Session.login.failed", "Login failed: wrong login or password");
                var sid = NewId("s");
                _sessions[sid] = a;
                return Ok(new JObject { ["session_id"] = sid });
            }
            var me = SessionAccount((string)JObject.Parse(form["auth_info"] ?? "{}")["session_id"]);
            if (me == null) return AuthFailed();
            switch (path)
            {
                case "/rest/Account/get_account_info":
                    return Ok(new JObject
                    {
                        ["account_info"] = new JObject
                        {
                            ["i_account"] = me.IAccount, ["id"] = me.Id, ["login"] = me.Id, ["h323_password"] = me.H323Password,
                            ["firstname"] = me.FirstName, ["lastname"] = me.LastName,
                            ["assigned_addons"] = new JArray(me.Addons.Select(n => new JObject { ["end_user_name"] = n })),
                        }
                    });
                case "/rest/Account/get_xdr_list":
                    var limit = (int?)p["limit"] ?? 50;
                    var offset = (int?)p["offset"] ?? 0;
                    var list = (_xdrs.TryGetValue(me, out var x) ? x : new List<Xdr>()).OrderByDescending(r => r.Start).Skip(offset).Take(limit);
                    return Ok(new JObject
                    {
                        ["xdr_list"] = new JArray(list.Select(r => new JObject
                        {
                            ["i_xdr"] = r.Id, ["cli"] = r.Cli, ["cld"] = r.Cld, ["bit_flags"] = r.Outgoing ? 4 : 8,
                            ["charged_quantity"] = r.Connect.HasValue ? Math.Round((r.End - r.Connect.Value).TotalSeconds) : 0,
                            ["bill_time"] = new DateTimeOffset(r.Start).ToOffset(TimeSpan.FromHours(2)).ToString("yyyy-MM-dd'T'HH:mm:sszzz"), // the server's own zone
                            ["unix_connect_time"] = Unix(r.Connect ?? r.End), ["unix_disconnect_time"] = Unix(r.End),
                        }))
                    });
            }
            return Fault("Client.Method.unknown", "Unknown method " + path);
        }

        private HttpResponse Extensions(JObject rq)
        {
            var me = SessionAccount((string)rq["session_id"]);
            if (me == null) return AuthFailed();
            var account = (string)rq["account"];
            var env = (string)rq["environment"];
            return Ok(new JArray(Accounts.Where(a => a.Env.ToString() == env && (account == null || a.Id == account)).Select(a => new JObject
            {
                ["account_email"] = a.Email,
                ["extension"] = new JObject { ["account_id"] = a.Id, ["id"] = a.Extension, ["name"] = a.FirstName, ["last_name"] = a.LastName, ["primary_group_name"] = a.Group },
            })));
        }

        private HttpResponse Authorize(HttpRequest rq)
        {
            if (rq.Method == "GET")
            {
                var q = HttpUtility.ParseQueryString(rq.Query);
                return new HttpResponse
                {
                    ContentType = "text/html",
                    Body = "<html><body><form method=\"post\" action=\"/oauth/authorize\">" +
                           $"<input type=\"hidden\" name=\"redirect_uri\" value=\"{HttpUtility.HtmlAttributeEncode(q["redirect_uri"])}\"/>" +
                           $"<input type=\"hidden\" name=\"state\" value=\"{HttpUtility.HtmlAttributeEncode(q["state"])}\"/>" +
                           "<input name=\"username\"/><input name=\"password\" type=\"password\"/><button type=\"submit\">Sign in</button></form></body></html>"
                };
            }
            var f = HttpUtility.ParseQueryString(rq.Body ?? "");
            var a = Accounts.FirstOrDefault(x => x.Id == f["username"] && x.Password == f["password"]);
            if (a == null)
                return new HttpResponse { Status = 401, ContentType = "text/html", Body = "<html><body>Wrong username or password</body></html>" };
            var code = NewId("c");
            _codes[code] = a;
            var response = new HttpResponse { Status = 302, ContentType = "text/html" };
            var redirect = f["redirect_uri"] ?? "";
            response.Headers["Location"] = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + code + (f["state"] != null ? "&state=" + Uri.EscapeDataString(f["state"]) : "");
            return response;
        }

        private HttpResponse Token(NameValueCollection f)
        {
            Account a = null;
            switch (f["grant_type"])
            {
                case "authorization_code":
                    if (f["code"] != null && _codes.TryGetValue(f["code"], out a)) _codes.Remove(f["code"]);
                    break;
                case "refresh_token":
                    if (f["refresh_token"] != null) _refreshTokens.TryGetValue(f["refresh_token"], out a);
                    break;
                case "password":
                    a = Accounts.FirstOrDefault(x => x.Id == f["username"] && x.Password == f["password"]);
                    break;
            }
            if (a == null)
                return HttpResponse.Json(400, "{\"error\":\"invalid_grant\",\"error_description\":\"The grant is invalid or expired\"}");
            var refresh = NewId("r");
            _refreshTokens[refresh] = a;
            return Ok(new JObject { ["access_token"] = Jwt(a), ["refresh_token"] = refresh, ["expires_in"] = 3600, ["token_type"] = "Bearer" });
        }

        private HttpResponse UserInfo(HttpRequest rq)
        {
            var a = rq.Headers.TryGetValue("Authorization", out var auth) && auth.StartsWith("Bearer ") ? JwtAccount(auth.Substring(7)) : null;
            if (a == null) return HttpResponse.Json(401, "{\"error\":\"invalid_token\"}");
            return Ok(new JObject { ["credentials"] = new JObject { ["web_login"] = a.Id, ["web_password"] = a.Password } });
        }

        private string Jwt(Account a)
        {
            var head = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            var body = B64(Encoding.UTF8.GetBytes(new JObject { ["username"] = a.Id, ["exp"] = Unix(DateTime.UtcNow.AddHours(1)) }.ToString(Formatting.None)));
            using (var h = new HMACSHA256(_jwtKey))
                return head + "." + body + "." + B64(h.ComputeHash(Encoding.ASCII.GetBytes(head + "." + body)));
        }

        private Account JwtAccount(string token)
        {
            var parts = token.Split('.');
            if (parts.Length != 3) return null;
            using (var h = new HMACSHA256(_jwtKey))
                if (B64(h.ComputeHash(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]))) != parts[2]) return null;
            var json = parts[1].Replace('-', '+').Replace('_', '/');
            var payload = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(json.PadRight(json.Length + (4 - json.Length % 4) % 4, '='))));
            return Accounts.FirstOrDefault(x => x.Id == (string)payload["username"]);
        }

        private static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        private static long Unix(DateTime t) => (long)(t - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        private static HttpResponse Ok(JToken body) => HttpResponse.Json(200, body.ToString(Formatting.None));
        private static HttpResponse Fault(string code, string text) => HttpResponse.Json(500, new JObject { ["faultcode"] = code, ["faultstring"] = text }.ToString(Formatting.None));
        private static HttpResponse AuthFailed() => Fault("Server.Session.auth_failed", "Invalid session");
        private Account SessionAccount(string sid) => sid != null && _sessions.TryGetValue(sid, out var a) ? a : null;
        private string NewId(string prefix) => prefix + (++_next) + Guid.NewGuid().ToString("N").Substring(0, 8);

        #endregion

        #region WebSocket

        private async Task HandleSocket(HttpRequest rq, WsConnection conn)
        {
            var socket = new Socket { Conn = conn };
            lock (_sync) _sockets.Add(socket);
            try
            {
                string text;
                while ((text = await conn.ReceiveAsync()) != null)
                {
                    var msg = JObject.Parse(text);
                    var reply = new JObject { ["id"] = msg["id"] };
                    lock (_sync)
                    {
                        try
                        {
                            reply["result"] = Request(socket, (string)msg["method"], msg["params"] as JObject ?? new JObject());
                        }
                        catch (FaultException f)
                        {
                            reply["error"] = new JObject { ["faultcode"] = f.Code, ["faultstring"] = f.Message };
                        }
                        socket.Send(reply.ToString(Formatting.None));
                        Flush();
                    }
                }
            }
            finally
            {
                lock (_sync) _sockets.Remove(socket);
                conn.Close();
            }
        }

        class FaultException : Exception
        {
            public string Code;
            public FaultException(string code, string text) : base(text) { Code = code; }
        }

        private JToken Request(Socket socket, string method, JObject p)
        {
            if (method == "login")
            {
                socket.Account = SessionAccount((string)p["session_id"]) ?? throw new FaultException("Server.Session.auth_failed", "Invalid session");
                return new JObject();
            }
            var me = socket.Account ?? throw new FaultException("Server.Session.auth_failed", "Not logged in");
            switch (method)
            {
                case "ping":
                    return new JObject();
                case "enable_api_notifications":
                    if (!ApiVersions.Contains((int?)p["api_version"] ?? 0))
                    {
                        RefusedSubscriptions++;
                        return new JObject { ["success"] = false };
                    }
                    socket.Notification = (string)p["notification"];
                    return new JObject { ["success"] = true };
                case "get_calls_snapshot":
                    return new JObject { ["calls_list"] = new JArray(Calls.SelectMany(c => c.Legs.Where(l => l.Party == me).Select(l => View(c, l)))) };
                case "make_call":
                    var call = NewCall(new Leg { Party = me, Number = me.Id, State = "trying", Caller = true }, (string)p["destination"]);
                    Touch(call, call.CallerLeg);
                    Later(200, () => Ring(call));
                    return CallId(call, call.CallerLeg);
                case "join_calls":
                    var (c1, l1) = FindLeg(me, p["call_1"]);
                    var (c2, l2) = FindLeg(me, p["call_2"]);
                    var far = c2.Legs.First(l => l != l2);
                    End(c2, l2, "Disconnected On Transfer");
                    c2.Legs.Remove(far);
                    Calls.Remove(c2);
                    End(c1, l1, "Disconnected On Transfer");
                    var stay = c1.Legs.First();
                    stay.Caller = true;
                    far.Caller = false;
                    c1.Legs.Add(far);
                    c1.Connected = DateTime.UtcNow;
                    foreach (var l in c1.Legs) { l.State = "connected"; Touch(c1, l); }
                    return new JObject();
            }
            var (c, leg) = FindLeg(me, p["call"]);
            var other = c.Legs.FirstOrDefault(l => l != leg);
            switch (method)
            {
                case "answer_call":
                    if (leg.State != "ringing" || leg.Caller) throw new FaultException("Client.Call.state", "The call is not ringing here");
                    Connect(c);
                    break;
                case "hangup_call":
                    Hangup(c, "Normal");
                    break;
                case "hold_call":
                    if (leg.State != "connected") throw new FaultException("Client.Call.state", "The call is not connected");
                    leg.State = "holding";
                    Touch(c, leg);
                    if (other != null) { other.State = "held"; Touch(c, other); }
                    break;
                case "unhold_call":
                    if (leg.State != "holding") throw new FaultException("Client.Call.state", "The call is not on hold");
                    leg.State = "connected";
                    Touch(c, leg);
                    if (other != null) { other.State = "connected"; Touch(c, other); }
                    break;
                case "transfer_call":
                    var destination = (string)p["destination"];
                    End(c, leg, "Disconnected On Blind Transfer");
                    if (other != null) { other.Caller = true; if (other.State == "held") other.State = "connected"; Touch(c, other); }
                    var target = AddCallee(c, destination);
                    target.State = "ringing";
                    c.Connected = null;
                    Touch(c, target);
                    ScheduleRemoteAnswer(c, target);
                    break;
                default:
                    throw new FaultException("Client.Method.unknown", "Unknown method " + method);
            }
            return new JObject();
        }

        private (SimCall, Leg) FindLeg(Account me, JToken call)
        {
            var id = (string)call?["call_id"] ?? "";
            var session = id.Split('~')[0];
            var c = Calls.FirstOrDefault(x => x.Session == session) ?? throw new FaultException("Client.Call.not_found", "No such call " + id);
            var leg = c.Legs.FirstOrDefault(l => l.Party == me && (c.Session + "~" + l.No) == id) ?? c.Legs.FirstOrDefault(l => l.Party == me)
                ?? throw new FaultException("Client.Call.not_found", "No such call " + id);
            return (c, leg);
        }

        #endregion

        /// <summary>An access token of the OAuth server for the account, as a completed sign-in would give.</summary>
        public string IssueToken(string id)
        {
            lock (_sync) return Jwt(Accounts.First(a => a.Id == id));
        }

        #region Calls

        /// <summary>An outside number (or another account) calls the account with this id or extension; returns the call's session.</summary>
        public string IncomingCall(string from, string to)
        {
            lock (_sync)
            {
                var caller = FindAccount(from);
                var call = NewCall(new Leg { Party = caller, Number = caller?.Id ?? from, State = "ringing", Caller = true }, to);
                Ring(call);
                Flush();
                return call.Session;
            }
        }

        /// <summary>The outside party with this number answers its ringing calls.</summary>
        public void RemoteAnswer(string number)
        {
            lock (_sync)
            {
                foreach (var c in Calls.Where(c => c.Legs.Any(l => l.Party == null && l.Number == number && l.State == "ringing")).ToList())
                    Connect(c);
                Flush();
            }
        }

        /// <summary>The outside party with this number hangs up.</summary>
        public void RemoteHangup(string number)
        {
            lock (_sync)
            {
                foreach (var c in Calls.Where(c => c.Legs.Any(l => l.Party == null && l.Number == number)).ToList())
                    Hangup(c, "Normal");
                Flush();
            }
        }

        private Account FindAccount(string number) => number == null ? null : Accounts.FirstOrDefault(a => a.Id == number || a.Extension == number);

        private SimCall NewCall(Leg caller, string destination)
        {
            var call = new SimCall { Session = NewId("call") };
            caller.No = "1";
            caller.Tag = NewId("t");
            caller.TransportId = NewId("tr");
            call.Legs.Add(caller);
            AddCallee(call, destination);
            Calls.Add(call);
            return call;
        }

        private Leg AddCallee(SimCall call, string destination)
        {
            var account = FindAccount(destination);
            var leg = new Leg { Party = account, Number = account?.Id ?? destination, No = (++_next).ToString(), Tag = NewId("t"), TransportId = NewId("tr"), State = "trying" };
            call.Legs.Add(leg);
            return leg;
        }

        private void Ring(SimCall call)
        {
            if (!Calls.Contains(call)) return;
            foreach (var l in call.Legs.Where(l => l.State == "trying" || l.State == "ringing"))
            {
                l.State = "ringing";
                Touch(call, l);
            }
            var callee = call.CalleeLeg;
            if (callee != null) ScheduleRemoteAnswer(call, callee);
        }

        private void ScheduleRemoteAnswer(SimCall call, Leg leg)
        {
            if (leg.Party == null && RemoteAnswerMs >= 0)
                Later(RemoteAnswerMs, () => { if (Calls.Contains(call) && leg.State == "ringing") Connect(call); });
        }

        private void Connect(SimCall call)
        {
            call.Connected = DateTime.UtcNow;
            foreach (var l in call.Legs)
            {
                l.State = "connected";
                Touch(call, l);
            }
        }

        private void Hangup(SimCall call, string reason)
        {
            foreach (var l in call.Legs.ToList()) End(call, l, reason);
            Calls.Remove(call);
        }

        /// <summary>Takes a leg out of the call, tells its account and writes the account's call record.</summary>
        private void End(SimCall call, Leg leg, string reason)
        {
            leg.State = "terminated";
            Touch(call, leg, reason);
            if (leg.Party != null)
            {
                var otherNumber = call.Legs.FirstOrDefault(l => l != leg)?.Number ?? "";
                if (!_xdrs.TryGetValue(leg.Party, out var list)) _xdrs[leg.Party] = list = new List<Xdr>();
                list.Add(new Xdr
                {
                    Id = ++_next, Outgoing = leg.Caller, Start = call.Start, Connect = call.Connected, End = DateTime.UtcNow,
                    // call records carry plain digits
                    Cli = (leg.Caller ? leg.Number : otherNumber).TrimStart('+'), Cld = (leg.Caller ? otherNumber : leg.Number).TrimStart('+'),
                });
            }
            call.Legs.Remove(leg);
        }

        private JObject CallId(SimCall call, Leg leg) => new JObject { ["call_id"] = call.Session + "~" + leg.No, ["tag"] = leg.Tag };

        private JObject View(SimCall call, Leg leg, string reason = null)
        {
            var caller = call.CallerLeg ?? leg;
            var callee = call.CalleeLeg ?? leg;
            return new JObject
            {
                ["call"] = CallId(call, leg),
                ["state"] = leg.State,
                ["reason"] = reason,
                ["type"] = leg.Caller ? "outgoing" : "incoming",
                ["transport_id"] = leg.TransportId,
                ["caller"] = new JObject { ["account_id"] = caller.Party?.Id, ["display_id"] = caller.Number },
                ["callee"] = new JObject { ["account_id"] = callee.Party?.Id, ["display_id"] = callee.Number, ["extension_id"] = callee.Party?.Extension },
            };
        }

        private readonly List<(Account, string)> _outbox = new List<(Account, string)>();

        /// <summary>Queues a call_info push of this leg for its account.</summary>
        private void Touch(SimCall call, Leg leg, string reason = null)
        {
            if (leg.Party != null)
                _outbox.Add((leg.Party, new JObject { ["call_info"] = View(call, leg, reason) }.ToString(Formatting.None)));
        }

        /// <summary>Sends the queued pushes to the subscribed sockets of their accounts (in order, after any reply).</summary>
        private void Flush()
        {
            foreach (var (account, info) in _outbox)
                foreach (var s in _sockets.Where(s => s.Account == account && s.Notification != null))
                    s.Send("{\"method\":" + JsonConvert.ToString(s.Notification) + ",\"params\":" + info + "}");
            _outbox.Clear();
        }

        private void Later(int ms, Action action)
        {
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (_sync)
                {
                    if (_disposed) return;
                    action();
                    Flush();
                }
            });
        }

        #endregion
    }
}
