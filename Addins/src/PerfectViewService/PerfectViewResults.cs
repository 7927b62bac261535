namespace Addins.PerfectViewService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class CreateDatabaseData {
        
        private Database databaseDataField;
        
        private Organisation organisationDataField;
        
        private Person firstUserPersonDataField;
        
        private Employee firstUserEmployeeDataField;
        
        private Person slaGeneralContactPersonDataField;
        
        private Employee slaGeneralContactEmployeeDataField;
        
        private Person slaFinancialContactPersonDataField;
        
        private Employee slaFinancialContactEmployeeDataField;
        
        private Person slaTechnicalContactPersonDataField;
        
        private Employee slaTechnicalContactEmployeeDataField;
        
        private Lead leadDataField;
        
        private Workflow workflowDataField;
        
        /// <remarks/>
        public Database DatabaseData {
            get {
                return this.databaseDataField;
            }
            set {
                this.databaseDataField = value;
            }
        }
        
        /// <remarks/>
        public Organisation OrganisationData {
            get {
                return this.organisationDataField;
            }
            set {
                this.organisationDataField = value;
            }
        }
        
        /// <remarks/>
        public Person FirstUserPersonData {
            get {
                return this.firstUserPersonDataField;
            }
            set {
                this.firstUserPersonDataField = value;
            }
        }
        
        /// <remarks/>
        public Employee FirstUserEmployeeData {
            get {
                return this.firstUserEmployeeDataField;
            }
            set {
                this.firstUserEmployeeDataField = value;
            }
        }
        
        /// <remarks/>
        public Person SlaGeneralContactPersonData {
            get {
                return this.slaGeneralContactPersonDataField;
            }
            set {
                this.slaGeneralContactPersonDataField = value;
            }
        }
        
        /// <remarks/>
        public Employee SlaGeneralContactEmployeeData {
            get {
                return this.slaGeneralContactEmployeeDataField;
            }
            set {
                this.slaGeneralContactEmployeeDataField = value;
            }
        }
        
        /// <remarks/>
        public Person SlaFinancialContactPersonData {
            get {
                return this.slaFinancialContactPersonDataField;
            }
            set {
                this.slaFinancialContactPersonDataField = value;
            }
        }
        
        /// <remarks/>
        public Employee SlaFinancialContactEmployeeData {
            get {
                return this.slaFinancialContactEmployeeDataField;
            }
            set {
                this.slaFinancialContactEmployeeDataField = value;
            }
        }
        
        /// <remarks/>
        public Person SlaTechnicalContactPersonData {
            get {
                return this.slaTechnicalContactPersonDataField;
            }
            set {
                this.slaTechnicalContactPersonDataField = value;
            }
        }
        
        /// <remarks/>
        public Employee SlaTechnicalContactEmployeeData {
            get {
                return this.slaTechnicalContactEmployeeDataField;
            }
            set {
                this.slaTechnicalContactEmployeeDataField = value;
            }
        }
        
        /// <remarks/>
        public Lead LeadData {
            get {
                return this.leadDataField;
            }
            set {
                this.leadDataField = value;
            }
        }
        
        /// <remarks/>
        public Workflow WorkflowData {
            get {
                return this.workflowDataField;
            }
            set {
                this.workflowDataField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class PvTranslationData {
        
        private string resourceCodeField;
        
        private string cultureCodeField;
        
        private string valueField;
        
        /// <remarks/>
        public string ResourceCode {
            get {
                return this.resourceCodeField;
            }
            set {
                this.resourceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string CultureCode {
            get {
                return this.cultureCodeField;
            }
            set {
                this.cultureCodeField = value;
            }
        }
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class PvApiResultDataOfObject {
        
        private bool succeededField;
        
        private int numberField;
        
        private string codeField;
        
        private string descriptionField;
        
        /// <remarks/>
        public bool Succeeded {
            get {
                return this.succeededField;
            }
            set {
                this.succeededField = value;
            }
        }
        
        /// <remarks/>
        public int Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <remarks/>
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PvApiResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotificationsGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivitySearchByFieldResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetAttachmentsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetNotesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetImageResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByNameAndGetPhoneNumbersResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipRemoveMarkResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipAddMarkResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationAddNoteResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationDeleteAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationAddAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityAddNoteResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityDeleteAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityAddAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityCloseResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityFlowResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotificationMarkAsReadResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotificationGetCountResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DatastoreGetCountriesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DatastoreGetItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentGetGoogleDocsUrlResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetAllByGroupResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetMarksResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipSearchByFieldResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipSearchByNameResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetEmployeesModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetEmployeesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetNotesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetAttachmentsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetTelephoneBookResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetMarksModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetMarksResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetActivitiesModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetActivitiesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetChildRelationshipsModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetChildRelationshipsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetParentRelationshipsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByTelephoneResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByNameResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByFieldResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetTelephoneNumbersResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetTypesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetUnitsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetVatCodesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ParameterGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MarkGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RoleGetObjectRightsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RoleGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LanguageGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersSetLanguageResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersGetLanguageResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersGetRolesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersGetActiveResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetDatabasesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityTypeGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowGetQueuesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowStepGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowStepGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityTypeGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityTypeGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EnumerationGetItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DatabaseHasAccessResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApiGetCallsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApiGetVersionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityViewGetDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipViewGetDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetViewDefinitionsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetCreateMenuItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetNavigationItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileGetCreateAccountDatastoreResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileCreateAccountResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileGetTranslationsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileStoreDeviceIdResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileShouldUpdateAppResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileHasAccessResult))]
    public partial class PvApiResultOfObject {
        
        private PvApiResultDataOfObject resultField;
        
        private object dataField;
        
        /// <remarks/>
        public PvApiResultDataOfObject Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        /// <remarks/>
        public object Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotificationsGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivitySearchByFieldResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetAttachmentsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetNotesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetImageResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByNameAndGetPhoneNumbersResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipRemoveMarkResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipAddMarkResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationAddNoteResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationDeleteAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationAddAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityDeleteAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityAddAttachmentResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityCloseResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityFlowResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotificationMarkAsReadResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotificationGetCountResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DatastoreGetCountriesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DatastoreGetItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentGetGoogleDocsUrlResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetAllByGroupResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGroupGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetMarksResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipSearchByFieldResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipSearchByNameResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetEmployeesModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetEmployeesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetNotesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetAttachmentsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetTelephoneBookResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetMarksModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetMarksResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetActivitiesModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetActivitiesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetChildRelationshipsModifiedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetChildRelationshipsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetParentRelationshipsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByTelephoneResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByNameResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationSearchByFieldResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductCreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetTelephoneNumbersResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductUpdateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityAddNoteResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetTypesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetUnitsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductGetVatCodesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ParameterGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MarkGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RoleGetObjectRightsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RoleGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LanguageGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersSetLanguageResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersGetLanguageResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersGetRolesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UsersGetActiveResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetDatabasesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityTypeGetFieldsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowGetQueuesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowStepGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowStepGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkflowGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityTypeGetAllResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityTypeGetResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EnumerationGetItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DatabaseHasAccessResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApiGetCallsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ApiGetVersionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ActivityViewGetDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipViewGetDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetViewDefinitionsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetCreateMenuItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserGetNavigationItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileGetCreateAccountDatastoreResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileCreateAccountResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileGetTranslationsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileStoreDeviceIdResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileShouldUpdateAppResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MobileHasAccessResult))]
    public partial class PvApiResult : PvApiResultOfObject {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class ProductUpdateResult : PvApiResult {
        
        private string errorInformationField;
        
        /// <remarks/>
        public string ErrorInformation {
            get {
                return this.errorInformationField;
            }
            set {
                this.errorInformationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class ProductCreateResult : PvApiResult {
        
        private PvProductData productField;
        
        private string errorInformationField;
        
        /// <remarks/>
        public PvProductData Product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorInformation {
            get {
                return this.errorInformationField;
            }
            set {
                this.errorInformationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class ProductGroupUpdateResult : PvApiResult {
        
        private string errorInformationField;
        
        /// <remarks/>
        public string ErrorInformation {
            get {
                return this.errorInformationField;
            }
            set {
                this.errorInformationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class ProductGroupCreateResult : PvApiResult {
        
        private PvProductGroupData productGroupField;
        
        private string errorInformationField;
        
        /// <remarks/>
        public PvProductGroupData ProductGroup {
            get {
                return this.productGroupField;
            }
            set {
                this.productGroupField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorInformation {
            get {
                return this.errorInformationField;
            }
            set {
                this.errorInformationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationshipRemoveMarkResult : PvApiResult {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationshipAddMarkResult : PvApiResult {
        
        private PvRelationshipMarkData relationshipMarkField;
        
        /// <remarks/>
        public PvRelationshipMarkData relationshipMark {
            get {
                return this.relationshipMarkField;
            }
            set {
                this.relationshipMarkField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationshipUpdateResult : PvApiResult {
        
        private string errorInformationField;
        
        /// <remarks/>
        public string ErrorInformation {
            get {
                return this.errorInformationField;
            }
            set {
                this.errorInformationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationshipCreateResult : PvApiResult {
        
        private PvRelationshipData relationshipField;
        
        private string errorInformationField;
        
        /// <remarks/>
        public PvRelationshipData Relationship {
            get {
                return this.relationshipField;
            }
            set {
                this.relationshipField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorInformation {
            get {
                return this.errorInformationField;
            }
            set {
                this.errorInformationField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationAddNoteResult : PvApiResult {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationDeleteAttachmentResult : PvApiResult {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationAddAttachmentResult : PvApiResult {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://Api.perfectview.nl")]
    public partial class RelationUpdateResult : PvApiResult {
        
        private string errorInformationField;
        
        /// <remarks/>
        public string ErrorInformation {
            get {
                return this.errorInformationField;
            }
            set {
                this.errorInformationField = value;
            }
        }
    }
}
