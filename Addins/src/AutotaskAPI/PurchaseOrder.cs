namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PurchaseOrder : Entity {
        
        private object vendorIDField;
        
        private object statusField;
        
        private object creatorResourceIDField;
        
        private object createDateTimeField;
        
        private object submitDateTimeField;
        
        private object cancelDateTimeField;
        
        private object shipToNameField;
        
        private object shipToAddress1Field;
        
        private object shipToAddress2Field;
        
        private object shipToCityField;
        
        private object shipToStateField;
        
        private object shipToPostalCodeField;
        
        private object generalMemoField;
        
        private object phoneField;
        
        private object faxField;
        
        private object vendorInvoiceNumberField;
        
        private object externalPONumberField;
        
        private object purchaseForAccountIDField;
        
        private object shippingTypeField;
        
        private object shippingDateField;
        
        private object freightField;
        
        private object taxGroupField;
        
        private object paymentTermField;
        
        public object VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        public object CreateDateTime {
            get {
                return this.createDateTimeField;
            }
            set {
                this.createDateTimeField = value;
            }
        }
        
        public object SubmitDateTime {
            get {
                return this.submitDateTimeField;
            }
            set {
                this.submitDateTimeField = value;
            }
        }
        
        public object CancelDateTime {
            get {
                return this.cancelDateTimeField;
            }
            set {
                this.cancelDateTimeField = value;
            }
        }
        
        public object ShipToName {
            get {
                return this.shipToNameField;
            }
            set {
                this.shipToNameField = value;
            }
        }
        
        public object ShipToAddress1 {
            get {
                return this.shipToAddress1Field;
            }
            set {
                this.shipToAddress1Field = value;
            }
        }
        
        public object ShipToAddress2 {
            get {
                return this.shipToAddress2Field;
            }
            set {
                this.shipToAddress2Field = value;
            }
        }
        
        public object ShipToCity {
            get {
                return this.shipToCityField;
            }
            set {
                this.shipToCityField = value;
            }
        }
        
        public object ShipToState {
            get {
                return this.shipToStateField;
            }
            set {
                this.shipToStateField = value;
            }
        }
        
        public object ShipToPostalCode {
            get {
                return this.shipToPostalCodeField;
            }
            set {
                this.shipToPostalCodeField = value;
            }
        }
        
        public object GeneralMemo {
            get {
                return this.generalMemoField;
            }
            set {
                this.generalMemoField = value;
            }
        }
        
        public object Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
            }
        }
        
        public object Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public object VendorInvoiceNumber {
            get {
                return this.vendorInvoiceNumberField;
            }
            set {
                this.vendorInvoiceNumberField = value;
            }
        }
        
        public object ExternalPONumber {
            get {
                return this.externalPONumberField;
            }
            set {
                this.externalPONumberField = value;
            }
        }
        
        public object PurchaseForAccountID {
            get {
                return this.purchaseForAccountIDField;
            }
            set {
                this.purchaseForAccountIDField = value;
            }
        }
        
        public object ShippingType {
            get {
                return this.shippingTypeField;
            }
            set {
                this.shippingTypeField = value;
            }
        }
        
        public object ShippingDate {
            get {
                return this.shippingDateField;
            }
            set {
                this.shippingDateField = value;
            }
        }
        
        public object Freight {
            get {
                return this.freightField;
            }
            set {
                this.freightField = value;
            }
        }
        
        public object TaxGroup {
            get {
                return this.taxGroupField;
            }
            set {
                this.taxGroupField = value;
            }
        }
        
        public object PaymentTerm {
            get {
                return this.paymentTermField;
            }
            set {
                this.paymentTermField = value;
            }
        }
    }
}
