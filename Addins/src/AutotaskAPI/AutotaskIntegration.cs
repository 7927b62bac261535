#pragma warning disable 1591

namespace Addins.AutotaskAPI {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class Project : Entity {
        
        private object projectNameField;
        
        private object accountIDField;
        
        private object typeField;
        
        private object extProjectTypeField;
        
        private object extPNumberField;
        
        private object projectNumberField;
        
        private object descriptionField;
        
        private object createDateTimeField;
        
        private object creatorResourceIDField;
        
        private object startDateTimeField;
        
        private object endDateTimeField;
        
        private object durationField;
        
        private object actualHoursField;
        
        private object actualBilledHoursField;
        
        private object estimatedTimeField;
        
        private object laborEstimatedRevenueField;
        
        private object laborEstimatedCostsField;
        
        private object laborEstimatedMarginPercentageField;
        
        private object projectCostsRevenueField;
        
        private object projectCostsBudgetField;
        
        private object projectCostEstimatedMarginPercentageField;
        
        private object changeOrdersRevenueField;
        
        private object changeOrdersBudgetField;
        
        private object sGDAField;
        
        private object originalEstimatedRevenueField;
        
        private object estimatedSalesCostField;
        
        private object statusField;
        
        private object contractIDField;
        
        private object projectLeadResourceIDField;
        
        private object companyOwnerResourceIDField;
        
        private object completedPercentageField;
        
        private object completedDateTimeField;
        
        private object statusDetailField;
        
        private object statusDateTimeField;
        
        private object departmentField;
        
        private object lineOfBusinessField;
        
        private object purchaseOrderNumberField;
        
        public object ProjectName {
            get {
                return this.projectNameField;
            }
            set {
                this.projectNameField = value;
            }
        }
        
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        public object Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public object ExtProjectType {
            get {
                return this.extProjectTypeField;
            }
            set {
                this.extProjectTypeField = value;
            }
        }
        
        public object ExtPNumber {
            get {
                return this.extPNumberField;
            }
            set {
                this.extPNumberField = value;
            }
        }
        
        public object ProjectNumber {
            get {
                return this.projectNumberField;
            }
            set {
                this.projectNumberField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
        
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        public object StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        public object EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        public object Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public object ActualHours {
            get {
                return this.actualHoursField;
            }
            set {
                this.actualHoursField = value;
            }
        }
        
        public object ActualBilledHours {
            get {
                return this.actualBilledHoursField;
            }
            set {
                this.actualBilledHoursField = value;
            }
        }
        
        public object EstimatedTime {
            get {
                return this.estimatedTimeField;
            }
            set {
                this.estimatedTimeField = value;
            }
        }
        
        public object LaborEstimatedRevenue {
            get {
                return this.laborEstimatedRevenueField;
            }
            set {
                this.laborEstimatedRevenueField = value;
            }
        }
        
        public object LaborEstimatedCosts {
            get {
                return this.laborEstimatedCostsField;
            }
            set {
                this.laborEstimatedCostsField = value;
            }
        }
        
        public object LaborEstimatedMarginPercentage {
            get {
                return this.laborEstimatedMarginPercentageField;
            }
            set {
                this.laborEstimatedMarginPercentageField = value;
            }
        }
        
        public object ProjectCostsRevenue {
            get {
                return this.projectCostsRevenueField;
            }
            set {
                this.projectCostsRevenueField = value;
            }
        }
        
        public object ProjectCostsBudget {
            get {
                return this.projectCostsBudgetField;
            }
            set {
                this.projectCostsBudgetField = value;
            }
        }
        
        public object ProjectCostEstimatedMarginPercentage {
            get {
                return this.projectCostEstimatedMarginPercentageField;
            }
            set {
                this.projectCostEstimatedMarginPercentageField = value;
            }
        }
        
        public object ChangeOrdersRevenue {
            get {
                return this.changeOrdersRevenueField;
            }
            set {
                this.changeOrdersRevenueField = value;
            }
        }
        
        public object ChangeOrdersBudget {
            get {
                return this.changeOrdersBudgetField;
            }
            set {
                this.changeOrdersBudgetField = value;
            }
        }
        
        public object SGDA {
            get {
                return this.sGDAField;
            }
            set {
                this.sGDAField = value;
            }
        }
        
        public object OriginalEstimatedRevenue {
            get {
                return this.originalEstimatedRevenueField;
            }
            set {
                this.originalEstimatedRevenueField = value;
            }
        }
        
        public object EstimatedSalesCost {
            get {
                return this.estimatedSalesCostField;
            }
            set {
                this.estimatedSalesCostField = value;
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
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ProjectLeadResourceID {
            get {
                return this.projectLeadResourceIDField;
            }
            set {
                this.projectLeadResourceIDField = value;
            }
        }
        
        public object CompanyOwnerResourceID {
            get {
                return this.companyOwnerResourceIDField;
            }
            set {
                this.companyOwnerResourceIDField = value;
            }
        }
        
        public object CompletedPercentage {
            get {
                return this.completedPercentageField;
            }
            set {
                this.completedPercentageField = value;
            }
        }
        
        public object CompletedDateTime {
            get {
                return this.completedDateTimeField;
            }
            set {
                this.completedDateTimeField = value;
            }
        }
        
        public object StatusDetail {
            get {
                return this.statusDetailField;
            }
            set {
                this.statusDetailField = value;
            }
        }
        
        public object StatusDateTime {
            get {
                return this.statusDateTimeField;
            }
            set {
                this.statusDateTimeField = value;
            }
        }
        
        public object Department {
            get {
                return this.departmentField;
            }
            set {
                this.departmentField = value;
            }
        }
        
        public object LineOfBusiness {
            get {
                return this.lineOfBusinessField;
            }
            set {
                this.lineOfBusinessField = value;
            }
        }
        
        public object PurchaseOrderNumber {
            get {
                return this.purchaseOrderNumberField;
            }
            set {
                this.purchaseOrderNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ProductVendor : Entity {
        
        private object productIDField;
        
        private object vendorIDField;
        
        private object vendorCostField;
        
        private object vendorPartNumberField;
        
        private object activeField;
        
        private object isDefaultField;
        
        public object ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
        public object VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        public object VendorCost {
            get {
                return this.vendorCostField;
            }
            set {
                this.vendorCostField = value;
            }
        }
        
        public object VendorPartNumber {
            get {
                return this.vendorPartNumberField;
            }
            set {
                this.vendorPartNumberField = value;
            }
        }
        
        public object Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        public object IsDefault {
            get {
                return this.isDefaultField;
            }
            set {
                this.isDefaultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class Product : Entity {
        
        private object nameField;
        
        private object descriptionField;
        
        private object sKUField;
        
        private object linkField;
        
        private object productCategoryField;
        
        private object externalProductIDField;
        
        private object unitCostField;
        
        private object unitPriceField;
        
        private object mSRPField;
        
        private object defaultVendorIDField;
        
        private object vendorProductNumberField;
        
        private object manufacturerNameField;
        
        private object manufacturerProductNameField;
        
        private object activeField;
        
        private object periodTypeField;
        
        private object productAllocationCodeIDField;
        
        private object serializedField;
        
        private object costAllocationCodeIDField;
        
        private object doesNotRequireProcurementField;
        
        public object Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public object SKU {
            get {
                return this.sKUField;
            }
            set {
                this.sKUField = value;
            }
        }
        
        public object Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        public object ProductCategory {
            get {
                return this.productCategoryField;
            }
            set {
                this.productCategoryField = value;
            }
        }
        
        public object ExternalProductID {
            get {
                return this.externalProductIDField;
            }
            set {
                this.externalProductIDField = value;
            }
        }
        
        public object UnitCost {
            get {
                return this.unitCostField;
            }
            set {
                this.unitCostField = value;
            }
        }
        
        public object UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        public object MSRP {
            get {
                return this.mSRPField;
            }
            set {
                this.mSRPField = value;
            }
        }
        
        public object DefaultVendorID {
            get {
                return this.defaultVendorIDField;
            }
            set {
                this.defaultVendorIDField = value;
            }
        }
        
        public object VendorProductNumber {
            get {
                return this.vendorProductNumberField;
            }
            set {
                this.vendorProductNumberField = value;
            }
        }
        
        public object ManufacturerName {
            get {
                return this.manufacturerNameField;
            }
            set {
                this.manufacturerNameField = value;
            }
        }
        
        public object ManufacturerProductName {
            get {
                return this.manufacturerProductNameField;
            }
            set {
                this.manufacturerProductNameField = value;
            }
        }
        
        public object Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        public object PeriodType {
            get {
                return this.periodTypeField;
            }
            set {
                this.periodTypeField = value;
            }
        }
        
        public object ProductAllocationCodeID {
            get {
                return this.productAllocationCodeIDField;
            }
            set {
                this.productAllocationCodeIDField = value;
            }
        }
        
        public object Serialized {
            get {
                return this.serializedField;
            }
            set {
                this.serializedField = value;
            }
        }
        
        public object CostAllocationCodeID {
            get {
                return this.costAllocationCodeIDField;
            }
            set {
                this.costAllocationCodeIDField = value;
            }
        }
        
        public object DoesNotRequireProcurement {
            get {
                return this.doesNotRequireProcurementField;
            }
            set {
                this.doesNotRequireProcurementField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class Task : Entity {
        
        private object phaseIDField;
        
        private object projectIDField;
        
        private object titleField;
        
        private object descriptionField;
        
        private object startDateTimeField;
        
        private object endDateTimeField;
        
        private object departmentIDField;
        
        private object allocationCodeIDField;
        
        private object assignedResourceIDField;
        
        private object assignedResourceRoleIDField;
        
        private object taskIsBillableField;
        
        private object taskTypeField;
        
        private object statusField;
        
        private object completedDateTimeField;
        
        private object createDateTimeField;
        
        private object creatorResourceIDField;
        
        private object estimatedHoursField;
        
        private object taskNumberField;
        
        private object externalIDField;
        
        private object lastActivityDateTimeField;
        
        private object priorityField;
        
        private object purchaseOrderNumberField;
        
        private object isVisibleInClientPortalField;
        
        private object canClientPortalUserCompleteTaskField;
        
        private object remainingHoursField;
        
        public object PhaseID {
            get {
                return this.phaseIDField;
            }
            set {
                this.phaseIDField = value;
            }
        }
        
        public object ProjectID {
            get {
                return this.projectIDField;
            }
            set {
                this.projectIDField = value;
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
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public object StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        public object EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        public object DepartmentID {
            get {
                return this.departmentIDField;
            }
            set {
                this.departmentIDField = value;
            }
        }
        
        public object AllocationCodeID {
            get {
                return this.allocationCodeIDField;
            }
            set {
                this.allocationCodeIDField = value;
            }
        }
        
        public object AssignedResourceID {
            get {
                return this.assignedResourceIDField;
            }
            set {
                this.assignedResourceIDField = value;
            }
        }
        
        public object AssignedResourceRoleID {
            get {
                return this.assignedResourceRoleIDField;
            }
            set {
                this.assignedResourceRoleIDField = value;
            }
        }
        
        public object TaskIsBillable {
            get {
                return this.taskIsBillableField;
            }
            set {
                this.taskIsBillableField = value;
            }
        }
        
        public object TaskType {
            get {
                return this.taskTypeField;
            }
            set {
                this.taskTypeField = value;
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
        
        public object CompletedDateTime {
            get {
                return this.completedDateTimeField;
            }
            set {
                this.completedDateTimeField = value;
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
        
        public object CreatorResourceID {
            get {
                return this.creatorResourceIDField;
            }
            set {
                this.creatorResourceIDField = value;
            }
        }
        
        public object EstimatedHours {
            get {
                return this.estimatedHoursField;
            }
            set {
                this.estimatedHoursField = value;
            }
        }
        
        public object TaskNumber {
            get {
                return this.taskNumberField;
            }
            set {
                this.taskNumberField = value;
            }
        }
        
        public object ExternalID {
            get {
                return this.externalIDField;
            }
            set {
                this.externalIDField = value;
            }
        }
        
        public object LastActivityDateTime {
            get {
                return this.lastActivityDateTimeField;
            }
            set {
                this.lastActivityDateTimeField = value;
            }
        }
        
        public object Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public object PurchaseOrderNumber {
            get {
                return this.purchaseOrderNumberField;
            }
            set {
                this.purchaseOrderNumberField = value;
            }
        }
        
        public object IsVisibleInClientPortal {
            get {
                return this.isVisibleInClientPortalField;
            }
            set {
                this.isVisibleInClientPortalField = value;
            }
        }
        
        public object CanClientPortalUserCompleteTask {
            get {
                return this.canClientPortalUserCompleteTaskField;
            }
            set {
                this.canClientPortalUserCompleteTaskField = value;
            }
        }
        
        public object RemainingHours {
            get {
                return this.remainingHoursField;
            }
            set {
                this.remainingHoursField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ServiceCallTicketResource : Entity {
        
        private object serviceCallTicketIDField;
        
        private object resourceIDField;
        
        public object ServiceCallTicketID {
            get {
                return this.serviceCallTicketIDField;
            }
            set {
                this.serviceCallTicketIDField = value;
            }
        }
        
        public object ResourceID {
            get {
                return this.resourceIDField;
            }
            set {
                this.resourceIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ServiceCallTaskResource : Entity {
        
        private object serviceCallTaskIDField;
        
        private object resourceIDField;
        
        public object ServiceCallTaskID {
            get {
                return this.serviceCallTaskIDField;
            }
            set {
                this.serviceCallTaskIDField = value;
            }
        }
        
        public object ResourceID {
            get {
                return this.resourceIDField;
            }
            set {
                this.resourceIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ServiceCall : Entity {
        
        private object accountIDField;
        
        private object startDateTimeField;
        
        private object endDateTimeField;
        
        private object descriptionField;
        
        private object completeField;
        
        private object creatorResourceIDField;
        
        private object createDateTimeField;
        
        private object lastModifiedDateTimeField;
        
        public object AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        public object StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        public object EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public object Complete {
            get {
                return this.completeField;
            }
            set {
                this.completeField = value;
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
        
        public object LastModifiedDateTime {
            get {
                return this.lastModifiedDateTimeField;
            }
            set {
                this.lastModifiedDateTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ServiceCallTicket : Entity {
        
        private object serviceCallIDField;
        
        private object ticketIDField;
        
        public object ServiceCallID {
            get {
                return this.serviceCallIDField;
            }
            set {
                this.serviceCallIDField = value;
            }
        }
        
        public object TicketID {
            get {
                return this.ticketIDField;
            }
            set {
                this.ticketIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ServiceCallTask : Entity {
        
        private object serviceCallIDField;
        
        private object taskIDField;
        
        public object ServiceCallID {
            get {
                return this.serviceCallIDField;
            }
            set {
                this.serviceCallIDField = value;
            }
        }
        
        public object TaskID {
            get {
                return this.taskIDField;
            }
            set {
                this.taskIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class Appointment : Entity {
        
        private object resourceIDField;
        
        private object titleField;
        
        private object startDateTimeField;
        
        private object endDateTimeField;
        
        private object descriptionField;
        
        private object creatorResourceIDField;
        
        private object createDateTimeField;
        
        private object updateDateTimeField;
        
        public object ResourceID {
            get {
                return this.resourceIDField;
            }
            set {
                this.resourceIDField = value;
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
        
        public object StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        public object EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
        
        public object UpdateDateTime {
            get {
                return this.updateDateTimeField;
            }
            set {
                this.updateDateTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class TimeEntry : Entity {
        
        private object taskIDField;
        
        private object ticketIDField;
        
        private object internalAllocationCodeIDField;
        
        private object typeField;
        
        private object dateWorkedField;
        
        private object startDateTimeField;
        
        private object endDateTimeField;
        
        private object hoursWorkedField;
        
        private object hoursToBillField;
        
        private object offsetHoursField;
        
        private object summaryNotesField;
        
        private object internalNotesField;
        
        private object roleIDField;
        
        private object createDateTimeField;
        
        private object resourceIDField;
        
        private object creatorUserIDField;
        
        private object lastModifiedUserIDField;
        
        private object lastModifiedDateTimeField;
        
        private object allocationCodeIDField;
        
        private object contractIDField;
        
        private object showOnInvoiceField;
        
        private object nonBillableField;
        
        private object billingApprovalLevelMostRecentField;
        
        private object billingApprovalResourceIDField;
        
        private object billingApprovalDateTimeField;
        
        private object contractServiceIDField;
        
        private object contractServiceBundleIDField;
        
        public object TaskID {
            get {
                return this.taskIDField;
            }
            set {
                this.taskIDField = value;
            }
        }
        
        public object TicketID {
            get {
                return this.ticketIDField;
            }
            set {
                this.ticketIDField = value;
            }
        }
        
        public object InternalAllocationCodeID {
            get {
                return this.internalAllocationCodeIDField;
            }
            set {
                this.internalAllocationCodeIDField = value;
            }
        }
        
        public object Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public object DateWorked {
            get {
                return this.dateWorkedField;
            }
            set {
                this.dateWorkedField = value;
            }
        }
        
        public object StartDateTime {
            get {
                return this.startDateTimeField;
            }
            set {
                this.startDateTimeField = value;
            }
        }
        
        public object EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        public object HoursWorked {
            get {
                return this.hoursWorkedField;
            }
            set {
                this.hoursWorkedField = value;
            }
        }
        
        public object HoursToBill {
            get {
                return this.hoursToBillField;
            }
            set {
                this.hoursToBillField = value;
            }
        }
        
        public object OffsetHours {
            get {
                return this.offsetHoursField;
            }
            set {
                this.offsetHoursField = value;
            }
        }
        
        public object SummaryNotes {
            get {
                return this.summaryNotesField;
            }
            set {
                this.summaryNotesField = value;
            }
        }
        
        public object InternalNotes {
            get {
                return this.internalNotesField;
            }
            set {
                this.internalNotesField = value;
            }
        }
        
        public object RoleID {
            get {
                return this.roleIDField;
            }
            set {
                this.roleIDField = value;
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
        
        public object ResourceID {
            get {
                return this.resourceIDField;
            }
            set {
                this.resourceIDField = value;
            }
        }
        
        public object CreatorUserID {
            get {
                return this.creatorUserIDField;
            }
            set {
                this.creatorUserIDField = value;
            }
        }
        
        public object LastModifiedUserID {
            get {
                return this.lastModifiedUserIDField;
            }
            set {
                this.lastModifiedUserIDField = value;
            }
        }
        
        public object LastModifiedDateTime {
            get {
                return this.lastModifiedDateTimeField;
            }
            set {
                this.lastModifiedDateTimeField = value;
            }
        }
        
        public object AllocationCodeID {
            get {
                return this.allocationCodeIDField;
            }
            set {
                this.allocationCodeIDField = value;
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
        
        public object ShowOnInvoice {
            get {
                return this.showOnInvoiceField;
            }
            set {
                this.showOnInvoiceField = value;
            }
        }
        
        public object NonBillable {
            get {
                return this.nonBillableField;
            }
            set {
                this.nonBillableField = value;
            }
        }
        
        public object BillingApprovalLevelMostRecent {
            get {
                return this.billingApprovalLevelMostRecentField;
            }
            set {
                this.billingApprovalLevelMostRecentField = value;
            }
        }
        
        public object BillingApprovalResourceID {
            get {
                return this.billingApprovalResourceIDField;
            }
            set {
                this.billingApprovalResourceIDField = value;
            }
        }
        
        public object BillingApprovalDateTime {
            get {
                return this.billingApprovalDateTimeField;
            }
            set {
                this.billingApprovalDateTimeField = value;
            }
        }
        
        public object ContractServiceID {
            get {
                return this.contractServiceIDField;
            }
            set {
                this.contractServiceIDField = value;
            }
        }
        
        public object ContractServiceBundleID {
            get {
                return this.contractServiceBundleIDField;
            }
            set {
                this.contractServiceBundleIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ContractService : Entity {
        
        private object contractIDField;
        
        private object serviceIDField;
        
        private object unitPriceField;
        
        private object adjustedPriceField;
        
        private object invoiceDescriptionField;
        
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
        
        public object UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        public object AdjustedPrice {
            get {
                return this.adjustedPriceField;
            }
            set {
                this.adjustedPriceField = value;
            }
        }
        
        public object InvoiceDescription {
            get {
                return this.invoiceDescriptionField;
            }
            set {
                this.invoiceDescriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ContractServiceBundle : Entity {
        
        private object contractIDField;
        
        private object serviceBundleIDField;
        
        private object unitPriceField;
        
        private object adjustedPriceField;
        
        private object invoiceDescriptionField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
            }
        }
        
        public object ServiceBundleID {
            get {
                return this.serviceBundleIDField;
            }
            set {
                this.serviceBundleIDField = value;
            }
        }
        
        public object UnitPrice {
            get {
                return this.unitPriceField;
            }
            set {
                this.unitPriceField = value;
            }
        }
        
        public object AdjustedPrice {
            get {
                return this.adjustedPriceField;
            }
            set {
                this.adjustedPriceField = value;
            }
        }
        
        public object InvoiceDescription {
            get {
                return this.invoiceDescriptionField;
            }
            set {
                this.invoiceDescriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ContractNote : Entity {
        
        private object contractIDField;
        
        private object creatorResourceIDField;
        
        private object lastActivityDateField;
        
        private object titleField;
        
        private object descriptionField;
        
        public object ContractID {
            get {
                return this.contractIDField;
            }
            set {
                this.contractIDField = value;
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
        
        public object LastActivityDate {
            get {
                return this.lastActivityDateField;
            }
            set {
                this.lastActivityDateField = value;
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
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
    public class ContractMilestone : Entity {
        
        private object createDateField;
        
        private object creatorResourceIDField;
        
        private object statusField;
        
        private object dateDueField;
        
        private object amountField;
        
        private object titleField;
        
        private object descriptionField;
        
        private object contractIDField;
        
        private object isInitialPaymentField;
        
        private object allocationCodeIDField;
        
        public object CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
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
        
        public object Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public object DateDue {
            get {
                return this.dateDueField;
            }
            set {
                this.dateDueField = value;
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
        
        public object Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public object Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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
        
        public object IsInitialPayment {
            get {
                return this.isInitialPaymentField;
            }
            set {
                this.isInitialPaymentField = value;
            }
        }
        
        public object AllocationCodeID {
            get {
                return this.allocationCodeIDField;
            }
            set {
                this.allocationCodeIDField = value;
            }
        }
    }
}

#pragma warning restore 1591
