using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Device.Webex;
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
using StubServers.Webex;
using UC.Domain;
using Xunit;

namespace Integrator.Tests.Devices
{
    /// <summary>Webex (033) through UcSession and WebexProvider against the Webex stand-in.</summary>
    [Collection("CommonStatics")]
    public class WebexTests : IDisposable
    {
        /// <summary>
        /// The tests answer the far end themselves with RemoteAnswer, and only after they have seen
        /// its legs alerting.
        /// </summary>
        private readonly WebexServer _server = new WebexServer { RemoteAnswerMs = -1 };
        /// <summary>
        /// Each test instance gets its own preferences file, so a token stored by one test is never
        /// read by another. Dispose deletes it.
        /// </summary>
        private readonly string _prefs = Path.Combine(Path.GetTempPath(), "webex-prefs-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly UcSession _session;

        public WebexTests()
        {
            // Start(0) returns the port the server listens on, and every URL below is built on it.
            var url = "http://127.0.0.1:" + _server.Start(0);
            // The redirect URL is never contacted, because FormUser reads the redirect's Location
            // header instead of following it. A 1-second peer monitor interval lets presence
            // changes show well inside Until's 10-second window.
            Branding.Load(ApplicationInfoBranding.LoadFromString(
                $"WebexApiUrlString={url}\nOAuthAuthorizeUrlString={url}/oauth/authorize\nOAuthTokenUrlString={url}/oauth/token\n" +
                "OAuthRedirectUrlString=http://127.0.0.1:9/signed-in\nOAuthClientIdString=integrator\nWebexPeerMonitorIntervalSecondsInteger=1"));
            // Branding, Preferences and OAuthProvider are process-wide. The CommonStatics
            // collection keeps other test classes that set them from running at the same time.
            Preferences.Initialize(new JsonFilePreferences(new FileName(_prefs)));
            _session = new UcSession(new IProvider[] { new WebexProvider() });
        }

        public void Dispose()
        {
            // Logout runs while the server is still up, so it can reach it. The wait is bounded so
            // a hung logout cannot stall teardown.
            _session.Logout().Wait(10000);
            _server.Dispose();
            File.Delete(_prefs);
        }

        [Fact]
        public async Task SignInThroughTheFormLoadsTheDevice()
        {
            // the user mistypes the password at the sign-in page and gives up
            OAuthProvider.Initialize(new FormUser("alice@webex.test", "wrong"));
            // FormUser returns null for a refused password, and the session reports this as a
            // UserFriendlyException. It stays logged out, so the next attempt starts clean.
            var e = await Assert.ThrowsAsync<UserFriendlyException>(() => _session.Login(new LoginCredentials(), "WebexProvider"));
            Assert.Equal("Failed to perform login", e.Message);
            Assert.False(_session.IsLoggedIn);

            // Initialize replaces the form user for the next attempt only. The session itself is
            // reused.
            OAuthProvider.Initialize(new FormUser("alice@webex.test", "alice-pw"));
            await _session.Login(new LoginCredentials(), "WebexProvider");
            Assert.Equal("alice@webex.test", _session.Credentials.Username);
            Assert.EndsWith("/com.broadsoft.xsi-actions", _session.Credentials.Server);
            Assert.Equal("+15550100001", _session.UserProfile.ExternalTel);
            var device = _session.DeviceHub.Devices.Single();
            Assert.IsType<WebexDevice>(device);
            // The device becomes ready some time after Login returns, so it is polled for.
            await Until(() => device.IsReady, "device ready");
            // the token is kept for the next start
            Assert.StartsWith("wx-", Preferences.Default.GetString("Login.AccessToken", "Webex"));
        }

        [Fact]
        public async Task CallsProgressAndAreControlled()
        {
            // The stored-token path skips the sign-in form entirely.
            var phone = (await LoginWithStoredToken()).TelephonyFeature();

            // outgoing: dialing while the far end rings, talking once it answers; hold, resume, DTMF, hang up
            var call = await phone.MakeCall((PreparedNumber)"+15557770001");
            Assert.Equal(CallState.Dialing, call.CallState);
            await Until(() => _server.Calls.Single().Legs.All(l => l.State == "alerting"), "far end rings");
            _server.RemoteAnswer("+15557770001");
            await Until(() => call.CallState == CallState.Talking, "talking");
            await call.Hold();
            await Until(() => call.CallState == CallState.OnHold, "held");
            await call.Unhold();
            await Until(() => call.CallState == CallState.Talking, "resumed");
            await call.SendDigits("12#");
            Assert.Equal("12#", _server.Calls.Single().Dtmf);
            await call.Hangup();
            // Both sides must drop the call, so the next part starts with an empty server.
            await Until(() => phone.Calls.Length == 0 && _server.Calls.Count == 0, "hung up");

            // incoming: offered, answered, held; a consult call to a second party; both joined
            _server.IncomingCall("+15558880002", "2001");
            await Until(() => phone.Calls.Any(c => c.CallState == CallState.RingingInbound), "offered");
            var offered = phone.Calls.Single();
            Assert.Equal(CallDirection.Incoming, offered.Direction);
            Assert.Equal("+15558880002", offered.CallerContact.Tel);
            await offered.Answer();
            await Until(() => offered.CallState == CallState.Talking, "answered");
            await offered.Hold();
            var consult = await phone.MakeCall((PreparedNumber)"+15557770003");
            // The held incoming call is still on the server, so the consult call is the last one
            // in the list.
            await Until(() => _server.Calls.Last().Legs.All(l => l.State == "alerting"), "consulted party rings");
            _server.RemoteAnswer("+15557770003");
            await Until(() => consult.CallState == CallState.Talking && offered.CallState == CallState.OnHold, "consulting");
            await phone.TransferComplete(offered, consult);
            await Until(() => phone.Calls.Length == 0, "transferred");
            // The transfer leaves one server call joining the two far parties, in
            // caller-then-consulted order.
            Assert.Equal(new[] { "+15558880002", "+15557770003" }, _server.Calls.Single().Legs.Select(l => l.Number));
            // Ends the transferred call, so the diverted call below is the server's only one.
            _server.RemoteHangup("+15558880002");

            // blind transfer of a ringing call (divert) to Bob's extension; a call that stops ringing is missed
            _server.IncomingCall("+15558880004", "2001");
            await Until(() => phone.Calls.Length == 1, "offered again");
            await phone.Calls.Single().TransferBlind((PreparedNumber)"2002");
            await Until(() => phone.Calls.Length == 0, "diverted");
            // Extension 2002 belongs to person p-bob, whose leg is added last by the divert.
            Assert.Equal("p-bob", _server.Calls.Single().Legs.Last().Person.Id);
            _server.RemoteHangup("+15558880004");
            _server.IncomingCall("+15558880005", "2001");
            await Until(() => phone.Calls.Length == 1, "offered a third time");
            // Hanging up before anyone answers makes this a missed call.
            _server.RemoteHangup("+15558880005");

            // The history is newest first. The diverted (+15558880004) and missed (+15558880005)
            // calls are unanswered; the other three were answered. history[4] is the very first
            // outgoing call.
            var history = await _session.DeviceHub.Devices.Single().CallHistoryFeature().FetchCallHistory();
            Assert.Equal(new[] { "+15558880005", "+15558880004", "+15557770003", "+15558880002", "+15557770001" },
                history.Select(h => h.Direction == CallDirection.Outgoing ? h.CalledContact.Tel : h.CallerContact.Tel));
            Assert.Equal(new[] { false, false, true, true, true }, history.Select(h => h.IsAnswered));
            Assert.Equal(CallDirection.Outgoing, history[4].Direction);
        }

        [Fact]
        public async Task PeersPresenceAndProfiles()
        {
            var device = await LoginWithStoredToken();
            var peers = device.PeerFeature();
            // Fetching all peers is over the maximum size. The exception is matched by type name,
            // and ThrowsAnyAsync also accepts derived types.
            Assert.Equal("MaximumPeerFetchSizeExceededException", (await Assert.ThrowsAnyAsync<Exception>(() => peers.FetchPeers())).GetType().Name);

            var bob = (await peers.SearchPeers(new SearchParameters { Names = new[] { "Bob" } })).Single();
            // Peer ids are "webex-id:" followed by the person id.
            Assert.Equal("webex-id:p-bob", bob.Id);
            Assert.Equal("+15550100002", bob.Contact.Tel);
            var monitored = await peers.MonitorPeer(bob);
            // Bob starts in a meeting. A status changed on the server shows up through the
            // 1-second monitor polling.
            await Until(() => Availability(monitored) == IXRIRIX.Common.Availability.InAMeeting, "Bob in a meeting");
            _server.People.Single(p => p.Id == "p-bob").Status = "call";
            await Until(() => Availability(monitored) == IXRIRIX.Common.Availability.InACall, "Bob in a call");

            var profile = await peers.FetchPeerProfile(bob);
            Assert.Equal("Bob Baker", profile.Fullname);
            // The server's photo bytes are the ASCII text "PNG:" plus the person id.
            Assert.Equal("PNG:p-bob", System.Text.Encoding.ASCII.GetString(profile.Photo.Buffer));
            // An empty Names array makes the search go by email alone.
            var carol = (await peers.SearchPeers(new SearchParameters { EmailAddress = "carol@webex.test", Names = new string[0] })).Single();
            Assert.Null((await peers.FetchPeerProfile(carol)).Photo);
            Assert.Equal(IXRIRIX.Common.Availability.Available, (await peers.FetchMyAvailability()).Availability);
        }

        /// <summary>
        /// Returns null until the monitor has filled in "Availability", so Until keeps polling
        /// rather than failing.
        /// </summary>
        private static IXRIRIX.Common.Availability? Availability(MonitoredPeer peer) =>
            peer.Info.GetAs<AvailabilityPair>("Availability", out var a) ? a.Availability : (IXRIRIX.Common.Availability?)null;

        private async Task<IDevice> LoginWithStoredToken()
        {
            // A token issued by the server, stored where an auto login looks for it, lets the
            // login skip the form.
            Preferences.Default.SetString("Login.AccessToken", _server.IssueToken("alice@webex.test"), "Webex");
            await _session.Login(new LoginCredentials(), "WebexProvider", auto: true);
            var device = _session.DeviceHub.Devices.Single();
            await Until(() => device.IsReady, "device ready");
            return device;
        }

        /// <summary>
        /// Polls every 50 ms. The condition is checked once more after the deadline, so a success
        /// at the last moment still passes.
        /// </summary>
        internal static async Task Until(Func<bool> condition, string what, int ms = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(ms);
            while (!condition() && DateTime.UtcNow < end)
                await Task.Delay(50);
            Assert.True(condition(), "timed out waiting for: " + what);
        }
    }

    /// <summary>
    /// Plays the user at the OAuth sign-in form: enters the credentials on the stand-in's sign-in
    /// page and follows its redirect, or gives up (null) when they are refused.
    /// </summary>
    internal class FormUser : OAuthProvider
    {
        private readonly string _user;
        private readonly string _password;

        public FormUser(string user, string password)
        {
            _user = user;
            _password = password;
        }

        public override async Task<OAuthResult> PerformOAuthWithForm(OAuthParams p)
        {
            // Without auto-redirect the 302 to the redirect URL is read here, not followed to a
            // port that has no listener.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var page = new Uri(BuildAuthorizeUri(p, "state-1"));
                Assert.Contains("<form", await http.GetStringAsync(page));
                // redirect_uri and state are posted back exactly as the authorize URI carries
                // them.
                var q = HttpUtility.ParseQueryString(page.Query);
                var r = await http.PostAsync(p.AuthorizeUri, new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    ["username"] = _user, ["password"] = _password, ["redirect_uri"] = q["redirect_uri"], ["state"] = q["state"],
                }));
                // Any answer other than a redirect means the credentials were refused. Returning
                // null makes the login fail.
                if (r.StatusCode != HttpStatusCode.Redirect && r.StatusCode != HttpStatusCode.Found)
                    return null;
                var back = HttpUtility.ParseQueryString(r.Headers.Location.Query);
                // The state sent with the authorize request must come back unchanged.
                Assert.Equal("state-1", back["state"]);
                return await ExchangeCode(p, back["code"]);
            }
        }
    }
}
