namespace Device.Xsi.Client
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferencingConferenceSchedule
    {
        [XmlElement("scheduleOneTime", typeof(MeetMeConferencingConferenceScheduleScheduleOneTime)), XmlElement("scheduleRecurring", typeof(MeetMeConferencingConferenceScheduleScheduleRecurring)), XmlElement("scheduleReservationless", typeof(MeetMeConferencingConferenceScheduleScheduleReservationless))]
        public object Item { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferencingConferenceScheduleScheduleOneTime
    {
        public DateTime startTime { get; set; }

        public MeetMeConferencingConferenceDuration duration { get; set; }
    }
}
