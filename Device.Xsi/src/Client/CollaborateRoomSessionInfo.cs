namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomSessionInfo
    {
        private CollaborateRoomType roomTypeField;
        
        private bool roomTypeFieldSpecified;
        
        private string roomIdField;
        
        private EmptyContent lockedField;
        
        private string clientSessionInfoField;

        public CollaborateRoomType roomType
        {
            get
            {
                return this.roomTypeField;
            }
            set
            {
                this.roomTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool roomTypeSpecified
        {
            get
            {
                return this.roomTypeFieldSpecified;
            }
            set
            {
                this.roomTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string roomId
        {
            get
            {
                return this.roomIdField;
            }
            set
            {
                this.roomIdField = value;
            }
        }

        public EmptyContent locked
        {
            get
            {
                return this.lockedField;
            }
            set
            {
                this.lockedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string clientSessionInfo
        {
            get
            {
                return this.clientSessionInfoField;
            }
            set
            {
                this.clientSessionInfoField = value;
            }
        }
    }
}
