// Replaces the PortSIP VoIP SDK: the transport and audio codec enums that Device.Sip names.
namespace PortSIP
{
    public enum TRANSPORT_TYPE
    {
        TRANSPORT_UDP,
        TRANSPORT_TCP,
        TRANSPORT_TLS,
    }

    /// <summary>Audio codecs; the values are the RTP payload types offered in SDP (OPUS takes a dynamic one).</summary>
    public enum AUDIOCODEC_TYPE
    {
        AUDIOCODEC_PCMU = 0,
        AUDIOCODEC_GSM = 3,
        AUDIOCODEC_PCMA = 8,
        AUDIOCODEC_G722 = 9,
        AUDIOCODEC_G729 = 18,
        AUDIOCODEC_OPUS = 111,
    }
}
