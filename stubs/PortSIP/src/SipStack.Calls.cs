// Replaces the PortSIP VoIP SDK: registration, calls (INVITE/ACK/BYE/CANCEL, re-INVITE hold, REFER, INFO DTMF) and
// SUBSCRIBE of the small SIP user agent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace PortSIP
{
    public sealed partial class SipStack
    {
        #region Account and registration

        /// <summary>The account: the AOR user, the digest user name and password, the domain and the shown name.</summary>
        public void SetAccount(string user, string authName, string password, string domain, string displayName)
        {
            _user = user;
            _authName = string.IsNullOrEmpty(authName) ? user : authName;
            _password = password;
            _domain = domain;
            _displayName = displayName;
        }

        public void SetAudioCodecs(AUDIOCODEC_TYPE[] codecs)
        {
            if (codecs != null && codecs.Length > 0)
                _codecs = codecs;
        }

        /// <summary>Sends REGISTER (answering a digest challenge once) and refreshes it before it runs out.</summary>
        public void Register(int expires)
        {
            lock (_sync) SendRegister(expires, null);
        }

        private void SendRegister(int expires, Action done)
        {
            var req = new SipText { Method = "REGISTER", Uri = "sip:" + _domain };
            req.Add("Via", "");
            req.Add("Max-Forwards", "70");
            req.Add("From", OwnNameAddr + ";tag=" + _regTag);
            req.Add("To", OwnNameAddr);
            req.Add("Call-ID", _regCallId);
            req.Add("CSeq", $"{++_regCSeq} REGISTER");
            req.Add("Contact", ContactValue);
            req.Add("Expires", expires.ToString());
            req.Add("Allow", "INVITE, ACK, CANCEL, BYE, OPTIONS, INFO, NOTIFY");
            req.Add("User-Agent", UserAgent);
            SendRequest(req, r =>
            {
                if (r.Status < 200) return;
                done?.Invoke();
                if (r.Status / 100 == 2 && expires > 0)
                {
                    var granted = int.TryParse(SipText.Param(r["Contact"], "expires") ?? r["Expires"], out var g) ? g : expires;
                    _regTimer?.Dispose();
                    _regTimer = new Timer(_ => { lock (_sync) if (_running) SendRegister(expires, null); }, null,
                        Math.Max(1000, granted * 800), Timeout.Infinite);
                    IsRegistered = true;
                    Raise(RegisterSuccess, 0, r.ToString(), r.Status, r.Reason);
                }
                else if (r.Status >= 300)
                {
                    IsRegistered = false;
                    Raise(RegisterFailure, 0, r.ToString(), r.Status, r.Reason);
                }
            }, n => _regCSeq = n);
        }

        /// <summary>OPTIONS to the proxy; its answer renews <see cref="LastReceivedUtc"/>.</summary>
        public void SendOptions()
        {
            lock (_sync)
            {
                var req = new SipText { Method = "OPTIONS", Uri = "sip:" + _domain };
                req.Add("Via", "");
                req.Add("Max-Forwards", "70");
                req.Add("From", OwnNameAddr + ";tag=" + SipText.NewToken());
                req.Add("To", $"<sip:{_domain}>");
                req.Add("Call-ID", SipText.NewToken() + "@" + LocalIp);
                req.Add("CSeq", "1 OPTIONS");
                req.Add("User-Agent", UserAgent);
                SendRequest(req, null);
            }
        }

        /// <summary>Ends subscriptions and the registration (waiting briefly for the answers), then closes the transport.</summary>
        public void Stop()
        {
            if (!_running) return;
            var left = new CountdownEvent(1);
            lock (_sync)
            {
                _regTimer?.Dispose();
                foreach (var sub in _subscriptions.Values.ToList())
                {
                    sub.Refresh?.Dispose();
                    left.AddCount();
                    SendSubscribe(sub, 0, () => left.Signal());
                }
                if (IsRegistered)
                {
                    left.AddCount();
                    SendRegister(0, () => left.Signal());
                }
            }
            left.Signal();
            left.Wait(1500);
            _running = false;
            _events.CompleteAdding();
            _udp?.Close();
            _tcp?.Close();
        }

        #endregion

        #region Calls

        private string TargetUri(string target)
        {
            if (target.StartsWith("sip:", StringComparison.OrdinalIgnoreCase) || target.StartsWith("sips:", StringComparison.OrdinalIgnoreCase) ||
                target.StartsWith("tel:", StringComparison.OrdinalIgnoreCase))
                return target;
            return target.Contains("@") ? "sip:" + target : $"sip:{target}@{_domain}";
        }

        private Session Get(int sessionId) =>
            _sessions.TryGetValue(sessionId, out var s) ? s : throw new InvalidOperationException($"No SIP session {sessionId}");

        /// <summary>Places a call; <paramref name="withSdp"/> false leaves the offer to the far end (late offer).</summary>
        public int Call(string target, bool withSdp)
        {
            lock (_sync)
            {
                var uri = TargetUri(target);
                var s = new Session
                {
                    Id = ++_nextSessionId, CallId = SipText.NewToken() + "@" + LocalIp, LocalTag = SipText.NewToken(),
                    LocalNameAddr = OwnNameAddr, RemoteNameAddr = $"<{uri}>", RemoteTarget = uri, OfferedInInvite = withSdp,
                };
                _sessions[s.Id] = s;
                SendInvite(s, withSdp ? Sdp(s, "sendrecv") : null, r => OnInviteAnswer(s, r));
                return s.Id;
            }
        }

        private void SendInvite(Session s, string sdp, Action<SipText> onResponse)
        {
            var req = NewRequest("INVITE", s.RemoteTarget, s);
            req.Add("Contact", ContactValue);
            req.Add("Allow", "INVITE, ACK, CANCEL, BYE, OPTIONS, INFO, NOTIFY, REFER");
            if (sdp != null)
            {
                req.Add("Content-Type", "application/sdp");
                req.Body = sdp;
            }
            SendRequest(req, onResponse, n => s.CSeq = n);
            if (!s.Confirmed)
            {
                s.Invite = req;
                s.InviteBranch = req.TopBranch;
            }
        }

        private void OnInviteAnswer(Session s, SipText r)
        {
            if (s.Confirmed || !_sessions.ContainsKey(s.Id)) return;
            if (r.Status < 200)
            {
                s.RemoteTag = SipText.Param(r["To"], "tag") ?? s.RemoteTag;
                // a challenged INVITE goes out again on a new branch and CSeq: CANCEL must name the current ones
                s.InviteBranch = r.TopBranch;
                s.Invite["CSeq"] = r["CSeq"];
                if (s.ClosedLocally)
                {
                    SendCancel(s);
                    return;
                }
                var evt = r.Status == 100 ? InviteTrying : r.Status == 183 ? InviteSessionProgress : InviteRinging;
                Raise(evt, s.Id, r.ToString(), r.Status, r.Reason);
                return;
            }

            if (r.Status / 100 == 2)
            {
                s.RemoteTag = SipText.Param(r["To"], "tag");
                s.RemoteTarget = SipText.UriOf(r["Contact"]) ?? s.RemoteTarget;
                s.Routes = r.All("Record-Route").Reverse().ToList();
                s.RemoteNameAddr = r["To"].Split(new[] { ";tag=" }, StringSplitOptions.None)[0];
                s.Confirmed = true;
                SendAck(s, r.CSeqNumber, s.OfferedInInvite ? null : Sdp(s, "sendrecv"));
                if (s.ClosedLocally)
                {
                    SendBye(s);
                    return;
                }
                Raise(InviteAnswered, s.Id, r.ToString(), r.Status, r.Reason);
                Raise(InviteConnected, s.Id, r.ToString(), r.Status, r.Reason);
                return;
            }

            _sessions.Remove(s.Id);
            if (!s.ClosedLocally)
                Raise(InviteFailure, s.Id, r.ToString(), r.Status, r.Reason);
        }

        public void Answer(int sessionId)
        {
            lock (_sync)
            {
                var s = Get(sessionId);
                if (!s.Incoming || s.Answered) return;
                s.Answered = true;
                var ok = Response(s.Invite, 200, "OK", s.LocalTag);
                ok.Add("Contact", ContactValue);
                ok.Add("Content-Type", "application/sdp");
                ok.Body = s.OfferedInInvite ? Sdp(s, AnswerDirection(s, s.Invite.Body)) : Sdp(s, "sendrecv");
                Send(ok);
            }
        }

        /// <summary>Declines an unanswered incoming call with <paramref name="code"/>.</summary>
        public void Reject(int sessionId, int code, string reason)
        {
            lock (_sync)
            {
                var s = Get(sessionId);
                if (!s.Incoming || s.Answered) return;
                s.ClosedLocally = true;
                _sessions.Remove(s.Id);
                Send(Response(s.Invite, code, reason, s.LocalTag));
            }
        }

        /// <summary>Sends an unanswered incoming call on to <paramref name="target"/> (302 with the new Contact).</summary>
        public void Redirect(int sessionId, string target)
        {
            lock (_sync)
            {
                var s = Get(sessionId);
                if (!s.Incoming || s.Answered) throw new InvalidOperationException("Only a ringing incoming call can be redirected");
                s.ClosedLocally = true;
                _sessions.Remove(s.Id);
                var r = Response(s.Invite, 302, "Moved Temporarily", s.LocalTag);
                r.Add("Contact", $"<{TargetUri(target)}>");
                Send(r);
            }
        }

        /// <summary>Ends a call: CANCEL while it rings out, 603 while it rings in, BYE once it is up.</summary>
        public void Hangup(int sessionId)
        {
            lock (_sync)
            {
                var s = Get(sessionId);
                s.ClosedLocally = true;
                if (s.Incoming && !s.Answered)
                {
                    _sessions.Remove(s.Id);
                    Send(Response(s.Invite, 603, "Decline", s.LocalTag));
                }
                else if (!s.Incoming && !s.Confirmed)
                {
                    SendCancel(s); // the session goes when the INVITE gets its final answer
                }
                else
                {
                    SendBye(s);
                }
            }
        }

        private void SendCancel(Session s)
        {
            var cancel = new SipText { Method = "CANCEL", Uri = s.Invite.Uri };
            cancel.Add("Via", "");
            cancel.Add("Max-Forwards", "70");
            cancel.Add("From", s.Invite["From"]);
            cancel.Add("To", s.Invite["To"]);
            cancel.Add("Call-ID", s.CallId);
            cancel.Add("CSeq", s.Invite.CSeqNumber + " CANCEL");
            var branch = s.InviteBranch;
            cancel["Via"] = $"SIP/2.0/{Proto} {LocalIp}:{LocalPort};rport;branch={branch}";
            Send(cancel);
        }

        private void SendBye(Session s)
        {
            _sessions.Remove(s.Id);
            SendRequest(NewRequest("BYE", s.RemoteTarget, s), null, n => s.CSeq = n);
        }

        public void Hold(int sessionId) => ReInvite(sessionId, true, null);

        public void Unhold(int sessionId) => ReInvite(sessionId, false, null);

        private void ReInvite(int sessionId, bool hold, Action then)
        {
            lock (_sync)
            {
                var s = Get(sessionId);
                if (!s.Confirmed && !s.Answered) throw new InvalidOperationException("The call is not connected");
                s.Held = hold;
                SendInvite(s, Sdp(s, hold ? "sendonly" : "sendrecv"), r =>
                {
                    if (r.Status / 100 == 2)
                        SendAck(s, r.CSeqNumber, null);
                    if (r.Status >= 200)
                        then?.Invoke();
                });
            }
        }

        /// <summary>Blind transfer: REFER to <paramref name="target"/>, optionally after putting the call on hold;
        /// the call is hung up once the far end reports the transfer went through.</summary>
        public void Refer(int sessionId, string target, bool holdFirst)
        {
            lock (_sync)
            {
                var s = Get(sessionId);
                if (holdFirst && !s.Held)
                    ReInvite(sessionId, true, () => SendRefer(s, $"<{TargetUri(target)}>", null));
                else
                    SendRefer(s, $"<{TargetUri(target)}>", null);
            }
        }

        /// <summary>Attended transfer: REFER on the held call to the far end of the consult call, replacing that call.</summary>
        public void AttendedRefer(int heldSessionId, int consultSessionId, string referredBy)
        {
            lock (_sync)
            {
                var held = Get(heldSessionId);
                var consult = Get(consultSessionId);
                var replaces = Uri.EscapeDataString($"{consult.CallId};to-tag={consult.RemoteTag};from-tag={consult.LocalTag}");
                var target = SipText.UriOf(consult.RemoteNameAddr);
                SendRefer(held, $"<{target}?Replaces={replaces}>", string.IsNullOrEmpty(referredBy) ? null : $"<{TargetUri(referredBy)}>");
            }
        }

        private void SendRefer(Session s, string referTo, string referredBy)
        {
            var req = NewRequest("REFER", s.RemoteTarget, s);
            req.Add("Contact", ContactValue);
            req.Add("Refer-To", referTo);
            req.Add("Referred-By", referredBy ?? $"<{AorUri}>");
            SendRequest(req, r =>
            {
                if (r.Status / 100 == 2)
                    s.ByeAfterRefer = true;
            }, n => s.CSeq = n);
        }

        /// <summary>Sends DTMF digits as SIP INFO (application/dtmf-relay), one after another.</summary>
        public void SendDtmf(int sessionId, string digits, int durationMs)
        {
            lock (_sync)
            {
                var s = Get(sessionId);
                foreach (var digit in digits.Where(c => char.IsDigit(c) || "*#ABCD".IndexOf(char.ToUpperInvariant(c)) >= 0))
                    s.Digits.Enqueue(digit);
                SendNextDigit(s, durationMs);
            }
        }

        private void SendNextDigit(Session s, int durationMs)
        {
            if (s.SendingDigit || s.Digits.Count == 0 || !_sessions.ContainsKey(s.Id)) return;
            s.SendingDigit = true;
            var info = NewRequest("INFO", s.RemoteTarget, s);
            info.Add("Content-Type", "application/dtmf-relay");
            info.Body = $"Signal={s.Digits.Dequeue()}\r\nDuration={durationMs}\r\n";
            SendRequest(info, r =>
            {
                if (r.Status < 200) return;
                s.SendingDigit = false;
                SendNextDigit(s, durationMs);
            }, n => s.CSeq = n);
        }

        #endregion

        #region Subscriptions

        /// <summary>SUBSCRIBE to <paramref name="eventPackage"/> of <paramref name="target"/>, refreshed before it runs out.</summary>
        public void Subscribe(string target, string eventPackage, string accept, int expires)
        {
            lock (_sync)
            {
                var sub = new Subscription
                {
                    CallId = SipText.NewToken() + "@" + LocalIp, LocalTag = SipText.NewToken(), Target = TargetUri(target),
                    Event = eventPackage, Accept = accept,
                };
                _subscriptions[sub.CallId] = sub;
                SendSubscribe(sub, expires, null);
            }
        }

        private void SendSubscribe(Subscription sub, int expires, Action done)
        {
            var req = new SipText { Method = "SUBSCRIBE", Uri = sub.Target };
            req.Add("Via", "");
            req.Add("Max-Forwards", "70");
            req.Add("From", OwnNameAddr + ";tag=" + sub.LocalTag);
            req.Add("To", $"<{sub.Target}>" + (sub.RemoteTag != null ? ";tag=" + sub.RemoteTag : ""));
            req.Add("Call-ID", sub.CallId);
            req.Add("CSeq", $"{++sub.CSeq} SUBSCRIBE");
            req.Add("Contact", ContactValue);
            req.Add("Event", sub.Event);
            req.Add("Accept", sub.Accept);
            if (sub.Accept.Contains("multipart"))
                req.Add("Supported", "eventlist");
            req.Add("Expires", expires.ToString());
            req.Add("User-Agent", UserAgent);
            SendRequest(req, r =>
            {
                if (r.Status < 200) return;
                done?.Invoke();
                if (r.Status / 100 == 2 && expires > 0)
                {
                    sub.RemoteTag ??= SipText.Param(r["To"], "tag");
                    var granted = int.TryParse(r["Expires"], out var g) ? g : expires;
                    sub.Refresh?.Dispose();
                    sub.Refresh = new Timer(_ => { lock (_sync) if (_running && _subscriptions.ContainsKey(sub.CallId)) SendSubscribe(sub, expires, null); },
                        null, Math.Max(1000, granted * 800), Timeout.Infinite);
                }
                else
                {
                    _subscriptions.Remove(sub.CallId);
                }
            }, n => sub.CSeq = n);
        }

        #endregion

        #region Requests from the far side

        private void OnRequest(SipText req)
        {
            var callId = req["Call-ID"];
            var session = _sessions.Values.FirstOrDefault(x => x.CallId == callId);
            switch (req.Method)
            {
                case "INVITE" when session == null:
                    OnIncomingInvite(req);
                    return;
                case "INVITE":
                    session.RemoteTarget = SipText.UriOf(req["Contact"]) ?? session.RemoteTarget;
                    var ok = Response(req, 200, "OK");
                    ok.Add("Contact", ContactValue);
                    ok.Add("Content-Type", "application/sdp");
                    ok.Body = Sdp(session, AnswerDirection(session, req.Body));
                    Send(ok);
                    Raise(InviteUpdated, session.Id, req.ToString());
                    return;
                case "ACK":
                    if (session != null && session.Incoming && session.Answered && !session.Confirmed)
                    {
                        session.Confirmed = true;
                        Raise(InviteConnected, session.Id, req.ToString(), whileOpen: true);
                    }
                    return;
                case "CANCEL":
                    Send(Response(req, 200, "OK"));
                    if (session != null && session.Incoming && !session.Answered)
                    {
                        _sessions.Remove(session.Id);
                        Send(Response(session.Invite, 487, "Request Terminated", session.LocalTag));
                        Raise(InviteClosed, session.Id, req.ToString());
                    }
                    return;
                case "BYE":
                    if (session == null)
                    {
                        Send(Response(req, 481, "Call/Transaction Does Not Exist"));
                        return;
                    }
                    Send(Response(req, 200, "OK"));
                    _sessions.Remove(session.Id);
                    Raise(InviteClosed, session.Id, req.ToString());
                    return;
                case "NOTIFY":
                    Send(Response(req, 200, "OK"));
                    if (session != null && (req["Event"] ?? "").StartsWith("refer", StringComparison.OrdinalIgnoreCase))
                    {
                        // message/sipfrag: "SIP/2.0 200 OK" says the transfer went through
                        var frag = req.Body.Trim().Split(' ');
                        if (session.ByeAfterRefer && frag.Length > 1 && frag[1].StartsWith("2"))
                        {
                            session.ClosedLocally = true;
                            SendBye(session);
                            Raise(InviteClosed, session.Id, req.ToString());
                        }
                    }
                    else if ((req["Subscription-State"] ?? "").StartsWith("terminated", StringComparison.OrdinalIgnoreCase))
                    {
                        _subscriptions.Remove(callId);
                    }
                    return;
                case "INFO":
                case "OPTIONS":
                    var answer = Response(req, 200, "OK");
                    answer.Add("Allow", "INVITE, ACK, CANCEL, BYE, OPTIONS, INFO, NOTIFY");
                    Send(answer);
                    return;
                default:
                    Send(Response(req, 501, "Not Implemented"));
                    return;
            }
        }

        private void OnIncomingInvite(SipText req)
        {
            var s = new Session
            {
                Id = ++_nextSessionId, Incoming = true, CallId = req["Call-ID"], LocalTag = SipText.NewToken(),
                RemoteTag = SipText.Param(req["From"], "tag"), RemoteNameAddr = req["From"].Split(new[] { ";tag=" }, StringSplitOptions.None)[0],
                LocalNameAddr = req["To"], RemoteTarget = SipText.UriOf(req["Contact"]), Routes = req.All("Record-Route").ToList(),
                Invite = req, CSeq = 0, OfferedInInvite = req.Body.Trim().Length > 0,
            };
            _sessions[s.Id] = s;
            Send(Response(req, 100, "Trying"));
            var ringing = Response(req, 180, "Ringing", s.LocalTag);
            ringing.Add("Contact", ContactValue);
            Send(ringing);
            Raise(InviteIncoming, s.Id, req.ToString());
        }

        #endregion

        #region SDP (no media: the port is only named)

        private string Sdp(Session s, string direction)
        {
            var names = new Dictionary<AUDIOCODEC_TYPE, string>
            {
                { AUDIOCODEC_TYPE.AUDIOCODEC_PCMU, "PCMU/8000" }, { AUDIOCODEC_TYPE.AUDIOCODEC_GSM, "GSM/8000" },
                { AUDIOCODEC_TYPE.AUDIOCODEC_PCMA, "PCMA/8000" }, { AUDIOCODEC_TYPE.AUDIOCODEC_G722, "G722/8000" },
                { AUDIOCODEC_TYPE.AUDIOCODEC_G729, "G729/8000" }, { AUDIOCODEC_TYPE.AUDIOCODEC_OPUS, "opus/48000/2" },
            };
            var sb = new StringBuilder();
            sb.Append("v=0\r\n");
            sb.Append($"o=- {s.Id} {++s.SdpVersion} IN IP4 {LocalIp}\r\n");
            sb.Append("s=-\r\n");
            sb.Append($"c=IN IP4 {LocalIp}\r\n");
            sb.Append("t=0 0\r\n");
            sb.Append($"m=audio {20000 + 2 * s.Id} RTP/AVP {string.Join(" ", _codecs.Select(c => (int)c))} 101\r\n");
            foreach (var codec in _codecs)
                sb.Append($"a=rtpmap:{(int)codec} {names[codec]}\r\n");
            sb.Append("a=rtpmap:101 telephone-event/8000\r\na=fmtp:101 0-15\r\n");
            sb.Append($"a={direction}\r\n");
            return sb.ToString();
        }

        /// <summary>The direction that answers an offer, keeping our own hold.</summary>
        private static string AnswerDirection(Session s, string offer)
        {
            var remote = new[] { "sendonly", "recvonly", "inactive" }.FirstOrDefault(d => offer.Contains("a=" + d));
            return remote switch
            {
                "sendonly" => s.Held ? "inactive" : "recvonly",
                "recvonly" => "sendonly",
                "inactive" => "inactive",
                _ => s.Held ? "sendonly" : "sendrecv",
            };
        }

        #endregion
    }
}
