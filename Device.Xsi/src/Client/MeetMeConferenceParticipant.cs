namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class MeetMeConferenceParticipant
    {
        private string callIdField;

        private PartyInformation partyInformationField;

        private EmptyContent activeTalkerField;

        private EmptyContent heldField;

        private EmptyContent moderatorField;

        private EmptyContent mutedField;

        private string uniqueIdentifierField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string callId
        {
            get
            {
                return this.callIdField;
            }
            set
            {
                this.callIdField = value;
            }
        }

        public PartyInformation partyInformation
        {
            get
            {
                return this.partyInformationField;
            }
            set
            {
                this.partyInformationField = value;
            }
        }

        public EmptyContent activeTalker
        {
            get
            {
                return this.activeTalkerField;
            }
            set
            {
                this.activeTalkerField = value;
            }
        }

        public EmptyContent held
        {
            get
            {
                return this.heldField;
            }
            set
            {
                this.heldField = value;
            }
        }

        public EmptyContent moderator
        {
            get
            {
                return this.moderatorField;
            }
            set
            {
                this.moderatorField = value;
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

        public string uniqueIdentifier
        {
            get
            {
                return this.uniqueIdentifierField;
            }
            set
            {
                this.uniqueIdentifierField = value;
            }
        }
    }
}
