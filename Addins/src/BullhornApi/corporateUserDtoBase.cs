using System.Xml.Serialization;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Addins.BullhornApi {

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlInclude(typeof(corporateUserDto))]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    [XmlType(Namespace="http://user.entity.bullhorn.com/")]
    public abstract class corporateUserDtoBase : personDto {
        
        private int corporationIDField;

        private bool corporationIDFieldSpecified;

        private bool emailNotifyField;

        private bool emailNotifyFieldSpecified;

        private string emailSignatureField;

        private bool enabledField;

        private bool enabledFieldSpecified;

        private string externalEmailField;

        private bool inboundEmailEnabledField;

        private bool inboundEmailEnabledFieldSpecified;

        private bool isOutboundFaxEnabledField;

        private bool isOutboundFaxEnabledFieldSpecified;

        private loginRestrictions loginRestrictionsField;

        private string passwordField;

        private int primaryPrivateLabelIDField;

        private bool primaryPrivateLabelIDFieldSpecified;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int corporationID {
            get {
                return this.corporationIDField;
            }
            set {
                this.corporationIDField = value;
            }
        }
        
        [XmlIgnore()]
        public bool corporationIDSpecified {
            get {
                return this.corporationIDFieldSpecified;
            }
            set {
                this.corporationIDFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool emailNotify {
            get {
                return this.emailNotifyField;
            }
            set {
                this.emailNotifyField = value;
            }
        }
        
        [XmlIgnore()]
        public bool emailNotifySpecified {
            get {
                return this.emailNotifyFieldSpecified;
            }
            set {
                this.emailNotifyFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string emailSignature {
            get {
                return this.emailSignatureField;
            }
            set {
                this.emailSignatureField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [XmlIgnore()]
        public bool enabledSpecified {
            get {
                return this.enabledFieldSpecified;
            }
            set {
                this.enabledFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string externalEmail {
            get {
                return this.externalEmailField;
            }
            set {
                this.externalEmailField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool inboundEmailEnabled {
            get {
                return this.inboundEmailEnabledField;
            }
            set {
                this.inboundEmailEnabledField = value;
            }
        }
        
        [XmlIgnore()]
        public bool inboundEmailEnabledSpecified {
            get {
                return this.inboundEmailEnabledFieldSpecified;
            }
            set {
                this.inboundEmailEnabledFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isOutboundFaxEnabled {
            get {
                return this.isOutboundFaxEnabledField;
            }
            set {
                this.isOutboundFaxEnabledField = value;
            }
        }
        
        [XmlIgnore()]
        public bool isOutboundFaxEnabledSpecified {
            get {
                return this.isOutboundFaxEnabledFieldSpecified;
            }
            set {
                this.isOutboundFaxEnabledFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public loginRestrictions loginRestrictions {
            get {
                return this.loginRestrictionsField;
            }
            set {
                this.loginRestrictionsField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int primaryPrivateLabelID {
            get {
                return this.primaryPrivateLabelIDField;
            }
            set {
                this.primaryPrivateLabelIDField = value;
            }
        }
        
        [XmlIgnore()]
        public bool primaryPrivateLabelIDSpecified {
            get {
                return this.primaryPrivateLabelIDFieldSpecified;
            }
            set {
                this.primaryPrivateLabelIDFieldSpecified = value;
            }
        }
    }
}
