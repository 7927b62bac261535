namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContractServiceUnit : Entity {
        
        private object contractIDField;
        
        private object serviceIDField;
        
        private object startDateField;
        
        private object endDateField;
        
        private object unitsField;
        
        private object priceField;
        
        private object costField;
        
        private object vendorAccountIDField;
        
        private object approveAndPostDateField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceID {
            get {
                return this.serviceIDField;
            }
            set {
                this.serviceIDField = value;
            }
        }
        
        public object StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public object EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public object Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
        
        public object Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        public object Cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        public object VendorAccountID {
            get {
                return this.vendorAccountIDField;
            }
            set {
                this.vendorAccountIDField = value;
            }
        }
        
        public object ApproveAndPostDate {
            get {
                return this.approveAndPostDateField;
            }
            set {
                this.approveAndPostDateField = value;
            }
        }
    }
}
