// XSI schema enumerations (xsd.exe style) named by the present generated types.
namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ScheduleLevel
    {
        System,
        [XmlEnum("Service Provider")] ServiceProvider,
        Group,
        User,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum Month
    {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum DayOfWeekInMonth
    {
        First,
        Second,
        Third,
        Fourth,
        Last,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CollaborateRoomType
    {
        [XmlEnum("Instant Room")] InstantRoom,
        [XmlEnum("My Room")] MyRoom,
        [XmlEnum("Project Room")] ProjectRoom,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CollaborateRoomAttendeeNotification
    {
        [XmlEnum("Play Tone")] PlayTone,
        [XmlEnum("Play Recorded Name")] PlayRecordedName,
        [XmlEnum("No Notification")] NoNotification,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum SelectiveCallRejectionCriteriaCallTypeSelection
    {
        [XmlEnum("Any")] Any,
        [XmlEnum("Forwarded")] Forwarded,
        [XmlEnum("Specified Only")] SpecifiedOnly,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum PriorityAlertCriteriaFromDnSelection
    {
        Any,
        [XmlEnum("Specified Only")] SpecifiedOnly,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum PlayCompletionReason
    {
        Digits,
        Timeout,
        Error,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum PlayCollectType
    {
        Play,
        PlayCollect,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum MeetMeConferenceRecordingState
    {
        Active,
        Paused,
        Stopped,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum GroupNightForwardingUserServiceActivationMode
    {
        [XmlEnum("Use Group")] UseGroup,
        [XmlEnum("On")] On,
        [XmlEnum("Off")] Off,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveScreeningAlertType
    {
        Silent,
        [XmlEnum("Ring Splash")] RingSplash,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveRolloverActionType
    {
        [XmlEnum("Voice Messaging")] VoiceMessaging,
        [XmlEnum("Forward")] Forward,
        [XmlEnum("No Answer Processing")] NoAnswerProcessing,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveCallSimpleFilterType
    {
        [XmlEnum("All Calls")] AllCalls,
        [XmlEnum("All Internal Calls")] AllInternalCalls,
        [XmlEnum("All External Calls")] AllExternalCalls,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveCallFilteringMode
    {
        Simple,
        Advanced,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveCallFilteringCriteriaDnSelection
    {
        Any,
        [XmlEnum("Specified Only")] SpecifiedOnly,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveAlertingMode
    {
        Sequential,
        Simultaneous,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveAlertingCallingLineIdPhoneNumberMode
    {
        Executive,
        Originator,
        Custom,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ExecutiveAlertingCallingLineIdNameMode
    {
        Executive,
        [XmlEnum("Executive-Originator")] ExecutiveOriginator,
        [XmlEnum("Originator-Executive")] OriginatorExecutive,
        Originator,
        Custom,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CriteriaFromDnSelection
    {
        Any,
        [XmlEnum("Specified Only")] SpecifiedOnly,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CriteriaDnSelection
    {
        Any,
        [XmlEnum("Specified Only")] SpecifiedOnly,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ConferenceType
    {
        [XmlEnum("Barge-in")] Bargein,
        [XmlEnum("Silent Monitoring")] SilentMonitoring,
        [XmlEnum("Supervisor Coaching")] SupervisorCoaching,
        Ordinary,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum ConferenceState
    {
        Active,
        Held,
        Released,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum MessageMediaFileType
    {
        WAV,
        WMA,
        MOV,
        Item3GP,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum MeetMeConferencingConferenceType
    {
        [XmlEnum("Estimated Participants")] EstimatedParticipants,
        [XmlEnum("Unlimited Participants")] UnlimitedParticipants,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum MeetMeConferencingConferenceStatus
    {
        Active,
        Inactive,
        Expired,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum MeetMeConferencingConferenceAttendeeNotification
    {
        [XmlEnum("Play Tone")] PlayTone,
        [XmlEnum("Play Recorded Name")] PlayRecordedName,
        [XmlEnum("No Notification")] NoNotification,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallType
    {
        Group,
        Enterprise,
        Network,
        [XmlEnum("Network With Name")] NetworkWithName,
        Unknown,
        Emergency,
        Internal,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum CallToNumberType
    {
        Primary,
        Alternate1,
        Alternate2,
        Alternate3,
        Alternate4,
        Alternate5,
        Alternate6,
        Alternate7,
        Alternate8,
        Alternate9,
        Alternate10,
        Mobility,
        Fax,
    }

}
