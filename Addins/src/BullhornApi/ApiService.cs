using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Addins.BullhornApi {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ApiServicePortBinding", Namespace="http://apiservice.bullhorn.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusFieldMapChangeEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusFieldMapChangeEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusJobMatchSearchEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusJobMatchSearchEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_exportApiEnums))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_exportApiEnumsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(abstractDtoBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addNoteReference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addNoteReferenceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associateMultiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associateMultipleResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associateResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(delete))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteById))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteByIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsCount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsCountResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetLastRequestId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetLastRequestIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsRegetEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsRegetEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsSubscribe))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsSubscribeResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsUnsubscribe))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsUnsubscribeResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(find))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(findMultiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(findMultipleResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(findResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getApplicationServerHost))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getApplicationServerHostResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getAssociationIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getAssociationIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getCertifications))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getCertificationsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateDataIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateDataIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getDepartmentUserIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getDepartmentUserIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByDates))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByDatesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByTransactionId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByTransactionIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFieldMaps))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFieldMapsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFiles))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFilesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotes))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotesWhere))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotesWhereResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderFieldMaps))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderFieldMapsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateDataIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateDataIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderViewLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderViewLayoutResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getNoteReferences))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getNoteReferencesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserDepartmentIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserDepartmentIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserPrimaryDepartmentId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserPrimaryDepartmentIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateDataIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateDataIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTypes))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTypesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getViewLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getViewLayoutResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(parseResume))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(parseResumeResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(query))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(queryResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(removeNoteReference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(removeNoteReferenceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(save))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(saveResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startPartnerSession))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startPartnerSessionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startSession))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startSessionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociateMultiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociateMultipleResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociateResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(updateFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(updateFileResponse))]
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback eventsSubscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback eventsUnsubscribeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEntityNotesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEntityNotesWhereOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNoteReferencesOperationCompleted;
        
        private System.Threading.SendOrPostCallback addNoteReferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback removeNoteReferenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEntityMetadataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobOrderMetadataOperationCompleted;
        
        private System.Threading.SendOrPostCallback _eventsGenerateBogusEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback _eventsGenerateBogusJobMatchSearchEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback _eventsGenerateBogusFieldMapChangeEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback eventsGetEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback eventsGetLastRequestIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback eventsRegetEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getApplicationServerHostOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCertificationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEntityFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback addFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobOrderTemplateIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobOrderTemplateMetadataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobOrderTemplateDataIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobOrderTemplateDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserTemplateIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserTemplateMetadataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserTemplateDataIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserTemplateDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getClientCorporationTemplateIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getClientCorporationTemplateMetadataOperationCompleted;
        
        private System.Threading.SendOrPostCallback getClientCorporationTemplateDataIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getClientCorporationTemplateDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback parseResumeOperationCompleted;
        
        private System.Threading.SendOrPostCallback eventsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEditHistoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEditHistoryByTransactionIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEditHistoryByDatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback findOperationCompleted;
        
        private System.Threading.SendOrPostCallback saveOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback queryOperationCompleted;
        
        private System.Threading.SendOrPostCallback associateOperationCompleted;
        
        private System.Threading.SendOrPostCallback findMultipleOperationCompleted;
        
        private System.Threading.SendOrPostCallback deleteByIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAssociationIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback associateMultipleOperationCompleted;
        
        private System.Threading.SendOrPostCallback unassociateOperationCompleted;
        
        private System.Threading.SendOrPostCallback unassociateMultipleOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDepartmentUserIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserDepartmentIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserPrimaryDepartmentIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback _exportApiEnumsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEntityFieldMapsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobOrderFieldMapsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getViewLayoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback getJobOrderViewLayoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback startSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback startPartnerSessionOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public ApiService() {
            this.Url = global::Addins.Properties.Settings.Default.Addins_BullhornApi_ApiService;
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
        
        public event getFileCompletedEventHandler getFileCompleted;
        
        public event deleteFileCompletedEventHandler deleteFileCompleted;
        
        public event eventsSubscribeCompletedEventHandler eventsSubscribeCompleted;
        
        public event eventsUnsubscribeCompletedEventHandler eventsUnsubscribeCompleted;
        
        public event getEntityNotesCompletedEventHandler getEntityNotesCompleted;
        
        public event getEntityNotesWhereCompletedEventHandler getEntityNotesWhereCompleted;
        
        public event getNoteReferencesCompletedEventHandler getNoteReferencesCompleted;
        
        public event addNoteReferenceCompletedEventHandler addNoteReferenceCompleted;
        
        public event removeNoteReferenceCompletedEventHandler removeNoteReferenceCompleted;
        
        public event getEntityMetadataCompletedEventHandler getEntityMetadataCompleted;
    }
}
