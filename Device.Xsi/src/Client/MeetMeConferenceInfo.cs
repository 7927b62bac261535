namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceInfo
    {
        private EmptyContent lectureModeField;
        private EmptyContent automaticLectureModeField;
        private EmptyContent lockField;
        private MeetMeConferenceRecordingState recordingStateField;
        private string securityClassificationField;
        private string clientSessionInfoField;

        public EmptyContent lectureMode
        {
            get
            {
                return this.lectureModeField;
            }
            set
            {
                this.lectureModeField = value;
            }
        }

        public EmptyContent automaticLectureMode
        {
            get
            {
                return this.automaticLectureModeField;
            }
            set
            {
                this.automaticLectureModeField = value;
            }
        }

        public EmptyContent @lock
        {
            get
            {
                return this.lockField;
            }
            set
            {
                this.lockField = value;
            }
        }

        public MeetMeConferenceRecordingState recordingState
        {
            get
            {
                return this.recordingStateField;
            }
            set
            {
                this.recordingStateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string securityClassification
        {
            get
            {
                return this.securityClassificationField;
            }
            set
            {
                this.securityClassificationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string clientSessionInfo
        {
            get
            {
                return this.clientSessionInfoField;
            }
            set
            {
                this.clientSessionInfoField = value;
            }
        }
    }
}
