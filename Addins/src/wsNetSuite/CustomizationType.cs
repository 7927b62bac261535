namespace Addins.wsNetSuite {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:core_2012_2.platform.webservices.netsuite.com")]
    public class CustomizationType {
        [XmlAttribute]  public  GetCustomizationType getCustomizationType              { get; set; }
        [XmlIgnore]     public  bool                 getCustomizationTypeSpecified    { get; set; }
    }
}
