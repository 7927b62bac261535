namespace Device.Xsi.Client
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schema.broadsoft.com/xsi")]
    public class RecurrenceRecurMonthlyByWeek
    {

        private int recurIntervalField;

        private bool recurIntervalFieldSpecified;

        private DayOfWeekInMonth dayOfWeekInMonthField;

        private DayOfWeek dayOfWeekField;

        public int recurInterval
        {
            get
            {
                return this.recurIntervalField;
            }
            set
            {
                this.recurIntervalField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool recurIntervalSpecified
        {
            get
            {
                return this.recurIntervalFieldSpecified;
            }
            set
            {
                this.recurIntervalFieldSpecified = value;
            }
        }

        public DayOfWeekInMonth dayOfWeekInMonth
        {
            get
            {
                return this.dayOfWeekInMonthField;
            }
            set
            {
                this.dayOfWeekInMonthField = value;
            }
        }

        public DayOfWeek dayOfWeek
        {
            get
            {
                return this.dayOfWeekField;
            }
            set
            {
                this.dayOfWeekField = value;
            }
        }
    }
}
