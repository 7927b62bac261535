namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InventoryTransfer : Entity {
        
        private object productIDField;
        
        private object fromLocationIDField;
        
        private object toLocationIDField;
        
        private object quantityTransferredField;
        
        private object transferByResourceIDField;
        
        private object transferDateField;
        
        private object notesField;
        
        private object serialNumberField;
        
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public object FromLocationID {
            get {
                return this.fromLocationIDField;
            }
            set {
                this.fromLocationIDField = value;
            }
        }
        
        public object ToLocationID {
            get {
                return this.toLocationIDField;
            }
            set {
                this.toLocationIDField = value;
            }
        }
        
        public object QuantityTransferred {
            get {
                return this.quantityTransferredField;
            }
            set {
                this.quantityTransferredField = value;
            }
        }
        
        public object TransferByResourceID {
            get {
                return this.transferByResourceIDField;
            }
            set {
                this.transferByResourceIDField = value;
            }
        }
        
        public object TransferDate {
            get {
                return this.transferDateField;
            }
            set {
                this.transferDateField = value;
            }
        }
        
        public object Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        public object SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
    }
}
