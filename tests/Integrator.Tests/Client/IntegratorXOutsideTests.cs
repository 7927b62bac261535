using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using IntegratorX;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Storage;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Windows.Fragments;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StubServers.Crm;
using StubServers.Product;
using StubServers.Xsi;
using UCClient;
using Xunit;

namespace Integrator.Tests.Client
{
    // The client's pass with the programs and services around it: the REST API and the named pipe,
    // the colleagues, a HubSpot caller, the configuration window's updates, unlock and integration test.
    public partial class IntegratorXTests
    {
        /// <summary>
        /// Logged in on the XSI stand-in with HubSpot configured (cache on): REST MakeCall and the
        /// pipe's dial place calls on the preferred line, SearchPeers finds Bob by name with his hook
        /// state following his call, OwnerContact has one plus; a HubSpot contact's call shows the
        /// contact on the toolbar, and DoAction ShowRecord opens it in the contact window.
        /// </summary>
        [Fact]
        public void Outside_RestAndPipePlaceCalls_PresenceFollows_HubSpotCallerShownAndOpened()
        {
            var pbx = XsiHttpServer.Demo();
            using (var xsi = new XsiHttpServer(pbx))
            using (var hubspot = new HubSpotServer())
            using (var http = new HttpClient())
            {
                var api = Prepare(xsi, hubspot, "CallHistoryWindowMinSize=300,400\n");
                var alice = pbx.FindUser("alice@xsi.test");
                RunPass(() =>
                {
                    // The colleagues are monitored: their calls' subscriptions are in place once the next package's is.
                    WaitFor(() => new[] { "bob@xsi.test", "carol@xsi.test" }.All(u => Subscribed(pbx, u, "Do Not Disturb")));
                    var made = Post(http, api + "MakeCall", ("destination", "1002"));
                    Assert.Equal("Outbound", (string)made["Direction"]);
                    WaitFor(() => Peer(http, api, "bob")?["HookState"]?.ToString() == "Ringing");
                    Assert.Equal("+15550001001", (string)JObject.Parse(http.GetStringAsync(api + "OwnerContact").Result)["Tel"]);
                    Release(pbx, alice);
                    WaitFor(() => new[] { "Idle", "OnHook" }.Contains(Peer(http, api, "Bob")?["HookState"]?.ToString()));

                    Pipe("dial", "tel:1003");
                    WaitFor(() => Peer(http, api, "carol")?["HookState"]?.ToString() == "Ringing");
                    Release(pbx, alice);

                    // The call history opens at its branded minimum size, not the window's default 150x150.
                    http.PostAsync(api + "ShowWindow", new FormUrlEncodedContent(new Dictionary<string, string> { ["window"] = "callhistory" })).Result.EnsureSuccessStatusCode();
                    WaitFor(() => OpenForm(f => f.Visible && f.Text == "Call History" && f.Width >= 300 && f.Height >= 400) != null);

                    // HubSpot knows the caller: the toolbar shows the contact, ShowRecord opens it.
                    WaitFor(() => Post(http, api + "Search", ("query", "Ada")).SelectMany(r => r["Records"]).Any(r => (string)r["DisplayName"] == "Ada Lovelace"));
                    pbx.OfferCall("alice@xsi.test", "+442079460101", null);
                    WaitFor(() => OpenForm(f => f is IXRIRIX.Presentation.Windows.Views.ToolbarFormView t && t.Visible
                        && ((Label)typeof(ContactPreviewControlFragment).GetField("nameLabel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .GetValue(t.Fragments.OfType<CallPreviewControlFragment2>().Single().Fragments.Single())).Text == "Ada Lovelace") != null);
                    var record = Post(http, api + "Search", ("query", "Ada"))[0]["Records"][0];
                    var show = record["Actions"].First(a => (string)a["ActionId"] == "ShowRecord");
                    http.PostAsync(api + "DoAction", new FormUrlEncodedContent(new Dictionary<string, string> { ["actionId"] = (string)show["UniqueId"] })).Result.EnsureSuccessStatusCode();
                    WaitFor(() => Window("Ada Lovelace") != null);
                    Release(pbx, alice);
                });
            }
        }

        /// <summary>
        /// The configuration window, opened through the pipe: the Dialing Helper's browser extension
        /// whose link can't be opened shows the error; the Updates page shows what the update
        /// stand-in offers and downloads it; an unlock code is refused by the unlock stand-in; the
        /// HubSpot integration's Check and Test search reach the HubSpot stand-in; with
        /// --nocloudconfig Save keeps the configuration in the preferences, the cloud is not asked.
        /// </summary>
        [Fact]
        public void Outside_ConfigurationWindow_Updates_UnlockRefused_HubSpotChecked_SavedLocally()
        {
            using (var xsi = new XsiHttpServer(XsiHttpServer.Demo()))
            using (var hubspot = new HubSpotServer())
            using (var update = new UpdateServer { BytesPerSecond = 64 << 20 })
            using (var unlock = new UnlockServer())
            using (var cloud = new StubServers.Cloud.CloudServer())
            {
                var cloudApi = $"http://127.0.0.1:{cloud.Start(0)}/api/";
                cloud.Users["alice@xsi.test"] = new StubServers.Cloud.CloudServer.User { Password = "alice-pass" };
                Prepare(xsi, hubspot, $"GeneralUpdateEnabledBoolean=True\nUpgradeUrlString=http://127.0.0.1:{update.Start(0)}/updates\nUnlockCrmAddinUrlString=http://127.0.0.1:{unlock.Start(0)}/unlock\n" +
                                      $"CloudServicesLoginUrlString={cloudApi}login\nCloudServicesConfigurationUrlString={cloudApi}configuration\n");
                var platform = (MessagePlatform)IXRIRIX.Common.Platform.Platform.Current;
                Preferences.Default.SetString(ConfigPresenter.AddinItem("DialingHelperAddin"), "{\"Browsers\":{\"BrowserChrome\":{\"Name\":\"Chrome\",\"Link\":\"http://127.0.0.1:9/chrome\"}}}");
                RunPass(() =>
                {
                    WaitFor(() => Subscribed(xsi.Pbx, "alice@xsi.test", "Advanced Call"));
                    Pipe("show", "configuration");
                    WaitFor(() => Window("Add integration") != null);
                    var config = Window("Add integration");

                    // A browser extension whose link the desktop can't open: the error is shown.
                    Click(config, "Dialing Helper");
                    WaitFor(() => Eval(config, "(function () { var r = Array.from(document.querySelectorAll('.x-menu div')).find(d => d.textContent === 'Chrome'); if (r) r.click(); return String(!!r); })()") == "true");
                    WaitFor(() => platform.Crashes.Any(c => c.StartsWith("Error: ") && c.Contains("Cannot open http://127.0.0.1:9/chrome")));

                    Click(config, "Updates");
                    WaitFor(() => Eval(config, "document.body.innerText").Contains("Version 1.1.0 is available"));
                    Click(config, "Download");
                    WaitFor(() => Eval(config, "document.body.innerText").Contains("Version 1.1.0 is downloaded"));
                    Assert.Equal(1, update.Downloads);

                    Click(config, "Add integration");
                    WaitFor(() => Eval(config, "String(!!document.querySelector('select'))") == "true");
                    Eval(config, "var s = document.querySelector('select'); s.value = '#OtherApplication'; s.dispatchEvent(new Event('change')); 'ok'");
                    Click(config, "Add");
                    Type(config, "Unlock", "ABC-123");
                    Click(config, "Unlock");
                    WaitFor(() => platform.Errors.Contains("That code is invalid."));
                    Assert.Equal(new[] { "ABC-123" }, unlock.Codes);

                    Click(config, "HubSpot");
                    Click(config, "Check");
                    WaitFor(() => platform.Messages.Contains("Check connection: Loaded"));
                    Type(config, "Test...", "Ada");
                    Click(config, "Test...");
                    WaitFor(() => platform.Messages.Any(m => m.StartsWith("Search results:") && m.Contains("Name: Ada Lovelace")));

                    Click(config, "Call toolbar");
                    WaitFor(() => Eval(config, "document.body.innerText").Contains("Always on top"));
                    Eval(config, "var c = Array.from(document.querySelectorAll('input[type=checkbox]')).filter(e => e.offsetParent)[0]; c.checked = true; c.dispatchEvent(new Event('change')); 'ok'");
                    Click(config, "Save");
                    WaitFor(() => Preferences.Default.GetString(ConfigPresenter.ToolBarAlwaysOnTopItem) == "True");
                });
                Assert.Equal(0, cloud.Users["alice@xsi.test"].Logins);
                Assert.Single(platform.Crashes); // the browser extension's error only
            }
        }

        /// <summary>
        /// The pass's settings: branding with the stand-ins' addresses, an automatic login to the XSI
        /// stand-in, no cloud configuration, and (given its stand-in) a HubSpot integration (cache on)
        /// with its key; gives the REST API's address.
        /// </summary>
        private static string Prepare(XsiHttpServer xsi, HubSpotServer hubspot, string branding)
        {
            xsi.Start(0);
            IXRIRIX.Common.Platform.Platform.Initialize(new MessagePlatform());
            IXRIRIX.Common.Application.VersionCheckerService.Initialize(new IXRIRIX.Common.Windows.Application.WindowsDefaultVersionCheckerService());
            var bin = Path.GetDirectoryName(typeof(WinApp).Assembly.Location);
            var web = $"http://127.0.0.1:{ProgramScope.FreePort()}/";
            Branding.Load(new BrandingHub(new IBranding[]
            {
                ApplicationInfoBranding.LoadFromString($"ProductNameString=Integrator\nSplashIntervalMillisecondsInteger=300\nExtensibilityWebServerUrlsStringArray={web}\n" + branding),
                new ResourceBranding(new FileName(Path.Combine(bin, "UC.Static.Windows.Resources.resources"))),
                new ResourceBranding(new FileName(Path.Combine(bin, "UC.Static.Resources.resources"))),
            }));
            SaveAutoLogin(xsi, "alice-pass");
            if (hubspot != null)
            {
                global::Addins.Properties.Settings.Default.HubspotApiUrl = $"http://127.0.0.1:{hubspot.Start(0)}/";
                var key = new dbPacket("Config");
                key["EncryptedPassword"] = global::Addins.Utility.EncryptAes("demo-key", "Hubspot");
                key.get_SubPacket("entities").AppendValues("Contacts,Companies");
                AddLegacyIntegration(typeof(global::Addins.Hubspot), "HubSpot", true, key);
            }
            UcEnvironment.ProductCodeOverride = "ACME";
            UcEnvironment.RestartNumber = 1;
            UcEnvironment.NoCloudConfig = true;
            return web + "api/v1/";
        }

        /// <summary>The configured integrations: this legacy add-in, with its configuration as its page saves it.</summary>
        private static void AddLegacyIntegration(Type addin, string name, bool cached, dbPacket config)
        {
            var id = Guid.NewGuid().ToString("N");
            Preferences.Default.SetString(ConfigCrmAddins.Key, JsonConvert.SerializeObject(new[]
            {
                new ConfigCrmAddins.Entry { AddinId = id, TypeFullName = addin.FullName, AssemblyLocation = addin.Assembly.Location, IsLegacy = true, Name = name, Cached = cached },
            }));
            new FileKeyValueStorageFactory(FileName.AppData).GetCrmAddinStorage(id).SetString(CrmAddin.Legacy.LegacyAddin.ConfigKey, config.OuterXml).Wait();
        }

        private static JToken Post(HttpClient http, string url, params (string, string)[] form)
        {
            using (var rs = http.PostAsync(url, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)))).Result)
                return JToken.Parse(rs.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);
        }

        /// <summary>A command to the program's named pipe, as IntegratorHelper sends it.</summary>
        private static void Pipe(string command, string args)
        {
            using (var pipe = new NamedPipeClientStream(".", "Integrator-" + System.Diagnostics.Process.GetCurrentProcess().SessionId, PipeDirection.Out))
            {
                pipe.Connect(5000);
                var bytes = Encoding.UTF8.GetBytes(new JObject { ["command"] = command, ["args"] = args }.ToString());
                pipe.Write(bytes, 0, bytes.Length);
            }
        }

        private static JToken Peer(HttpClient http, string api, string query) => Post(http, api + "SearchPeers", ("query", query)).FirstOrDefault();

        private static bool Subscribed(XsiPbx pbx, string user, string package)
        {
            lock (pbx.Sync)
                return pbx.Subscriptions.Any(s => s.TargetId == user && s.Package == package);
        }

        /// <summary>The user's calls end at the stand-in (as the other party hanging up).</summary>
        private static void Release(XsiPbx pbx, XsiUser user)
        {
            PbxCall[] calls;
            lock (pbx.Sync)
                calls = pbx.Calls.Where(c => c.Owner == user.UserId && c.State != "Released").ToArray();
            foreach (var call in calls)
                pbx.Release(user, call.Id);
        }

        /// <summary>The program's web window whose page shows the text (or holds it in a field).</summary>
        private static MyWebWindow.Native.INativeWebWindow Window(string text) =>
            RecordingXPlatform.Made.Except(RecordingXPlatform.Closed).FirstOrDefault(w =>
                Eval(w, "document.body ? document.body.innerText + Array.from(document.querySelectorAll('input')).map(i => i.value).join(' ') : ''").Contains(text));

        /// <summary>The script's result in the window's page; nothing once its browser is disposed (a window being closed).</summary>
        private static string Eval(MyWebWindow.Native.INativeWebWindow w, string script) =>
            (string)_ui.Invoke(new Func<string>(() =>
            {
                try
                {
                    return w.Browser.EvaluateJavaScript(script);
                }
                catch (ObjectDisposedException)
                {
                    return "";
                }
            }));

        /// <summary>Clicks the button or menu item of the page that reads the text.</summary>
        private static void Click(MyWebWindow.Native.INativeWebWindow w, string text) =>
            WaitFor(() => Eval(w, $"(function () {{ var e = Array.from(document.querySelectorAll('button, #menu .item')).find(b => b.offsetParent && b.textContent.trim() === {JsonConvert.ToString(text)} && !b.disabled); if (e) e.click(); return String(!!e); }})()") == "true");

        /// <summary>Types the text into the field beside the button that reads <paramref name="button"/>.</summary>
        private static void Type(MyWebWindow.Native.INativeWebWindow w, string button, string text) =>
            WaitFor(() => Eval(w, $"(function () {{ var b = Array.from(document.querySelectorAll('button')).find(b => b.offsetParent && b.textContent.trim() === {JsonConvert.ToString(button)}); " +
                                  $"if (!b) return 'no'; var i = b.parentElement.querySelector('input'); i.value = {JsonConvert.ToString(text)}; i.dispatchEvent(new Event('change')); return 'ok'; }})()") == "ok");

        /// <summary>The desktop platform with its message boxes noted as "title: text".</summary>
        private class MessagePlatform : RecordingPlatform
        {
            public readonly ConcurrentQueue<string> Messages = new ConcurrentQueue<string>();

            public override Task ShowMessageBox(string title, string text)
            {
                Messages.Enqueue(title + ": " + text);
                return Task.CompletedTask;
            }

            /// <summary>As here, where the desktop starts no browser.</summary>
            public override void OpenUrlInBrowser(string url) => throw new System.ComponentModel.Win32Exception("Cannot open " + url);
        }
    }
}
