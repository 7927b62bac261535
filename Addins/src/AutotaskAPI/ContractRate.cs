namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContractRate : Entity {
        
        private object roleIDField;
        
        private object contractIDField;
        
        private object contractHourlyRateField;
        
        public object RoleID {
            get {
                return this.roleIDField;
            }
            set {
                this.roleIDField = value;
            }
        }
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ContractHourlyRate {
            get {
                return this.contractHourlyRateField;
            }
            set {
                this.contractHourlyRateField = value;
            }
        }
    }
}
