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
    public class apiSaveResult : apiResult {
        
        private abstractDto dtoField;

        private string[] validationErrorsField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public abstractDto dto {
            get {
                return this.dtoField;
            }
            set {
                this.dtoField = value;
            }
        }
        
        [XmlElement("validationErrors", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public string[] validationErrors {
            get {
                return this.validationErrorsField;
            }
            set {
                this.validationErrorsField = value;
            }
        }
    }
}
