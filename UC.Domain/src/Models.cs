using System;
using System.Collections.Generic;
using System.Linq;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.Localization;
using Newtonsoft.Json;

namespace UC.Domain.Models
{
    /// <summary>A party as the add-ins and views see it.</summary>
    public class ContactModel
    {
        public enum ContactType
        {
            External,
            User,
            Device,
        }

        public ContactModel(string tel)
        {
            // A null number becomes empty, so Tel, DialString and DisplayTel start non-null.
            Tel = tel ?? "";
            DialString = Tel;
            DisplayTel = Tel;
        }

        public string Tel { get; }
        public string DisplayName { get; set; }
        public string DisplayTel { get; set; }
        public string DialString { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
        public ContactType Type { get; set; }

        public static ContactModel FromContact(Contact c)
        {
            if (c == null)
                return null;
            // A contact that is not internal is External, and every internal type other than User
            // counts as Device.
            var i = c as InternalContact;
            return new ContactModel(c.Tel)
            {
                DisplayName = c.DisplayName,
                DisplayTel = c.DisplayTel,
                DialString = c.DialString,
                Department = i?.Department,
                Email = i?.Email,
                Type = i == null ? ContactType.External : i.Type == InternalContactType.User ? ContactType.User : ContactType.Device,
            };
        }

        public override string ToString() => string.IsNullOrEmpty(DisplayName) ? Tel : $"{DisplayName} <{Tel}>";
    }

    /// <summary>A call as CRM actions see it.</summary>
    public interface ICallSourceModel
    {
        CallDirection Direction { get; }
        TimeSpan Duration { get; }
        DateTime StartTimeUtc { get; }
        ContactModel CallerContact { get; }
        ContactModel CalledContact { get; }
    }

    public class CallSource : ICallSourceModel
    {
        public CallDirection Direction { get; set; }
        public TimeSpan Duration { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public ContactModel CallerContact { get; set; }
        public ContactModel CalledContact { get; set; }
    }

    /// <summary>
    /// One call as the user sees it, made of the calls of one or more devices (a shared line
    /// rings on every device). The most advanced of them (talking, then ringing, set up, held)
    /// gives the state and the parties.
    /// </summary>
    public class MergedCallModel : ICallSourceModel
    {
        public MergedCallModel(IEnumerable<Call> calls, UcSession session, string id = null, MergedCallModel previous = null)
        {
            Calls = calls.ToArray();
            Session = session;
            // The id comes from the explicit id, then the previous model's id, then the first
            // call's host id. It is null when there are no calls and neither id is given.
            Id = id ?? previous?.Id ?? Calls.FirstOrDefault()?.HostId;
        }

        public string Id { get; }
        /// <summary>
        /// The same value as Id.
        /// </summary>
        public string UniqueId => Id;
        [JsonIgnore] public Call[] Calls { get; }
        [JsonIgnore] public UcSession Session { get; }

        [JsonIgnore]
        public Call MainCall => Calls.OrderBy(c => Rank(c.CallState)).FirstOrDefault();

        public CallState CallState => MainCall?.CallState ?? CallState.Unknown;
        public SimpleCallState SimpleCallState => MainCall?.SimpleCallState ?? SimpleCallState.Unknown;
        public CallDirection Direction => MainCall?.Direction ?? CallDirection.Unknown;
        /// <summary>
        /// With no calls this is the current time, which makes Duration zero.
        /// </summary>
        public DateTime StartTimeUtc => Calls.Length == 0 ? DateTime.UtcNow : Calls.Min(c => c.StartTimeUtc);
        /// <summary>
        /// Counted from the main call's answer time, otherwise from the earliest start. It is
        /// computed anew on every read.
        /// </summary>
        public TimeSpan Duration => DateTime.UtcNow - (MainCall?.AnswerTimeUtc ?? StartTimeUtc);
        public ContactModel CallerContact => ContactModel.FromContact(MainCall?.CallerContact);
        public ContactModel CalledContact => ContactModel.FromContact(MainCall?.CalledContact);
        public ContactModel OtherParty => ContactModel.FromContact(MainCall?.OtherParty);
        public ContactModel AcdGroup => ContactModel.FromContact(MainCall?.AcdGroup);
        public string AcdGroupId => MainCall?.AcdGroupId;
        public string Outcome => MainCall?.Outcome;
        /// <summary>
        /// Offers every action that any one device call offers.
        /// </summary>
        public CallAction Actions => Calls.Aggregate(CallAction.None, (a, c) => a | c.Actions);
        /// <summary>
        /// Held only when every device call is held. A model with no calls is not held.
        /// </summary>
        public bool IsHeld => Calls.Length > 0 && Calls.All(c => c.IsHeld);
        /// <summary>
        /// Devices without load info are left out, and a device listed twice counts once.
        /// </summary>
        public string[] DeviceIds => Calls.Select(c => c.Feature?.Device?.LoadInfo?.Id).Where(i => i != null).Distinct().ToArray();

        private static int Rank(CallState s) =>
            (s & CallState.LocalHold) != 0 ? 3 : (s & (CallState.Talking | CallState.Conference)) != 0 ? 0 : (s & CallState.Ringing) != 0 ? 1 : (s & CallState.Setup) != 0 ? 2 : 4;

        public override string ToString() => $"{Id} {CallState} {CallerContact} -> {CalledContact}";
    }

    /// <summary>A request to place a call, shown to add-ins before the call is made.</summary>
    public class MakeCallRequestModel
    {
        public string Destination { get; set; }
        public string DialingEndpointId { get; set; }
        public string Origin { get; set; }
    }

    public class CustomCallActionModel
    {
        public string ActionId { get; set; }
        public string CallId { get; set; }
        public string Destination { get; set; }
    }

    public class DeviceModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public DeviceType DeviceType { get; set; }
        public DeviceClass DeviceClass { get; set; }
        public bool IsReady { get; set; }
        public bool IsVirtual { get; set; }
        public HookState HookState { get; set; }

        public static DeviceModel FromDevice(IDevice d) => new DeviceModel
        {
            Id = d.LoadInfo?.Id,
            Name = d.LoadInfo?.DeviceName,
            DeviceType = d.DeviceType,
            DeviceClass = d.LoadInfo?.DeviceClass ?? DeviceClass.Default,
            IsReady = d.IsReady,
            IsVirtual = d.IsVirtual,
            HookState = d.TelephonyFeature()?.HookState ?? HookState.Unknown,
        };
    }

    public class CallHistoryItemModel : ICallSourceModel
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public CallDirection Direction { get; set; }
        public TimeSpan Duration { get; set; }
        public DateTime StartTimeUtc { get; set; }
        public bool IsAnswered { get; set; }
        public bool IsExternal { get; set; }
        public ContactModel CallerContact { get; set; }
        public ContactModel CalledContact { get; set; }

        public static CallHistoryItemModel FromItem(CallHistoryItem i, string deviceId) => new CallHistoryItemModel
        {
            Id = i.Id,
            DeviceId = deviceId,
            Direction = i.Direction,
            Duration = i.Duration,
            StartTimeUtc = i.StartTimeUtc,
            IsAnswered = i.IsAnswered,
            IsExternal = i.IsExternal,
            CallerContact = ContactModel.FromContact(i.CallerContact),
            CalledContact = ContactModel.FromContact(i.CalledContact),
        };
    }

    /// <summary>What to search for: the query text, what kind of field and where (directory, address book).</summary>
    public class SearchParametersModel
    {
        public SearchParametersModel(string query, string what = null, string where = null)
        {
            Query = query;
            What = what;
            Where = where;
        }

        public string Query { get; }
        public string What { get; }
        public string Where { get; }
        /// <summary>
        /// int.MaxValue means no limit on the number of results.
        /// </summary>
        public int Count { get; set; } = int.MaxValue;
        public int Offset { get; set; }
        public bool WithPictures { get; set; }
    }

    /// <summary>A colleague of the directory with the state the device reports.</summary>
    public class PeerHubPeerModel
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public ContactModel Contact { get; set; }
        public string Email { get; set; }
        public HookState HookState { get; set; }
        public Availability Availability { get; set; }
        public bool IsOnline { get; set; }
        public byte[] Picture { get; set; }
    }

    public class ProfileSettingModel
    {
        public IProfileSetting Setting { get; set; }
        /// <summary>
        /// The short type name of the setting, or null when there is none.
        /// </summary>
        public string SettingType => Setting?.GetType().Name;

        public static ProfileSettingModel FromSetting(IProfileSetting s) => new ProfileSettingModel { Setting = s };
    }

    /// <summary>The configuration values the providers hold, as one snapshot.</summary>
    public class ConfigurationBlob
    {
        public ConfigurationBlob(IEnumerable<IXRIRIX.Common.Core.KeyValueItem> items)
        {
            foreach (var i in items)
                Items[i.Key] = i.Value;
        }

        public Dictionary<string, string> Items { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The lookup ignores case. An absent key gives defaultValue, not an exception.
        /// </summary>
        public string GetValue(string key, string defaultValue = null) => Items.TryGetValue(key, out var v) ? v : defaultValue;
    }

    public class PhoneNumberModel
    {
        public string Tel { get; set; }
        public string DialString { get; set; }
        public string DisplayTel { get; set; }
        public string AreaName { get; set; }

        /// <summary>
        /// A null number gives null.
        /// </summary>
        public static PhoneNumberModel FromNumber(PhoneNumber n) => n == null ? null : new PhoneNumberModel
        {
            Tel = n.Tel,
            DialString = n.DialString,
            DisplayTel = n.DisplayTel,
            AreaName = n.Area?.Name,
        };
    }
}

namespace UC.Domain.EventArgs
{
    public class ContactChangedEventArgs : System.EventArgs
    {
        public ContactChangedEventArgs(Contact contact)
        {
            Contact = contact;
        }

        public Contact Contact { get; }
    }

}

// Namespaces the callers import without using a type from them (ConfigurationBlob lives in
// UC.Domain.Models, since 019 imports UC.Domain.Blobs.ConfigurationBlob as a namespace).
namespace UC.Domain.Blobs
{
    /// <summary>
    /// An empty type, so the namespace exists for the callers' using directives.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace UC.Domain.Blobs.ConfigurationBlob
{
    internal static class NamespaceMarker
    {
    }
}
