// Stand-in SIP server (replaces the SIP PBX a softphone registers with): on 127.0.0.1 over UDP and TCP (same port), a
// registrar with digest auth, simulated far-end phones (SipLine) that ring, answer, hold, take DTMF and transfers and hang
// up, call pickup by code, and RFC 4235 dialog-info NOTIFYs for SUBSCRIBEs to a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StubServers.Sip
{
    /// <summary>Where a softphone is reached: the UDP address it sent from, or its TCP connection.</summary>
    internal sealed class Flow
    {
        public UdpClient Udp;
        public IPEndPoint Remote;
        public NetworkStream Tcp;

        public void Send(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            try
            {
                if (Tcp != null)
                    lock (Tcp) Tcp.Write(bytes, 0, bytes.Length);
                else
                    Udp.Send(bytes, bytes.Length, Remote);
            }
            catch (Exception)
            {
                // the softphone went away
            }
        }
    }

    public sealed class SipRegistration
    {
        public string User { get; internal set; }
        public string Contact { get; internal set; }
        public DateTime ExpiresUtc { get; internal set; }
        internal Flow Flow;
    }

    public sealed class SipStubServer : IStubServer
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _accounts = new Dictionary<string, string>();
        private readonly Dictionary<string, SipLine> _lines = new Dictionary<string, SipLine>();
        private readonly Dictionary<string, SipRegistration> _registrations = new Dictionary<string, SipRegistration>();
        private readonly List<SipDialog> _dialogs = new List<SipDialog>();
        private readonly List<Watcher> _watchers = new List<Watcher>();
        private readonly Dictionary<string, Action<SipMsg>> _transactions = new Dictionary<string, Action<SipMsg>>();
        private readonly HashSet<string> _nonces = new HashSet<string>();
        private readonly HashSet<string> _cancelled = new HashSet<string>();
        private UdpClient _udp;
        private TcpListener _tcp;
        private volatile bool _running;

        /// <summary>The world `StubServers sip` starts with: accounts 201..203 (password "secret"), lines 300 "Bob Far"
        /// (answers after 1 s), 301 "Carol Desk" (rings until answered or picked up), 302 "Dave Busy" (busy).</summary>
        public SipStubServer()
        {
            foreach (var user in new[] { "201", "202", "203" })
                AddAccount(user, "secret");
            AddLine("300", "Bob Far", 1000);
            AddLine("301", "Carol Desk");
            AddLine("302", "Dave Busy").Busy = true;
        }

        public string Name => "sip";
        public string Realm { get; set; } = "integrator-stub";

        /// <summary>Dialling this code before a line's number picks up the call ringing there.</summary>
        public string PickupCode { get; set; } = "*8";

        /// <summary>How long the server takes to route a call (before it rings, fails or is picked up).</summary>
        public int RingDelayMs { get; set; } = 150;

        public int Port { get; private set; }
        public string Domain => "127.0.0.1:" + Port;

        public void AddAccount(string user, string password)
        {
            lock (_sync) _accounts[user] = password;
        }

        public SipLine AddLine(string number, string name, int? answerAfterMs = null)
        {
            lock (_sync) return _lines[number] = new SipLine(this, number, name) { AnswerAfterMs = answerAfterMs };
        }

        public SipLine Line(string number)
        {
            lock (_sync) return _lines.TryGetValue(number, out var line) ? line : null;
        }

        /// <summary>The live registration of <paramref name="user"/>, or null.</summary>
        public SipRegistration Registration(string user)
        {
            lock (_sync)
                return _registrations.TryGetValue(user, out var r) && r.ExpiresUtc > DateTime.UtcNow ? r : null;
        }

        /// <summary>How many live SUBSCRIBEs watch <paramref name="number"/>.</summary>
        public int WatcherCount(string number)
        {
            lock (_sync) return _watchers.Count(w => w.Line == number && w.ExpiresUtc > DateTime.UtcNow);
        }

        #region Transport

        public int Start(int port)
        {
            for (var attempt = 0; ; attempt++)
            {
                _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
                Port = ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
                try
                {
                    _tcp = new TcpListener(IPAddress.Loopback, Port);
                    _tcp.Start();
                    break;
                }
                catch (SocketException) when (port == 0 && attempt < 20)
                {
                    _udp.Close(); // the TCP side of this free UDP port is taken: try another
                }
            }

            _running = true;
            new Thread(() =>
            {
                while (_running)
                {
                    try
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        var data = _udp.Receive(ref from);
                        OnMessage(Encoding.UTF8.GetString(data), new Flow { Udp = _udp, Remote = from });
                    }
                    catch (Exception) when (_running)
                    {
                        // an ICMP error for an earlier send; keep serving
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }) { IsBackground = true, Name = "sip stand-in udp" }.Start();
            new Thread(() =>
            {
                while (_running)
                {
                    try
                    {
                        var client = _tcp.AcceptTcpClient();
                        new Thread(() => ServeTcp(client)) { IsBackground = true, Name = "sip stand-in tcp" }.Start();
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }) { IsBackground = true, Name = "sip stand-in accept" }.Start();
            return Port;
        }

        private void ServeTcp(TcpClient client)
        {
            var stream = client.GetStream();
            var flow = new Flow { Tcp = stream, Remote = (IPEndPoint)client.Client.RemoteEndPoint };
            var buffer = new byte[65536];
            var data = new List<byte>();
            try
            {
                int n;
                while (_running && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    data.AddRange(buffer.Take(n));
                    while (SipMsg.TryFrame(data, out var text))
                    {
                        if (text.Split('\r')[0].Contains(" HTTP/1."))
                            ServeControl(text, stream);
                        else
                            OnMessage(text, flow);
                    }
                }
            }
            catch (Exception)
            {
                // connection closed
            }
            client.Close();
        }

        /// <summary>
        /// An HTTP request on the TCP port, to the stand-in itself: `POST /stub/incoming?from=LINE&amp;to=ACCOUNT`
        /// has the line call the registered account (as a caller from outside would).
        /// </summary>
        private void ServeControl(string request, NetworkStream stream)
        {
            var target = request.Split(' ')[1];
            var q = System.Web.HttpUtility.ParseQueryString(target.Contains("?") ? target.Substring(target.IndexOf('?')) : "");
            string status = "200 OK", body;
            try
            {
                if (!target.StartsWith("/stub/incoming"))
                    throw new InvalidOperationException("no such request");
                var line = Line(q["from"] ?? "") ?? throw new InvalidOperationException($"{q["from"]} is no line");
                line.Dial(q["to"] ?? "");
                body = $"{line.Number} calls {q["to"]}";
            }
            catch (InvalidOperationException e)
            {
                status = "404 Not Found";
                body = e.Message;
            }
            var bytes = Encoding.UTF8.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: text/plain\r\nContent-Length: {Encoding.UTF8.GetByteCount(body + "\n")}\r\nConnection: close\r\n\r\n{body}\n");
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            _running = false;
            _udp?.Close();
            _tcp?.Stop();
        }

        private void OnMessage(string text, Flow flow)
        {
            SipMsg msg;
            try
            {
                msg = SipMsg.Parse(text);
            }
            catch (Exception)
            {
                return;
            }

            lock (_sync)
            {
                if (!msg.IsRequest)
                {
                    var branch = msg.TopBranch ?? "";
                    if (msg.CSeqMethod != "CANCEL" && _transactions.TryGetValue(branch, out var onResponse))
                    {
                        if (msg.Status >= 200) _transactions.Remove(branch);
                        onResponse?.Invoke(msg);
                    }
                    return;
                }
                OnRequest(msg, flow);
            }
        }

        private void After(int ms, Action action) =>
            Task.Delay(ms).ContinueWith(_ =>
            {
                lock (_sync)
                    if (_running) action();
            });

        private SipMsg Response(SipMsg req, int code, string reason, string toTag = null)
        {
            var r = new SipMsg { Status = code, Reason = reason };
            foreach (var via in req.All("Via"))
                r.Add("Via", via);
            r.Add("From", req["From"]);
            r.Add("To", toTag != null && req.ToTag == null ? req["To"] + ";tag=" + toTag : req["To"]);
            r.Add("Call-ID", req["Call-ID"]);
            r.Add("CSeq", req["CSeq"]);
            r.Add("Server", "Integrator SIP stand-in");
            return r;
        }

        private void Reply(Flow flow, SipMsg req, int code, string reason, string toTag = null, Action<SipMsg> fill = null)
        {
            var r = Response(req, code, reason, toTag);
            fill?.Invoke(r);
            flow.Send(r.ToString());
        }

        private void SendRequest(Flow flow, SipMsg req, Action<SipMsg> onResponse)
        {
            var branch = "z9hG4bK" + SipMsg.Token();
            req["Via"] = $"SIP/2.0/{(flow.Tcp != null ? "TCP" : "UDP")} 127.0.0.1:{Port};branch={branch}";
            if (req.Method != "ACK")
                _transactions[branch] = onResponse;
            flow.Send(req.ToString());
        }

        private SipMsg InDialog(SipDialog d, string method)
        {
            var req = new SipMsg { Method = method, Uri = d.RemoteTarget };
            req.Add("Via", "").Add("Max-Forwards", "70");
            req.Add("From", d.LocalNameAddr + ";tag=" + d.LocalTag);
            req.Add("To", d.RemoteNameAddr + (d.RemoteTag != null ? ";tag=" + d.RemoteTag : ""));
            req.Add("Call-ID", d.CallId);
            req.Add("CSeq", $"{(method == "ACK" || method == "CANCEL" ? d.CSeq : ++d.CSeq)} {method}");
            return req;
        }

        private string ContactOf(string user) => $"<sip:{user}@127.0.0.1:{Port}>";

        private string NameAddr(SipLine line) => $"\"{line.Name}\" <sip:{line.Number}@{Domain}>";

        private static string DisplayOf(string nameAddr)
        {
            var lt = nameAddr.IndexOf('<');
            return lt > 0 ? nameAddr.Substring(0, lt).Trim().Trim('"') : null;
        }

        private string Sdp(string direction) =>
            $"v=0\r\no=stub {Port} 1 IN IP4 127.0.0.1\r\ns=-\r\nc=IN IP4 127.0.0.1\r\nt=0 0\r\n" +
            $"m=audio {30000 + Port % 1000 * 2} RTP/AVP 0 101\r\na=rtpmap:0 PCMU/8000\r\na=rtpmap:101 telephone-event/8000\r\na={direction}\r\n";

        private static string AnswerTo(string offer) =>
            offer.Contains("a=sendonly") ? "recvonly" : offer.Contains("a=inactive") ? "inactive" : offer.Contains("a=recvonly") ? "sendonly" : "sendrecv";

        #endregion

        #region Requests

        private void OnRequest(SipMsg req, Flow flow)
        {
            var dialog = _dialogs.FirstOrDefault(d => d.CallId == req["Call-ID"]);
            switch (req.Method)
            {
                case "REGISTER":
                    OnRegister(req, flow);
                    break;
                case "OPTIONS":
                    Reply(flow, req, 200, "OK", null, r => r.Add("Allow", "INVITE, ACK, CANCEL, BYE, OPTIONS, INFO, REFER, SUBSCRIBE, NOTIFY"));
                    break;
                case "INVITE" when dialog != null && req.ToTag != null:
                    OnReInvite(dialog, req, flow);
                    break;
                case "INVITE":
                    OnInvite(req, flow);
                    break;
                case "ACK":
                    if (dialog != null) dialog.Confirmed = true;
                    break;
                case "CANCEL":
                    // Every CANCEL is answered with 200, even one that matches no INVITE this
                    // server has seen. A SIP server answers a CANCEL with no matching transaction
                    // with 481.
                    Reply(flow, req, 200, "OK");
                    if (dialog == null)
                        _cancelled.Add(req.TopBranch); // not routed yet
                    else if (!dialog.Uac && !dialog.Confirmed && dialog.Call?.State != "confirmed")
                    {
                        Reply(dialog.Flow, dialog.Invite, 487, "Request Terminated", dialog.LocalTag);
                        EndDialog(dialog);
                    }
                    break;
                case "BYE":
                    if (dialog == null)
                    {
                        Reply(flow, req, 481, "Call/Transaction Does Not Exist");
                        break;
                    }
                    Reply(flow, req, 200, "OK");
                    EndDialog(dialog);
                    break;
                case "INFO":
                    if (dialog?.Call != null && dialog.Call.Line.Call == dialog.Call)
                    {
                        var signal = req.Body.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("Signal=", StringComparison.OrdinalIgnoreCase));
                        if (signal != null)
                            dialog.Call.Line.Digits += signal.Substring(7).Trim();
                    }
                    Reply(flow, req, dialog == null ? 481 : 200, dialog == null ? "Call/Transaction Does Not Exist" : "OK");
                    break;
                case "REFER" when dialog?.Call != null:
                    OnRefer(dialog, req, flow);
                    break;
                case "SUBSCRIBE":
                    OnSubscribe(req, flow);
                    break;
                default:
                    Reply(flow, req, dialog == null && req.Method != "NOTIFY" ? 501 : 481, dialog == null && req.Method != "NOTIFY" ? "Not Implemented" : "Call/Transaction Does Not Exist");
                    break;
            }
        }

        /// <summary>Checks the digest answer of a request; sends the challenge (no answer yet) or 403 (wrong answer).</summary>
        private bool Authenticate(SipMsg req, Flow flow, bool proxy)
        {
            var answer = req[proxy ? "Proxy-Authorization" : "Authorization"];
            if (answer == null)
            {
                var nonce = SipMsg.Token() + SipMsg.Token();
                _nonces.Add(nonce);
                Reply(flow, req, proxy ? 407 : 401, proxy ? "Proxy Authentication Required" : "Unauthorized", null,
                    r => r.Add(proxy ? "Proxy-Authenticate" : "WWW-Authenticate", $"Digest realm=\"{Realm}\", nonce=\"{nonce}\", qop=\"auth\", algorithm=MD5"));
                return false;
            }

            var d = SipMsg.DigestParams(answer);
            string Get(string key) => d.TryGetValue(key, out var v) ? v : "";
            var ok = _accounts.TryGetValue(Get("username"), out var password) && _nonces.Contains(Get("nonce")) && Get("realm") == Realm;
            if (ok)
            {
                var ha1 = SipMsg.Md5($"{Get("username")}:{Realm}:{password}");
                var ha2 = SipMsg.Md5($"{req.Method}:{Get("uri")}");
                var expected = d.ContainsKey("qop")
                    ? SipMsg.Md5($"{ha1}:{Get("nonce")}:{Get("nc")}:{Get("cnonce")}:{Get("qop")}:{ha2}")
                    : SipMsg.Md5($"{ha1}:{Get("nonce")}:{ha2}");
                ok = expected == Get("response");
            }
            if (!ok)
                Reply(flow, req, 403, "Forbidden");
            return ok;
        }

        private void OnRegister(SipMsg req, Flow flow)
        {
            if (!Authenticate(req, flow, false)) return;
            var user = SipMsg.UserOf(req["To"]);
            var contact = req["Contact"];
            var expires = int.TryParse(SipMsg.Param(contact, "expires") ?? req["Expires"], out var e) ? Math.Min(e, 3600) : 3600;
            if (contact == null)
            {
                // A REGISTER without a Contact gets a bare 200 here. A SIP registrar answers such
                // a query by listing the user's current bindings in Contact headers.
                Reply(flow, req, 200, "OK"); // a query of the bindings
                return;
            }
            if (expires == 0 || contact.Trim() == "*")
            {
                _registrations.Remove(user);
                Reply(flow, req, 200, "OK");
                return;
            }
            // Each user keeps only one binding, so a REGISTER from a second device replaces the
            // first. A SIP registrar keeps every contact bound to the address, and each one
            // expires on its own.
            _registrations[user] = new SipRegistration
            {
                User = user, Contact = SipMsg.UriOf(contact), Flow = flow, ExpiresUtc = DateTime.UtcNow.AddSeconds(expires),
            };
            Reply(flow, req, 200, "OK", null, r => r.Add("Contact", $"<{SipMsg.UriOf(contact)}>;expires={expires}").Add("Expires", expires.ToString()));
        }

        private SipDialog NewUasDialog(SipMsg req, Flow flow)
        {
            var d = new SipDialog
            {
                CallId = req["Call-ID"], LocalTag = SipMsg.Token(), RemoteTag = req.FromTag, LocalNameAddr = req["To"],
                RemoteNameAddr = req["From"].Split(new[] { ";tag=" }, StringSplitOptions.None)[0],
                RemoteTarget = SipMsg.UriOf(req["Contact"]), Flow = flow, Invite = req,
            };
            _dialogs.Add(d);
            return d;
        }

        private void OnInvite(SipMsg req, Flow flow)
        {
            if (!Authenticate(req, flow, true)) return;
            Reply(flow, req, 100, "Trying");
            // like a PBX, it takes a moment to route the call before any other answer
            After(RingDelayMs, () => Route(req, flow));
        }

        private void Route(SipMsg req, Flow flow)
        {
            var target = SipMsg.UserOf(req.Uri);
            if (_cancelled.Remove(req.TopBranch))
            {
                Reply(flow, req, 487, "Request Terminated", SipMsg.Token());
                return;
            }
            if (target.StartsWith(PickupCode) && target.Length > PickupCode.Length)
            {
                OnPickup(req, flow, target.Substring(PickupCode.Length));
                return;
            }
            if (!_lines.TryGetValue(target, out var line))
            {
                Reply(flow, req, _registrations.ContainsKey(target) ? 480 : 404, _registrations.ContainsKey(target) ? "Temporarily Unavailable" : "Not Found");
                return;
            }
            if (line.Busy || line.Call != null)
            {
                Reply(flow, req, 486, "Busy Here");
                return;
            }

            var d = NewUasDialog(req, flow);
            var call = new LineCall
            {
                Line = line, Direction = "recipient", State = "early", PeerNumber = SipMsg.UserOf(req["From"]), PeerName = DisplayOf(req["From"]), Sip = d,
            };
            d.Call = call;
            line.Call = call;
            Reply(flow, req, 180, "Ringing", d.LocalTag, r => r.Add("Contact", ContactOf(line.Number)).Add("P-Asserted-Identity", NameAddr(line)));
            Changed(line);
            if (line.AnswerAfterMs is int ms)
                After(ms, () =>
                {
                    if (line.Call == call && call.State == "early") Answer(line);
                });
        }

        private void OnReInvite(SipDialog d, SipMsg req, Flow flow)
        {
            d.RemoteTarget = SipMsg.UriOf(req["Contact"]) ?? d.RemoteTarget;
            if (d.Call != null && d.Call.Line.Call == d.Call)
                d.Call.Line.IsHeld = req.Body.Contains("a=sendonly") || req.Body.Contains("a=inactive");
            Reply(flow, req, 200, "OK", null, r =>
            {
                r.Add("Contact", ContactOf(d.Call?.Line.Number ?? "stub")).Add("Content-Type", "application/sdp");
                r.Body = Sdp(AnswerTo(req.Body));
            });
        }

        /// <summary>Pickup by code: the call ringing at <paramref name="number"/> from another line is put through to the
        /// softphone that dialled the code, and stops ringing there.</summary>
        private void OnPickup(SipMsg req, Flow flow, string number)
        {
            if (!_lines.TryGetValue(number, out var ringing) || ringing.Call?.Direction != "recipient" || ringing.Call.State != "early" ||
                ringing.Call.Peer == null)
            {
                Reply(flow, req, 480, "Temporarily Unavailable");
                return;
            }

            var callerCall = ringing.Call.Peer;
            var callerLine = callerCall.Line;
            ringing.Call.Peer = null;
            End(ringing.Call);

            var d = NewUasDialog(req, flow);
            var call = new LineCall
            {
                Line = callerLine, Direction = "initiator", State = "confirmed", PeerNumber = SipMsg.UserOf(req["From"]),
                PeerName = DisplayOf(req["From"]), Sip = d,
            };
            d.Call = call;
            callerLine.Call = call;
            Reply(flow, req, 200, "OK", d.LocalTag, r =>
            {
                r.Add("Contact", ContactOf(callerLine.Number)).Add("P-Asserted-Identity", NameAddr(callerLine)).Add("Content-Type", "application/sdp");
                r.Body = Sdp(AnswerTo(req.Body));
            });
            Changed(callerLine);
        }

        private void OnRefer(SipDialog d, SipMsg req, Flow flow)
        {
            var line = d.Call.Line;
            var referTo = SipMsg.UriOf(req["Refer-To"] ?? "");
            var target = SipMsg.UserOf(referTo);
            var q = referTo.IndexOf("?Replaces=", StringComparison.OrdinalIgnoreCase);
            var replaces = q >= 0 ? Uri.UnescapeDataString(referTo.Substring(q + 10).Split('&')[0]) : null;
            Reply(flow, req, 202, "Accepted", null, r => r.Add("Contact", ContactOf(line.Number)));
            NotifyRefer(d, "SIP/2.0 100 Trying", false);

            if (line.Call != d.Call)
            {
                NotifyRefer(d, "SIP/2.0 481 Call/Transaction Does Not Exist", true);
                return;
            }

            if (replaces != null)
            {
                // attended: the line is joined to the line of the replaced dialog, which hangs up on the softphone
                var other = _dialogs.FirstOrDefault(x => x.CallId == replaces.Split(';')[0] && x.Call != null && x.Call.Line.Call == x.Call);
                if (other == null)
                {
                    NotifyRefer(d, "SIP/2.0 481 Call/Transaction Does Not Exist", true);
                    return;
                }
                var otherLine = other.Call.Line;
                SendRequest(other.Flow, InDialog(other, "BYE"), null);
                other.Ended = true;
                _dialogs.Remove(other);
                Connect(line, otherLine, "confirmed");
                line.TransferredTo = otherLine.Number;
                NotifyRefer(d, "SIP/2.0 200 OK", true);
                return;
            }

            if (!_lines.TryGetValue(target, out var to) || to == line)
            {
                NotifyRefer(d, "SIP/2.0 404 Not Found", true);
                return;
            }
            if (to.Busy || to.Call != null)
            {
                NotifyRefer(d, "SIP/2.0 486 Busy Here", true);
                return;
            }
            line.TransferredTo = target;
            line.Call = null;
            line.IsHeld = false;
            Dial(line, target);
            NotifyRefer(d, "SIP/2.0 200 OK", true);
        }

        private void NotifyRefer(SipDialog d, string sipfrag, bool final)
        {
            var notify = InDialog(d, "NOTIFY");
            notify.Add("Event", "refer");
            notify.Add("Subscription-State", final ? "terminated;reason=noresource" : "active;expires=60");
            notify.Add("Contact", ContactOf(d.Call?.Line.Number ?? "stub"));
            notify.Add("Content-Type", "message/sipfrag;version=2.0");
            notify.Body = sipfrag + "\r\n";
            SendRequest(d.Flow, notify, null);
        }

        private void OnSubscribe(SipMsg req, Flow flow)
        {
            var w = req.ToTag != null ? _watchers.FirstOrDefault(x => x.CallId == req["Call-ID"] && x.LocalTag == req.ToTag) : null;
            if (req.ToTag != null && w == null)
            {
                Reply(flow, req, 481, "Subscription Does Not Exist");
                return;
            }
            if (w == null && !Authenticate(req, flow, true)) return;
            if (!(req["Event"] ?? "").Trim().StartsWith("dialog", StringComparison.OrdinalIgnoreCase))
            {
                Reply(flow, req, 489, "Bad Event");
                return;
            }
            var number = SipMsg.UserOf(req.Uri);
            if (w == null && !_lines.ContainsKey(number))
            {
                Reply(flow, req, 404, "Not Found");
                return;
            }

            var expires = int.TryParse(req["Expires"], out var e) ? Math.Min(e, 3600) : 3600;
            if (w == null)
            {
                w = new Watcher
                {
                    CallId = req["Call-ID"], LocalTag = SipMsg.Token(), RemoteTag = req.FromTag,
                    RemoteNameAddr = req["From"].Split(new[] { ";tag=" }, StringSplitOptions.None)[0], Line = number,
                };
                _watchers.Add(w);
            }
            w.Flow = flow;
            w.RemoteTarget = SipMsg.UriOf(req["Contact"]) ?? w.RemoteTarget;
            w.ExpiresUtc = DateTime.UtcNow.AddSeconds(expires);
            Reply(flow, req, 200, "OK", w.LocalTag, r => r.Add("Expires", expires.ToString()).Add("Contact", ContactOf(number)));
            if (expires == 0)
                _watchers.Remove(w);
            SendDialogInfo(w, expires == 0 ? "terminated;reason=timeout" : "active;expires=" + expires);
        }

        #endregion

        #region Lines

        internal void Dial(SipLine line, string number)
        {
            lock (_sync)
            {
                if (line.Call != null) throw new InvalidOperationException($"{line.Number} is in a call");
                if (_lines.TryGetValue(number, out var other))
                {
                    if (other.Busy || other.Call != null)
                        throw new InvalidOperationException($"{number} is busy");
                    Connect(line, other, "early");
                    var ringing = other.Call;
                    if (other.AnswerAfterMs is int ms)
                        After(ms, () =>
                        {
                            if (other.Call == ringing && ringing.State == "early") Answer(other);
                        });
                    return;
                }

                var reg = _registrations.TryGetValue(number, out var r) && r.ExpiresUtc > DateTime.UtcNow ? r : null;
                if (reg == null) throw new InvalidOperationException($"{number} is neither a line nor registered");

                var d = new SipDialog
                {
                    Uac = true, CallId = SipMsg.Token() + "@127.0.0.1", LocalTag = SipMsg.Token(), LocalNameAddr = NameAddr(line),
                    RemoteNameAddr = $"<sip:{number}@{Domain}>", RemoteTarget = reg.Contact, Flow = reg.Flow,
                };
                var call = new LineCall { Line = line, Direction = "initiator", State = "trying", PeerNumber = number, Sip = d };
                d.Call = call;
                line.Call = call;
                _dialogs.Add(d);
                var invite = InDialog(d, "INVITE");
                invite.Add("Contact", ContactOf(line.Number)).Add("Content-Type", "application/sdp");
                invite.Body = Sdp("sendrecv");
                d.Invite = invite;
                SendRequest(d.Flow, invite, resp => OnLineInviteResponse(d, resp));
                Changed(line);
            }
        }

        private void OnLineInviteResponse(SipDialog d, SipMsg r)
        {
            if (r.Status < 200)
            {
                if (r.Status > 100 && d.Call.State == "trying" && d.Call.Line.Call == d.Call)
                {
                    d.RemoteTag = r.ToTag;
                    d.Call.State = "early";
                    Changed(d.Call.Line);
                }
                return;
            }
            d.RemoteTag = r.ToTag;
            if (r.Status >= 300)
            {
                var ack = InDialog(d, "ACK");
                ack["Via"] = d.Invite["Via"];
                d.Flow.Send(ack.ToString());
                EndDialog(d);
                // deflected (302): the line calls the line the softphone named
                var to = r.Status / 100 == 3 ? SipMsg.UserOf(r["Contact"]) : null;
                if (to != null && _lines.TryGetValue(to, out var other) && !other.Busy && other.Call == null && d.Call.Line.Call == null)
                {
                    d.Call.Line.TransferredTo = to;
                    Dial(d.Call.Line, to);
                }
                return;
            }
            d.RemoteTarget = SipMsg.UriOf(r["Contact"]) ?? d.RemoteTarget;
            d.RemoteNameAddr = r["To"].Split(new[] { ";tag=" }, StringSplitOptions.None)[0];
            d.Confirmed = true;
            SendRequest(d.Flow, InDialog(d, "ACK"), null);
            if (d.Ended || d.Call.Line.Call != d.Call)
            {
                SendRequest(d.Flow, InDialog(d, "BYE"), null); // hung up while it rang
                return;
            }
            d.Call.State = "confirmed";
            d.Call.PeerName = DisplayOf(r["To"]);
            Changed(d.Call.Line);
        }

        /// <summary>Puts two lines in a call with each other (no SIP: both are simulated here).</summary>
        private void Connect(SipLine from, SipLine to, string state)
        {
            var a = new LineCall { Line = from, Direction = "initiator", State = state, PeerNumber = to.Number, PeerName = to.Name };
            var b = new LineCall { Line = to, Direction = "recipient", State = state, PeerNumber = from.Number, PeerName = from.Name, Peer = a };
            a.Peer = b;
            from.Call = a;
            to.Call = b;
            Changed(from);
            Changed(to);
        }

        internal void Answer(SipLine line)
        {
            lock (_sync)
            {
                var call = line.Call;
                if (call == null || call.Direction != "recipient" || call.State == "confirmed") return;
                call.State = "confirmed";
                if (call.Peer != null)
                {
                    call.Peer.State = "confirmed";
                    Changed(call.Peer.Line);
                }
                else
                {
                    var d = call.Sip;
                    Reply(d.Flow, d.Invite, 200, "OK", d.LocalTag, r =>
                    {
                        r.Add("Contact", ContactOf(line.Number)).Add("P-Asserted-Identity", NameAddr(line)).Add("Content-Type", "application/sdp");
                        r.Body = Sdp(d.Invite.Body.Contains("m=audio") ? AnswerTo(d.Invite.Body) : "sendrecv");
                    });
                }
                Changed(line);
            }
        }

        internal void Hangup(SipLine line)
        {
            lock (_sync)
            {
                var call = line.Call;
                if (call == null) return;
                if (call.Peer != null)
                {
                    End(call.Peer);
                }
                else if (call.Sip != null)
                {
                    var d = call.Sip;
                    if (d.Uac && !d.Confirmed)
                    {
                        var cancel = InDialog(d, "CANCEL");
                        cancel["To"] = d.RemoteNameAddr; // the To of the INVITE
                        cancel["Via"] = d.Invite["Via"];
                        d.Flow.Send(cancel.ToString());
                    }
                    else if (!d.Uac && call.State != "confirmed")
                    {
                        Reply(d.Flow, d.Invite, 603, "Decline", d.LocalTag);
                    }
                    else
                    {
                        SendRequest(d.Flow, InDialog(d, "BYE"), null);
                    }
                    d.Ended = true;
                    if (d.Confirmed || !d.Uac) _dialogs.Remove(d);
                }
                End(call);
            }
        }

        /// <summary>The line puts the softphone at the other end on hold (re-INVITE sendonly) or takes it back.</summary>
        internal void ReInvite(SipLine line, bool hold)
        {
            lock (_sync)
            {
                var d = line.Call?.Sip;
                if (d == null || line.Call.State != "confirmed") throw new InvalidOperationException($"{line.Number} has no SIP call up");
                var invite = InDialog(d, "INVITE");
                invite.Add("Contact", ContactOf(line.Number)).Add("Content-Type", "application/sdp");
                invite.Body = Sdp(hold ? "sendonly" : "sendrecv");
                SendRequest(d.Flow, invite, r =>
                {
                    if (r.Status / 100 == 2)
                    {
                        var ack = InDialog(d, "ACK");
                        ack["CSeq"] = r.CSeqNumber + " ACK";
                        SendRequest(d.Flow, ack, null);
                    }
                });
            }
        }

        private void EndDialog(SipDialog d)
        {
            d.Ended = true;
            _dialogs.Remove(d);
            if (d.Call != null) End(d.Call);
        }

        private void End(LineCall call)
        {
            var line = call.Line;
            if (line.Call != call) return;
            call.State = "terminated";
            Changed(line);
            line.Call = null;
            line.IsHeld = false;
            if (call.Peer != null && call.Peer.Line.Call == call.Peer)
            {
                call.Peer.Peer = null;
                End(call.Peer);
            }
        }

        #endregion

        #region Dialog-info

        private void Changed(SipLine line)
        {
            foreach (var w in _watchers.Where(x => x.Line == line.Number && x.ExpiresUtc > DateTime.UtcNow).ToList())
                SendDialogInfo(w, "active;expires=" + Math.Max(0, (int)(w.ExpiresUtc - DateTime.UtcNow).TotalSeconds));
        }

        private void SendDialogInfo(Watcher w, string subscriptionState)
        {
            var line = _lines[w.Line];
            var entity = $"sip:{line.Number}@{Domain}";
            var sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            sb.Append($"<dialog-info xmlns=\"urn:ietf:params:xml:ns:dialog-info\" version=\"{w.Version++}\" state=\"full\" entity=\"{entity}\">\r\n");
            var call = line.Call;
            if (call != null)
            {
                sb.Append($"  <dialog id=\"{call.Id}\" direction=\"{call.Direction}\">\r\n");
                sb.Append($"    <state>{call.State}</state>\r\n");
                sb.Append($"    <remote><identity display=\"{Xml(call.PeerName)}\">sip:{call.PeerNumber}@{Domain}</identity></remote>\r\n");
                sb.Append($"    <local><identity display=\"{Xml(line.Name)}\">{entity}</identity></local>\r\n");
                sb.Append("  </dialog>\r\n");
            }
            sb.Append("</dialog-info>\r\n");

            var notify = new SipMsg { Method = "NOTIFY", Uri = w.RemoteTarget };
            notify.Add("Via", "").Add("Max-Forwards", "70");
            notify.Add("From", $"<{entity}>;tag={w.LocalTag}");
            notify.Add("To", w.RemoteNameAddr + ";tag=" + w.RemoteTag);
            notify.Add("Call-ID", w.CallId);
            notify.Add("CSeq", $"{++w.CSeq} NOTIFY");
            notify.Add("Contact", ContactOf(line.Number));
            notify.Add("Event", "dialog");
            notify.Add("Subscription-State", subscriptionState);
            notify.Add("Content-Type", "application/dialog-info+xml");
            notify.Body = sb.ToString();
            SendRequest(w.Flow, notify, null);
        }

        private static string Xml(string s) => System.Security.SecurityElement.Escape(s ?? "");

        #endregion
    }
}
