namespace Addins.AutotaskAPI
{
	using System.Xml.Serialization;

	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountToDo))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryLocation))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryItem))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceBundleUnit))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceUnit))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceAdjustment))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceBundleAdjustment))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractRetainer))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractTicketPurchase))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractBlock))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Appointment))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTicket))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceRole))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TicketSecondaryResource))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskSecondaryResource))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPredecessor))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Department))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PaymentTerm))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvoiceTemplate))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AdditionalInvoiceFieldValue))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDefinedFieldListItem))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDefinedFieldDefinition))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InternalLocation))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TicketCost))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TicketChangeRequestApproval))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeRequestLink))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProjectCost))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractCost))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(BillingItemApprovalLevel))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProjectNote))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractFactor))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ExpenseItem))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ExpenseReport))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskNote))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractMilestone))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Resource))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InstalledProductTypeUdfAssociation))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InstalledProductType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InstalledProduct))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Contract))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountTeam))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ClientPortalUser))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ActionType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountNote))]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Contact))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Ticket))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AllocationCode))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Invoice))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Role))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Phase))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Project))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductVendor))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Product))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Task))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTicketResource))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTaskResource))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCall))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceCallTask))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceBundleService))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TimeEntry))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractService))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractServiceBundle))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractNote))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractRate))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(BillingItem))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Account))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TicketNote))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Opportunity))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryItemSerialNumber))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(InventoryTransfer))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PurchaseOrderReceive))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PurchaseOrder))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PurchaseOrderItem))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(QuoteItem))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Country))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SalesOrder))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Quote))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ShippingType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceBundle))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Service))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountLocation))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxRegion))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxCategory))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(Tax))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(QuoteLocation))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentInfo))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public abstract partial class Entity {
		private Field[] fieldsField;

		private long idField;

		private UserDefinedField[] userDefinedFieldsField;

		public Field[] Fields {
			get {
				return this.fieldsField;
			}
			set {
				this.fieldsField = value;
			}
		}

		public long id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		public UserDefinedField[] UserDefinedFields {
			get {
				return this.userDefinedFieldsField;
			}
			set {
				this.userDefinedFieldsField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class Field {
		private string nameField;

		private string labelField;

		private string typeField;

		private int lengthField;

		private string descriptionField;

		private bool isRequiredField;

		private bool isReadOnlyField;

		private bool isQueryableField;

		private bool isReferenceField;

		private string referenceEntityTypeField;

		private bool isPickListField;

		private PickListValue[] picklistValuesField;

		private string picklistParentValueFieldField;

		private string defaultValueField;

		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		public string Label {
			get {
				return this.labelField;
			}
			set {
				this.labelField = value;
			}
		}

		public string Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}

		public int Length {
			get {
				return this.lengthField;
			}
			set {
				this.lengthField = value;
			}
		}

		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}

		public bool IsRequired {
			get {
				return this.isRequiredField;
			}
			set {
				this.isRequiredField = value;
			}
		}

		public bool IsReadOnly {
			get {
				return this.isReadOnlyField;
			}
			set {
				this.isReadOnlyField = value;
			}
		}

		public bool IsQueryable {
			get {
				return this.isQueryableField;
			}
			set {
				this.isQueryableField = value;
			}
		}

		public bool IsReference {
			get {
				return this.isReferenceField;
			}
			set {
				this.isReferenceField = value;
			}
		}

		public string ReferenceEntityType {
			get {
				return this.referenceEntityTypeField;
			}
			set {
				this.referenceEntityTypeField = value;
			}
		}

		public bool IsPickList {
			get {
				return this.isPickListField;
			}
			set {
				this.isPickListField = value;
			}
		}

		public PickListValue[] PicklistValues {
			get {
				return this.picklistValuesField;
			}
			set {
				this.picklistValuesField = value;
			}
		}

		public string PicklistParentValueField {
			get {
				return this.picklistParentValueFieldField;
			}
			set {
				this.picklistParentValueFieldField = value;
			}
		}

		public string DefaultValue {
			get {
				return this.defaultValueField;
			}
			set {
				this.defaultValueField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class PickListValue {
		private string valueField;

		private string labelField;

		private bool isDefaultValueField;

		private int sortOrderField;

		private string parentValueField;

		private bool isActiveField;

		private bool isActiveFieldSpecified;

		private bool isSystemField;

		private bool isSystemFieldSpecified;

		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}

		public string Label {
			get {
				return this.labelField;
			}
			set {
				this.labelField = value;
			}
		}

		public bool IsDefaultValue {
			get {
				return this.isDefaultValueField;
			}
			set {
				this.isDefaultValueField = value;
			}
		}

		public int SortOrder {
			get {
				return this.sortOrderField;
			}
			set {
				this.sortOrderField = value;
			}
		}

		public string parentValue {
			get {
				return this.parentValueField;
			}
			set {
				this.parentValueField = value;
			}
		}

		public bool IsActive {
			get {
				return this.isActiveField;
			}
			set {
				this.isActiveField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsActiveSpecified {
			get {
				return this.isActiveFieldSpecified;
			}
			set {
				this.isActiveFieldSpecified = value;
			}
		}

		public bool IsSystem {
			get {
				return this.isSystemField;
			}
			set {
				this.isSystemField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IsSystemSpecified {
			get {
				return this.isSystemFieldSpecified;
			}
			set {
				this.isSystemFieldSpecified = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class UserDefinedField {
		private string nameField;

		private string valueField;

		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class ServiceBundleService : Entity {
		private object idField;

		private object serviceBundleIDField;

		private object serviceIDField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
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

		public object ServiceID {
			get {
				return this.serviceIDField;
			}
			set {
				this.serviceIDField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class ResourceRole : Entity {
		private object idField;

		private object departmentIDField;

		private object queueIDField;

		private object resourceIDField;

		private object roleIDField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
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

		public object QueueID {
			get {
				return this.queueIDField;
			}
			set {
				this.queueIDField = value;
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

		public object RoleID {
			get {
				return this.roleIDField;
			}
			set {
				this.roleIDField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class TicketSecondaryResource : Entity {
		private object idField;

		private object ticketIDField;

		private object resourceIDField;

		private object roleIDField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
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

		public object ResourceID {
			get {
				return this.resourceIDField;
			}
			set {
				this.resourceIDField = value;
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
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class TaskSecondaryResource : Entity {
		private object idField;

		private object taskIDField;

		private object resourceIDField;

		private object roleIDField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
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

		public object ResourceID {
			get {
				return this.resourceIDField;
			}
			set {
				this.resourceIDField = value;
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
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class TaskPredecessor : Entity {
		private object idField;

		private object predecessorTaskIDField;

		private object successorTaskIDField;

		private object lagDaysField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		public object PredecessorTaskID {
			get {
				return this.predecessorTaskIDField;
			}
			set {
				this.predecessorTaskIDField = value;
			}
		}

		public object SuccessorTaskID {
			get {
				return this.successorTaskIDField;
			}
			set {
				this.successorTaskIDField = value;
			}
		}

		public object LagDays {
			get {
				return this.lagDaysField;
			}
			set {
				this.lagDaysField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class Department : Entity {
		private object idField;

		private object nameField;

		private object primaryLocationIDField;

		private object numberField;

		private object descriptionField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		public object Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}

		public object PrimaryLocationID {
			get {
				return this.primaryLocationIDField;
			}
			set {
				this.primaryLocationIDField = value;
			}
		}

		public object Number {
			get {
				return this.numberField;
			}
			set {
				this.numberField = value;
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
	public partial class PaymentTerm : Entity {
		private object idField;

		private object nameField;

		private object descriptionField;

		private object activeField;

		private object paymentDueInDaysField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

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

		public object Active {
			get {
				return this.activeField;
			}
			set {
				this.activeField = value;
			}
		}

		public object PaymentDueInDays {
			get {
				return this.paymentDueInDaysField;
			}
			set {
				this.paymentDueInDaysField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class InvoiceTemplate : Entity {
		private object idField;

		private object displayTaxCategoryField;

		private object displayTaxCategorySuperscriptsField;

		private object displaySeparateLineItemForEachTaxField;

		private object groupByField;

		private object itemizeItemsInEachGroupField;

		private object sortByField;

		private object itemizeServicesAndBundlesField;

		private object displayZeroAmountRecurringServicesAndBundlesField;

		private object displayRecurringServiceContractLaborField;

		private object displayFixedPriceContractLaborField;

		private object rateCostExpressionField;

		private object coveredByRecurringServiceFixedPricePerTicketContractLabelField;

		private object coveredByBlockRetainerContractLabelField;

		private object nonBillableLaborLabelField;

		private object pageLayoutField;

		private object paymentTermsField;

		private object pageNumberFormatField;

		private object dateFormatField;

		private object numberFormatField;

		private object timeFormatField;

		private object nameField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		public object DisplayTaxCategory {
			get {
				return this.displayTaxCategoryField;
			}
			set {
				this.displayTaxCategoryField = value;
			}
		}

		public object DisplayTaxCategorySuperscripts {
			get {
				return this.displayTaxCategorySuperscriptsField;
			}
			set {
				this.displayTaxCategorySuperscriptsField = value;
			}
		}

		public object DisplaySeparateLineItemForEachTax {
			get {
				return this.displaySeparateLineItemForEachTaxField;
			}
			set {
				this.displaySeparateLineItemForEachTaxField = value;
			}
		}

		public object GroupBy {
			get {
				return this.groupByField;
			}
			set {
				this.groupByField = value;
			}
		}

		public object ItemizeItemsInEachGroup {
			get {
				return this.itemizeItemsInEachGroupField;
			}
			set {
				this.itemizeItemsInEachGroupField = value;
			}
		}

		public object SortBy {
			get {
				return this.sortByField;
			}
			set {
				this.sortByField = value;
			}
		}

		public object ItemizeServicesAndBundles {
			get {
				return this.itemizeServicesAndBundlesField;
			}
			set {
				this.itemizeServicesAndBundlesField = value;
			}
		}

		public object DisplayZeroAmountRecurringServicesAndBundles {
			get {
				return this.displayZeroAmountRecurringServicesAndBundlesField;
			}
			set {
				this.displayZeroAmountRecurringServicesAndBundlesField = value;
			}
		}

		public object DisplayRecurringServiceContractLabor {
			get {
				return this.displayRecurringServiceContractLaborField;
			}
			set {
				this.displayRecurringServiceContractLaborField = value;
			}
		}

		public object DisplayFixedPriceContractLabor {
			get {
				return this.displayFixedPriceContractLaborField;
			}
			set {
				this.displayFixedPriceContractLaborField = value;
			}
		}

		public object RateCostExpression {
			get {
				return this.rateCostExpressionField;
			}
			set {
				this.rateCostExpressionField = value;
			}
		}

		public object CoveredByRecurringServiceFixedPricePerTicketContractLabel {
			get {
				return this.coveredByRecurringServiceFixedPricePerTicketContractLabelField;
			}
			set {
				this.coveredByRecurringServiceFixedPricePerTicketContractLabelField = value;
			}
		}

		public object CoveredByBlockRetainerContractLabel {
			get {
				return this.coveredByBlockRetainerContractLabelField;
			}
			set {
				this.coveredByBlockRetainerContractLabelField = value;
			}
		}

		public object NonBillableLaborLabel {
			get {
				return this.nonBillableLaborLabelField;
			}
			set {
				this.nonBillableLaborLabelField = value;
			}
		}

		public object PageLayout {
			get {
				return this.pageLayoutField;
			}
			set {
				this.pageLayoutField = value;
			}
		}

		public object PaymentTerms {
			get {
				return this.paymentTermsField;
			}
			set {
				this.paymentTermsField = value;
			}
		}

		public object PageNumberFormat {
			get {
				return this.pageNumberFormatField;
			}
			set {
				this.pageNumberFormatField = value;
			}
		}

		public object DateFormat {
			get {
				return this.dateFormatField;
			}
			set {
				this.dateFormatField = value;
			}
		}

		public object NumberFormat {
			get {
				return this.numberFormatField;
			}
			set {
				this.numberFormatField = value;
			}
		}

		public object TimeFormat {
			get {
				return this.timeFormatField;
			}
			set {
				this.timeFormatField = value;
			}
		}

		public object Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autotask.net/ATWS/v1_5/")]
	public partial class AdditionalInvoiceFieldValue : Entity {
		private object idField;

		private object additionalInvoiceFieldIDField;

		private object invoiceBatchIDField;

		private object fieldValueField;

		public object Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}

		public object AdditionalInvoiceFieldID {
			get {
				return this.additionalInvoiceFieldIDField;
			}
			set {
				this.additionalInvoiceFieldIDField = value;
			}
		}

		public object InvoiceBatchID {
			get {
				return this.invoiceBatchIDField;
			}
			set {
				this.invoiceBatchIDField = value;
			}
		}

		public object FieldValue {
			get {
				return this.fieldValueField;
			}
			set {
				this.fieldValueField = value;
			}
		}
	}
}
