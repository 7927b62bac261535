namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class SpeedDial100Entry
    {
        public int speedCode { get; set; }

        [XmlElement(DataType="token")]
        public string phoneNumber { get; set; }

        [XmlElement(DataType="token", IsNullable=true)]
        public string description { get; set; }
    }
}
