namespace Addins.BullhornApi {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ApiServicePortBinding", Namespace="http://apiservice.bullhorn.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotes))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getViewLayoutResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getViewLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getCertificationsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getCertifications))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateDataIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateDataIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_exportApiEnumsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_exportApiEnums))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFilesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFiles))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTypesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTypes))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsSubscribeResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsSubscribe))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getNoteReferencesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getNoteReferences))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusJobMatchSearchEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusJobMatchSearchEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(abstractDtoBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistory))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startPartnerSessionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startPartnerSession))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusFieldMapChangeEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusFieldMapChangeEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetLastRequestIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetLastRequestId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(queryResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(query))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associateMultipleResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associateMultiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderFieldMapsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderFieldMaps))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getDepartmentUserIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getDepartmentUserIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsUnsubscribeResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsUnsubscribe))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteByIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteById))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateDataIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateDataIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateDataIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateDataIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByTransactionIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByTransactionId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addNoteReferenceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(addNoteReference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getAssociationIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getAssociationIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsGetEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotesWhereResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityNotesWhere))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateDataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getClientCorporationTemplateData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(saveResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(save))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsRegetEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsRegetEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByDatesResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEditHistoryByDates))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFieldMapsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getEntityFieldMaps))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associateResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserDepartmentIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserDepartmentIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsCountResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eventsCount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderViewLayoutResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderViewLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deleteResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(delete))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociateResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(findResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(find))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserPrimaryDepartmentIdResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserPrimaryDepartmentId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(findMultipleResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(findMultiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusEventsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_eventsGenerateBogusEvents))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startSessionResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(startSession))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(parseResumeResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(parseResume))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(removeNoteReferenceResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(removeNoteReference))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(updateFileResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(updateFile))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociateMultipleResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(unassociateMultiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateIdsResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getUserTemplateIds))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateMetadataResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getJobOrderTemplateMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getApplicationServerHostResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(getApplicationServerHost))]
    public partial class ApiService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetDepartmentUserIdsResult getDepartmentUserIds([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int departmentId) {
            object[] results = this.Invoke("getDepartmentUserIds", new object[] {
                        session,
                        departmentId});
            return ((apiGetDepartmentUserIdsResult)(results[0]));
        }
        
        public void getDepartmentUserIdsAsync(string session, int departmentId) {
            this.getDepartmentUserIdsAsync(session, departmentId, null);
        }
        
        public void getDepartmentUserIdsAsync(string session, int departmentId, object userState) {
            if ((this.getDepartmentUserIdsOperationCompleted == null)) {
                this.getDepartmentUserIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDepartmentUserIdsOperationCompleted);
            }
            this.InvokeAsync("getDepartmentUserIds", new object[] {
                        session,
                        departmentId}, this.getDepartmentUserIdsOperationCompleted, userState);
        }
        
        private void OngetDepartmentUserIdsOperationCompleted(object arg) {
            if ((this.getDepartmentUserIdsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDepartmentUserIdsCompletedHandler(this, new getDepartmentUserIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetUserDepartmentIdsResult getUserDepartmentIds([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int corporateUserId) {
            object[] results = this.Invoke("getUserDepartmentIds", new object[] {
                        session,
                        corporateUserId});
            return ((apiGetUserDepartmentIdsResult)(results[0]));
        }
        
        public void getUserDepartmentIdsAsync(string session, int corporateUserId) {
            this.getUserDepartmentIdsAsync(session, corporateUserId, null);
        }
        
        public void getUserDepartmentIdsAsync(string session, int corporateUserId, object userState) {
            if ((this.getUserDepartmentIdsOperationCompleted == null)) {
                this.getUserDepartmentIdsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserDepartmentIdsOperationCompleted);
            }
            this.InvokeAsync("getUserDepartmentIds", new object[] {
                        session,
                        corporateUserId}, this.getUserDepartmentIdsOperationCompleted, userState);
        }
        
        private void OngetUserDepartmentIdsOperationCompleted(object arg) {
            if ((this.getUserDepartmentIdsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserDepartmentIdsCompletedHandler(this, new getUserDepartmentIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetUserPrimaryDepartmentIdResult getUserPrimaryDepartmentId([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int corporateUserId) {
            object[] results = this.Invoke("getUserPrimaryDepartmentId", new object[] {
                        session,
                        corporateUserId});
            return ((apiGetUserPrimaryDepartmentIdResult)(results[0]));
        }
        
        public void getUserPrimaryDepartmentIdAsync(string session, int corporateUserId) {
            this.getUserPrimaryDepartmentIdAsync(session, corporateUserId, null);
        }
        
        public void getUserPrimaryDepartmentIdAsync(string session, int corporateUserId, object userState) {
            if ((this.getUserPrimaryDepartmentIdOperationCompleted == null)) {
                this.getUserPrimaryDepartmentIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserPrimaryDepartmentIdOperationCompleted);
            }
            this.InvokeAsync("getUserPrimaryDepartmentId", new object[] {
                        session,
                        corporateUserId}, this.getUserPrimaryDepartmentIdOperationCompleted, userState);
        }
        
        private void OngetUserPrimaryDepartmentIdOperationCompleted(object arg) {
            if ((this.getUserPrimaryDepartmentIdCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserPrimaryDepartmentIdCompletedHandler(this, new getUserPrimaryDepartmentIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetUserTypesResult getUserTypes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string personEntityName) {
            object[] results = this.Invoke("getUserTypes", new object[] {
                        session,
                        personEntityName});
            return ((apiGetUserTypesResult)(results[0]));
        }
        
        public void getUserTypesAsync(string session, string personEntityName) {
            this.getUserTypesAsync(session, personEntityName, null);
        }
        
        public void getUserTypesAsync(string session, string personEntityName, object userState) {
            if ((this.getUserTypesOperationCompleted == null)) {
                this.getUserTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUserTypesOperationCompleted);
            }
            this.InvokeAsync("getUserTypes", new object[] {
                        session,
                        personEntityName}, this.getUserTypesOperationCompleted, userState);
        }
        
        private void OngetUserTypesOperationCompleted(object arg) {
            if ((this.getUserTypesCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUserTypesCompletedHandler(this, new getUserTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void _exportApiEnums([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0) {
            this.Invoke("_exportApiEnums", new object[] {
                        arg0});
        }
        
        public void _exportApiEnumsAsync(string arg0) {
            this._exportApiEnumsAsync(arg0, null);
        }
        
        public void _exportApiEnumsAsync(string arg0, object userState) {
            if ((this._exportApiEnumsOperationCompleted == null)) {
                this._exportApiEnumsOperationCompleted = new System.Threading.SendOrPostCallback(this.On_exportApiEnumsOperationCompleted);
            }
            this.InvokeAsync("_exportApiEnums", new object[] {
                        arg0}, this._exportApiEnumsOperationCompleted, userState);
        }
        
        private void On_exportApiEnumsOperationCompleted(object arg) {
            if ((this._exportApiEnumsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this._exportApiEnumsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetEntityFieldMapsResult getEntityFieldMaps([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int privateLabelId, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] bool privateLabelIdSpecified) {
            object[] results = this.Invoke("getEntityFieldMaps", new object[] {
                        session,
                        entityName,
                        privateLabelId,
                        privateLabelIdSpecified});
            return ((apiGetEntityFieldMapsResult)(results[0]));
        }
        
        public void getEntityFieldMapsAsync(string session, string entityName, int privateLabelId, bool privateLabelIdSpecified) {
            this.getEntityFieldMapsAsync(session, entityName, privateLabelId, privateLabelIdSpecified, null);
        }
        
        public void getEntityFieldMapsAsync(string session, string entityName, int privateLabelId, bool privateLabelIdSpecified, object userState) {
            if ((this.getEntityFieldMapsOperationCompleted == null)) {
                this.getEntityFieldMapsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetEntityFieldMapsOperationCompleted);
            }
            this.InvokeAsync("getEntityFieldMaps", new object[] {
                        session,
                        entityName,
                        privateLabelId,
                        privateLabelIdSpecified}, this.getEntityFieldMapsOperationCompleted, userState);
        }
        
        private void OngetEntityFieldMapsOperationCompleted(object arg) {
            if ((this.getEntityFieldMapsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getEntityFieldMapsCompletedHandler(this, new getEntityFieldMapsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetEntityFieldMapsResult getJobOrderFieldMaps([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int typeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int privateLabelId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool privateLabelIdSpecified) {
            object[] results = this.Invoke("getJobOrderFieldMaps", new object[] {
                        session,
                        typeId,
                        privateLabelId,
                        privateLabelIdSpecified});
            return ((apiGetEntityFieldMapsResult)(results[0]));
        }
        
        public void getJobOrderFieldMapsAsync(string session, int typeId, int privateLabelId, bool privateLabelIdSpecified) {
            this.getJobOrderFieldMapsAsync(session, typeId, privateLabelId, privateLabelIdSpecified, null);
        }
        
        public void getJobOrderFieldMapsAsync(string session, int typeId, int privateLabelId, bool privateLabelIdSpecified, object userState) {
            if ((this.getJobOrderFieldMapsOperationCompleted == null)) {
                this.getJobOrderFieldMapsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetJobOrderFieldMapsOperationCompleted);
            }
            this.InvokeAsync("getJobOrderFieldMaps", new object[] {
                        session,
                        typeId,
                        privateLabelId,
                        privateLabelIdSpecified}, this.getJobOrderFieldMapsOperationCompleted, userState);
        }
        
        private void OngetJobOrderFieldMapsOperationCompleted(object arg) {
            if ((this.getJobOrderFieldMapsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getJobOrderFieldMapsCompletedHandler(this, new getJobOrderFieldMapsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetViewLayoutResult getViewLayout([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string entityName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sectionName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int privateLabelId, [System.Xml.Serialization.XmlIgnoreAttribute()] [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] bool privateLabelIdSpecified) {
            object[] results = this.Invoke("getViewLayout", new object[] {
                        session,
                        entityName,
                        sectionName,
                        privateLabelId,
                        privateLabelIdSpecified});
            return ((apiGetViewLayoutResult)(results[0]));
        }
        
        public void getViewLayoutAsync(string session, string entityName, string sectionName, int privateLabelId, bool privateLabelIdSpecified) {
            this.getViewLayoutAsync(session, entityName, sectionName, privateLabelId, privateLabelIdSpecified, null);
        }
        
        public void getViewLayoutAsync(string session, string entityName, string sectionName, int privateLabelId, bool privateLabelIdSpecified, object userState) {
            if ((this.getViewLayoutOperationCompleted == null)) {
                this.getViewLayoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetViewLayoutOperationCompleted);
            }
            this.InvokeAsync("getViewLayout", new object[] {
                        session,
                        entityName,
                        sectionName,
                        privateLabelId,
                        privateLabelIdSpecified}, this.getViewLayoutOperationCompleted, userState);
        }
        
        private void OngetViewLayoutOperationCompleted(object arg) {
            if ((this.getViewLayoutCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getViewLayoutCompletedHandler(this, new getViewLayoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiGetViewLayoutResult getJobOrderViewLayout([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string session, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int typeId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string sectionName, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] int privateLabelId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] [System.Xml.Serialization.XmlIgnoreAttribute()] bool privateLabelIdSpecified) {
            object[] results = this.Invoke("getJobOrderViewLayout", new object[] {
                        session,
                        typeId,
                        sectionName,
                        privateLabelId,
                        privateLabelIdSpecified});
            return ((apiGetViewLayoutResult)(results[0]));
        }
        
        public void getJobOrderViewLayoutAsync(string session, int typeId, string sectionName, int privateLabelId, bool privateLabelIdSpecified) {
            this.getJobOrderViewLayoutAsync(session, typeId, sectionName, privateLabelId, privateLabelIdSpecified, null);
        }
        
        public void getJobOrderViewLayoutAsync(string session, int typeId, string sectionName, int privateLabelId, bool privateLabelIdSpecified, object userState) {
            if ((this.getJobOrderViewLayoutOperationCompleted == null)) {
                this.getJobOrderViewLayoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetJobOrderViewLayoutOperationCompleted);
            }
            this.InvokeAsync("getJobOrderViewLayout", new object[] {
                        session,
                        typeId,
                        sectionName,
                        privateLabelId,
                        privateLabelIdSpecified}, this.getJobOrderViewLayoutOperationCompleted, userState);
        }
        
        private void OngetJobOrderViewLayoutOperationCompleted(object arg) {
            if ((this.getJobOrderViewLayoutCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getJobOrderViewLayoutCompletedHandler(this, new getJobOrderViewLayoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://apiservice.bullhorn.com/", ResponseNamespace="http://apiservice.bullhorn.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public apiStartSessionResult startSession([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string username, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string password, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string apiKey) {
            object[] results = this.Invoke("startSession", new object[] {
                        username,
                        password,
                        apiKey});
            return ((apiStartSessionResult)(results[0]));
        }
    }
}
