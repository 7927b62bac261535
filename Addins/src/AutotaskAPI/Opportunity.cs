namespace Addins.AutotaskAPI {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Opportunity : Entity {
        
        private object accountIDField;
        
        private object advancedField1Field;
        
        private object advancedField2Field;
        
        private object advancedField3Field;
        
        private object advancedField4Field;
        
        private object advancedField5Field;
        
        private object amountField;
        
        private object barriersField;
        
        private object contactIDField;
        
        private object costField;
        
        private object createDateField;
        
        private object helpNeededField;
        
        private object leadReferralField;
        
        private object marketField;
        
        private object nextStepField;
        
        private object ownerResourceIDField;
        
        private object probabilityField;
        
        private object productIDField;
        
        private object projectedCloseDateField;
        
        private object projectedLiveDateField;
        
        private object promotionNameField;
        
        private object revenueSpreadField;
        
        private object revenueSpreadUnitField;
        
        private object stageField;
        
        private object statusField;
        
        private object throughDateField;
        
        private object titleField;
        
        private object useQuoteTotalsField;
        
        private object ratingField;
        
        private object totalAmountMonthsField;
        
        private object closedDateField;
        
        private object salesOrderIDField;
        
        private object assessmentScoreField;
        
        private object technicalAssessmentScoreField;
        
        private object relationshipAssessmentScoreField;
        
        private object salesProcessPercentCompleteField;
        
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        public object AdvancedField1 {
            get {
                return this.advancedField1Field;
            }
            set {
                this.advancedField1Field = value;
            }
        }
        
        public object AdvancedField2 {
            get {
                return this.advancedField2Field;
            }
            set {
                this.advancedField2Field = value;
            }
        }
        
        public object AdvancedField3 {
            get {
                return this.advancedField3Field;
            }
            set {
                this.advancedField3Field = value;
            }
        }
        
        public object AdvancedField4 {
            get {
                return this.advancedField4Field;
            }
            set {
                this.advancedField4Field = value;
            }
        }
        
        public object AdvancedField5 {
            get {
                return this.advancedField5Field;
            }
            set {
                this.advancedField5Field = value;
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
        
        public object Barriers {
            get {
                return this.barriersField;
            }
            set {
                this.barriersField = value;
            }
        }
        
        public object ContactID {
            get {
                return this.contactIDField;
            }
            set {
                this.contactIDField = value;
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
        
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        public object HelpNeeded {
            get {
                return this.helpNeededField;
            }
            set {
                this.helpNeededField = value;
            }
        }
        
        public object LeadReferral {
            get {
                return this.leadReferralField;
            }
            set {
                this.leadReferralField = value;
            }
        }
        
        public object Market {
            get {
                return this.marketField;
            }
            set {
                this.marketField = value;
            }
        }
        
        public object NextStep {
            get {
                return this.nextStepField;
            }
            set {
                this.nextStepField = value;
            }
        }
        
        public object OwnerResourceID {
            get {
                return this.ownerResourceIDField;
            }
            set {
                this.ownerResourceIDField = value;
            }
        }
        
        public object Probability {
            get {
                return this.probabilityField;
            }
            set {
                this.probabilityField = value;
            }
        }
        
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public object ProjectedCloseDate {
            get {
                return this.projectedCloseDateField;
            }
            set {
                this.projectedCloseDateField = value;
            }
        }
        
        public object ProjectedLiveDate {
            get {
                return this.projectedLiveDateField;
            }
            set {
                this.projectedLiveDateField = value;
            }
        }
        
        public object PromotionName {
            get {
                return this.promotionNameField;
            }
            set {
                this.promotionNameField = value;
            }
        }
        
        public object RevenueSpread {
            get {
                return this.revenueSpreadField;
            }
            set {
                this.revenueSpreadField = value;
            }
        }
        
        public object RevenueSpreadUnit {
            get {
                return this.revenueSpreadUnitField;
            }
            set {
                this.revenueSpreadUnitField = value;
            }
        }
        
        public object Stage {
            get {
                return this.stageField;
            }
            set {
                this.stageField = value;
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
        
        public object ThroughDate {
            get {
                return this.throughDateField;
            }
            set {
                this.throughDateField = value;
            }
        }
        
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public object UseQuoteTotals {
            get {
                return this.useQuoteTotalsField;
            }
            set {
                this.useQuoteTotalsField = value;
            }
        }
        
        public object Rating {
            get {
                return this.ratingField;
            }
            set {
                this.ratingField = value;
            }
        }
        
        public object TotalAmountMonths {
            get {
                return this.totalAmountMonthsField;
            }
            set {
                this.totalAmountMonthsField = value;
            }
        }
        
        public object ClosedDate {
            get {
                return this.closedDateField;
            }
            set {
                this.closedDateField = value;
            }
        }
        
        public object SalesOrderID {
            get {
                return this.salesOrderIDField;
            }
            set {
                this.salesOrderIDField = value;
            }
        }
        
        public object AssessmentScore {
            get {
                return this.assessmentScoreField;
            }
            set {
                this.assessmentScoreField = value;
            }
        }
        
        public object TechnicalAssessmentScore {
            get {
                return this.technicalAssessmentScoreField;
            }
            set {
                this.technicalAssessmentScoreField = value;
            }
        }
        
        public object RelationshipAssessmentScore {
            get {
                return this.relationshipAssessmentScoreField;
            }
            set {
                this.relationshipAssessmentScoreField = value;
            }
        }
        
        public object SalesProcessPercentComplete {
            get {
                return this.salesProcessPercentCompleteField;
            }
            set {
                this.salesProcessPercentCompleteField = value;
            }
        }
    }
}
