using System;
using System.Linq;
using System.Threading.Tasks;
using Device.UcServer;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using StubServers.UcServer;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Devices
{
    /// <summary>The UcServer phone system (026) through UcServerProvider and UcSession, against its stand-in.</summary>
    public class UcServerTests : IDisposable
    {
        /// <summary>
        /// External calls are answered after 300 ms, so Ringback can be seen before Talking.
        /// </summary>
        private readonly UcServerStub _server = new UcServerStub { ExternalAnswerDelayMs = 300 };
        private readonly int _port;
        private readonly UcSession _session = new UcSession(new IProvider[] { new UcServerProvider() });
        private readonly MergedCallHubManager _calls;

        public UcServerTests()
        {
            // The calls are tried behind the licence check, which the stand-in (granting no licence) fails.
            Branding.Load(ApplicationInfoBranding.LoadFromString("BehaviorCheckLicenseBoolean=False"));
            _port = _server.Start(0);
            // Built over the session, so calls made here show in its MergedCallHub.
            _calls = new MergedCallHubManager(_session);
        }

        public void Dispose()
        {
            // Waits at most 5 s, so the server is still disposed if logout hangs.
            _session.Logout().Wait(5000);
            _server.Dispose();
        }

        private async Task Login(string user = "alice", string password = "alice123")
        {
            await _session.Login(new LoginCredentials { Server = "127.0.0.1:" + _port, Username = user, Password = password }, UcServerProvider.ProviderId);
            // All devices, since alice has two: primary and mobile.
            await Until(() => _session.DeviceHub.Devices.All(d => d.IsReady), "devices ready");
        }

        /// <summary>
        /// Null when there is no call. Throws when there is more than one, so it is only used while
        /// one call is up.
        /// </summary>
        private MergedCallModel Call => _session.MergedCallHub.MergedCalls.SingleOrDefault();

        [Fact]
        public async Task MakeCall_RingsThenTalks_AndHangsUp()
        {
            await Login();
            Assert.Equal(new[] { "primary", "mobile" }, _session.AvailableDevices.Select(d => d.Id));
            Assert.Equal("201", _session.DeviceHub.OwnerContactInt.Tel);

            var made = await _calls.MakeCall((PreparedNumber)"0612345678");
            Assert.Equal(CallDirection.Outgoing, made.Direction);
            // Ringback must come before Talking; the answer delay above keeps it visible.
            await Until(() => Call?.CallState == CallState.Ringback, "ringback");
            await Until(() => Call?.CallState == CallState.Talking, "talking");
            Assert.Equal("0612345678", Call.CalledContact.Tel);
            Assert.Equal(HookState.OffHook, _session.DeviceHub.TelephonyFeature().HookState);

            await _calls.Hangup(Call);
            await Until(() => Call == null, "call gone");
            await Until(() => _session.DeviceHub.TelephonyFeature().HookState == HookState.OnHook, "on hook");
        }

        [Fact]
        public async Task OfferedCall_IsAnswered_Held_Unheld_AndKeptInHistory()
        {
            await Login();
            _server.OfferCall("+31201234567", "201", "Dave Outside");
            await Until(() => Call?.SimpleCallState == SimpleCallState.Ringing, "ringing");
            Assert.Equal("Dave Outside", Call.CallerContact.DisplayName);
            Assert.True(Call.Actions.HasFlag(CallAction.Answer));

            await _calls.Answer(Call);
            await Until(() => Call?.CallState == CallState.Talking, "talking");
            await _calls.Hold(Call);
            await Until(() => Call?.IsHeld == true, "held");
            Assert.Equal(HookState.Held, _session.DeviceHub.TelephonyFeature().HookState);
            await _calls.Unhold(Call);
            await Until(() => Call?.CallState == CallState.Talking, "talking again");
            await _calls.SendDigits(Call, "12#");
            // SendDigits has returned, so the digits are already recorded. Exactly one entry is
            // expected.
            Assert.Equal("12#", _server.SentDigits.Values.Single());

            await _calls.Hangup(Call);
            await Until(() => Call == null, "call gone");
            var history = new CallHistoryManager(_session);
            await history.Refresh();
            var item = history.CallHistory.First();
            Assert.Equal(CallDirection.Incoming, item.Direction);
            Assert.Equal("+31201234567", item.CallerContact.Tel);
            Assert.True(item.IsAnswered);
            Assert.True(item.IsExternal);
        }

        [Fact]
        public async Task UnansweredCall_IsMissed()
        {
            await Login();
            _server.OfferCall("+31209999999", "201");
            await Until(() => Call != null, "ringing");
            // The caller is hung up before the call is answered, so it is recorded as missed.
            _server.HangupAt("201");
            await Until(() => Call == null, "call gone");
            var history = new CallHistoryManager(_session);
            await history.Refresh();
            Assert.Equal("+31209999999", history.MissedCalls.Single().CallerContact.Tel);
        }

        [Fact]
        public async Task ConsultTransfer_PutsCallerThroughToColleague_WhoseHookStateChanges()
        {
            await Login();
            var peers = _session.DeviceHub.PrimaryDevice.PeerFeature();
            var bob = (await peers.FetchPeers()).Single(p => p.Contact.DisplayName == "Bob Baker");
            // FetchPeers is asked again to show the meeting room is left out.
            Assert.DoesNotContain(await peers.FetchPeers(), p => p.Contact.DisplayName == "Meeting room");
            var monitored = await peers.MonitorPeer(bob);
            await Until(() => monitored.Info["HookState"] is HookState.OnHook, "Bob on hook");

            _server.OfferCall("+31201234567", "201", "Dave Outside");
            await Until(() => Call?.SimpleCallState == SimpleCallState.Ringing, "ringing");
            await _calls.Answer(Call);
            await Until(() => Call?.CallState == CallState.Talking, "talking");

            // The first call is held and 202 is dialled, which gives two calls.
            await _calls.TransferConsult(Call, "202");
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 2, "consult call");
            await Until(() => monitored.Info["HookState"] is HookState.Ringing, "Bob ringing");
            _server.AnswerAt("202");
            // The consult is the only call not held.
            var consult = _session.MergedCallHub.MergedCalls.Single(c => !c.IsHeld);
            await Until(() => consult.CallState == CallState.Talking, "Bob talking");

            // Completed from the consult call alone; the held call is found from it.
            await _calls.TransferComplete(consult);
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 0, "both calls gone");
            // Completing the transfer leaves Bob connected to Dave, not on hook.
            await Until(() => monitored.Info["HookState"] is HookState.OffHook, "Bob still on the call");
            await Until(() => (monitored.Info["OtherParty"] as Contact)?.DisplayName == "Dave Outside", "Bob talks to Dave");
        }

        [Fact]
        public async Task Login_FillsProfileFromServer_WrongPasswordFails_NoLicenceIsRefused()
        {
            await Login("bob", "bob123");
            // Bob has no DDI of his own: it is made from his desk phone's area.
            Assert.Equal("+3120", _session.UserProfile.ExternalTel);
            Assert.Single(_session.AvailableDevices);
            await _session.Logout();

            // A new session for the rejected login, apart from the one the test logs out of.
            var session = new UcSession(new IProvider[] { new UcServerProvider() });
            var e = await Assert.ThrowsAsync<AuthoritiveFailureException>(() => session.Login(
                new LoginCredentials { Server = "127.0.0.1:" + _port, Username = "alice", Password = "wrong" }, UcServerProvider.ProviderId));
            Assert.Equal(AuthoritiveFailureException.FailureType.Invalid, e.Failure);
            Assert.Equal("InvalidUser", e.InnerException.Message);
            Assert.False(session.IsLoggedIn);

            // the licence service grants no licence tier: with the client's licence check on, the login is refused
            Integrator.Tests.Common.BrandingTests.LoadClientBranding();
            await Assert.ThrowsAsync<UserFriendlyException>(() => Login("bob", "bob123"));
            Assert.False(_session.IsLoggedIn);
            // A refused login loads no devices.
            Assert.Empty(_session.DeviceHub.Devices);
        }
    }
}
