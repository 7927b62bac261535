namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class Address
    {
        [XmlAttribute]
        public int countryCode { get; set; }

        [XmlIgnore]
        public bool countryCodeSpecified { get; set; }

        [XmlText(DataType="anyURI")]
        public string Value { get; set; }
    }
}
