namespace Addins.PerfectViewService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PerfectViewSoap", Namespace="https://Api.perfectview.nl")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PvApiResultOfObject))]
    public partial class PerfectView : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public event RelationshipUpdateCompletedEventHandler RelationshipUpdateCompleted;

        public event RelationshipAddMarkCompletedEventHandler RelationshipAddMarkCompleted;

        public event RelationshipRemoveMarkCompletedEventHandler RelationshipRemoveMarkCompleted;

        public event ProductGroupCreateCompletedEventHandler ProductGroupCreateCompleted;

        public event ProductGroupUpdateCompletedEventHandler ProductGroupUpdateCompleted;

        public event ProductCreateCompletedEventHandler ProductCreateCompleted;

        public event ProductUpdateCompletedEventHandler ProductUpdateCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/MobileHasAccess", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileHasAccessResult MobileHasAccess(ApiCredentials credentials) {
            object[] results = this.Invoke("MobileHasAccess", new object[] {
                        credentials});
            return ((MobileHasAccessResult)(results[0]));
        }
        
        public void MobileHasAccessAsync(ApiCredentials credentials) {
            this.MobileHasAccessAsync(credentials, null);
        }
        
        public void MobileHasAccessAsync(ApiCredentials credentials, object userState) {
            if ((this.MobileHasAccessOperationCompleted == null)) {
                this.MobileHasAccessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMobileHasAccessOperationCompleted);
            }
            this.InvokeAsync("MobileHasAccess", new object[] {
                        credentials}, this.MobileHasAccessOperationCompleted, userState);
        }
        
        private void OnMobileHasAccessOperationCompleted(object arg) {
            if ((this.MobileHasAccessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MobileHasAccessCompleted(this, new MobileHasAccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/MobileShouldUpdateApp", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileShouldUpdateAppResult MobileShouldUpdateApp(ApiCredentials credentials, string os, string version) {
            object[] results = this.Invoke("MobileShouldUpdateApp", new object[] {
                        credentials,
                        os,
                        version});
            return ((MobileShouldUpdateAppResult)(results[0]));
        }
        
        public void MobileShouldUpdateAppAsync(ApiCredentials credentials, string os, string version) {
            this.MobileShouldUpdateAppAsync(credentials, os, version, null);
        }
        
        public void MobileShouldUpdateAppAsync(ApiCredentials credentials, string os, string version, object userState) {
            if ((this.MobileShouldUpdateAppOperationCompleted == null)) {
                this.MobileShouldUpdateAppOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMobileShouldUpdateAppOperationCompleted);
            }
            this.InvokeAsync("MobileShouldUpdateApp", new object[] {
                        credentials,
                        os,
                        version}, this.MobileShouldUpdateAppOperationCompleted, userState);
        }
        
        private void OnMobileShouldUpdateAppOperationCompleted(object arg) {
            if ((this.MobileShouldUpdateAppCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MobileShouldUpdateAppCompleted(this, new MobileShouldUpdateAppCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/MobileStoreDeviceId", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileStoreDeviceIdResult MobileStoreDeviceId(ApiCredentials credentials, int deviceOs, string deviceId) {
            object[] results = this.Invoke("MobileStoreDeviceId", new object[] {
                        credentials,
                        deviceOs,
                        deviceId});
            return ((MobileStoreDeviceIdResult)(results[0]));
        }
        
        public void MobileStoreDeviceIdAsync(ApiCredentials credentials, int deviceOs, string deviceId) {
            this.MobileStoreDeviceIdAsync(credentials, deviceOs, deviceId, null);
        }
        
        public void MobileStoreDeviceIdAsync(ApiCredentials credentials, int deviceOs, string deviceId, object userState) {
            if ((this.MobileStoreDeviceIdOperationCompleted == null)) {
                this.MobileStoreDeviceIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMobileStoreDeviceIdOperationCompleted);
            }
            this.InvokeAsync("MobileStoreDeviceId", new object[] {
                        credentials,
                        deviceOs,
                        deviceId}, this.MobileStoreDeviceIdOperationCompleted, userState);
        }
        
        private void OnMobileStoreDeviceIdOperationCompleted(object arg) {
            if ((this.MobileStoreDeviceIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MobileStoreDeviceIdCompleted(this, new MobileStoreDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/MobileGetTranslations", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileGetTranslationsResult MobileGetTranslations(System.Guid apiKey, MobileDeviceOsType deviceOs) {
            object[] results = this.Invoke("MobileGetTranslations", new object[] {
                        apiKey,
                        deviceOs});
            return ((MobileGetTranslationsResult)(results[0]));
        }
        
        public void MobileGetTranslationsAsync(System.Guid apiKey, MobileDeviceOsType deviceOs) {
            this.MobileGetTranslationsAsync(apiKey, deviceOs, null);
        }
        
        public void MobileGetTranslationsAsync(System.Guid apiKey, MobileDeviceOsType deviceOs, object userState) {
            if ((this.MobileGetTranslationsOperationCompleted == null)) {
                this.MobileGetTranslationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMobileGetTranslationsOperationCompleted);
            }
            this.InvokeAsync("MobileGetTranslations", new object[] {
                        apiKey,
                        deviceOs}, this.MobileGetTranslationsOperationCompleted, userState);
        }
        
        private void OnMobileGetTranslationsOperationCompleted(object arg) {
            if ((this.MobileGetTranslationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MobileGetTranslationsCompleted(this, new MobileGetTranslationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/MobileCreateAccount", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileCreateAccountResult MobileCreateAccount(System.Guid apiKey, CreateDatabaseData accountData) {
            object[] results = this.Invoke("MobileCreateAccount", new object[] {
                        apiKey,
                        accountData});
            return ((MobileCreateAccountResult)(results[0]));
        }
        
        public void MobileCreateAccountAsync(System.Guid apiKey, CreateDatabaseData accountData) {
            this.MobileCreateAccountAsync(apiKey, accountData, null);
        }
        
        public void MobileCreateAccountAsync(System.Guid apiKey, CreateDatabaseData accountData, object userState) {
            if ((this.MobileCreateAccountOperationCompleted == null)) {
                this.MobileCreateAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMobileCreateAccountOperationCompleted);
            }
            this.InvokeAsync("MobileCreateAccount", new object[] {
                        apiKey,
                        accountData}, this.MobileCreateAccountOperationCompleted, userState);
        }
        
        private void OnMobileCreateAccountOperationCompleted(object arg) {
            if ((this.MobileCreateAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MobileCreateAccountCompleted(this, new MobileCreateAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/MobileGetCreateAccountDatastore", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileGetCreateAccountDatastoreResult MobileGetCreateAccountDatastore(System.Guid apiKey, string cultureCode, CreateAccountDatastoreType datastoreType) {
            object[] results = this.Invoke("MobileGetCreateAccountDatastore", new object[] {
                        apiKey,
                        cultureCode,
                        datastoreType});
            return ((MobileGetCreateAccountDatastoreResult)(results[0]));
        }
        
        public void MobileGetCreateAccountDatastoreAsync(System.Guid apiKey, string cultureCode, CreateAccountDatastoreType datastoreType) {
            this.MobileGetCreateAccountDatastoreAsync(apiKey, cultureCode, datastoreType, null);
        }
        
        public void MobileGetCreateAccountDatastoreAsync(System.Guid apiKey, string cultureCode, CreateAccountDatastoreType datastoreType, object userState) {
            if ((this.MobileGetCreateAccountDatastoreOperationCompleted == null)) {
                this.MobileGetCreateAccountDatastoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMobileGetCreateAccountDatastoreOperationCompleted);
            }
            this.InvokeAsync("MobileGetCreateAccountDatastore", new object[] {
                        apiKey,
                        cultureCode,
                        datastoreType}, this.MobileGetCreateAccountDatastoreOperationCompleted, userState);
        }
        
        private void OnMobileGetCreateAccountDatastoreOperationCompleted(object arg) {
            if ((this.MobileGetCreateAccountDatastoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.MobileGetCreateAccountDatastoreCompleted(this, new MobileGetCreateAccountDatastoreCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UserGetNavigationItems", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserGetNavigationItemsResult UserGetNavigationItems(ApiCredentials credentials) {
            object[] results = this.Invoke("UserGetNavigationItems", new object[] {
                        credentials});
            return ((UserGetNavigationItemsResult)(results[0]));
        }
        
        public void UserGetNavigationItemsAsync(ApiCredentials credentials) {
            this.UserGetNavigationItemsAsync(credentials, null);
        }
        
        public void UserGetNavigationItemsAsync(ApiCredentials credentials, object userState) {
            if ((this.UserGetNavigationItemsOperationCompleted == null)) {
                this.UserGetNavigationItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUserGetNavigationItemsOperationCompleted);
            }
            this.InvokeAsync("UserGetNavigationItems", new object[] {
                        credentials}, this.UserGetNavigationItemsOperationCompleted, userState);
        }
        
        private void OnUserGetNavigationItemsOperationCompleted(object arg) {
            if ((this.UserGetNavigationItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UserGetNavigationItemsCompleted(this, new UserGetNavigationItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UserGetCreateMenuItems", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserGetCreateMenuItemsResult UserGetCreateMenuItems(ApiCredentials credentials) {
            object[] results = this.Invoke("UserGetCreateMenuItems", new object[] {
                        credentials});
            return ((UserGetCreateMenuItemsResult)(results[0]));
        }
        
        public void UserGetCreateMenuItemsAsync(ApiCredentials credentials) {
            this.UserGetCreateMenuItemsAsync(credentials, null);
        }
        
        public void UserGetCreateMenuItemsAsync(ApiCredentials credentials, object userState) {
            if ((this.UserGetCreateMenuItemsOperationCompleted == null)) {
                this.UserGetCreateMenuItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUserGetCreateMenuItemsOperationCompleted);
            }
            this.InvokeAsync("UserGetCreateMenuItems", new object[] {
                        credentials}, this.UserGetCreateMenuItemsOperationCompleted, userState);
        }
        
        private void OnUserGetCreateMenuItemsOperationCompleted(object arg) {
            if ((this.UserGetCreateMenuItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UserGetCreateMenuItemsCompleted(this, new UserGetCreateMenuItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/UserGetViewDefinitions", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserGetViewDefinitionsResult UserGetViewDefinitions(ApiCredentials credentials, ViewEntryPoint entryPoint, BaseEntityType baseEntityType, System.Guid entityId) {
            object[] results = this.Invoke("UserGetViewDefinitions", new object[] {
                        credentials,
                        entryPoint,
                        baseEntityType,
                        entityId});
            return ((UserGetViewDefinitionsResult)(results[0]));
        }
        
        public void UserGetViewDefinitionsAsync(ApiCredentials credentials, ViewEntryPoint entryPoint, BaseEntityType baseEntityType, System.Guid entityId) {
            this.UserGetViewDefinitionsAsync(credentials, entryPoint, baseEntityType, entityId, null);
        }
        
        public void UserGetViewDefinitionsAsync(ApiCredentials credentials, ViewEntryPoint entryPoint, BaseEntityType baseEntityType, System.Guid entityId, object userState) {
            if ((this.UserGetViewDefinitionsOperationCompleted == null)) {
                this.UserGetViewDefinitionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUserGetViewDefinitionsOperationCompleted);
            }
            this.InvokeAsync("UserGetViewDefinitions", new object[] {
                        credentials,
                        entryPoint,
                        baseEntityType,
                        entityId}, this.UserGetViewDefinitionsOperationCompleted, userState);
        }
        
        private void OnUserGetViewDefinitionsOperationCompleted(object arg) {
            if ((this.UserGetViewDefinitionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UserGetViewDefinitionsCompleted(this, new UserGetViewDefinitionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/RelationshipViewGetData", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RelationshipViewGetDataResult RelationshipViewGetData(ApiCredentials credentials, string viewSql, int pageNumber, int pageSize, string searchText, System.Guid[] fieldIds) {
            object[] results = this.Invoke("RelationshipViewGetData", new object[] {
                        credentials,
                        viewSql,
                        pageNumber,
                        pageSize,
                        searchText,
                        fieldIds});
            return ((RelationshipViewGetDataResult)(results[0]));
        }
        
        public void RelationshipViewGetDataAsync(ApiCredentials credentials, string viewSql, int pageNumber, int pageSize, string searchText, System.Guid[] fieldIds) {
            this.RelationshipViewGetDataAsync(credentials, viewSql, pageNumber, pageSize, searchText, fieldIds, null);
        }
        
        public void RelationshipViewGetDataAsync(ApiCredentials credentials, string viewSql, int pageNumber, int pageSize, string searchText, System.Guid[] fieldIds, object userState) {
            if ((this.RelationshipViewGetDataOperationCompleted == null)) {
                this.RelationshipViewGetDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRelationshipViewGetDataOperationCompleted);
            }
            this.InvokeAsync("RelationshipViewGetData", new object[] {
                        credentials,
                        viewSql,
                        pageNumber,
                        pageSize,
                        searchText,
                        fieldIds}, this.RelationshipViewGetDataOperationCompleted, userState);
        }
        
        private void OnRelationshipViewGetDataOperationCompleted(object arg) {
            if ((this.RelationshipViewGetDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RelationshipViewGetDataCompleted(this, new RelationshipViewGetDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ActivityViewGetData", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityViewGetDataResult ActivityViewGetData(ApiCredentials credentials, string viewSql, int pageNumber, int pageSize, string searchText, System.Guid[] fieldIds) {
            object[] results = this.Invoke("ActivityViewGetData", new object[] {
                        credentials,
                        viewSql,
                        pageNumber,
                        pageSize,
                        searchText,
                        fieldIds});
            return ((ActivityViewGetDataResult)(results[0]));
        }
        
        public void ActivityViewGetDataAsync(ApiCredentials credentials, string viewSql, int pageNumber, int pageSize, string searchText, System.Guid[] fieldIds) {
            this.ActivityViewGetDataAsync(credentials, viewSql, pageNumber, pageSize, searchText, fieldIds, null);
        }
        
        public void ActivityViewGetDataAsync(ApiCredentials credentials, string viewSql, int pageNumber, int pageSize, string searchText, System.Guid[] fieldIds, object userState) {
            if ((this.ActivityViewGetDataOperationCompleted == null)) {
                this.ActivityViewGetDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityViewGetDataOperationCompleted);
            }
            this.InvokeAsync("ActivityViewGetData", new object[] {
                        credentials,
                        viewSql,
                        pageNumber,
                        pageSize,
                        searchText,
                        fieldIds}, this.ActivityViewGetDataOperationCompleted, userState);
        }
        
        private void OnActivityViewGetDataOperationCompleted(object arg) {
            if ((this.ActivityViewGetDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityViewGetDataCompleted(this, new ActivityViewGetDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ApiGetVersion", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ApiGetVersionResult ApiGetVersion(ApiCredentials credentials) {
            object[] results = this.Invoke("ApiGetVersion", new object[] {
                        credentials});
            return ((ApiGetVersionResult)(results[0]));
        }
        
        public void ApiGetVersionAsync(ApiCredentials credentials) {
            this.ApiGetVersionAsync(credentials, null);
        }
        
        public void ApiGetVersionAsync(ApiCredentials credentials, object userState) {
            if ((this.ApiGetVersionOperationCompleted == null)) {
                this.ApiGetVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApiGetVersionOperationCompleted);
            }
            this.InvokeAsync("ApiGetVersion", new object[] {
                        credentials}, this.ApiGetVersionOperationCompleted, userState);
        }
        
        private void OnApiGetVersionOperationCompleted(object arg) {
            if ((this.ApiGetVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApiGetVersionCompleted(this, new ApiGetVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/ApiGetCalls", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ApiGetCallsResult ApiGetCalls(ApiCredentials credentials) {
            object[] results = this.Invoke("ApiGetCalls", new object[] {
                        credentials});
            return ((ApiGetCallsResult)(results[0]));
        }
        
        public void ApiGetCallsAsync(ApiCredentials credentials) {
            this.ApiGetCallsAsync(credentials, null);
        }
        
        public void ApiGetCallsAsync(ApiCredentials credentials, object userState) {
            if ((this.ApiGetCallsOperationCompleted == null)) {
                this.ApiGetCallsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApiGetCallsOperationCompleted);
            }
            this.InvokeAsync("ApiGetCalls", new object[] {
                        credentials}, this.ApiGetCallsOperationCompleted, userState);
        }
        
        private void OnApiGetCallsOperationCompleted(object arg) {
            if ((this.ApiGetCallsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApiGetCallsCompleted(this, new ApiGetCallsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://Api.perfectview.nl/DatabaseHasAccess", RequestNamespace="https://Api.perfectview.nl", ResponseNamespace="https://Api.perfectview.nl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DatabaseHasAccessResult DatabaseHasAccess(ApiCredentials credentials) {
            object[] results = this.Invoke("DatabaseHasAccess", new object[] {
                        credentials});
            return ((DatabaseHasAccessResult)(results[0]));
        }
        
        public void DatabaseHasAccessAsync(ApiCredentials credentials) {
            this.DatabaseHasAccessAsync(credentials, null);
        }
    }
}
