using System;
using System.Collections.Generic;

namespace IXRIRIX.Common.Device.ProfileSettings
{
    /// <summary>A call setting of the user's line (do not disturb, forwarding ...).</summary>
    public interface IProfileSetting
    {
    }

    /// <summary>An entry of a list setting; the flags tell what the user changed.</summary>
    public abstract class ProfileSettingListItem
    {
        /// <summary>
        /// Both flags false marks an entry the user left as it was.
        /// </summary>
        public bool IsAdded { get; set; }
        public bool IsRemoved { get; set; }
    }

    public enum SimultaneousRing
    {
        None,
        /// <summary>
        /// None is the value 0, so a field never set reads as None.
        /// </summary>
        SimRingNoSilentAlert,
    }

    public class DoNotDisturbProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
        public bool RingSplash { get; set; }
    }

    public class CallForwardingAlwaysProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
        public bool RingSplash { get; set; }
        public string Destination { get; set; }
    }

    public class CallForwardingBusyProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
        public string Destination { get; set; }
    }

    public class CallForwardingNoAnswerProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
        /// <summary>
        /// No range is checked here.
        /// </summary>
        public int NumRings { get; set; }
        public string Destination { get; set; }
    }

    public class CallForwardingNotReachableProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
        public string Destination { get; set; }
    }

    public class CallingLineIdDeliveryBlockingProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
    }

    public class RemoteOfficeProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
        public string RemoteOfficeNumber { get; set; }
    }

    public class PersonalAssistantProfileSetting : IProfileSetting
    {
        public bool RingSplash { get; set; }
        public bool NoExpiry { get; set; }
        public DateTime Until { get; set; }
        /// <summary>A value of the phone system's own presence enum, named by AvailabilityDataSource.</summary>
        public object Availability { get; set; }
        /// <summary>
        /// Should name the enum type of the value in Availability; nothing here keeps the two in
        /// step.
        /// </summary>
        public Type AvailabilityDataSource { get; set; }
        public bool EnabledTransferTo { get; set; }
        public string TransferTo { get; set; }
    }

    public class SimultaneousRingPersonalProfileSetting : IProfileSetting
    {
        public bool Enabled { get; set; }
        public bool RingIfOnACall { get; set; }
        /// <summary>
        /// Both lists start empty, so a setting that was never filled can still be enumerated.
        /// </summary>
        public List<SimultaneousRingLocationListItem> SimultaneousRingLocations { get; set; } = new List<SimultaneousRingLocationListItem>();
        public List<CriteriaActivationListItem> CriteriaActivationList { get; set; } = new List<CriteriaActivationListItem>();

        public class SimultaneousRingLocationListItem : ProfileSettingListItem
        {
            public string Destination { get; set; }
            public bool AnswerConfirmationRequired { get; set; }
        }

        public class CriteriaActivationListItem : ProfileSettingListItem
        {
            public bool Enabled { get; set; }
            public string Name { get; set; }
            public string Uri { get; set; }
        }
    }

    public class BroadworksAnywhereProfileSetting : IProfileSetting
    {
        public bool AlertAllLocationsForClickToDialCalls { get; set; }
        public bool AlertAllLocationsForGroupPagingCalls { get; set; }
        /// <summary>
        /// Getter only, so callers edit this list in place and it is never null, unlike the
        /// settable lists above, which can be replaced wholesale.
        /// </summary>
        public List<LocationListItem> Locations { get; } = new List<LocationListItem>();

        public class LocationListItem : ProfileSettingListItem
        {
            public string Number { get; set; }
            public string Description { get; set; }
            public bool Active { get; set; }
            public bool UseDiversionInhibitor { get; set; }
            public bool AnswerConfirmationRequired { get; set; }
            public bool BroadworksCallControl { get; set; }
        }
    }
}
