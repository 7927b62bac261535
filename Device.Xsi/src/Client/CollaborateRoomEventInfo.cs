namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomEventInfo
    {
        public EmptyContent @lock { get; set; }

        [XmlElement(DataType="token")]
        public string clientSessionInfo { get; set; }
    }
}
