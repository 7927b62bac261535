namespace Device.Xsi.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class GroupNightForwarding
    {

        private GroupNightForwardingUserServiceActivationMode userNightForwardingModeField;

        private TimeSchedule businessHoursField;

        private HolidaySchedule holidayScheduleField;

        public GroupNightForwardingUserServiceActivationMode userNightForwardingMode
        {
            get
            {
                return this.userNightForwardingModeField;
            }
            set
            {
                this.userNightForwardingModeField = value;
            }
        }

        public TimeSchedule businessHours
        {
            get
            {
                return this.businessHoursField;
            }
            set
            {
                this.businessHoursField = value;
            }
        }

        public HolidaySchedule holidaySchedule
        {
            get
            {
                return this.holidayScheduleField;
            }
            set
            {
                this.holidayScheduleField = value;
            }
        }
    }
}
