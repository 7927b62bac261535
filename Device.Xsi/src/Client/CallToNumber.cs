namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallToNumber
    {
        public CallToNumberType type { get; set; }

        public int alternateNumberId { get; set; }

        [XmlIgnore]
        public bool alternateNumberIdSpecified { get; set; }

        [XmlElement(DataType="token")]
        public string mobilePhoneNumber { get; set; }
    }
}
