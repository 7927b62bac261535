#pragma warning disable 1591

namespace Addins.PerfectViewService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PerfectViewSoap", Namespace="https://Api.perfectview.nl")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PvApiResultOfObject))]
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback MobileHasAccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback MobileShouldUpdateAppOperationCompleted;
        
        private System.Threading.SendOrPostCallback MobileStoreDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback MobileGetTranslationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback MobileCreateAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback MobileGetCreateAccountDatastoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback UserGetNavigationItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UserGetCreateMenuItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UserGetViewDefinitionsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipViewGetDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityViewGetDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApiGetVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ApiGetCallsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DatabaseHasAccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback EnumerationGetItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback EntityTypeGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback EntityTypeGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowStepGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowStepGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkflowGetQueuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback FieldGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback EntityTypeGetFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityGetFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipGetFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetFieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UserGetDatabasesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UsersGetActiveOperationCompleted;
        
        private System.Threading.SendOrPostCallback UsersGetRolesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UsersGetLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback UsersSetLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback LanguageGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback RoleGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback RoleGetObjectRightsOperationCompleted;
        
        private System.Threading.SendOrPostCallback MarkGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback ParameterGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGetVatCodesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGetUnitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGetTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivitySearchByFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityGetAttachmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityGetNotesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetModifiedOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetImageOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetTelephoneNumbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationSearchByNameAndGetTelephoneNumbersOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationSearchByFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationSearchByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationSearchByTelephoneOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetParentRelationshipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetChildRelationshipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetChildRelationshipsModifiedOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetActivitiesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetActivitiesModifiedOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetMarksOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetMarksModifiedOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetTelephoneBookOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetAttachmentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationGetNotesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipGetModifiedOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipGetEmployeesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipGetEmployeesModifiedOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipSearchByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipSearchByFieldOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipGetMarksOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGroupGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGroupGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGetAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGetAllByGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback AttachmentGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback AttachmentGetGoogleDocsUrlOperationCompleted;
        
        private System.Threading.SendOrPostCallback DatastoreGetItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DatastoreGetCountriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback NotificationGetCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback NotificationMarkAsReadOperationCompleted;
        
        private System.Threading.SendOrPostCallback NotificationsGetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityFlowOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityCloseOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityAddAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityDeleteAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityAddNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationAddAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationDeleteAttachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationAddNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipAddMarkOperationCompleted;
        
        private System.Threading.SendOrPostCallback RelationshipRemoveMarkOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGroupCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductGroupUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductCreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProductUpdateOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public PerfectView() {
            this.Url = Addins.Properties.Settings.Default.Addins_PerfectViewService_PerfectView;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event MobileHasAccessCompletedEventHandler MobileHasAccessCompleted;
        
        /// <remarks/>
        public event MobileShouldUpdateAppCompletedEventHandler MobileShouldUpdateAppCompleted;
        
        /// <remarks/>
        public event MobileStoreDeviceIdCompletedEventHandler MobileStoreDeviceIdCompleted;
        
        /// <remarks/>
        public event MobileGetTranslationsCompletedEventHandler MobileGetTranslationsCompleted;
        
        /// <remarks/>
        public event MobileCreateAccountCompletedEventHandler MobileCreateAccountCompleted;
        
        /// <remarks/>
        public event MobileGetCreateAccountDatastoreCompletedEventHandler MobileGetCreateAccountDatastoreCompleted;
        
        /// <remarks/>
        public event UserGetNavigationItemsCompletedEventHandler UserGetNavigationItemsCompleted;
        
        /// <remarks/>
        public event UserGetCreateMenuItemsCompletedEventHandler UserGetCreateMenuItemsCompleted;
        
        /// <remarks/>
        public event UserGetViewDefinitionsCompletedEventHandler UserGetViewDefinitionsCompleted;
        
        /// <remarks/>
        public event RelationshipViewGetDataCompletedEventHandler RelationshipViewGetDataCompleted;
        
        /// <remarks/>
        public event ActivityViewGetDataCompletedEventHandler ActivityViewGetDataCompleted;
        
        /// <remarks/>
        public event ApiGetVersionCompletedEventHandler ApiGetVersionCompleted;
        
        /// <remarks/>
        public event ApiGetCallsCompletedEventHandler ApiGetCallsCompleted;
    }
}

#pragma warning restore 1591
