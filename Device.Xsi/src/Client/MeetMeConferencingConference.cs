namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi"), XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class MeetMeConferencingConference
    {
        [XmlElement(DataType="token")]
        public string conferenceTitle { get; set; }

        public int estimatedParticipants { get; set; }

        [XmlIgnore]
        public bool estimatedParticipantsSpecified { get; set; }

        [XmlElement("maxParticipants", typeof(int)), XmlElement("restrictParticipants", typeof(bool))]
        public object Item { get; set; }

        [XmlElement(DataType="token", IsNullable=true)]
        public string accountCode { get; set; }

        public bool muteAllAttendeesOnEntry { get; set; }

        [XmlIgnore]
        public bool muteAllAttendeesOnEntrySpecified { get; set; }

        public bool endConferenceOnModeratorExit { get; set; }

        [XmlIgnore]
        public bool endConferenceOnModeratorExitSpecified { get; set; }

        public bool moderatorRequired { get; set; }

        [XmlIgnore]
        public bool moderatorRequiredSpecified { get; set; }

        public bool requireSecurityPin { get; set; }

        [XmlIgnore]
        public bool requireSecurityPinSpecified { get; set; }

        public bool allowUniqueIdentifier { get; set; }

        [XmlIgnore]
        public bool allowUniqueIdentifierSpecified { get; set; }

        public MeetMeConferencingConferenceAttendeeNotification attendeeNotification { get; set; }

        [XmlIgnore]
        public bool attendeeNotificationSpecified { get; set; }

        public MeetMeConferencingConferenceSchedule conferenceSchedule { get; set; }

        [XmlElement(DataType="token")]
        public string moderatorPin { get; set; }

        [XmlElement(DataType="token")]
        public string securityPin { get; set; }
    }
}
