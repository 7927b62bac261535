using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;

namespace Device.Xsi.Client {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithSelectiveCall))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithPriorityAlert))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithExecutiveFiltering))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithToDn))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithFromDn))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithFromDnAndCallToNumber))]
    public class Criteria {

        private string criteriaNameField;

        private TimeSchedule timeScheduleField;

        private HolidaySchedule holidayScheduleField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string criteriaName {
            get {
                return this.criteriaNameField;
            }
            set {
                this.criteriaNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TimeSchedule timeSchedule {
            get {
                return this.timeScheduleField;
            }
            set {
                this.timeScheduleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public HolidaySchedule holidaySchedule {
            get {
                return this.holidayScheduleField;
            }
            set {
                this.holidayScheduleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaWithSelectiveCall : Criteria {

        private SelectiveCallRejectionCriteriaFromDn criteriaFromDnField;

        private CallToNumber[] criteriaCallToNumberField;

        public SelectiveCallRejectionCriteriaFromDn criteriaFromDn {
            get {
                return this.criteriaFromDnField;
            }
            set {
                this.criteriaFromDnField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("callToNumber", IsNullable=false)]
        public CallToNumber[] criteriaCallToNumber {
            get {
                return this.criteriaCallToNumberField;
            }
            set {
                this.criteriaCallToNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class SelectiveCallRejectionCriteriaFromDn {

        private SelectiveCallRejectionCriteriaCallTypeSelection fromDnCriteriaSelectionField;

        private bool fromDnCriteriaSelectionFieldSpecified;

        private bool includeAnonymousCallersField;

        private bool includeAnonymousCallersFieldSpecified;

        private bool includeUnavailableCallersField;

        private bool includeUnavailableCallersFieldSpecified;

        private string[] phoneNumberListField;

        public SelectiveCallRejectionCriteriaCallTypeSelection fromDnCriteriaSelection {
            get {
                return this.fromDnCriteriaSelectionField;
            }
            set {
                this.fromDnCriteriaSelectionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fromDnCriteriaSelectionSpecified {
            get {
                return this.fromDnCriteriaSelectionFieldSpecified;
            }
            set {
                this.fromDnCriteriaSelectionFieldSpecified = value;
            }
        }

        public bool includeAnonymousCallers {
            get {
                return this.includeAnonymousCallersField;
            }
            set {
                this.includeAnonymousCallersField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeAnonymousCallersSpecified {
            get {
                return this.includeAnonymousCallersFieldSpecified;
            }
            set {
                this.includeAnonymousCallersFieldSpecified = value;
            }
        }

        public bool includeUnavailableCallers {
            get {
                return this.includeUnavailableCallersField;
            }
            set {
                this.includeUnavailableCallersField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeUnavailableCallersSpecified {
            get {
                return this.includeUnavailableCallersFieldSpecified;
            }
            set {
                this.includeUnavailableCallersFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("phoneNumber", DataType="token", IsNullable=false)]
        public string[] phoneNumberList {
            get {
                return this.phoneNumberListField;
            }
            set {
                this.phoneNumberListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaWithPriorityAlert : Criteria {

        private PriorityAlertCriteriaFromDn criteriaFromDnField;

        private CallToNumber[] criteriaCallToNumberField;

        public PriorityAlertCriteriaFromDn criteriaFromDn {
            get {
                return this.criteriaFromDnField;
            }
            set {
                this.criteriaFromDnField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("callToNumber", IsNullable=false)]
        public CallToNumber[] criteriaCallToNumber {
            get {
                return this.criteriaCallToNumberField;
            }
            set {
                this.criteriaCallToNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class PriorityAlertCriteriaFromDn {

        private PriorityAlertCriteriaFromDnSelection fromDnCriteriaSelectionField;

        private bool fromDnCriteriaSelectionFieldSpecified;

        private bool includeAnonymousCallersField;

        private bool includeAnonymousCallersFieldSpecified;

        private bool includeUnavailableCallersField;

        private bool includeUnavailableCallersFieldSpecified;

        private string[] phoneNumberListField;

        public PriorityAlertCriteriaFromDnSelection fromDnCriteriaSelection {
            get {
                return this.fromDnCriteriaSelectionField;
            }
            set {
                this.fromDnCriteriaSelectionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fromDnCriteriaSelectionSpecified {
            get {
                return this.fromDnCriteriaSelectionFieldSpecified;
            }
            set {
                this.fromDnCriteriaSelectionFieldSpecified = value;
            }
        }

        public bool includeAnonymousCallers {
            get {
                return this.includeAnonymousCallersField;
            }
            set {
                this.includeAnonymousCallersField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeAnonymousCallersSpecified {
            get {
                return this.includeAnonymousCallersFieldSpecified;
            }
            set {
                this.includeAnonymousCallersFieldSpecified = value;
            }
        }

        public bool includeUnavailableCallers {
            get {
                return this.includeUnavailableCallersField;
            }
            set {
                this.includeUnavailableCallersField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeUnavailableCallersSpecified {
            get {
                return this.includeUnavailableCallersFieldSpecified;
            }
            set {
                this.includeUnavailableCallersFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("phoneNumber", DataType="token", IsNullable=false)]
        public string[] phoneNumberList {
            get {
                return this.phoneNumberListField;
            }
            set {
                this.phoneNumberListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaWithToDn : Criteria {

        private CriteriaToDn criteriaToDnField;

        public CriteriaToDn criteriaToDn {
            get {
                return this.criteriaToDnField;
            }
            set {
                this.criteriaToDnField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaToDn {

        private CriteriaDnSelection toDnCriteriaSelectionField;

        private string[] phoneNumberListField;

        public CriteriaDnSelection toDnCriteriaSelection {
            get {
                return this.toDnCriteriaSelectionField;
            }
            set {
                this.toDnCriteriaSelectionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("phoneNumber", DataType="token", IsNullable=false)]
        public string[] phoneNumberList {
            get {
                return this.phoneNumberListField;
            }
            set {
                this.phoneNumberListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CriteriaWithFromDnAndCallToNumber))]
    public class CriteriaWithFromDn : Criteria {

        private CriteriaFromDn criteriaFromDnField;

        public CriteriaFromDn criteriaFromDn {
            get {
                return this.criteriaFromDnField;
            }
            set {
                this.criteriaFromDnField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaFromDn {

        private CriteriaFromDnSelection fromDnCriteriaSelectionField;

        private bool includeAnonymousCallersField;

        private bool includeAnonymousCallersFieldSpecified;

        private bool includeUnavailableCallersField;

        private bool includeUnavailableCallersFieldSpecified;

        private string[] phoneNumberListField;

        public CriteriaFromDn() {
            this.fromDnCriteriaSelectionField = CriteriaFromDnSelection.Any;
        }

        [System.ComponentModel.DefaultValueAttribute(CriteriaFromDnSelection.Any)]
        public CriteriaFromDnSelection fromDnCriteriaSelection {
            get {
                return this.fromDnCriteriaSelectionField;
            }
            set {
                this.fromDnCriteriaSelectionField = value;
            }
        }

        public bool includeAnonymousCallers {
            get {
                return this.includeAnonymousCallersField;
            }
            set {
                this.includeAnonymousCallersField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeAnonymousCallersSpecified {
            get {
                return this.includeAnonymousCallersFieldSpecified;
            }
            set {
                this.includeAnonymousCallersFieldSpecified = value;
            }
        }

        public bool includeUnavailableCallers {
            get {
                return this.includeUnavailableCallersField;
            }
            set {
                this.includeUnavailableCallersField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool includeUnavailableCallersSpecified {
            get {
                return this.includeUnavailableCallersFieldSpecified;
            }
            set {
                this.includeUnavailableCallersFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("phoneNumber", DataType="token", IsNullable=false)]
        public string[] phoneNumberList {
            get {
                return this.phoneNumberListField;
            }
            set {
                this.phoneNumberListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaWithFromDnAndCallToNumber : CriteriaWithFromDn {

        private CallToNumber[] criteriaCallToNumberField;

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("callToNumber", IsNullable=false)]
        public CallToNumber[] criteriaCallToNumber {
            get {
                return this.criteriaCallToNumberField;
            }
            set {
                this.criteriaCallToNumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute("ExecutiveCallFiltering", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ExecutiveCallFiltering {

        private bool enableFilteringField;

        private bool enableFilteringFieldSpecified;

        private ExecutiveCallFilteringMode filteringModeField;

        private bool filteringModeFieldSpecified;

        private ExecutiveCallSimpleFilterType simpleFilterTypeField;

        private bool simpleFilterTypeFieldSpecified;

        private CriteriaActivation[] criteriaActivationsField;

        public bool enableFiltering {
            get {
                return this.enableFilteringField;
            }
            set {
                this.enableFilteringField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableFilteringSpecified {
            get {
                return this.enableFilteringFieldSpecified;
            }
            set {
                this.enableFilteringFieldSpecified = value;
            }
        }

        public ExecutiveCallFilteringMode filteringMode {
            get {
                return this.filteringModeField;
            }
            set {
                this.filteringModeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool filteringModeSpecified {
            get {
                return this.filteringModeFieldSpecified;
            }
            set {
                this.filteringModeFieldSpecified = value;
            }
        }

        public ExecutiveCallSimpleFilterType simpleFilterType {
            get {
                return this.simpleFilterTypeField;
            }
            set {
                this.simpleFilterTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool simpleFilterTypeSpecified {
            get {
                return this.simpleFilterTypeFieldSpecified;
            }
            set {
                this.simpleFilterTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("criteriaActivation", IsNullable=false)]
        public CriteriaActivation[] criteriaActivations {
            get {
                return this.criteriaActivationsField;
            }
            set {
                this.criteriaActivationsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CriteriaActivation {

        private string criteriaNameField;

        private bool activeField;

        private bool activeFieldSpecified;

        private string uriField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string criteriaName {
            get {
                return this.criteriaNameField;
            }
            set {
                this.criteriaNameField = value;
            }
        }

        public bool active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool activeSpecified {
            get {
                return this.activeFieldSpecified;
            }
            set {
                this.activeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string uri {
            get {
                return this.uriField;
            }
            set {
                this.uriField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class ExecutiveAssistantDetails {

        private string userIdField;

        private bool optInField;

        private bool optInFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }

        public bool optIn {
            get {
                return this.optInField;
            }
            set {
                this.optInField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool optInSpecified {
            get {
                return this.optInFieldSpecified;
            }
            set {
                this.optInFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute("ExecutiveAssistants", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class ExecutiveAssistants {

        private bool allowOptInOutField;

        private ExecutiveAssistantDetails[] assignedUsersField;

        public bool allowOptInOut {
            get {
                return this.allowOptInOutField;
            }
            set {
                this.allowOptInOutField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("userDetails", IsNullable=false)]
        public ExecutiveAssistantDetails[] assignedUsers {
            get {
                return this.assignedUsersField;
            }
            set {
                this.assignedUsersField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute("Executive", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class Executive {

        private string assistantsField;

        private string filteringField;

        private string screeningField;

        private string alertingField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string assistants {
            get {
                return this.assistantsField;
            }
            set {
                this.assistantsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string filtering {
            get {
                return this.filteringField;
            }
            set {
                this.filteringField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string screening {
            get {
                return this.screeningField;
            }
            set {
                this.screeningField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string alerting {
            get {
                return this.alertingField;
            }
            set {
                this.alertingField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class ColaborateRoomParticipant {

        private string callIdField;

        private PartyInformation participantInfoField;

        private EmptyContent activeTalkerField;

        private EmptyContent ownerField;

        private EmptyContent mutedField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string callId {
            get {
                return this.callIdField;
            }
            set {
                this.callIdField = value;
            }
        }

        public PartyInformation participantInfo {
            get {
                return this.participantInfoField;
            }
            set {
                this.participantInfoField = value;
            }
        }

        public EmptyContent activeTalker {
            get {
                return this.activeTalkerField;
            }
            set {
                this.activeTalkerField = value;
            }
        }

        public EmptyContent owner {
            get {
                return this.ownerField;
            }
            set {
                this.ownerField = value;
            }
        }

        public EmptyContent muted {
            get {
                return this.mutedField;
            }
            set {
                this.mutedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CommonInstantRoomSettings {

        private bool endSessionOnOwnerExitField;

        private bool endSessionOnOwnerExitFieldSpecified;

        private bool ownerRequiredField;

        private bool ownerRequiredFieldSpecified;

        private CollaborateRoomAttendeeNotification attendeeNotificationField;

        private bool attendeeNotificationFieldSpecified;

        public bool endSessionOnOwnerExit {
            get {
                return this.endSessionOnOwnerExitField;
            }
            set {
                this.endSessionOnOwnerExitField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endSessionOnOwnerExitSpecified {
            get {
                return this.endSessionOnOwnerExitFieldSpecified;
            }
            set {
                this.endSessionOnOwnerExitFieldSpecified = value;
            }
        }

        public bool ownerRequired {
            get {
                return this.ownerRequiredField;
            }
            set {
                this.ownerRequiredField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ownerRequiredSpecified {
            get {
                return this.ownerRequiredFieldSpecified;
            }
            set {
                this.ownerRequiredFieldSpecified = value;
            }
        }

        public CollaborateRoomAttendeeNotification attendeeNotification {
            get {
                return this.attendeeNotificationField;
            }
            set {
                this.attendeeNotificationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool attendeeNotificationSpecified {
            get {
                return this.attendeeNotificationFieldSpecified;
            }
            set {
                this.attendeeNotificationFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateInstantRoomDuration {

        private System.DateTime startTimeField;

        private System.DateTime endTimeField;

        public System.DateTime startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }

        public System.DateTime endTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomScheduleDuration {

        private int hoursField;

        private int minutesField;

        public int hours {
            get {
                return this.hoursField;
            }
            set {
                this.hoursField = value;
            }
        }

        public int minutes {
            get {
                return this.minutesField;
            }
            set {
                this.minutesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomSchedule {

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("scheduleOneTime", typeof(CollaborateRoomScheduleScheduleOneTime))]
        [System.Xml.Serialization.XmlElementAttribute("scheduleRecurring", typeof(CollaborateRoomScheduleScheduleRecurring))]
        [System.Xml.Serialization.XmlElementAttribute("scheduleReservationless", typeof(CollaborateRoomScheduleScheduleReservationless))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomScheduleScheduleOneTime {

        private System.DateTime startTimeField;

        private CollaborateRoomScheduleDuration durationField;

        public System.DateTime startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }

        public CollaborateRoomScheduleDuration duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomScheduleScheduleRecurring {

        private System.DateTime startTimeField;

        private CollaborateRoomScheduleDuration durationField;

        private Recurrence recurrenceField;

        public System.DateTime startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }

        public CollaborateRoomScheduleDuration duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }

        public Recurrence recurrence {
            get {
                return this.recurrenceField;
            }
            set {
                this.recurrenceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schema.broadsoft.com/xsi")]
    public class CollaborateRoomScheduleScheduleReservationless {

        private System.DateTime startTimeField;

        private System.Nullable<System.DateTime> endTimeField;

        public System.DateTime startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> endTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.broadsoft.com/xsi")]
    [System.Xml.Serialization.XmlRootAttribute("CollaborateRoomInfo", Namespace="http://schema.broadsoft.com/xsi", IsNullable=false)]
    public class CollaborateRoomInfo {

        private string nameField;

        private CollaborateRoomType roomTypeField;

        private bool roomTypeFieldSpecified;

        private string roomIdField;

        private bool endSessionOnOwnerExitField;

        private bool endSessionOnOwnerExitFieldSpecified;

        private bool ownerRequiredField;

        private bool ownerRequiredFieldSpecified;

        private CollaborateRoomAttendeeNotification attendeeNotificationField;

        private bool attendeeNotificationFieldSpecified;

        private CollaborateRoomSchedule roomScheduleField;

        private CollaborateInstantRoomDuration instantRoomDurationField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public CollaborateRoomType roomType {
            get {
                return this.roomTypeField;
            }
            set {
                this.roomTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool roomTypeSpecified {
            get {
                return this.roomTypeFieldSpecified;
            }
            set {
                this.roomTypeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string roomId {
            get {
                return this.roomIdField;
            }
            set {
                this.roomIdField = value;
            }
        }

        public bool endSessionOnOwnerExit {
            get {
                return this.endSessionOnOwnerExitField;
            }
            set {
                this.endSessionOnOwnerExitField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endSessionOnOwnerExitSpecified {
            get {
                return this.endSessionOnOwnerExitFieldSpecified;
            }
            set {
                this.endSessionOnOwnerExitFieldSpecified = value;
            }
        }

        public bool ownerRequired {
            get {
                return this.ownerRequiredField;
            }
            set {
                this.ownerRequiredField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ownerRequiredSpecified {
            get {
                return this.ownerRequiredFieldSpecified;
            }
            set {
                this.ownerRequiredFieldSpecified = value;
            }
        }

        public CollaborateRoomAttendeeNotification attendeeNotification {
            get {
                return this.attendeeNotificationField;
            }
            set {
                this.attendeeNotificationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool attendeeNotificationSpecified {
            get {
                return this.attendeeNotificationFieldSpecified;
            }
            set {
                this.attendeeNotificationFieldSpecified = value;
            }
        }

        public CollaborateRoomSchedule roomSchedule {
            get {
                return this.roomScheduleField;
            }
            set {
                this.roomScheduleField = value;
            }
        }

        public CollaborateInstantRoomDuration instantRoomDuration {
            get {
                return this.instantRoomDurationField;
            }
            set {
                this.instantRoomDurationField = value;
            }
        }
    }
}
