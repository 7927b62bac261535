namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InventoryItem : Entity {
        
        private object productIDField;
        
        private object inventoryLocationIDField;
        
        private object quantityOnHandField;
        
        private object quantityMinimumField;
        
        private object quantityMaximumField;
        
        private object referenceNumberField;
        
        private object binField;
        
        private object onOrderField;
        
        private object backOrderField;
        
        private object reservedField;
        
        private object pickedField;
        
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public object InventoryLocationID {
            get {
                return this.inventoryLocationIDField;
            }
            set {
                this.inventoryLocationIDField = value;
            }
        }
        
        public object QuantityOnHand {
            get {
                return this.quantityOnHandField;
            }
            set {
                this.quantityOnHandField = value;
            }
        }
        
        public object QuantityMinimum {
            get {
                return this.quantityMinimumField;
            }
            set {
                this.quantityMinimumField = value;
            }
        }
        
        public object QuantityMaximum {
            get {
                return this.quantityMaximumField;
            }
            set {
                this.quantityMaximumField = value;
            }
        }
        
        public object ReferenceNumber {
            get {
                return this.referenceNumberField;
            }
            set {
                this.referenceNumberField = value;
            }
        }
        
        public object Bin {
            get {
                return this.binField;
            }
            set {
                this.binField = value;
            }
        }
        
        public object OnOrder {
            get {
                return this.onOrderField;
            }
            set {
                this.onOrderField = value;
            }
        }
        
        public object BackOrder {
            get {
                return this.backOrderField;
            }
            set {
                this.backOrderField = value;
            }
        }
        
        public object Reserved {
            get {
                return this.reservedField;
            }
            set {
                this.reservedField = value;
            }
        }
        
        public object Picked {
            get {
                return this.pickedField;
            }
            set {
                this.pickedField = value;
            }
        }
    }
}
