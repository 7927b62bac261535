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
    public class apiGetUserPrimaryDepartmentIdResult : apiResult {
        
        private int departmentIdField;

        private bool departmentIdFieldSpecified;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int departmentId {
            get {
                return this.departmentIdField;
            }
            set {
                this.departmentIdField = value;
            }
        }
        
        [XmlIgnore()]
        public bool departmentIdSpecified {
            get {
                return this.departmentIdFieldSpecified;
            }
            set {
                this.departmentIdFieldSpecified = value;
            }
        }
    }
}
