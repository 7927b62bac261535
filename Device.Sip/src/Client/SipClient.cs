using System;
using System.Linq;
using System.Threading;
using Device.Sip.Client.EventArgs;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using PortSIP;

namespace Device.Sip.Client
{
    public class SipClientLoadInfo
    {
        /// <summary>
        /// The user name the account authenticates with; also the SIP user when <see cref="Ext"/> is empty.
        /// </summary>
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        /// <summary>
        /// The outbound proxy every message goes through, "host" or "host:port".
        /// </summary>
        public string Proxy { get; set; }

        /// <summary>
        /// The proxy port; 0 takes the port in <see cref="Proxy"/>, else 5060.
        /// </summary>
        public int ProxyPort { get; set; }

        /// <summary>
        /// The local address to send from; "0.0.0.0" picks the one that reaches the proxy.
        /// </summary>
        public string SourceIp { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// The SIP user (the line's extension) the account registers; empty takes <see cref="Username"/>.
        /// </summary>
        public string Ext { get; set; }

        /// <summary>
        /// A BroadSoft BLF list URI; when set, the client subscribes to it once registered.
        /// </summary>
        public string BlfUser { get; set; }
        public TRANSPORT_TYPE TransportType { get; set; }
    }

    /// <summary>
    /// The softphone's SIP user agent over the PortSIP engine: one registered account, its calls (numbered by session
    /// id) and its dialog subscriptions. Events come on the engine's event thread.
    /// </summary>
    public class SipClient
    {
        #region Fields

        private const int DefaultPort = 5060;
        private const int RegisterExpires = 3600;
        private const int SubscribeExpires = 3600;
        private const int RegisterTimeoutMs = 10000;
        private const int DtmfDurationMs = 160;

        private readonly string _licenseKey;
        private SipStack _stack;

        #endregion

        public SipClient(string licenseKey)
        {
            _licenseKey = licenseKey;
        }

        #region Events

        public event EventHandler<RegisterEventArgs> RegisterSuccess;
        public event EventHandler<RegisterEventArgs> RegisterFailure;

        public event EventHandler<InviteEventArgs> InviteIncoming;
        public event EventHandler<InviteTryingEventArgs> InviteTrying;
        public event EventHandler<InviteEventArgs> InviteSessionProgress;
        public event EventHandler<InviteRingingEventArgs> InviteRinging;
        public event EventHandler<InviteEventArgs> InviteAnswered;
        public event EventHandler<InviteFailureEventArgs> InviteFailure;
        public event EventHandler<InviteEventArgs> InviteUpdated;
        public event EventHandler<InviteConnectedEventArgs> InviteConnected;
        public event EventHandler<InviteClosedEventArgs> InviteClosed;

        public event EventHandler<SignalingEventArgs> ReceivedSignaling;
        public event EventHandler<SignalingEventArgs> SendingSignaling;

        #endregion

        #region Properties

        /// <summary>
        /// The local address the client sends from (null until loaded).
        /// </summary>
        public string SourceIp => _stack?.LocalIp;

        /// <summary>
        /// When the last SIP message arrived (UTC); DateTime.MinValue before the first.
        /// </summary>
        public DateTime LastPacketTime => _stack?.LastReceivedUtc ?? DateTime.MinValue;

        private SipStack Stack => _stack ?? throw new InvalidOperationException("SIP client is not loaded");

        #endregion

        #region Load

        /// <summary>
        /// Opens the transport and registers, waiting for the registrar's answer; a refused or unanswered registration
        /// throws (RegisterFailure has been raised by then when the registrar refused).
        /// </summary>
        public void Load(SipClientLoadInfo info)
        {
            var proxy = info.Proxy.IsNullOrEmpty() ? info.Domain : info.Proxy;
            var host = proxy;
            var port = info.ProxyPort;
            var colon = proxy.LastIndexOf(':');

            if (colon > 0 && int.TryParse(proxy.Substring(colon + 1), out var p))
            {
                host = proxy.Substring(0, colon);
                port = port > 0 ? port : p;
            }

            var stack = new SipStack(_licenseKey) { UserAgent = "Integrator" };
            var done = new ManualResetEventSlim();
            string failure = null;

            stack.RegisterSuccess += (s, e) =>
            {
                RegisterSuccess?.Invoke(this, new RegisterEventArgs { SipMessage = new SipMessage(e.Message) });
                done.Set();
            };
            stack.RegisterFailure += (s, e) =>
            {
                failure = $"{e.StatusCode} {e.Reason}";
                RegisterFailure?.Invoke(this, new RegisterEventArgs { SipMessage = new SipMessage(e.Message) });
                done.Set();
            };

            stack.InviteIncoming += (s, e) => InviteIncoming?.Invoke(this, Parties<InviteEventArgs>(e));
            stack.InviteTrying += (s, e) => InviteTrying?.Invoke(this, Session<InviteTryingEventArgs>(e));
            stack.InviteSessionProgress += (s, e) => InviteSessionProgress?.Invoke(this, Parties<InviteEventArgs>(e));
            stack.InviteRinging += (s, e) => InviteRinging?.Invoke(this, Session<InviteRingingEventArgs>(e));
            stack.InviteAnswered += (s, e) => InviteAnswered?.Invoke(this, Parties<InviteEventArgs>(e));
            stack.InviteFailure += (s, e) => InviteFailure?.Invoke(this, Session<InviteFailureEventArgs>(e));
            stack.InviteUpdated += (s, e) => InviteUpdated?.Invoke(this, Parties<InviteEventArgs>(e));
            stack.InviteConnected += (s, e) => InviteConnected?.Invoke(this, Session<InviteConnectedEventArgs>(e));
            stack.InviteClosed += (s, e) => InviteClosed?.Invoke(this, Session<InviteClosedEventArgs>(e));

            stack.SignalingReceived += (s, e) => ReceivedSignaling?.Invoke(this, new SignalingEventArgs { Signaling = e.Message });
            stack.SignalingSending += (s, e) => SendingSignaling?.Invoke(this, new SignalingEventArgs { Signaling = e.Message });

            _stack = stack;
            stack.Start(info.TransportType, info.SourceIp, host, port > 0 ? port : DefaultPort);
            stack.SetAccount(info.Ext.IsNullOrEmpty() ? info.Username : info.Ext, info.Username, info.Password, info.Domain, info.DisplayName);
            stack.Register(RegisterExpires);

            if (!done.Wait(RegisterTimeoutMs))
                throw new UserFriendlyException($"SIP registration at {host}:{port} timed out");

            if (failure != null)
                throw new UserFriendlyException($"SIP registration failed: {failure}");

            if (!info.BlfUser.IsNullOrEmpty())
                stack.Subscribe(info.BlfUser, "dialog", "application/rlmi+xml, multipart/related, application/dialog-info+xml", SubscribeExpires);
        }

        /// <summary>
        /// Ends subscriptions and the registration and closes the transport; nothing happens when not loaded.
        /// </summary>
        public void Unload()
        {
            var stack = _stack;
            _stack = null;
            stack?.Stop();
        }

        private static T Session<T>(SipStackEventArgs e) where T : SessionEventArgs, new() =>
            new T { SessionId = e.SessionId, SipMessage = new SipMessage(e.Message) };

        private static T Parties<T>(SipStackEventArgs e) where T : InviteEventArgs, new()
        {
            var args = Session<T>(e);
            var from = args.SipMessage.FromContact;
            var to = args.SipMessage.ToContact;

            args.Caller = from?.Address ?? string.Empty;
            args.CallerDisplayName = from?.Name ?? string.Empty;
            args.Callee = to?.Address ?? string.Empty;
            args.CalleeDisplayName = to?.Name ?? string.Empty;

            return args;
        }

        #endregion

        #region Signalling

        /// <summary>
        /// An OPTIONS to the proxy; its answer renews <see cref="LastPacketTime"/>.
        /// </summary>
        public void SendKeepAlive() => Stack.SendOptions();

        /// <summary>
        /// Watches the dialogs of a user (dialog event package); the NOTIFYs come through ReceivedSignaling.
        /// </summary>
        public void Subscribe(string uri) => Stack.Subscribe(uri, "dialog", "application/dialog-info+xml", SubscribeExpires);

        #endregion

        #region Calls

        /// <summary>
        /// Places a call and returns its session id; <paramref name="sendSdp"/> false leaves the media offer to the far
        /// end.
        /// </summary>
        public int Call(string number, bool sendSdp) => Stack.Call(number, sendSdp);

        /// <summary>
        /// Dials a feature code: the call carries no offer of its own, the server's announcement offers.
        /// </summary>
        public int FeatureCall(string number) => Stack.Call(number, false);

        public void Answer(int sessionId) => Stack.Answer(sessionId);

        public void Hangup(int sessionId) => Stack.Hangup(sessionId);

        public void Hold(int sessionId) => Stack.Hold(sessionId);

        public void Unhold(int sessionId) => Stack.Unhold(sessionId);

        /// <summary>
        /// Sends a ringing incoming call on to <paramref name="number"/> (302).
        /// </summary>
        public void Deflect(int sessionId, string number) => Stack.Redirect(sessionId, number);

        public void SendDtmf(int sessionId, string digits) => Stack.SendDtmf(sessionId, digits, DtmfDurationMs);

        /// <summary>
        /// REFERs the call to <paramref name="number"/>, holding it first when asked; the call is hung up once the far
        /// end reports success.
        /// </summary>
        public void TransferBlind(int sessionId, string number, bool holdBeforeRefer) => Stack.Refer(sessionId, number, holdBeforeRefer);

        /// <summary>
        /// Holds the call and places the consult call; returns the consult call's session id.
        /// </summary>
        public int TransferConsult(int sessionId, string number)
        {
            Stack.Hold(sessionId);

            return Stack.Call(number, true);
        }

        /// <summary>
        /// Joins the held call to the far end of the consult call (REFER with Replaces), naming <paramref name="tel"/>
        /// as the one who referred.
        /// </summary>
        public void TransferComplete(int heldSessionId, int sessionId, string tel) => Stack.AttendedRefer(heldSessionId, sessionId, tel);

        #endregion

        #region Audio

        public string[] EnumeratePlayoutDevices() => _stack?.PlayoutDevices ?? new string[0];

        public string[] EnumerateRecordingDevices() => _stack?.RecordingDevices ?? new string[0];

        public int IndexOfPlayoutDevice(string name) => IndexOf(EnumeratePlayoutDevices(), name);

        public int IndexOfRecordingDevice(string name) => IndexOf(EnumerateRecordingDevices(), name);

        private static int IndexOf(string[] devices, string name) =>
            name is null ? -1 : Array.FindIndex(devices, d => d.Equals(name, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Chooses the sound devices by index (negative: none) and the codecs offered, in order of preference.
        /// </summary>
        public void SetupAudio(int speakerIndex, int microphoneIndex, AUDIOCODEC_TYPE[] codecs) => Stack.SetAudioCodecs(codecs);

        #endregion
    }
}
