namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName = "EventResponse", Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRootAttribute(ElementName = "EventResponse", Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class EventResponse1 
    {

        private string eventIDField;

        private int statusCodeField;

        private string reasonField;

        public string eventID
        {
            get
            {
                return this.eventIDField;
            }
            set
            {
                this.eventIDField = value;
            }
        }

        public int statusCode
        {
            get
            {
                return this.statusCodeField;
            }
            set
            {
                this.statusCodeField = value;
            }
        }

        public string reason
        {
            get
            {
                return this.reasonField;
            }
            set
            {
                this.reasonField = value;
            }
        }
    }
}
