using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Addins.wsNetSuite {
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [Serializable()]
    [XmlType(Namespace="urn:common_2012_2.platform.webservices.netsuite.com")]
    public class CustomerCategorySearchBasic : SearchRecord {
        
        private SearchMultiSelectField externalIdField;
        
        private SearchStringField externalIdStringField;
        
        private SearchMultiSelectField internalIdField;
        
        private SearchLongField internalIdNumberField;
        
        private SearchBooleanField isInactiveField;
        
        private SearchStringField nameField;
        
        public SearchMultiSelectField externalId {
            get {
                return this.externalIdField;
            }
            set {
                this.externalIdField = value;
            }
        }
        
        public SearchStringField externalIdString {
            get {
                return this.externalIdStringField;
            }
            set {
                this.externalIdStringField = value;
            }
        }
        
        public SearchMultiSelectField internalId {
            get {
                return this.internalIdField;
            }
            set {
                this.internalIdField = value;
            }
        }
        
        public SearchLongField internalIdNumber {
            get {
                return this.internalIdNumberField;
            }
            set {
                this.internalIdNumberField = value;
            }
        }
        
        public SearchBooleanField isInactive {
            get {
                return this.isInactiveField;
            }
            set {
                this.isInactiveField = value;
            }
        }
        
        public SearchStringField name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
