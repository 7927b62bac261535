// Replaces the PortSIP VoIP SDK: a small SIP user agent (RFC 3261 signalling over UDP or TCP, digest auth, no media)
// under the calls Device.Sip.Client.SipClient makes. Every message goes through the outbound proxy it is started with.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PortSIP
{
    public sealed class SipStackEventArgs : EventArgs
    {
        public int SessionId { get; internal set; }
        public int StatusCode { get; internal set; }
        public string Reason { get; internal set; }

        /// <summary>The SIP message text that caused the event (null when none did).</summary>
        public string Message { get; internal set; }
    }

    public sealed partial class SipStack : IDisposable
    {
        private sealed class Session
        {
            public int Id;
            public string CallId, LocalTag, RemoteTag, LocalNameAddr, RemoteNameAddr, RemoteTarget;
            public List<string> Routes = new List<string>();
            public int CSeq = 1;
            public bool Incoming, Confirmed, Answered, Held, ClosedLocally, ByeAfterRefer, OfferedInInvite;
            public SipText Invite;
            public string InviteBranch;
            public int SdpVersion;
            public readonly Queue<char> Digits = new Queue<char>();
            public bool SendingDigit;
        }

        private sealed class Pending
        {
            public SipText Request;
            public Action<SipText> OnResponse;
            public Action<int> OnCSeq;
            public bool Authed;
        }

        private sealed class Subscription
        {
            public string CallId, LocalTag, RemoteTag, Target, Event, Accept;
            public int CSeq = 1;
            public Timer Refresh;
        }

        private readonly object _sync = new object();
        private readonly Dictionary<int, Session> _sessions = new Dictionary<int, Session>();
        private readonly Dictionary<string, Pending> _pending = new Dictionary<string, Pending>();
        private readonly Dictionary<string, Subscription> _subscriptions = new Dictionary<string, Subscription>();
        private readonly BlockingCollection<Action> _events = new BlockingCollection<Action>();
        private int _nextSessionId;

        private TRANSPORT_TYPE _transport;
        private UdpClient _udp;
        private TcpClient _tcp;
        private Stream _stream;
        private IPEndPoint _proxy;
        private volatile bool _running;

        private string _user, _authName, _password, _domain, _displayName;
        private readonly string _regCallId = SipText.NewToken(), _regTag = SipText.NewToken();
        private int _regCSeq;
        private Timer _regTimer;
        private AUDIOCODEC_TYPE[] _codecs = { AUDIOCODEC_TYPE.AUDIOCODEC_PCMU, AUDIOCODEC_TYPE.AUDIOCODEC_PCMA };

        public SipStack(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        /// <summary>The licence key the engine was created with (kept as given; this engine does not judge it).</summary>
        public string LicenseKey { get; }

        public string UserAgent { get; set; } = "SipStack";
        public string LocalIp { get; private set; }
        public int LocalPort { get; private set; }
        public DateTime LastReceivedUtc { get; private set; } = DateTime.MinValue;
        public bool IsRegistered { get; private set; }

        /// <summary>Sound devices: this engine carries no media, so it has none.</summary>
        public string[] PlayoutDevices { get; } = new string[0];
        public string[] RecordingDevices { get; } = new string[0];

        public event EventHandler<SipStackEventArgs> RegisterSuccess, RegisterFailure;
        public event EventHandler<SipStackEventArgs> InviteIncoming, InviteTrying, InviteSessionProgress, InviteRinging,
            InviteAnswered, InviteFailure, InviteUpdated, InviteConnected, InviteClosed;
        public event EventHandler<SipStackEventArgs> SignalingReceived, SignalingSending;

        private string Proto => _transport == TRANSPORT_TYPE.TRANSPORT_TCP ? "TCP" : "UDP";
        private string AorUri => $"sip:{_user}@{_domain}";
        private string OwnNameAddr => string.IsNullOrEmpty(_displayName) ? $"<{AorUri}>" : $"\"{_displayName}\" <{AorUri}>";
        private string ContactValue => $"<sip:{_user}@{LocalIp}:{LocalPort}" + (_transport == TRANSPORT_TYPE.TRANSPORT_TCP ? ";transport=tcp>" : ">");

        #region Transport

        /// <summary>Opens the transport from <paramref name="localIp"/> ("0.0.0.0" or empty: the address that reaches the proxy).</summary>
        public void Start(TRANSPORT_TYPE transport, string localIp, string proxyHost, int proxyPort)
        {
            // The PortSIP SDK can carry SIP over TLS, but this stub throws here instead of opening
            // a TLS connection, so callers must pick UDP or TCP.
            if (transport == TRANSPORT_TYPE.TRANSPORT_TLS)
                throw new NotSupportedException("TLS transport is not available in this SIP engine");

            _transport = transport;
            var address = IPAddress.TryParse(proxyHost, out var parsed)
                ? parsed
                : Dns.GetHostAddresses(proxyHost).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            _proxy = new IPEndPoint(address, proxyPort);

            IPAddress local;
            if (string.IsNullOrEmpty(localIp) || localIp == "0.0.0.0")
            {
                using var probe = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                probe.Connect(_proxy);
                local = ((IPEndPoint)probe.LocalEndPoint).Address;
            }
            else
            {
                local = IPAddress.Parse(localIp);
            }

            if (transport == TRANSPORT_TYPE.TRANSPORT_UDP)
            {
                _udp = new UdpClient(new IPEndPoint(local, 0));
                LocalPort = ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
            }
            else
            {
                _tcp = new TcpClient(new IPEndPoint(local, 0));
                _tcp.Connect(_proxy);
                _stream = _tcp.GetStream();
                LocalPort = ((IPEndPoint)_tcp.Client.LocalEndPoint).Port;
            }

            LocalIp = local.ToString();
            _running = true;
            new Thread(ReadLoop) { IsBackground = true, Name = "SipStack reader" }.Start();
            new Thread(() =>
            {
                foreach (var action in _events.GetConsumingEnumerable())
                {
                    try { action(); }
                    catch { /* a handler's fault must not stop the event loop */ }
                }
            }) { IsBackground = true, Name = "SipStack events" }.Start();
        }

        private void ReadLoop()
        {
            var buffer = new byte[65536];
            var pending = new List<byte>();
            while (_running)
            {
                try
                {
                    if (_udp != null)
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        var data = _udp.Receive(ref from);
                        Receive(Encoding.UTF8.GetString(data));
                        continue;
                    }

                    var n = _stream.Read(buffer, 0, buffer.Length);
                    if (n <= 0) break;
                    pending.AddRange(buffer.Take(n));
                    while (TryFrame(pending, out var text))
                        Receive(text);
                }
                catch (Exception) when (!_running)
                {
                    break;
                }
                catch (SocketException)
                {
                    // an ICMP "port unreachable" from an earlier send; keep reading
                }
                catch (IOException)
                {
                    break;
                }
            }
        }

        /// <summary>Cuts one message off a TCP byte stream (headers up to the blank line, then Content-Length bytes).</summary>
        internal static bool TryFrame(List<byte> data, out string text)
        {
            text = null;
            while (data.Count >= 2 && data[0] == '\r' && data[1] == '\n')
                data.RemoveRange(0, 2);
            var raw = data.ToArray();
            var end = -1;
            for (var i = 0; i + 3 < raw.Length; i++)
                if (raw[i] == '\r' && raw[i + 1] == '\n' && raw[i + 2] == '\r' && raw[i + 3] == '\n') { end = i; break; }
            if (end < 0) return false;
            var head = SipText.Parse(Encoding.UTF8.GetString(raw, 0, end));
            var length = int.TryParse(head["Content-Length"], out var l) ? l : 0;
            if (raw.Length < end + 4 + length) return false;
            text = Encoding.UTF8.GetString(raw, 0, end + 4 + length);
            data.RemoveRange(0, end + 4 + length);
            return true;
        }

        private void Send(SipText message)
        {
            var text = message.ToString();
            Raise(SignalingSending, 0, text);
            var bytes = Encoding.UTF8.GetBytes(text);
            if (_udp != null)
                _udp.Send(bytes, bytes.Length, _proxy);
            else
                lock (_stream) _stream.Write(bytes, 0, bytes.Length);
        }

        private void Receive(string text)
        {
            LastReceivedUtc = DateTime.UtcNow;
            Raise(SignalingReceived, 0, text);
            SipText message;
            try
            {
                message = SipText.Parse(text);
            }
            catch (Exception)
            {
                return; // not a SIP message
            }

            lock (_sync)
            {
                if (message.IsRequest)
                    OnRequest(message);
                else
                    OnResponse(message);
            }
        }

        private void Raise(EventHandler<SipStackEventArgs> handler, int sessionId, string message, int code = 0, string reason = null, bool whileOpen = false)
        {
            var args = new SipStackEventArgs { SessionId = sessionId, Message = message, StatusCode = code, Reason = reason };
            try
            {
                // whileOpen: not raised for a session hung up before the event is delivered.
                _events.Add(() =>
                {
                    if (whileOpen)
                        lock (_sync)
                            if (!_sessions.ContainsKey(sessionId))
                                return;
                    handler?.Invoke(this, args);
                });
            }
            catch (InvalidOperationException)
            {
                // stopped: nobody listens any more
            }
        }

        #endregion

        #region Transactions

        private SipText NewRequest(string method, string uri, Session s)
        {
            var req = new SipText { Method = method, Uri = uri };
            req.Add("Via", "");
            req.Add("Max-Forwards", "70");
            foreach (var route in s?.Routes ?? Enumerable.Empty<string>())
                req.Add("Route", route);
            if (s != null)
            {
                req.Add("From", s.LocalNameAddr + ";tag=" + s.LocalTag);
                req.Add("To", s.RemoteNameAddr + (s.RemoteTag != null ? ";tag=" + s.RemoteTag : ""));
                req.Add("Call-ID", s.CallId);
                req.Add("CSeq", $"{(method == "ACK" ? s.CSeq : ++s.CSeq)} {method}");
            }
            req.Add("User-Agent", UserAgent);
            return req;
        }

        private void SendRequest(SipText req, Action<SipText> onResponse, Action<int> onCSeq = null, bool authed = false)
        {
            var branch = "z9hG4bK" + SipText.NewToken();
            req["Via"] = $"SIP/2.0/{Proto} {LocalIp}:{LocalPort};rport;branch={branch}";
            if (req.Method != "ACK")
                _pending[branch] = new Pending { Request = req, OnResponse = onResponse, OnCSeq = onCSeq, Authed = authed };
            Send(req);
        }

        private void OnResponse(SipText r)
        {
            if (!_pending.TryGetValue(r.TopBranch ?? "", out var p) || p.Request.Method != r.CSeqMethod)
            {
                if (r.CSeqMethod == "CANCEL") return; // the CANCEL shares the branch of its INVITE
                // a repeated 2xx to an INVITE whose ACK was lost: acknowledge it again
                var s = _sessions.Values.FirstOrDefault(x => x.CallId == r["Call-ID"]);
                if (s != null && r.CSeqMethod == "INVITE" && r.Status / 100 == 2)
                    SendAck(s, r.CSeqNumber, null);
                return;
            }

            if (r.Status < 200)
            {
                p.OnResponse?.Invoke(r);
                return;
            }

            _pending.Remove(r.TopBranch);
            if (p.Request.Method == "INVITE" && r.Status >= 300)
                SendFailureAck(p.Request, r);

            var challenge = r.Status == 401 ? r["WWW-Authenticate"] : r.Status == 407 ? r["Proxy-Authenticate"] : null;
            if (challenge != null && !p.Authed && _password != null)
            {
                var again = SipText.Parse(p.Request.ToString());
                var cseq = p.Request.CSeqNumber + 1;
                again["CSeq"] = $"{cseq} {p.Request.Method}";
                again[r.Status == 401 ? "Authorization" : "Proxy-Authorization"] = DigestAnswer(challenge, p.Request.Method, p.Request.Uri);
                p.OnCSeq?.Invoke(cseq);
                SendRequest(again, p.OnResponse, p.OnCSeq, true);
                return;
            }

            p.OnResponse?.Invoke(r);
        }

        private string DigestAnswer(string challenge, string method, string uri)
        {
            var d = SipText.DigestParams(challenge);
            var realm = d.TryGetValue("realm", out var rl) ? rl : "";
            var nonce = d.TryGetValue("nonce", out var nn) ? nn : "";
            var ha1 = SipText.Md5($"{_authName}:{realm}:{_password}");
            var ha2 = SipText.Md5($"{method}:{uri}");
            var header = $"Digest username=\"{_authName}\", realm=\"{realm}\", nonce=\"{nonce}\", uri=\"{uri}\", algorithm=MD5";
            if (d.TryGetValue("qop", out var qop) && qop.Split(',').Any(q => q.Trim() == "auth"))
            {
                var cnonce = SipText.NewToken();
                header += $", qop=auth, nc=00000001, cnonce=\"{cnonce}\", response=\"{SipText.Md5($"{ha1}:{nonce}:00000001:{cnonce}:auth:{ha2}")}\"";
            }
            else
            {
                header += $", response=\"{SipText.Md5($"{ha1}:{nonce}:{ha2}")}\"";
            }
            if (d.TryGetValue("opaque", out var opaque))
                header += $", opaque=\"{opaque}\"";
            return header;
        }

        /// <summary>ACK of a non-2xx final response: same branch and Request-URI as the INVITE.</summary>
        private void SendFailureAck(SipText invite, SipText r)
        {
            var ack = new SipText { Method = "ACK", Uri = invite.Uri };
            ack.Add("Via", invite["Via"]);
            ack.Add("Max-Forwards", "70");
            foreach (var route in invite.All("Route"))
                ack.Add("Route", route);
            ack.Add("From", invite["From"]);
            ack.Add("To", r["To"]);
            ack.Add("Call-ID", invite["Call-ID"]);
            ack.Add("CSeq", invite.CSeqNumber + " ACK");
            Send(ack);
        }

        private void SendAck(Session s, int cseq, string body)
        {
            var ack = NewRequest("ACK", s.RemoteTarget, s);
            ack["CSeq"] = cseq + " ACK";
            if (body != null)
            {
                ack.Add("Content-Type", "application/sdp");
                ack.Body = body;
            }
            SendRequest(ack, null);
        }

        private SipText Response(SipText req, int code, string reason, string toTag = null)
        {
            var r = new SipText { Status = code, Reason = reason };
            foreach (var via in req.All("Via"))
                r.Add("Via", via);
            r.Add("From", req["From"]);
            var to = req["To"];
            r.Add("To", toTag != null && SipText.Param(to, "tag") == null ? to + ";tag=" + toTag : to);
            r.Add("Call-ID", req["Call-ID"]);
            r.Add("CSeq", req["CSeq"]);
            r.Add("User-Agent", UserAgent);
            return r;
        }

        #endregion

        public void Dispose() => Stop();
    }
}
