namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class BroadWorksAnywhereEndpoint : NetworkEndpoint
    {
    }
}
