namespace Device.Xsi.Client
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    public class Recurrence
    {

        private object itemField;

        private object item1Field;

        [System.Xml.Serialization.XmlElementAttribute("recurDaily", typeof(RecurrenceRecurDaily))]
        [System.Xml.Serialization.XmlElementAttribute("recurMonthlyByDay", typeof(RecurrenceRecurMonthlyByDay))]
        [System.Xml.Serialization.XmlElementAttribute("recurMonthlyByWeek", typeof(RecurrenceRecurMonthlyByWeek))]
        [System.Xml.Serialization.XmlElementAttribute("recurWeekly", typeof(RecurrenceRecurWeekly))]
        [System.Xml.Serialization.XmlElementAttribute("recurYearlyByDay", typeof(RecurrenceRecurYearlyByDay))]
        [System.Xml.Serialization.XmlElementAttribute("recurYearlyByWeek", typeof(RecurrenceRecurYearlyByWeek))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recurEndDate", typeof(System.DateTime), DataType = "date")]
        [System.Xml.Serialization.XmlElementAttribute("recurEndOccurrence", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("recurForEver", typeof(bool))]
        public object Item1
        {
            get
            {
                return this.item1Field;
            }
            set
            {
                this.item1Field = value;
            }
        }
    }
}
