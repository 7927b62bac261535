using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Device.UcOne;
using Device.Xsi;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Preferences;
using StubServers.Xsi;
using UC.Domain;
using Xunit;

namespace Integrator.Tests.Devices
{
    /// <summary>
    /// BroadWorks XSI through the session as the client wires it: UcOneProvider with HttpXsiDevice (Xsi-Actions and
    /// the Xsi-Events channel over HTTP) and CtiXsiProvider with CtiXsiDevice (the CTI interface over TCP), against
    /// the XSI stand-ins on 127.0.0.1 sharing one phone system.
    /// </summary>
    [Collection("CommonStatics")]
    public class XsiTests : IDisposable
    {
        private const string Alice = "alice@xsi.test";
        private readonly XsiPbx _pbx = XsiHttpServer.Demo();
        private readonly XsiHttpServer _http;
        private readonly XsiCtiServer _cti;

        public XsiTests()
        {
            Branding.Load(ApplicationInfoBranding.LoadFromString("GeneralCallCenterEnabledBoolean=true\n"));
            if (Preferences.Default == null)
                Preferences.Initialize(new JsonFilePreferences(new FileName(Path.GetTempFileName())));
            if (IXRIRIX.Common.Platform.Platform.Current == null)
                IXRIRIX.Common.Platform.Platform.Initialize(IXRIRIX.Common.Windows.Platform.WindowsPlatform.Default);
            _http = new XsiHttpServer(_pbx);
            _http.Start(0);
            // Frequent keepalives: on Mono a cancelled socket read of the CTI client only ends with the next data.
            _cti = new XsiCtiServer(_pbx) { KeepAliveInterval = TimeSpan.FromSeconds(1) };
            _cti.Start(0);
        }

        public void Dispose()
        {
            _http.Dispose();
            _cti.Dispose();
        }

        private LoginCredentials Credentials(string transport, string user, string password) => new LoginCredentials
        {
            Server = transport == "http" ? _http.ActionsUrl : _cti.ServerUrl,
            Username = user,
            Password = password
        };

        private static XsiProvider Provider(string transport) => transport == "http" ? new UcOneProvider() : (XsiProvider)new CtiXsiProvider();

        /// <summary>Logs in and waits until the device is connected and its own calls are subscribed.</summary>
        private async Task<(UcSession Session, XsiDevice Device)> Login(string transport, string user = Alice, string password = "alice-pass")
        {
            var provider = Provider(transport);
            var session = new UcSession(new IProvider[] { provider });
            await session.Login(Credentials(transport, user, password), provider.Id);
            var device = session.DeviceHub.Devices.OfType<XsiDevice>().Single();
            await Until(() => device.IsReady && _pbx.Subscriptions.Any(s => s.TargetId == user && s.Package == "Advanced Call"));
            await Task.Delay(500);
            return (session, device);
        }

        private static async Task Until(Func<bool> condition, int timeoutMs = 8000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("Condition not met in time");
                await Task.Delay(50);
            }
        }

        private static UC.Domain.Models.MergedCallModel Merged(UcSession s, Func<UC.Domain.Models.MergedCallModel, bool> match) =>
            s.MergedCallHub.MergedCalls.FirstOrDefault(match);

        private PbxCall PbxCallOf(string user) => _pbx.Calls.LastOrDefault(c => c.Owner == user && c.State != "Released");

        [Theory]
        [InlineData("http")]
        [InlineData("cti")]
        public async Task Calls_MakeAnswerHoldDtmfBlindTransferHangup(string transport)
        {
            var (session, _) = await Login(transport);
            var ep = session.DeviceHub.PreferredDialingEndpointOrDefault;

            // Make a call to a colleague: it is outgoing in the merged calls and, while it rings at bob, names him with
            // the owner as its caller (the stand-in sends its event before the answer to the dial); hang up ends both.
            await session.MergedCallHub.MakeCall((PreparedNumber)"1002", ep);
            await Until(() => Merged(session, m => m.Direction == CallDirection.Outgoing) is var m && m?.OtherParty?.DisplayName == "Bob Baker"
                && m.CallerContact?.Tel == "1001" && PbxCallOf("bob@xsi.test")?.State == "Alerting");
            await Merged(session, m => m.Direction == CallDirection.Outgoing).MainCall.Hangup();
            await Until(() => session.MergedCallHub.MergedCalls.Length == 0 && PbxCallOf("bob@xsi.test") == null);

            // An outside number reaches the phone system with its plus sign.
            await session.MergedCallHub.MakeCall((PreparedNumber)"+15557770001", ep);
            await Until(() => PbxCallOf(Alice) != null && Merged(session, m => true) != null);
            Assert.Equal("+15557770001", PbxCallOf(Alice).RemoteNumber);
            await Merged(session, m => true).MainCall.Hangup();
            await Until(() => session.MergedCallHub.MergedCalls.Length == 0 && PbxCallOf(Alice) == null);

            // An offered call rings with Answer; answer, hold, unhold and DTMF change it on both sides.
            _pbx.OfferCall(Alice, "+15557770000", "Outside Callér");
            await Until(() => Merged(session, m => m.SimpleCallState == SimpleCallState.Ringing) != null);
            var call = Merged(session, m => true).MainCall;
            Assert.True(call.Actions.HasFlag(CallAction.Answer));
            Assert.Equal("Outside Callér", call.OtherParty.DisplayName);
            await call.Answer(ep);
            await Until(() => call.SimpleCallState == SimpleCallState.Talking);
            await call.Hold();
            await Until(() => call.SimpleCallState == SimpleCallState.Held && PbxCallOf(Alice).State == "Held");
            await call.Unhold();
            await Until(() => call.SimpleCallState == SimpleCallState.Talking && PbxCallOf(Alice).State == "Active");
            await call.SendDigits("12#");
            Assert.Contains("12#", PbxCallOf(Alice).Digits);

            // Blind transfer hands the caller to carol and the call leaves alice.
            await call.TransferBlind((PreparedNumber)"1003", ep);
            await Until(() => session.MergedCallHub.MergedCalls.Length == 0 && PbxCallOf("carol@xsi.test")?.State == "Alerting");
            Assert.Equal("+15557770000", PbxCallOf("carol@xsi.test").RemoteNumber);
            await session.Logout();
        }

        [Theory]
        [InlineData("http")]
        [InlineData("cti")]
        public async Task Calls_ConsultTransferAndConference(string transport)
        {
            var (session, _) = await Login(transport);
            var ep = session.DeviceHub.PreferredDialingEndpointOrDefault;

            async Task<Call> HeldIncoming()
            {
                var offered = _pbx.OfferCall(Alice, "+15557770001", "First Caller");
                await Until(() => session.DeviceHub.TelephonyFeature().Calls.Any(c => c.HostId == offered.Id));
                var c1 = session.DeviceHub.TelephonyFeature().Calls.Single(c => c.HostId == offered.Id);
                await c1.Answer(ep);
                await Until(() => c1.SimpleCallState == SimpleCallState.Talking);
                await c1.Hold();
                await Until(() => c1.SimpleCallState == SimpleCallState.Held);
                return c1;
            }

            // Consult transfer: the held caller is joined to the consulted colleague; both calls leave alice.
            var held = await HeldIncoming();
            var consult = (await session.MergedCallHub.MakeCall((PreparedNumber)"1002", ep)).MainCall;
            var bobsCall = PbxCallOf("bob@xsi.test");
            _pbx.Talk(_pbx.FindUser("bob@xsi.test"), bobsCall.Id);
            await Until(() => consult.SimpleCallState == SimpleCallState.Talking);
            Assert.True(held.Actions.HasFlag(CallAction.TransferComplete));
            await session.DeviceHub.TelephonyFeature().TransferComplete(held, consult);
            await Until(() => session.MergedCallHub.MergedCalls.Length == 0);
            Assert.Equal("+15557770001", bobsCall.RemoteNumber);
            _pbx.Release(_pbx.FindUser("bob@xsi.test"), bobsCall.Id);

            // Conference: a held call and a second talking call become one conference; hanging up ends it.
            held = await HeldIncoming();
            var second = (await session.MergedCallHub.MakeCall((PreparedNumber)"+15558880000", ep)).MainCall;
            _pbx.RemoteAnswer(second.HostId);
            await Until(() => second.SimpleCallState == SimpleCallState.Talking);
            await session.DeviceHub.TelephonyFeature().Conference(held, second);
            await Until(() => held.CallState == CallState.Conference && second.CallState == CallState.Conference);
            await second.Hangup();
            await Until(() => session.MergedCallHub.MergedCalls.Length == 0 && _pbx.Calls.All(c => c.State == "Released"));
            await session.Logout();
        }

        [Fact]
        public async Task ColleagueHookState_CallHistory_Settings()
        {
            var (session, device) = await Login("http");

            // A colleague from the directory is monitored: a call ringing at bob shows as his hook state.
            var peers = device.PeerFeature();
            var bob = (await peers.FetchPeers()).Single(p => p.Id == "bob@xsi.test");
            Assert.Equal("Bob Baker", bob.Contact.DisplayName);
            Assert.Equal(new[] { "carol@xsi.test" }, (await peers.SearchPeers(new SearchParameters { Query = "03", Count = 50 })).Select(p => p.Id));
            var monitored = await peers.MonitorPeer(bob);
            HookState Hook() => monitored.Info.GetAs("HookState", out HookState h) ? h : HookState.Unknown;
            await Until(() => Hook() == HookState.Idle);
            var ringing = _pbx.OfferCall("bob@xsi.test", "+15557770002", "Caller");
            await Until(() => Hook() == HookState.Ringing);
            _pbx.Release(_pbx.FindUser("bob@xsi.test"), ringing.Id);
            await Until(() => Hook() == HookState.OnHook);
            // Unmonitoring deletes the colleague's subscriptions on the server.
            await peers.UnmonitorPeer(bob);
            Assert.DoesNotContain(_pbx.Subscriptions, s => s.TargetId == "bob@xsi.test");

            // Call history: a missed and a placed call.
            var missed = _pbx.OfferCall(Alice, "+15557770003", "Missed Caller");
            _pbx.Release(_pbx.FindUser(Alice), missed.Id);
            _pbx.Release(_pbx.FindUser(Alice), _pbx.Dial(_pbx.FindUser(Alice), "+15559990000").Id);
            var history = await device.CallHistoryFeature().FetchCallHistory();
            Assert.Equal(new[] { CallDirection.Missed, CallDirection.Outgoing }, history.Select(h => h.Direction).ToArray());
            Assert.Equal(new[] { false, true }, history.Select(h => h.IsAnswered));
            Assert.Equal("Missed Caller", history[0].CallerContact.DisplayName);
            Assert.Equal("+15559990000", history[1].CalledContact.Tel);

            // Do not disturb: read, switch on (the device hears it back), and forwarding needs a number.
            var settings = device.ProfileSettingsFeature();
            var dnd = (DoNotDisturbProfileSetting)await settings.FetchSetting(typeof(DoNotDisturbProfileSetting));
            Assert.False(dnd.Enabled);
            dnd.Enabled = true;
            await settings.UpdateSetting(dnd);
            await Until(() => device.TelephonyFeature().IsDnd);
            Assert.Equal("true", _pbx.FindUser(Alice).Services["DoNotDisturb"].Elements().First(e => e.Name.LocalName == "active").Value);

            var cfa = new CallForwardingAlwaysProfileSetting { Enabled = true };
            var error = await Assert.ThrowsAsync<UserFriendlyException>(() => settings.UpdateSetting(cfa));
            Assert.Contains("Required field's missing", error.Message);
            cfa.Destination = "+15551112222";
            await settings.UpdateSetting(cfa);
            var read = (CallForwardingAlwaysProfileSetting)await settings.FetchSetting(typeof(CallForwardingAlwaysProfileSetting));
            Assert.True(read.Enabled);
            Assert.Equal("+15551112222", read.Destination);
            await session.Logout();
        }

        /// <summary>The own availability reaches what the device can set: its do-not-disturb service.</summary>
        [Fact]
        public async Task Availability_SetsTheDoNotDisturbService()
        {
            var (session, device) = await Login("http");
            var peers = new UC.Domain.Managers.PeerHubManager(session);
            await peers.SetMyAvailability(new AvailabilityPair(Availability.DoNotDisturb));
            await Until(() => device.TelephonyFeature().IsDnd);
            await peers.SetMyAvailability(new AvailabilityPair(Availability.Available));
            await Until(() => !device.TelephonyFeature().IsDnd);
            await session.Logout();
        }

        [Theory]
        [InlineData("http")]
        [InlineData("cti")]
        public async Task CallCenter_JoinUnjoinAndAgentState(string transport)
        {
            var (session, device) = await Login(transport);
            var agent = device.AgentFeature();
            var cc = (await agent.FetchCallCenters()).Single();
            Assert.Equal("sales@xsi.test", cc.Id);
            Assert.Equal(new[] { "10", "20" }, cc.Outcomes.Select(o => o.Code));
            Assert.Equal(2, cc.OutgoingNumbers.Length);

            bool? joined = null;
            agent.CallCenterInfo += (s, e) =>
            {
                if (e.Info.GetAs("HasJoined", out bool j))
                    joined = j;
            };
            await agent.Join(cc);
            Assert.True(joined);
            Assert.True(_pbx.FindUser(Alice).Joined["sales@xsi.test"]);
            await agent.Unjoin(cc);
            Assert.False(joined);
            Assert.False(_pbx.FindUser(Alice).Joined["sales@xsi.test"]);

            // Unavailable with a break reason: the server keeps it and the agent state event brings it back.
            Assert.Equal(new[] { "100", "200" }, agent.BreakReasons.Select(b => b.Id));
            await agent.ChangeState(new AgentStatePair(IXRIRIX.Common.AgentState.Unavailable, "200"));
            await Until(() => agent.AgentState?.AgentState == IXRIRIX.Common.AgentState.Unavailable && agent.AgentState.BreakReasonId == "200");
            Assert.Equal("Unavailable", _pbx.FindUser(Alice).AgentState);

            // A call to the call centre is offered to its joined, Available agent as its call; the outcome set reaches the server.
            await agent.Join(cc);
            await agent.ChangeState(new AgentStatePair(IXRIRIX.Common.AgentState.Available));
            _pbx.Dial(_pbx.FindUser("bob@xsi.test"), "2000");
            await Until(() => Merged(session, m => m.AcdGroupId == cc.Id) != null);
            var call = Merged(session, m => true).MainCall;
            await session.DeviceHub.TelephonyFeature().SetOutcome(cc.Outcomes[0].Code, call);
            await Until(() => call.Outcome == "10");
            Assert.Equal("10", PbxCallOf(Alice).Disposition);
            await session.Logout();
        }

        [Theory]
        [InlineData("http")]
        [InlineData("cti")]
        public async Task Login_ProfilePoliciesDevices_And401EndsLogin(string transport)
        {
            var provider = Provider(transport);

            // carol's desk phone: its config.xml (behind the device's own credentials) gives a SIP profile.
            var carol = Credentials(transport, "carol@xsi.test", "carol-pass");
            var profiles = await provider.GetDeviceProfiles(carol);
            Assert.Equal("xsi", profiles[0].Id);
            var sip = profiles.Single(p => p.DeviceClass == DeviceClass.Sip);
            Assert.Equal(("carol-sip", "carol-sip-pass", "127.0.0.1", 5060), (sip.Username, sip.Password, sip.Server, sip.Port.Value));
            var policies = await provider.GetPolicies(carol);
            Assert.True(policies.Single(p => p.PolicyFeature == ControlledFeature.CallCenterSupervisor).IsActive);
            Assert.Equal("Carol Cooper", (await provider.GetUserProfile(carol)).Name);

            // A changed password: the old one is refused with 401, which ends the login at once with its message.
            var alice = Credentials(transport, Alice, "alice-pass");
            await provider.ChangePassword(alice, "alice-pass", "alice-new");
            var session = new UcSession(new IProvider[] { provider });
            var started = DateTime.UtcNow;
            var failure = await Assert.ThrowsAsync<AuthoritiveFailureException>(() => session.Login(alice, provider.Id));
            Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(10));
            Assert.Contains(transport == "http" ? "AuthFailure" : "Unauthorized", failure.Message);
            Assert.False(session.IsLoggedIn);
            await session.Login(Credentials(transport, Alice, "alice-new"), provider.Id);
            Assert.True(session.IsLoggedIn);

            // Changed again while connected: the next request's 401 stops the device instead of it retrying.
            var device = session.DeviceHub.Devices.OfType<XsiDevice>().Single();
            await Until(() => device.IsReady);
            _pbx.FindUser(Alice).Password = "changed-elsewhere";
            await Assert.ThrowsAnyAsync<Exception>(() => device.CallHistoryFeature().FetchCallHistory());
            await Until(() => !device.IsReady);
            await session.Logout();
        }
    }
}
