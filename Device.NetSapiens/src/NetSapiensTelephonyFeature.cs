using System;
using System.Linq;
using System.Threading.Tasks;
using Device.NetSapiens.Client.DTO.Json;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Utils;

namespace Device.NetSapiens
{
    public partial class NetSapiensDevice
    {
        private class NetSapiensTelephonyFeature : TelephonyFeature<NetSapiensDevice>, IDisposable
        {
            /// <summary>
            /// These two fields record the last dialback or progressing event so that a stray
            /// "active" event from another session shortly after can be ignored.
            /// </summary>
            private DateTime _falseConnectedProtectionTime;
            private string _falseConnectedProtectionCall;

            public override Call CreateCall(CallUpdateInfo info)
            {
                return new NetSapiensCall(this, info);
            }

            private readonly Scheduler _scheduler = new Scheduler(null);
            /// <summary>
            /// The request id of the last placed call is remembered so its dialback event can be
            /// matched back to the number dialled.
            /// </summary>
            private string _lastMakeCallId = ""; // bug around dialback and progress events, but only in some cases
            private string _lastMakeCallTel = "";

            public NetSapiensTelephonyFeature(NetSapiensDevice device) : base(device)
            {
            }

            protected override Task<Call> InnerMakeCallAsync(PreparedNumber destination,
                DialingEndpoint dialingEndpoint,
                string origin = null)
            {
                return Device.Connection.ReaderLockForResult<Call>(async o =>
                {
                    // The client generates the call id, in hex without dashes, and sends it with
                    // the request.
                    var callId = Guid.NewGuid().ToString("N");
                    await o.RestClient.MakeCall(o.User, dialingEndpoint.Id, o.Domain, callId, destination.DialString);
                    _lastMakeCallId = callId;
                    _lastMakeCallTel = destination.DialString;
                    // Returning null leaves the call to appear only when its socket event arrives.
                    return null; // Wait for call event to show the new call without any early info
                }, throwAny: true);
            }

            public override Task<Call> FeatureCall(PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                return Device.Connection.ReaderLockForResult<Call>(async o =>
                {
                    var callId = Guid.NewGuid().ToString("N");
                    await o.RestClient.MakeCall(o.User, dialingEndpoint.Id, o.Domain, callId, destination.DialString);
                    return CallHub.UpdateCall(new CallUpdateInfo(callId, CallState.Dialing)
                    {
                        Direction = CallDirection.Outgoing
                    });
                }, throwAny: true);
            }

            protected override Task InnerAnswer(Call call, DialingEndpoint dialingEndpoint)
            {
                var s = call.Cast<NetSapiensCall>().CurrentState;
                // The removal of an answered call is then delayed by the scheduler, so a quick
                // remove event cannot drop it early.
                s.DelayRemoveProcessing = true;
                return Device.Connection.ReaderLock(o => o.RestClient.Answer(s.CallId, s.UserId, s.Domain), throwAny: true);
            }

            public override Task Hangup(Call call)
            {
                var s = call.Cast<NetSapiensCall>().CurrentState;
                return Device.Connection.ReaderLockForResult<bool>(async o =>
                {
                    await o.RestClient.Hangup(s.CallId, s.UserId, s.Domain);
                    return CallHub.RemoveCallByHostId(call.HostId);
                }, throwAny: true);
            }

            public override Task Hold(Call call)
            {
                var s = call.Cast<NetSapiensCall>().CurrentState;
                // The request is not awaited. The held state is shown at once, and any server
                // error is not seen by the caller.
                Device.Connection.ReaderLock(o => o.RestClient.Hold(s.OtherCallId, s.UserId, s.Domain), throwAny: true);
                CallHub.UpdateCall(new CallUpdateInfo(call.HostId, CallState.Held));
                return Task.CompletedTask;
            }

            protected override Task InnerUnhold(Call call)
            {
                var s = call.Cast<NetSapiensCall>().CurrentState;
                Device.Connection.ReaderLock(o => o.RestClient.Unhold(s.OtherCallId, s.UserId, s.Domain), throwAny: true);
                CallHub.UpdateCall(new CallUpdateInfo(call.HostId, CallState.Connected));
                return Task.CompletedTask;
            }

            public override Task Deflect(Call call, PreparedNumber destination)
            {
                var s = call.Cast<NetSapiensCall>().CurrentState;
                return Device.Connection.ReaderLock(o => o.RestClient.TransferBlind(s.OtherCallId, s.UserId, s.Domain, destination.DialString), throwAny: true);
            }

            public override Task TransferBlind(Call call, PreparedNumber destination, DialingEndpoint dialingEndpoint)
            {
                var s = call.Cast<NetSapiensCall>().CurrentState;
                return Device.Connection.ReaderLock(o => o.RestClient.TransferBlind(s.OtherCallId, s.UserId, s.Domain, destination.DialString), throwAny: true);
            }

            public override Task TransferComplete(Call heldcall, Call consultcall)
            {
                // Both legs are read before the lock, so the state used is the state at the moment
                // the call was made.
                var nsheldcall = heldcall.Cast<NetSapiensCall>().CurrentState;
                var nsconsultcall = consultcall.Cast<NetSapiensCall>().CurrentState;

                return Device.Connection.ReaderLock(async o =>
                {
                    // When the consult leg was answered, the transfer is done by hand: hang up the
                    // consult leg, unhold, then blind-transfer the held call to the consult
                    // number. The 500 ms pauses let each step settle on the server.
                    if (consultcall.CallState == CallState.Answered)
                    {
                        // Always works
                        // Other transfers do not completely hangup on blind until the transfer status event is received... which is somewhat random
                        var destination = consultcall.CalledContact.DialString;
                        await o.RestClient.Hangup(nsconsultcall.CallId, nsconsultcall.UserId,
                            nsheldcall.Domain); // Killing the call in the second stage stops any complete in process
                        await Task.Delay(500);
                        await InnerUnhold(heldcall); // Leg specific
                        await Task.Delay(500);
                        await o.RestClient.TransferBlind(nsheldcall.CallId, nsheldcall.UserId, nsheldcall.Domain,
                            destination);
                    }
                    else
                    {
                        // This requires server config and its a bit random/unpredictable so wont be the default
                        // https://docs.ucaas.netsapiens.com/sdk_methods/calls_update/#call-action-type-transfer_complete
                        await o.RestClient.TransferComplete(nsheldcall.CallId, nsheldcall.HostName, nsconsultcall.SessionId, nsheldcall.UserId, nsheldcall.Domain);
                    }
                }, throwAny: true);
            }

            /// <summary>
            /// This turns one socket call event into a CallHub update. Only events where the
            /// owner's device is the originating or the terminating leg are handled.
            /// </summary>
            public void ProcessCall(CallDto call)
            {
                var c1 = new Endpoint
                {
                    CallInfo = call.OrigCallInfo,
                    CallId = call.OrigCallid,
                    Domain = call.OrigDomain,
                    FromUri = call.OrigFromUri,
                    FromUser = call.OrigFromUser,
                    FromName = call.OrigFromName,
                    LogiUri = call.OrigLogiUri,
                    ReqUser = call.OrigReqUser,
                    ToUri = call.OrigToUri,
                    User = call.OrigUser,
                    Aor = call.OrigMatch
                };
                var c2 = new Endpoint
                {
                    CallInfo = call.TermCallInfo,
                    CallId = call.TermCallid,
                    Domain = call.TermDomain,
                    LogiUri = call.TermLogiUri,
                    ToUri = call.TermToUri,
                    User = call.TermUser,
                    Uri = call.TermUri,
                    Aor = call.TermMatch
                };

                var isCallToTalk = string.Equals(c1.FromUri, "Call-To-Talk", StringComparison.OrdinalIgnoreCase);
                // Call-To-Talk events start out as incoming, which selects the terminating leg
                // below, and are switched to outgoing further on.
                var isIncoming = isCallToTalk;

                if (c1.User != Device.OwnerContactInt.Tel || call.OrigType != "device")
                {
                    if (c2.User == Device.OwnerContactInt.Tel && call.TermType == "device")
                    {
                        isIncoming = true;
                    }
                    else
                    {
                        return; // Do not process
                    }
                }

                // c1 is always the originating call, so we need to figure out which, we are, (as we might well be answering our own call)
                var c2OrMe = isIncoming ? c2 : c1;
                var c1OrMe = isIncoming ? c1 : c2;

                // A c2OrMe Uri of "VMail" means the event is about voicemail, and it is ignored.
                if (c2OrMe?.Uri == "VMail")
                {
                    return; // Leaving Voicemail
                }

                var sessionId = call.SessionId;
                var (deviceA, _) = GetNumberAndDevice(call.Ani);
                var deviceB = call.Dnis;
                // A dialled string with a leading "X" has it stripped. For example, "X1001"
                // becomes "1001".
                if (deviceB.StartsWith("X"))
                {
                    deviceB = deviceB.Substring(1);
                }

                var direction = isIncoming ? CallDirection.Incoming : CallDirection.Outgoing;

                // The leg's CallInfo is the event state, such as alerting, active or held. It is
                // lower-cased for the switch below, and a null value throws.
                string id = c2OrMe.CallInfo.ToLower();

                //supervise_listen and supervise_whisper
                if (call.Dnis == "X")
                {
                    direction = CallDirection.Incoming;
                    deviceA = call.TermId;
                    deviceB = call.OrigUser;
                }

                var aor = c2OrMe.Aor;
                // When the match field is not a SIP URI, the leg's To URI is used as the
                // endpoint key. That same key is used to add and to remove the endpoint.
                if (!aor.StartsWith("sip:") && c2OrMe.ToUri.StartsWith("sip:"))
                {
                    aor = c2OrMe.ToUri;
                }

                // A session id not yet in the hub gives null here. A remove event for such a
                // session then does nothing.
                var nsCall = (NetSapiensCall)CallHub.GetCallById(sessionId);
                if (call.Remove == "yes")
                {
                    //You can delay remove now to use it externally or platform will handle it itself and remove it immediate on no answer.
                    if (isCallToTalk || nsCall?.CurrentState?.DelayRemoveProcessing == true)
                    {
                        // The scheduler key is per session and endpoint. Any later non-remove
                        // event for the same pair cancels it, so a quick re-ring keeps the call
                        // alive.
                        _scheduler.ScheduleAction($"NsRemoveCall-{sessionId}-{aor}", TimeSpan.FromSeconds(3), () =>
                        {
                            // nsCall is captured when the event arrives, so a call created after
                            // this remove is not seen here, and one already gone is not made again.
                            if (nsCall == null)
                            {
                                return;
                            }

                            // This will remove hold state, summary states - as well it should
                            CallHub.UpdateCall(new CallUpdateInfo(nsCall.HostId, nsCall.CallState)
                            {
                                EndpointRemove = aor
                            }, false);
                            // The call is dropped from the hub only once its last endpoint is
                            // gone. Shared-line calls stay while another device still holds one.
                            if (!nsCall.Aors.Any())
                            {
                                CallHub.RemoveCallByHostId(nsCall.HostId);
                            }
                        });
                    }
                    else
                    {
                        if (nsCall != null)
                        {
                            // This will remove hold state, summary states - as well it should
                            CallHub.UpdateCall(new CallUpdateInfo(nsCall.HostId, nsCall.CallState)
                            {
                                EndpointRemove = aor
                            });
                            if (!nsCall.Aors.Any())
                            {
                                CallHub.RemoveCallByHostId(nsCall.HostId);
                            }
                        }
                    }

                    return;
                }

                _scheduler.UnscheduleAction($"NsRemoveCall-{sessionId}-{aor}");

                if (isCallToTalk)
                {
                    direction = CallDirection.Outgoing;
                    deviceA = c2OrMe.User; // The counterpart initiating
                    if (id == "alerting")
                    {
                        id = "dialback";
                    }

                    // When this event comes from our own MakeCall, the dialled number is shown
                    // instead of the server's value.
                    if (_lastMakeCallId == call.ByCallid)
                    {
                        //use tel for matching
                        deviceB = _lastMakeCallTel;
                    }
                }

                //The call is for us but from/to us?
                if (deviceB == Device.OwnerContactExt.DialString || "+" + deviceB == Device.OwnerContactExt.Tel)
                {
                    deviceB = Device.OwnerContactInt.Tel; // If calling internal and call is not sip we need to change B
                }

                if (direction == CallDirection.Incoming &&
                    deviceA == deviceB) //only applies to forwarding (outgoing devices ringing)
                {
                    // Flip values... dont know why this happens...
                    deviceA = c1OrMe.ReqUser;
                }

                if (direction == CallDirection.Outgoing &&
                    deviceA == Device.OwnerContactExt.DialString) //only applies to forwarding (outgoing devices ringing)
                {
                    // Flip values... dont know why this happens...
                    deviceA = Device.OwnerContactInt.Tel;
                }

                if (direction == CallDirection.Outgoing &&
                    deviceA == c2OrMe.FromUser) //only applies to forwarding (outgoing devices ringing)
                {
                    // Flip values... dont know why this happens...
                    deviceA = c2OrMe.User;
                }

                var state = CallState.Unknown;
                var contactFriendlyName = deviceA == c1OrMe.FromUser ? c1OrMe.FromName : ""; //requser can sometimes be username or base name
                var callerContact = Device.CreateContact(new ContactInfo(deviceA, contactFriendlyName));
                var calledContact = Device.CreateContact(new ContactInfo(deviceB));

                switch (id)
                {
                    case "dialback":
                        state = CallState.Ringing;
                        // Dialback and progressing both start a 10 s window in which an "active"
                        // event for a different session is dropped.
                        _falseConnectedProtectionTime = DateTime.Now;
                        _falseConnectedProtectionCall = sessionId;
                        break;
                    case "alerting":
                        state = CallState.RemoteRinging;
                        if (deviceA.Equals("Call-To-Talk", StringComparison.OrdinalIgnoreCase))
                        {
                            // Make an extra call for the recipient
                            state = CallState.Ringing;
                            callerContact = Device.OwnerContactInt; // this one is working better
                        }

                        break;
                    case "progressing":
                        state = CallState.Answered;
                        _falseConnectedProtectionTime = DateTime.Now;
                        _falseConnectedProtectionCall = sessionId;
                        if (c2.ToUri.Equals("vmail", StringComparison.OrdinalIgnoreCase))
                        {
                            // voicemail is being recorded
                            state = CallState.Connected;
                        }

                        break;
                    case "active":
                        // The comparison uses local time, so a clock change inside the window can
                        // shorten it or make it longer.
                        if ((DateTime.Now - _falseConnectedProtectionTime).TotalSeconds < 10 &&
                            _falseConnectedProtectionCall != sessionId)
                        {
                            // Catch weird double event firings
                            return;
                        }

                        state = CallState.Connected;
                        break;
                    case "held":
                        //This event is sent twice more upon leaving the hold state
                        state = CallState.Held;
                        // Held events return before any update, so the hold state comes only from
                        // Hold and Unhold.
                        return;
                }

                CallHub.UpdateCall(new CallUpdateInfo(sessionId, state)
                {
                    Caller = callerContact,
                    Called = calledContact,
                    Direction = direction,
                    EndpointAdd = aor,
                    Data = new NetSapiensCall.StateObject
                    {
                        CallId = c2OrMe.CallId,
                        OtherCallId = c1OrMe?.CallId,
                        UserId = c2OrMe.User, // might be different UserId(req_user) if call-forwarding
                        Domain = c2OrMe.Domain, // might be different Domain (sub_domain) if shared line
                        HostName = call.Hostname,
                        SessionId = call.SessionId,
                    },
                });
            }

            /// <summary>
            /// Known device suffixes are stripped from the caller number. For example, "1001m"
            /// gives "1001" as Mobile. The SIP suffix is checked before the one-letter suffixes,
            /// and anonymous callers map to empty.
            /// </summary>
            private (string DeviceA, string DeviceType) GetNumberAndDevice(string ani)
            {
                if (ani == "Anonymous")
                {
                    return ("", "");
                }

                if (ani.EndsWith(NetSapiensProvider.SipSuffix))
                {
                    return (ani.Substring(0, ani.Length - NetSapiensProvider.SipSuffix.Length), "Softphone");
                }

                if (ani.EndsWith("m"))
                {
                    return (ani.Substring(0, ani.Length - 1), "Mobile");
                }

                if (ani.EndsWith("t"))
                {
                    return (ani.Substring(0, ani.Length - 1), "Teams");
                }

                if (ani.EndsWith("wp"))
                {
                    return (ani.Substring(0, ani.Length - 2), "Webphone");
                }

                return (ani, "");
            }

            public void Dispose()
            {
                _scheduler?.Dispose();
            }
        }
    }
}
