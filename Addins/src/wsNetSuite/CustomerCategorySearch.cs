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
    public class CustomerCategorySearch : SearchRecord {
        
        private CustomerCategorySearchBasic basicField;
        
        private EmployeeSearchBasic userJoinField;
        
        public CustomerCategorySearchBasic basic {
            get {
                return this.basicField;
            }
            set {
                this.basicField = value;
            }
        }
        
        public EmployeeSearchBasic userJoin {
            get {
                return this.userJoinField;
            }
            set {
                this.userJoinField = value;
            }
        }
    }
}
