namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class MessageSummary
    {
        private int newMessagesField;

        private bool newMessagesFieldSpecified;

        private int oldMessagesField;

        private bool oldMessagesFieldSpecified;

        private int newUrgentMessagesField;

        private bool newUrgentMessagesFieldSpecified;

        private int oldUrgentMessagesField;

        private bool oldUrgentMessagesFieldSpecified;

        public int newMessages
        {
            get
            {
                return this.newMessagesField;
            }
            set
            {
                this.newMessagesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool newMessagesSpecified
        {
            get
            {
                return this.newMessagesFieldSpecified;
            }
            set
            {
                this.newMessagesFieldSpecified = value;
            }
        }

        public int oldMessages
        {
            get
            {
                return this.oldMessagesField;
            }
            set
            {
                this.oldMessagesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oldMessagesSpecified
        {
            get
            {
                return this.oldMessagesFieldSpecified;
            }
            set
            {
                this.oldMessagesFieldSpecified = value;
            }
        }

        public int newUrgentMessages
        {
            get
            {
                return this.newUrgentMessagesField;
            }
            set
            {
                this.newUrgentMessagesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool newUrgentMessagesSpecified
        {
            get
            {
                return this.newUrgentMessagesFieldSpecified;
            }
            set
            {
                this.newUrgentMessagesFieldSpecified = value;
            }
        }

        public int oldUrgentMessages
        {
            get
            {
                return this.oldUrgentMessagesField;
            }
            set
            {
                this.oldUrgentMessagesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oldUrgentMessagesSpecified
        {
            get
            {
                return this.oldUrgentMessagesFieldSpecified;
            }
            set
            {
                this.oldUrgentMessagesFieldSpecified = value;
            }
        }
    }
}
