using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Addins.wsNetSuite {
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:website_2012_2.lists.webservices.netsuite.com")]
    public class SiteCategorySearchAdvanced : SearchRecord {
        private SiteCategorySearch criteriaField;
        private SiteCategorySearchRow columnsField;
        private string savedSearchIdField;
        private string savedSearchScriptIdField;
        public SiteCategorySearch criteria {
            get {
                return criteriaField;
            }
            set {
                criteriaField = value;
            }
        }
        public SiteCategorySearchRow columns {
            get {
                return columnsField;
            }
            set {
                columnsField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return savedSearchIdField;
            }
            set {
                savedSearchIdField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return savedSearchScriptIdField;
            }
            set {
                savedSearchScriptIdField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:website_2012_2.lists.webservices.netsuite.com")]
    public class SiteCategorySearch : SearchRecord {
        private SiteCategorySearchBasic basicField;
        private CustomerSearchBasic shopperJoinField;
        private EmployeeSearchBasic userJoinField;
        public SiteCategorySearchBasic basic {
            get {
                return basicField;
            }
            set {
                basicField = value;
            }
        }
        public CustomerSearchBasic shopperJoin {
            get {
                return shopperJoinField;
            }
            set {
                shopperJoinField = value;
            }
        }
        public EmployeeSearchBasic userJoin {
            get {
                return userJoinField;
            }
            set {
                userJoinField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:employees_2012_2.transactions.webservices.netsuite.com")]
    public class TimeBillSearchAdvanced : SearchRecord {
        private TimeBillSearch criteriaField;
        private TimeBillSearchRow columnsField;
        private string savedSearchIdField;
        private string savedSearchScriptIdField;
        public TimeBillSearch criteria {
            get {
                return criteriaField;
            }
            set {
                criteriaField = value;
            }
        }
        public TimeBillSearchRow columns {
            get {
                return columnsField;
            }
            set {
                columnsField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return savedSearchIdField;
            }
            set {
                savedSearchIdField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return savedSearchScriptIdField;
            }
            set {
                savedSearchScriptIdField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:employees_2012_2.transactions.webservices.netsuite.com")]
    public class TimeBillSearch : SearchRecord {
        private TimeBillSearchBasic basicField;
        private PhoneCallSearchBasic callJoinField;
        private SupportCaseSearchBasic caseJoinField;
        private CustomerSearchBasic customerJoinField;
        private EmployeeSearchBasic employeeJoinField;
        private CalendarEventSearchBasic eventJoinField;
        private ItemSearchBasic itemJoinField;
        private JobSearchBasic jobJoinField;
        private ProjectTaskSearchBasic projectTaskJoinField;
        private TaskSearchBasic taskJoinField;
        private EmployeeSearchBasic userJoinField;
        public TimeBillSearchBasic basic {
            get {
                return basicField;
            }
            set {
                basicField = value;
            }
        }
        public PhoneCallSearchBasic callJoin {
            get {
                return callJoinField;
            }
            set {
                callJoinField = value;
            }
        }
        public SupportCaseSearchBasic caseJoin {
            get {
                return caseJoinField;
            }
            set {
                caseJoinField = value;
            }
        }
        public CustomerSearchBasic customerJoin {
            get {
                return customerJoinField;
            }
            set {
                customerJoinField = value;
            }
        }
        public EmployeeSearchBasic employeeJoin {
            get {
                return employeeJoinField;
            }
            set {
                employeeJoinField = value;
            }
        }
        public CalendarEventSearchBasic eventJoin {
            get {
                return eventJoinField;
            }
            set {
                eventJoinField = value;
            }
        }
        public ItemSearchBasic itemJoin {
            get {
                return itemJoinField;
            }
            set {
                itemJoinField = value;
            }
        }
        public JobSearchBasic jobJoin {
            get {
                return jobJoinField;
            }
            set {
                jobJoinField = value;
            }
        }
        public ProjectTaskSearchBasic projectTaskJoin {
            get {
                return projectTaskJoinField;
            }
            set {
                projectTaskJoinField = value;
            }
        }
        public TaskSearchBasic taskJoin {
            get {
                return taskJoinField;
            }
            set {
                taskJoinField = value;
            }
        }
        public EmployeeSearchBasic userJoin {
            get {
                return userJoinField;
            }
            set {
                userJoinField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:filecabinet_2012_2.documents.webservices.netsuite.com")]
    public class FolderSearchAdvanced : SearchRecord {
        private FolderSearch criteriaField;
        private FolderSearchRow columnsField;
        private string savedSearchIdField;
        private string savedSearchScriptIdField;
        public FolderSearch criteria {
            get {
                return criteriaField;
            }
            set {
                criteriaField = value;
            }
        }
        public FolderSearchRow columns {
            get {
                return columnsField;
            }
            set {
                columnsField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return savedSearchIdField;
            }
            set {
                savedSearchIdField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return savedSearchScriptIdField;
            }
            set {
                savedSearchScriptIdField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:filecabinet_2012_2.documents.webservices.netsuite.com")]
    public class FolderSearch : SearchRecord {
        private FolderSearchBasic basicField;
        private FileSearchBasic fileJoinField;
        private EmployeeSearchBasic userJoinField;
        public FolderSearchBasic basic {
            get {
                return basicField;
            }
            set {
                basicField = value;
            }
        }
        public FileSearchBasic fileJoin {
            get {
                return fileJoinField;
            }
            set {
                fileJoinField = value;
            }
        }
        public EmployeeSearchBasic userJoin {
            get {
                return userJoinField;
            }
            set {
                userJoinField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:common_2012_2.platform.webservices.netsuite.com")]
    public class FolderSearchBasic : SearchRecord {
        private SearchMultiSelectField classField;
        private SearchMultiSelectField departmentField;
        private SearchStringField descriptionField;
        private SearchMultiSelectField externalIdField;
        private SearchStringField externalIdStringField;
        private SearchMultiSelectField groupField;
        private SearchMultiSelectField internalIdField;
        private SearchLongField internalIdNumberField;
        private SearchBooleanField isInactiveField;
        private SearchBooleanField isTopLevelField;
        private SearchDateField lastModifiedDateField;
        private SearchMultiSelectField locationField;
        private SearchStringField nameField;
        private SearchLongField numFilesField;
        private SearchMultiSelectField ownerField;
        private SearchMultiSelectField parentField;
        private SearchMultiSelectField predecessorField;
        private SearchBooleanField privateField;
        private SearchLongField sizeField;
        private SearchMultiSelectField subsidiaryField;
        public SearchMultiSelectField @class {
            get {
                return classField;
            }
            set {
                classField = value;
            }
        }
        public SearchMultiSelectField department {
            get {
                return departmentField;
            }
            set {
                departmentField = value;
            }
        }
        public SearchStringField description {
            get {
                return descriptionField;
            }
            set {
                descriptionField = value;
            }
        }
        public SearchMultiSelectField externalId {
            get {
                return externalIdField;
            }
            set {
                externalIdField = value;
            }
        }
        public SearchStringField externalIdString {
            get {
                return externalIdStringField;
            }
            set {
                externalIdStringField = value;
            }
        }
        public SearchMultiSelectField group {
            get {
                return groupField;
            }
            set {
                groupField = value;
            }
        }
        public SearchMultiSelectField internalId {
            get {
                return internalIdField;
            }
            set {
                internalIdField = value;
            }
        }
        public SearchLongField internalIdNumber {
            get {
                return internalIdNumberField;
            }
            set {
                internalIdNumberField = value;
            }
        }
        public SearchBooleanField isInactive {
            get {
                return isInactiveField;
            }
            set {
                isInactiveField = value;
            }
        }
        public SearchBooleanField isTopLevel {
            get {
                return isTopLevelField;
            }
            set {
                isTopLevelField = value;
            }
        }
        public SearchDateField lastModifiedDate {
            get {
                return lastModifiedDateField;
            }
            set {
                lastModifiedDateField = value;
            }
        }
        public SearchMultiSelectField location {
            get {
                return locationField;
            }
            set {
                locationField = value;
            }
        }
        public SearchStringField name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }
        public SearchLongField numFiles {
            get {
                return numFilesField;
            }
            set {
                numFilesField = value;
            }
        }
        public SearchMultiSelectField owner {
            get {
                return ownerField;
            }
            set {
                ownerField = value;
            }
        }
        public SearchMultiSelectField parent {
            get {
                return parentField;
            }
            set {
                parentField = value;
            }
        }
        public SearchMultiSelectField predecessor {
            get {
                return predecessorField;
            }
            set {
                predecessorField = value;
            }
        }
        public SearchBooleanField @private {
            get {
                return privateField;
            }
            set {
                privateField = value;
            }
        }
        public SearchLongField size {
            get {
                return sizeField;
            }
            set {
                sizeField = value;
            }
        }
        public SearchMultiSelectField subsidiary {
            get {
                return subsidiaryField;
            }
            set {
                subsidiaryField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:filecabinet_2012_2.documents.webservices.netsuite.com")]
    public class FileSearchAdvanced : SearchRecord {
        private FileSearch criteriaField;
        private FileSearchRow columnsField;
        private string savedSearchIdField;
        private string savedSearchScriptIdField;
        public FileSearch criteria {
            get {
                return criteriaField;
            }
            set {
                criteriaField = value;
            }
        }
        public FileSearchRow columns {
            get {
                return columnsField;
            }
            set {
                columnsField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return savedSearchIdField;
            }
            set {
                savedSearchIdField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return savedSearchScriptIdField;
            }
            set {
                savedSearchScriptIdField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:filecabinet_2012_2.documents.webservices.netsuite.com")]
    public class FileSearch : SearchRecord {
        private FileSearchBasic basicField;
        private CustomerSearchBasic shopperJoinField;
        private EmployeeSearchBasic userJoinField;
        public FileSearchBasic basic {
            get {
                return basicField;
            }
            set {
                basicField = value;
            }
        }
        public CustomerSearchBasic shopperJoin {
            get {
                return shopperJoinField;
            }
            set {
                shopperJoinField = value;
            }
        }
        public EmployeeSearchBasic userJoin {
            get {
                return userJoinField;
            }
            set {
                userJoinField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:marketing_2012_2.lists.webservices.netsuite.com")]
    public class CouponCodeSearchAdvanced : SearchRecord {
        private CouponCodeSearch criteriaField;
        private CouponCodeSearchRow columnsField;
        private string savedSearchScriptIdField;
        private string savedSearchIdField;
        public CouponCodeSearch criteria {
            get {
                return criteriaField;
            }
            set {
                criteriaField = value;
            }
        }
        public CouponCodeSearchRow columns {
            get {
                return columnsField;
            }
            set {
                columnsField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return savedSearchScriptIdField;
            }
            set {
                savedSearchScriptIdField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return savedSearchIdField;
            }
            set {
                savedSearchIdField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:marketing_2012_2.lists.webservices.netsuite.com")]
    public class CouponCodeSearch : SearchRecord {
        private CouponCodeSearchBasic basicField;
        private EmployeeSearchBasic userJoinField;
        public CouponCodeSearchBasic basic {
            get {
                return basicField;
            }
            set {
                basicField = value;
            }
        }
        public EmployeeSearchBasic userJoin {
            get {
                return userJoinField;
            }
            set {
                userJoinField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:common_2012_2.platform.webservices.netsuite.com")]
    public class CouponCodeSearchBasic : SearchRecord {
        private SearchStringField codeField;
        private SearchMultiSelectField recipientField;
        private SearchDateField dateSentField;
        private SearchLongField idField;
        private SearchMultiSelectField internalIdField;
        private SearchLongField internalIdNumberField;
        private SearchMultiSelectField promotionField;
        private SearchLongField useCountField;
        private SearchBooleanField usedField;
        public SearchStringField code {
            get {
                return codeField;
            }
            set {
                codeField = value;
            }
        }
        public SearchMultiSelectField recipient {
            get {
                return recipientField;
            }
            set {
                recipientField = value;
            }
        }
        public SearchDateField dateSent {
            get {
                return dateSentField;
            }
            set {
                dateSentField = value;
            }
        }
        public SearchLongField id {
            get {
                return idField;
            }
            set {
                idField = value;
            }
        }
        public SearchMultiSelectField internalId {
            get {
                return internalIdField;
            }
            set {
                internalIdField = value;
            }
        }
        public SearchLongField internalIdNumber {
            get {
                return internalIdNumberField;
            }
            set {
                internalIdNumberField = value;
            }
        }
        public SearchMultiSelectField promotion {
            get {
                return promotionField;
            }
            set {
                promotionField = value;
            }
        }
        public SearchLongField useCount {
            get {
                return useCountField;
            }
            set {
                useCountField = value;
            }
        }
        public SearchBooleanField used {
            get {
                return usedField;
            }
            set {
                usedField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:marketing_2012_2.lists.webservices.netsuite.com")]
    public class PromotionCodeSearchAdvanced : SearchRecord {
        private PromotionCodeSearch criteriaField;
        private PromotionCodeSearchRow columnsField;
        private string savedSearchScriptIdField;
        private string savedSearchIdField;
        public PromotionCodeSearch criteria {
            get {
                return criteriaField;
            }
            set {
                criteriaField = value;
            }
        }
        public PromotionCodeSearchRow columns {
            get {
                return columnsField;
            }
            set {
                columnsField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return savedSearchScriptIdField;
            }
            set {
                savedSearchScriptIdField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return savedSearchIdField;
            }
            set {
                savedSearchIdField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:marketing_2012_2.lists.webservices.netsuite.com")]
    public class PromotionCodeSearch : SearchRecord {
        private PromotionCodeSearchBasic basicField;
        private EmployeeSearchBasic userJoinField;
        public PromotionCodeSearchBasic basic {
            get {
                return basicField;
            }
            set {
                basicField = value;
            }
        }
        public EmployeeSearchBasic userJoin {
            get {
                return userJoinField;
            }
            set {
                userJoinField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:common_2012_2.platform.webservices.netsuite.com")]
    public class PromotionCodeSearchBasic : SearchRecord {
        private SearchEnumMultiSelectField applyDiscountToField;
        private SearchStringField codeField;
        private SearchStringField descriptionField;
        private SearchMultiSelectField discountField;
        private SearchDoubleField discountAmountField;
        private SearchDateField endDateField;
        private SearchMultiSelectField externalIdField;
        private SearchStringField externalIdStringField;
        private SearchMultiSelectField freeShipItemField;
        private SearchMultiSelectField internalIdField;
        private SearchLongField internalIdNumberField;
        private SearchBooleanField isInactiveField;
        private SearchBooleanField isPublicField;
        private SearchMultiSelectField itemField;
        private SearchStringField nameField;
        private SearchMultiSelectField partnerField;
        private SearchDateField startDateField;
        private SearchCustomField[] customFieldListField;
        public SearchEnumMultiSelectField applyDiscountTo {
            get {
                return applyDiscountToField;
            }
            set {
                applyDiscountToField = value;
            }
        }
        public SearchStringField code {
            get {
                return codeField;
            }
            set {
                codeField = value;
            }
        }
        public SearchStringField description {
            get {
                return descriptionField;
            }
            set {
                descriptionField = value;
            }
        }
        public SearchMultiSelectField discount {
            get {
                return discountField;
            }
            set {
                discountField = value;
            }
        }
        public SearchDoubleField discountAmount {
            get {
                return discountAmountField;
            }
            set {
                discountAmountField = value;
            }
        }
        public SearchDateField endDate {
            get {
                return endDateField;
            }
            set {
                endDateField = value;
            }
        }
        public SearchMultiSelectField externalId {
            get {
                return externalIdField;
            }
            set {
                externalIdField = value;
            }
        }
        public SearchStringField externalIdString {
            get {
                return externalIdStringField;
            }
            set {
                externalIdStringField = value;
            }
        }
        public SearchMultiSelectField freeShipItem {
            get {
                return freeShipItemField;
            }
            set {
                freeShipItemField = value;
            }
        }
        public SearchMultiSelectField internalId {
            get {
                return internalIdField;
            }
            set {
                internalIdField = value;
            }
        }
        public SearchLongField internalIdNumber {
            get {
                return internalIdNumberField;
            }
            set {
                internalIdNumberField = value;
            }
        }
        public SearchBooleanField isInactive {
            get {
                return isInactiveField;
            }
            set {
                isInactiveField = value;
            }
        }
        public SearchBooleanField isPublic {
            get {
                return isPublicField;
            }
            set {
                isPublicField = value;
            }
        }
        public SearchMultiSelectField item {
            get {
                return itemField;
            }
            set {
                itemField = value;
            }
        }
        public SearchStringField name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }
        public SearchMultiSelectField partner {
            get {
                return partnerField;
            }
            set {
                partnerField = value;
            }
        }
        public SearchDateField startDate {
            get {
                return startDateField;
            }
            set {
                startDateField = value;
            }
        }
        [XmlArrayItem("customField", Namespace="urn:core_2012_2.platform.webservices.netsuite.com", IsNullable=false)]
        public SearchCustomField[] customFieldList {
            get {
                return customFieldListField;
            }
            set {
                customFieldListField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:common_2012_2.platform.webservices.netsuite.com")]
    public class PayrollItemSearchBasic : SearchRecord {
        private SearchMultiSelectField externalIdField;
        private SearchStringField externalIdStringField;
        private SearchMultiSelectField internalIdField;
        private SearchLongField internalIdNumberField;
        private SearchMultiSelectField expenseAccountField;
        private SearchEnumMultiSelectField itemTypeNoHierarchyField;
        private SearchMultiSelectField liabilityAccountField;
        private SearchStringField nameField;
        private SearchMultiSelectField subsidiaryField;
        private SearchMultiSelectField vendorField;
        private SearchCustomField[] customFieldListField;
        public SearchMultiSelectField externalId {
            get {
                return externalIdField;
            }
            set {
                externalIdField = value;
            }
        }
        public SearchStringField externalIdString {
            get {
                return externalIdStringField;
            }
            set {
                externalIdStringField = value;
            }
        }
        public SearchMultiSelectField internalId {
            get {
                return internalIdField;
            }
            set {
                internalIdField = value;
            }
        }
        public SearchLongField internalIdNumber {
            get {
                return internalIdNumberField;
            }
            set {
                internalIdNumberField = value;
            }
        }
        public SearchMultiSelectField expenseAccount {
            get {
                return expenseAccountField;
            }
            set {
                expenseAccountField = value;
            }
        }
        public SearchEnumMultiSelectField itemTypeNoHierarchy {
            get {
                return itemTypeNoHierarchyField;
            }
            set {
                itemTypeNoHierarchyField = value;
            }
        }
        public SearchMultiSelectField liabilityAccount {
            get {
                return liabilityAccountField;
            }
            set {
                liabilityAccountField = value;
            }
        }
        public SearchStringField name {
            get {
                return nameField;
            }
            set {
                nameField = value;
            }
        }
        public SearchMultiSelectField subsidiary {
            get {
                return subsidiaryField;
            }
            set {
                subsidiaryField = value;
            }
        }
        public SearchMultiSelectField vendor {
            get {
                return vendorField;
            }
            set {
                vendorField = value;
            }
        }
        [XmlArrayItem("customField", Namespace="urn:core_2012_2.platform.webservices.netsuite.com", IsNullable=false)]
        public SearchCustomField[] customFieldList {
            get {
                return customFieldListField;
            }
            set {
                customFieldListField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:employees_2012_2.lists.webservices.netsuite.com")]
    public class PayrollItemSearch : SearchRecord {
        private PayrollItemSearchBasic basicField;
        public PayrollItemSearchBasic basic {
            get {
                return basicField;
            }
            set {
                basicField = value;
            }
        }
    }
    [System.ComponentModel.DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:employees_2012_2.lists.webservices.netsuite.com")]
    public class EmployeeSearchAdvanced : SearchRecord {
        private EmployeeSearch criteriaField;
        private EmployeeSearchRow columnsField;
        private string savedSearchIdField;
        private string savedSearchScriptIdField;
        public EmployeeSearch criteria {
            get {
                return criteriaField;
            }
            set {
                criteriaField = value;
            }
        }
        public EmployeeSearchRow columns {
            get {
                return columnsField;
            }
            set {
                columnsField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return savedSearchIdField;
            }
            set {
                savedSearchIdField = value;
            }
        }
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return savedSearchScriptIdField;
            }
            set {
                savedSearchScriptIdField = value;
            }
        }
    }
}
