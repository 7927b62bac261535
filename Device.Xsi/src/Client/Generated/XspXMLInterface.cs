// XspXMLInterface documents of the XSI CTI interface (xsd.exe style): the request payloads, response, event,
// keepalive and their replies. Only the members the CTI client reads and writes.
namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface", IncludeInSchema=false)]
    public enum ItemChoiceType
    {
        authorization,
        credentials,
        ssoCredentials,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class ResponsePayloadEmptyRequestPayload
    {
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("requestPayload", Namespace="http://schema.broadsoft.com/XspXMLInterface", IsNullable=false)]
    [XmlInclude(typeof(ReleaseRequest)), XmlInclude(typeof(EscalateToSupervisorRequest)), XmlInclude(typeof(TalkRequest)),
     XmlInclude(typeof(ConsultativeTransferRequest)), XmlInclude(typeof(HoldRequest)), XmlInclude(typeof(BlindTransferRequest)),
     XmlInclude(typeof(TransmitDTMFRequest)), XmlInclude(typeof(DialRequest)), XmlInclude(typeof(DirectedCallPickupRequest)),
     XmlInclude(typeof(UpdateSubscriptionRequest)), XmlInclude(typeof(DeleteSubscriptionRequest)),
     XmlInclude(typeof(AddUserSubscriptionRequest)), XmlInclude(typeof(AddChannelRequest))]
    public partial class RequestPayload
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uri { get; set; }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string method { get; set; }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string @params { get; set; }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public XmlElement payload { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class ReleaseRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class EscalateToSupervisorRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class TalkRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class ConsultativeTransferRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class HoldRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class BlindTransferRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class TransmitDTMFRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class DialRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class DirectedCallPickupRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class UpdateSubscriptionRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class DeleteSubscriptionRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class AddUserSubscriptionRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    public class AddChannelRequest : RequestPayload { }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("response", Namespace="http://schema.broadsoft.com/XspXMLInterface", IsNullable=false)]
    public partial class Response
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string requestId { get; set; }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int statusCode { get; set; }

        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reason { get; set; }

        [XmlElement("payload", typeof(XmlElement))]
        public object Item { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("event", Namespace="http://schema.broadsoft.com/XspXMLInterface", IsNullable=false)]
    public class Event
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string requestId { get; set; }

        [XmlElement("eventData")]
        public XmlElement Item { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot("eventResponse", Namespace="http://schema.broadsoft.com/XspXMLInterface", IsNullable=false)]
    public class EventResponse
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string requestId { get; set; }

        [XmlElement("payload")]
        public XmlElement Item { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/XspXMLInterface", IsNullable=false)]
    public class keepalive
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string requestId { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/XspXMLInterface")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/XspXMLInterface", IsNullable=false)]
    public class keepaliveResponse
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string requestId { get; set; }
    }
}
