namespace Device.Xsi.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class CriteriaWithExecutiveFiltering : Criteria
    {

        private ExecutiveCallFilteringCriteriaFromDn criteriaFromDnField;

        private CallToNumber[] criteriaCallToNumberField;

        public ExecutiveCallFilteringCriteriaFromDn criteriaFromDn
        {
            get
            {
                return this.criteriaFromDnField;
            }
            set
            {
                this.criteriaFromDnField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("callToNumber", IsNullable = false)]
        public CallToNumber[] criteriaCallToNumber
        {
            get
            {
                return this.criteriaCallToNumberField;
            }
            set
            {
                this.criteriaCallToNumberField = value;
            }
        }
    }
}
