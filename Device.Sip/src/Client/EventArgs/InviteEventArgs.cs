namespace Device.Sip.Client.EventArgs
{
    /// <summary>
    /// A call message with its parties: Caller/CallerDisplayName come from its From header, Callee/CalleeDisplayName
    /// from its To header (addresses as "sip:user@host"; names empty when the header has none).
    /// </summary>
    public class InviteEventArgs : SessionEventArgs
    {
        public string Caller { get; set; }
        public string CallerDisplayName { get; set; }
        public string Callee { get; set; }
        public string CalleeDisplayName { get; set; }
    }

    /// <summary>The far side is working on our INVITE (100 Trying).</summary>
    public class InviteTryingEventArgs : SessionEventArgs
    {
    }

    /// <summary>The far side rings (180).</summary>
    public class InviteRingingEventArgs : SessionEventArgs
    {
    }

    /// <summary>Our INVITE got a final failure answer (3xx-6xx).</summary>
    public class InviteFailureEventArgs : SessionEventArgs
    {
    }

    /// <summary>The call is up: the ACK went out or came in.</summary>
    public class InviteConnectedEventArgs : SessionEventArgs
    {
    }

    /// <summary>The call ended (BYE, CANCEL, or a finished transfer).</summary>
    public class InviteClosedEventArgs : SessionEventArgs
    {
    }
}
