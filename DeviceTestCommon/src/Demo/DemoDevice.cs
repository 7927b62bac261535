using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Logging;

namespace Device.Demo
{
    /// <summary>
    /// A device with no phone system behind it: its calls are simulated locally. An outgoing call
    /// rings back and is answered by the other party after a moment; an incoming call is raised
    /// with RaiseIncomingCall and rings until it is answered, deflected or hung up.
    /// </summary>
    [DeviceDescription("Demo", DeviceType = DeviceType.Demo, Author = "DeviceTestCommon")]
    public class DemoDevice : DeviceBase
    {
        /// <summary>How long the other party of an outgoing call lets it ring before answering.</summary>
        public const int RemoteAnswerDelay = 1500;

        private readonly DemoTelephonyFeature _telephony;

        public DemoDevice() : base(DeviceType.Demo)
        {
            _telephony = new DemoTelephonyFeature(this);
        }

        /// <summary>
        /// Telephony is the only feature this device offers; every other type gets null.
        /// </summary>
        public override IFeature GetFeature(FeatureType type) => type == FeatureType.Telephony ? _telephony : null;

        /// <summary>A call from the number comes in and rings on this device.</summary>
        public Call RaiseIncomingCall(string tel, string name = null)
        {
            // Incoming calls can only be raised between load and unload.
            if (!IsReady)
                throw new InvalidOperationException("The demo device is not loaded");
            return _telephony.Incoming(CreateContact(new ContactInfo(tel, name)));
        }

        protected override Task<object> InnerLoad(DeviceLoadInfo cfg)
        {
            ReadyState(true, HookState.OnHook);
            return Task.FromResult<object>(null);
        }

        protected override Task InnerUnload(bool reset)
        {
            // Pending remote answers are cancelled and all calls cleared before the device reports
            // itself not ready.
            _telephony.Reset();
            ReadyState(false);
            return Task.CompletedTask;
        }

        private class DemoTelephonyFeature : TelephonyFeature<DemoDevice>
        {
            // The pending remote answers of outgoing calls, by call id.
            private readonly ConcurrentDictionary<string, CancellationTokenSource> _pending = new ConcurrentDictionary<string, CancellationTokenSource>();

            public DemoTelephonyFeature(DemoDevice device) : base(device)
            {
            }

            /// <summary>
            /// The "N" format gives 32 hex digits with no dashes, used as the call's host id.
            /// </summary>
            private static string NewId() => Guid.NewGuid().ToString("N");

            /// <summary>
            /// A null destination still yields a contact, one with an empty dial string.
            /// </summary>
            private Contact Party(PreparedNumber number) => Device.CreateContact(new ContactInfo(number?.DialString ?? ""));

            public Call Incoming(Contact caller) =>
                CallHub.UpdateCall(new CallUpdateInfo(NewId(), CallState.Ringing)
                {
                    Direction = CallDirection.Incoming,
                    IsCalledOwner = true,
                    Caller = caller,
                    Called = Device.OwnerContactInt,
                    Sound = Sounds.Ring,
                });

            protected override Task<Call> InnerMakeCallAsync(PreparedNumber destination, DialingEndpoint dialingEndpoint, string origin = null)
            {
                if (!Device.IsReady)
                    throw new InvalidOperationException("The demo device is not loaded");
                var call = CallHub.UpdateCall(new CallUpdateInfo(NewId(), CallState.Ringback)
                {
                    Direction = CallDirection.Outgoing,
                    IsCallerOwner = true,
                    Caller = Device.OwnerContactInt,
                    Called = Party(destination),
                    Sound = Sounds.Ringback,
                });
                var cts = new CancellationTokenSource();
                // The token source is kept by call id so that a hangup, deflect or Reset during
                // the delay can stop the remote answer.
                _pending[call.HostId] = cts;
                // The continuation runs on the thread pool once the delay ends, or as soon as it
                // is cancelled.
                Task.Delay(RemoteAnswerDelay, cts.Token).ContinueWith(t =>
                {
                    // The entry is removed whether the delay completed or was cancelled, so it
                    // never outlives the call's setup.
                    _pending.TryRemove(call.HostId, out _);
                    // Only a call still in setup is connected. A cancelled delay, or a call that
                    // has already moved on, is left as it is.
                    if (!t.IsCanceled && call.SimpleCallState == SimpleCallState.Setup)
                        Set(call, CallState.Connected);
                }, TaskScheduler.Default);
                return Task.FromResult(call);
            }

            /// <summary>Takes over a call ringing elsewhere: it is connected here at once.</summary>
            public override Task<Call> PickupCall(PreparedNumber destination, DialingEndpoint dialingEndpoint) =>
                Task.FromResult(CallHub.UpdateCall(new CallUpdateInfo(NewId(), CallState.Connected)
                {
                    Direction = CallDirection.Incoming,
                    IsCalledOwner = true,
                    Caller = Party(destination),
                    Called = Device.OwnerContactInt,
                }));

            protected override Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                Expect(call, CallAction.Answer);
                Set(call, CallState.Connected);
                return Task.CompletedTask;
            }

            public override Task Hold(Call call)
            {
                Expect(call, CallAction.Hold);
                Set(call, CallState.OnHold);
                return Task.CompletedTask;
            }

            protected override Task InnerUnhold(Call call)
            {
                Expect(call, CallAction.Unhold);
                Set(call, CallState.Connected);
                return Task.CompletedTask;
            }

            public override Task Hangup(Call call)
            {
                End(call);
                return Task.CompletedTask;
            }

            /// <summary>A ringing call is sent on to another number: it leaves this device.</summary>
            public override Task Deflect(Call call, PreparedNumber destination)
            {
                Expect(call, CallAction.Deflect);
                End(call);
                return Task.CompletedTask;
            }

            public override Task SendDigits(Call call, string digits)
            {
                Expect(call, CallAction.SendDigits);
                // Digits are only logged; the call's state does not change.
                Logger.Debug($"Demo call {call.HostId}: digits {digits}");
                return Task.CompletedTask;
            }

            /// <summary>The two parties are joined to each other, so both calls leave this device.</summary>
            public override Task TransferComplete(Call heldcall, Call call)
            {
                Expect(heldcall, CallAction.TransferComplete);
                // End also cancels any pending remote answer of either call. Only heldcall goes
                // through Expect.
                End(call);
                End(heldcall);
                return Task.CompletedTask;
            }

            public override Task Conference(Call heldcall, Call call)
            {
                Expect(heldcall, CallAction.Conference);
                Set(call, CallState.Conference);
                Set(heldcall, CallState.Conference);
                return Task.CompletedTask;
            }

            public void Reset()
            {
                // Each entry is removed before it is cancelled. TryRemove skips any id that the
                // delay continuation removed in the meantime.
                foreach (var id in _pending.Keys.ToArray())
                    if (_pending.TryRemove(id, out var cts))
                        cts.Cancel();
                CallHub.ClearCalls();
            }

            private void Expect(Call call, CallAction action)
            {
                // A call of another feature, or one already gone from the hub, is refused before
                // its actions are looked at.
                if (call.Feature != this || CallHub.GetCallById(call.HostId) == null)
                    throw new InvalidOperationException($"Call {call.HostId} is not a call of this device");
                // Actions is a flag set, and the requested action must be among those allowed in
                // the call's current state.
                if ((call.Actions & action) == 0)
                    throw new InvalidOperationException($"Cannot {action} a call in state {call.CallState}");
            }

            /// <summary>
            /// Any state change made here also clears the ring or ringback sound.
            /// </summary>
            private void Set(Call call, CallState state) =>
                CallHub.UpdateCall(new CallUpdateInfo(call.HostId, state) { Sound = Sounds.None }, false);

            private void End(Call call)
            {
                // Cancelling the pending answer keeps an ended outgoing call from being connected
                // later.
                if (_pending.TryRemove(call.HostId, out var cts))
                    cts.Cancel();
                // The call is removed from the hub only when the Ended update returned a call.
                if (CallHub.UpdateCall(new CallUpdateInfo(call.HostId, CallState.Ended) { Sound = Sounds.None }, false) != null)
                    CallHub.RemoveCallByHostId(call.HostId);
            }
        }
    }
}
