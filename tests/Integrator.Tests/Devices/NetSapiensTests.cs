/*
 * Exercises the NetSapiens provider end to end: each test builds a UcSession over one
 * NetSapiensProvider, logs in against an in-process ns-api stub server on a free port, then drives
 * the device's telephony, peer, history and agent features and checks what the stub recorded. The
 * constructor loads branding with the OAuth pair the stub was given and points Preferences at a
 * fresh temp JSON file, so no saved login state carries between tests. Dispose logs out, stops the
 * stub and deletes that file. The EventServer class fixture makes sure a node socket.io server is
 * listening on port 8001, and the stub is handed its URL so call and queue events reach the
 * device.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using Device.NetSapiens;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Preferences;
using Newtonsoft.Json;
using StubServers.NetSapiens;
using UC.Domain;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Devices
{
    /// <summary>
    /// NetSapiens (034) through UcSession and NetSapiensProvider against the ns-api stand-in and the
    /// socket.io event stand-in (node, stubs/NetSapiensEvents, on the fixed port 8001).
    /// </summary>
    [Collection("CommonStatics")]
    public class NetSapiensTests : IClassFixture<NetSapiensTests.EventServer>, IDisposable
    {
        private readonly NetSapiensServer _server;
        private readonly NetSapiensProvider _provider = new NetSapiensProvider();
        /// <summary>
        /// A new name per instance: xUnit builds a new class instance for each test, so every test
        /// starts with empty preferences, including the token expiry the provider stores there.
        /// </summary>
        private readonly string _prefs = Path.Combine(Path.GetTempPath(), "ns-prefs-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly string _url;
        private readonly UcSession _session;

        public NetSapiensTests(EventServer events)
        {
            // Start(0) lets the stub bind any free port and returns it. The client id and secret
            // are the same pair loaded into the branding just below.
            _server = new NetSapiensServer { ClientId = "integrator", ClientSecret = "ns-secret", EventsUrl = EventServer.Url };
            _url = "http://127.0.0.1:" + _server.Start(0);
            // Branding, Preferences and Platform are static, which is why this class shares the
            // CommonStatics collection with other classes that reload them, so they don't run in
            // parallel.
            Branding.Load(ApplicationInfoBranding.LoadFromString(
                "OAuthClientIdString=integrator\nOAuthClientSecretString=ns-secret\nGeneralDefaultCountryCodeString=+1\nNetSapiensSoftphoneCanCreateBoolean=False"));
            Preferences.Initialize(new JsonFilePreferences(new FileName(_prefs)));
            // The session holds only this provider, so Login must name it as "NetSapiensProvider".
            _session = new UcSession(new IProvider[] { _provider });
        }

        public void Dispose()
        {
            // The wait is bounded at 10 s so a stuck logout can't hang teardown. The stub is
            // disposed afterwards, so the logout can still reach it.
            _session.Logout().Wait(10000);
            _server.Dispose();
            File.Delete(_prefs);
        }

        /// <summary>
        /// The defaults are subscriber 1001's valid credentials in the stub. Single throws unless
        /// the login produced exactly one device.
        /// </summary>
        private async Task<IDevice> Login(string user = "1001@stub.ns", string password = "secret1")
        {
            await _session.Login(new LoginCredentials { Server = _url, Username = user, Password = password }, "NetSapiensProvider");
            var device = _session.DeviceHub.Devices.Single();
            await Until(() => device.IsReady, "device ready");
            return device;
        }

        [Fact]
        public async Task SignInLoadsTheDeviceWithProfilePoliciesConfigurationAndPeers()
        {
            // A wrong password surfaces as AuthoritiveFailureException of type Permissions, with
            // the HTTP response body kept on the inner exception, and the session stays logged
            // out.
            var e = await Assert.ThrowsAsync<AuthoritiveFailureException>(() => Login(password: "wrong"));
            Assert.Equal(AuthoritiveFailureException.FailureType.Permissions, e.Failure);
            Assert.Contains("Invalid username or password", ((HttpResponseException)e.InnerException).Content);
            Assert.False(_session.IsLoggedIn);

            // Seeded before sign-in so the login reads it. The provider's Items are checked
            // against it further down.
            _server.SetUiConfig("1001", "GALNOTEC_CONFIGURATION", "{\"CallPopup\":\"True\"}");
            // the second factor is asked for through the platform's input dialog
            _server.Subscribers[0].MfaPasscode = "246810";
            // Platform is static. The current one is saved, replaced by an Authenticator that
            // answers every input dialog with the passcode just set on the subscriber, and put
            // back after login. If none was set, the Authenticator stays in place.
            var platform = Platform.Current;
            Platform.Initialize(new Authenticator("246810"));
            var device = await Login();
            if (platform != null)
                Platform.Initialize(platform);
            Assert.IsType<NetSapiensDevice>(device);
            // The licensing name is the full login with its domain, while the owner's Tel is the
            // bare extension.
            Assert.Equal("1001@stub.ns", _session.Credentials.LicensingUsername);
            Assert.Equal("+15550001001", _session.UserProfile.ExternalTel);
            Assert.Equal("1001", device.OwnerContactInt.Tel);
            Assert.True(_session.CheckFeature(ControlledFeature.ACD));
            // the subscriber's registered phones are the lines to dial from, the desk phone first
            Assert.Equal(new[] { "sip:1001@stub.ns", "sip:1001wp@stub.ns" }, _session.DeviceHub.DialingEndpoints.Select(d => d.Id));
            Assert.Equal(DeviceClass.WebClient, _session.DeviceHub.DialingEndpoints[1].DeviceClass);

            // the remote configuration is read at sign-in and saved back
            Assert.Equal("True", _provider.Items.Single().Value);
            // GetOrAddItem updates the existing CallPopup entry and adds Theme. SaveConfig writes
            // both back, and the comparison goes through a dictionary so key order in the stored
            // JSON doesn't matter.
            _provider.GetOrAddItem("CallPopup").Value = "False";
            _provider.GetOrAddItem("Theme").Value = "Dark";
            await _provider.SaveConfig();
            Assert.Equal(new Dictionary<string, string> { ["CallPopup"] = "False", ["Theme"] = "Dark" },
                JsonConvert.DeserializeObject<Dictionary<string, string>>(_server.GetUiConfig("1001", "GALNOTEC_CONFIGURATION")));

            // Peers include the signed-in user's own extension, so peers[1] is 1002.
            var peers = await device.PeerFeature().FetchPeers();
            Assert.Equal(new[] { "1001", "1002", "1003" }, peers.Select(p => p.Contact.Tel));
            Assert.Equal("Bob Basic", peers[1].Contact.DisplayName);
            Assert.Equal("bob@stub.ns", peers[1].EmailAddress);

            // an expired token is refreshed once for two callers at a time: the one that waited takes the new token
            // (a new sign-in with the old password would now fail)
            _server.Subscribers[0].Password = "changed";
            // The tag is built from user and server through the provider's own CreatePrefTag, so
            // it hits the key the provider reads. Setting the expiry a minute in the past forces
            // the next GetUserProfile to refresh. The test passes when neither parallel call
            // throws.
            Preferences.Default.SetDateTime("Login.ExpiresAt", DateTime.UtcNow.AddMinutes(-1), NetSapiensProvider.CreatePrefTag("1001@stub.ns", _url));
            var credentials = new LoginCredentials { Server = _url, Username = "1001@stub.ns", Password = "secret1" };
            await Task.WhenAll(_provider.GetUserProfile(credentials), _provider.GetUserProfile(credentials));
        }

        [Fact]
        public async Task CallsProgressAreControlledAndLandInTheHistory()
        {
            // One offered call is walked through answer, hold, resume and blind transfer. Where
            // the server has to confirm a step, the stub's Term.Info is polled as well as the
            // client's state.
            var phone = (await Login()).TelephonyFeature();

            // offered, answered, held, resumed, sent on blind to Bob
            _server.OfferCall("5550100", "Pat Caller", "1001");
            await Until(() => phone.Calls.Length == 1, "offered");
            var offered = phone.Calls.Single();
            Assert.Equal(CallDirection.Incoming, offered.Direction);
            Assert.Equal("5550100", offered.CallerContact.Tel);
            await offered.Answer();
            await Until(() => offered.CallState == CallState.Connected, "answered");
            await offered.Hold();
            // Checked without polling: the Hold task completes with the client already showing
            // Held, while the server's state is waited for separately.
            Assert.Equal(CallState.Held, offered.CallState);
            await Until(() => _server.Calls.Single().Term.Info == "held", "held at the server");
            await offered.Unhold();
            await Until(() => _server.Calls.Single().Term.Info == "active" && offered.CallState == CallState.Connected, "resumed");
            await offered.TransferBlind((PreparedNumber)"1002");
            await Until(() => phone.Calls.Length == 0, "transferred");
            var atBob = _server.Calls.Single();
            // After the blind transfer the stub's only call terminates at 1002 with the original
            // caller as ANI, and Transfers holds the pair (caller, target).
            Assert.Equal(("1002", "5550100"), (atBob.Term.User, atBob.Ani));
            Assert.Equal(("5550100", "1002"), _server.Transfers.Single());
            _server.RemoteHangup(atBob.Id);

            // placed: the platform rings the desk phone first (Call-To-Talk), then the far end
            await _session.MergedCallHub.MakeCall((PreparedNumber)"5550199", _session.DeviceHub.PreferredDialingEndpointOrDefault);
            await Until(() => phone.Calls.Length == 1 && phone.Calls[0].CallState == CallState.Answered, "far end ringing");
            var placed = phone.Calls.Single();
            Assert.Equal((CallDirection.Outgoing, "5550199"), (placed.Direction, placed.CalledContact.Tel));
            // HostId is the server-side call id, which the stub uses to drive the far end.
            _server.RemoteAnswer(placed.HostId);
            await Until(() => placed.CallState == CallState.Connected, "far end answered");
            await placed.Hangup();
            await Until(() => phone.Calls.Length == 0 && _server.Calls.Count == 0, "hung up");

            // a call that stops ringing is missed
            var missed = _server.OfferCall("5550111", "", "1001");
            await Until(() => phone.Calls.Length == 1, "offered again");
            _server.RemoteHangup(missed);
            await Until(() => phone.Calls.Length == 0, "gone");

            // placed and answered again: the far end ends it just before the client takes it off (as its Hangup does
            // once the platform answers); the platform's removal, held back 3 s, brings no call back
            await _session.MergedCallHub.MakeCall((PreparedNumber)"5550198", _session.DeviceHub.PreferredDialingEndpointOrDefault);
            await Until(() => phone.Calls.Length == 1 && phone.Calls[0].CallState == CallState.Answered, "far end ringing again");
            var late = phone.Calls.Single();
            _server.RemoteAnswer(late.HostId);
            await Until(() => late.CallState == CallState.Connected, "far end answered again");
            _server.RemoteHangup(late.HostId);
            // The 1 s delay lets the remote hangup land before the client removes the call itself.
            // The 3.5 s delay then outlasts the platform's 3 s delayed removal, so a call re-added
            // by that removal would still be in phone.Calls.
            await Task.Delay(1000);
            ((TelephonyFeature<NetSapiensDevice>)phone).CallHub.RemoveCallByHostId(late.HostId);
            await Task.Delay(3500);
            Assert.Empty(phone.Calls);

            var history = await _session.DeviceHub.Devices.Single().CallHistoryFeature().FetchCallHistory();
            // Sorted as strings so the server's order doesn't matter. Outgoing entries are
            // labelled answered without reading IsAnswered. 5550111 counts as missed because it
            // was hung up while ringing. The blind-transferred call stays an answered incoming
            // entry.
            Assert.Equal(new[] { "in 5550100 answered", "in 5550111 missed", "out 5550198 answered", "out 5550199 answered" },
                history.Select(h => h.Direction == CallDirection.Outgoing ? "out " + h.CalledContact.Tel + " answered"
                    : "in " + h.CallerContact.Tel + (h.IsAnswered ? " answered" : " missed")).OrderBy(s => s));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task AttendedTransferJoinsTheFarEnds(bool consultAnswered)
        {
            var phone = (await Login()).TelephonyFeature();
            _server.OfferCall("5550100", "Pat Caller", "1001");
            await Until(() => phone.Calls.Length == 1, "offered");
            var first = phone.Calls.Single();
            await first.Answer();
            await Until(() => first.CallState == CallState.Connected, "answered");
            await first.Hold();
            // Placed on the same device's telephony feature, not through the merged hub, so it
            // becomes the second call beside the held one.
            await phone.MakeCall((PreparedNumber)"5550199", _session.DeviceHub.PreferredDialingEndpointOrDefault);
            await Until(() => phone.Calls.Length == 2, "consulting");
            var consult = phone.Calls.Single(c => c != first);
            await Until(() => consult.CallState == CallState.Answered, "consult ringing");
            // an answered consult call is joined by the platform; one still ringing is dropped and the
            // held caller sent on blind to its number
            if (consultAnswered)
            {
                _server.RemoteAnswer(consult.HostId);
                await Until(() => consult.CallState == CallState.Connected, "consult answered");
            }
            await phone.TransferComplete(first, consult);
            await Until(() => phone.Calls.Length == 0 && _server.Calls.Count == 0, "transferred");
            Assert.Equal(("5550100", "5550199"), _server.Transfers.Single());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task AgentJoinsAndLeavesQueues(bool granular)
        {
            // The setting is seeded under "*" as "yes" or "no" before login.
            _server.SetUiConfig("*", "PORTAL_CALL_QUEUE_GRANULAR_LOGIN", granular ? "yes" : "no");
            var agent = (await Login()).AgentFeature();
            var joined = new ConcurrentDictionary<string, bool>();
            // Keeps the latest HasJoined per queue id. A ConcurrentDictionary is used because the
            // events arrive apart from the test's own awaits.
            agent.CallCenterInfo += (s, e) => joined[e.CallCenterId] = (bool)e.Info["HasJoined"];
            // the out-of-service queue is not offered
            var centers = await agent.FetchCallCenters();
            Assert.Equal(new[] { "Sales Queue", "Support Queue" }, centers.Select(c => c.Name));

            // without granular login, joining one queue logs the phone in to all of them
            await agent.Join(centers[0]);
            // Worked case: with granular false, joining 5001 also joins 5002, so joined["5002"] !=
            // false needs it true. With granular true, 5002 must stay unjoined.
            await Until(() => joined["5001"] && joined["5002"] != granular, "joined");
            // The stub holds three agent entries. The joined queue's becomes immediate, the second
            // is immediate only without granular login, and the third stays manual.
            Assert.Equal(new[] { "immediate", granular ? "manual" : "immediate", "manual" }, _server.Agents.Select(a => a.EntryOption));
            await agent.Unjoin(centers[0]);
            await Until(() => !joined["5001"] && !joined["5002"], "left");
        }

        /// <summary>
        /// A Platform that returns the fixed code from every input dialog without showing anything.
        /// The sign-in test uses it to answer the second-factor prompt.
        /// </summary>
        private class Authenticator : Platform
        {
            private readonly string _code;
            public Authenticator(string code) => _code = code;
            public override Task<string> ShowInputDialog(string title, string prompt, string initialValue) => Task.FromResult(_code);
        }

        /// <summary>The socket.io stand-in on port 8001 (the port the device uses), started unless already running.</summary>
        public class EventServer : IDisposable
        {
            /// <summary>
            /// The same URL is handed to the stub servers as EventsUrl.
            /// </summary>
            public const string Url = "http://127.0.0.1:8001";
            private readonly Process _node;

            public EventServer()
            {
                // If something already listens on 8001, it is reused and _node stays null, so
                // Dispose leaves that process alone.
                if (Listening())
                    return;
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Walks up from the test binary's folder until it finds the stub's script, so the
                // test works at any output depth. The loop gives null if the root is passed.
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "stubs/NetSapiensEvents/server.js")))
                    dir = dir.Parent;
                Assert.True(dir != null, "stubs/NetSapiensEvents not found");
                // Runs node directly (no shell) in the stub's folder, so node must be on the PATH.
                _node = Process.Start(new ProcessStartInfo("node", "server.js 8001")
                {
                    WorkingDirectory = Path.Combine(dir.FullName, "stubs/NetSapiensEvents"), UseShellExecute = false,
                });
                // Polls every 100 ms for up to 15 s before failing the fixture.
                var end = DateTime.UtcNow.AddSeconds(15);
                while (!Listening() && DateTime.UtcNow < end)
                    System.Threading.Thread.Sleep(100);
                Assert.True(Listening(), "the NetSapiens event stand-in did not start (npm ci in stubs/NetSapiensEvents?)");
            }

            /// <summary>
            /// A TCP connect that succeeds counts as listening. The using closes it at once.
            /// </summary>
            private static bool Listening()
            {
                try
                {
                    using (var c = new TcpClient())
                    {
                        c.Connect("127.0.0.1", 8001);
                        return true;
                    }
                }
                catch (SocketException)
                {
                    return false;
                }
            }

            public void Dispose()
            {
                // Only a process this fixture started is killed.
                if (_node != null && !_node.HasExited)
                {
                    // Waited for, so the next class's fixture doesn't find the dying server still listening.
                    _node.Kill();
                    _node.WaitForExit();
                }
            }
        }
    }
}
