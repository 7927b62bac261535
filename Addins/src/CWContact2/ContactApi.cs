namespace Addins.CWContact2 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ContactApiSoap", Namespace="http://connectwise.com")]
    public class ContactApi : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetAllContactNotesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContactNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddOrUpdateContactNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteNoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllContactCommunicationItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllCommunicationTypesAndDescriptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContactCommunicationItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddOrUpdateContactCommunicationItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteContactCommunicationItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetDefaultContactCommunicationItemOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoadContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddOrUpdateContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindContactsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindContactCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback AddContactToGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback RemoveContactFromGroupOperationCompleted;
        
        private System.Threading.SendOrPostCallback AuthenticateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPortalConfigSettingsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPortalSecurityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPortalLoginCustomizationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback RequestPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAvatarImageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPresenceStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePresenceStatusOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ContactApi() {
            this.Url = global::Addins.Properties.Settings.Default.Addins_MeldeRo_CWContact2_ContactApi;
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

        private GetAllContactNotesCompletedEventHandler getAllContactNotesCompletedHandler;
        
        private GetContactNoteCompletedEventHandler getContactNoteCompletedHandler;
        
        private AddOrUpdateContactNoteCompletedEventHandler addOrUpdateContactNoteCompletedHandler;
        
        private DeleteNoteCompletedEventHandler deleteNoteCompletedHandler;
        
        private GetAllContactCommunicationItemsCompletedEventHandler getAllContactCommunicationItemsCompletedHandler;
        
        private GetAllCommunicationTypesAndDescriptionCompletedEventHandler getAllCommunicationTypesAndDescriptionCompletedHandler;
        
        private GetContactCommunicationItemCompletedEventHandler getContactCommunicationItemCompletedHandler;
        
        private AddOrUpdateContactCommunicationItemCompletedEventHandler addOrUpdateContactCommunicationItemCompletedHandler;
        
        private DeleteContactCommunicationItemCompletedEventHandler deleteContactCommunicationItemCompletedHandler;
        
        private SetDefaultContactCommunicationItemCompletedEventHandler setDefaultContactCommunicationItemCompletedHandler;
        
        private GetContactCompletedEventHandler getContactCompletedHandler;
        
        private LoadContactCompletedEventHandler loadContactCompletedHandler;
        
        private AddOrUpdateContactCompletedEventHandler addOrUpdateContactCompletedHandler;
        
        private DeleteContactCompletedEventHandler deleteContactCompletedHandler;

        private FindContactsCompletedEventHandler findContactsCompletedHandler;
        
        private FindContactCountCompletedEventHandler findContactCountCompletedHandler;
        
        private AddContactToGroupCompletedEventHandler addContactToGroupCompletedHandler;
        
        private RemoveContactFromGroupCompletedEventHandler removeContactFromGroupCompletedHandler;

        private AuthenticateCompletedEventHandler authenticateCompletedHandler;
        
        private GetPortalConfigSettingsCompletedEventHandler getPortalConfigSettingsCompletedHandler;
        
        private GetPortalSecurityCompletedEventHandler getPortalSecurityCompletedHandler;
        
        private GetPortalLoginCustomizationsCompletedEventHandler getPortalLoginCustomizationsCompletedHandler;
        
        private RequestPasswordCompletedEventHandler requestPasswordCompletedHandler;

        private GetAvatarImageCompletedEventHandler getAvatarImageCompletedHandler;

        private GetPresenceStatusCompletedEventHandler getPresenceStatusCompletedHandler;
        
        private UpdatePresenceStatusCompletedEventHandler updatePresenceStatusCompletedHandler;

        /// <remarks/>
        public event GetAllContactNotesCompletedEventHandler GetAllContactNotesCompleted {
            add {
                GetAllContactNotesCompletedEventHandler GetAllContactNotesCompletedEventHandler1 = this.getAllContactNotesCompletedHandler;
                GetAllContactNotesCompletedEventHandler GetAllContactNotesCompletedEventHandler2;
                do {
                    GetAllContactNotesCompletedEventHandler2 = GetAllContactNotesCompletedEventHandler1;
                    GetAllContactNotesCompletedEventHandler GetAllContactNotesCompletedEventHandler3 = ((GetAllContactNotesCompletedEventHandler)(System.Delegate.Combine(GetAllContactNotesCompletedEventHandler2, value)));
                    GetAllContactNotesCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAllContactNotesCompletedHandler, GetAllContactNotesCompletedEventHandler3, GetAllContactNotesCompletedEventHandler2);
                }
                while ((GetAllContactNotesCompletedEventHandler1 != GetAllContactNotesCompletedEventHandler2));
            }
            remove {
                GetAllContactNotesCompletedEventHandler GetAllContactNotesCompletedEventHandler1 = this.getAllContactNotesCompletedHandler;
                GetAllContactNotesCompletedEventHandler GetAllContactNotesCompletedEventHandler2;
                do {
                    GetAllContactNotesCompletedEventHandler2 = GetAllContactNotesCompletedEventHandler1;
                    GetAllContactNotesCompletedEventHandler GetAllContactNotesCompletedEventHandler3 = ((GetAllContactNotesCompletedEventHandler)(System.Delegate.Remove(GetAllContactNotesCompletedEventHandler2, value)));
                    GetAllContactNotesCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAllContactNotesCompletedHandler, GetAllContactNotesCompletedEventHandler3, GetAllContactNotesCompletedEventHandler2);
                }
                while ((GetAllContactNotesCompletedEventHandler1 != GetAllContactNotesCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetContactNoteCompletedEventHandler GetContactNoteCompleted {
            add {
                GetContactNoteCompletedEventHandler GetContactNoteCompletedEventHandler1 = this.getContactNoteCompletedHandler;
                GetContactNoteCompletedEventHandler GetContactNoteCompletedEventHandler2;
                do {
                    GetContactNoteCompletedEventHandler2 = GetContactNoteCompletedEventHandler1;
                    GetContactNoteCompletedEventHandler GetContactNoteCompletedEventHandler3 = ((GetContactNoteCompletedEventHandler)(System.Delegate.Combine(GetContactNoteCompletedEventHandler2, value)));
                    GetContactNoteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getContactNoteCompletedHandler, GetContactNoteCompletedEventHandler3, GetContactNoteCompletedEventHandler2);
                }
                while ((GetContactNoteCompletedEventHandler1 != GetContactNoteCompletedEventHandler2));
            }
            remove {
                GetContactNoteCompletedEventHandler GetContactNoteCompletedEventHandler1 = this.getContactNoteCompletedHandler;
                GetContactNoteCompletedEventHandler GetContactNoteCompletedEventHandler2;
                do {
                    GetContactNoteCompletedEventHandler2 = GetContactNoteCompletedEventHandler1;
                    GetContactNoteCompletedEventHandler GetContactNoteCompletedEventHandler3 = ((GetContactNoteCompletedEventHandler)(System.Delegate.Remove(GetContactNoteCompletedEventHandler2, value)));
                    GetContactNoteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getContactNoteCompletedHandler, GetContactNoteCompletedEventHandler3, GetContactNoteCompletedEventHandler2);
                }
                while ((GetContactNoteCompletedEventHandler1 != GetContactNoteCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event AddOrUpdateContactNoteCompletedEventHandler AddOrUpdateContactNoteCompleted {
            add {
                AddOrUpdateContactNoteCompletedEventHandler AddOrUpdateContactNoteCompletedEventHandler1 = this.addOrUpdateContactNoteCompletedHandler;
                AddOrUpdateContactNoteCompletedEventHandler AddOrUpdateContactNoteCompletedEventHandler2;
                do {
                    AddOrUpdateContactNoteCompletedEventHandler2 = AddOrUpdateContactNoteCompletedEventHandler1;
                    AddOrUpdateContactNoteCompletedEventHandler AddOrUpdateContactNoteCompletedEventHandler3 = ((AddOrUpdateContactNoteCompletedEventHandler)(System.Delegate.Combine(AddOrUpdateContactNoteCompletedEventHandler2, value)));
                    AddOrUpdateContactNoteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addOrUpdateContactNoteCompletedHandler, AddOrUpdateContactNoteCompletedEventHandler3, AddOrUpdateContactNoteCompletedEventHandler2);
                }
                while ((AddOrUpdateContactNoteCompletedEventHandler1 != AddOrUpdateContactNoteCompletedEventHandler2));
            }
            remove {
                AddOrUpdateContactNoteCompletedEventHandler AddOrUpdateContactNoteCompletedEventHandler1 = this.addOrUpdateContactNoteCompletedHandler;
                AddOrUpdateContactNoteCompletedEventHandler AddOrUpdateContactNoteCompletedEventHandler2;
                do {
                    AddOrUpdateContactNoteCompletedEventHandler2 = AddOrUpdateContactNoteCompletedEventHandler1;
                    AddOrUpdateContactNoteCompletedEventHandler AddOrUpdateContactNoteCompletedEventHandler3 = ((AddOrUpdateContactNoteCompletedEventHandler)(System.Delegate.Remove(AddOrUpdateContactNoteCompletedEventHandler2, value)));
                    AddOrUpdateContactNoteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addOrUpdateContactNoteCompletedHandler, AddOrUpdateContactNoteCompletedEventHandler3, AddOrUpdateContactNoteCompletedEventHandler2);
                }
                while ((AddOrUpdateContactNoteCompletedEventHandler1 != AddOrUpdateContactNoteCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event DeleteNoteCompletedEventHandler DeleteNoteCompleted {
            add {
                DeleteNoteCompletedEventHandler DeleteNoteCompletedEventHandler1 = this.deleteNoteCompletedHandler;
                DeleteNoteCompletedEventHandler DeleteNoteCompletedEventHandler2;
                do {
                    DeleteNoteCompletedEventHandler2 = DeleteNoteCompletedEventHandler1;
                    DeleteNoteCompletedEventHandler DeleteNoteCompletedEventHandler3 = ((DeleteNoteCompletedEventHandler)(System.Delegate.Combine(DeleteNoteCompletedEventHandler2, value)));
                    DeleteNoteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.deleteNoteCompletedHandler, DeleteNoteCompletedEventHandler3, DeleteNoteCompletedEventHandler2);
                }
                while ((DeleteNoteCompletedEventHandler1 != DeleteNoteCompletedEventHandler2));
            }
            remove {
                DeleteNoteCompletedEventHandler DeleteNoteCompletedEventHandler1 = this.deleteNoteCompletedHandler;
                DeleteNoteCompletedEventHandler DeleteNoteCompletedEventHandler2;
                do {
                    DeleteNoteCompletedEventHandler2 = DeleteNoteCompletedEventHandler1;
                    DeleteNoteCompletedEventHandler DeleteNoteCompletedEventHandler3 = ((DeleteNoteCompletedEventHandler)(System.Delegate.Remove(DeleteNoteCompletedEventHandler2, value)));
                    DeleteNoteCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.deleteNoteCompletedHandler, DeleteNoteCompletedEventHandler3, DeleteNoteCompletedEventHandler2);
                }
                while ((DeleteNoteCompletedEventHandler1 != DeleteNoteCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetAllContactCommunicationItemsCompletedEventHandler GetAllContactCommunicationItemsCompleted {
            add {
                GetAllContactCommunicationItemsCompletedEventHandler GetAllContactCommunicationItemsCompletedEventHandler1 = this.getAllContactCommunicationItemsCompletedHandler;
                GetAllContactCommunicationItemsCompletedEventHandler GetAllContactCommunicationItemsCompletedEventHandler2;
                do {
                    GetAllContactCommunicationItemsCompletedEventHandler2 = GetAllContactCommunicationItemsCompletedEventHandler1;
                    GetAllContactCommunicationItemsCompletedEventHandler GetAllContactCommunicationItemsCompletedEventHandler3 = ((GetAllContactCommunicationItemsCompletedEventHandler)(System.Delegate.Combine(GetAllContactCommunicationItemsCompletedEventHandler2, value)));
                    GetAllContactCommunicationItemsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAllContactCommunicationItemsCompletedHandler, GetAllContactCommunicationItemsCompletedEventHandler3, GetAllContactCommunicationItemsCompletedEventHandler2);
                }
                while ((GetAllContactCommunicationItemsCompletedEventHandler1 != GetAllContactCommunicationItemsCompletedEventHandler2));
            }
            remove {
                GetAllContactCommunicationItemsCompletedEventHandler GetAllContactCommunicationItemsCompletedEventHandler1 = this.getAllContactCommunicationItemsCompletedHandler;
                GetAllContactCommunicationItemsCompletedEventHandler GetAllContactCommunicationItemsCompletedEventHandler2;
                do {
                    GetAllContactCommunicationItemsCompletedEventHandler2 = GetAllContactCommunicationItemsCompletedEventHandler1;
                    GetAllContactCommunicationItemsCompletedEventHandler GetAllContactCommunicationItemsCompletedEventHandler3 = ((GetAllContactCommunicationItemsCompletedEventHandler)(System.Delegate.Remove(GetAllContactCommunicationItemsCompletedEventHandler2, value)));
                    GetAllContactCommunicationItemsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAllContactCommunicationItemsCompletedHandler, GetAllContactCommunicationItemsCompletedEventHandler3, GetAllContactCommunicationItemsCompletedEventHandler2);
                }
                while ((GetAllContactCommunicationItemsCompletedEventHandler1 != GetAllContactCommunicationItemsCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetAllCommunicationTypesAndDescriptionCompletedEventHandler GetAllCommunicationTypesAndDescriptionCompleted {
            add {
                GetAllCommunicationTypesAndDescriptionCompletedEventHandler GetAllCommunicationTypesAndDescriptionCompletedEventHandler1 = this.getAllCommunicationTypesAndDescriptionCompletedHandler;
                GetAllCommunicationTypesAndDescriptionCompletedEventHandler GetAllCommunicationTypesAndDescriptionCompletedEventHandler2;
                do {
                    GetAllCommunicationTypesAndDescriptionCompletedEventHandler2 = GetAllCommunicationTypesAndDescriptionCompletedEventHandler1;
                    GetAllCommunicationTypesAndDescriptionCompletedEventHandler GetAllCommunicationTypesAndDescriptionCompletedEventHandler3 = ((GetAllCommunicationTypesAndDescriptionCompletedEventHandler)(System.Delegate.Combine(GetAllCommunicationTypesAndDescriptionCompletedEventHandler2, value)));
                    GetAllCommunicationTypesAndDescriptionCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAllCommunicationTypesAndDescriptionCompletedHandler, GetAllCommunicationTypesAndDescriptionCompletedEventHandler3, GetAllCommunicationTypesAndDescriptionCompletedEventHandler2);
                }
                while ((GetAllCommunicationTypesAndDescriptionCompletedEventHandler1 != GetAllCommunicationTypesAndDescriptionCompletedEventHandler2));
            }
            remove {
                GetAllCommunicationTypesAndDescriptionCompletedEventHandler GetAllCommunicationTypesAndDescriptionCompletedEventHandler1 = this.getAllCommunicationTypesAndDescriptionCompletedHandler;
                GetAllCommunicationTypesAndDescriptionCompletedEventHandler GetAllCommunicationTypesAndDescriptionCompletedEventHandler2;
                do {
                    GetAllCommunicationTypesAndDescriptionCompletedEventHandler2 = GetAllCommunicationTypesAndDescriptionCompletedEventHandler1;
                    GetAllCommunicationTypesAndDescriptionCompletedEventHandler GetAllCommunicationTypesAndDescriptionCompletedEventHandler3 = ((GetAllCommunicationTypesAndDescriptionCompletedEventHandler)(System.Delegate.Remove(GetAllCommunicationTypesAndDescriptionCompletedEventHandler2, value)));
                    GetAllCommunicationTypesAndDescriptionCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAllCommunicationTypesAndDescriptionCompletedHandler, GetAllCommunicationTypesAndDescriptionCompletedEventHandler3, GetAllCommunicationTypesAndDescriptionCompletedEventHandler2);
                }
                while ((GetAllCommunicationTypesAndDescriptionCompletedEventHandler1 != GetAllCommunicationTypesAndDescriptionCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetContactCommunicationItemCompletedEventHandler GetContactCommunicationItemCompleted {
            add {
                GetContactCommunicationItemCompletedEventHandler GetContactCommunicationItemCompletedEventHandler1 = this.getContactCommunicationItemCompletedHandler;
                GetContactCommunicationItemCompletedEventHandler GetContactCommunicationItemCompletedEventHandler2;
                do {
                    GetContactCommunicationItemCompletedEventHandler2 = GetContactCommunicationItemCompletedEventHandler1;
                    GetContactCommunicationItemCompletedEventHandler GetContactCommunicationItemCompletedEventHandler3 = ((GetContactCommunicationItemCompletedEventHandler)(System.Delegate.Combine(GetContactCommunicationItemCompletedEventHandler2, value)));
                    GetContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getContactCommunicationItemCompletedHandler, GetContactCommunicationItemCompletedEventHandler3, GetContactCommunicationItemCompletedEventHandler2);
                }
                while ((GetContactCommunicationItemCompletedEventHandler1 != GetContactCommunicationItemCompletedEventHandler2));
            }
            remove {
                GetContactCommunicationItemCompletedEventHandler GetContactCommunicationItemCompletedEventHandler1 = this.getContactCommunicationItemCompletedHandler;
                GetContactCommunicationItemCompletedEventHandler GetContactCommunicationItemCompletedEventHandler2;
                do {
                    GetContactCommunicationItemCompletedEventHandler2 = GetContactCommunicationItemCompletedEventHandler1;
                    GetContactCommunicationItemCompletedEventHandler GetContactCommunicationItemCompletedEventHandler3 = ((GetContactCommunicationItemCompletedEventHandler)(System.Delegate.Remove(GetContactCommunicationItemCompletedEventHandler2, value)));
                    GetContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getContactCommunicationItemCompletedHandler, GetContactCommunicationItemCompletedEventHandler3, GetContactCommunicationItemCompletedEventHandler2);
                }
                while ((GetContactCommunicationItemCompletedEventHandler1 != GetContactCommunicationItemCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event AddOrUpdateContactCommunicationItemCompletedEventHandler AddOrUpdateContactCommunicationItemCompleted {
            add {
                AddOrUpdateContactCommunicationItemCompletedEventHandler AddOrUpdateContactCommunicationItemCompletedEventHandler1 = this.addOrUpdateContactCommunicationItemCompletedHandler;
                AddOrUpdateContactCommunicationItemCompletedEventHandler AddOrUpdateContactCommunicationItemCompletedEventHandler2;
                do {
                    AddOrUpdateContactCommunicationItemCompletedEventHandler2 = AddOrUpdateContactCommunicationItemCompletedEventHandler1;
                    AddOrUpdateContactCommunicationItemCompletedEventHandler AddOrUpdateContactCommunicationItemCompletedEventHandler3 = ((AddOrUpdateContactCommunicationItemCompletedEventHandler)(System.Delegate.Combine(AddOrUpdateContactCommunicationItemCompletedEventHandler2, value)));
                    AddOrUpdateContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addOrUpdateContactCommunicationItemCompletedHandler, AddOrUpdateContactCommunicationItemCompletedEventHandler3, AddOrUpdateContactCommunicationItemCompletedEventHandler2);
                }
                while ((AddOrUpdateContactCommunicationItemCompletedEventHandler1 != AddOrUpdateContactCommunicationItemCompletedEventHandler2));
            }
            remove {
                AddOrUpdateContactCommunicationItemCompletedEventHandler AddOrUpdateContactCommunicationItemCompletedEventHandler1 = this.addOrUpdateContactCommunicationItemCompletedHandler;
                AddOrUpdateContactCommunicationItemCompletedEventHandler AddOrUpdateContactCommunicationItemCompletedEventHandler2;
                do {
                    AddOrUpdateContactCommunicationItemCompletedEventHandler2 = AddOrUpdateContactCommunicationItemCompletedEventHandler1;
                    AddOrUpdateContactCommunicationItemCompletedEventHandler AddOrUpdateContactCommunicationItemCompletedEventHandler3 = ((AddOrUpdateContactCommunicationItemCompletedEventHandler)(System.Delegate.Remove(AddOrUpdateContactCommunicationItemCompletedEventHandler2, value)));
                    AddOrUpdateContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addOrUpdateContactCommunicationItemCompletedHandler, AddOrUpdateContactCommunicationItemCompletedEventHandler3, AddOrUpdateContactCommunicationItemCompletedEventHandler2);
                }
                while ((AddOrUpdateContactCommunicationItemCompletedEventHandler1 != AddOrUpdateContactCommunicationItemCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event DeleteContactCommunicationItemCompletedEventHandler DeleteContactCommunicationItemCompleted {
            add {
                DeleteContactCommunicationItemCompletedEventHandler DeleteContactCommunicationItemCompletedEventHandler1 = this.deleteContactCommunicationItemCompletedHandler;
                DeleteContactCommunicationItemCompletedEventHandler DeleteContactCommunicationItemCompletedEventHandler2;
                do {
                    DeleteContactCommunicationItemCompletedEventHandler2 = DeleteContactCommunicationItemCompletedEventHandler1;
                    DeleteContactCommunicationItemCompletedEventHandler DeleteContactCommunicationItemCompletedEventHandler3 = ((DeleteContactCommunicationItemCompletedEventHandler)(System.Delegate.Combine(DeleteContactCommunicationItemCompletedEventHandler2, value)));
                    DeleteContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.deleteContactCommunicationItemCompletedHandler, DeleteContactCommunicationItemCompletedEventHandler3, DeleteContactCommunicationItemCompletedEventHandler2);
                }
                while ((DeleteContactCommunicationItemCompletedEventHandler1 != DeleteContactCommunicationItemCompletedEventHandler2));
            }
            remove {
                DeleteContactCommunicationItemCompletedEventHandler DeleteContactCommunicationItemCompletedEventHandler1 = this.deleteContactCommunicationItemCompletedHandler;
                DeleteContactCommunicationItemCompletedEventHandler DeleteContactCommunicationItemCompletedEventHandler2;
                do {
                    DeleteContactCommunicationItemCompletedEventHandler2 = DeleteContactCommunicationItemCompletedEventHandler1;
                    DeleteContactCommunicationItemCompletedEventHandler DeleteContactCommunicationItemCompletedEventHandler3 = ((DeleteContactCommunicationItemCompletedEventHandler)(System.Delegate.Remove(DeleteContactCommunicationItemCompletedEventHandler2, value)));
                    DeleteContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.deleteContactCommunicationItemCompletedHandler, DeleteContactCommunicationItemCompletedEventHandler3, DeleteContactCommunicationItemCompletedEventHandler2);
                }
                while ((DeleteContactCommunicationItemCompletedEventHandler1 != DeleteContactCommunicationItemCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event SetDefaultContactCommunicationItemCompletedEventHandler SetDefaultContactCommunicationItemCompleted {
            add {
                SetDefaultContactCommunicationItemCompletedEventHandler SetDefaultContactCommunicationItemCompletedEventHandler1 = this.setDefaultContactCommunicationItemCompletedHandler;
                SetDefaultContactCommunicationItemCompletedEventHandler SetDefaultContactCommunicationItemCompletedEventHandler2;
                do {
                    SetDefaultContactCommunicationItemCompletedEventHandler2 = SetDefaultContactCommunicationItemCompletedEventHandler1;
                    SetDefaultContactCommunicationItemCompletedEventHandler SetDefaultContactCommunicationItemCompletedEventHandler3 = ((SetDefaultContactCommunicationItemCompletedEventHandler)(System.Delegate.Combine(SetDefaultContactCommunicationItemCompletedEventHandler2, value)));
                    SetDefaultContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.setDefaultContactCommunicationItemCompletedHandler, SetDefaultContactCommunicationItemCompletedEventHandler3, SetDefaultContactCommunicationItemCompletedEventHandler2);
                }
                while ((SetDefaultContactCommunicationItemCompletedEventHandler1 != SetDefaultContactCommunicationItemCompletedEventHandler2));
            }
            remove {
                SetDefaultContactCommunicationItemCompletedEventHandler SetDefaultContactCommunicationItemCompletedEventHandler1 = this.setDefaultContactCommunicationItemCompletedHandler;
                SetDefaultContactCommunicationItemCompletedEventHandler SetDefaultContactCommunicationItemCompletedEventHandler2;
                do {
                    SetDefaultContactCommunicationItemCompletedEventHandler2 = SetDefaultContactCommunicationItemCompletedEventHandler1;
                    SetDefaultContactCommunicationItemCompletedEventHandler SetDefaultContactCommunicationItemCompletedEventHandler3 = ((SetDefaultContactCommunicationItemCompletedEventHandler)(System.Delegate.Remove(SetDefaultContactCommunicationItemCompletedEventHandler2, value)));
                    SetDefaultContactCommunicationItemCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.setDefaultContactCommunicationItemCompletedHandler, SetDefaultContactCommunicationItemCompletedEventHandler3, SetDefaultContactCommunicationItemCompletedEventHandler2);
                }
                while ((SetDefaultContactCommunicationItemCompletedEventHandler1 != SetDefaultContactCommunicationItemCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetContactCompletedEventHandler GetContactCompleted {
            add {
                GetContactCompletedEventHandler GetContactCompletedEventHandler1 = this.getContactCompletedHandler;
                GetContactCompletedEventHandler GetContactCompletedEventHandler2;
                do {
                    GetContactCompletedEventHandler2 = GetContactCompletedEventHandler1;
                    GetContactCompletedEventHandler GetContactCompletedEventHandler3 = ((GetContactCompletedEventHandler)(System.Delegate.Combine(GetContactCompletedEventHandler2, value)));
                    GetContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getContactCompletedHandler, GetContactCompletedEventHandler3, GetContactCompletedEventHandler2);
                }
                while ((GetContactCompletedEventHandler1 != GetContactCompletedEventHandler2));
            }
            remove {
                GetContactCompletedEventHandler GetContactCompletedEventHandler1 = this.getContactCompletedHandler;
                GetContactCompletedEventHandler GetContactCompletedEventHandler2;
                do {
                    GetContactCompletedEventHandler2 = GetContactCompletedEventHandler1;
                    GetContactCompletedEventHandler GetContactCompletedEventHandler3 = ((GetContactCompletedEventHandler)(System.Delegate.Remove(GetContactCompletedEventHandler2, value)));
                    GetContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getContactCompletedHandler, GetContactCompletedEventHandler3, GetContactCompletedEventHandler2);
                }
                while ((GetContactCompletedEventHandler1 != GetContactCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event LoadContactCompletedEventHandler LoadContactCompleted {
            add {
                LoadContactCompletedEventHandler LoadContactCompletedEventHandler1 = this.loadContactCompletedHandler;
                LoadContactCompletedEventHandler LoadContactCompletedEventHandler2;
                do {
                    LoadContactCompletedEventHandler2 = LoadContactCompletedEventHandler1;
                    LoadContactCompletedEventHandler LoadContactCompletedEventHandler3 = ((LoadContactCompletedEventHandler)(System.Delegate.Combine(LoadContactCompletedEventHandler2, value)));
                    LoadContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.loadContactCompletedHandler, LoadContactCompletedEventHandler3, LoadContactCompletedEventHandler2);
                }
                while ((LoadContactCompletedEventHandler1 != LoadContactCompletedEventHandler2));
            }
            remove {
                LoadContactCompletedEventHandler LoadContactCompletedEventHandler1 = this.loadContactCompletedHandler;
                LoadContactCompletedEventHandler LoadContactCompletedEventHandler2;
                do {
                    LoadContactCompletedEventHandler2 = LoadContactCompletedEventHandler1;
                    LoadContactCompletedEventHandler LoadContactCompletedEventHandler3 = ((LoadContactCompletedEventHandler)(System.Delegate.Remove(LoadContactCompletedEventHandler2, value)));
                    LoadContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.loadContactCompletedHandler, LoadContactCompletedEventHandler3, LoadContactCompletedEventHandler2);
                }
                while ((LoadContactCompletedEventHandler1 != LoadContactCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event AddOrUpdateContactCompletedEventHandler AddOrUpdateContactCompleted {
            add {
                AddOrUpdateContactCompletedEventHandler AddOrUpdateContactCompletedEventHandler1 = this.addOrUpdateContactCompletedHandler;
                AddOrUpdateContactCompletedEventHandler AddOrUpdateContactCompletedEventHandler2;
                do {
                    AddOrUpdateContactCompletedEventHandler2 = AddOrUpdateContactCompletedEventHandler1;
                    AddOrUpdateContactCompletedEventHandler AddOrUpdateContactCompletedEventHandler3 = ((AddOrUpdateContactCompletedEventHandler)(System.Delegate.Combine(AddOrUpdateContactCompletedEventHandler2, value)));
                    AddOrUpdateContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addOrUpdateContactCompletedHandler, AddOrUpdateContactCompletedEventHandler3, AddOrUpdateContactCompletedEventHandler2);
                }
                while ((AddOrUpdateContactCompletedEventHandler1 != AddOrUpdateContactCompletedEventHandler2));
            }
            remove {
                AddOrUpdateContactCompletedEventHandler AddOrUpdateContactCompletedEventHandler1 = this.addOrUpdateContactCompletedHandler;
                AddOrUpdateContactCompletedEventHandler AddOrUpdateContactCompletedEventHandler2;
                do {
                    AddOrUpdateContactCompletedEventHandler2 = AddOrUpdateContactCompletedEventHandler1;
                    AddOrUpdateContactCompletedEventHandler AddOrUpdateContactCompletedEventHandler3 = ((AddOrUpdateContactCompletedEventHandler)(System.Delegate.Remove(AddOrUpdateContactCompletedEventHandler2, value)));
                    AddOrUpdateContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addOrUpdateContactCompletedHandler, AddOrUpdateContactCompletedEventHandler3, AddOrUpdateContactCompletedEventHandler2);
                }
                while ((AddOrUpdateContactCompletedEventHandler1 != AddOrUpdateContactCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event DeleteContactCompletedEventHandler DeleteContactCompleted {
            add {
                DeleteContactCompletedEventHandler DeleteContactCompletedEventHandler1 = this.deleteContactCompletedHandler;
                DeleteContactCompletedEventHandler DeleteContactCompletedEventHandler2;
                do {
                    DeleteContactCompletedEventHandler2 = DeleteContactCompletedEventHandler1;
                    DeleteContactCompletedEventHandler DeleteContactCompletedEventHandler3 = ((DeleteContactCompletedEventHandler)(System.Delegate.Combine(DeleteContactCompletedEventHandler2, value)));
                    DeleteContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.deleteContactCompletedHandler, DeleteContactCompletedEventHandler3, DeleteContactCompletedEventHandler2);
                }
                while ((DeleteContactCompletedEventHandler1 != DeleteContactCompletedEventHandler2));
            }
            remove {
                DeleteContactCompletedEventHandler DeleteContactCompletedEventHandler1 = this.deleteContactCompletedHandler;
                DeleteContactCompletedEventHandler DeleteContactCompletedEventHandler2;
                do {
                    DeleteContactCompletedEventHandler2 = DeleteContactCompletedEventHandler1;
                    DeleteContactCompletedEventHandler DeleteContactCompletedEventHandler3 = ((DeleteContactCompletedEventHandler)(System.Delegate.Remove(DeleteContactCompletedEventHandler2, value)));
                    DeleteContactCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.deleteContactCompletedHandler, DeleteContactCompletedEventHandler3, DeleteContactCompletedEventHandler2);
                }
                while ((DeleteContactCompletedEventHandler1 != DeleteContactCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event FindContactsCompletedEventHandler FindContactsCompleted {
            add {
                FindContactsCompletedEventHandler FindContactsCompletedEventHandler1 = this.findContactsCompletedHandler;
                FindContactsCompletedEventHandler FindContactsCompletedEventHandler2;
                do {
                    FindContactsCompletedEventHandler2 = FindContactsCompletedEventHandler1;
                    FindContactsCompletedEventHandler FindContactsCompletedEventHandler3 = ((FindContactsCompletedEventHandler)(System.Delegate.Combine(FindContactsCompletedEventHandler2, value)));
                    FindContactsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.findContactsCompletedHandler, FindContactsCompletedEventHandler3, FindContactsCompletedEventHandler2);
                }
                while ((FindContactsCompletedEventHandler1 != FindContactsCompletedEventHandler2));
            }
            remove {
                FindContactsCompletedEventHandler FindContactsCompletedEventHandler1 = this.findContactsCompletedHandler;
                FindContactsCompletedEventHandler FindContactsCompletedEventHandler2;
                do {
                    FindContactsCompletedEventHandler2 = FindContactsCompletedEventHandler1;
                    FindContactsCompletedEventHandler FindContactsCompletedEventHandler3 = ((FindContactsCompletedEventHandler)(System.Delegate.Remove(FindContactsCompletedEventHandler2, value)));
                    FindContactsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.findContactsCompletedHandler, FindContactsCompletedEventHandler3, FindContactsCompletedEventHandler2);
                }
                while ((FindContactsCompletedEventHandler1 != FindContactsCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event FindContactCountCompletedEventHandler FindContactCountCompleted {
            add {
                FindContactCountCompletedEventHandler FindContactCountCompletedEventHandler1 = this.findContactCountCompletedHandler;
                FindContactCountCompletedEventHandler FindContactCountCompletedEventHandler2;
                do {
                    FindContactCountCompletedEventHandler2 = FindContactCountCompletedEventHandler1;
                    FindContactCountCompletedEventHandler FindContactCountCompletedEventHandler3 = ((FindContactCountCompletedEventHandler)(System.Delegate.Combine(FindContactCountCompletedEventHandler2, value)));
                    FindContactCountCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.findContactCountCompletedHandler, FindContactCountCompletedEventHandler3, FindContactCountCompletedEventHandler2);
                }
                while ((FindContactCountCompletedEventHandler1 != FindContactCountCompletedEventHandler2));
            }
            remove {
                FindContactCountCompletedEventHandler FindContactCountCompletedEventHandler1 = this.findContactCountCompletedHandler;
                FindContactCountCompletedEventHandler FindContactCountCompletedEventHandler2;
                do {
                    FindContactCountCompletedEventHandler2 = FindContactCountCompletedEventHandler1;
                    FindContactCountCompletedEventHandler FindContactCountCompletedEventHandler3 = ((FindContactCountCompletedEventHandler)(System.Delegate.Remove(FindContactCountCompletedEventHandler2, value)));
                    FindContactCountCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.findContactCountCompletedHandler, FindContactCountCompletedEventHandler3, FindContactCountCompletedEventHandler2);
                }
                while ((FindContactCountCompletedEventHandler1 != FindContactCountCompletedEventHandler2));
            }
        }

        /// <remarks/>
        public event AddContactToGroupCompletedEventHandler AddContactToGroupCompleted {
            add {
                AddContactToGroupCompletedEventHandler AddContactToGroupCompletedEventHandler1 = this.addContactToGroupCompletedHandler;
                AddContactToGroupCompletedEventHandler AddContactToGroupCompletedEventHandler2;
                do {
                    AddContactToGroupCompletedEventHandler2 = AddContactToGroupCompletedEventHandler1;
                    AddContactToGroupCompletedEventHandler AddContactToGroupCompletedEventHandler3 = ((AddContactToGroupCompletedEventHandler)(System.Delegate.Combine(AddContactToGroupCompletedEventHandler2, value)));
                    AddContactToGroupCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addContactToGroupCompletedHandler, AddContactToGroupCompletedEventHandler3, AddContactToGroupCompletedEventHandler2);
                }
                while ((AddContactToGroupCompletedEventHandler1 != AddContactToGroupCompletedEventHandler2));
            }
            remove {
                AddContactToGroupCompletedEventHandler AddContactToGroupCompletedEventHandler1 = this.addContactToGroupCompletedHandler;
                AddContactToGroupCompletedEventHandler AddContactToGroupCompletedEventHandler2;
                do {
                    AddContactToGroupCompletedEventHandler2 = AddContactToGroupCompletedEventHandler1;
                    AddContactToGroupCompletedEventHandler AddContactToGroupCompletedEventHandler3 = ((AddContactToGroupCompletedEventHandler)(System.Delegate.Remove(AddContactToGroupCompletedEventHandler2, value)));
                    AddContactToGroupCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.addContactToGroupCompletedHandler, AddContactToGroupCompletedEventHandler3, AddContactToGroupCompletedEventHandler2);
                }
                while ((AddContactToGroupCompletedEventHandler1 != AddContactToGroupCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event RemoveContactFromGroupCompletedEventHandler RemoveContactFromGroupCompleted {
            add {
                RemoveContactFromGroupCompletedEventHandler RemoveContactFromGroupCompletedEventHandler1 = this.removeContactFromGroupCompletedHandler;
                RemoveContactFromGroupCompletedEventHandler RemoveContactFromGroupCompletedEventHandler2;
                do {
                    RemoveContactFromGroupCompletedEventHandler2 = RemoveContactFromGroupCompletedEventHandler1;
                    RemoveContactFromGroupCompletedEventHandler RemoveContactFromGroupCompletedEventHandler3 = ((RemoveContactFromGroupCompletedEventHandler)(System.Delegate.Combine(RemoveContactFromGroupCompletedEventHandler2, value)));
                    RemoveContactFromGroupCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.removeContactFromGroupCompletedHandler, RemoveContactFromGroupCompletedEventHandler3, RemoveContactFromGroupCompletedEventHandler2);
                }
                while ((RemoveContactFromGroupCompletedEventHandler1 != RemoveContactFromGroupCompletedEventHandler2));
            }
            remove {
                RemoveContactFromGroupCompletedEventHandler RemoveContactFromGroupCompletedEventHandler1 = this.removeContactFromGroupCompletedHandler;
                RemoveContactFromGroupCompletedEventHandler RemoveContactFromGroupCompletedEventHandler2;
                do {
                    RemoveContactFromGroupCompletedEventHandler2 = RemoveContactFromGroupCompletedEventHandler1;
                    RemoveContactFromGroupCompletedEventHandler RemoveContactFromGroupCompletedEventHandler3 = ((RemoveContactFromGroupCompletedEventHandler)(System.Delegate.Remove(RemoveContactFromGroupCompletedEventHandler2, value)));
                    RemoveContactFromGroupCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.removeContactFromGroupCompletedHandler, RemoveContactFromGroupCompletedEventHandler3, RemoveContactFromGroupCompletedEventHandler2);
                }
                while ((RemoveContactFromGroupCompletedEventHandler1 != RemoveContactFromGroupCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event AuthenticateCompletedEventHandler AuthenticateCompleted {
            add {
                AuthenticateCompletedEventHandler AuthenticateCompletedEventHandler1 = this.authenticateCompletedHandler;
                AuthenticateCompletedEventHandler AuthenticateCompletedEventHandler2;
                do {
                    AuthenticateCompletedEventHandler2 = AuthenticateCompletedEventHandler1;
                    AuthenticateCompletedEventHandler AuthenticateCompletedEventHandler3 = ((AuthenticateCompletedEventHandler)(System.Delegate.Combine(AuthenticateCompletedEventHandler2, value)));
                    AuthenticateCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.authenticateCompletedHandler, AuthenticateCompletedEventHandler3, AuthenticateCompletedEventHandler2);
                }
                while ((AuthenticateCompletedEventHandler1 != AuthenticateCompletedEventHandler2));
            }
            remove {
                AuthenticateCompletedEventHandler AuthenticateCompletedEventHandler1 = this.authenticateCompletedHandler;
                AuthenticateCompletedEventHandler AuthenticateCompletedEventHandler2;
                do {
                    AuthenticateCompletedEventHandler2 = AuthenticateCompletedEventHandler1;
                    AuthenticateCompletedEventHandler AuthenticateCompletedEventHandler3 = ((AuthenticateCompletedEventHandler)(System.Delegate.Remove(AuthenticateCompletedEventHandler2, value)));
                    AuthenticateCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.authenticateCompletedHandler, AuthenticateCompletedEventHandler3, AuthenticateCompletedEventHandler2);
                }
                while ((AuthenticateCompletedEventHandler1 != AuthenticateCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetPortalConfigSettingsCompletedEventHandler GetPortalConfigSettingsCompleted {
            add {
                GetPortalConfigSettingsCompletedEventHandler GetPortalConfigSettingsCompletedEventHandler1 = this.getPortalConfigSettingsCompletedHandler;
                GetPortalConfigSettingsCompletedEventHandler GetPortalConfigSettingsCompletedEventHandler2;
                do {
                    GetPortalConfigSettingsCompletedEventHandler2 = GetPortalConfigSettingsCompletedEventHandler1;
                    GetPortalConfigSettingsCompletedEventHandler GetPortalConfigSettingsCompletedEventHandler3 = ((GetPortalConfigSettingsCompletedEventHandler)(System.Delegate.Combine(GetPortalConfigSettingsCompletedEventHandler2, value)));
                    GetPortalConfigSettingsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPortalConfigSettingsCompletedHandler, GetPortalConfigSettingsCompletedEventHandler3, GetPortalConfigSettingsCompletedEventHandler2);
                }
                while ((GetPortalConfigSettingsCompletedEventHandler1 != GetPortalConfigSettingsCompletedEventHandler2));
            }
            remove {
                GetPortalConfigSettingsCompletedEventHandler GetPortalConfigSettingsCompletedEventHandler1 = this.getPortalConfigSettingsCompletedHandler;
                GetPortalConfigSettingsCompletedEventHandler GetPortalConfigSettingsCompletedEventHandler2;
                do {
                    GetPortalConfigSettingsCompletedEventHandler2 = GetPortalConfigSettingsCompletedEventHandler1;
                    GetPortalConfigSettingsCompletedEventHandler GetPortalConfigSettingsCompletedEventHandler3 = ((GetPortalConfigSettingsCompletedEventHandler)(System.Delegate.Remove(GetPortalConfigSettingsCompletedEventHandler2, value)));
                    GetPortalConfigSettingsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPortalConfigSettingsCompletedHandler, GetPortalConfigSettingsCompletedEventHandler3, GetPortalConfigSettingsCompletedEventHandler2);
                }
                while ((GetPortalConfigSettingsCompletedEventHandler1 != GetPortalConfigSettingsCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetPortalSecurityCompletedEventHandler GetPortalSecurityCompleted {
            add {
                GetPortalSecurityCompletedEventHandler GetPortalSecurityCompletedEventHandler1 = this.getPortalSecurityCompletedHandler;
                GetPortalSecurityCompletedEventHandler GetPortalSecurityCompletedEventHandler2;
                do {
                    GetPortalSecurityCompletedEventHandler2 = GetPortalSecurityCompletedEventHandler1;
                    GetPortalSecurityCompletedEventHandler GetPortalSecurityCompletedEventHandler3 = ((GetPortalSecurityCompletedEventHandler)(System.Delegate.Combine(GetPortalSecurityCompletedEventHandler2, value)));
                    GetPortalSecurityCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPortalSecurityCompletedHandler, GetPortalSecurityCompletedEventHandler3, GetPortalSecurityCompletedEventHandler2);
                }
                while ((GetPortalSecurityCompletedEventHandler1 != GetPortalSecurityCompletedEventHandler2));
            }
            remove {
                GetPortalSecurityCompletedEventHandler GetPortalSecurityCompletedEventHandler1 = this.getPortalSecurityCompletedHandler;
                GetPortalSecurityCompletedEventHandler GetPortalSecurityCompletedEventHandler2;
                do {
                    GetPortalSecurityCompletedEventHandler2 = GetPortalSecurityCompletedEventHandler1;
                    GetPortalSecurityCompletedEventHandler GetPortalSecurityCompletedEventHandler3 = ((GetPortalSecurityCompletedEventHandler)(System.Delegate.Remove(GetPortalSecurityCompletedEventHandler2, value)));
                    GetPortalSecurityCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPortalSecurityCompletedHandler, GetPortalSecurityCompletedEventHandler3, GetPortalSecurityCompletedEventHandler2);
                }
                while ((GetPortalSecurityCompletedEventHandler1 != GetPortalSecurityCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetPortalLoginCustomizationsCompletedEventHandler GetPortalLoginCustomizationsCompleted {
            add {
                GetPortalLoginCustomizationsCompletedEventHandler GetPortalLoginCustomizationsCompletedEventHandler1 = this.getPortalLoginCustomizationsCompletedHandler;
                GetPortalLoginCustomizationsCompletedEventHandler GetPortalLoginCustomizationsCompletedEventHandler2;
                do {
                    GetPortalLoginCustomizationsCompletedEventHandler2 = GetPortalLoginCustomizationsCompletedEventHandler1;
                    GetPortalLoginCustomizationsCompletedEventHandler GetPortalLoginCustomizationsCompletedEventHandler3 = ((GetPortalLoginCustomizationsCompletedEventHandler)(System.Delegate.Combine(GetPortalLoginCustomizationsCompletedEventHandler2, value)));
                    GetPortalLoginCustomizationsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPortalLoginCustomizationsCompletedHandler, GetPortalLoginCustomizationsCompletedEventHandler3, GetPortalLoginCustomizationsCompletedEventHandler2);
                }
                while ((GetPortalLoginCustomizationsCompletedEventHandler1 != GetPortalLoginCustomizationsCompletedEventHandler2));
            }
            remove {
                GetPortalLoginCustomizationsCompletedEventHandler GetPortalLoginCustomizationsCompletedEventHandler1 = this.getPortalLoginCustomizationsCompletedHandler;
                GetPortalLoginCustomizationsCompletedEventHandler GetPortalLoginCustomizationsCompletedEventHandler2;
                do {
                    GetPortalLoginCustomizationsCompletedEventHandler2 = GetPortalLoginCustomizationsCompletedEventHandler1;
                    GetPortalLoginCustomizationsCompletedEventHandler GetPortalLoginCustomizationsCompletedEventHandler3 = ((GetPortalLoginCustomizationsCompletedEventHandler)(System.Delegate.Remove(GetPortalLoginCustomizationsCompletedEventHandler2, value)));
                    GetPortalLoginCustomizationsCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPortalLoginCustomizationsCompletedHandler, GetPortalLoginCustomizationsCompletedEventHandler3, GetPortalLoginCustomizationsCompletedEventHandler2);
                }
                while ((GetPortalLoginCustomizationsCompletedEventHandler1 != GetPortalLoginCustomizationsCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event RequestPasswordCompletedEventHandler RequestPasswordCompleted {
            add {
                RequestPasswordCompletedEventHandler RequestPasswordCompletedEventHandler1 = this.requestPasswordCompletedHandler;
                RequestPasswordCompletedEventHandler RequestPasswordCompletedEventHandler2;
                do {
                    RequestPasswordCompletedEventHandler2 = RequestPasswordCompletedEventHandler1;
                    RequestPasswordCompletedEventHandler RequestPasswordCompletedEventHandler3 = ((RequestPasswordCompletedEventHandler)(System.Delegate.Combine(RequestPasswordCompletedEventHandler2, value)));
                    RequestPasswordCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.requestPasswordCompletedHandler, RequestPasswordCompletedEventHandler3, RequestPasswordCompletedEventHandler2);
                }
                while ((RequestPasswordCompletedEventHandler1 != RequestPasswordCompletedEventHandler2));
            }
            remove {
                RequestPasswordCompletedEventHandler RequestPasswordCompletedEventHandler1 = this.requestPasswordCompletedHandler;
                RequestPasswordCompletedEventHandler RequestPasswordCompletedEventHandler2;
                do {
                    RequestPasswordCompletedEventHandler2 = RequestPasswordCompletedEventHandler1;
                    RequestPasswordCompletedEventHandler RequestPasswordCompletedEventHandler3 = ((RequestPasswordCompletedEventHandler)(System.Delegate.Remove(RequestPasswordCompletedEventHandler2, value)));
                    RequestPasswordCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.requestPasswordCompletedHandler, RequestPasswordCompletedEventHandler3, RequestPasswordCompletedEventHandler2);
                }
                while ((RequestPasswordCompletedEventHandler1 != RequestPasswordCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event GetAvatarImageCompletedEventHandler GetAvatarImageCompleted {
            add {
                GetAvatarImageCompletedEventHandler GetAvatarImageCompletedEventHandler1 = this.getAvatarImageCompletedHandler;
                GetAvatarImageCompletedEventHandler GetAvatarImageCompletedEventHandler2;
                do {
                    GetAvatarImageCompletedEventHandler2 = GetAvatarImageCompletedEventHandler1;
                    GetAvatarImageCompletedEventHandler GetAvatarImageCompletedEventHandler3 = ((GetAvatarImageCompletedEventHandler)(System.Delegate.Combine(GetAvatarImageCompletedEventHandler2, value)));
                    GetAvatarImageCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAvatarImageCompletedHandler, GetAvatarImageCompletedEventHandler3, GetAvatarImageCompletedEventHandler2);
                }
                while ((GetAvatarImageCompletedEventHandler1 != GetAvatarImageCompletedEventHandler2));
            }
            remove {
                GetAvatarImageCompletedEventHandler GetAvatarImageCompletedEventHandler1 = this.getAvatarImageCompletedHandler;
                GetAvatarImageCompletedEventHandler GetAvatarImageCompletedEventHandler2;
                do {
                    GetAvatarImageCompletedEventHandler2 = GetAvatarImageCompletedEventHandler1;
                    GetAvatarImageCompletedEventHandler GetAvatarImageCompletedEventHandler3 = ((GetAvatarImageCompletedEventHandler)(System.Delegate.Remove(GetAvatarImageCompletedEventHandler2, value)));
                    GetAvatarImageCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getAvatarImageCompletedHandler, GetAvatarImageCompletedEventHandler3, GetAvatarImageCompletedEventHandler2);
                }
                while ((GetAvatarImageCompletedEventHandler1 != GetAvatarImageCompletedEventHandler2));
            }
        }

        /// <remarks/>
        public event GetPresenceStatusCompletedEventHandler GetPresenceStatusCompleted {
            add {
                GetPresenceStatusCompletedEventHandler GetPresenceStatusCompletedEventHandler1 = this.getPresenceStatusCompletedHandler;
                GetPresenceStatusCompletedEventHandler GetPresenceStatusCompletedEventHandler2;
                do {
                    GetPresenceStatusCompletedEventHandler2 = GetPresenceStatusCompletedEventHandler1;
                    GetPresenceStatusCompletedEventHandler GetPresenceStatusCompletedEventHandler3 = ((GetPresenceStatusCompletedEventHandler)(System.Delegate.Combine(GetPresenceStatusCompletedEventHandler2, value)));
                    GetPresenceStatusCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPresenceStatusCompletedHandler, GetPresenceStatusCompletedEventHandler3, GetPresenceStatusCompletedEventHandler2);
                }
                while ((GetPresenceStatusCompletedEventHandler1 != GetPresenceStatusCompletedEventHandler2));
            }
            remove {
                GetPresenceStatusCompletedEventHandler GetPresenceStatusCompletedEventHandler1 = this.getPresenceStatusCompletedHandler;
                GetPresenceStatusCompletedEventHandler GetPresenceStatusCompletedEventHandler2;
                do {
                    GetPresenceStatusCompletedEventHandler2 = GetPresenceStatusCompletedEventHandler1;
                    GetPresenceStatusCompletedEventHandler GetPresenceStatusCompletedEventHandler3 = ((GetPresenceStatusCompletedEventHandler)(System.Delegate.Remove(GetPresenceStatusCompletedEventHandler2, value)));
                    GetPresenceStatusCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.getPresenceStatusCompletedHandler, GetPresenceStatusCompletedEventHandler3, GetPresenceStatusCompletedEventHandler2);
                }
                while ((GetPresenceStatusCompletedEventHandler1 != GetPresenceStatusCompletedEventHandler2));
            }
        }
        
        /// <remarks/>
        public event UpdatePresenceStatusCompletedEventHandler UpdatePresenceStatusCompleted {
            add {
                UpdatePresenceStatusCompletedEventHandler UpdatePresenceStatusCompletedEventHandler1 = this.updatePresenceStatusCompletedHandler;
                UpdatePresenceStatusCompletedEventHandler UpdatePresenceStatusCompletedEventHandler2;
                do {
                    UpdatePresenceStatusCompletedEventHandler2 = UpdatePresenceStatusCompletedEventHandler1;
                    UpdatePresenceStatusCompletedEventHandler UpdatePresenceStatusCompletedEventHandler3 = ((UpdatePresenceStatusCompletedEventHandler)(System.Delegate.Combine(UpdatePresenceStatusCompletedEventHandler2, value)));
                    UpdatePresenceStatusCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.updatePresenceStatusCompletedHandler, UpdatePresenceStatusCompletedEventHandler3, UpdatePresenceStatusCompletedEventHandler2);
                }
                while ((UpdatePresenceStatusCompletedEventHandler1 != UpdatePresenceStatusCompletedEventHandler2));
            }
            remove {
                UpdatePresenceStatusCompletedEventHandler UpdatePresenceStatusCompletedEventHandler1 = this.updatePresenceStatusCompletedHandler;
                UpdatePresenceStatusCompletedEventHandler UpdatePresenceStatusCompletedEventHandler2;
                do {
                    UpdatePresenceStatusCompletedEventHandler2 = UpdatePresenceStatusCompletedEventHandler1;
                    UpdatePresenceStatusCompletedEventHandler UpdatePresenceStatusCompletedEventHandler3 = ((UpdatePresenceStatusCompletedEventHandler)(System.Delegate.Remove(UpdatePresenceStatusCompletedEventHandler2, value)));
                    UpdatePresenceStatusCompletedEventHandler1 = System.Threading.Interlocked.CompareExchange(ref this.updatePresenceStatusCompletedHandler, UpdatePresenceStatusCompletedEventHandler3, UpdatePresenceStatusCompletedEventHandler2);
                }
                while ((UpdatePresenceStatusCompletedEventHandler1 != UpdatePresenceStatusCompletedEventHandler2));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetAllContactNotes", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Note[] GetAllContactNotes(ApiCredentials credentials, int contactId) {
            object[] results = this.Invoke("GetAllContactNotes", new object[] {
                        credentials,
                        contactId});
            return ((Note[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAllContactNotesAsync(ApiCredentials credentials, int contactId) {
            this.GetAllContactNotesAsync(credentials, contactId, null);
        }
        
        /// <remarks/>
        public void GetAllContactNotesAsync(ApiCredentials credentials, int contactId, object userState) {
            if ((this.GetAllContactNotesOperationCompleted == null)) {
                this.GetAllContactNotesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllContactNotesOperationCompleted);
            }
            this.InvokeAsync("GetAllContactNotes", new object[] {
                        credentials,
                        contactId}, this.GetAllContactNotesOperationCompleted, userState);
        }
        
        private void OnGetAllContactNotesOperationCompleted(object arg) {
            if ((this.getAllContactNotesCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllContactNotesCompletedHandler(this, new GetAllContactNotesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetContactNote", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Note GetContactNote(ApiCredentials credentials, int contactId, int noteId) {
            object[] results = this.Invoke("GetContactNote", new object[] {
                        credentials,
                        contactId,
                        noteId});
            return ((Note)(results[0]));
        }
        
        /// <remarks/>
        public void GetContactNoteAsync(ApiCredentials credentials, int contactId, int noteId) {
            this.GetContactNoteAsync(credentials, contactId, noteId, null);
        }
        
        /// <remarks/>
        public void GetContactNoteAsync(ApiCredentials credentials, int contactId, int noteId, object userState) {
            if ((this.GetContactNoteOperationCompleted == null)) {
                this.GetContactNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContactNoteOperationCompleted);
            }
            this.InvokeAsync("GetContactNote", new object[] {
                        credentials,
                        contactId,
                        noteId}, this.GetContactNoteOperationCompleted, userState);
        }
        
        private void OnGetContactNoteOperationCompleted(object arg) {
            if ((this.getContactNoteCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getContactNoteCompletedHandler(this, new GetContactNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/AddOrUpdateContactNote", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Note AddOrUpdateContactNote(ApiCredentials credentials, int contactId, Note note) {
            object[] results = this.Invoke("AddOrUpdateContactNote", new object[] {
                        credentials,
                        contactId,
                        note});
            return ((Note)(results[0]));
        }
        
        /// <remarks/>
        public void AddOrUpdateContactNoteAsync(ApiCredentials credentials, int contactId, Note note) {
            this.AddOrUpdateContactNoteAsync(credentials, contactId, note, null);
        }
        
        /// <remarks/>
        public void AddOrUpdateContactNoteAsync(ApiCredentials credentials, int contactId, Note note, object userState) {
            if ((this.AddOrUpdateContactNoteOperationCompleted == null)) {
                this.AddOrUpdateContactNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddOrUpdateContactNoteOperationCompleted);
            }
            this.InvokeAsync("AddOrUpdateContactNote", new object[] {
                        credentials,
                        contactId,
                        note}, this.AddOrUpdateContactNoteOperationCompleted, userState);
        }
        
        private void OnAddOrUpdateContactNoteOperationCompleted(object arg) {
            if ((this.addOrUpdateContactNoteCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addOrUpdateContactNoteCompletedHandler(this, new AddOrUpdateContactNoteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/DeleteNote", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteNote(ApiCredentials credentials, int id, int contactId) {
            this.Invoke("DeleteNote", new object[] {
                        credentials,
                        id,
                        contactId});
        }
        
        /// <remarks/>
        public void DeleteNoteAsync(ApiCredentials credentials, int id, int contactId) {
            this.DeleteNoteAsync(credentials, id, contactId, null);
        }
        
        /// <remarks/>
        public void DeleteNoteAsync(ApiCredentials credentials, int id, int contactId, object userState) {
            if ((this.DeleteNoteOperationCompleted == null)) {
                this.DeleteNoteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteNoteOperationCompleted);
            }
            this.InvokeAsync("DeleteNote", new object[] {
                        credentials,
                        id,
                        contactId}, this.DeleteNoteOperationCompleted, userState);
        }
        
        private void OnDeleteNoteOperationCompleted(object arg) {
            if ((this.deleteNoteCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteNoteCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetAllContactCommunicationItems", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactCommunicationItem[] GetAllContactCommunicationItems(ApiCredentials credentials, int contactId) {
            object[] results = this.Invoke("GetAllContactCommunicationItems", new object[] {
                        credentials,
                        contactId});
            return ((ContactCommunicationItem[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAllContactCommunicationItemsAsync(ApiCredentials credentials, int contactId) {
            this.GetAllContactCommunicationItemsAsync(credentials, contactId, null);
        }
        
        /// <remarks/>
        public void GetAllContactCommunicationItemsAsync(ApiCredentials credentials, int contactId, object userState) {
            if ((this.GetAllContactCommunicationItemsOperationCompleted == null)) {
                this.GetAllContactCommunicationItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllContactCommunicationItemsOperationCompleted);
            }
            this.InvokeAsync("GetAllContactCommunicationItems", new object[] {
                        credentials,
                        contactId}, this.GetAllContactCommunicationItemsOperationCompleted, userState);
        }
        
        private void OnGetAllContactCommunicationItemsOperationCompleted(object arg) {
            if ((this.getAllContactCommunicationItemsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllContactCommunicationItemsCompletedHandler(this, new GetAllContactCommunicationItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetAllCommunicationTypesAndDescription", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CommunicationTypeDescriptions[] GetAllCommunicationTypesAndDescription(ApiCredentials credentials) {
            object[] results = this.Invoke("GetAllCommunicationTypesAndDescription", new object[] {
                        credentials});
            return ((CommunicationTypeDescriptions[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAllCommunicationTypesAndDescriptionAsync(ApiCredentials credentials) {
            this.GetAllCommunicationTypesAndDescriptionAsync(credentials, null);
        }
        
        /// <remarks/>
        public void GetAllCommunicationTypesAndDescriptionAsync(ApiCredentials credentials, object userState) {
            if ((this.GetAllCommunicationTypesAndDescriptionOperationCompleted == null)) {
                this.GetAllCommunicationTypesAndDescriptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAllCommunicationTypesAndDescriptionOperationCompleted);
            }
            this.InvokeAsync("GetAllCommunicationTypesAndDescription", new object[] {
                        credentials}, this.GetAllCommunicationTypesAndDescriptionOperationCompleted, userState);
        }
        
        private void OnGetAllCommunicationTypesAndDescriptionOperationCompleted(object arg) {
            if ((this.getAllCommunicationTypesAndDescriptionCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAllCommunicationTypesAndDescriptionCompletedHandler(this, new GetAllCommunicationTypesAndDescriptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetContactCommunicationItem", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactCommunicationItem GetContactCommunicationItem(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            object[] results = this.Invoke("GetContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationType,
                        communicationDescription});
            return ((ContactCommunicationItem)(results[0]));
        }
        
        /// <remarks/>
        public void GetContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            this.GetContactCommunicationItemAsync(credentials, contactId, communicationType, communicationDescription, null);
        }
        
        /// <remarks/>
        public void GetContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription, object userState) {
            if ((this.GetContactCommunicationItemOperationCompleted == null)) {
                this.GetContactCommunicationItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContactCommunicationItemOperationCompleted);
            }
            this.InvokeAsync("GetContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationType,
                        communicationDescription}, this.GetContactCommunicationItemOperationCompleted, userState);
        }
        
        private void OnGetContactCommunicationItemOperationCompleted(object arg) {
            if ((this.getContactCommunicationItemCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getContactCommunicationItemCompletedHandler(this, new GetContactCommunicationItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/AddOrUpdateContactCommunicationItem", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactCommunicationItem AddOrUpdateContactCommunicationItem(ApiCredentials credentials, int contactId, ContactCommunicationItem communicationItem) {
            object[] results = this.Invoke("AddOrUpdateContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationItem});
            return ((ContactCommunicationItem)(results[0]));
        }
        
        /// <remarks/>
        public void AddOrUpdateContactCommunicationItemAsync(ApiCredentials credentials, int contactId, ContactCommunicationItem communicationItem) {
            this.AddOrUpdateContactCommunicationItemAsync(credentials, contactId, communicationItem, null);
        }
        
        /// <remarks/>
        public void AddOrUpdateContactCommunicationItemAsync(ApiCredentials credentials, int contactId, ContactCommunicationItem communicationItem, object userState) {
            if ((this.AddOrUpdateContactCommunicationItemOperationCompleted == null)) {
                this.AddOrUpdateContactCommunicationItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddOrUpdateContactCommunicationItemOperationCompleted);
            }
            this.InvokeAsync("AddOrUpdateContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationItem}, this.AddOrUpdateContactCommunicationItemOperationCompleted, userState);
        }
        
        private void OnAddOrUpdateContactCommunicationItemOperationCompleted(object arg) {
            if ((this.addOrUpdateContactCommunicationItemCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addOrUpdateContactCommunicationItemCompletedHandler(this, new AddOrUpdateContactCommunicationItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/DeleteContactCommunicationItem", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteContactCommunicationItem(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            this.Invoke("DeleteContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationType,
                        communicationDescription});
        }
        
        /// <remarks/>
        public void DeleteContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            this.DeleteContactCommunicationItemAsync(credentials, contactId, communicationType, communicationDescription, null);
        }
        
        /// <remarks/>
        public void DeleteContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription, object userState) {
            if ((this.DeleteContactCommunicationItemOperationCompleted == null)) {
                this.DeleteContactCommunicationItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteContactCommunicationItemOperationCompleted);
            }
            this.InvokeAsync("DeleteContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationType,
                        communicationDescription}, this.DeleteContactCommunicationItemOperationCompleted, userState);
        }
        
        private void OnDeleteContactCommunicationItemOperationCompleted(object arg) {
            if ((this.deleteContactCommunicationItemCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteContactCommunicationItemCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/SetDefaultContactCommunicationItem", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactCommunicationItem SetDefaultContactCommunicationItem(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            object[] results = this.Invoke("SetDefaultContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationType,
                        communicationDescription});
            return ((ContactCommunicationItem)(results[0]));
        }
        
        /// <remarks/>
        public void SetDefaultContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            this.SetDefaultContactCommunicationItemAsync(credentials, contactId, communicationType, communicationDescription, null);
        }
        
        /// <remarks/>
        public void SetDefaultContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription, object userState) {
            if ((this.SetDefaultContactCommunicationItemOperationCompleted == null)) {
                this.SetDefaultContactCommunicationItemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDefaultContactCommunicationItemOperationCompleted);
            }
            this.InvokeAsync("SetDefaultContactCommunicationItem", new object[] {
                        credentials,
                        contactId,
                        communicationType,
                        communicationDescription}, this.SetDefaultContactCommunicationItemOperationCompleted, userState);
        }
        
        private void OnSetDefaultContactCommunicationItemOperationCompleted(object arg) {
            if ((this.setDefaultContactCommunicationItemCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.setDefaultContactCommunicationItemCompletedHandler(this, new SetDefaultContactCommunicationItemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetContact", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Contact GetContact(ApiCredentials credentials, int id) {
            object[] results = this.Invoke("GetContact", new object[] {
                        credentials,
                        id});
            return ((Contact)(results[0]));
        }
        
        /// <remarks/>
        public void GetContactAsync(ApiCredentials credentials, int id) {
            this.GetContactAsync(credentials, id, null);
        }
        
        /// <remarks/>
        public void GetContactAsync(ApiCredentials credentials, int id, object userState) {
            if ((this.GetContactOperationCompleted == null)) {
                this.GetContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContactOperationCompleted);
            }
            this.InvokeAsync("GetContact", new object[] {
                        credentials,
                        id}, this.GetContactOperationCompleted, userState);
        }
        
        private void OnGetContactOperationCompleted(object arg) {
            if ((this.getContactCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getContactCompletedHandler(this, new GetContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/LoadContact", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Contact LoadContact(ApiCredentials credentials, int id) {
            object[] results = this.Invoke("LoadContact", new object[] {
                        credentials,
                        id});
            return ((Contact)(results[0]));
        }
        
        /// <remarks/>
        public void LoadContactAsync(ApiCredentials credentials, int id) {
            this.LoadContactAsync(credentials, id, null);
        }
        
        /// <remarks/>
        public void LoadContactAsync(ApiCredentials credentials, int id, object userState) {
            if ((this.LoadContactOperationCompleted == null)) {
                this.LoadContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadContactOperationCompleted);
            }
            this.InvokeAsync("LoadContact", new object[] {
                        credentials,
                        id}, this.LoadContactOperationCompleted, userState);
        }
        
        private void OnLoadContactOperationCompleted(object arg) {
            if ((this.loadContactCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.loadContactCompletedHandler(this, new LoadContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/AddOrUpdateContact", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Contact AddOrUpdateContact(ApiCredentials credentials, Contact contact) {
            object[] results = this.Invoke("AddOrUpdateContact", new object[] {
                        credentials,
                        contact});
            return ((Contact)(results[0]));
        }
        
        /// <remarks/>
        public void AddOrUpdateContactAsync(ApiCredentials credentials, Contact contact) {
            this.AddOrUpdateContactAsync(credentials, contact, null);
        }
        
        /// <remarks/>
        public void AddOrUpdateContactAsync(ApiCredentials credentials, Contact contact, object userState) {
            if ((this.AddOrUpdateContactOperationCompleted == null)) {
                this.AddOrUpdateContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddOrUpdateContactOperationCompleted);
            }
            this.InvokeAsync("AddOrUpdateContact", new object[] {
                        credentials,
                        contact}, this.AddOrUpdateContactOperationCompleted, userState);
        }
        
        private void OnAddOrUpdateContactOperationCompleted(object arg) {
            if ((this.addOrUpdateContactCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addOrUpdateContactCompletedHandler(this, new AddOrUpdateContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/DeleteContact", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteContact(ApiCredentials credentials, int id) {
            this.Invoke("DeleteContact", new object[] {
                        credentials,
                        id});
        }
        
        /// <remarks/>
        public void DeleteContactAsync(ApiCredentials credentials, int id) {
            this.DeleteContactAsync(credentials, id, null);
        }
        
        /// <remarks/>
        public void DeleteContactAsync(ApiCredentials credentials, int id, object userState) {
            if ((this.DeleteContactOperationCompleted == null)) {
                this.DeleteContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteContactOperationCompleted);
            }
            this.InvokeAsync("DeleteContact", new object[] {
                        credentials,
                        id}, this.DeleteContactOperationCompleted, userState);
        }
        
        private void OnDeleteContactOperationCompleted(object arg) {
            if ((this.deleteContactCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.deleteContactCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/FindContacts", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactFindResult[] FindContacts(ApiCredentials credentials, string conditions, string orderBy, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> limit, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> skip, string marketingGroupFilter, string[] returnFields) {
            object[] results = this.Invoke("FindContacts", new object[] {
                        credentials,
                        conditions,
                        orderBy,
                        limit,
                        skip,
                        marketingGroupFilter,
                        returnFields});
            return ((ContactFindResult[])(results[0]));
        }
        
        /// <remarks/>
        public void FindContactsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, string marketingGroupFilter, string[] returnFields) {
            this.FindContactsAsync(credentials, conditions, orderBy, limit, skip, marketingGroupFilter, returnFields, null);
        }
        
        /// <remarks/>
        public void FindContactsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, string marketingGroupFilter, string[] returnFields, object userState) {
            if ((this.FindContactsOperationCompleted == null)) {
                this.FindContactsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindContactsOperationCompleted);
            }
            this.InvokeAsync("FindContacts", new object[] {
                        credentials,
                        conditions,
                        orderBy,
                        limit,
                        skip,
                        marketingGroupFilter,
                        returnFields}, this.FindContactsOperationCompleted, userState);
        }
        
        private void OnFindContactsOperationCompleted(object arg) {
            if ((this.findContactsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findContactsCompletedHandler(this, new FindContactsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/FindContactCount", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int FindContactCount(ApiCredentials credentials, string conditions) {
            object[] results = this.Invoke("FindContactCount", new object[] {
                        credentials,
                        conditions});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void FindContactCountAsync(ApiCredentials credentials, string conditions) {
            this.FindContactCountAsync(credentials, conditions, null);
        }
        
        /// <remarks/>
        public void FindContactCountAsync(ApiCredentials credentials, string conditions, object userState) {
            if ((this.FindContactCountOperationCompleted == null)) {
                this.FindContactCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindContactCountOperationCompleted);
            }
            this.InvokeAsync("FindContactCount", new object[] {
                        credentials,
                        conditions}, this.FindContactCountOperationCompleted, userState);
        }

        private void OnFindContactCountOperationCompleted(object arg) {
            if ((this.findContactCountCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findContactCountCompletedHandler(this, new FindContactCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/AddContactToGroup", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddContactToGroup(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            object[] results = this.Invoke("AddContactToGroup", new object[] {
                        credentials,
                        contactID,
                        groupID,
                        transactionNote});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void AddContactToGroupAsync(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            this.AddContactToGroupAsync(credentials, contactID, groupID, transactionNote, null);
        }
        
        /// <remarks/>
        public void AddContactToGroupAsync(ApiCredentials credentials, int contactID, int groupID, string transactionNote, object userState) {
            if ((this.AddContactToGroupOperationCompleted == null)) {
                this.AddContactToGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddContactToGroupOperationCompleted);
            }
            this.InvokeAsync("AddContactToGroup", new object[] {
                        credentials,
                        contactID,
                        groupID,
                        transactionNote}, this.AddContactToGroupOperationCompleted, userState);
        }
        
        private void OnAddContactToGroupOperationCompleted(object arg) {
            if ((this.addContactToGroupCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addContactToGroupCompletedHandler(this, new AddContactToGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/RemoveContactFromGroup", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RemoveContactFromGroup(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            object[] results = this.Invoke("RemoveContactFromGroup", new object[] {
                        credentials,
                        contactID,
                        groupID,
                        transactionNote});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void RemoveContactFromGroupAsync(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            this.RemoveContactFromGroupAsync(credentials, contactID, groupID, transactionNote, null);
        }
        
        /// <remarks/>
        public void RemoveContactFromGroupAsync(ApiCredentials credentials, int contactID, int groupID, string transactionNote, object userState) {
            if ((this.RemoveContactFromGroupOperationCompleted == null)) {
                this.RemoveContactFromGroupOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveContactFromGroupOperationCompleted);
            }
            this.InvokeAsync("RemoveContactFromGroup", new object[] {
                        credentials,
                        contactID,
                        groupID,
                        transactionNote}, this.RemoveContactFromGroupOperationCompleted, userState);
        }
        
        private void OnRemoveContactFromGroupOperationCompleted(object arg) {
            if ((this.removeContactFromGroupCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.removeContactFromGroupCompletedHandler(this, new RemoveContactFromGroupCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/Authenticate", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AuthenticationResponse Authenticate(ApiCredentials credentials, string email, string loginpw, string machineId, string portalName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<int> contactId) {
            object[] results = this.Invoke("Authenticate", new object[] {
                        credentials,
                        email,
                        loginpw,
                        machineId,
                        portalName,
                        contactId});
            return ((AuthenticationResponse)(results[0]));
        }
        
        /// <remarks/>
        public void AuthenticateAsync(ApiCredentials credentials, string email, string loginpw, string machineId, string portalName, System.Nullable<int> contactId) {
            this.AuthenticateAsync(credentials, email, loginpw, machineId, portalName, contactId, null);
        }
        
        /// <remarks/>
        public void AuthenticateAsync(ApiCredentials credentials, string email, string loginpw, string machineId, string portalName, System.Nullable<int> contactId, object userState) {
            if ((this.AuthenticateOperationCompleted == null)) {
                this.AuthenticateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAuthenticateOperationCompleted);
            }
            this.InvokeAsync("Authenticate", new object[] {
                        credentials,
                        email,
                        loginpw,
                        machineId,
                        portalName,
                        contactId}, this.AuthenticateOperationCompleted, userState);
        }
        
        private void OnAuthenticateOperationCompleted(object arg) {
            if ((this.authenticateCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.authenticateCompletedHandler(this, new AuthenticateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetPortalConfigSettings", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PortalConfigSettings GetPortalConfigSettings(ApiCredentials credentials, string portalName) {
            object[] results = this.Invoke("GetPortalConfigSettings", new object[] {
                        credentials,
                        portalName});
            return ((PortalConfigSettings)(results[0]));
        }
        
        /// <remarks/>
        public void GetPortalConfigSettingsAsync(ApiCredentials credentials, string portalName) {
            this.GetPortalConfigSettingsAsync(credentials, portalName, null);
        }
        
        /// <remarks/>
        public void GetPortalConfigSettingsAsync(ApiCredentials credentials, string portalName, object userState) {
            if ((this.GetPortalConfigSettingsOperationCompleted == null)) {
                this.GetPortalConfigSettingsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPortalConfigSettingsOperationCompleted);
            }
            this.InvokeAsync("GetPortalConfigSettings", new object[] {
                        credentials,
                        portalName}, this.GetPortalConfigSettingsOperationCompleted, userState);
        }
        
        private void OnGetPortalConfigSettingsOperationCompleted(object arg) {
            if ((this.getPortalConfigSettingsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPortalConfigSettingsCompletedHandler(this, new GetPortalConfigSettingsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetPortalSecurity", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PortalSecurity[] GetPortalSecurity(ApiCredentials credentials, int portalContactId) {
            object[] results = this.Invoke("GetPortalSecurity", new object[] {
                        credentials,
                        portalContactId});
            return ((PortalSecurity[])(results[0]));
        }
        
        /// <remarks/>
        public void GetPortalSecurityAsync(ApiCredentials credentials, int portalContactId) {
            this.GetPortalSecurityAsync(credentials, portalContactId, null);
        }
        
        /// <remarks/>
        public void GetPortalSecurityAsync(ApiCredentials credentials, int portalContactId, object userState) {
            if ((this.GetPortalSecurityOperationCompleted == null)) {
                this.GetPortalSecurityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPortalSecurityOperationCompleted);
            }
            this.InvokeAsync("GetPortalSecurity", new object[] {
                        credentials,
                        portalContactId}, this.GetPortalSecurityOperationCompleted, userState);
        }
        
        private void OnGetPortalSecurityOperationCompleted(object arg) {
            if ((this.getPortalSecurityCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPortalSecurityCompletedHandler(this, new GetPortalSecurityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetPortalLoginCustomizations", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PortalLoginCustomization GetPortalLoginCustomizations(ApiCredentials credentials, string portalName) {
            object[] results = this.Invoke("GetPortalLoginCustomizations", new object[] {
                        credentials,
                        portalName});
            return ((PortalLoginCustomization)(results[0]));
        }
        
        /// <remarks/>
        public void GetPortalLoginCustomizationsAsync(ApiCredentials credentials, string portalName) {
            this.GetPortalLoginCustomizationsAsync(credentials, portalName, null);
        }
        
        /// <remarks/>
        public void GetPortalLoginCustomizationsAsync(ApiCredentials credentials, string portalName, object userState) {
            if ((this.GetPortalLoginCustomizationsOperationCompleted == null)) {
                this.GetPortalLoginCustomizationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPortalLoginCustomizationsOperationCompleted);
            }
            this.InvokeAsync("GetPortalLoginCustomizations", new object[] {
                        credentials,
                        portalName}, this.GetPortalLoginCustomizationsOperationCompleted, userState);
        }
        
        private void OnGetPortalLoginCustomizationsOperationCompleted(object arg) {
            if ((this.getPortalLoginCustomizationsCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPortalLoginCustomizationsCompletedHandler(this, new GetPortalLoginCustomizationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/RequestPassword", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RequestPassword(ApiCredentials credentials, string emailAddress) {
            this.Invoke("RequestPassword", new object[] {
                        credentials,
                        emailAddress});
        }
        
        /// <remarks/>
        public void RequestPasswordAsync(ApiCredentials credentials, string emailAddress) {
            this.RequestPasswordAsync(credentials, emailAddress, null);
        }
        
        /// <remarks/>
        public void RequestPasswordAsync(ApiCredentials credentials, string emailAddress, object userState) {
            if ((this.RequestPasswordOperationCompleted == null)) {
                this.RequestPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRequestPasswordOperationCompleted);
            }
            this.InvokeAsync("RequestPassword", new object[] {
                        credentials,
                        emailAddress}, this.RequestPasswordOperationCompleted, userState);
        }
        
        private void OnRequestPasswordOperationCompleted(object arg) {
            if ((this.requestPasswordCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.requestPasswordCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetAvatarImage", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetAvatarImage(ApiCredentials credentials, string imageId, string portalName) {
            object[] results = this.Invoke("GetAvatarImage", new object[] {
                        credentials,
                        imageId,
                        portalName});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAvatarImageAsync(ApiCredentials credentials, string imageId, string portalName) {
            this.GetAvatarImageAsync(credentials, imageId, portalName, null);
        }
        
        /// <remarks/>
        public void GetAvatarImageAsync(ApiCredentials credentials, string imageId, string portalName, object userState) {
            if ((this.GetAvatarImageOperationCompleted == null)) {
                this.GetAvatarImageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAvatarImageOperationCompleted);
            }
            this.InvokeAsync("GetAvatarImage", new object[] {
                        credentials,
                        imageId,
                        portalName}, this.GetAvatarImageOperationCompleted, userState);
        }
        
        private void OnGetAvatarImageOperationCompleted(object arg) {
            if ((this.getAvatarImageCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAvatarImageCompletedHandler(this, new GetAvatarImageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/GetPresenceStatus", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactPresence GetPresenceStatus(ApiCredentials credentials, int contactId) {
            object[] results = this.Invoke("GetPresenceStatus", new object[] {
                        credentials,
                        contactId});
            return ((ContactPresence)(results[0]));
        }
        
        /// <remarks/>
        public void GetPresenceStatusAsync(ApiCredentials credentials, int contactId) {
            this.GetPresenceStatusAsync(credentials, contactId, null);
        }
        
        /// <remarks/>
        public void GetPresenceStatusAsync(ApiCredentials credentials, int contactId, object userState) {
            if ((this.GetPresenceStatusOperationCompleted == null)) {
                this.GetPresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPresenceStatusOperationCompleted);
            }
            this.InvokeAsync("GetPresenceStatus", new object[] {
                        credentials,
                        contactId}, this.GetPresenceStatusOperationCompleted, userState);
        }
        
        private void OnGetPresenceStatusOperationCompleted(object arg) {
            if ((this.getPresenceStatusCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPresenceStatusCompletedHandler(this, new GetPresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://connectwise.com/UpdatePresenceStatus", RequestNamespace="http://connectwise.com", ResponseNamespace="http://connectwise.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ContactPresence UpdatePresenceStatus(ApiCredentials credentials, int contactId, int presenceStatusValue) {
            object[] results = this.Invoke("UpdatePresenceStatus", new object[] {
                        credentials,
                        contactId,
                        presenceStatusValue});
            return ((ContactPresence)(results[0]));
        }
        
        /// <remarks/>
        public void UpdatePresenceStatusAsync(ApiCredentials credentials, int contactId, int presenceStatusValue) {
            this.UpdatePresenceStatusAsync(credentials, contactId, presenceStatusValue, null);
        }
        
        /// <remarks/>
        public void UpdatePresenceStatusAsync(ApiCredentials credentials, int contactId, int presenceStatusValue, object userState) {
            if ((this.UpdatePresenceStatusOperationCompleted == null)) {
                this.UpdatePresenceStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdatePresenceStatusOperationCompleted);
            }
            this.InvokeAsync("UpdatePresenceStatus", new object[] {
                        credentials,
                        contactId,
                        presenceStatusValue}, this.UpdatePresenceStatusOperationCompleted, userState);
        }
        
        private void OnUpdatePresenceStatusOperationCompleted(object arg) {
            if ((this.updatePresenceStatusCompletedHandler != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updatePresenceStatusCompletedHandler(this, new UpdatePresenceStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
