namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class MeetMeConferencingUserBridge
    {
        [XmlElement(DataType="token")]
        public string bridgeId { get; set; }

        public string name { get; set; }

        [XmlElement(DataType="token")]
        public string phoneNumber { get; set; }

        [XmlElement(DataType="token")]
        public string extension { get; set; }

        public MeetMeConferencingConferencePorts ports { get; set; }

        public bool isActive { get; set; }

        public bool allowIndividualOutDial { get; set; }

        [XmlIgnore]
        public bool allowIndividualOutDialSpecified { get; set; }

        [XmlElement(DataType="token")]
        public string bridgeUri { get; set; }
    }
}
