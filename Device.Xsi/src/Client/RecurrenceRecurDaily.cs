namespace Device.Xsi.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    public class RecurrenceRecurDaily
    {

        private int recurIntervalField;

        private bool recurIntervalFieldSpecified;

        public int recurInterval
        {
            get
            {
                return this.recurIntervalField;
            }
            set
            {
                this.recurIntervalField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recurIntervalSpecified
        {
            get
            {
                return this.recurIntervalFieldSpecified;
            }
            set
            {
                this.recurIntervalFieldSpecified = value;
            }
        }
    }
}
