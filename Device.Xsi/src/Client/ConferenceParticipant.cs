namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class ConferenceParticipant
    {
        private string callIdField;

        private EmptyContent mutedField;

        private EmptyContent deafField;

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

        public EmptyContent deaf
        {
            get
            {
                return this.deafField;
            }
            set
            {
                this.deafField = value;
            }
        }
    }
}
