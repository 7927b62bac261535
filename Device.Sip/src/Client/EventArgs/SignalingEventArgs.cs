namespace Device.Sip.Client.EventArgs
{
    /// <summary>
    /// One SIP message as text, raised for every message the client sends or receives.
    /// </summary>
    public class SignalingEventArgs : System.EventArgs
    {
        public string Signaling { get; set; }
    }
}
