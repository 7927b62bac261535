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
    public class apiGetEntityTemplateDataResult : apiResult {
        
        private apiGetEntityTemplateDataResultEntry[] attributesField;

        private int dataIdField;

        private bool dataIdFieldSpecified;

        private int targetEntityIdField;

        private bool targetEntityIdFieldSpecified;

        private int templateIdField;

        private bool templateIdFieldSpecified;

        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("entry", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public apiGetEntityTemplateDataResultEntry[] attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int dataId {
            get {
                return this.dataIdField;
            }
            set {
                this.dataIdField = value;
            }
        }
        
        [XmlIgnore()]
        public bool dataIdSpecified {
            get {
                return this.dataIdFieldSpecified;
            }
            set {
                this.dataIdFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int targetEntityId {
            get {
                return this.targetEntityIdField;
            }
            set {
                this.targetEntityIdField = value;
            }
        }
        
        [XmlIgnore()]
        public bool targetEntityIdSpecified {
            get {
                return this.targetEntityIdFieldSpecified;
            }
            set {
                this.targetEntityIdFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int templateId {
            get {
                return this.templateIdField;
            }
            set {
                this.templateIdField = value;
            }
        }
        
        [XmlIgnore()]
        public bool templateIdSpecified {
            get {
                return this.templateIdFieldSpecified;
            }
            set {
                this.templateIdFieldSpecified = value;
            }
        }
    }

    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://result.apiservice.bullhorn.com/")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    public class apiGetEntityTemplateDataResultEntry {
        
        private int keyField;

        private bool keyFieldSpecified;

        private object valueField;

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [XmlIgnore()]
        public bool keySpecified {
            get {
                return this.keyFieldSpecified;
            }
            set {
                this.keyFieldSpecified = value;
            }
        }
        
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public object value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
