namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferencingConferencePorts
    {
        [XmlElement("quantity", typeof(int)), XmlElement("unlimited", typeof(bool))]
        public object Item { get; set; }
    }
}
