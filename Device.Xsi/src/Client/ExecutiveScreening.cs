namespace Device.Xsi.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schema.broadsoft.com/xsi", IsNullable = false)]
    public class ExecutiveScreening
    {

        private bool enableScreeningField;

        private bool enableScreeningFieldSpecified;

        private ExecutiveScreeningAlertType screeningAlertTypeField;

        private bool screeningAlertTypeFieldSpecified;

        private bool alertBroadWorksMobilityLocationField;

        private bool alertBroadWorksMobilityLocationFieldSpecified;

        private bool alertBroadWorksAnywhereLocationsField;

        private bool alertBroadWorksAnywhereLocationsFieldSpecified;

        private bool alertSharedCallAppearanceLocationsField;

        private bool alertSharedCallAppearanceLocationsFieldSpecified;

        public bool enableScreening
        {
            get
            {
                return this.enableScreeningField;
            }
            set
            {
                this.enableScreeningField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableScreeningSpecified
        {
            get
            {
                return this.enableScreeningFieldSpecified;
            }
            set
            {
                this.enableScreeningFieldSpecified = value;
            }
        }

        public ExecutiveScreeningAlertType screeningAlertType
        {
            get
            {
                return this.screeningAlertTypeField;
            }
            set
            {
                this.screeningAlertTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool screeningAlertTypeSpecified
        {
            get
            {
                return this.screeningAlertTypeFieldSpecified;
            }
            set
            {
                this.screeningAlertTypeFieldSpecified = value;
            }
        }

        public bool alertBroadWorksMobilityLocation
        {
            get
            {
                return this.alertBroadWorksMobilityLocationField;
            }
            set
            {
                this.alertBroadWorksMobilityLocationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertBroadWorksMobilityLocationSpecified
        {
            get
            {
                return this.alertBroadWorksMobilityLocationFieldSpecified;
            }
            set
            {
                this.alertBroadWorksMobilityLocationFieldSpecified = value;
            }
        }

        public bool alertBroadWorksAnywhereLocations
        {
            get
            {
                return this.alertBroadWorksAnywhereLocationsField;
            }
            set
            {
                this.alertBroadWorksAnywhereLocationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertBroadWorksAnywhereLocationsSpecified
        {
            get
            {
                return this.alertBroadWorksAnywhereLocationsFieldSpecified;
            }
            set
            {
                this.alertBroadWorksAnywhereLocationsFieldSpecified = value;
            }
        }

        public bool alertSharedCallAppearanceLocations
        {
            get
            {
                return this.alertSharedCallAppearanceLocationsField;
            }
            set
            {
                this.alertSharedCallAppearanceLocationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alertSharedCallAppearanceLocationsSpecified
        {
            get
            {
                return this.alertSharedCallAppearanceLocationsFieldSpecified;
            }
            set
            {
                this.alertSharedCallAppearanceLocationsFieldSpecified = value;
            }
        }
    }
}
