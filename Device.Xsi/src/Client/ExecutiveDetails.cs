namespace Device.Xsi.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class ExecutiveDetails
    {

        private string executiveUserIdField;

        private string executiveLastNameField;

        private string executiveFirstNameField;

        private bool optInField;

        private string executiveUriField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string executiveUserId
        {
            get
            {
                return this.executiveUserIdField;
            }
            set
            {
                this.executiveUserIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string executiveLastName
        {
            get
            {
                return this.executiveLastNameField;
            }
            set
            {
                this.executiveLastNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string executiveFirstName
        {
            get
            {
                return this.executiveFirstNameField;
            }
            set
            {
                this.executiveFirstNameField = value;
            }
        }

        public bool optIn
        {
            get
            {
                return this.optInField;
            }
            set
            {
                this.optInField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string executiveUri
        {
            get
            {
                return this.executiveUriField;
            }
            set
            {
                this.executiveUriField = value;
            }
        }
    }
}
