using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Addins.PerfectViewService
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PerfectViewSoap", Namespace="https://Api.perfectview.nl")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PvApiResultOfObject))]
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private void OnLanguageGetAllOperationCompleted(object arg) {
            if ((this.LanguageGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LanguageGetAllCompleted(this, new LanguageGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RoleGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RoleGetAllResult RoleGetAll(ApiCredentials credentials) {
            object[] results = this.Invoke("RoleGetAll", new object[] {
                        credentials});
            return ((RoleGetAllResult)(results[0]));
        }

        /// <remarks/>
        public void RoleGetAllAsync(ApiCredentials credentials) {
            this.RoleGetAllAsync(credentials, null);
        }
        
        /// <remarks/>
        public void RoleGetAllAsync(ApiCredentials credentials, object userState) {
            if ((this.RoleGetAllOperationCompleted == null)) {
                this.RoleGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRoleGetAllOperationCompleted);
            }
            this.InvokeAsync("RoleGetAll", new object[] {
                        credentials}, this.RoleGetAllOperationCompleted, userState);
        }
        
        private void OnRoleGetAllOperationCompleted(object arg) {
            if ((this.RoleGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RoleGetAllCompleted(this, new RoleGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RoleGetObjectRights", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RoleGetObjectRightsResult RoleGetObjectRights(ApiCredentials credentials, System.Guid roleId) {
            object[] results = this.Invoke("RoleGetObjectRights", new object[] {
                        credentials,
                        roleId});
            return ((RoleGetObjectRightsResult)(results[0]));
        }
        
        /// <remarks/>
        public void RoleGetObjectRightsAsync(ApiCredentials credentials, System.Guid roleId) {
            this.RoleGetObjectRightsAsync(credentials, roleId, null);
        }
        
        /// <remarks/>
        public void RoleGetObjectRightsAsync(ApiCredentials credentials, System.Guid roleId, object userState) {
            if ((this.RoleGetObjectRightsOperationCompleted == null)) {
                this.RoleGetObjectRightsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRoleGetObjectRightsOperationCompleted);
            }
            this.InvokeAsync("RoleGetObjectRights", new object[] {
                        credentials,
                        roleId}, this.RoleGetObjectRightsOperationCompleted, userState);
        }
        
        private void OnRoleGetObjectRightsOperationCompleted(object arg) {
            if ((this.RoleGetObjectRightsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RoleGetObjectRightsCompleted(this, new RoleGetObjectRightsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/MarkGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MarkGetAllResult MarkGetAll(ApiCredentials credentials) {
            object[] results = this.Invoke("MarkGetAll", new object[] {
                        credentials});
            return ((MarkGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void MarkGetAllAsync(ApiCredentials credentials) {
            this.MarkGetAllAsync(credentials, null);
        }
        
        /// <remarks/>
        public void MarkGetAllAsync(ApiCredentials credentials, object userState) {
            if ((this.MarkGetAllOperationCompleted == null)) {
                this.MarkGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMarkGetAllOperationCompleted);
            }
            this.InvokeAsync("MarkGetAll", new object[] {
                        credentials}, this.MarkGetAllOperationCompleted, userState);
        }
        
        private void OnMarkGetAllOperationCompleted(object arg) {
            if ((this.MarkGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MarkGetAllCompleted(this, new MarkGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ParameterGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ParameterGetResult ParameterGet(ApiCredentials credentials, ApiParameters apiParameter) {
            object[] results = this.Invoke("ParameterGet", new object[] {
                        credentials,
                        apiParameter});
            return ((ParameterGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void ParameterGetAsync(ApiCredentials credentials, ApiParameters apiParameter) {
            this.ParameterGetAsync(credentials, apiParameter, null);
        }
        
        /// <remarks/>
        public void ParameterGetAsync(ApiCredentials credentials, ApiParameters apiParameter, object userState) {
            if ((this.ParameterGetOperationCompleted == null)) {
                this.ParameterGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnParameterGetOperationCompleted);
            }
            this.InvokeAsync("ParameterGet", new object[] {
                        credentials,
                        apiParameter}, this.ParameterGetOperationCompleted, userState);
        }
        
        private void OnParameterGetOperationCompleted(object arg) {
            if ((this.ParameterGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ParameterGetCompleted(this, new ParameterGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGetVatCodes", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGetVatCodesResult ProductGetVatCodes(ApiCredentials credentials) {
            object[] results = this.Invoke("ProductGetVatCodes", new object[] {
                        credentials});
            return ((ProductGetVatCodesResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGetVatCodesAsync(ApiCredentials credentials) {
            this.ProductGetVatCodesAsync(credentials, null);
        }
        
        /// <remarks/>
        public void ProductGetVatCodesAsync(ApiCredentials credentials, object userState) {
            if ((this.ProductGetVatCodesOperationCompleted == null)) {
                this.ProductGetVatCodesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGetVatCodesOperationCompleted);
            }
            this.InvokeAsync("ProductGetVatCodes", new object[] {
                        credentials}, this.ProductGetVatCodesOperationCompleted, userState);
        }
        
        private void OnProductGetVatCodesOperationCompleted(object arg) {
            if ((this.ProductGetVatCodesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProductGetVatCodesCompleted(this, new ProductGetVatCodesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGetUnits", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGetUnitsResult ProductGetUnits(ApiCredentials credentials) {
            object[] results = this.Invoke("ProductGetUnits", new object[] {
                        credentials});
            return ((ProductGetUnitsResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGetUnitsAsync(ApiCredentials credentials) {
            this.ProductGetUnitsAsync(credentials, null);
        }
        
        /// <remarks/>
        public void ProductGetUnitsAsync(ApiCredentials credentials, object userState) {
            if ((this.ProductGetUnitsOperationCompleted == null)) {
                this.ProductGetUnitsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGetUnitsOperationCompleted);
            }
            this.InvokeAsync("ProductGetUnits", new object[] {
                        credentials}, this.ProductGetUnitsOperationCompleted, userState);
        }
        
        private void OnProductGetUnitsOperationCompleted(object arg) {
            if ((this.ProductGetUnitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProductGetUnitsCompleted(this, new ProductGetUnitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ProductGetTypes", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductGetTypesResult ProductGetTypes(ApiCredentials credentials) {
            object[] results = this.Invoke("ProductGetTypes", new object[] {
                        credentials});
            return ((ProductGetTypesResult)(results[0]));
        }
        
        /// <remarks/>
        public void ProductGetTypesAsync(ApiCredentials credentials) {
            this.ProductGetTypesAsync(credentials, null);
        }
        
        /// <remarks/>
        public void ProductGetTypesAsync(ApiCredentials credentials, object userState) {
            if ((this.ProductGetTypesOperationCompleted == null)) {
                this.ProductGetTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnProductGetTypesOperationCompleted);
            }
            this.InvokeAsync("ProductGetTypes", new object[] {
                        credentials}, this.ProductGetTypesOperationCompleted, userState);
        }
        
        private void OnProductGetTypesOperationCompleted(object arg) {
            if ((this.ProductGetTypesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ProductGetTypesCompleted(this, new ProductGetTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityGetResult ActivityGet(ApiCredentials credentials, System.Guid activityId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("ActivityGet", new object[] {
                        credentials,
                        activityId,
                        includeFields,
                        includeCounters});
            return ((ActivityGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void ActivityGetAsync(ApiCredentials credentials, System.Guid activityId, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.ActivityGetAsync(credentials, activityId, includeFields, includeCounters, null);
        }
        
        /// <remarks/>
        public void ActivityGetAsync(ApiCredentials credentials, System.Guid activityId, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.ActivityGetOperationCompleted == null)) {
                this.ActivityGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityGetOperationCompleted);
            }
            this.InvokeAsync("ActivityGet", new object[] {
                        credentials,
                        activityId,
                        includeFields,
                        includeCounters}, this.ActivityGetOperationCompleted, userState);
        }
        
        private void OnActivityGetOperationCompleted(object arg) {
            if ((this.ActivityGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityGetCompleted(this, new ActivityGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivitySearchByField", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivitySearchByFieldResult ActivitySearchByField(ApiCredentials credentials, System.Guid activityEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("ActivitySearchByField", new object[] {
                        credentials,
                        activityEntityTypeId,
                        fieldValues,
                        pageNumber,
                        pageSize,
                        includeFields,
                        includeCounters});
            return ((ActivitySearchByFieldResult)(results[0]));
        }
        
        /// <remarks/>
        public void ActivitySearchByFieldAsync(ApiCredentials credentials, System.Guid activityEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.ActivitySearchByFieldAsync(credentials, activityEntityTypeId, fieldValues, pageNumber, pageSize, includeFields, includeCounters, null);
        }
        
        /// <remarks/>
        public void ActivitySearchByFieldAsync(ApiCredentials credentials, System.Guid activityEntityTypeId, PvFieldValueData[] fieldValues, int pageNumber, int pageSize, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.ActivitySearchByFieldOperationCompleted == null)) {
                this.ActivitySearchByFieldOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivitySearchByFieldOperationCompleted);
            }
            this.InvokeAsync("ActivitySearchByField", new object[] {
                        credentials,
                        activityEntityTypeId,
                        fieldValues,
                        pageNumber,
                        pageSize,
                        includeFields,
                        includeCounters}, this.ActivitySearchByFieldOperationCompleted, userState);
        }
        
        private void OnActivitySearchByFieldOperationCompleted(object arg) {
            if ((this.ActivitySearchByFieldCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivitySearchByFieldCompleted(this, new ActivitySearchByFieldCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityGetAttachments", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityGetAttachmentsResult ActivityGetAttachments(ApiCredentials credentials, System.Guid activityId, bool includeFile) {
            object[] results = this.Invoke("ActivityGetAttachments", new object[] {
                        credentials,
                        activityId,
                        includeFile});
            return ((ActivityGetAttachmentsResult)(results[0]));
        }
        
        /// <remarks/>
        public void ActivityGetAttachmentsAsync(ApiCredentials credentials, System.Guid activityId, bool includeFile) {
            this.ActivityGetAttachmentsAsync(credentials, activityId, includeFile, null);
        }
        
        /// <remarks/>
        public void ActivityGetAttachmentsAsync(ApiCredentials credentials, System.Guid activityId, bool includeFile, object userState) {
            if ((this.ActivityGetAttachmentsOperationCompleted == null)) {
                this.ActivityGetAttachmentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityGetAttachmentsOperationCompleted);
            }
            this.InvokeAsync("ActivityGetAttachments", new object[] {
                        credentials,
                        activityId,
                        includeFile}, this.ActivityGetAttachmentsOperationCompleted, userState);
        }
        
        private void OnActivityGetAttachmentsOperationCompleted(object arg) {
            if ((this.ActivityGetAttachmentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityGetAttachmentsCompleted(this, new ActivityGetAttachmentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityGetNotes", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityGetNotesResult ActivityGetNotes(ApiCredentials credentials, System.Guid activityId) {
            object[] results = this.Invoke("ActivityGetNotes", new object[] {
                        credentials,
                        activityId});
            return ((ActivityGetNotesResult)(results[0]));
        }
        
        /// <remarks/>
        public void ActivityGetNotesAsync(ApiCredentials credentials, System.Guid activityId) {
            this.ActivityGetNotesAsync(credentials, activityId, null);
        }
        
        /// <remarks/>
        public void ActivityGetNotesAsync(ApiCredentials credentials, System.Guid activityId, object userState) {
            if ((this.ActivityGetNotesOperationCompleted == null)) {
                this.ActivityGetNotesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityGetNotesOperationCompleted);
            }
            this.InvokeAsync("ActivityGetNotes", new object[] {
                        credentials,
                        activityId}, this.ActivityGetNotesOperationCompleted, userState);
        }
        
        private void OnActivityGetNotesOperationCompleted(object arg) {
            if ((this.ActivityGetNotesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityGetNotesCompleted(this, new ActivityGetNotesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetAll", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetAllResult RelationGetAll(ApiCredentials credentials, int pageNumber, int pageSize, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("RelationGetAll", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        includeFields,
                        includeCounters});
            return ((RelationGetAllResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationGetAllAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.RelationGetAllAsync(credentials, pageNumber, pageSize, includeFields, includeCounters, null);
        }
        
        /// <remarks/>
        public void RelationGetAllAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.RelationGetAllOperationCompleted == null)) {
                this.RelationGetAllOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetAllOperationCompleted);
            }
            this.InvokeAsync("RelationGetAll", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        includeFields,
                        includeCounters}, this.RelationGetAllOperationCompleted, userState);
        }
        
        private void OnRelationGetAllOperationCompleted(object arg) {
            if ((this.RelationGetAllCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetAllCompleted(this, new RelationGetAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetModified", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetModifiedResult RelationGetModified(ApiCredentials credentials, int pageNumber, int pageSize, System.DateTime from, System.DateTime to, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("RelationGetModified", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        from,
                        to,
                        includeFields,
                        includeCounters});
            return ((RelationGetModifiedResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationGetModifiedAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.RelationGetModifiedAsync(credentials, pageNumber, pageSize, from, to, includeFields, includeCounters, null);
        }
        
        /// <remarks/>
        public void RelationGetModifiedAsync(ApiCredentials credentials, int pageNumber, int pageSize, System.DateTime from, System.DateTime to, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.RelationGetModifiedOperationCompleted == null)) {
                this.RelationGetModifiedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetModifiedOperationCompleted);
            }
            this.InvokeAsync("RelationGetModified", new object[] {
                        credentials,
                        pageNumber,
                        pageSize,
                        from,
                        to,
                        includeFields,
                        includeCounters}, this.RelationGetModifiedOperationCompleted, userState);
        }
        
        private void OnRelationGetModifiedOperationCompleted(object arg) {
            if ((this.RelationGetModifiedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetModifiedCompleted(this, new RelationGetModifiedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGet", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetResult RelationGet(ApiCredentials credentials, System.Guid relationId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeFields, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<bool> includeCounters) {
            object[] results = this.Invoke("RelationGet", new object[] {
                        credentials,
                        relationId,
                        includeFields,
                        includeCounters});
            return ((RelationGetResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationGetAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters) {
            this.RelationGetAsync(credentials, relationId, includeFields, includeCounters, null);
        }
        
        /// <remarks/>
        public void RelationGetAsync(ApiCredentials credentials, System.Guid relationId, System.Nullable<bool> includeFields, System.Nullable<bool> includeCounters, object userState) {
            if ((this.RelationGetOperationCompleted == null)) {
                this.RelationGetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetOperationCompleted);
            }
            this.InvokeAsync("RelationGet", new object[] {
                        credentials,
                        relationId,
                        includeFields,
                        includeCounters}, this.RelationGetOperationCompleted, userState);
        }
        
        private void OnRelationGetOperationCompleted(object arg) {
            if ((this.RelationGetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetCompleted(this, new RelationGetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetImage", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetImageResult RelationGetImage(ApiCredentials credentials, System.Guid relationId) {
            object[] results = this.Invoke("RelationGetImage", new object[] {
                        credentials,
                        relationId});
            return ((RelationGetImageResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationGetImageAsync(ApiCredentials credentials, System.Guid relationId) {
            this.RelationGetImageAsync(credentials, relationId, null);
        }
        
        /// <remarks/>
        public void RelationGetImageAsync(ApiCredentials credentials, System.Guid relationId, object userState) {
            if ((this.RelationGetImageOperationCompleted == null)) {
                this.RelationGetImageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetImageOperationCompleted);
            }
            this.InvokeAsync("RelationGetImage", new object[] {
                        credentials,
                        relationId}, this.RelationGetImageOperationCompleted, userState);
        }
        
        private void OnRelationGetImageOperationCompleted(object arg) {
            if ((this.RelationGetImageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetImageCompleted(this, new RelationGetImageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationGetTelephoneNumbers", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationGetTelephoneNumbersResult RelationGetTelephoneNumbers(ApiCredentials credentials, System.Guid relationId) {
            object[] results = this.Invoke("RelationGetTelephoneNumbers", new object[] {
                        credentials,
                        relationId});
            return ((RelationGetTelephoneNumbersResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationGetTelephoneNumbersAsync(ApiCredentials credentials, System.Guid relationId) {
            this.RelationGetTelephoneNumbersAsync(credentials, relationId, null);
        }
        
        /// <remarks/>
        public void RelationGetTelephoneNumbersAsync(ApiCredentials credentials, System.Guid relationId, object userState) {
            if ((this.RelationGetTelephoneNumbersOperationCompleted == null)) {
                this.RelationGetTelephoneNumbersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationGetTelephoneNumbersOperationCompleted);
            }
            this.InvokeAsync("RelationGetTelephoneNumbers", new object[] {
                        credentials,
                        relationId}, this.RelationGetTelephoneNumbersOperationCompleted, userState);
        }
        
        private void OnRelationGetTelephoneNumbersOperationCompleted(object arg) {
            if ((this.RelationGetTelephoneNumbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationGetTelephoneNumbersCompleted(this, new RelationGetTelephoneNumbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationSearchByNameAndGetTelephoneNumbers", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationSearchByNameAndGetPhoneNumbersResult RelationSearchByNameAndGetTelephoneNumbers(ApiCredentials credentials, string nameSearchText) {
            object[] results = this.Invoke("RelationSearchByNameAndGetTelephoneNumbers", new object[] {
                        credentials,
                        nameSearchText});
            return ((RelationSearchByNameAndGetPhoneNumbersResult)(results[0]));
        }
        
        /// <remarks/>
        public void RelationSearchByNameAndGetTelephoneNumbersAsync(ApiCredentials credentials, string nameSearchText) {
            this.RelationSearchByNameAndGetTelephoneNumbersAsync(credentials, nameSearchText, null);
        }
        
        /// <remarks/>
        public void RelationSearchByNameAndGetTelephoneNumbersAsync(ApiCredentials credentials, string nameSearchText, object userState) {
            if ((this.RelationSearchByNameAndGetTelephoneNumbersOperationCompleted == null)) {
                this.RelationSearchByNameAndGetTelephoneNumbersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationSearchByNameAndGetTelephoneNumbersOperationCompleted);
            }
            this.InvokeAsync("RelationSearchByNameAndGetTelephoneNumbers", new object[] {
                        credentials,
                        nameSearchText}, this.RelationSearchByNameAndGetTelephoneNumbersOperationCompleted, userState);
        }
        
        private void OnRelationSearchByNameAndGetTelephoneNumbersOperationCompleted(object arg) {
            if ((this.RelationSearchByNameAndGetTelephoneNumbersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationSearchByNameAndGetTelephoneNumbersCompleted(this, new RelationSearchByNameAndGetTelephoneNumbersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
