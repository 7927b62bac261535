namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContractTicketPurchase : Entity {
        
        private object contractIDField;
        
        private object datePurchasedField;
        
        private object endDateField;
        
        private object invoiceNumberField;
        
        private object isPaidField;
        
        private object paymentNumberField;
        
        private object paymentTypeField;
        
        private object perTicketRateField;
        
        private object startDateField;
        
        private object statusField;
        
        private object ticketsPurchasedField;
        
        private object ticketsUsedField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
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
        
        public object EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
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
        
        public object IsPaid {
            get {
                return this.isPaidField;
            }
            set {
                this.isPaidField = value;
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
        
        public object PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        public object PerTicketRate {
            get {
                return this.perTicketRateField;
            }
            set {
                this.perTicketRateField = value;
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
        
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public object TicketsPurchased {
            get {
                return this.ticketsPurchasedField;
            }
            set {
                this.ticketsPurchasedField = value;
            }
        }
        
        public object TicketsUsed {
            get {
                return this.ticketsUsedField;
            }
            set {
                this.ticketsUsedField = value;
            }
        }
    }
}
