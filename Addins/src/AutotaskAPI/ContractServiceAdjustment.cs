namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContractServiceAdjustment : Entity {
        
        private object contractIDField;
        
        private object serviceIDField;
        
        private object effectiveDateField;
        
        private object unitChangeField;
        
        private object adjustedUnitPriceField;
        
        private object adjustedUnitCostField;
        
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
        
        public object EffectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        
        public object UnitChange {
            get {
                return this.unitChangeField;
            }
            set {
                this.unitChangeField = value;
            }
        }
        
        public object AdjustedUnitPrice {
            get {
                return this.adjustedUnitPriceField;
            }
            set {
                this.adjustedUnitPriceField = value;
            }
        }
        
        public object AdjustedUnitCost {
            get {
                return this.adjustedUnitCostField;
            }
            set {
                this.adjustedUnitCostField = value;
            }
        }
    }
}
