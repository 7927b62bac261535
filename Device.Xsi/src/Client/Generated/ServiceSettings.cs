// XSI user service documents (xsd.exe style) behind the call settings: forwarding, do not disturb, remote office,
// BroadWorks Anywhere, personal assistant, simultaneous ring, line id blocking.
namespace Device.Xsi.Client
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class DoNotDisturb
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public bool ringSplash { get; set; }

        [XmlIgnore]
        public bool ringSplashSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallForwardingAlways
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public Address forwardToPhoneNumber { get; set; }

        public bool ringSplash { get; set; }

        [XmlIgnore]
        public bool ringSplashSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallForwardingBusy
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public Address forwardToPhoneNumber { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallForwardingNoAnswer
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public Address forwardToPhoneNumber { get; set; }

        public int numberOfRings { get; set; }

        [XmlIgnore]
        public bool numberOfRingsSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallForwardingNotReachable
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public Address forwardToPhoneNumber { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CallingLineIDDeliveryBlocking
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class RemoteOffice
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public Address remoteOfficeNumber { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(TypeName="BroadWorksAnywhere", AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot("BroadWorksAnywhere", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class BroadWorksAnywhereInfo
    {
        public bool alertAllLocationsForClickToDialCalls { get; set; }

        [XmlIgnore]
        public bool alertAllLocationsForClickToDialCallsSpecified { get; set; }

        public bool alertAllLocationsForGroupPagingCalls { get; set; }

        [XmlIgnore]
        public bool alertAllLocationsForGroupPagingCallsSpecified { get; set; }

        [XmlArrayItem("location", IsNullable=false)]
        public BroadWorksAnywhereLocationInfo[] locations { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class BroadWorksAnywhereLocationInfo
    {
        public Address phoneNumber { get; set; }

        public string description { get; set; }

        public bool active { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class BroadWorksAnywhereLocation
    {
        [XmlElement(DataType="token")]
        public string phoneNumber { get; set; }

        public string description { get; set; }

        [XmlIgnore]
        public bool descriptionSpecified { get; set; }

        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public bool broadworksCallControl { get; set; }

        [XmlIgnore]
        public bool broadworksCallControlSpecified { get; set; }

        public bool useDiversionInhibitor { get; set; }

        [XmlIgnore]
        public bool useDiversionInhibitorSpecified { get; set; }

        public bool answerConfirmationRequired { get; set; }

        [XmlIgnore]
        public bool answerConfirmationRequiredSpecified { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum PersonalAssistantPresence
    {
        None,
        [XmlEnum("Business Trip")] BusinessTrip,
        [XmlEnum("Gone for the Day")] GonefortheDay,
        Lunch,
        Meeting,
        [XmlEnum("Out Of Office")] OutOfOffice,
        [XmlEnum("Temporarily Out")] TemporarilyOut,
        Training,
        Unavailable,
        Vacation,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class PersonalAssistant
    {
        public PersonalAssistantPresence presence { get; set; }

        [XmlIgnore]
        public bool presenceSpecified { get; set; }

        public bool enableTransferToAttendant { get; set; }

        [XmlIgnore]
        public bool enableTransferToAttendantSpecified { get; set; }

        [XmlElement(DataType="token")]
        public string attendantNumber { get; set; }

        public bool ringSplash { get; set; }

        [XmlIgnore]
        public bool ringSplashSpecified { get; set; }

        public bool enableExpirationTime { get; set; }

        [XmlIgnore]
        public bool enableExpirationTimeSpecified { get; set; }

        public DateTime? expirationTime { get; set; }

        [XmlIgnore]
        public bool expirationTimeSpecified { get; set; }

        [XmlArrayItem("callToNumber", IsNullable=false)]
        public CallToNumber[] callToNumberList { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public enum SimultaneousRingSelection
    {
        [XmlEnum("Do not Ring if on a Call")] DonotRingifonaCall,
        [XmlEnum("Ring for all Incoming Calls")] RingforallIncomingCalls,
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    [XmlRoot(Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class SimultaneousRingPersonal
    {
        public bool active { get; set; }

        [XmlIgnore]
        public bool activeSpecified { get; set; }

        public SimultaneousRingSelection incomingCalls { get; set; }

        [XmlArrayItem("simRingLocation", IsNullable=false)]
        public SimultaneousRingLocation[] simRingLocations { get; set; }

        [XmlArrayItem("criteriaActivation", IsNullable=false)]
        public CriteriaActivation[] criteriaActivationList { get; set; }
    }

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class SimultaneousRingLocation
    {
        public Address address { get; set; }

        public bool answerConfirmationRequired { get; set; }

        [XmlIgnore]
        public bool answerConfirmationRequiredSpecified { get; set; }
    }
}
