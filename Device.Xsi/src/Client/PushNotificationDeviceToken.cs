namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class PushNotificationDeviceToken
    {
        private string tokenField;

        private string[] pushNotificationEventsField;

        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("event", IsNullable = false)]
        public string[] pushNotificationEvents
        {
            get
            {
                return this.pushNotificationEventsField;
            }
            set
            {
                this.pushNotificationEventsField = value;
            }
        }
    }
}
