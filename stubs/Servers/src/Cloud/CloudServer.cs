// Stand-in for the cloud services of 003 IXRIRIX.Cloud.Azure (AzureCloudProvider), at the paths the
// branding keys CloudServices*UrlString name: POST /api/login {Username, Partner, Password, Token} ->
// {AccessToken}; GET|POST /api/configuration and /api/notes ({Record:{k:v}} / flat {k:v}); GET /api/policies
// -> {Policy:[{Id,Name,Value}]}; all with "Authorization: Bearer <token>", an unknown token gives 401.
// POST /api/notifications registers for change notifications and answers with a Service Bus topic
// subscription served here too: DELETE /sb/notifications/subscriptions/{name}/messages/head?timeout=N
// ("receive and delete", long-polled, signed with a shared access signature) gives one message, its
// label ("ConfigurationUpdated", "PoliciesUpdated") in the BrokerProperties header, or 204.
// Users (also the XSI and SIP stand-ins' accounts, which a run of the client logs in with), tokens, each
// user's configuration, notes and policies and the pending messages are kept here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServers.Cloud
{
    public class CloudServer : HttpStubServer
    {
        public class User
        {
            public string Password, Partner, Token;
            public int Logins;
            public Dictionary<string, string> Configuration = new Dictionary<string, string>();
            public Dictionary<string, string> Notes = new Dictionary<string, string>();
            public List<(string Id, string Name, bool Value)> Policies = new List<(string, string, bool)>();
        }

        private class Subscription
        {
            public string User, Key;
            public readonly Queue<string> Labels = new Queue<string>();
            public readonly SemaphoreSlim Signal = new SemaphoreSlim(0);
        }

        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        private readonly Dictionary<string, Subscription> _subscriptions = new Dictionary<string, Subscription>();

        public Dictionary<string, User> Users { get; } = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        public override string Name => "Cloud";

        public CloudServer()
        {
            Users["alice"] = new User { Password = "secret1", Partner = "stub" };
            Users["alice"].Policies.AddRange(new[] { ("Configuration", "Configuration", true), ("CRM", "CRM integration", true), ("Presence", "Presence", false) });
            Users["bob"] = new User { Password = "secret2", Partner = "stub" };
            // The client logs in here with its phone login: the accounts of the XSI and SIP stand-ins.
            foreach (var (name, password) in new[] { ("alice@xsi.test", "alice-pass"), ("bob@xsi.test", "bob-pass"), ("carol@xsi.test", "carol-pass"), ("201", "secret") })
                Users[name] = new User { Password = password, Partner = "stub" };
            Users["alice@xsi.test"].Policies.AddRange(Users["alice"].Policies);
        }

        /// <summary>Every token given so far stops working (the next request gets 401).</summary>
        public void ExpireTokens()
        {
            lock (_sync) _tokens.Clear();
        }

        /// <summary>An administrator sets a policy of a user; the user's subscriptions get "PoliciesUpdated".</summary>
        public void SetPolicy(string user, string id, bool value)
        {
            lock (_sync)
            {
                var policies = Users[user].Policies;
                var i = policies.FindIndex(p => p.Id == id);
                if (i < 0) policies.Add((id, id, value));
                else policies[i] = (id, policies[i].Name, value);
                Notify(user, "PoliciesUpdated");
            }
        }

        protected override void Handle(HttpListenerContext ctx) => _ = HandleAsync(ctx);

        private async Task HandleAsync(HttpListenerContext ctx)
        {
            var status = 200;
            object result = null;
            string label = null;
            try
            {
                string body;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                var path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                var method = ctx.Request.HttpMethod;
                if (path.StartsWith("/sb/notifications/subscriptions/") && path.EndsWith("/messages/head") && method == "DELETE")
                {
                    var name = path.Split('/')[4];
                    var timeout = int.TryParse(HttpUtility.ParseQueryString(ctx.Request.Url.Query)["timeout"], out var t) ? t : 60;
                    label = await Receive(name, ctx.Request.Headers["Authorization"], timeout);
                    status = label == null ? 204 : 200;
                }
                else if (path == "/api/login" && method == "POST")
                {
                    result = Login(JsonConvert.DeserializeObject<JObject>(body));
                }
                else
                {
                    lock (_sync)
                    {
                        var user = Authorize(ctx.Request.Headers["Authorization"]);
                        var u = Users[user];
                        switch (method + " " + path)
                        {
                            case "GET /api/configuration": result = new { Record = u.Configuration }; break;
                            case "POST /api/configuration":
                                u.Configuration = JsonConvert.DeserializeObject<Dictionary<string, string>>(body);
                                Notify(user, "ConfigurationUpdated");
                                result = new { Result = "OK" };
                                break;
                            case "GET /api/notes": result = new { Record = u.Notes }; break;
                            case "POST /api/notes":
                                u.Notes = JsonConvert.DeserializeObject<Dictionary<string, string>>(body);
                                result = new { Result = "OK" };
                                break;
                            case "GET /api/policies": result = new { Policy = u.Policies.Select(p => new { p.Id, p.Name, p.Value }) }; break;
                            case "POST /api/notifications": result = Register(user); break;
                            default: throw new StubError(404, "no such path");
                        }
                    }
                }
            }
            catch (StubError e)
            {
                status = e.Status;
                result = new { Error = e.Message };
            }
            catch (Exception e)
            {
                status = 400;
                result = new { Error = e.Message };
            }

            try
            {
                var bytes = result == null ? new byte[0] : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                ctx.Response.StatusCode = status;
                // A received message has an empty body here, and BrokerProperties carries only
                // Label and MessageId. Service Bus also returns the body the sender gave, along
                // with further broker properties such as SequenceNumber.
                if (label != null)
                    ctx.Response.Headers["BrokerProperties"] = JsonConvert.SerializeObject(new { Label = label, MessageId = Guid.NewGuid().ToString("N") });
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch
            {
                // the listener was closed while a receive waited
            }
        }

        private object Login(JObject request)
        {
            lock (_sync)
            {
                var name = (string)request["Username"] ?? "";
                var password = (string)request["Password"];
                var token = (string)request["Token"];
                if (!Users.TryGetValue(name, out var user)
                    || !((password != null && password == user.Password) || (token != null && token == user.Token))
                    || ((string)request["Partner"] != null && (string)request["Partner"] != user.Partner))
                    throw new StubError(401, "Invalid username or password");
                user.Logins++;
                var accessToken = Guid.NewGuid().ToString("N");
                _tokens[accessToken] = name;
                return new { AccessToken = accessToken };
            }
        }

        private string Authorize(string header)
        {
            const string bearer = "Bearer ";
            if (header == null || !header.StartsWith(bearer) || !_tokens.TryGetValue(header.Substring(bearer.Length), out var user))
                throw new StubError(401, "Unauthorized");
            return user;
        }

        private object Register(string user)
        {
            var name = Guid.NewGuid().ToString("N");
            var key = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            _subscriptions[name] = new Subscription { User = user, Key = key };
            return new { Endpoint = $"http://127.0.0.1:{Port}/sb", EntityPath = "notifications", SubscriptionName = name, SasKeyName = "listen", SasKey = key };
        }

        private void Notify(string user, string label)
        {
            foreach (var s in _subscriptions.Values.Where(s => s.User.Equals(user, StringComparison.OrdinalIgnoreCase)))
            {
                lock (s.Labels) s.Labels.Enqueue(label);
                s.Signal.Release();
            }
        }

        /// <summary>The next message of the subscription, waiting up to timeout seconds (null: none came).</summary>
        private async Task<string> Receive(string name, string authorization, int timeout)
        {
            Subscription s;
            lock (_sync)
            {
                if (!_subscriptions.TryGetValue(name, out s))
                    throw new StubError(404, "no such subscription");
            }
            CheckSignature(authorization, name, s.Key);
            if (!await s.Signal.WaitAsync(TimeSpan.FromSeconds(timeout)))
                return null;
            lock (s.Labels) return s.Labels.Dequeue();
        }

        /// <summary>"SharedAccessSignature sr=&lt;uri&gt;&amp;sig=&lt;HMAC-SHA256 of uri\nexpiry&gt;&amp;se=&lt;expiry&gt;&amp;skn=listen" for this subscription, not expired.</summary>
        private static void CheckSignature(string authorization, string name, string key)
        {
            const string prefix = "SharedAccessSignature ";
            if (authorization == null || !authorization.StartsWith(prefix))
                throw new StubError(401, "A shared access signature is required");
            var parts = authorization.Substring(prefix.Length).Split('&').Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            if (!parts.TryGetValue("sr", out var sr) || !parts.TryGetValue("se", out var se) || !parts.TryGetValue("sig", out var sig)
                || !parts.TryGetValue("skn", out var skn) || skn != "listen" || !Uri.UnescapeDataString(sr).Contains("/subscriptions/" + name))
                throw new StubError(401, "The signature is not for this subscription");
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                var expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(sr + "\n" + se)));
                if (expected != Uri.UnescapeDataString(sig) || long.Parse(se) < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                    throw new StubError(401, "Invalid or expired signature");
            }
        }

        private class StubError : Exception
        {
            public int Status { get; }
            public StubError(int status, string message) : base(message) { Status = status; }
        }
    }
}
