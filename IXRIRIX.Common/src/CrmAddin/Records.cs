using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Localization;

namespace IXRIRIX.Common.CrmAddin
{
    /// <summary>What a field means, whatever the CRM calls it. Pairs spelled two ways by different parts share one value.</summary>
    public enum FieldWellKnownName
    {
        None,
        FirstName,
        LastName,
        DisplayName,
        Company,
        Department,
        JobTitle,
        Email,
        Telephone,
        /// <summary>
        /// Either name of a pair parses to the same value, a switch can list only one of them, and
        /// ToString may print either name.
        /// </summary>
        Phone = Telephone,
        Mobile,
        Fax,
        Website,
        Web = Website,
        Address,
        Birthday,
        Image,
        Note,
        Notes = Note,
        Status,
        ContactId,
    }

    public enum FieldType
    {
        Text,
        Telephone,
        Email,
        Url,
        Date,
        Image,
        Number,
        Boolean,
    }

    /// <summary>The description of one field of a record type.</summary>
    public class FieldDescriptor
    {
        /// <summary>
        /// A field with the default None has no well-known meaning, and the indexer of
        /// AddressBookRecord finds it only when asked for None.
        /// </summary>
        public FieldDescriptor(string id, string name, FieldType fieldType = FieldType.Text, FieldWellKnownName wellKnownName = FieldWellKnownName.None)
        {
            Id = id;
            Name = name;
            FieldType = fieldType;
            WellKnownName = wellKnownName;
        }

        public string Id { get; }

        public string Name { get; }

        public FieldType FieldType { get; }

        public FieldWellKnownName WellKnownName { get; }

        public override string ToString() => Name;
    }

    public class AddressBookField
    {
        public AddressBookField(FieldDescriptor descriptor, object value = null)
        {
            Descriptor = descriptor;
            Value = value;
        }

        public FieldDescriptor Descriptor { get; }

        public object Value { get; set; }

        public override string ToString() => $"{Descriptor?.Name} = {Value}";
    }

    /// <summary>Base of the record types of an add-in.</summary>
    public abstract class AddinRecordType
    {
        protected AddinRecordType(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public override string ToString() => Name;
    }

    /// <summary>A kind of address-book record (contact, company, lead ...) with its fields.</summary>
    public class AddressBookRecordType : AddinRecordType
    {
        public AddressBookRecordType(string id, string name, IEnumerable<FieldDescriptor> fields = null) : base(id, name)
        {
            // The fields are copied once, so later changes to the passed sequence don't show here;
            // null gives an empty array, never a null one.
            Fields = (fields ?? Enumerable.Empty<FieldDescriptor>()).ToArray();
        }

        public FieldDescriptor[] Fields { get; }

        public bool CanCreate { get; set; }

        public ImageSet ImageSet { get; set; }

        public RelatedDataRecordType[] RelatedDataRecordTypes { get; set; }
    }

    /// <summary>A kind of data related to a record (activities, tickets, deals ...).</summary>
    public class RelatedDataRecordType : AddinRecordType
    {
        public RelatedDataRecordType(string id, string name, string relationKind = null) : base(id, name)
        {
            RelationKind = relationKind;
        }

        public string RelationKind { get; }
    }

    /// <summary>A record of an add-in, with the actions the add-in offers on it.</summary>
    public abstract class AddinRecord
    {
        protected AddinRecord(AddinRecordType type, string id)
        {
            Type = type;
            Id = id;
        }

        public string Id { get; }

        public AddinRecordType Type { get; }

        /// <summary>The add-in the record comes from; set by the add-in.</summary>
        public ICrmAddin Addin { get; set; }

        /// <summary>
        /// Add-ins fill this list; GetActions hands out a copy that later additions don't change.
        /// </summary>
        public List<AddinAction> Actions { get; } = new List<AddinAction>();

        public AddinAction[] GetActions() => Actions.ToArray();
    }

    public class AddressBookRecord : AddinRecord
    {
        public AddressBookRecord(AddressBookRecordType type, string id) : base(type, id)
        {
        }

        /// <summary>
        /// This cast always succeeds because the constructor only takes an AddressBookRecordType.
        /// </summary>
        public new AddressBookRecordType Type => (AddressBookRecordType)base.Type;

        public List<AddressBookField> Fields { get; } = new List<AddressBookField>();

        /// <summary>
        /// The first field with the name wins and later duplicates are ignored. The result is null
        /// both when no field has the name and when its value is null.
        /// </summary>
        public object this[FieldWellKnownName name] => Fields.FirstOrDefault(f => f.Descriptor.WellKnownName == name)?.Value;

        /// <summary>The name parts of the record: first and last name, else the display name, else the company.</summary>
        public string[] Names
        {
            get
            {
                // First and last name come before the display name here, the other way round from
                // ContactName. Example: FirstName "Ann" with no LastName gives ["Ann"]. With
                // neither name, a DisplayName "Ann Lee" gives ["Ann Lee"]. Without any of these
                // the result is the company alone, or an empty array but never null.
                var names = new[] { this[FieldWellKnownName.FirstName], this[FieldWellKnownName.LastName] }.Select(v => v?.ToString()).Where(v => !v.IsNullOrEmpty()).ToArray();
                if (names.Length == 0)
                    names = new[] { this[FieldWellKnownName.DisplayName]?.ToString() }.Where(v => !v.IsNullOrEmpty()).ToArray();
                return names.Length == 0 ? new[] { CompanyName }.Where(v => !v.IsNullOrEmpty()).ToArray() : names;
            }
        }

        public string ContactName
        {
            get
            {
                var display = this[FieldWellKnownName.DisplayName]?.ToString();
                if (!display.IsNullOrEmpty())
                    return display;
                // Example: "Ann" and "Lee" give "Ann Lee", and "Ann" alone gives "Ann". Empty
                // parts are dropped so no stray space appears.
                var name = string.Join(" ", new[] { this[FieldWellKnownName.FirstName], this[FieldWellKnownName.LastName] }.Select(v => v?.ToString()).Where(v => !v.IsNullOrEmpty()));
                return name.IsNullOrEmpty() ? null : name;
            }
        }

        public string CompanyName => this[FieldWellKnownName.Company]?.ToString().NullIfEmpty();

        /// <summary>Writes the record to the CRM (creates it when new); returns the record as stored.</summary>
        public Task<AddressBookRecord> Save() => ModifyFeature.SaveRecord(this);

        public Task Delete() => ModifyFeature.DeleteRecord(this);

        /// <summary>
        /// The throw happens while Save or Delete is being called, not inside a returned task,
        /// whenever Addin is null or can't modify records.
        /// </summary>
        private IModifyFeature ModifyFeature => Addin as IModifyFeature ?? throw new NotSupportedException("The add-in can't change records");

        public override string ToString() => $"{Type?.Name} {Id} {ContactName}";
    }

    /// <summary>A piece of data related to a record: an activity, a ticket, a deal ...</summary>
    public class RelatedDataRecord : AddinRecord
    {
        public RelatedDataRecord(RelatedDataRecordType type, string id, string subject, DateTime date, string description, string url, Dictionary<string, object> data)
            : base(type, id)
        {
            Subject = subject;
            Date = date;
            Description = description;
            Url = url;
            // A null dictionary becomes an empty one, so Data is never null.
            Data = data ?? new Dictionary<string, object>();
        }

        /// <summary>
        /// This cast always succeeds because the constructor only takes a RelatedDataRecordType.
        /// </summary>
        public new RelatedDataRecordType Type => (RelatedDataRecordType)base.Type;

        public string Subject { get; }

        public DateTime Date { get; }

        public string Description { get; }

        public string Url { get; }

        public Dictionary<string, object> Data { get; }
    }

    public enum AddinActionKind
    {
        None,
        Search,
        Activity,
    }

    /// <summary>An action an add-in offers on a record (open it, log a call on it ...).</summary>
    public class AddinAction
    {
        public AddinAction(AddinRecord record, string action, AddinActionKind specialKind = AddinActionKind.None)
        {
            Record = record;
            Action = action;
            SpecialKind = specialKind;
        }

        public AddinRecord Record { get; }

        public string Action { get; }

        public AddinActionKind SpecialKind { get; }

        public string DisplayText { get; set; }

        public ImageSet ImageSet { get; set; }

        public override string ToString() => DisplayText ?? Action;
    }

    public enum CausesActivityContact
    {
        Unknown,
        Caller,
        Called,
    }

    /// <summary>A party of a call as an activity records it.</summary>
    public class ActivityContact
    {
        public bool CausedActivity { get; set; }
        public string Ddi { get; set; }
        public string Department { get; set; }
        public string DialString { get; set; }
        public string DisplayName { get; set; }
        public string DisplayTel { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string GroupId { get; set; }
        public bool IsExternal { get; set; }
        public string LastName { get; set; }

        public override string ToString() => DisplayName.IsNullOrEmpty() ? DisplayTel : $"{DisplayName} ({DisplayTel})";
    }

    /// <summary>A call, as an activity action logs it in the CRM.</summary>
    public class CallActivityObject
    {
        public ActivityContact Caller { get; set; }
        public ActivityContact Called { get; set; }
        public string CallId { get; set; }
        public CausesActivityContact CausesActivity { get; set; }
        public bool Completed { get; set; }
        public DateTime Start { get; set; }
        public TimeSpan Duration { get; set; }
        public CallDirection Direction { get; set; }
        public Dictionary<string, object> CustomData { get; set; }

        /// <summary>The other party of the activity: the one that didn't cause it.</summary>
        private ActivityContact Other => CausesActivity == CausesActivityContact.Called ? Caller
            : CausesActivity == CausesActivityContact.Caller ? Called
            : Direction == CallDirection.Outgoing ? Called : Caller;

        /// <summary>
        /// Example: an Outgoing call whose other party prints "Ann (123)" gives "Outgoing call to
        /// Ann (123)". When the other party is null, Trim drops the trailing space.
        /// </summary>
        public string Subject => $"{Direction} call {(Direction == CallDirection.Outgoing ? "to" : "from")} {Other}".Trim();

        /// <summary>
        /// ToLocalTime treats a Start of unspecified kind as UTC. The hh format shows hours 0 to 23
        /// and drops whole days, so 1 h 2 min 3 s prints "01:02:03". The colons must be escaped to
        /// be literal in a TimeSpan format.
        /// </summary>
        public string Description =>
            $"{Subject}{Environment.NewLine}Start: {Start.ToLocalTime():g}{Environment.NewLine}Duration: {Duration:hh\\:mm\\:ss}{Environment.NewLine}{(Completed ? "Answered" : "Not answered")}";
    }

    public class RelatedSearchParameters
    {
        public string EmailAddress { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// The default int.MaxValue puts no cap on the count, and Offset 0 starts at the first
        /// result.
        /// </summary>
        public int Count { get; set; } = int.MaxValue;
        public int Offset { get; set; }
        public bool WithPictures { get; set; }
    }

    /// <summary>An appointment of the user's CRM calendar.</summary>
    public class Appointment
    {
        public string Id { get; set; }
        public string Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
    }

    public class CursorParameters
    {
        /// <summary>Records per MoveNext; -1 for no limit.</summary>
        public int MaxPageSize { get; set; } = -1;

        /// <summary>Only records changed since then.</summary>
        public DateTime From { get; set; }
    }

    public enum CursorOperationType
    {
        Add,
        Change,
        Delete,
        Reset,
    }

    public class CursorOperation
    {
        public CursorOperation(CursorOperationType operationType, AddressBookRecord record = null)
        {
            OperationType = operationType;
            Record = record;
        }

        public CursorOperationType OperationType { get; }

        public AddressBookRecord Record { get; }
    }
}
