using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Device.UcOne;
using IntegratorX.Shared;
using IXRIRIX.AddinHost;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Storage;
using IXRIRIX.Presentation.Services;
using Newtonsoft.Json.Linq;
using StubServers.Xsi;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Addins
{
    /// <summary>
    /// The program's add-in host (025) over its session logged in to the XSI stand-in, with the
    /// add-ins it loads: the API (027/010) on its web server and the named-pipes commands (036).
    /// </summary>
    [Collection("Program")]
    public class AddinApiTests : IDisposable
    {
        private readonly XsiPbx _pbx = XsiHttpServer.Demo();
        private readonly XsiHttpServer _server;
        /// <summary>
        /// The two settings make every route except Register and Login require the ApplicationId
        /// header and a Token from Login. That is why Version answers 401 before login.
        /// </summary>
        private readonly ProgramScope _program = new ProgramScope("AddinApiRequireApplicationIdBoolean=true\nAddinApiRequireLoginBoolean=true\n");
        private readonly UcSession _session;
        private readonly HttpClient _http = new HttpClient();
        private readonly string _baseUrl;

        public AddinApiTests()
        {
            _server = new XsiHttpServer(_pbx);
            _server.Start(0);
            _session = _program.Session;
            _session.Login(new LoginCredentials { Server = _server.ActionsUrl, Username = "alice@xsi.test", Password = "alice-pass" }, UcOneProvider.ProviderId).Wait();
            Until(() => _pbx.Subscriptions.Any(s => s.TargetId == "alice@xsi.test" && s.Package == "Advanced Call"), "calls subscribed").Wait();
            // The add-ins the program found (the API on its web server, the pipes commands) are loaded.
            _program.Resolve<AddinLoader>().Loaded.Wait();
            _baseUrl = _program.WebUrl + "api/v1/";
        }

        public void Dispose()
        {
            _program.Dispose();
            _server.Dispose();
            _http.Dispose();
        }

        /// <summary>
        /// Calls the API reports, such as ext-1, are merged calls too, so they are left out here.
        /// SingleOrDefault throws if two other calls exist at once.
        /// </summary>
        private MergedCallModel Call => _session.MergedCallHub.MergedCalls.SingleOrDefault(c => c.Calls.All(x => x.Feature.Device.DeviceType != IXRIRIX.Common.DeviceType.API));

        /// <summary>
        /// GET sends no body. An empty response body, as with 204, gives a null json.
        /// </summary>
        private async Task<(HttpStatusCode code, JToken json)> Send(HttpMethod method, string route, Dictionary<string, string> headers = null, params (string, string)[] form)
        {
            var rq = new HttpRequestMessage(method, _baseUrl + route);
            foreach (var h in headers ?? new Dictionary<string, string>())
                rq.Headers.Add(h.Key, h.Value);
            if (method != HttpMethod.Get)
                rq.Content = new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
            using (var rs = await _http.SendAsync(rq))
            {
                var text = await rs.Content.ReadAsStringAsync();
                return (rs.StatusCode, text.Length == 0 ? null : JToken.Parse(text));
            }
        }

        [Fact]
        public async Task RestApi_RegistersApp_LogsIn_ControlsCalls_ReportsOutsideCalls()
        {
            var appId = Guid.NewGuid().ToString();
            var app = new Dictionary<string, string> { ["ApplicationId"] = appId };
            Assert.Equal(HttpStatusCode.Unauthorized, (await Send(HttpMethod.Get, "Version", app)).code);
            // This is not awaited yet, because Register only answers after the user replies to the
            // question.
            var register = Send(HttpMethod.Post, "Register", null, ("id", appId), ("name", "Test app"));
            // The platform asks the user whether to authorize the application: Yes.
            await Until(() => _program.Forms<Form>().Any(f => f.Text == "Api"), "question shown");
            var question = _program.Forms<Form>().Single(f => f.Text == "Api");
            // The & that marks a keyboard shortcut is removed, so "&Yes" matches too.
            _program.Ui(() => question.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());
            Assert.Equal(HttpStatusCode.NoContent, (await register).code);
            Assert.Equal("Test app", Addin.Api.Preferences.Load().Applications[Guid.Parse(appId)].Name);

            Assert.Equal(HttpStatusCode.Unauthorized, (await Send(HttpMethod.Get, "HookState", app)).code);
            // Login accepts only the user the session is logged in as. Any other user gets 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "Login", app, ("User", "bob"))).code);
            var login = await Send(HttpMethod.Post, "Login", app, ("User", _session.UserProfile.UserId));
            Assert.Equal(_baseUrl, (string)login.json["Api"]);
            var h = new Dictionary<string, string> { ["ApplicationId"] = appId, ["Token"] = (string)login.json["Token"] };

            Assert.Equal("Integrator", (string)(await Send(HttpMethod.Get, "Version", h)).json["ProductName"]);
            // The XSI line's own hook state before any call: its connection is up.
            Assert.Equal("ConnectionUp", (string)(await Send(HttpMethod.Get, "HookState", h)).json["hookState"]);

            var made = await Send(HttpMethod.Post, "MakeCall", h, ("destination", "0612345678"));
            Assert.Equal(HttpStatusCode.OK, made.code);
            Assert.Equal(CallDirection.Outgoing, Enum.Parse(typeof(CallDirection), (string)made.json["Direction"]));
            await Until(() => Call != null, "dialing");
            _pbx.RemoteAnswer(Call.MainCall.HostId);
            await Until(() => Call?.CallState == CallState.Talking, "talking");
            Assert.Equal("OffHook", (string)(await Send(HttpMethod.Get, "HookState", h)).json["hookState"]);

            // "Hold" must not also serve ".../Unhold", and the REST names of the actions reach the host's.
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Hold", h, ("callId", Call.Id))).code);
            await Until(() => Call?.IsHeld == true, "held");
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Unhold", h, ("callId", Call.Id))).code);
            await Until(() => Call?.CallState == CallState.Talking, "talking again");
            // Without a callId, Hangup is refused with 400 rather than hanging up some call.
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "Hangup", h)).code);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Hangup", h, ("callId", Call.Id))).code);
            await Until(() => Call == null, "call gone");

            // A call an outside program reports shows among the merged calls until it is deleted.
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Call/ext-1", h, ("state", "Ringing"), ("callerTel", "+3120555"), ("calledTel", "1001"))).code);
            await Until(() => _session.MergedCallHub["ext-1"] != null, "outside call");
            Assert.Equal("+3120555", _session.MergedCallHub["ext-1"].CallerContact.Tel);
            // A call id that ends in a route's name still needs the application and its token.
            Assert.Equal(HttpStatusCode.Unauthorized, (await Send(HttpMethod.Delete, "Call/ext-1Register")).code);
            Assert.Equal(HttpStatusCode.Unauthorized, (await Send(HttpMethod.Delete, "Call/ext-1Login", app)).code);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Delete, "Call/ext-1", h)).code);
            await Until(() => _session.MergedCallHub["ext-1"] == null, "outside call gone");

            // CRM: the found records with the actions offered; an action named by its id runs in the add-in.
            MemoryCrm.Records.Clear();
            MemoryCrm.Records["c1"] = new Dictionary<string, object> { ["name"] = "Dave Outside", ["tel"] = "+31201234567" };
            var crm = new MemoryCrm("crm1");
            var storage = _program.Resolve<IKeyValueStorageFactory>().GetCrmAddinStorage("crm1");
            await storage.SetString("owner", "alice");
            await _program.Resolve<CrmAddinManager>().LoadAddin(CrmAddinModel.FromBlob("crm1", new CrmAddinInfo(CrmAddinType.FromType(typeof(MemoryCrm)), "Test CRM"), null, null, true), crm, storage);
            Assert.Equal("crm1", (string)(await Send(HttpMethod.Get, "AddressBooks", h)).json[0]["AddinId"]);
            var found = (await Send(HttpMethod.Post, "Search", h, ("query", "Dave"))).json[0];
            Assert.Equal("Dave Outside", (string)found["Records"][0]["DisplayName"]);
            // By default the record offers two actions. With includeActivities there is one more,
            // making the 3 below.
            Assert.Equal(new[] { "ShowRecord", "Open" }, found["Records"][0]["Actions"].Select(a => (string)a["ActionId"]));
            var withActivities = (await Send(HttpMethod.Post, "Search", h, ("query", "Dave"), ("includeActivities", "true"))).json[0]["Records"][0]["Actions"];
            Assert.Equal(3, withActivities.Count());
            // Index 1 is Open, so the add-in logs "Open c1".
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "DoAction", h, ("actionId", (string)found["Records"][0]["Actions"][1]["UniqueId"]))).code);
            Assert.Equal("Open c1", crm.Done.Single());

            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "ShowWindow", h, ("window", "configuration"))).code);
            // The program's view service opens the configuration window (013 ConfigView).
            await Until(() => _program.Forms<Form>().Any(f => f.Visible && f.Text == "Configuration"), "configuration shown");
            // An unknown window name gives 500, not 400.
            Assert.Equal(HttpStatusCode.InternalServerError, (await Send(HttpMethod.Post, "ShowWindow", h, ("window", "nothing"))).code);
            Assert.Equal(HttpStatusCode.NotFound, (await Send(HttpMethod.Get, "NoSuchRoute", h)).code);
        }

        [Fact]
        public async Task PipeCommands_RegisterAnEventAddress_AndDial()
        {
            var events = new BlockingCollection<JObject>();
            var listener = new HttpListener();
            // HttpListener accepts only prefixes that end in a slash.
            var address = $"http://127.0.0.1:{ProgramScope.FreePort()}/events/";
            listener.Prefixes.Add(address);
            listener.Start();
            // When the listener is stopped in finally, GetContextAsync fails, and that ends this
            // loop.
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var ctx = await listener.GetContextAsync();
                    using (var r = new StreamReader(ctx.Request.InputStream))
                        events.Add(JObject.Parse(await r.ReadToEndAsync()));
                    // Each event is answered so the program's post completes.
                    ctx.Response.StatusCode = 204;
                    ctx.Response.Close();
                }
            });
            try
            {
                // Every command opens a new pipe connection. The pipe name carries the Windows
                // session id, so it reaches the program in this session.
                Send("apiaddress", address);
                // The scheme and the slash are dropped, so the program dials 0612345678.
                Send("dial", "tel:06/12345678"); // while the client still handles the first command
                // Next discards every event it takes that is not the wanted type. The calls must
                // therefore follow the order in which the events are sent.
                var initial = Next(events, "Initial");
                Assert.Equal("Integrator", (string)initial["Payload"]["Version"]["ProductName"]);
                Assert.Equal("0612345678", (string)Next(events, "MakeCallRequest")["Payload"]["Destination"]);
                await Until(() => Call != null, "dialing");
                _pbx.RemoteAnswer(Call.MainCall.HostId);
                await Until(() => Call?.CallState == CallState.Talking, "talking");
                Assert.Equal("0612345678", Call.CalledContact.Tel);
                var changed = Next(events, "CallsChanged");
                Assert.Equal(CallDirection.Outgoing, Enum.Parse(typeof(CallDirection), (string)changed["Payload"]["Calls"][0]["Direction"]));
                Assert.Equal("OffHook", (string)Next(events, "HookStateChanged")["HookState"]);

                await _program.Resolve<IAddinHost>().Unload();
                Next(events, "Unload");
                // Unloading the add-in host makes the program quit and log out. Quitting may take
                // up to 40 seconds.
                await Until(() => _program.Ended, "the program quit", 40000);
                Assert.False(_session.IsLoggedIn);
            }
            finally
            {
                listener.Stop();
            }
        }

        private static void Send(string command, string args)
        {
            using (var client = new NamedPipeClientStream(".", "Integrator-" + Process.GetCurrentProcess().SessionId, PipeDirection.Out))
            {
                // Connect throws TimeoutException if no pipe server listens within 5 seconds.
                client.Connect(5000);
                var bytes = Encoding.UTF8.GetBytes(new JObject { ["command"] = command, ["args"] = args }.ToString());
                client.Write(bytes, 0, bytes.Length);
                client.Flush();
            }
        }

        private static JObject Next(BlockingCollection<JObject> events, string type)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            // The time left is clamped at zero, because TryTake throws on any negative timeout
            // other than -1 ms, and -1 ms would wait forever.
            while (events.TryTake(out var e, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
            {
                if ((string)e["EventType"] == type)
                    return e;
            }
            throw new TimeoutException("No event " + type);
        }
    }
}
