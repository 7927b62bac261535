// XSI event documents (xsd.exe style): the channel events, the subscription event and the typed event data the
// devices read. Only the members the present code reads and writes.
namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(TypeName="Event", Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot("Event", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    [XmlInclude(typeof(SubscriptionEvent)), XmlInclude(typeof(ChannelTerminatedEvent))]
    public abstract class BaseEvent
    {
        [XmlElement(DataType="token")]
        public string eventID { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class SubscriptionEvent : BaseEvent
    {
        [XmlElement(DataType="token")]
        public string subscriptionId { get; set; }

        public EventData eventData { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ChannelTerminatedEvent : BaseEvent
    {
        [XmlElement(DataType="token")]
        public string channelId { get; set; }

        public ChannelTerminatedReason reason { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ChannelTerminatedReason
    {
        Expired,
        Unresponsive,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    [XmlInclude(typeof(CallEvent)), XmlInclude(typeof(CallSubscriptionEvent)), XmlInclude(typeof(CallRedirectedEvent))]
    [XmlInclude(typeof(ConferenceEvent)), XmlInclude(typeof(DoNotDisturbEvent)), XmlInclude(typeof(CallForwardingAlwaysEvent))]
    [XmlInclude(typeof(VoiceMailMessageSummaryEvent)), XmlInclude(typeof(SubscriptionTerminatedEvent))]
    [XmlInclude(typeof(ACDSubscriptionEvent)), XmlInclude(typeof(ACDAgentJoinUpdateEvent)), XmlInclude(typeof(AgentStateEvent))]
    [XmlInclude(typeof(CallCenterMonitoringEvent)), XmlInclude(typeof(AgentDispositionCodeAddedEvent))]
    public abstract class EventData
    {
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    [XmlInclude(typeof(CallOriginatedEvent)), XmlInclude(typeof(CallOriginatingEvent)), XmlInclude(typeof(CallCollectingEvent))]
    [XmlInclude(typeof(CallReceivedEvent)), XmlInclude(typeof(CallAnsweredEvent)), XmlInclude(typeof(CallHeldEvent))]
    [XmlInclude(typeof(CallRetrievedEvent)), XmlInclude(typeof(CallReleasingEvent)), XmlInclude(typeof(CallReleasedEvent))]
    [XmlInclude(typeof(CallPickedUpEvent)), XmlInclude(typeof(CallBargedInEvent)), XmlInclude(typeof(CallMonitoredEvent))]
    [XmlInclude(typeof(CallParkRetrievedEvent)), XmlInclude(typeof(CallTransferredEvent)), XmlInclude(typeof(CallForwardedEvent))]
    [XmlInclude(typeof(CallUpdatedEvent))]
    public abstract class CallEvent : EventData
    {
        public Call call { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallOriginatedEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallOriginatingEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallCollectingEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallReceivedEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallAnsweredEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallHeldEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallRetrievedEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallReleasingEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallReleasedEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallPickedUpEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallBargedInEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallMonitoredEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallParkRetrievedEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallTransferredEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallForwardedEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallUpdatedEvent : CallEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallSubscriptionEvent : EventData
    {
        public hookStatus hookStatus { get; set; }

        [XmlArrayItem("call", IsNullable=false)]
        public Call[] calls { get; set; }

        public Conference conference { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallRedirectedEvent : EventData
    {
        [XmlArrayItem("call", IsNullable=false)]
        public Call[] calls { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    [XmlInclude(typeof(ConferenceStartedEvent)), XmlInclude(typeof(ConferenceUpdatedEvent)), XmlInclude(typeof(ConferenceReleasedEvent))]
    public abstract class ConferenceEvent : EventData
    {
        public Conference conference { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ConferenceStartedEvent : ConferenceEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ConferenceUpdatedEvent : ConferenceEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ConferenceReleasedEvent : ConferenceEvent { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class DoNotDisturbEvent : EventData
    {
        public DoNotDisturb info { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallForwardingAlwaysEvent : EventData
    {
        public CallForwardingAlways info { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class VoiceMailMessageSummaryEvent : EventData
    {
        public MessageSummary messageSummary { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class SubscriptionTerminatedEvent : EventData { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDSubscriptionEvent : EventData { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDAgentJoinUpdateEvent : EventData
    {
        public ACDAgentJoinUpdateData ccAgentJoinUpdateData { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDAgentJoinUpdateData
    {
        public ACDAgentJoinInfo joinInfo { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDAgentJoinInfo
    {
        [XmlElement(DataType="token")]
        public string acdUserId { get; set; }

        public EmptyContent joined { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class AgentStateEvent : EventData
    {
        public AgentStateEventInfo agentStateInfo { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(TypeName="AgentStateInfo", Namespace="http://schema.broadsoft.com/xsi")]
    public class AgentStateEventInfo
    {
        public AgentState state { get; set; }

        [XmlElement(DataType="token")]
        public string unavailableCode { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallCenterMonitoringEvent : EventData
    {
        public CallCenterMonitoring monitoringStatus { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallCenterMonitoring
    {
        public StatisticValue averageHandlingTime { get; set; }

        public StatisticValue expectedWaitTime { get; set; }

        public StatisticValue averageSpeedOfAnswer { get; set; }

        public StatisticValue longestWaitTime { get; set; }

        public StatisticValue numCallsInQueue { get; set; }

        public int numAgentsAssigned { get; set; }

        public int numAgentsStaffed { get; set; }

        public int numStaffedAgentsIdle { get; set; }

        public int numStaffedAgentsUnavailable { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class StatisticValue
    {
        public int value { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class AgentDispositionCodeAddedEvent : EventData
    {
        [XmlElement(DataType="token")]
        public string callId { get; set; }

        [XmlElement(DataType="token")]
        public string dispositionCode { get; set; }
    }
}
