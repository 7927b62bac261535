namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContractRetainer : Entity {
        
        private object contractIDField;
        
        private object statusField;
        
        private object isPaidField;
        
        private object datePurchasedField;
        
        private object datePaidField;
        
        private object startDateField;
        
        private object endDateField;
        
        private object amountField;
        
        private object invoiceNumberField;
        
        private object paymentNumberField;
        
        private object paymentIDField;
        
        private object overrideHourlyRateField;
        
        private object amountApprovedField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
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
        
        public object IsPaid {
            get {
                return this.isPaidField;
            }
            set {
                this.isPaidField = value;
            }
        }
        
        public object DatePurchased {
            get {
                return this.datePurchasedField;
            }
            set {
                this.datePurchasedField = value;
            }
        }
        
        public object DatePaid {
            get {
                return this.datePaidField;
            }
            set {
                this.datePaidField = value;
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
        
        public object Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public object InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
            }
        }
        
        public object PaymentNumber {
            get {
                return this.paymentNumberField;
            }
            set {
                this.paymentNumberField = value;
            }
        }
        
        public object paymentID {
            get {
                return this.paymentIDField;
            }
            set {
                this.paymentIDField = value;
            }
        }
        
        public object OverrideHourlyRate {
            get {
                return this.overrideHourlyRateField;
            }
            set {
                this.overrideHourlyRateField = value;
            }
        }
        
        public object AmountApproved {
            get {
                return this.amountApprovedField;
            }
            set {
                this.amountApprovedField = value;
            }
        }
    }
}
