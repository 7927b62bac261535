namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Conference
    {
        private ConferenceState stateField;

        private bool stateFieldSpecified;

        private Endpoint endpointField;

        private int appearanceField;

        private bool appearanceFieldSpecified;

        private EmptyContent mutedField;

        private ConferenceType conferenceTypeField;

        private bool conferenceTypeFieldSpecified;

        private ConferenceParticipant[] conferenceParticipantListField;

        public ConferenceState state
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stateSpecified
        {
            get
            {
                return this.stateFieldSpecified;
            }
            set
            {
                this.stateFieldSpecified = value;
            }
        }

        public Endpoint endpoint
        {
            get
            {
                return this.endpointField;
            }
            set
            {
                this.endpointField = value;
            }
        }

        public int appearance
        {
            get
            {
                return this.appearanceField;
            }
            set
            {
                this.appearanceField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool appearanceSpecified
        {
            get
            {
                return this.appearanceFieldSpecified;
            }
            set
            {
                this.appearanceFieldSpecified = value;
            }
        }

        public EmptyContent muted
        {
            get
            {
                return this.mutedField;
            }
            set
            {
                this.mutedField = value;
            }
        }

        public ConferenceType conferenceType
        {
            get
            {
                return this.conferenceTypeField;
            }
            set
            {
                this.conferenceTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool conferenceTypeSpecified
        {
            get
            {
                return this.conferenceTypeFieldSpecified;
            }
            set
            {
                this.conferenceTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("conferenceParticipant", IsNullable=false)]
        public ConferenceParticipant[] conferenceParticipantList
        {
            get
            {
                return this.conferenceParticipantListField;
            }
            set
            {
                this.conferenceParticipantListField = value;
            }
        }
    }
}
