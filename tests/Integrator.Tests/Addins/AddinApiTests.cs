using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Addin.Api.X;
using Addin.Rpc;
using Device.UcServer;
using IXRIRIX.AddinHost;
using IXRIRIX.Common;
using IXRIRIX.Common.Application;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Extensibility.Pipes.NetFramework;
using IXRIRIX.Extensibility.WebServer.Default;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Services.EventBusMessages;
using Newtonsoft.Json.Linq;
using StubServers.UcServer;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;
using DialogResult = IXRIRIX.Common.Platform.DialogResult;
using DialogStyle = IXRIRIX.Common.Platform.DialogStyle;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Addins
{
    /// <summary>
    /// The add-in host (025) over a UcSession logged in to the UcServer stand-in, with the API add-in
    /// (027/010) on DefaultWebServer and the named-pipes add-in (036) on the pipes server the program uses.
    /// </summary>
    [Collection("ClientPipe")]
    public class AddinApiTests : IDisposable
    {
        private readonly UcServerStub _server = new UcServerStub { ExternalAnswerDelayMs = 200 };
        private readonly UcSession _session = new UcSession(new IProvider[] { new UcServerProvider() });
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private readonly HttpClient _http = new HttpClient();
        private readonly Views _views = new Views();
        private readonly App _app = new App();
        private readonly DefaultAddinHost _host;
        private readonly CrmAddinManager _crm;
        private readonly DefaultWebServer _web;
        private readonly XApiAddin _api;
        private readonly string _baseUrl;

        public AddinApiTests()
        {
            Branding.Load(ApplicationInfoBranding.LoadFromString(
                "AddinApiRequireApplicationIdBoolean=true\nAddinApiRequireLoginBoolean=true\nProductNameString=Integrator\n"));
            Preferences.Initialize(new JsonFilePreferences(new FileName(Path.GetTempFileName())));
            IXRIRIX.Common.Platform.Platform.Initialize(new YesPlatform());
            var port = _server.Start(0);
            _session.Login(new LoginCredentials { Server = "127.0.0.1:" + port, Username = "alice", Password = "alice123" }, UcServerProvider.ProviderId).Wait();
            _crm = new CrmAddinManager(_session);
            _host = Host(_session, _app, _views, _crm);
            _web = new DefaultWebServer("http://127.0.0.1:" + FreePort() + "/");
            _web.Run(_stop.Token);
            _baseUrl = _web.BaseUris[0] + "api/v1/";
            _api = new XApiAddin(_host, _web);
            _api.Load(null).Wait();
        }

        /// <summary>The add-in host over a session with the managers the program gives it.</summary>
        internal static DefaultAddinHost Host(UcSession session, IApplication app = null, IViewService views = null, ICrmAddinManager crm = null) =>
            new DefaultAddinHost(session, crm ?? new CrmAddinManager(session), new DeviceHubManager(session), new MergedCallHubManager(session),
                new PeerHubManager(session), new Notifications(), new ProfileSettingsManager(session), new CallHistoryManager(session), app ?? new App(), views ?? new Views(), new EventBus());

        public void Dispose()
        {
            _api.Unload().Wait(5000);
            _stop.Cancel();
            _session.Logout().Wait(5000);
            _server.Dispose();
            _http.Dispose();
        }

        private MergedCallModel Call => _session.MergedCallHub.MergedCalls.SingleOrDefault(c => c.Calls.All(x => x.Feature.Device.DeviceType != IXRIRIX.Common.DeviceType.API));

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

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
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Register", null, ("id", appId), ("name", "Test app"))).code);
            Assert.Equal("Test app", Addin.Api.Preferences.Load().Applications[Guid.Parse(appId)].Name);

            Assert.Equal(HttpStatusCode.Unauthorized, (await Send(HttpMethod.Get, "HookState", app)).code);
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "Login", app, ("User", "bob"))).code);
            var login = await Send(HttpMethod.Post, "Login", app, ("User", _session.UserProfile.UserId));
            Assert.Equal(_baseUrl, (string)login.json["Api"]);
            var h = new Dictionary<string, string> { ["ApplicationId"] = appId, ["Token"] = (string)login.json["Token"] };

            Assert.Equal("Integrator", (string)(await Send(HttpMethod.Get, "Version", h)).json["ProductName"]);
            Assert.Equal("OnHook", (string)(await Send(HttpMethod.Get, "HookState", h)).json["hookState"]);

            var made = await Send(HttpMethod.Post, "MakeCall", h, ("destination", "0612345678"));
            Assert.Equal(HttpStatusCode.OK, made.code);
            Assert.Equal(CallDirection.Outgoing, Enum.Parse(typeof(CallDirection), (string)made.json["Direction"]));
            await Until(() => Call?.CallState == CallState.Talking, "talking");
            Assert.Equal("OffHook", (string)(await Send(HttpMethod.Get, "HookState", h)).json["hookState"]);

            // "Hold" must not also serve ".../Unhold", and the REST names of the actions reach the host's.
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Hold", h, ("callId", Call.Id))).code);
            await Until(() => Call?.IsHeld == true, "held");
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Unhold", h, ("callId", Call.Id))).code);
            await Until(() => Call?.CallState == CallState.Talking, "talking again");
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "Hangup", h)).code);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Hangup", h, ("callId", Call.Id))).code);
            await Until(() => Call == null, "call gone");

            // A call an outside program reports shows among the merged calls until it is deleted.
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "Call/ext-1", h, ("state", "Ringing"), ("callerTel", "+3120555"), ("calledTel", "201"))).code);
            await Until(() => _session.MergedCallHub["ext-1"] != null, "outside call");
            Assert.Equal("+3120555", _session.MergedCallHub["ext-1"].CallerContact.Tel);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Delete, "Call/ext-1", h)).code);
            await Until(() => _session.MergedCallHub["ext-1"] == null, "outside call gone");

            // CRM: the found records with the actions offered; an action named by its id runs in the add-in.
            var crm = new Crm();
            await _crm.LoadAddin(CrmAddinModel.FromBlob("crm1", new CrmAddinInfo(CrmAddinType.FromType(typeof(Crm)), "Test CRM"), null, null, true), crm, null);
            Assert.Equal("crm1", (string)(await Send(HttpMethod.Get, "AddressBooks", h)).json[0]["AddinId"]);
            var found = (await Send(HttpMethod.Post, "Search", h, ("query", "Dave"))).json[0];
            Assert.Equal("Dave Outside", (string)found["Records"][0]["DisplayName"]);
            Assert.Equal(new[] { "ShowRecord", "Open" }, found["Records"][0]["Actions"].Select(a => (string)a["ActionId"]));
            var withActivities = (await Send(HttpMethod.Post, "Search", h, ("query", "Dave"), ("includeActivities", "true"))).json[0]["Records"][0]["Actions"];
            Assert.Equal(3, withActivities.Count());
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "DoAction", h, ("actionId", (string)found["Records"][0]["Actions"][1]["UniqueId"]))).code);
            Assert.Equal("Open c1", crm.Done.Single());

            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, "ShowWindow", h, ("window", "configuration"))).code);
            await Until(() => _views.Shown.Contains(ViewRole.Configuration), "configuration shown");
            Assert.Equal(HttpStatusCode.InternalServerError, (await Send(HttpMethod.Post, "ShowWindow", h, ("window", "nothing"))).code);
            Assert.Equal(HttpStatusCode.NotFound, (await Send(HttpMethod.Get, "NoSuchRoute", h)).code);
        }

        [Fact]
        public async Task PipeCommands_RegisterAnEventAddress_AndDial()
        {
            var pipes = new NetFrameworkNamedPipesServer();
            var pipesRun = pipes.Run(_stop.Token);
            var rpc = new RpcAddin(_host, pipes);
            await rpc.Load(null);
            var events = new BlockingCollection<JObject>();
            var listener = new HttpListener();
            var address = $"http://127.0.0.1:{FreePort()}/events/";
            listener.Prefixes.Add(address);
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var ctx = await listener.GetContextAsync();
                    using (var r = new StreamReader(ctx.Request.InputStream))
                        events.Add(JObject.Parse(await r.ReadToEndAsync()));
                    ctx.Response.StatusCode = 204;
                    ctx.Response.Close();
                }
            });
            try
            {
                Send("apiaddress", address);
                var initial = Next(events, "Initial");
                Assert.Equal("Integrator", (string)initial["Payload"]["Version"]["ProductName"]);

                Send("dial", "tel:06/12345678");
                Assert.Equal("0612345678", (string)Next(events, "MakeCallRequest")["Payload"]["Destination"]);
                await Until(() => Call?.CallState == CallState.Talking, "talking");
                Assert.Equal("0612345678", Call.CalledContact.Tel);
                var changed = Next(events, "CallsChanged");
                Assert.Equal(CallDirection.Outgoing, Enum.Parse(typeof(CallDirection), (string)changed["Payload"]["Calls"][0]["Direction"]));
                Assert.Equal("OffHook", (string)Next(events, "HookStateChanged")["HookState"]);

                await _host.Unload();
                Next(events, "Unload");
                Assert.True(_app.Ended);
                Assert.False(_session.IsLoggedIn);
            }
            finally
            {
                await rpc.Unload();
                listener.Stop();
            }
        }

        private static void Send(string command, string args)
        {
            using (var client = new NamedPipeClientStream(".", "Integrator-" + Process.GetCurrentProcess().SessionId, PipeDirection.Out))
            {
                client.Connect(5000);
                var bytes = Encoding.UTF8.GetBytes(new JObject { ["command"] = command, ["args"] = args }.ToString());
                client.Write(bytes, 0, bytes.Length);
                client.Flush();
            }
        }

        private static JObject Next(BlockingCollection<JObject> events, string type)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (events.TryTake(out var e, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
            {
                if ((string)e["EventType"] == type)
                    return e;
            }
            throw new TimeoutException("No event " + type);
        }

        /// <summary>A CRM add-in holding its contacts in memory.</summary>
        public class Crm : CrmAddinBase, ISearchFeature, IActionFeature
        {
            private static readonly AddressBookRecordType Contact = new AddressBookRecordType("contact", "Contact",
                new[] { new FieldDescriptor("name", "Name", FieldType.Text, FieldWellKnownName.DisplayName), new FieldDescriptor("tel", "Phone", FieldType.Telephone, FieldWellKnownName.Telephone) });

            public Crm() : base("crm1")
            {
            }

            public List<string> Done { get; } = new List<string>();

            public override IEnumerable<AddressBookRecordType> RecordTypes => new[] { Contact };

            public override Task Load(IXRIRIX.Common.Storage.IKeyValueStorage storage) => Task.CompletedTask;

            public Task<AddressBookRecord[]> Search(SearchParameters p)
            {
                var r = new AddressBookRecord(Contact, "c1") { Fields = { new AddressBookField(Contact.Fields[0], "Dave Outside"), new AddressBookField(Contact.Fields[1], "+31201234567") } };
                r.Actions.Add(new AddinAction(r, "Open"));
                r.Actions.Add(new AddinAction(r, "LogCall", AddinActionKind.Activity));
                return Task.FromResult(p.Names?.Contains("Dave") == true ? new[] { r } : new AddressBookRecord[0]);
            }

            public Task DoAction(AddinAction action)
            {
                Done.Add(action.Action + " " + action.Record.Id);
                return Task.CompletedTask;
            }
        }

        private class YesPlatform : IXRIRIX.Common.Platform.Platform
        {
            public override Task<DialogResult> ShowQuestionDialog(string title, string prompt, DialogStyle style = DialogStyle.OkCancel) => Task.FromResult(DialogResult.Yes);
        }

        internal class App : IApplication
        {
            public bool Ended { get; private set; }

            public void SoftRestart()
            {
            }

            public void End() => Ended = true;
        }

        internal class Views : IViewService
        {
            public ConcurrentBag<string> Shown { get; } = new ConcurrentBag<string>();

            public Task NavigateTo(Type viewType, object context, StateObject state = null) => Task.CompletedTask;

            public Task NavigateTo(string role, object context, StateObject state = null)
            {
                Shown.Add(role);
                return Task.CompletedTask;
            }

            public Task Restore(object context) => Task.CompletedTask;

            public void Dispose()
            {
            }
        }

        internal class EventBus : IEventBusService
        {
            public event EventHandler<EventPostedEventArgs> EventPosted;

            public void Post(IEventBusMessage message) => EventPosted?.Invoke(this, new EventPostedEventArgs(message));
        }

        internal class Notifications : INotificationManager
        {
            public void ComposeCall(string text)
            {
            }
        }
    }
}
