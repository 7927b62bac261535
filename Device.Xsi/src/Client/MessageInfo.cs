namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class MessageInfo
    {
        public int duration { get; set; }

        [XmlIgnore]
        public bool durationSpecified { get; set; }

        public VoiceMailPartyInformation callingPartyInfo { get; set; }

        public EmptyContent read { get; set; }

        public EmptyContent urgent { get; set; }

        public EmptyContent confidential { get; set; }

        public EmptyContent video { get; set; }

        public EmptyContent fax { get; set; }

        public long time { get; set; }

        public int faxPageCount { get; set; }

        [XmlIgnore]
        public bool faxPageCountSpecified { get; set; }

        public string messageId { get; set; }
    }
}
