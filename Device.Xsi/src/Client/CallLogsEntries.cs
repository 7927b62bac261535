namespace Device.Xsi.Client
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallLogsEntries
    {
        public int startIndex { get; set; }

        [XmlIgnore]
        public bool startIndexSpecified { get; set; }

        public int numberOfRecords { get; set; }

        [XmlIgnore]
        public bool numberOfRecordsSpecified { get; set; }

        [XmlElement("callLogsEntry")]
        public CallLogsEntry[] callLogsEntry { get; set; }
    }
}
