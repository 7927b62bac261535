using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.X.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UC.Domain.Models
{
    /// <summary>A configured CRM add-in instance: its id, name, class and whether it is on.</summary>
    public class CrmAddinModel
    {
        public CrmAddinModel(string addinId, CrmAddinInfo info, string name, bool enabled)
        {
            AddinId = addinId;
            Info = info;
            Name = name;
            Enabled = enabled;
        }

        /// <summary>
        /// The model of an add-in instance as the configuration stores it: id, class, the name the
        /// user gave (else the class description), the add-in's settings and the enabled flag.
        /// </summary>
        public static CrmAddinModel FromBlob(string addinId, CrmAddinInfo info, string name, Dictionary<string, string> settings, bool enabled) =>
            new CrmAddinModel(addinId, info, name.IsNullOrEmpty() ? info?.GetDescription() : name, enabled)
            {
                Settings = settings ?? new Dictionary<string, string>(),
            };

        public string AddinId { get; }

        public string Name { get; }

        public bool Enabled { get; }

        public CrmAddinType Type => Info?.Type;

        /// <summary>The add-in class can look records up, itself or in a local copy of its address book (legacy add-ins declare it).</summary>
        public bool HasSearchFeature => Type != null && (Type.IsLegacy ? Type.LegacySearchFeature || Type.LegacyCursorFeature
            : typeof(ISearchFeature).IsAssignableFrom(Type.GetRealType() ?? typeof(object)) || typeof(ICursorFeature).IsAssignableFrom(Type.GetRealType() ?? typeof(object)));

        [JsonIgnore] public CrmAddinInfo Info { get; }

        [JsonIgnore] public Dictionary<string, string> Settings { get; private set; } = new Dictionary<string, string>();

        public override string ToString() => $"{Name} ({AddinId})";
    }

    public class CrmAddressBookRecordTypeModel
    {
        public string AddinId { get; set; }
        public string TypeId { get; set; }
        public string Name { get; set; }
        public bool CanCreate { get; set; }

        public static CrmAddressBookRecordTypeModel FromType(CrmAddinModel addin, AddressBookRecordType t) => new CrmAddressBookRecordTypeModel
        {
            AddinId = addin?.AddinId,
            TypeId = t.Id,
            Name = t.Name,
            CanCreate = t.CanCreate,
        };
    }

    public class CrmAddressBookFieldModel
    {
        public string DescriptorId { get; set; }
        public string Name { get; set; }
        public string TranslatedName => Name.Translate();
        [JsonConverter(typeof(StringEnumConverter))] public FieldWellKnownName WellKnownName { get; set; }
        /// <summary>
        /// Same value under another name, not serialized.
        /// </summary>
        [JsonIgnore] public FieldWellKnownName WellKnownType => WellKnownName;

        /// <summary>The place of the field in its record type.</summary>
        public int Ordinal { get; set; }
        [JsonConverter(typeof(StringEnumConverter))] public FieldType FieldType { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// Binary values and pictures have no text to show.
        /// </summary>
        public string DisplayValue => Value is byte[] || Value is RawImage ? null : Value?.ToString();

        public static CrmAddressBookFieldModel FromField(AddressBookField f, int ordinal) => new CrmAddressBookFieldModel
        {
            DescriptorId = f.Descriptor.Id,
            Name = f.Descriptor.Name,
            Ordinal = ordinal,
            WellKnownName = f.Descriptor.WellKnownName,
            FieldType = f.Descriptor.FieldType,
            Value = f.Value,
        };
    }

    /// <summary>A record found in a CRM add-in with its fields and the actions it offers.</summary>
    public class CrmAddressBookRecordModel
    {
        public string AddinId { get; set; }
        public string AddinName { get; set; }
        public string RecordId { get; set; }
        public CrmAddressBookRecordTypeModel RecordType { get; set; }
        [JsonIgnore] public string TypeName => RecordType?.Name;
        public string DisplayName { get; set; }
        public string CompanyName { get; set; }
        public CrmAddressBookFieldModel[] Fields { get; set; } = new CrmAddressBookFieldModel[0];
        public CrmAddinActionModel[] Actions { get; set; } = new CrmAddinActionModel[0];

        /// <summary>Unique over all add-ins.</summary>
        public string UniqueId => $"{AddinId}/{RecordId}";

        [JsonIgnore] public CrmAddinModel Addin { get; set; }
        [JsonIgnore] public AddressBookRecord Record { get; set; }

        public static CrmAddressBookRecordModel FromRecord(CrmAddinModel addin, AddressBookRecord r)
        {
            var m = new CrmAddressBookRecordModel
            {
                Addin = addin,
                AddinId = addin?.AddinId,
                AddinName = addin?.Name,
                Record = r,
                RecordId = r.Id,
                RecordType = r.Type == null ? null : CrmAddressBookRecordTypeModel.FromType(addin, r.Type),
                DisplayName = r.ContactName ?? r.CompanyName,
                CompanyName = r.CompanyName,
                Fields = r.Fields.Select((f, i) => CrmAddressBookFieldModel.FromField(f, Ordinal(r.Type, f, i))).ToArray(),
            };
            // Set after the record model exists, because every action refers back to it.
            m.Actions = r.GetActions().Select(a => CrmAddinActionModel.FromAction(addin, m, a)).ToArray();
            return m;
        }

        private static int Ordinal(AddressBookRecordType type, AddressBookField f, int index)
        {
            var i = type == null ? -1 : Array.IndexOf(type.Fields, f.Descriptor);
            // Fields in the type keep their place there. Other fields follow in record order: with
            // 3 type fields, an extra field at record index 4 gets 3 + 4 = 7. Without a type, the
            // record index is used.
            return i >= 0 ? i : (type?.Fields.Length ?? 0) + index;
        }

        /// <summary>A copy with the actions replaced by what <paramref name="change"/> makes of them.</summary>
        public CrmAddressBookRecordModel ChangeActions(Func<CrmAddinActionModel[], IEnumerable<CrmAddinActionModel>> change)
        {
            // Shallow copy: Fields, Record and Addin stay shared with the original. A null from
            // change leaves no actions.
            var copy = (CrmAddressBookRecordModel)MemberwiseClone();
            copy.Actions = (change(Actions) ?? Enumerable.Empty<CrmAddinActionModel>()).ToArray();
            return copy;
        }

        public override string ToString() => $"{RecordType?.Name} {RecordId} {DisplayName}";
    }

    /// <summary>An action of a record; its UniqueId names it to DoCrmAction.</summary>
    public class CrmAddinActionModel
    {
        public string UniqueId { get; set; }
        public string ActionId { get; set; }
        public string DisplayText { get; set; }
        [JsonConverter(typeof(StringEnumConverter))] public AddinActionKind SpecialKind { get; set; }

        /// <summary>The action concerns several records (the user picks one first).</summary>
        public bool IsMultiple { get; set; }

        /// <summary>A data URI of the action's icon; set by WithIcon.</summary>
        public string Icon { get; set; }

        [JsonIgnore] public CrmAddinModel Addin { get; set; }
        [JsonIgnore] public CrmAddressBookRecordModel Record { get; set; }
        [JsonIgnore] public AddinAction Action { get; set; }

        public static CrmAddinActionModel FromAction(CrmAddinModel addin, CrmAddressBookRecordModel record, AddinAction a) => new CrmAddinActionModel
        {
            UniqueId = EncodeId(addin?.AddinId, a.Record?.Type?.Id, a.Record?.Id, a.Action, a.SpecialKind),
            ActionId = a.Action,
            DisplayText = a.DisplayText ?? a.Action,
            SpecialKind = a.SpecialKind,
            Addin = addin,
            Record = record,
            Action = a,
        };

        public CrmAddinActionModel WithIcon()
        {
            // Copy, so the original keeps no icon. The image closest to 16 pixels is used.
            var copy = (CrmAddinActionModel)MemberwiseClone();
            copy.Icon = Action?.ImageSet?.GetClosest(16, out _)?.ToDataUri();
            return copy;
        }

        /// <summary>The parts a UniqueId is made of: add-in, record type, record, action, kind.</summary>
        public static string EncodeId(string addinId, string typeId, string recordId, string action, AddinActionKind kind) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new object[] { addinId, typeId, recordId, action, kind })));

        public static (string addinId, string typeId, string recordId, string action, AddinActionKind kind) DecodeId(string uniqueId)
        {
            string[] parts;
            try
            {
                // Any JSON array of five values decodes, and null parts stay null.
                parts = JsonConvert.DeserializeObject<string[]>(Encoding.UTF8.GetString(Convert.FromBase64String(uniqueId)));
            }
            catch (Exception e) when (e is FormatException || e is JsonException)
            {
                // Bad Base64 or bad JSON become ArgumentException, as does an array of the wrong
                // length.
                throw new ArgumentException("Bad action id: " + uniqueId, nameof(uniqueId), e);
            }
            if (parts == null || parts.Length != 5)
                throw new ArgumentException("Bad action id: " + uniqueId, nameof(uniqueId));
            return (parts[0], parts[1], parts[2], parts[3], (AddinActionKind)int.Parse(parts[4]));
        }
    }

    public class CrmAddinSearchResultModel
    {
        public CrmAddinSearchResultModel(CrmAddinModel addin, CrmAddressBookRecordModel[] records, Exception exception)
        {
            Addin = addin;
            // Records is never null; a failed search has an empty list and the exception.
            Records = records ?? new CrmAddressBookRecordModel[0];
            Exception = exception;
        }

        public CrmAddinModel Addin { get; }
        public CrmAddressBookRecordModel[] Records { get; }
        [JsonIgnore] public Exception Exception { get; }
        public string Error => Exception?.Message;
    }

    /// <summary>What the CRM add-ins found for a number: the records of every add-in.</summary>
    public class CrmContactInfoModel
    {
        public PhoneNumberModel Number { get; set; }
        public CrmAddressBookRecordModel[] Records { get; set; } = new CrmAddressBookRecordModel[0];
    }
}

namespace UC.Domain.EventArgs
{
    using UC.Domain.Models;

    /// <summary>The CRM lookup of a call's other party is done.</summary>
    public class FetchCrmInfoEventArgs : System.EventArgs
    {
        public FetchCrmInfoEventArgs(MergedCallModel call, CrmContactInfoModel result, PhoneNumberModel number)
        {
            Call = call;
            Result = result;
            Number = number;
        }

        public MergedCallModel Call { get; }
        public CrmContactInfoModel Result { get; }
        public PhoneNumberModel Number { get; }
    }
}

namespace UC.Domain.Utils
{
    using UC.Domain.Models;

    public static class CrmActionUtils
    {
        /// <summary>
        /// Tells for each action whether it is offered: activity actions (logging a call) only
        /// when activities are wanted.
        /// </summary>
        public static void ConfigureActions(IEnumerable<CrmAddinActionModel> actions, Action<CrmAddinActionModel, bool> configure, ConfigurationBlob cfg, bool includeActivities)
        {
            // Null actions configure nothing. Everything but activity actions is always offered.
            foreach (var a in actions ?? Enumerable.Empty<CrmAddinActionModel>())
                configure(a, a.SpecialKind != AddinActionKind.Activity || includeActivities);
        }
    }
}
