namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi"), XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class PersonalAssistantAssignedCallToNumbers
    {
        [XmlArray(IsNullable=true), XmlArrayItem("callToNumber", IsNullable=false)]
        public CallToNumber[] callToNumberList { get; set; }
    }
}
