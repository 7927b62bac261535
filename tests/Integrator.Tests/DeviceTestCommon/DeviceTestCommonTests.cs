using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Device.Demo;
using DeviceTestCommon;
using DeviceTestCommon.ViewModels;
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using UC.Domain;
using UC.Domain.Models;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.DeviceTestCommon
{
    /// <summary>The device test library (011): its configuration file, the demo device in a session as the test app (019) loads it, and the call view model.</summary>
    public class DeviceTestCommonTests
    {
        [Fact]
        public void ConfigFile_RoundTrip_EncryptsPasswords_KeepsDefaults()
        {
            var cfg = DeviceConfig.Default();
            // An empty password must survive the round trip as empty, not null.
            cfg.SerializableDeviceProfiles.Add(new DeviceConfig.SerializableDeviceProfile { DeviceType = DeviceType.Sip, Username = "u", Password = "" });
            var file = Path.GetTempFileName();
            try
            {
                // ToFile encrypts passwords in the XML but leaves the in-memory profile's password
                // as it was.
                DeviceConfig.ToFile(cfg, file);
                var xml = File.ReadAllText(file);
                Assert.DoesNotContain("<Password>SDK</Password>", xml);
                Assert.DoesNotContain("&lt;password&gt;", xml);
                Assert.Equal("SDK", cfg.SerializableDeviceProfiles[0].Password);
                // FromUnsafeString reads the XML without decrypting, so the stored password
                // differs from the plain one.
                Assert.NotEqual("SDK", DeviceConfig.FromUnsafeString(xml).SerializableDeviceProfiles[0].Password);

                var loaded = DeviceConfig.FromFile(file);
                Assert.False(loaded.IsObsolete);
                Assert.Equal(cfg.SerializableDeviceProfiles.Select(p => p.Id + p.DeviceType + p.Password),
                    loaded.SerializableDeviceProfiles.Select(p => p.Id + p.DeviceType + p.Password));
                // Empty stays empty, and the Rse profile without a password stays null.
                Assert.Equal("", loaded.SerializableDeviceProfiles.Last().Password);
                Assert.Null(loaded.SerializableDeviceProfiles.Single(p => p.DeviceType == DeviceType.Rse).Password);

                var porta = loaded.DeviceProfiles.Single(p => p.DeviceType == DeviceType.Porta);
                Assert.Equal(("porta.example", 8445, "<password>"), (porta.Host, porta.Port.Value, porta.Password));
                // Only some default profiles carry a port; the first has none.
                Assert.Null(loaded.DeviceProfiles.First().Port);

                // Changing Version makes the loaded config count as obsolete.
                loaded.Version = "15";
                Assert.True(loaded.IsObsolete);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task DemoDevice_InSession_MakesAndAnswersCalls_SeenInMergedCallHub()
        {
            Assert.Equal(typeof(DemoDevice), DeviceDescriptionAttribute.FindDeviceClass(DeviceType.Demo));
            var session = new UcSession();
            var demo = new DemoDevice();
            Assert.False(demo.IsLoaded);
            // The device is loaded before it joins the hub, and the hub takes the owner's number
            // from InternalTel.
            await demo.Load(new DeviceLoadInfo { Id = "TELLEREN-Demo-Device", OwnerName = "TELLEREN", InternalTel = "2265", ExternalTel = "+31201232265" });
            session.DeviceHub.AddDevice(demo);
            var telephony = session.DeviceHub.TelephonyFeature();
            Assert.Equal("2265", session.DeviceHub.OwnerContactInt.Tel);
            Assert.Equal(HookState.OnHook, telephony.HookState);
            MergedCallModel Merged() => session.MergedCallHub.MergedCalls.SingleOrDefault();

            // Outgoing: rings back, the other party answers after a moment; hold, unhold, hang up.
            var call = await demo.TelephonyFeature().MakeCall("0612 345 678", null);
            // The dial string loses its spaces, and the caller is the owner's internal number.
            Assert.Equal((SimpleCallState.Setup, CallDirection.Outgoing, "0612345678", "2265"),
                (Merged().SimpleCallState, Merged().Direction, Merged().CalledContact.Tel, Merged().CallerContact.Tel));
            Assert.Equal(HookState.OffHook, telephony.HookState);
            await Until(() => Merged()?.SimpleCallState == SimpleCallState.Talking, "answered by the other party");
            await call.Hold();
            Assert.True(Merged().IsHeld);
            Assert.Equal(HookState.Held, telephony.HookState);
            // Holding a call that is already held throws.
            await Assert.ThrowsAsync<InvalidOperationException>(() => call.Hold());
            await call.Unhold();
            await call.Hangup();
            Assert.Null(Merged());
            Assert.Equal(HookState.OnHook, telephony.HookState);

            // Incoming: rings until answered.
            demo.RaiseIncomingCall("+31101234567", "Dave");
            Assert.Equal((SimpleCallState.Ringing, "Dave"), (Merged().SimpleCallState, Merged().OtherParty.DisplayName));
            Assert.Equal(HookState.Ringing, telephony.HookState);
            await telephony.Answer(telephony.Calls.First(c => c.SimpleCallState == SimpleCallState.Ringing));
            Assert.Equal(SimpleCallState.Talking, Merged().SimpleCallState);

            // A call hung up before the other party answers stays gone.
            var early = await telephony.MakeCall("0201111111", null);
            await early.Hangup();
            // Wait past the remote answer delay, plus a margin, so a late answer would show up as
            // an extra call. Only the answered incoming call remains.
            await Task.Delay(DemoDevice.RemoteAnswerDelay + 300);
            Assert.Single(telephony.Calls);

            // Reload as the test app does it: the device leaves the hub, its calls go.
            session.DeviceHub.RemoveDevice(demo);
            await demo.Unload(false);
            Assert.Empty(demo.TelephonyFeature().Calls);
            // An unloaded device refuses incoming calls.
            Assert.Throws<InvalidOperationException>(() => demo.RaiseIncomingCall("1"));
            // After reloading with a new InternalTel, the owner contact follows and no old merged
            // calls remain.
            await demo.Load(new DeviceLoadInfo { Id = "TELLEREN-Demo-Device", InternalTel = "2266" });
            session.DeviceHub.AddDevice(demo);
            Assert.Equal("2266", session.DeviceHub.OwnerContactInt.Tel);
            Assert.Empty(session.MergedCallHub.MergedCalls);
            await demo.Unload();
        }

        [Fact]
        public async Task CallViewModel_ShowsCallAndActions_AndFollowsUpdates()
        {
            // A call with no device: parties and direction show as Unknown and ?, and no action is
            // offered.
            var bare = new CallViewModel(new CallHub(null).UpdateCall(new CallUpdateInfo("x", CallState.Busy)));
            Assert.EndsWith("Busy: Unknown ? Unknown", bare.DisplayText);
            Assert.False(bare.CanHangup || bare.CanAnswer);

            var demo = new DemoDevice();
            await demo.Load(new DeviceLoadInfo { Id = "demo", InternalTel = "2265" });
            var incoming = new CallViewModel(demo.RaiseIncomingCall("555010", "Eve"));
            // The caller is written first, and the arrow gives the direction: <- for incoming, ->
            // for outgoing.
            Assert.EndsWith(": 555010 <- 2265", incoming.DisplayText);
            // A ringing call can be answered, deflected or hung up, but not held.
            Assert.Equal(("Eve", true, true, true, false), (incoming.CallerName, incoming.CanAnswer, incoming.CanDeflect, incoming.CanHangup, incoming.CanHold));

            var changed = 0;
            incoming.PropertyChanged += (s, e) => changed++;
            await incoming.Call.Answer();
            Assert.True(changed > 0);
            Assert.Equal((false, true, true, true), (incoming.CanAnswer, incoming.CanHold, incoming.CanSendDigits, incoming.CanTransferConsult));

            await incoming.Call.Hold();
            var outgoing = new CallViewModel(await demo.TelephonyFeature().MakeCall("201", null));
            Assert.EndsWith(": 2265 -> 201", outgoing.DisplayText);
            // Reload picks up the new outgoing call. With one held call and one active call,
            // transfer, conference and cancel become available.
            incoming.Reload();
            Assert.Equal((true, false, true, true, true), (incoming.CanUnhold, incoming.CanHold, incoming.CanTransferComplete, incoming.CanConference, incoming.CanTransferCancel));
            await demo.Unload();
        }
    }
}
