namespace Device.Sip.Client
{
    /// <summary>
    /// Stored or compared as numbers, the values are Udp 0, Tcp 1 and Tls 2. Add new ones only at
    /// the end.
    /// </summary>
    public enum SipTransportType
    {
        Udp,
        Tcp,
        Tls,
    }
}
