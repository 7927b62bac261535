using System.Xml.Serialization;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Addins.BullhornApi {

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    [XmlType(Namespace="http://result.apiservice.bullhorn.com/")]
    public class apiGetUserTemplateMetadataResult : apiResult {
        
        private userTemplateAttributeDto[] attributesField;

        private userTemplateDto templateField;

        [XmlElement("attributes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public userTemplateAttributeDto[] attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public userTemplateDto template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
    }
}
