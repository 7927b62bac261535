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
    public class apiGetDepartmentUserIdsResult : apiResult {
        
        private System.Nullable<int>[] userIdsField;

        [XmlElement("userIds", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<int>[] userIds {
            get {
                return this.userIdsField;
            }
            set {
                this.userIdsField = value;
            }
        }
    }
}
