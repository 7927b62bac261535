namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomParticipant
    {
        [XmlElement(DataType="token")]
        public string callId { get; set; }

        public PartyInformation partyInformation { get; set; }

        public EmptyContent activeTalker { get; set; }

        public EmptyContent owner { get; set; }

        public EmptyContent muted { get; set; }
    }
}
