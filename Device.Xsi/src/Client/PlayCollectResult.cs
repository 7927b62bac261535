namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class PlayCollectResult
    {
        private string playCollectIdField;

        private PlayCompletionReason completionReasonField;

        private string digitsField;

        private string errorReasonField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string playCollectId
        {
            get
            {
                return this.playCollectIdField;
            }
            set
            {
                this.playCollectIdField = value;
            }
        }

        public PlayCompletionReason completionReason
        {
            get
            {
                return this.completionReasonField;
            }
            set
            {
                this.completionReasonField = value;
            }
        }

        public string digits
        {
            get
            {
                return this.digitsField;
            }
            set
            {
                this.digitsField = value;
            }
        }

        public string errorReason
        {
            get
            {
                return this.errorReasonField;
            }
            set
            {
                this.errorReasonField = value;
            }
        }
    }
}
