namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CollaborateRoom {
        
        private CollaborateRoomSessionInfo roomSessionInfoField;
        
        private CollaborateRoomParticipant[] roomParticipantsField;
        
        public CollaborateRoomSessionInfo roomSessionInfo {
            get {
                return this.roomSessionInfoField;
            }
            set {
                this.roomSessionInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("roomParticipant", IsNullable=false)]
        public CollaborateRoomParticipant[] roomParticipants {
            get {
                return this.roomParticipantsField;
            }
            set {
                this.roomParticipantsField = value;
            }
        }
    }
}
