namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class MeetMeConference
    {
        private MeetMeConferenceInfo conferenceInfoField;
        private MeetMeConferenceParticipant[] conferenceParticipantsField;

        public MeetMeConferenceInfo conferenceInfo
        {
            get
            {
                return this.conferenceInfoField;
            }
            set
            {
                this.conferenceInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public MeetMeConferenceParticipant[] conferenceParticipants
        {
            get
            {
                return this.conferenceParticipantsField;
            }
            set
            {
                this.conferenceParticipantsField = value;
            }
        }
    }
}
