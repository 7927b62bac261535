namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class MessageMediaContent
    {
        [XmlElement(DataType="token")]
        public string description { get; set; }

        public MessageMediaFileType mediaType { get; set; }

        [XmlElement(DataType="base64Binary")]
        public byte[] content { get; set; }
    }
}
