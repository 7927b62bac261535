namespace Addins.PerfectViewService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PerfectViewSoap", Namespace="https://Api.perfectview.nl")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PvApiResultOfObject))]
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationSearchByField", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationSearchByFieldResult RelationSearchByField(ApiCredentials credentials, System.Guid relationEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("RelationSearchByField", new object[] {
                        credentials,
                        relationEntityTypeId,
                        fieldValues,
                        pageNumber,
                        pageSize,
                        includeFields,
                        includeCounters});
            return ((RelationSearchByFieldResult)(results[0]));
        }
        
        public void RelationSearchByFieldAsync(ApiCredentials credentials, System.Guid relationEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.RelationSearchByFieldAsync(credentials, relationEntityTypeId, fieldValues, pageNumber, pageSize, includeFields, includeCounters, null);
        }
        
        public void RelationSearchByFieldAsync(ApiCredentials credentials, System.Guid relationEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.RelationSearchByFieldOperationCompleted == null)) {
                this.RelationSearchByFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationSearchByFieldOperationCompleted);
            }
            this.InvokeAsync("RelationSearchByField", new object[] {
                        credentials,
                        relationEntityTypeId,
                        fieldValues,
                        pageNumber,
                        pageSize,
                        includeFields,
                        includeCounters}, this.RelationSearchByFieldOperationCompleted, userState);
        }
        
        private void OnRelationSearchByFieldOperationCompleted(object arg) {
            if ((this.RelationSearchByFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationSearchByFieldCompleted(this, new RelationSearchByFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationSearchByName", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationSearchByNameResult RelationSearchByName(ApiCredentials credentials, string nameSearchText, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("RelationSearchByName", new object[] {
                        credentials,
                        nameSearchText,
                        includeFields,
                        includeCounters});
            return ((RelationSearchByNameResult)(results[0]));
        }
        
        public void RelationSearchByNameAsync(ApiCredentials credentials, string nameSearchText, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.RelationSearchByNameAsync(credentials, nameSearchText, includeFields, includeCounters, null);
        }
        
        public void RelationSearchByNameAsync(ApiCredentials credentials, string nameSearchText, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.RelationSearchByNameOperationCompleted == null)) {
                this.RelationSearchByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationSearchByNameOperationCompleted);
            }
            this.InvokeAsync("RelationSearchByName", new object[] {
                        credentials,
                        nameSearchText,
                        includeFields,
                        includeCounters}, this.RelationSearchByNameOperationCompleted, userState);
        }
        
        private void OnRelationSearchByNameOperationCompleted(object arg) {
            if ((this.RelationSearchByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationSearchByNameCompleted(this, new RelationSearchByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationSearchByTelephone", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationSearchByTelephoneResult RelationSearchByTelephone(ApiCredentials credentials, string telephoneNumber) {
            object[] results = this.Invoke("RelationSearchByTelephone", new object[] {
                        credentials,
                        telephoneNumber});
            return ((RelationSearchByTelephoneResult)(results[0]));
        }
        
        public void RelationSearchByTelephoneAsync(ApiCredentials credentials, string telephoneNumber) {
            this.RelationSearchByTelephoneAsync(credentials, telephoneNumber, null);
        }
        
        public void RelationSearchByTelephoneAsync(ApiCredentials credentials, string telephoneNumber, object userState) {
            if ((this.RelationSearchByTelephoneOperationCompleted == null)) {
                this.RelationSearchByTelephoneOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationSearchByTelephoneOperationCompleted);
            }
            this.InvokeAsync("RelationSearchByTelephone", new object[] {
                        credentials,
                        telephoneNumber}, this.RelationSearchByTelephoneOperationCompleted, userState);
        }
        
        private void OnRelationSearchByTelephoneOperationCompleted(object arg) {
            if ((this.RelationSearchByTelephoneCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationSearchByTelephoneCompleted(this, new RelationSearchByTelephoneCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetParentRelationships", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetParentRelationshipsResult RelationGetParentRelationships(ApiCredentials credentials, System.Guid relationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            object[] results = this.Invoke("RelationGetParentRelationships", new object[] {
                        credentials,
                        relationId,
                        includeFields});
            return ((RelationGetParentRelationshipsResult)(results[0]));
        }
        
        public void RelationGetParentRelationshipsAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields) {
            this.RelationGetParentRelationshipsAsync(credentials, relationId, includeFields, null);
        }
        
        public void RelationGetParentRelationshipsAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields, object userState) {
            if ((this.RelationGetParentRelationshipsOperationCompleted == null)) {
                this.RelationGetParentRelationshipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetParentRelationshipsOperationCompleted);
            }
            this.InvokeAsync("RelationGetParentRelationships", new object[] {
                        credentials,
                        relationId,
                        includeFields}, this.RelationGetParentRelationshipsOperationCompleted, userState);
        }
        
        private void OnRelationGetParentRelationshipsOperationCompleted(object arg) {
            if ((this.RelationGetParentRelationshipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetParentRelationshipsCompleted(this, new RelationGetParentRelationshipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetChildRelationships", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetChildRelationshipsResult RelationGetChildRelationships(ApiCredentials credentials, System.Guid relationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            object[] results = this.Invoke("RelationGetChildRelationships", new object[] {
                        credentials,
                        relationId,
                        includeFields});
            return ((RelationGetChildRelationshipsResult)(results[0]));
        }
        
        public void RelationGetChildRelationshipsAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields) {
            this.RelationGetChildRelationshipsAsync(credentials, relationId, includeFields, null);
        }
        
        public void RelationGetChildRelationshipsAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields, object userState) {
            if ((this.RelationGetChildRelationshipsOperationCompleted == null)) {
                this.RelationGetChildRelationshipsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetChildRelationshipsOperationCompleted);
            }
            this.InvokeAsync("RelationGetChildRelationships", new object[] {
                        credentials,
                        relationId,
                        includeFields}, this.RelationGetChildRelationshipsOperationCompleted, userState);
        }
        
        private void OnRelationGetChildRelationshipsOperationCompleted(object arg) {
            if ((this.RelationGetChildRelationshipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetChildRelationshipsCompleted(this, new RelationGetChildRelationshipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetChildRelationshipsModified", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetChildRelationshipsModifiedResult RelationGetChildRelationshipsModified(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            object[] results = this.Invoke("RelationGetChildRelationshipsModified", new object[] {
                        credentials,
                        relationId,
                        from,
                        to,
                        includeFields});
            return ((RelationGetChildRelationshipsModifiedResult)(results[0]));
        }
        
        public void RelationGetChildRelationshipsModifiedAsync(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields) {
            this.RelationGetChildRelationshipsModifiedAsync(credentials, relationId, from, to, includeFields, null);
        }
        
        public void RelationGetChildRelationshipsModifiedAsync(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields, object userState) {
            if ((this.RelationGetChildRelationshipsModifiedOperationCompleted == null)) {
                this.RelationGetChildRelationshipsModifiedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetChildRelationshipsModifiedOperationCompleted);
            }
            this.InvokeAsync("RelationGetChildRelationshipsModified", new object[] {
                        credentials,
                        relationId,
                        from,
                        to,
                        includeFields}, this.RelationGetChildRelationshipsModifiedOperationCompleted, userState);
        }
        
        private void OnRelationGetChildRelationshipsModifiedOperationCompleted(object arg) {
            if ((this.RelationGetChildRelationshipsModifiedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetChildRelationshipsModifiedCompleted(this, new RelationGetChildRelationshipsModifiedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetActivities", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetActivitiesResult RelationGetActivities(ApiCredentials credentials, System.Guid relationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("RelationGetActivities", new object[] {
                        credentials,
                        relationId,
                        includeFields,
                        includeCounters});
            return ((RelationGetActivitiesResult)(results[0]));
        }
        
        public void RelationGetActivitiesAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.RelationGetActivitiesAsync(credentials, relationId, includeFields, includeCounters, null);
        }
        
        public void RelationGetActivitiesAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.RelationGetActivitiesOperationCompleted == null)) {
                this.RelationGetActivitiesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetActivitiesOperationCompleted);
            }
            this.InvokeAsync("RelationGetActivities", new object[] {
                        credentials,
                        relationId,
                        includeFields,
                        includeCounters}, this.RelationGetActivitiesOperationCompleted, userState);
        }
        
        private void OnRelationGetActivitiesOperationCompleted(object arg) {
            if ((this.RelationGetActivitiesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetActivitiesCompleted(this, new RelationGetActivitiesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetActivitiesModified", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetActivitiesModifiedResult RelationGetActivitiesModified(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("RelationGetActivitiesModified", new object[] {
                        credentials,
                        relationId,
                        from,
                        to,
                        includeFields,
                        includeCounters});
            return ((RelationGetActivitiesModifiedResult)(results[0]));
        }
        
        public void RelationGetActivitiesModifiedAsync(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.RelationGetActivitiesModifiedAsync(credentials, relationId, from, to, includeFields, includeCounters, null);
        }
        
        public void RelationGetActivitiesModifiedAsync(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.RelationGetActivitiesModifiedOperationCompleted == null)) {
                this.RelationGetActivitiesModifiedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetActivitiesModifiedOperationCompleted);
            }
            this.InvokeAsync("RelationGetActivitiesModified", new object[] {
                        credentials,
                        relationId,
                        from,
                        to,
                        includeFields,
                        includeCounters}, this.RelationGetActivitiesModifiedOperationCompleted, userState);
        }
        
        private void OnRelationGetActivitiesModifiedOperationCompleted(object arg) {
            if ((this.RelationGetActivitiesModifiedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetActivitiesModifiedCompleted(this, new RelationGetActivitiesModifiedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetMarks", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetMarksResult RelationGetMarks(ApiCredentials credentials, System.Guid relationId) {
            object[] results = this.Invoke("RelationGetMarks", new object[] {
                        credentials,
                        relationId});
            return ((RelationGetMarksResult)(results[0]));
        }
        
        public void RelationGetMarksAsync(ApiCredentials credentials, System.Guid relationId) {
            this.RelationGetMarksAsync(credentials, relationId, null);
        }
        
        public void RelationGetMarksAsync(ApiCredentials credentials, System.Guid relationId, object userState) {
            if ((this.RelationGetMarksOperationCompleted == null)) {
                this.RelationGetMarksOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetMarksOperationCompleted);
            }
            this.InvokeAsync("RelationGetMarks", new object[] {
                        credentials,
                        relationId}, this.RelationGetMarksOperationCompleted, userState);
        }
        
        private void OnRelationGetMarksOperationCompleted(object arg) {
            if ((this.RelationGetMarksCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetMarksCompleted(this, new RelationGetMarksCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetMarksModified", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetMarksModifiedResult RelationGetMarksModified(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to) {
            object[] results = this.Invoke("RelationGetMarksModified", new object[] {
                        credentials,
                        relationId,
                        from,
                        to});
            return ((RelationGetMarksModifiedResult)(results[0]));
        }
        
        public void RelationGetMarksModifiedAsync(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to) {
            this.RelationGetMarksModifiedAsync(credentials, relationId, from, to, null);
        }
        
        public void RelationGetMarksModifiedAsync(ApiCredentials credentials, System.Guid relationId, System.DateTime from, System.DateTime to, object userState) {
            if ((this.RelationGetMarksModifiedOperationCompleted == null)) {
                this.RelationGetMarksModifiedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetMarksModifiedOperationCompleted);
            }
            this.InvokeAsync("RelationGetMarksModified", new object[] {
                        credentials,
                        relationId,
                        from,
                        to}, this.RelationGetMarksModifiedOperationCompleted, userState);
        }
        
        private void OnRelationGetMarksModifiedOperationCompleted(object arg) {
            if ((this.RelationGetMarksModifiedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetMarksModifiedCompleted(this, new RelationGetMarksModifiedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetTelephoneBook", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetTelephoneBookResult RelationGetTelephoneBook(ApiCredentials credentials, int pageNumber, int pageSize) {
            object[] results = this.Invoke("RelationGetTelephoneBook", new object[] {
                        credentials,
                        pageNumber,
                        pageSize});
            return ((RelationGetTelephoneBookResult)(results[0]));
        }
        
        public void RelationGetTelephoneBookAsync(ApiCredentials credentials, int pageNumber, int pageSize) {
            this.RelationGetTelephoneBookAsync(credentials, pageNumber, pageSize, null);
        }
        
        public void RelationGetTelephoneBookAsync(ApiCredentials credentials, int pageNumber, int pageSize, object userState) {
            if ((this.RelationGetTelephoneBookOperationCompleted == null)) {
                this.RelationGetTelephoneBookOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetTelephoneBookOperationCompleted);
            }
            this.InvokeAsync("RelationGetTelephoneBook", new object[] {
                        credentials,
                        pageNumber,
                        pageSize}, this.RelationGetTelephoneBookOperationCompleted, userState);
        }
        
        private void OnRelationGetTelephoneBookOperationCompleted(object arg) {
            if ((this.RelationGetTelephoneBookCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetTelephoneBookCompleted(this, new RelationGetTelephoneBookCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetAttachments", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetAttachmentsResult RelationGetAttachments(ApiCredentials credentials, System.Guid relationId, bool includeFile) {
            object[] results = this.Invoke("RelationGetAttachments", new object[] {
                        credentials,
                        relationId,
                        includeFile});
            return ((RelationGetAttachmentsResult)(results[0]));
        }
        
        public void RelationGetAttachmentsAsync(ApiCredentials credentials, System.Guid relationId, bool includeFile) {
            this.RelationGetAttachmentsAsync(credentials, relationId, includeFile, null);
        }
        
        public void RelationGetAttachmentsAsync(ApiCredentials credentials, System.Guid relationId, bool includeFile, object userState) {
            if ((this.RelationGetAttachmentsOperationCompleted == null)) {
                this.RelationGetAttachmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetAttachmentsOperationCompleted);
            }
            this.InvokeAsync("RelationGetAttachments", new object[] {
                        credentials,
                        relationId,
                        includeFile}, this.RelationGetAttachmentsOperationCompleted, userState);
        }
        
        private void OnRelationGetAttachmentsOperationCompleted(object arg) {
            if ((this.RelationGetAttachmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetAttachmentsCompleted(this, new RelationGetAttachmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetNotes", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetNotesResult RelationGetNotes(ApiCredentials credentials, System.Guid relationId) {
            object[] results = this.Invoke("RelationGetNotes", new object[] {
                        credentials,
                        relationId});
            return ((RelationGetNotesResult)(results[0]));
        }
        
        public void RelationGetNotesAsync(ApiCredentials credentials, System.Guid relationId) {
            this.RelationGetNotesAsync(credentials, relationId, null);
        }
        
        public void RelationGetNotesAsync(ApiCredentials credentials, System.Guid relationId, object userState) {
            if ((this.RelationGetNotesOperationCompleted == null)) {
                this.RelationGetNotesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetNotesOperationCompleted);
            }
            this.InvokeAsync("RelationGetNotes", new object[] {
                        credentials,
                        relationId}, this.RelationGetNotesOperationCompleted, userState);
        }
        
        private void OnRelationGetNotesOperationCompleted(object arg) {
            if ((this.RelationGetNotesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetNotesCompleted(this, new RelationGetNotesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipGetAllResult RelationshipGetAll(ApiCredentials credentials, int pageNumber, int pageSize, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            object[] results = this.Invoke("RelationshipGetAll", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        includeFields});
            return ((RelationshipGetAllResult)(results[0]));
        }
        
        public void RelationshipGetAllAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.Nullable<bool> includeFields) {
            this.RelationshipGetAllAsync(credentials, pageNumber, pageSize, includeFields, null);
        }
        
        public void RelationshipGetAllAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.Nullable<bool> includeFields, object userState) {
            if ((this.RelationshipGetAllOperationCompleted == null)) {
                this.RelationshipGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipGetAllOperationCompleted);
            }
            this.InvokeAsync("RelationshipGetAll", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        includeFields}, this.RelationshipGetAllOperationCompleted, userState);
        }
        
        private void OnRelationshipGetAllOperationCompleted(object arg) {
            if ((this.RelationshipGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipGetAllCompleted(this, new RelationshipGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipGetModified", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipGetModifiedResult RelationshipGetModified(ApiCredentials credentials, int pageNumber, int pageSize, System.DateTime from, System.DateTime to, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            object[] results = this.Invoke("RelationshipGetModified", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        from,
                        to,
                        includeFields});
            return ((RelationshipGetModifiedResult)(results[0]));
        }
        
        public void RelationshipGetModifiedAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields) {
            this.RelationshipGetModifiedAsync(credentials, pageNumber, pageSize, from, to, includeFields, null);
        }
        
        public void RelationshipGetModifiedAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields, object userState) {
            if ((this.RelationshipGetModifiedOperationCompleted == null)) {
                this.RelationshipGetModifiedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipGetModifiedOperationCompleted);
            }
            this.InvokeAsync("RelationshipGetModified", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        from,
                        to,
                        includeFields}, this.RelationshipGetModifiedOperationCompleted, userState);
        }
        
        private void OnRelationshipGetModifiedOperationCompleted(object arg) {
            if ((this.RelationshipGetModifiedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipGetModifiedCompleted(this, new RelationshipGetModifiedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipGetResult RelationshipGet(ApiCredentials credentials, System.Guid relationshipId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields) {
            object[] results = this.Invoke("RelationshipGet", new object[] {
                        credentials,
                        relationshipId,
                        includeFields});
            return ((RelationshipGetResult)(results[0]));
        }
        
        public void RelationshipGetAsync(ApiCredentials credentials, System.Guid relationshipId, System.Nullable<bool> includeFields) {
            this.RelationshipGetAsync(credentials, relationshipId, includeFields, null);
        }
        
        public void RelationshipGetAsync(ApiCredentials credentials, System.Guid relationshipId, System.Nullable<bool> includeFields, object userState) {
            if ((this.RelationshipGetOperationCompleted == null)) {
                this.RelationshipGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipGetOperationCompleted);
            }
            this.InvokeAsync("RelationshipGet", new object[] {
                        credentials,
                        relationshipId,
                        includeFields}, this.RelationshipGetOperationCompleted, userState);
        }
        
        private void OnRelationshipGetOperationCompleted(object arg) {
            if ((this.RelationshipGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipGetCompleted(this, new RelationshipGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
