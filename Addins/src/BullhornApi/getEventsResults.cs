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
    [XmlType(Namespace="http://result.dataevent.bullhorn.com/")]
    public class getEventsResults {
        
        private dataEvent[] eventsField;

        private long requestIdField;

        [XmlElement("events", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public dataEvent[] events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long requestId {
            get {
                return this.requestIdField;
            }
            set {
                this.requestIdField = value;
            }
        }
    }
}
