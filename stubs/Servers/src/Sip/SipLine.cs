// Stand-in SIP server (replaces a SIP PBX): the simulated far-end phones ("lines") and the calls they are in.
using System.Threading;

namespace StubServers.Sip
{
    /// <summary>A phone simulated by the server: it rings, answers (by itself after <see cref="AnswerAfterMs"/>, or when
    /// told), holds and hangs up, and its dialog state is what watchers get in dialog-info NOTIFYs.</summary>
    public sealed class SipLine
    {
        private readonly SipStubServer _server;

        internal SipLine(SipStubServer server, string number, string name)
        {
            _server = server;
            Number = number;
            Name = name;
        }

        public string Number { get; }
        public string Name { get; }

        /// <summary>Answers a ringing call by itself after this many ms; null rings until told (or picked up).</summary>
        public int? AnswerAfterMs { get; set; }

        /// <summary>Refuses every call with 486 Busy Here.</summary>
        public bool Busy { get; set; }

        internal LineCall Call { get; set; }

        /// <summary>RFC 4235 state of the current call: idle, trying, early, confirmed.</summary>
        public string State => Call?.State ?? "idle";

        /// <summary>The number at the other end of the current call.</summary>
        public string OtherParty => Call?.PeerNumber;

        /// <summary>True while the softphone at the other end holds this line (its offer was sendonly/inactive).</summary>
        public bool IsHeld { get; internal set; }

        /// <summary>DTMF digits received (SIP INFO), in order.</summary>
        public string Digits { get; internal set; } = "";

        /// <summary>Where the last transfer (REFER) sent this line.</summary>
        public string TransferredTo { get; internal set; }

        public void Dial(string number) => _server.Dial(this, number);
        public void Answer() => _server.Answer(this);
        public void Hangup() => _server.Hangup(this);
        public void Hold() => _server.ReInvite(this, true);
        public void Unhold() => _server.ReInvite(this, false);
    }

    /// <summary>One line's side of a call: with another line (Peer) or with a softphone over SIP (Sip).</summary>
    internal sealed class LineCall
    {
        private static int _ids;

        public readonly string Id = "d" + Interlocked.Increment(ref _ids);
        public SipLine Line;
        public string Direction, State, PeerNumber, PeerName;
        public LineCall Peer;
        public SipDialog Sip;
    }

    /// <summary>The server's user-agent side of a dialog with a softphone.</summary>
    internal sealed class SipDialog
    {
        public string CallId, LocalTag, RemoteTag, LocalNameAddr, RemoteNameAddr, RemoteTarget;
        public Flow Flow;
        public int CSeq;
        public bool Uac, Confirmed, Ended;
        public SipMsg Invite;
        public LineCall Call;
    }

    /// <summary>A SUBSCRIBE dialog for the dialog event package of one line.</summary>
    internal sealed class Watcher
    {
        public string CallId, LocalTag, RemoteTag, RemoteNameAddr, RemoteTarget, Line;
        public Flow Flow;
        public int CSeq, Version;
        public System.DateTime ExpiresUtc;
    }
}
