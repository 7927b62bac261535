// XSI call documents (xsd.exe style): Call, Calls, CallStartInfo and the parts of a call the devices read.
namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum hookStatus
    {
        [XmlEnum("On-Hook")] OnHook,
        [XmlEnum("Off-Hook")] OffHook,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum Personality
    {
        Originator,
        Terminator,
        [XmlEnum("Click-to-Dial")] ClicktoDial,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum IntReqReleaseCauseType
    {
        Busy,
        Forbidden,
        RouteFailure,
        MediaFailure,
        UserNotFound,
        RequestFailure,
        Temporarily_Unavailable,
        NormalClearing,
        ServiceNotAvailable,
        NoAnswer,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public partial class Call
    {
        [XmlElement(DataType="token")]
        public string callId { get; set; }

        public Personality personality { get; set; }

        public CallState state { get; set; }

        public PartyInformation remoteParty { get; set; }

        public Endpoint endpoint { get; set; }

        public EmptyContent allowAnswer { get; set; }

        public ACDCallInfo acdCallInfo { get; set; }

        public ACDCallInfo acdOutgoingCallInfo { get; set; }

        [XmlArrayItem("redirection", IsNullable=false)]
        public CallRedirection[] redirections { get; set; }

        public long startTime { get; set; }

        public ReleaseCause releaseCause { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallRedirection
    {
        public PartyInformation party { get; set; }

        public string reason { get; set; }

        public long redirectTime { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDCallInfo
    {
        [XmlElement(DataType="token")]
        public string acdUserId { get; set; }

        public string acdName { get; set; }

        public Address acdNumber { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ReleaseCause
    {
        public IntReqReleaseCauseType internalReleaseCause { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Calls
    {
        [XmlElement("call")]
        public Call[] call { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallStartInfo
    {
        [XmlElement(DataType="token")]
        public string callId { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallLogs
    {
        public CallLogsEntries placed { get; set; }

        public CallLogsEntries received { get; set; }

        public CallLogsEntries missed { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Channel
    {
        [XmlElement(DataType="token")]
        public string channelSetId { get; set; }

        [XmlElement(DataType="token")]
        public string channelId { get; set; }

        public int priority { get; set; }

        [XmlIgnore]
        public bool prioritySpecified { get; set; }

        public int weight { get; set; }

        [XmlIgnore]
        public bool weightSpecified { get; set; }

        public int expires { get; set; }

        [XmlIgnore]
        public bool expiresSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Subscription
    {
        [XmlElement(DataType="token")]
        public string subscriptionId { get; set; }

        public EntityType targetIdType { get; set; }

        [XmlIgnore]
        public bool targetIdTypeSpecified { get; set; }

        [XmlElement(DataType="token")]
        public string targetId { get; set; }

        public EventPackage @event { get; set; }

        [XmlIgnore]
        public bool eventSpecified { get; set; }

        public int expires { get; set; }

        [XmlIgnore]
        public bool expiresSpecified { get; set; }

        [XmlElement("channelSetId", typeof(string), DataType="token")]
        public object Item { get; set; }

        [XmlElement(DataType="token")]
        public string applicationId { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum EntityType
    {
        User,
        Group,
        Enterprise,
        [XmlEnum("Service Provider")] ServiceProvider,
        System,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum EventPackage
    {
        [XmlEnum("Advanced Call")] AdvancedCall,
        [XmlEnum("Basic Call")] BasicCall,
        [XmlEnum("Call Center Agent")] CallCenterAgent,
        [XmlEnum("Call Center Monitoring")] CallCenterMonitoring,
        [XmlEnum("Call Center Queue")] CallCenterQueue,
        [XmlEnum("Call Forwarding Always")] CallForwardingAlways,
        [XmlEnum("Do Not Disturb")] DoNotDisturb,
        [XmlEnum("Voice Mail Message Summary")] VoiceMailMessageSummary,
    }
}
