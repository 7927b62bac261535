namespace Addins.wsNetSuite {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1586.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:core_2012_2.platform.webservices.netsuite.com")]
    public class BudgetExchangeRate {
        public RecordRef period { get; set; }
        public RecordRef fromSubsidiary { get; set; }
        public RecordRef toSubsidiary { get; set; }
        public double currentRate { get; set; }
        [XmlIgnore] public bool currentRateSpecified { get; set; }
        public double averageRate { get; set; }
        [XmlIgnore] public bool averageRateSpecified { get; set; }
        public double historicalRate { get; set; }
        [XmlIgnore] public bool historicalRateSpecified { get; set; }
}
}
