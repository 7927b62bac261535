namespace WelneTo
{
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="SubscriberInformation", Namespace="http://schemas.datacontract.org/2004/07/")]
    public partial class SubscriberInformation
    {
        
        private string licenseTypeField;
        
        private string sipPasswordField;
        
        private string subscriberIdField;

        /// <remarks/>
        [DataMemberAttribute()]
        public string licenseType
        {
            get
            {
                return this.licenseTypeField;
            }
            set
            {
                this.licenseTypeField = value;
            }
        }
        
        /// <remarks/>
        [DataMemberAttribute()]
        public string sipPassword
        {
            get
            {
                return this.sipPasswordField;
            }
            set
            {
                this.sipPasswordField = value;
            }
        }
        
        /// <remarks/>
        [DataMemberAttribute()]
        public string subscriberId
        {
            get
            {
                return this.subscriberIdField;
            }
            set
            {
                this.subscriberIdField = value;
            }
        }
    }
}
