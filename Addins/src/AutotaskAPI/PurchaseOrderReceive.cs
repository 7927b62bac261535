namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PurchaseOrderReceive : Entity {
        
        private object purchaseOrderItemIDField;
        
        private object quantityPreviouslyReceivedField;
        
        private object quantityNowReceivingField;
        
        private object receiveDateField;
        
        private object quantityBackOrderedField;
        
        private object receivedByResourceIDField;
        
        private object serialNumberField;
        
        public object PurchaseOrderItemID {
            get {
                return this.purchaseOrderItemIDField;
            }
            set {
                this.purchaseOrderItemIDField = value;
            }
        }
        
        public object QuantityPreviouslyReceived {
            get {
                return this.quantityPreviouslyReceivedField;
            }
            set {
                this.quantityPreviouslyReceivedField = value;
            }
        }
        
        public object QuantityNowReceiving {
            get {
                return this.quantityNowReceivingField;
            }
            set {
                this.quantityNowReceivingField = value;
            }
        }
        
        public object ReceiveDate {
            get {
                return this.receiveDateField;
            }
            set {
                this.receiveDateField = value;
            }
        }
        
        public object QuantityBackOrdered {
            get {
                return this.quantityBackOrderedField;
            }
            set {
                this.quantityBackOrderedField = value;
            }
        }
        
        public object ReceivedByResourceID {
            get {
                return this.receivedByResourceIDField;
            }
            set {
                this.receivedByResourceIDField = value;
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
