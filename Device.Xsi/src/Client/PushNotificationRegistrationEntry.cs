namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    [XmlRootAttribute("PushNotificationRegistration", Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class PushNotificationRegistrationEntry {
        
        private string applicationIdField;
        
        private string applicationVersionField;
        
        private string registrationIdField;
        
        private string deviceOSTypeField;
        
        private string deviceOSVersionField;
        
        private PushNotificationDeviceToken[] deviceTokenListField;

        public string applicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
            }
        }
        
        public string applicationVersion {
            get {
                return this.applicationVersionField;
            }
            set {
                this.applicationVersionField = value;
            }
        }
        
        public string registrationId {
            get {
                return this.registrationIdField;
            }
            set {
                this.registrationIdField = value;
            }
        }
        
        public string deviceOSType {
            get {
                return this.deviceOSTypeField;
            }
            set {
                this.deviceOSTypeField = value;
            }
        }
        
        public string deviceOSVersion {
            get {
                return this.deviceOSVersionField;
            }
            set {
                this.deviceOSVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("deviceToken", IsNullable=false)]
        public PushNotificationDeviceToken[] deviceTokenList {
            get {
                return this.deviceTokenListField;
            }
            set {
                this.deviceTokenListField = value;
            }
        }
    }
}
