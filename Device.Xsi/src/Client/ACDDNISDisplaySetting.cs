namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDDNISDisplaySetting {
        
        private bool displayDNISNumberField;
        
        private bool displayDNISNameField;

        public bool displayDNISNumber {
            get {
                return this.displayDNISNumberField;
            }
            set {
                this.displayDNISNumberField = value;
            }
        }
        
        public bool displayDNISName {
            get {
                return this.displayDNISNameField;
            }
            set {
                this.displayDNISNameField = value;
            }
        }
    }
}
