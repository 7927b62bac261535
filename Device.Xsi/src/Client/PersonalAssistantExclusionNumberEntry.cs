namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi"), XmlRoot("PersonalAssistantExclusionNumber", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class PersonalAssistantExclusionNumberEntry
    {
        [XmlElement(DataType="token")]
        public string number { get; set; }

        [XmlElement(IsNullable=true)]
        public string description { get; set; }
    }
}
