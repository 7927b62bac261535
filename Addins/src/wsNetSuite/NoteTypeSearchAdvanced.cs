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
    [XmlType(Namespace="urn:accounting_2012_2.lists.webservices.netsuite.com")]
    public class NoteTypeSearchAdvanced : SearchRecord {
        
        private NoteTypeSearch criteriaField;
        
        private NoteTypeSearchRow columnsField;
        
        private string savedSearchIdField;
        
        private string savedSearchScriptIdField;
        
        public NoteTypeSearch criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
            }
        }
        
        public NoteTypeSearchRow columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
        
        [XmlAttribute()]
        public string savedSearchId {
            get {
                return this.savedSearchIdField;
            }
            set {
                this.savedSearchIdField = value;
            }
        }
        
        [XmlAttribute()]
        public string savedSearchScriptId {
            get {
                return this.savedSearchScriptIdField;
            }
            set {
                this.savedSearchScriptIdField = value;
            }
        }
    }
}
