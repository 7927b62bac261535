/*
 * Integration tests drive a UcSession holding a VeldeDorProvider and a BoomProvider against an
 * in-process VeldeDorServer on a loopback port, covering sign-in, reconnects, call control, call
 * history and peers. Each test instance starts the server on a free port and loads branding
 * strings that point at that URL. It also points Preferences at a new temporary JSON file. Dispose
 * logs out, stops the server and deletes the file. Most tests act through the session or the
 * device and then wait with Until, because device and server state change asynchronously after
 * each call returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Device.VeldeDor;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Preferences;
using StubServers.VeldeDor;
using UC.Domain;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Devices
{
    /// <summary>VeldeDor (012) through UcSession, VeldeDorProvider and BoomProvider against the VeldeDor stand-in.</summary>
    [Collection("CommonStatics")]
    public class VeldeDorTests : IDisposable
    {
        /// <summary>
        /// The server lives as long as the test instance; the call test answers far ends itself
        /// with RemoteAnswer once their legs report "ringing".
        /// </summary>
        private readonly VeldeDorServer _server = new VeldeDorServer { RemoteAnswerMs = -1 };
        /// <summary>
        /// A new GUID in the name gives every test instance its own preferences file, so a token
        /// stored by one test cannot reach another; Dispose deletes it.
        /// </summary>
        private readonly string _prefs = Path.Combine(Path.GetTempPath(), "veldedor-prefs-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly string _url;
        /// <summary>
        /// Both providers are registered on one session; each Login names which of them to use.
        /// </summary>
        private readonly UcSession _session = new UcSession(new IProvider[] { new VeldeDorProvider(), new BoomProvider() });

        public VeldeDorTests()
        {
            // Start(0) returns the port that was actually bound, so the base URL exists only after
            // the server runs; the branding below embeds that URL and must come after this line.
            _url = "http://127.0.0.1:" + _server.Start(0);
            Branding.Load(ApplicationInfoBranding.LoadFromString(
                $"VeldeDorSupplementaryClientString={_url}\nSipProxyString=sip.veldedor.test\nOAuthAuthorizeUrlString={_url}/oauth/authorize\n" +
                $"OAuthTokenUrlString={_url}/oauth/token\nOAuthRedirectUrlString=http://127.0.0.1:9/signed-in\nOAuthClientIdString=integrator"));
            // Preferences must exist before any Login: the Boom test relies on a token kept here
            // between its two sign-ins.
            Preferences.Initialize(new JsonFilePreferences(new FileName(_prefs)));
        }

        public void Dispose()
        {
            // The logout wait is capped at ten seconds so a stuck session cannot hang disposal; it
            // runs before the server is disposed so the logout can still reach the server.
            _session.Logout().Wait(10000);
            _server.Dispose();
            File.Delete(_prefs);
        }

        [Fact]
        public async Task LoginLoadsTheDeviceAndWrongPasswordFails()
        {
            // The wrong password is tried before any successful login, so the refusal cannot come
            // from cached state; the server's own message arrives as the inner exception.
            var e = await Assert.ThrowsAsync<AuthoritiveFailureException>(() =>
                _session.Login(new LoginCredentials { Server = _url, Username = "31201001", Password = "nope" }, "VeldeDorProvider"));
            Assert.Equal(AuthoritiveFailureException.FailureType.Failed, e.Failure);
            Assert.Contains("wrong login or password", e.InnerException.Message);

            await _session.Login(new LoginCredentials { Server = _url, Username = "31201001", Password = "secret1" }, "VeldeDorProvider");
            Assert.Equal("Anna Berg", _session.UserProfile.Name);
            Assert.Equal("101", _session.UserProfile.InternalTel);
            Assert.Equal("anna@veldedor.test", _session.UserProfile.Email);
            var device = _session.DeviceHub.Devices.Single();
            Assert.IsType<VeldeDorDevice>(device);
            // Readiness follows Login asynchronously, so the owner contact is only read once
            // IsReady holds.
            await Until(() => device.IsReady, "device ready");
            Assert.Equal("101", device.OwnerContactInt.Tel);

            // a later sign-in with a wrong password is checked again, not answered from the first one
            await _session.Logout();
            // After Logout, a wrong password must fail again, which shows the earlier successful
            // sign-in is not reused.
            await Assert.ThrowsAsync<AuthoritiveFailureException>(() =>
                _session.Login(new LoginCredentials { Server = _url, Username = "31201001", Password = "nope" }, "VeldeDorProvider"));
        }

        [Fact]
        public async Task AReconnectNoApiVersionAcceptsLeavesTheDeviceOutWithNothingOpen()
        {
            var device = await Login();
            _server.ApiVersions.Clear();
            // With no accepted API version and all sockets dropped, the first ForceKeepAlive lets
            // the device notice the loss and the second makes it try to reconnect.
            _server.DropSockets();
            ((DeviceBase)device).ForceKeepAlive();
            await Until(() => !device.IsReady, "connection dropped");
            ((DeviceBase)device).ForceKeepAlive();
            // The wait needs exactly two refused subscriptions and zero open sockets, so a refused
            // reconnect must close its socket; the device must still not be ready afterwards.
            await Until(() => _server.RefusedSubscriptions == 2 && _server.OpenSockets == 0, "reconnect refused and its socket closed");
            Assert.False(device.IsReady);
        }

        [Fact]
        public async Task BoomSignInUsesThePortalCredentialsOfTheToken()
        {
            // FormUser supplies the portal credentials for the OAuth form; LoginCredentials
            // carries only the server, so the session's Username comes from the token.
            OAuthProvider.Initialize(new FormUser("31201002", "secret2"));
            await _session.Login(new LoginCredentials { Server = _url }, "VeldeDorProvider", "BoomProvider");
            Assert.Equal("31201002", _session.Credentials.Username);
            Assert.Equal("Bram Smit", _session.UserProfile.Name);
            await Until(() => _session.DeviceHub.Devices.Single().IsReady, "device ready");

            // the next start reuses the stored token without the form
            await _session.Logout();
            // The form now holds a wrong password, so the automatic login below can succeed only
            // by reusing the token stored during the first sign-in.
            OAuthProvider.Initialize(new FormUser("31201002", "wrong"));
            await _session.Login(new LoginCredentials { Server = _url }, "VeldeDorProvider", "BoomProvider", auto: true);
            Assert.Equal("31201002", _session.Credentials.Username);
        }

        [Fact]
        public async Task CallsProgressAndAreControlled()
        {
            var device = await Login();
            var phone = device.TelephonyFeature();
            // Starting one second early leaves room for a start time kept to whole seconds, so the
            // range check on the history entry still holds.
            var started = DateTime.UtcNow.AddSeconds(-1);

            // click-to-dial: initiating until the far end answers; hold, resume, hang up
            var call = await phone.MakeCall((PreparedNumber)"+31612345678");
            // MakeCall returns while the call is still Initiating; it becomes Answered only after
            // the far end is answered on the server.
            Assert.Equal(CallState.Initiating, call.CallState);
            await Until(() => _server.Calls.Single().Legs.All(l => l.State == "ringing"), "far end rings");
            _server.RemoteAnswer("+31612345678");
            await Until(() => call.CallState == CallState.Answered, "answered");
            Assert.Equal("101", call.CallerContact.Tel);
            await call.Hold();
            await Until(() => call.CallState == CallState.OnHold, "held");
            await call.Unhold();
            await Until(() => call.CallState == CallState.Answered, "resumed");
            await Task.Delay(1000); // call records count whole seconds: talk for one
            await call.Hangup();
            // Hangup is checked on both sides: the phone lists no calls and the server holds none.
            await Until(() => phone.Calls.Length == 0 && _server.Calls.Count == 0, "hung up");

            // incoming: offered, answered, held; a second call; the two joined (consult transfer)
            _server.IncomingCall("+31698765432", "31201001");
            await Until(() => phone.Calls.Any(c => c.CallState == CallState.InboundAlerting), "offered");
            var offered = phone.Calls.Single();
            Assert.Equal("+31698765432", offered.CallerContact.Tel);
            await offered.Answer();
            await Until(() => offered.CallState == CallState.Answered, "answered incoming");
            await offered.Hold();
            var second = await phone.MakeCall((PreparedNumber)"+31611111111");
            await Until(() => _server.Calls.Last().Legs.All(l => l.State == "ringing"), "second rings");
            _server.RemoteAnswer("+31611111111");
            await Until(() => second.CallState == CallState.Answered && offered.CallState == CallState.OnHold, "consulting");
            // Joining the held incoming call to the answered consult call removes both from the
            // phone, while the server keeps one call with both outside numbers as legs.
            await phone.TransferComplete(offered, second);
            await Until(() => phone.Calls.Length == 0, "joined");
            // joining them again waits for the server, which refuses calls it no longer has
            var log = new IXRIRIX.Common.Logging.ListLoggerTarget();
            IXRIRIX.Common.Logging.Logger.Targets.Add(log);
            await phone.TransferComplete(offered, second);
            IXRIRIX.Common.Logging.Logger.Targets.Remove(log);
            Assert.Contains(log.Entries, e => e.Exception?.Message.StartsWith("No such call") == true);
            // The joined call is the server's only call, with the two outside numbers as its legs
            // in this order.
            Assert.Equal(new[] { "+31698765432", "+31611111111" }, _server.Calls.Single().Legs.Select(l => l.Number));
            // Ending the joined call leaves the next incoming call as the only one on the phone
            // and on the server.
            _server.RemoteHangup("+31698765432");

            // blind transfer to Cleo's extension: the call leaves this phone and rings Cleo
            _server.IncomingCall("+31622222222", "101");
            await Until(() => phone.Calls.Length == 1, "offered again");
            await phone.Answer(phone.Calls.Single());
            await Until(() => phone.Calls.Single().CallState == CallState.Answered, "answered again");
            await phone.Calls.Single().TransferBlind((PreparedNumber)"103");
            await Until(() => phone.Calls.Length == 0, "transferred");
            // After the blind transfer to 103, the party with id 31201003 rings on the server's
            // only remaining call.
            Assert.Equal("ringing", _server.Calls.Single().Legs.Single(l => l.Party?.Id == "31201003").State);

            var history = await device.CallHistoryFeature().FetchCallHistory();
            // There is one entry per call this test handled: two dialled and two offered.
            Assert.Equal(4, history.Length);
            var first = history.Single(h => h.CalledContact.Tel == "+31612345678");
            Assert.Equal(CallDirection.Outgoing, first.Direction);
            Assert.True(first.IsAnswered);
            Assert.InRange(first.StartTimeUtc, started, DateTime.UtcNow); // the server gives its times in its own zone
            Assert.Equal(CallDirection.Incoming, history.Single(h => h.CallerContact.Tel == "+31698765432").Direction);
        }

        [Fact]
        public async Task PeersAreTheExtensionsOfTheEnvironment()
        {
            var peers = await (await Login()).PeerFeature().FetchPeers();
            // Peer ids are the extension usernames joined to the SIP proxy domain from the
            // branding, in the server's order.
            Assert.Equal(new[] { "31201001@sip.veldedor.test", "31201002@sip.veldedor.test", "31201003@sip.veldedor.test" }, peers.Select(p => p.Id));
            var cleo = peers[2];
            Assert.Equal("103", cleo.Contact.Tel);
            Assert.Equal("Cleo Dijk", cleo.Contact.DisplayName);
            Assert.Equal("cleo@veldedor.test", cleo.EmailAddress);
        }

        /// <summary>
        /// Shared sign-in as the first test user with the right password; it returns only once the
        /// session's single device is ready.
        /// </summary>
        private async Task<IDevice> Login()
        {
            await _session.Login(new LoginCredentials { Server = _url, Username = "31201001", Password = "secret1" }, "VeldeDorProvider");
            var device = _session.DeviceHub.Devices.Single();
            await Until(() => device.IsReady, "device ready");
            return device;
        }
    }
}
