// XSI call-centre documents (xsd.exe style): the agent's CallCenter service, unavailable codes, supervisors,
// disposition codes and DNIS. Only the members the present code reads and writes.
namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallCenter
    {
        public AgentState agentACDState { get; set; }

        [XmlIgnore]
        public bool agentACDStateSpecified { get; set; }

        [XmlElement(DataType="token")]
        public string agentUnavailableCode { get; set; }

        [XmlIgnore]
        public bool agentUnavailableCodeSpecified { get; set; }

        public bool makeOutgoingCallsAsCallCenter { get; set; }

        [XmlIgnore]
        public bool makeOutgoingCallsAsCallCenterSpecified { get; set; }

        public DNISKey outgoingCallDNIS { get; set; }

        [XmlIgnore]
        public bool outgoingCallDNISSpecified { get; set; }

        [XmlArrayItem("callCenterDetails", IsNullable=false)]
        public CallCenterDetails[] callCenterList { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallCenterDetails
    {
        [XmlElement(DataType="token")]
        public string serviceUserId { get; set; }

        [XmlElement(DataType="token")]
        public string phoneNumber { get; set; }

        public bool available { get; set; }

        [XmlIgnore]
        public bool availableSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class DNISKey
    {
        [XmlElement(DataType="token")]
        public string serviceUserId { get; set; }

        [XmlElement(DataType="token")]
        public string name { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ACDAgentUnavailableCodes
    {
        public bool enableAgentUnavailableCodes { get; set; }

        [XmlArrayItem("unavailableCodeDetail", IsNullable=false)]
        public ACDAgentUnavailableCodeDetail[] unavailableCodes { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDAgentUnavailableCodeDetail
    {
        [XmlElement(DataType="token")]
        public string code { get; set; }

        public string description { get; set; }

        public bool active { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Supervisors
    {
        [XmlArrayItem("callCenter", IsNullable=false)]
        public SupervisorsCallCenter[] callCenters { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public class SupervisorsCallCenter
    {
        [XmlElement(DataType="token")]
        public string serviceUserID { get; set; }

        [XmlArrayItem("supervisorDetails", IsNullable=false)]
        public UserDetailInfo[] supervisorList { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class UserDetailInfo
    {
        [XmlElement(DataType="token")]
        public string userId { get; set; }

        public string firstName { get; set; }

        public string lastName { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot("CallDispositionCodes", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ACDCallDispostionCodes
    {
        [XmlElement("dispositionCode")]
        public ACDCallDispositionCodeDetail[] dispositionCode { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDCallDispositionCodeDetail
    {
        [XmlElement(DataType="token")]
        public string code { get; set; }

        public string description { get; set; }

        public bool active { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ACDDNIS
    {
        [XmlElement("dnis")]
        public ACDDNISInfo[] dnis { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class ACDDNISInfo
    {
        [XmlElement(DataType="token")]
        public string name { get; set; }

        [XmlElement(DataType="token")]
        public string phoneNumber { get; set; }
    }
}
