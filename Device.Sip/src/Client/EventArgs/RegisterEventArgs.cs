namespace Device.Sip.Client.EventArgs
{
    /// <summary>
    /// The registrar's final answer to REGISTER.
    /// </summary>
    public class RegisterEventArgs : System.EventArgs
    {
        public SipMessage SipMessage { get; set; }
    }
}
