namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomEvent
    {
        public CollaborateRoomEventInfo collaborateRoomInfo { get; set; }

        [XmlArrayItem("roomParticipant", IsNullable=false)]
        public CollaborateRoomParticipant[] collaborateRoomParticipants { get; set; }
    }
}
