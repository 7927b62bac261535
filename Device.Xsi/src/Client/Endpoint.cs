namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NetworkEndpoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExecutiveAssistantEndpoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BroadWorksMobilityEndpoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoteOfficeEndpoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BroadWorksAnywhereEndpoint))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessEndpoint))]
    public abstract class Endpoint
    {
    }
}
