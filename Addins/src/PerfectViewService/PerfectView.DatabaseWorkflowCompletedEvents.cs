namespace Addins.PerfectViewService {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event DatabaseHasAccessCompletedEventHandler DatabaseHasAccessCompleted;

        /// <remarks/>
        public event EnumerationGetItemsCompletedEventHandler EnumerationGetItemsCompleted;

        /// <remarks/>
        public event EntityTypeGetCompletedEventHandler EntityTypeGetCompleted;

        /// <remarks/>
        public event EntityTypeGetAllCompletedEventHandler EntityTypeGetAllCompleted;

        /// <remarks/>
        public event WorkflowGetCompletedEventHandler WorkflowGetCompleted;

        /// <remarks/>
        public event WorkflowGetAllCompletedEventHandler WorkflowGetAllCompleted;

        /// <remarks/>
        public event WorkflowStepGetCompletedEventHandler WorkflowStepGetCompleted;

        /// <remarks/>
        public event WorkflowStepGetAllCompletedEventHandler WorkflowStepGetAllCompleted;

        /// <remarks/>
        public event WorkflowGetQueuesCompletedEventHandler WorkflowGetQueuesCompleted;

        /// <remarks/>
        public event FieldGetCompletedEventHandler FieldGetCompleted;

        /// <remarks/>
        public event EntityTypeGetFieldsCompletedEventHandler EntityTypeGetFieldsCompleted;

        /// <remarks/>
        public event ActivityGetFieldsCompletedEventHandler ActivityGetFieldsCompleted;

        /// <remarks/>
        public event RelationshipGetFieldsCompletedEventHandler RelationshipGetFieldsCompleted;

        /// <remarks/>
        public event RelationGetFieldsCompletedEventHandler RelationGetFieldsCompleted;

        /// <remarks/>
        public event UserGetDatabasesCompletedEventHandler UserGetDatabasesCompleted;

        /// <remarks/>
        public event UsersGetActiveCompletedEventHandler UsersGetActiveCompleted;

        /// <remarks/>
        public event UsersGetRolesCompletedEventHandler UsersGetRolesCompleted;

        /// <remarks/>
        public event UsersGetLanguageCompletedEventHandler UsersGetLanguageCompleted;

        /// <remarks/>
        public event UsersSetLanguageCompletedEventHandler UsersSetLanguageCompleted;

        /// <remarks/>
        public event LanguageGetAllCompletedEventHandler LanguageGetAllCompleted;

        /// <remarks/>
        public event RoleGetAllCompletedEventHandler RoleGetAllCompleted;

        /// <remarks/>
        public event RoleGetObjectRightsCompletedEventHandler RoleGetObjectRightsCompleted;

        /// <remarks/>
        public event MarkGetAllCompletedEventHandler MarkGetAllCompleted;

        /// <remarks/>
        public event ParameterGetCompletedEventHandler ParameterGetCompleted;

        /// <remarks/>
        public event ProductGetVatCodesCompletedEventHandler ProductGetVatCodesCompleted;

        /// <remarks/>
        public event ProductGetUnitsCompletedEventHandler ProductGetUnitsCompleted;

        /// <remarks/>
        public event ProductGetTypesCompletedEventHandler ProductGetTypesCompleted;

        /// <remarks/>
        public event ActivityGetCompletedEventHandler ActivityGetCompleted;
    }
}
