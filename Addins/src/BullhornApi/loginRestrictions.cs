using System.Xml.Serialization;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Addins.BullhornApi {

    [Serializable()]
    [XmlType(Namespace="http://types.entity.bullhorn.com/")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    public class loginRestrictions {
        
        private string ipAddressField;

        private string timeEndField;

        private string timeStartField;

        private System.Nullable<dayOfWeek>[] weekDaysField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string timeEnd {
            get {
                return this.timeEndField;
            }
            set {
                this.timeEndField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string timeStart {
            get {
                return this.timeStartField;
            }
            set {
                this.timeStartField = value;
            }
        }
        
        [XmlElement("weekDays", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<dayOfWeek>[] weekDays {
            get {
                return this.weekDaysField;
            }
            set {
                this.weekDaysField = value;
            }
        }
    }
}
