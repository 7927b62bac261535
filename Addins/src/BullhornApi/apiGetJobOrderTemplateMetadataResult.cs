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
    public class apiGetJobOrderTemplateMetadataResult : apiResult {
        
        private jobOrderTemplateAttributeDto[] attributesField;

        private jobOrderTemplateDto templateField;

        [XmlElement("attributes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public jobOrderTemplateAttributeDto[] attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public jobOrderTemplateDto template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
    }
}
