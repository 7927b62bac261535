/*
 * Runs SipProvider and SipDevice through UcSession against an in-process SIP stub on a free port,
 * with four scripted far-end lines added in the constructor. Session() logs in as 201, waits until
 * the device hub is ready and the stub holds a registration, then pairs the session with a
 * MergedCallHubManager through which tests place, answer, hold and transfer calls. Assertions poll
 * both sides, the client's merged call and the stub line's state, with WaitFor. The tests that
 * handle calls log out in finally, so the stub sees the unregistration before Dispose stops it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Device.Sip;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Exceptions;
using StubServers.Sip;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;

namespace Integrator.Tests.Devices
{
    /// <summary>
    /// The SIP softphone as the client wires it: SipProvider logs in through the session and loads SipDevice, which
    /// registers with the SIP stand-in on 127.0.0.1 and places, takes and controls calls with its far-end lines.
    /// </summary>
    [Collection("CommonStatics")]
    public class SipTests : IDisposable
    {
        private readonly SipStubServer _server = new SipStubServer();
        private readonly int _port;

        public SipTests()
        {
            // no SRV lookup leaves the machine; the pickup code is the stand-in's
            Branding.Load(ApplicationInfoBranding.LoadFromString("GeneralDnsServerString=127.0.0.1\nSipPickupCodeString=*8"));
            // Port 0 binds any free port. Login builds the server address from the returned
            // number.
            _port = _server.Start(0);
            _server.AddLine("310", "Bob Far", 200);   // answers by itself
            _server.AddLine("311", "Carol Desk");     // the colleague: rings until answered or picked up
            _server.AddLine("312", "Dan Target");     // a transfer target
            // Busy is set so that calls to 313 are refused, which drives the failed-call case.
            _server.AddLine("313", "Eve Busy").Busy = true;
        }

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// The extension is the user name itself. The provider name must match SipProvider's.
        /// </summary>
        private Task Login(UcSession session, string user, string password) =>
            session.Login(new LoginCredentials { Server = "127.0.0.1:" + _port, Username = user, Password = password, Extension = user }, "SipProvider");

        /// <summary>Logs in through SipProvider as the program does and waits for the softphone to register.</summary>
        private async Task<(UcSession, MergedCallHubManager)> Session()
        {
            var session = new UcSession(new IProvider[] { new SipProvider() });
            await Login(session, "201", "secret");
            // Both sides must agree: the client's hub is ready and the stub has recorded the
            // registration.
            WaitFor(() => session.DeviceHub.IsReady && _server.Registration("201") != null, "registered");
            return (session, new MergedCallHubManager(session));
        }

        /// <summary>
        /// Polls every 25 ms, blocking the thread, and fails through Assert.True once 8 s pass. The
        /// condition is checked before the clock, so a condition that turns true right at the
        /// deadline still passes.
        /// </summary>
        private static void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.UtcNow.AddSeconds(8);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "timed out waiting: " + what);
                Thread.Sleep(25);
            }
        }

        /// <summary>
        /// Null when there is no call. SingleOrDefault throws if there is more than one, so these
        /// tests expect at most one merged call at a time.
        /// </summary>
        private static MergedCallModel Only(UcSession s) => s.MergedCallHub.MergedCalls.SingleOrDefault();

        [Fact]
        public async Task Login_registers_and_a_wrong_password_fails()
        {
            var bad = new UcSession(new IProvider[] { new SipProvider() });
            // A rejected registration surfaces as UserFriendlyException carrying the SIP 403
            // status, and leaves no session login and no registration at the stub.
            var error = await Assert.ThrowsAsync<UserFriendlyException>(() => Login(bad, "201", "wrong"));
            Assert.Contains("403", error.Message);
            Assert.False(bad.IsLoggedIn);
            Assert.Null(_server.Registration("201"));

            var (session, _) = await Session();
            // Registered with no calls, the hook state is OnHook.
            Assert.Equal(HookState.OnHook, session.DeviceHub.TelephonyFeature().HookState);
            await session.Logout();
            // Logout must remove the registration at the stub.
            WaitFor(() => _server.Registration("201") == null, "unregistered");
        }

        [Fact]
        public async Task Outgoing_call_answered_held_dtmf_and_blind_transferred()
        {
            var (session, calls) = await Session();
            try
            {
                var far = _server.Line("310");
                await calls.MakeCall((PreparedNumber)"310");
                // The ?. covers the time before the call appears.
                WaitFor(() => Only(session)?.SimpleCallState == SimpleCallState.Talking && far.State == "confirmed", "answered");
                Assert.Equal("Bob Far", Only(session).OtherParty.DisplayName);

                // The stack reports a connection twice (answered, then connected), each setting the call talking; a
                // user's hold comes after both, not between them.
                await Task.Delay(1000);
                await calls.Hold(Only(session));
                WaitFor(() => far.IsHeld && Only(session).IsHeld, "held");
                await calls.Unhold(Only(session));
                WaitFor(() => !far.IsHeld && Only(session).SimpleCallState == SimpleCallState.Talking, "unheld");

                await calls.SendDigits(Only(session), "12#");
                WaitFor(() => far.Digits == "12#", "digits");

                await calls.TransferBlind(Only(session), "312");
                // The transfer is checked three ways: the far end was sent to 312, 312 is now
                // connected to 310, and the client's call is gone. far.Hangup then frees 310.
                WaitFor(() => far.TransferredTo == "312" && _server.Line("312").OtherParty == "310" && Only(session) == null, "transferred");
                far.Hangup();

                // a busy far end fails the call: it stays on screen as failed, then goes
                await calls.MakeCall((PreparedNumber)"313");
                // The refused call first shows as Ended and is removed later, so two waits follow
                // each other.
                WaitFor(() => Only(session)?.SimpleCallState == SimpleCallState.Ended, "busy");
                WaitFor(() => Only(session) == null, "failed call removed");
            }
            finally
            {
                await session.Logout();
            }
        }

        [Fact]
        public async Task Incoming_call_answered_and_hung_up()
        {
            var (session, calls) = await Session();
            try
            {
                var far = _server.Line("310");
                // The far end dials 201, which makes an incoming call on the softphone.
                far.Dial("201");
                WaitFor(() => Only(session)?.SimpleCallState == SimpleCallState.Ringing, "ringing");
                Assert.Equal(CallDirection.Incoming, Only(session).Direction);
                Assert.Equal("310", Only(session).OtherParty.DialString);
                Assert.Equal(HookState.Ringing, session.DeviceHub.TelephonyFeature().HookState);

                await calls.Answer(Only(session));
                WaitFor(() => far.State == "confirmed" && Only(session).SimpleCallState == SimpleCallState.Talking, "answered");

                await calls.Hangup(Only(session));
                WaitFor(() => far.State == "idle" && Only(session) == null, "hung up");
            }
            finally
            {
                await session.Logout();
            }
        }

        [Fact]
        public async Task Colleague_hook_state_and_pickup_by_code()
        {
            var (session, calls) = await Session();
            try
            {
                var peers = session.DeviceHub.PeerFeature();
                var colleague = await peers.MonitorPeer(new Peer(peers, "311", Contact.Create(new ContactInfo("311", "Carol Desk"))));
                // Reads HookState from the monitored peer's Info, and gives Unknown while it is
                // absent.
                HookState Hook() => colleague.Info.GetAs("HookState", out HookState h) ? h : HookState.Unknown;
                WaitFor(() => Hook() == HookState.OnHook, "colleague idle");

                _server.Line("310").Dial("311");
                WaitFor(() => Hook() == HookState.Ringing, "colleague ringing");

                // Pickup dials the branding's *8 code for 311. Afterwards 310 is connected to 201
                // and the colleague's line is back on hook.
                await calls.PickupCall("311");
                WaitFor(() => Only(session)?.SimpleCallState == SimpleCallState.Talking && _server.Line("310").OtherParty == "201", "picked up");
                Assert.Equal("Bob Far", Only(session).OtherParty.DisplayName);
                WaitFor(() => Hook() == HookState.OnHook, "colleague idle again");

                await calls.Hangup(Only(session));
                WaitFor(() => _server.Line("310").State == "idle", "far end hung up");
                // Answered directly at 311 this time, to show that a talking colleague reports
                // Busy and returns to OnHook after hanging up.
                _server.Line("310").Dial("311");
                _server.Line("311").Answer();
                WaitFor(() => Hook() == HookState.Busy, "colleague busy");
                _server.Line("311").Hangup();
                WaitFor(() => Hook() == HookState.OnHook, "colleague hung up");
            }
            finally
            {
                await session.Logout();
            }
        }
    }
}
