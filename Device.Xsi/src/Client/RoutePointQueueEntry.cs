namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class RoutePointQueueEntry {
        
        private string callIdField;
        
        private string extTrackingIdField;
        
        private PartyInformation remotePartyField;
        
        private long addTimeField;
        
        private bool addTimeFieldSpecified;
        
        private long removeTimeField;
        
        private bool removeTimeFieldSpecified;
        
        private EmptyContent bouncedField;
        
        private string routePointNameField;
        
        private Address routePointNumberField;
        
        private PlayCollectInfo playCollectInfoField;
        
        private EmptyContent outgoingCallField;
        
        private long outgoingCallAnswerTimeField;
        
        private bool outgoingCallAnswerTimeFieldSpecified;
        
        private string answeringUserIdField;
        
        private string answeringCallIdField;
        
        private string answeringNetworkCallIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string callId {
            get {
                return this.callIdField;
            }
            set {
                this.callIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string extTrackingId {
            get {
                return this.extTrackingIdField;
            }
            set {
                this.extTrackingIdField = value;
            }
        }
        
        public PartyInformation remoteParty {
            get {
                return this.remotePartyField;
            }
            set {
                this.remotePartyField = value;
            }
        }
        
        public long addTime {
            get {
                return this.addTimeField;
            }
            set {
                this.addTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool addTimeSpecified {
            get {
                return this.addTimeFieldSpecified;
            }
            set {
                this.addTimeFieldSpecified = value;
            }
        }
        
        public long removeTime {
            get {
                return this.removeTimeField;
            }
            set {
                this.removeTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool removeTimeSpecified {
            get {
                return this.removeTimeFieldSpecified;
            }
            set {
                this.removeTimeFieldSpecified = value;
            }
        }
        
        public EmptyContent bounced {
            get {
                return this.bouncedField;
            }
            set {
                this.bouncedField = value;
            }
        }
        
        public string routePointName {
            get {
                return this.routePointNameField;
            }
            set {
                this.routePointNameField = value;
            }
        }
        
        public Address routePointNumber {
            get {
                return this.routePointNumberField;
            }
            set {
                this.routePointNumberField = value;
            }
        }
        
        public PlayCollectInfo playCollectInfo {
            get {
                return this.playCollectInfoField;
            }
            set {
                this.playCollectInfoField = value;
            }
        }
        
        public EmptyContent outgoingCall {
            get {
                return this.outgoingCallField;
            }
            set {
                this.outgoingCallField = value;
            }
        }
        
        public long outgoingCallAnswerTime {
            get {
                return this.outgoingCallAnswerTimeField;
            }
            set {
                this.outgoingCallAnswerTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool outgoingCallAnswerTimeSpecified {
            get {
                return this.outgoingCallAnswerTimeFieldSpecified;
            }
            set {
                this.outgoingCallAnswerTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string answeringUserId {
            get {
                return this.answeringUserIdField;
            }
            set {
                this.answeringUserIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string answeringCallId {
            get {
                return this.answeringCallIdField;
            }
            set {
                this.answeringCallIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string answeringNetworkCallId {
            get {
                return this.answeringNetworkCallIdField;
            }
            set {
                this.answeringNetworkCallIdField = value;
            }
        }
    }
}
