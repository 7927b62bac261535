namespace Device.Xsi.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ExecutiveAlerting
    {

        private ExecutiveAlertingMode alertingModeField;

        private bool alertingModeFieldSpecified;

        private ExecutiveAlertingCallingLineIdNameMode alertingCallingLineIdNameModeField;

        private bool alertingCallingLineIdNameModeFieldSpecified;

        private string alertingCustomCallingLineIdNameField;

        private string unicodeAlertingCustomCallingLineIdNameField;

        private ExecutiveAlertingCallingLineIdPhoneNumberMode alertingCallingLineIdPhoneNumberModeField;

        private bool alertingCallingLineIdPhoneNumberModeFieldSpecified;

        private string alertingCustomCallingLineIdPhoneNumberField;

        private int callPushRecallNumberOfRingsField;

        private bool callPushRecallNumberOfRingsFieldSpecified;

        private int nextAssistantNumberOfRingsField;

        private bool nextAssistantNumberOfRingsFieldSpecified;

        private bool enableRolloverField;

        private bool enableRolloverFieldSpecified;

        private int rolloverWaitTimeSecondsField;

        private bool rolloverWaitTimeSecondsFieldSpecified;

        private ExecutiveRolloverActionType rolloverActionField;

        private bool rolloverActionFieldSpecified;

        private string rolloverForwardToPhoneNumberField;

        public ExecutiveAlertingMode alertingMode
        {
            get
            {
                return this.alertingModeField;
            }
            set
            {
                this.alertingModeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertingModeSpecified
        {
            get
            {
                return this.alertingModeFieldSpecified;
            }
            set
            {
                this.alertingModeFieldSpecified = value;
            }
        }

        public ExecutiveAlertingCallingLineIdNameMode alertingCallingLineIdNameMode
        {
            get
            {
                return this.alertingCallingLineIdNameModeField;
            }
            set
            {
                this.alertingCallingLineIdNameModeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertingCallingLineIdNameModeSpecified
        {
            get
            {
                return this.alertingCallingLineIdNameModeFieldSpecified;
            }
            set
            {
                this.alertingCallingLineIdNameModeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string alertingCustomCallingLineIdName
        {
            get
            {
                return this.alertingCustomCallingLineIdNameField;
            }
            set
            {
                this.alertingCustomCallingLineIdNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string unicodeAlertingCustomCallingLineIdName
        {
            get
            {
                return this.unicodeAlertingCustomCallingLineIdNameField;
            }
            set
            {
                this.unicodeAlertingCustomCallingLineIdNameField = value;
            }
        }

        public ExecutiveAlertingCallingLineIdPhoneNumberMode alertingCallingLineIdPhoneNumberMode
        {
            get
            {
                return this.alertingCallingLineIdPhoneNumberModeField;
            }
            set
            {
                this.alertingCallingLineIdPhoneNumberModeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertingCallingLineIdPhoneNumberModeSpecified
        {
            get
            {
                return this.alertingCallingLineIdPhoneNumberModeFieldSpecified;
            }
            set
            {
                this.alertingCallingLineIdPhoneNumberModeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string alertingCustomCallingLineIdPhoneNumber
        {
            get
            {
                return this.alertingCustomCallingLineIdPhoneNumberField;
            }
            set
            {
                this.alertingCustomCallingLineIdPhoneNumberField = value;
            }
        }

        public int callPushRecallNumberOfRings
        {
            get
            {
                return this.callPushRecallNumberOfRingsField;
            }
            set
            {
                this.callPushRecallNumberOfRingsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool callPushRecallNumberOfRingsSpecified
        {
            get
            {
                return this.callPushRecallNumberOfRingsFieldSpecified;
            }
            set
            {
                this.callPushRecallNumberOfRingsFieldSpecified = value;
            }
        }

        public int nextAssistantNumberOfRings
        {
            get
            {
                return this.nextAssistantNumberOfRingsField;
            }
            set
            {
                this.nextAssistantNumberOfRingsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nextAssistantNumberOfRingsSpecified
        {
            get
            {
                return this.nextAssistantNumberOfRingsFieldSpecified;
            }
            set
            {
                this.nextAssistantNumberOfRingsFieldSpecified = value;
            }
        }

        public bool enableRollover
        {
            get
            {
                return this.enableRolloverField;
            }
            set
            {
                this.enableRolloverField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableRolloverSpecified
        {
            get
            {
                return this.enableRolloverFieldSpecified;
            }
            set
            {
                this.enableRolloverFieldSpecified = value;
            }
        }

        public int rolloverWaitTimeSeconds
        {
            get
            {
                return this.rolloverWaitTimeSecondsField;
            }
            set
            {
                this.rolloverWaitTimeSecondsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rolloverWaitTimeSecondsSpecified
        {
            get
            {
                return this.rolloverWaitTimeSecondsFieldSpecified;
            }
            set
            {
                this.rolloverWaitTimeSecondsFieldSpecified = value;
            }
        }

        public ExecutiveRolloverActionType rolloverAction
        {
            get
            {
                return this.rolloverActionField;
            }
            set
            {
                this.rolloverActionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rolloverActionSpecified
        {
            get
            {
                return this.rolloverActionFieldSpecified;
            }
            set
            {
                this.rolloverActionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string rolloverForwardToPhoneNumber
        {
            get
            {
                return this.rolloverForwardToPhoneNumberField;
            }
            set
            {
                this.rolloverForwardToPhoneNumberField = value;
            }
        }
    }
}
