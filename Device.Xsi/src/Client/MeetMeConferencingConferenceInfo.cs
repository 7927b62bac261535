namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi"), XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class MeetMeConferencingConferenceInfo
    {
        [XmlElement(DataType="token")]
        public string conferenceId { get; set; }

        [XmlElement(DataType="token")]
        public string moderatorPin { get; set; }

        [XmlElement(DataType="token")]
        public string securityPin { get; set; }
    }
}
