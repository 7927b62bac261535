namespace Device.Xsi.Client
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferencingUserConference
    {
        [XmlElement(DataType="token")]
        public string bridgeId { get; set; }

        [XmlElement(DataType="token")]
        public string conferenceId { get; set; }

        [XmlElement(DataType="token")]
        public string title { get; set; }

        public string bridgeName { get; set; }

        public MeetMeConferencingConferenceStatus status { get; set; }

        public MeetMeConferencingConferenceType type { get; set; }

        public DateTime startTime { get; set; }

        public bool isActive { get; set; }

        [XmlElement(DataType="token")]
        public string conferenceUri { get; set; }
    }
}
