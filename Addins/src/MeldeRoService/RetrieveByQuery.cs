namespace Addins.MeldeRoService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.meldero.com/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.meldero.com/", IsNullable=false)]
    public class TicketHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string guidField;

        private System.Xml.XmlAttribute[] anyAttrField;

        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.meldero.com/")]
    public class MeldeRoDocumentData {
        
        private long idField;
        
        private System.DateTime createdAtField;
        
        private string createdByField;
        
        private System.DateTime lastUpdatedAtField;
        
        private string lastUpdatedByField;
        
        private string descriptionField;
        
        private string folderField;
        
        private long userGroupField;
        
        private long territoryField;
        
        private int languageCodeField;
        
        private long userIdField;
        
        private long organisationIdField;
        
        private int linkedEntityTypeField;
        
        private long linkedEntityIdField;
        
        private string fileNameField;
        
        private string fileCodeField;
        
        private int fileSizeField;
        
        private string fileExtensionField;
        
        private bool isAllowedAsAttachmentField;
        
        private System.DateTime uploadedAtField;
        
        private byte uploadCountField;
        
        public long ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public System.DateTime CreatedAt {
            get {
                return this.createdAtField;
            }
            set {
                this.createdAtField = value;
            }
        }
        
        public string CreatedBy {
            get {
                return this.createdByField;
            }
            set {
                this.createdByField = value;
            }
        }
        
        public System.DateTime LastUpdatedAt {
            get {
                return this.lastUpdatedAtField;
            }
            set {
                this.lastUpdatedAtField = value;
            }
        }
        
        public string LastUpdatedBy {
            get {
                return this.lastUpdatedByField;
            }
            set {
                this.lastUpdatedByField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string Folder {
            get {
                return this.folderField;
            }
            set {
                this.folderField = value;
            }
        }
        
        public long UserGroup {
            get {
                return this.userGroupField;
            }
            set {
                this.userGroupField = value;
            }
        }
        
        public long Territory {
            get {
                return this.territoryField;
            }
            set {
                this.territoryField = value;
            }
        }
        
        public int LanguageCode {
            get {
                return this.languageCodeField;
            }
            set {
                this.languageCodeField = value;
            }
        }
        
        public long UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        public long OrganisationId {
            get {
                return this.organisationIdField;
            }
            set {
                this.organisationIdField = value;
            }
        }
        
        public int LinkedEntityType {
            get {
                return this.linkedEntityTypeField;
            }
            set {
                this.linkedEntityTypeField = value;
            }
        }
        
        public long LinkedEntityId {
            get {
                return this.linkedEntityIdField;
            }
            set {
                this.linkedEntityIdField = value;
            }
        }
        
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public string FileCode {
            get {
                return this.fileCodeField;
            }
            set {
                this.fileCodeField = value;
            }
        }
        
        public int FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }
        
        public string FileExtension {
            get {
                return this.fileExtensionField;
            }
            set {
                this.fileExtensionField = value;
            }
        }
        
        public bool IsAllowedAsAttachment {
            get {
                return this.isAllowedAsAttachmentField;
            }
            set {
                this.isAllowedAsAttachmentField = value;
            }
        }
        
        public System.DateTime UploadedAt {
            get {
                return this.uploadedAtField;
            }
            set {
                this.uploadedAtField = value;
            }
        }
        
        public byte UploadCount {
            get {
                return this.uploadCountField;
            }
            set {
                this.uploadCountField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.meldero.com/")]
    public class RetrieveByQueryResultRow {
        
        private string[] fieldValuesField;
        
        public string[] FieldValues {
            get {
                return this.fieldValuesField;
            }
            set {
                this.fieldValuesField = value;
            }
        }
    }
}
