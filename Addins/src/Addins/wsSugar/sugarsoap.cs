#pragma warning disable 1591

namespace Addins.wsSugar {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1586.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="sugarsoapBinding", Namespace="http://www.sugarcrm.com/sugarcrm")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(user_detail))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(contact_detail))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(id_mod))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(entry_value))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(name_value))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(@field))]
    public class sugarsoap : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback is_user_adminOperationCompleted;
        
        private System.Threading.SendOrPostCallback loginOperationCompleted;
        
        private System.Threading.SendOrPostCallback is_loopbackOperationCompleted;
        
        private System.Threading.SendOrPostCallback seamless_loginOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_entry_listOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_entryOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_entriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_entryOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_entriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_note_attachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_note_attachmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback relate_note_to_moduleOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_related_notesOperationCompleted;
        
        private System.Threading.SendOrPostCallback logoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_module_fieldsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_available_modulesOperationCompleted;
        
        private System.Threading.SendOrPostCallback update_portal_userOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_user_idOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_user_team_idOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_server_timeOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_gmt_timeOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_sugar_flavorOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_server_versionOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_relationshipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_relationshipOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_relationshipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_document_revisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback search_by_moduleOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_mailmerge_documentOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_mailmerge_document2OperationCompleted;
        
        private System.Threading.SendOrPostCallback get_document_revisionOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_campaign_mergeOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_entries_countOperationCompleted;
        
        private System.Threading.SendOrPostCallback set_entries_detailsOperationCompleted;
        
        private System.Threading.SendOrPostCallback sync_get_modified_relationshipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_modified_entriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_attendee_listOperationCompleted;
        
        private System.Threading.SendOrPostCallback create_sessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback end_sessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback contact_by_emailOperationCompleted;
        
        private System.Threading.SendOrPostCallback get_contact_relationshipsOperationCompleted;
        
        private System.Threading.SendOrPostCallback user_listOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchOperationCompleted;
        
        private System.Threading.SendOrPostCallback track_emailOperationCompleted;
        
        private System.Threading.SendOrPostCallback create_contactOperationCompleted;
        
        private System.Threading.SendOrPostCallback create_leadOperationCompleted;
        
        private System.Threading.SendOrPostCallback create_accountOperationCompleted;
        
        private System.Threading.SendOrPostCallback create_opportunityOperationCompleted;
        
        private System.Threading.SendOrPostCallback create_caseOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public sugarsoap() {
            this.Url = "http://127.0.0.1:80/sugarcrm/soap.php";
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
        
        public event is_user_adminCompletedEventHandler is_user_adminCompleted;
        
        public event loginCompletedEventHandler loginCompleted;
        
        public event is_loopbackCompletedEventHandler is_loopbackCompleted;
        
        public event seamless_loginCompletedEventHandler seamless_loginCompleted;
        
        public event get_entry_listCompletedEventHandler get_entry_listCompleted;
        
        public event get_entryCompletedEventHandler get_entryCompleted;
        
        public event get_entriesCompletedEventHandler get_entriesCompleted;
        
        public event set_entryCompletedEventHandler set_entryCompleted;
        
        public event set_entriesCompletedEventHandler set_entriesCompleted;
        
        public event set_note_attachmentCompletedEventHandler set_note_attachmentCompleted;
        
        public event get_note_attachmentCompletedEventHandler get_note_attachmentCompleted;
        
        public event relate_note_to_moduleCompletedEventHandler relate_note_to_moduleCompleted;
        
        public event get_related_notesCompletedEventHandler get_related_notesCompleted;
        
        public event logoutCompletedEventHandler logoutCompleted;
        
        public event get_module_fieldsCompletedEventHandler get_module_fieldsCompleted;
        
        public event get_available_modulesCompletedEventHandler get_available_modulesCompleted;
        
        public event update_portal_userCompletedEventHandler update_portal_userCompleted;
        
        public event get_user_idCompletedEventHandler get_user_idCompleted;
        
        public event get_user_team_idCompletedEventHandler get_user_team_idCompleted;
        
        public event get_server_timeCompletedEventHandler get_server_timeCompleted;
        
        public event get_gmt_timeCompletedEventHandler get_gmt_timeCompleted;
        
        public event get_sugar_flavorCompletedEventHandler get_sugar_flavorCompleted;
        
        public event get_server_versionCompletedEventHandler get_server_versionCompleted;
        
        public event get_relationshipsCompletedEventHandler get_relationshipsCompleted;
        
        public event set_relationshipCompletedEventHandler set_relationshipCompleted;
        
        public event set_relationshipsCompletedEventHandler set_relationshipsCompleted;
        
        public event set_document_revisionCompletedEventHandler set_document_revisionCompleted;
        
        public event search_by_moduleCompletedEventHandler search_by_moduleCompleted;
        
        public event get_mailmerge_documentCompletedEventHandler get_mailmerge_documentCompleted;
        
        public event get_mailmerge_document2CompletedEventHandler get_mailmerge_document2Completed;
        
        public event get_document_revisionCompletedEventHandler get_document_revisionCompleted;
        
        public event set_campaign_mergeCompletedEventHandler set_campaign_mergeCompleted;
        
        public event get_entries_countCompletedEventHandler get_entries_countCompleted;
        
        public event set_entries_detailsCompletedEventHandler set_entries_detailsCompleted;
        
        public event sync_get_modified_relationshipsCompletedEventHandler sync_get_modified_relationshipsCompleted;
        
        public event get_modified_entriesCompletedEventHandler get_modified_entriesCompleted;
        
        public event get_attendee_listCompletedEventHandler get_attendee_listCompleted;
        
        public event create_sessionCompletedEventHandler create_sessionCompleted;
        
        public event end_sessionCompletedEventHandler end_sessionCompleted;
        
        public event contact_by_emailCompletedEventHandler contact_by_emailCompleted;
        
        public event get_contact_relationshipsCompletedEventHandler get_contact_relationshipsCompleted;
        
        public event user_listCompletedEventHandler user_listCompleted;
        
        public event searchCompletedEventHandler searchCompleted;
        
        public event track_emailCompletedEventHandler track_emailCompleted;
        
        public event create_contactCompletedEventHandler create_contactCompleted;
        
        public event create_leadCompletedEventHandler create_leadCompleted;
        
        public event create_accountCompletedEventHandler create_accountCompleted;
        
        public event create_opportunityCompletedEventHandler create_opportunityCompleted;
        
        public event create_caseCompletedEventHandler create_caseCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/is_user_admin", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int is_user_admin(string session) {
            object[] results = this.Invoke("is_user_admin", new object[] {
                        session});
            return ((int)(results[0]));
        }
        
        public void is_user_adminAsync(string session) {
            this.is_user_adminAsync(session, null);
        }
        
        public void is_user_adminAsync(string session, object userState) {
            if ((this.is_user_adminOperationCompleted == null)) {
                this.is_user_adminOperationCompleted = new System.Threading.SendOrPostCallback(this.Onis_user_adminOperationCompleted);
            }
            this.InvokeAsync("is_user_admin", new object[] {
                        session}, this.is_user_adminOperationCompleted, userState);
        }
        
        private void Onis_user_adminOperationCompleted(object arg) {
            if ((this.is_user_adminCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.is_user_adminCompleted(this, new is_user_adminCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/login", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public set_entry_result login(user_auth user_auth, string application_name) {
            object[] results = this.Invoke("login", new object[] {
                        user_auth,
                        application_name});
            return ((set_entry_result)(results[0]));
        }
        
        public void loginAsync(user_auth user_auth, string application_name) {
            this.loginAsync(user_auth, application_name, null);
        }
        
        public void loginAsync(user_auth user_auth, string application_name, object userState) {
            if ((this.loginOperationCompleted == null)) {
                this.loginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnloginOperationCompleted);
            }
            this.InvokeAsync("login", new object[] {
                        user_auth,
                        application_name}, this.loginOperationCompleted, userState);
        }
        
        private void OnloginOperationCompleted(object arg) {
            if ((this.loginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loginCompleted(this, new loginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/is_loopback", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int is_loopback() {
            object[] results = this.Invoke("is_loopback", new object[0]);
            return ((int)(results[0]));
        }
        
        public void is_loopbackAsync() {
            this.is_loopbackAsync(null);
        }
        
        public void is_loopbackAsync(object userState) {
            if ((this.is_loopbackOperationCompleted == null)) {
                this.is_loopbackOperationCompleted = new System.Threading.SendOrPostCallback(this.Onis_loopbackOperationCompleted);
            }
            this.InvokeAsync("is_loopback", new object[0], this.is_loopbackOperationCompleted, userState);
        }
        
        private void Onis_loopbackOperationCompleted(object arg) {
            if ((this.is_loopbackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.is_loopbackCompleted(this, new is_loopbackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/seamless_login", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int seamless_login(string session) {
            object[] results = this.Invoke("seamless_login", new object[] {
                        session});
            return ((int)(results[0]));
        }
        
        public void seamless_loginAsync(string session) {
            this.seamless_loginAsync(session, null);
        }
        
        public void seamless_loginAsync(string session, object userState) {
            if ((this.seamless_loginOperationCompleted == null)) {
                this.seamless_loginOperationCompleted = new System.Threading.SendOrPostCallback(this.Onseamless_loginOperationCompleted);
            }
            this.InvokeAsync("seamless_login", new object[] {
                        session}, this.seamless_loginOperationCompleted, userState);
        }
        
        private void Onseamless_loginOperationCompleted(object arg) {
            if ((this.seamless_loginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.seamless_loginCompleted(this, new seamless_loginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_entry_list", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_entry_list_result get_entry_list(string session, string module_name, string query, string order_by, int offset, string[] select_fields, int max_results, int deleted) {
            object[] results = this.Invoke("get_entry_list", new object[] {
                        session,
                        module_name,
                        query,
                        order_by,
                        offset,
                        select_fields,
                        max_results,
                        deleted});
            return ((get_entry_list_result)(results[0]));
        }
        
        public void get_entry_listAsync(string session, string module_name, string query, string order_by, int offset, string[] select_fields, int max_results, int deleted) {
            this.get_entry_listAsync(session, module_name, query, order_by, offset, select_fields, max_results, deleted, null);
        }
        
        public void get_entry_listAsync(string session, string module_name, string query, string order_by, int offset, string[] select_fields, int max_results, int deleted, object userState) {
            if ((this.get_entry_listOperationCompleted == null)) {
                this.get_entry_listOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_entry_listOperationCompleted);
            }
            this.InvokeAsync("get_entry_list", new object[] {
                        session,
                        module_name,
                        query,
                        order_by,
                        offset,
                        select_fields,
                        max_results,
                        deleted}, this.get_entry_listOperationCompleted, userState);
        }
        
        private void Onget_entry_listOperationCompleted(object arg) {
            if ((this.get_entry_listCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_entry_listCompleted(this, new get_entry_listCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_entry", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_entry_result get_entry(string session, string module_name, string id, string[] select_fields) {
            object[] results = this.Invoke("get_entry", new object[] {
                        session,
                        module_name,
                        id,
                        select_fields});
            return ((get_entry_result)(results[0]));
        }
        
        public void get_entryAsync(string session, string module_name, string id, string[] select_fields) {
            this.get_entryAsync(session, module_name, id, select_fields, null);
        }
        
        public void get_entryAsync(string session, string module_name, string id, string[] select_fields, object userState) {
            if ((this.get_entryOperationCompleted == null)) {
                this.get_entryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_entryOperationCompleted);
            }
            this.InvokeAsync("get_entry", new object[] {
                        session,
                        module_name,
                        id,
                        select_fields}, this.get_entryOperationCompleted, userState);
        }
        
        private void Onget_entryOperationCompleted(object arg) {
            if ((this.get_entryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_entryCompleted(this, new get_entryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_entries", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_entry_result get_entries(string session, string module_name, string[] ids, string[] select_fields) {
            object[] results = this.Invoke("get_entries", new object[] {
                        session,
                        module_name,
                        ids,
                        select_fields});
            return ((get_entry_result)(results[0]));
        }
        
        public void get_entriesAsync(string session, string module_name, string[] ids, string[] select_fields) {
            this.get_entriesAsync(session, module_name, ids, select_fields, null);
        }
        
        public void get_entriesAsync(string session, string module_name, string[] ids, string[] select_fields, object userState) {
            if ((this.get_entriesOperationCompleted == null)) {
                this.get_entriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_entriesOperationCompleted);
            }
            this.InvokeAsync("get_entries", new object[] {
                        session,
                        module_name,
                        ids,
                        select_fields}, this.get_entriesOperationCompleted, userState);
        }
        
        private void Onget_entriesOperationCompleted(object arg) {
            if ((this.get_entriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_entriesCompleted(this, new get_entriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_entry", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public set_entry_result set_entry(string session, string module_name, name_value[] name_value_list) {
            object[] results = this.Invoke("set_entry", new object[] {
                        session,
                        module_name,
                        name_value_list});
            return ((set_entry_result)(results[0]));
        }
        
        public void set_entryAsync(string session, string module_name, name_value[] name_value_list) {
            this.set_entryAsync(session, module_name, name_value_list, null);
        }
        
        public void set_entryAsync(string session, string module_name, name_value[] name_value_list, object userState) {
            if ((this.set_entryOperationCompleted == null)) {
                this.set_entryOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_entryOperationCompleted);
            }
            this.InvokeAsync("set_entry", new object[] {
                        session,
                        module_name,
                        name_value_list}, this.set_entryOperationCompleted, userState);
        }
        
        private void Onset_entryOperationCompleted(object arg) {
            if ((this.set_entryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_entryCompleted(this, new set_entryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_entries", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public set_entries_result set_entries(string session, string module_name, name_value[][] name_value_lists) {
            object[] results = this.Invoke("set_entries", new object[] {
                        session,
                        module_name,
                        name_value_lists});
            return ((set_entries_result)(results[0]));
        }
        
        public void set_entriesAsync(string session, string module_name, name_value[][] name_value_lists) {
            this.set_entriesAsync(session, module_name, name_value_lists, null);
        }
        
        public void set_entriesAsync(string session, string module_name, name_value[][] name_value_lists, object userState) {
            if ((this.set_entriesOperationCompleted == null)) {
                this.set_entriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_entriesOperationCompleted);
            }
            this.InvokeAsync("set_entries", new object[] {
                        session,
                        module_name,
                        name_value_lists}, this.set_entriesOperationCompleted, userState);
        }
        
        private void Onset_entriesOperationCompleted(object arg) {
            if ((this.set_entriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_entriesCompleted(this, new set_entriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_note_attachment", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public set_entry_result set_note_attachment(string session, note_attachment note) {
            object[] results = this.Invoke("set_note_attachment", new object[] {
                        session,
                        note});
            return ((set_entry_result)(results[0]));
        }
        
        public void set_note_attachmentAsync(string session, note_attachment note) {
            this.set_note_attachmentAsync(session, note, null);
        }
        
        public void set_note_attachmentAsync(string session, note_attachment note, object userState) {
            if ((this.set_note_attachmentOperationCompleted == null)) {
                this.set_note_attachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_note_attachmentOperationCompleted);
            }
            this.InvokeAsync("set_note_attachment", new object[] {
                        session,
                        note}, this.set_note_attachmentOperationCompleted, userState);
        }
        
        private void Onset_note_attachmentOperationCompleted(object arg) {
            if ((this.set_note_attachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_note_attachmentCompleted(this, new set_note_attachmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_note_attachment", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public return_note_attachment get_note_attachment(string session, string id) {
            object[] results = this.Invoke("get_note_attachment", new object[] {
                        session,
                        id});
            return ((return_note_attachment)(results[0]));
        }
        
        public void get_note_attachmentAsync(string session, string id) {
            this.get_note_attachmentAsync(session, id, null);
        }
        
        public void get_note_attachmentAsync(string session, string id, object userState) {
            if ((this.get_note_attachmentOperationCompleted == null)) {
                this.get_note_attachmentOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_note_attachmentOperationCompleted);
            }
            this.InvokeAsync("get_note_attachment", new object[] {
                        session,
                        id}, this.get_note_attachmentOperationCompleted, userState);
        }
        
        private void Onget_note_attachmentOperationCompleted(object arg) {
            if ((this.get_note_attachmentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_note_attachmentCompleted(this, new get_note_attachmentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/relate_note_to_module", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public error_value relate_note_to_module(string session, string note_id, string module_name, string module_id) {
            object[] results = this.Invoke("relate_note_to_module", new object[] {
                        session,
                        note_id,
                        module_name,
                        module_id});
            return ((error_value)(results[0]));
        }
        
        public void relate_note_to_moduleAsync(string session, string note_id, string module_name, string module_id) {
            this.relate_note_to_moduleAsync(session, note_id, module_name, module_id, null);
        }
        
        public void relate_note_to_moduleAsync(string session, string note_id, string module_name, string module_id, object userState) {
            if ((this.relate_note_to_moduleOperationCompleted == null)) {
                this.relate_note_to_moduleOperationCompleted = new System.Threading.SendOrPostCallback(this.Onrelate_note_to_moduleOperationCompleted);
            }
            this.InvokeAsync("relate_note_to_module", new object[] {
                        session,
                        note_id,
                        module_name,
                        module_id}, this.relate_note_to_moduleOperationCompleted, userState);
        }
        
        private void Onrelate_note_to_moduleOperationCompleted(object arg) {
            if ((this.relate_note_to_moduleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.relate_note_to_moduleCompleted(this, new relate_note_to_moduleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_related_notes", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_entry_result get_related_notes(string session, string module_name, string module_id, string[] select_fields) {
            object[] results = this.Invoke("get_related_notes", new object[] {
                        session,
                        module_name,
                        module_id,
                        select_fields});
            return ((get_entry_result)(results[0]));
        }
        
        public void get_related_notesAsync(string session, string module_name, string module_id, string[] select_fields) {
            this.get_related_notesAsync(session, module_name, module_id, select_fields, null);
        }
        
        public void get_related_notesAsync(string session, string module_name, string module_id, string[] select_fields, object userState) {
            if ((this.get_related_notesOperationCompleted == null)) {
                this.get_related_notesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_related_notesOperationCompleted);
            }
            this.InvokeAsync("get_related_notes", new object[] {
                        session,
                        module_name,
                        module_id,
                        select_fields}, this.get_related_notesOperationCompleted, userState);
        }
        
        private void Onget_related_notesOperationCompleted(object arg) {
            if ((this.get_related_notesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_related_notesCompleted(this, new get_related_notesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/logout", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public error_value logout(string session) {
            object[] results = this.Invoke("logout", new object[] {
                        session});
            return ((error_value)(results[0]));
        }
        
        public void logoutAsync(string session) {
            this.logoutAsync(session, null);
        }
        
        public void logoutAsync(string session, object userState) {
            if ((this.logoutOperationCompleted == null)) {
                this.logoutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlogoutOperationCompleted);
            }
            this.InvokeAsync("logout", new object[] {
                        session}, this.logoutOperationCompleted, userState);
        }
        
        private void OnlogoutOperationCompleted(object arg) {
            if ((this.logoutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.logoutCompleted(this, new logoutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_module_fields", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public module_fields get_module_fields(string session, string module_name) {
            object[] results = this.Invoke("get_module_fields", new object[] {
                        session,
                        module_name});
            return ((module_fields)(results[0]));
        }
        
        public void get_module_fieldsAsync(string session, string module_name) {
            this.get_module_fieldsAsync(session, module_name, null);
        }
        
        public void get_module_fieldsAsync(string session, string module_name, object userState) {
            if ((this.get_module_fieldsOperationCompleted == null)) {
                this.get_module_fieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_module_fieldsOperationCompleted);
            }
            this.InvokeAsync("get_module_fields", new object[] {
                        session,
                        module_name}, this.get_module_fieldsOperationCompleted, userState);
        }
        
        private void Onget_module_fieldsOperationCompleted(object arg) {
            if ((this.get_module_fieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_module_fieldsCompleted(this, new get_module_fieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_available_modules", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public module_list get_available_modules(string session) {
            object[] results = this.Invoke("get_available_modules", new object[] {
                        session});
            return ((module_list)(results[0]));
        }
        
        public void get_available_modulesAsync(string session) {
            this.get_available_modulesAsync(session, null);
        }
        
        public void get_available_modulesAsync(string session, object userState) {
            if ((this.get_available_modulesOperationCompleted == null)) {
                this.get_available_modulesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_available_modulesOperationCompleted);
            }
            this.InvokeAsync("get_available_modules", new object[] {
                        session}, this.get_available_modulesOperationCompleted, userState);
        }
        
        private void Onget_available_modulesOperationCompleted(object arg) {
            if ((this.get_available_modulesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_available_modulesCompleted(this, new get_available_modulesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/update_portal_user", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public error_value update_portal_user(string session, string portal_name, name_value[] name_value_list) {
            object[] results = this.Invoke("update_portal_user", new object[] {
                        session,
                        portal_name,
                        name_value_list});
            return ((error_value)(results[0]));
        }
        
        public void update_portal_userAsync(string session, string portal_name, name_value[] name_value_list) {
            this.update_portal_userAsync(session, portal_name, name_value_list, null);
        }
        
        public void update_portal_userAsync(string session, string portal_name, name_value[] name_value_list, object userState) {
            if ((this.update_portal_userOperationCompleted == null)) {
                this.update_portal_userOperationCompleted = new System.Threading.SendOrPostCallback(this.Onupdate_portal_userOperationCompleted);
            }
            this.InvokeAsync("update_portal_user", new object[] {
                        session,
                        portal_name,
                        name_value_list}, this.update_portal_userOperationCompleted, userState);
        }
        
        private void Onupdate_portal_userOperationCompleted(object arg) {
            if ((this.update_portal_userCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.update_portal_userCompleted(this, new update_portal_userCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_user_id", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string get_user_id(string session) {
            object[] results = this.Invoke("get_user_id", new object[] {
                        session});
            return ((string)(results[0]));
        }
        
        public void get_user_idAsync(string session) {
            this.get_user_idAsync(session, null);
        }
        
        public void get_user_idAsync(string session, object userState) {
            if ((this.get_user_idOperationCompleted == null)) {
                this.get_user_idOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_user_idOperationCompleted);
            }
            this.InvokeAsync("get_user_id", new object[] {
                        session}, this.get_user_idOperationCompleted, userState);
        }
        
        private void Onget_user_idOperationCompleted(object arg) {
            if ((this.get_user_idCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_user_idCompleted(this, new get_user_idCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_user_team_id", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string get_user_team_id(string session) {
            object[] results = this.Invoke("get_user_team_id", new object[] {
                        session});
            return ((string)(results[0]));
        }
        
        public void get_user_team_idAsync(string session) {
            this.get_user_team_idAsync(session, null);
        }
        
        public void get_user_team_idAsync(string session, object userState) {
            if ((this.get_user_team_idOperationCompleted == null)) {
                this.get_user_team_idOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_user_team_idOperationCompleted);
            }
            this.InvokeAsync("get_user_team_id", new object[] {
                        session}, this.get_user_team_idOperationCompleted, userState);
        }
        
        private void Onget_user_team_idOperationCompleted(object arg) {
            if ((this.get_user_team_idCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_user_team_idCompleted(this, new get_user_team_idCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_server_time", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string get_server_time() {
            object[] results = this.Invoke("get_server_time", new object[0]);
            return ((string)(results[0]));
        }
        
        public void get_server_timeAsync() {
            this.get_server_timeAsync(null);
        }
        
        public void get_server_timeAsync(object userState) {
            if ((this.get_server_timeOperationCompleted == null)) {
                this.get_server_timeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_server_timeOperationCompleted);
            }
            this.InvokeAsync("get_server_time", new object[0], this.get_server_timeOperationCompleted, userState);
        }
        
        private void Onget_server_timeOperationCompleted(object arg) {
            if ((this.get_server_timeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_server_timeCompleted(this, new get_server_timeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_gmt_time", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string get_gmt_time() {
            object[] results = this.Invoke("get_gmt_time", new object[0]);
            return ((string)(results[0]));
        }
        
        public void get_gmt_timeAsync() {
            this.get_gmt_timeAsync(null);
        }
        
        public void get_gmt_timeAsync(object userState) {
            if ((this.get_gmt_timeOperationCompleted == null)) {
                this.get_gmt_timeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_gmt_timeOperationCompleted);
            }
            this.InvokeAsync("get_gmt_time", new object[0], this.get_gmt_timeOperationCompleted, userState);
        }
        
        private void Onget_gmt_timeOperationCompleted(object arg) {
            if ((this.get_gmt_timeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_gmt_timeCompleted(this, new get_gmt_timeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_sugar_flavor", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string get_sugar_flavor() {
            object[] results = this.Invoke("get_sugar_flavor", new object[0]);
            return ((string)(results[0]));
        }
        
        public void get_sugar_flavorAsync() {
            this.get_sugar_flavorAsync(null);
        }
        
        public void get_sugar_flavorAsync(object userState) {
            if ((this.get_sugar_flavorOperationCompleted == null)) {
                this.get_sugar_flavorOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_sugar_flavorOperationCompleted);
            }
            this.InvokeAsync("get_sugar_flavor", new object[0], this.get_sugar_flavorOperationCompleted, userState);
        }
        
        private void Onget_sugar_flavorOperationCompleted(object arg) {
            if ((this.get_sugar_flavorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_sugar_flavorCompleted(this, new get_sugar_flavorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_server_version", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string get_server_version() {
            object[] results = this.Invoke("get_server_version", new object[0]);
            return ((string)(results[0]));
        }
        
        public void get_server_versionAsync() {
            this.get_server_versionAsync(null);
        }
        
        public void get_server_versionAsync(object userState) {
            if ((this.get_server_versionOperationCompleted == null)) {
                this.get_server_versionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_server_versionOperationCompleted);
            }
            this.InvokeAsync("get_server_version", new object[0], this.get_server_versionOperationCompleted, userState);
        }
        
        private void Onget_server_versionOperationCompleted(object arg) {
            if ((this.get_server_versionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_server_versionCompleted(this, new get_server_versionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_relationships", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_relationships_result get_relationships(string session, string module_name, string module_id, string related_module, string related_module_query, int deleted) {
            object[] results = this.Invoke("get_relationships", new object[] {
                        session,
                        module_name,
                        module_id,
                        related_module,
                        related_module_query,
                        deleted});
            return ((get_relationships_result)(results[0]));
        }
        
        public void get_relationshipsAsync(string session, string module_name, string module_id, string related_module, string related_module_query, int deleted) {
            this.get_relationshipsAsync(session, module_name, module_id, related_module, related_module_query, deleted, null);
        }
        
        public void get_relationshipsAsync(string session, string module_name, string module_id, string related_module, string related_module_query, int deleted, object userState) {
            if ((this.get_relationshipsOperationCompleted == null)) {
                this.get_relationshipsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_relationshipsOperationCompleted);
            }
            this.InvokeAsync("get_relationships", new object[] {
                        session,
                        module_name,
                        module_id,
                        related_module,
                        related_module_query,
                        deleted}, this.get_relationshipsOperationCompleted, userState);
        }
        
        private void Onget_relationshipsOperationCompleted(object arg) {
            if ((this.get_relationshipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_relationshipsCompleted(this, new get_relationshipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_relationship", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public error_value set_relationship(string session, set_relationship_value set_relationship_value) {
            object[] results = this.Invoke("set_relationship", new object[] {
                        session,
                        set_relationship_value});
            return ((error_value)(results[0]));
        }
        
        public void set_relationshipAsync(string session, set_relationship_value set_relationship_value) {
            this.set_relationshipAsync(session, set_relationship_value, null);
        }
        
        public void set_relationshipAsync(string session, set_relationship_value set_relationship_value, object userState) {
            if ((this.set_relationshipOperationCompleted == null)) {
                this.set_relationshipOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_relationshipOperationCompleted);
            }
            this.InvokeAsync("set_relationship", new object[] {
                        session,
                        set_relationship_value}, this.set_relationshipOperationCompleted, userState);
        }
        
        private void Onset_relationshipOperationCompleted(object arg) {
            if ((this.set_relationshipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_relationshipCompleted(this, new set_relationshipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_relationships", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public set_relationship_list_result set_relationships(string session, set_relationship_value[] set_relationship_list) {
            object[] results = this.Invoke("set_relationships", new object[] {
                        session,
                        set_relationship_list});
            return ((set_relationship_list_result)(results[0]));
        }
        
        public void set_relationshipsAsync(string session, set_relationship_value[] set_relationship_list) {
            this.set_relationshipsAsync(session, set_relationship_list, null);
        }
        
        public void set_relationshipsAsync(string session, set_relationship_value[] set_relationship_list, object userState) {
            if ((this.set_relationshipsOperationCompleted == null)) {
                this.set_relationshipsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_relationshipsOperationCompleted);
            }
            this.InvokeAsync("set_relationships", new object[] {
                        session,
                        set_relationship_list}, this.set_relationshipsOperationCompleted, userState);
        }
        
        private void Onset_relationshipsOperationCompleted(object arg) {
            if ((this.set_relationshipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_relationshipsCompleted(this, new set_relationshipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_document_revision", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public set_entry_result set_document_revision(string session, document_revision note) {
            object[] results = this.Invoke("set_document_revision", new object[] {
                        session,
                        note});
            return ((set_entry_result)(results[0]));
        }
        
        public void set_document_revisionAsync(string session, document_revision note) {
            this.set_document_revisionAsync(session, note, null);
        }
        
        public void set_document_revisionAsync(string session, document_revision note, object userState) {
            if ((this.set_document_revisionOperationCompleted == null)) {
                this.set_document_revisionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_document_revisionOperationCompleted);
            }
            this.InvokeAsync("set_document_revision", new object[] {
                        session,
                        note}, this.set_document_revisionOperationCompleted, userState);
        }
        
        private void Onset_document_revisionOperationCompleted(object arg) {
            if ((this.set_document_revisionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_document_revisionCompleted(this, new set_document_revisionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/search_by_module", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_entry_list_result search_by_module(string user_name, string password, string search_string, string[] modules, int offset, int max_results) {
            object[] results = this.Invoke("search_by_module", new object[] {
                        user_name,
                        password,
                        search_string,
                        modules,
                        offset,
                        max_results});
            return ((get_entry_list_result)(results[0]));
        }
        
        public void search_by_moduleAsync(string user_name, string password, string search_string, string[] modules, int offset, int max_results) {
            this.search_by_moduleAsync(user_name, password, search_string, modules, offset, max_results, null);
        }
        
        public void search_by_moduleAsync(string user_name, string password, string search_string, string[] modules, int offset, int max_results, object userState) {
            if ((this.search_by_moduleOperationCompleted == null)) {
                this.search_by_moduleOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsearch_by_moduleOperationCompleted);
            }
            this.InvokeAsync("search_by_module", new object[] {
                        user_name,
                        password,
                        search_string,
                        modules,
                        offset,
                        max_results}, this.search_by_moduleOperationCompleted, userState);
        }
        
        private void Onsearch_by_moduleOperationCompleted(object arg) {
            if ((this.search_by_moduleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.search_by_moduleCompleted(this, new search_by_moduleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_mailmerge_document", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_sync_result_encoded get_mailmerge_document(string session, string file_name, string[] fields) {
            object[] results = this.Invoke("get_mailmerge_document", new object[] {
                        session,
                        file_name,
                        fields});
            return ((get_sync_result_encoded)(results[0]));
        }
        
        public void get_mailmerge_documentAsync(string session, string file_name, string[] fields) {
            this.get_mailmerge_documentAsync(session, file_name, fields, null);
        }
        
        public void get_mailmerge_documentAsync(string session, string file_name, string[] fields, object userState) {
            if ((this.get_mailmerge_documentOperationCompleted == null)) {
                this.get_mailmerge_documentOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_mailmerge_documentOperationCompleted);
            }
            this.InvokeAsync("get_mailmerge_document", new object[] {
                        session,
                        file_name,
                        fields}, this.get_mailmerge_documentOperationCompleted, userState);
        }
        
        private void Onget_mailmerge_documentOperationCompleted(object arg) {
            if ((this.get_mailmerge_documentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_mailmerge_documentCompleted(this, new get_mailmerge_documentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_mailmerge_document2", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_mailmerge_document_result get_mailmerge_document2(string session, string file_name, string[] fields) {
            object[] results = this.Invoke("get_mailmerge_document2", new object[] {
                        session,
                        file_name,
                        fields});
            return ((get_mailmerge_document_result)(results[0]));
        }
        
        public void get_mailmerge_document2Async(string session, string file_name, string[] fields) {
            this.get_mailmerge_document2Async(session, file_name, fields, null);
        }
        
        public void get_mailmerge_document2Async(string session, string file_name, string[] fields, object userState) {
            if ((this.get_mailmerge_document2OperationCompleted == null)) {
                this.get_mailmerge_document2OperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_mailmerge_document2OperationCompleted);
            }
            this.InvokeAsync("get_mailmerge_document2", new object[] {
                        session,
                        file_name,
                        fields}, this.get_mailmerge_document2OperationCompleted, userState);
        }
        
        private void Onget_mailmerge_document2OperationCompleted(object arg) {
            if ((this.get_mailmerge_document2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_mailmerge_document2Completed(this, new get_mailmerge_document2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_document_revision", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public return_document_revision get_document_revision(string session, string i) {
            object[] results = this.Invoke("get_document_revision", new object[] {
                        session,
                        i});
            return ((return_document_revision)(results[0]));
        }
        
        public void get_document_revisionAsync(string session, string i) {
            this.get_document_revisionAsync(session, i, null);
        }
        
        public void get_document_revisionAsync(string session, string i, object userState) {
            if ((this.get_document_revisionOperationCompleted == null)) {
                this.get_document_revisionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_document_revisionOperationCompleted);
            }
            this.InvokeAsync("get_document_revision", new object[] {
                        session,
                        i}, this.get_document_revisionOperationCompleted, userState);
        }
        
        private void Onget_document_revisionOperationCompleted(object arg) {
            if ((this.get_document_revisionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_document_revisionCompleted(this, new get_document_revisionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_campaign_merge", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public error_value set_campaign_merge(string session, string[] targets, string campaign_id) {
            object[] results = this.Invoke("set_campaign_merge", new object[] {
                        session,
                        targets,
                        campaign_id});
            return ((error_value)(results[0]));
        }
        
        public void set_campaign_mergeAsync(string session, string[] targets, string campaign_id) {
            this.set_campaign_mergeAsync(session, targets, campaign_id, null);
        }
        
        public void set_campaign_mergeAsync(string session, string[] targets, string campaign_id, object userState) {
            if ((this.set_campaign_mergeOperationCompleted == null)) {
                this.set_campaign_mergeOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_campaign_mergeOperationCompleted);
            }
            this.InvokeAsync("set_campaign_merge", new object[] {
                        session,
                        targets,
                        campaign_id}, this.set_campaign_mergeOperationCompleted, userState);
        }
        
        private void Onset_campaign_mergeOperationCompleted(object arg) {
            if ((this.set_campaign_mergeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_campaign_mergeCompleted(this, new set_campaign_mergeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_entries_count", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_entries_count_result get_entries_count(string session, string module_name, string query, int deleted) {
            object[] results = this.Invoke("get_entries_count", new object[] {
                        session,
                        module_name,
                        query,
                        deleted});
            return ((get_entries_count_result)(results[0]));
        }
        
        public void get_entries_countAsync(string session, string module_name, string query, int deleted) {
            this.get_entries_countAsync(session, module_name, query, deleted, null);
        }
        
        public void get_entries_countAsync(string session, string module_name, string query, int deleted, object userState) {
            if ((this.get_entries_countOperationCompleted == null)) {
                this.get_entries_countOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_entries_countOperationCompleted);
            }
            this.InvokeAsync("get_entries_count", new object[] {
                        session,
                        module_name,
                        query,
                        deleted}, this.get_entries_countOperationCompleted, userState);
        }
        
        private void Onget_entries_countOperationCompleted(object arg) {
            if ((this.get_entries_countCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_entries_countCompleted(this, new get_entries_countCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/set_entries_details", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public set_entries_detail_result set_entries_details(string session, string module_name, name_value[][] name_value_lists, string[] select_fields) {
            object[] results = this.Invoke("set_entries_details", new object[] {
                        session,
                        module_name,
                        name_value_lists,
                        select_fields});
            return ((set_entries_detail_result)(results[0]));
        }
        
        public void set_entries_detailsAsync(string session, string module_name, name_value[][] name_value_lists, string[] select_fields) {
            this.set_entries_detailsAsync(session, module_name, name_value_lists, select_fields, null);
        }
        
        public void set_entries_detailsAsync(string session, string module_name, name_value[][] name_value_lists, string[] select_fields, object userState) {
            if ((this.set_entries_detailsOperationCompleted == null)) {
                this.set_entries_detailsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onset_entries_detailsOperationCompleted);
            }
            this.InvokeAsync("set_entries_details", new object[] {
                        session,
                        module_name,
                        name_value_lists,
                        select_fields}, this.set_entries_detailsOperationCompleted, userState);
        }
        
        private void Onset_entries_detailsOperationCompleted(object arg) {
            if ((this.set_entries_detailsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.set_entries_detailsCompleted(this, new set_entries_detailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/sync_get_modified_relationships", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_entry_list_result_encoded sync_get_modified_relationships(string session, string module_name, string related_module, string from_date, string to_date, int offset, int max_results, int deleted, string module_id, string[] select_fields, string[] ids, string relationship_name, string deletion_date, int php_serialize) {
            object[] results = this.Invoke("sync_get_modified_relationships", new object[] {
                        session,
                        module_name,
                        related_module,
                        from_date,
                        to_date,
                        offset,
                        max_results,
                        deleted,
                        module_id,
                        select_fields,
                        ids,
                        relationship_name,
                        deletion_date,
                        php_serialize});
            return ((get_entry_list_result_encoded)(results[0]));
        }
        
        public void sync_get_modified_relationshipsAsync(string session, string module_name, string related_module, string from_date, string to_date, int offset, int max_results, int deleted, string module_id, string[] select_fields, string[] ids, string relationship_name, string deletion_date, int php_serialize) {
            this.sync_get_modified_relationshipsAsync(session, module_name, related_module, from_date, to_date, offset, max_results, deleted, module_id, select_fields, ids, relationship_name, deletion_date, php_serialize, null);
        }
        
        public void sync_get_modified_relationshipsAsync(string session, string module_name, string related_module, string from_date, string to_date, int offset, int max_results, int deleted, string module_id, string[] select_fields, string[] ids, string relationship_name, string deletion_date, int php_serialize, object userState) {
            if ((this.sync_get_modified_relationshipsOperationCompleted == null)) {
                this.sync_get_modified_relationshipsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onsync_get_modified_relationshipsOperationCompleted);
            }
            this.InvokeAsync("sync_get_modified_relationships", new object[] {
                        session,
                        module_name,
                        related_module,
                        from_date,
                        to_date,
                        offset,
                        max_results,
                        deleted,
                        module_id,
                        select_fields,
                        ids,
                        relationship_name,
                        deletion_date,
                        php_serialize}, this.sync_get_modified_relationshipsOperationCompleted, userState);
        }
        
        private void Onsync_get_modified_relationshipsOperationCompleted(object arg) {
            if ((this.sync_get_modified_relationshipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sync_get_modified_relationshipsCompleted(this, new sync_get_modified_relationshipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_modified_entries", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_sync_result_encoded get_modified_entries(string session, string module_name, string[] ids, string[] select_fields) {
            object[] results = this.Invoke("get_modified_entries", new object[] {
                        session,
                        module_name,
                        ids,
                        select_fields});
            return ((get_sync_result_encoded)(results[0]));
        }
        
        public void get_modified_entriesAsync(string session, string module_name, string[] ids, string[] select_fields) {
            this.get_modified_entriesAsync(session, module_name, ids, select_fields, null);
        }
        
        public void get_modified_entriesAsync(string session, string module_name, string[] ids, string[] select_fields, object userState) {
            if ((this.get_modified_entriesOperationCompleted == null)) {
                this.get_modified_entriesOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_modified_entriesOperationCompleted);
            }
            this.InvokeAsync("get_modified_entries", new object[] {
                        session,
                        module_name,
                        ids,
                        select_fields}, this.get_modified_entriesOperationCompleted, userState);
        }
        
        private void Onget_modified_entriesOperationCompleted(object arg) {
            if ((this.get_modified_entriesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_modified_entriesCompleted(this, new get_modified_entriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_attendee_list", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public get_sync_result_encoded get_attendee_list(string session, string module_name, string id) {
            object[] results = this.Invoke("get_attendee_list", new object[] {
                        session,
                        module_name,
                        id});
            return ((get_sync_result_encoded)(results[0]));
        }
        
        public void get_attendee_listAsync(string session, string module_name, string id) {
            this.get_attendee_listAsync(session, module_name, id, null);
        }
        
        public void get_attendee_listAsync(string session, string module_name, string id, object userState) {
            if ((this.get_attendee_listOperationCompleted == null)) {
                this.get_attendee_listOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_attendee_listOperationCompleted);
            }
            this.InvokeAsync("get_attendee_list", new object[] {
                        session,
                        module_name,
                        id}, this.get_attendee_listOperationCompleted, userState);
        }
        
        private void Onget_attendee_listOperationCompleted(object arg) {
            if ((this.get_attendee_listCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_attendee_listCompleted(this, new get_attendee_listCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/create_session", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string create_session(string user_name, string password) {
            object[] results = this.Invoke("create_session", new object[] {
                        user_name,
                        password});
            return ((string)(results[0]));
        }
        
        public void create_sessionAsync(string user_name, string password) {
            this.create_sessionAsync(user_name, password, null);
        }
        
        public void create_sessionAsync(string user_name, string password, object userState) {
            if ((this.create_sessionOperationCompleted == null)) {
                this.create_sessionOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncreate_sessionOperationCompleted);
            }
            this.InvokeAsync("create_session", new object[] {
                        user_name,
                        password}, this.create_sessionOperationCompleted, userState);
        }
        
        private void Oncreate_sessionOperationCompleted(object arg) {
            if ((this.create_sessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.create_sessionCompleted(this, new create_sessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/end_session", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string end_session(string user_name) {
            object[] results = this.Invoke("end_session", new object[] {
                        user_name});
            return ((string)(results[0]));
        }
        
        public void end_sessionAsync(string user_name) {
            this.end_sessionAsync(user_name, null);
        }
        
        public void end_sessionAsync(string user_name, object userState) {
            if ((this.end_sessionOperationCompleted == null)) {
                this.end_sessionOperationCompleted = new System.Threading.SendOrPostCallback(this.Onend_sessionOperationCompleted);
            }
            this.InvokeAsync("end_session", new object[] {
                        user_name}, this.end_sessionOperationCompleted, userState);
        }
        
        private void Onend_sessionOperationCompleted(object arg) {
            if ((this.end_sessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.end_sessionCompleted(this, new end_sessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/contact_by_email", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public contact_detail[] contact_by_email(string user_name, string password, string email_address) {
            object[] results = this.Invoke("contact_by_email", new object[] {
                        user_name,
                        password,
                        email_address});
            return ((contact_detail[])(results[0]));
        }
        
        public void contact_by_emailAsync(string user_name, string password, string email_address) {
            this.contact_by_emailAsync(user_name, password, email_address, null);
        }
        
        public void contact_by_emailAsync(string user_name, string password, string email_address, object userState) {
            if ((this.contact_by_emailOperationCompleted == null)) {
                this.contact_by_emailOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncontact_by_emailOperationCompleted);
            }
            this.InvokeAsync("contact_by_email", new object[] {
                        user_name,
                        password,
                        email_address}, this.contact_by_emailOperationCompleted, userState);
        }
        
        private void Oncontact_by_emailOperationCompleted(object arg) {
            if ((this.contact_by_emailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.contact_by_emailCompleted(this, new contact_by_emailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/get_contact_relationships", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public contact_detail[] get_contact_relationships(string user_name, string password, string id) {
            object[] results = this.Invoke("get_contact_relationships", new object[] {
                        user_name,
                        password,
                        id});
            return ((contact_detail[])(results[0]));
        }
        
        public void get_contact_relationshipsAsync(string user_name, string password, string id) {
            this.get_contact_relationshipsAsync(user_name, password, id, null);
        }
        
        public void get_contact_relationshipsAsync(string user_name, string password, string id, object userState) {
            if ((this.get_contact_relationshipsOperationCompleted == null)) {
                this.get_contact_relationshipsOperationCompleted = new System.Threading.SendOrPostCallback(this.Onget_contact_relationshipsOperationCompleted);
            }
            this.InvokeAsync("get_contact_relationships", new object[] {
                        user_name,
                        password,
                        id}, this.get_contact_relationshipsOperationCompleted, userState);
        }
        
        private void Onget_contact_relationshipsOperationCompleted(object arg) {
            if ((this.get_contact_relationshipsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.get_contact_relationshipsCompleted(this, new get_contact_relationshipsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/user_list", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public user_detail[] user_list(string user_name, string password) {
            object[] results = this.Invoke("user_list", new object[] {
                        user_name,
                        password});
            return ((user_detail[])(results[0]));
        }
        
        public void user_listAsync(string user_name, string password) {
            this.user_listAsync(user_name, password, null);
        }
        
        public void user_listAsync(string user_name, string password, object userState) {
            if ((this.user_listOperationCompleted == null)) {
                this.user_listOperationCompleted = new System.Threading.SendOrPostCallback(this.Onuser_listOperationCompleted);
            }
            this.InvokeAsync("user_list", new object[] {
                        user_name,
                        password}, this.user_listOperationCompleted, userState);
        }
        
        private void Onuser_listOperationCompleted(object arg) {
            if ((this.user_listCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.user_listCompleted(this, new user_listCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/search", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public contact_detail[] search(string user_name, string password, string name) {
            object[] results = this.Invoke("search", new object[] {
                        user_name,
                        password,
                        name});
            return ((contact_detail[])(results[0]));
        }
        
        public void searchAsync(string user_name, string password, string name) {
            this.searchAsync(user_name, password, name, null);
        }
        
        public void searchAsync(string user_name, string password, string name, object userState) {
            if ((this.searchOperationCompleted == null)) {
                this.searchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchOperationCompleted);
            }
            this.InvokeAsync("search", new object[] {
                        user_name,
                        password,
                        name}, this.searchOperationCompleted, userState);
        }
        
        private void OnsearchOperationCompleted(object arg) {
            if ((this.searchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchCompleted(this, new searchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/track_email", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string track_email(string user_name, string password, string parent_id, string contact_ids, [System.Xml.Serialization.SoapElementAttribute(DataType="date")] System.DateTime date_sent, string email_subject, string email_body) {
            object[] results = this.Invoke("track_email", new object[] {
                        user_name,
                        password,
                        parent_id,
                        contact_ids,
                        date_sent,
                        email_subject,
                        email_body});
            return ((string)(results[0]));
        }
        
        public void track_emailAsync(string user_name, string password, string parent_id, string contact_ids, System.DateTime date_sent, string email_subject, string email_body) {
            this.track_emailAsync(user_name, password, parent_id, contact_ids, date_sent, email_subject, email_body, null);
        }
        
        public void track_emailAsync(string user_name, string password, string parent_id, string contact_ids, System.DateTime date_sent, string email_subject, string email_body, object userState) {
            if ((this.track_emailOperationCompleted == null)) {
                this.track_emailOperationCompleted = new System.Threading.SendOrPostCallback(this.Ontrack_emailOperationCompleted);
            }
            this.InvokeAsync("track_email", new object[] {
                        user_name,
                        password,
                        parent_id,
                        contact_ids,
                        date_sent,
                        email_subject,
                        email_body}, this.track_emailOperationCompleted, userState);
        }
        
        private void Ontrack_emailOperationCompleted(object arg) {
            if ((this.track_emailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.track_emailCompleted(this, new track_emailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/create_contact", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string create_contact(string user_name, string password, string first_name, string last_name, string email_address) {
            object[] results = this.Invoke("create_contact", new object[] {
                        user_name,
                        password,
                        first_name,
                        last_name,
                        email_address});
            return ((string)(results[0]));
        }
        
        public void create_contactAsync(string user_name, string password, string first_name, string last_name, string email_address) {
            this.create_contactAsync(user_name, password, first_name, last_name, email_address, null);
        }
        
        public void create_contactAsync(string user_name, string password, string first_name, string last_name, string email_address, object userState) {
            if ((this.create_contactOperationCompleted == null)) {
                this.create_contactOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncreate_contactOperationCompleted);
            }
            this.InvokeAsync("create_contact", new object[] {
                        user_name,
                        password,
                        first_name,
                        last_name,
                        email_address}, this.create_contactOperationCompleted, userState);
        }
        
        private void Oncreate_contactOperationCompleted(object arg) {
            if ((this.create_contactCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.create_contactCompleted(this, new create_contactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/create_lead", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string create_lead(string user_name, string password, string first_name, string last_name, string email_address) {
            object[] results = this.Invoke("create_lead", new object[] {
                        user_name,
                        password,
                        first_name,
                        last_name,
                        email_address});
            return ((string)(results[0]));
        }
        
        public void create_leadAsync(string user_name, string password, string first_name, string last_name, string email_address) {
            this.create_leadAsync(user_name, password, first_name, last_name, email_address, null);
        }
        
        public void create_leadAsync(string user_name, string password, string first_name, string last_name, string email_address, object userState) {
            if ((this.create_leadOperationCompleted == null)) {
                this.create_leadOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncreate_leadOperationCompleted);
            }
            this.InvokeAsync("create_lead", new object[] {
                        user_name,
                        password,
                        first_name,
                        last_name,
                        email_address}, this.create_leadOperationCompleted, userState);
        }
        
        private void Oncreate_leadOperationCompleted(object arg) {
            if ((this.create_leadCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.create_leadCompleted(this, new create_leadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/create_account", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string create_account(string user_name, string password, string name, string phone, string website) {
            object[] results = this.Invoke("create_account", new object[] {
                        user_name,
                        password,
                        name,
                        phone,
                        website});
            return ((string)(results[0]));
        }
        
        public void create_accountAsync(string user_name, string password, string name, string phone, string website) {
            this.create_accountAsync(user_name, password, name, phone, website, null);
        }
        
        public void create_accountAsync(string user_name, string password, string name, string phone, string website, object userState) {
            if ((this.create_accountOperationCompleted == null)) {
                this.create_accountOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncreate_accountOperationCompleted);
            }
            this.InvokeAsync("create_account", new object[] {
                        user_name,
                        password,
                        name,
                        phone,
                        website}, this.create_accountOperationCompleted, userState);
        }
        
        private void Oncreate_accountOperationCompleted(object arg) {
            if ((this.create_accountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.create_accountCompleted(this, new create_accountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/create_opportunity", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string create_opportunity(string user_name, string password, string name, string amount) {
            object[] results = this.Invoke("create_opportunity", new object[] {
                        user_name,
                        password,
                        name,
                        amount});
            return ((string)(results[0]));
        }
        
        public void create_opportunityAsync(string user_name, string password, string name, string amount) {
            this.create_opportunityAsync(user_name, password, name, amount, null);
        }
        
        public void create_opportunityAsync(string user_name, string password, string name, string amount, object userState) {
            if ((this.create_opportunityOperationCompleted == null)) {
                this.create_opportunityOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncreate_opportunityOperationCompleted);
            }
            this.InvokeAsync("create_opportunity", new object[] {
                        user_name,
                        password,
                        name,
                        amount}, this.create_opportunityOperationCompleted, userState);
        }
        
        private void Oncreate_opportunityOperationCompleted(object arg) {
            if ((this.create_opportunityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.create_opportunityCompleted(this, new create_opportunityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("http://crm-dev.example/sugarcrm/soap.php/create_case", RequestNamespace="http://www.sugarcrm.com/sugarcrm", ResponseNamespace="http://www.sugarcrm.com/sugarcrm")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public string create_case(string user_name, string password, string name) {
            object[] results = this.Invoke("create_case", new object[] {
                        user_name,
                        password,
                        name});
            return ((string)(results[0]));
        }
        
        public void create_caseAsync(string user_name, string password, string name) {
            this.create_caseAsync(user_name, password, name, null);
        }
        
        public void create_caseAsync(string user_name, string password, string name, object userState) {
            if ((this.create_caseOperationCompleted == null)) {
                this.create_caseOperationCompleted = new System.Threading.SendOrPostCallback(this.Oncreate_caseOperationCompleted);
            }
            this.InvokeAsync("create_case", new object[] {
                        user_name,
                        password,
                        name}, this.create_caseOperationCompleted, userState);
        }
        
        private void Oncreate_caseOperationCompleted(object arg) {
            if ((this.create_caseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.create_caseCompleted(this, new create_caseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
