namespace Addins.CWContact {
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://connectwise.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AuthenticationResponse {
        
        private string sessionIDField;
        
        private int companyIdField;
        
        private int contactIdField;
        
        private bool hasErrorField;
        
        private string errorTypeField;
        
        private string errorMessageField;
        
        private string portalCompanyNameField;
        
        private int portalConfigIdField;
        
        private string machineIdField;

        private int configIdField;

        /// <remarks/>
        public string SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        /// <remarks/>
        public int CompanyId {
            get {
                return this.companyIdField;
            }
            set {
                this.companyIdField = value;
            }
        }
        
        /// <remarks/>
        public int ContactId {
            get {
                return this.contactIdField;
            }
            set {
                this.contactIdField = value;
            }
        }
        
        /// <remarks/>
        public bool HasError {
            get {
                return this.hasErrorField;
            }
            set {
                this.hasErrorField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorType {
            get {
                return this.errorTypeField;
            }
            set {
                this.errorTypeField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        /// <remarks/>
        public string PortalCompanyName {
            get {
                return this.portalCompanyNameField;
            }
            set {
                this.portalCompanyNameField = value;
            }
        }
        
        /// <remarks/>
        public int PortalConfigId {
            get {
                return this.portalConfigIdField;
            }
            set {
                this.portalConfigIdField = value;
            }
        }
        
        /// <remarks/>
        public string MachineId {
            get {
                return this.machineIdField;
            }
            set {
                this.machineIdField = value;
            }
        }
        
        /// <remarks/>
        public int ConfigId {
            get {
                return this.configIdField;
            }
            set {
                this.configIdField = value;
            }
        }
    }
}
