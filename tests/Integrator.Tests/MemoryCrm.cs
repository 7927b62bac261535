using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.AddinHost;
using IXRIRIX.AddinHost.Models;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Storage;

namespace Integrator.Tests
{
    /// <summary>
    /// A native CRM add-in holding its contacts in memory; it needs an owner set in its settings,
    /// offers "Open" and a "LogCall" activity on each record, and counts the calls of the host's events.
    /// </summary>
    [Description("Memory CRM")]
    public class MemoryCrm : CrmAddinBase, ISearchFeature, IModifyFeature, IActionFeature
    {
        /// <summary>
        /// This is static and shared by every instance and test. PresenterTests clears it in its
        /// constructor, and tests fill and read it directly.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, object>> Records = new Dictionary<string, Dictionary<string, object>>();

        private static readonly AddressBookRecordType Contact = new AddressBookRecordType("contact", "Contact", new[]
        {
            new FieldDescriptor("name", "Name", FieldType.Text, FieldWellKnownName.DisplayName),
            new FieldDescriptor("tel", "Phone", FieldType.Telephone, FieldWellKnownName.Telephone),
            new FieldDescriptor("company", "Company", FieldType.Text, FieldWellKnownName.Company),
        });

        public MemoryCrm(string id, IAddinHost host = null) : base(id)
        {
            Host = host;
            // An event that is not calls-changed, or one without a calls array, is queued as -1.
            if (host != null)
                host.Event += (s, e) => CallCounts.Enqueue((e.Event as CallsChangedEventModel)?.Payload.Calls?.Length ?? -1);
        }

        public IAddinHost Host { get; }

        /// <summary>The number of calls of each calls-changed event of the host.</summary>
        public ConcurrentQueue<int> CallCounts { get; } = new ConcurrentQueue<int>();

        /// <summary>The actions done, as "action record-id".</summary>
        public List<string> Done { get; } = new List<string>();

        public override IEnumerable<AddressBookRecordType> RecordTypes => new[] { Contact };

        /// <summary>
        /// Load fails unless an owner is stored. This is the "No owner set" error that "Check" in
        /// the configuration window shows.
        /// </summary>
        public override async Task Load(IKeyValueStorage storage)
        {
            if (string.IsNullOrEmpty(await storage.GetString("owner")))
                throw new InvalidOperationException("No owner set");
        }

        public override ICrmConfiguration CreateConfiguration() => new Settings();

        /// <summary>
        /// A null Id or null Names means no filter on it. Every name given must occur in the
        /// record's name, ignoring case. Other parameters, including Count, are ignored.
        /// </summary>
        public Task<AddressBookRecord[]> Search(SearchParameters p) => Task.FromResult(Records
            .Where(r => (p.Id == null || r.Key == p.Id) && (p.Names == null || p.Names.All(n => r.Value["name"].ToString().IndexOf(n, StringComparison.OrdinalIgnoreCase) >= 0)))
            .Select(r =>
            {
                var record = new AddressBookRecord(Contact, r.Key) { Addin = this };
                // Only the fields the record holds are added, in the order of Contact's
                // descriptors.
                record.Fields.AddRange(Contact.Fields.Where(f => r.Value.ContainsKey(f.Id)).Select(f => new AddressBookField(f, r.Value[f.Id])));
                record.Actions.Add(new AddinAction(record, "Open"));
                record.Actions.Add(new AddinAction(record, "LogCall", AddinActionKind.Activity));
                return record;
            }).ToArray());

        public Task DoAction(AddinAction action)
        {
            Done.Add(action.Action + " " + action.Record.Id);
            return Task.CompletedTask;
        }

        public AddressBookRecord CreateEmptyRecord(string typeId) => new AddressBookRecord(Contact, null) { Addin = this };

        public Task<AddressBookRecord> SaveRecord(AddressBookRecord record)
        {
            // This replaces the whole entry, so a field missing from the record is dropped.
            Records[record.Id] = record.Fields.ToDictionary(f => f.Descriptor.Id, f => f.Value);
            return Task.FromResult(record);
        }

        public Task DeleteRecord(AddressBookRecord record)
        {
            Records.Remove(record.Id);
            return Task.CompletedTask;
        }

        /// <summary>
        /// There is one text box stored under "owner", the same key Load checks.
        /// </summary>
        private class Settings : ICrmConfiguration
        {
            private readonly TextBox _owner = new TextBox { Id = "owner", Label = "Owner" };

            public IEnumerable<BaseControl> Controls => new[] { _owner };

            public async Task LoadConfig(IKeyValueStorage storage) => _owner.Value = await storage.GetString("owner");

            public Task SaveConfig(IKeyValueStorage storage) => storage.SetString("owner", _owner.Value);
        }
    }
}
