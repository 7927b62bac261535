using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Storage;
using UC.Domain.EventArgs;
using UC.Domain.Models;

namespace UC.Domain.Managers
{
    /// <summary>The loaded CRM add-ins: search, record types, actions and the lookup of each new call's other party.</summary>
    public interface ICrmAddinManager
    {
        event EventHandler LoadedAddinsChanged;

        event EventHandler<FetchCrmInfoEventArgs> CallInfoFetched;

        IEnumerable<CrmAddinModel> LoadedAddins { get; }

        CrmAddressBookRecordTypeModel[] GetRecordTypesForAddin(CrmAddinModel addin);

        /// <summary>Searches every loaded add-in (or the one with <paramref name="addinId"/>); each add-in's result is passed on as soon as it is there.</summary>
        Task Search(SearchParametersModel p, string addinId, Action<CrmAddinSearchResultModel> onResult);

        Task<CrmAddinActionModel> DecodeAction(string actionUniqueId);

        Task DoAction(CrmAddinActionModel action, ICallSourceModel callSource = null);

        /// <summary>What the lookup of a current call's other party found; null until it is done.</summary>
        CrmContactInfoModel GetCallInfo(string callId);
    }

    public class CrmAddinManager : ICrmAddinManager
    {
        /// <summary>The action that opens a record in the contact window (through the event bus).</summary>
        public const string ShowRecordAction = "ShowRecord";

        /// <summary>Its icon: the contact window's (branding ContactFormWindowIconImage), none without branding.</summary>
        private static readonly Lazy<ImageSet> ShowRecordIcon = new Lazy<ImageSet>(() =>
            Branding.Current?.GetByteArray("ContactFormWindowIconImage") is byte[] icon
                ? new ImageSet(new[] { new KeyValuePair<UcSizeF, RawImage>(new UcSizeF(16, 16), new RawImage(icon)) }) : null);

        private readonly UcSession _session;
        private readonly ConcurrentDictionary<string, (CrmAddinModel model, ICrmAddin addin)> _loaded = new ConcurrentDictionary<string, (CrmAddinModel, ICrmAddin)>();
        private readonly HashSet<string> _lookedUpCalls = new HashSet<string>();
        private readonly ConcurrentDictionary<string, CrmContactInfoModel> _callInfo = new ConcurrentDictionary<string, CrmContactInfoModel>();
        private readonly ConcurrentDictionary<string, AddressBookRecord[]> _caches = new ConcurrentDictionary<string, AddressBookRecord[]>();

        public CrmAddinManager(UcSession session)
        {
            _session = session;
            session.MergedCallHub.MergedCallsChanged += OnMergedCallsChanged;
        }

        public event EventHandler LoadedAddinsChanged;

        public event EventHandler<FetchCrmInfoEventArgs> CallInfoFetched;

        public IEnumerable<CrmAddinModel> LoadedAddins => _loaded.Values.Select(v => v.model).ToArray();

        /// <summary>
        /// Loads an add-in instance with its storage and adds it to the searched ones; with
        /// <paramref name="cacheEvery"/> an add-in that reads its whole address book is searched in
        /// a local copy of it, read again at that interval while the instance stays loaded.
        /// </summary>
        public async Task LoadAddin(CrmAddinModel model, ICrmAddin addin, IKeyValueStorage storage, TimeSpan? cacheEvery = null)
        {
            await addin.Load(storage).ConfigureAwait(false);
            _loaded[model.AddinId] = (model, addin);
            if (cacheEvery != null && addin is ICursorFeature cursor)
                _ = KeepCache(model, addin, cursor, cacheEvery.Value);
            LoadedAddinsChanged?.Invoke(this, System.EventArgs.Empty);
        }

        private async Task KeepCache(CrmAddinModel model, ICrmAddin addin, ICursorFeature cursor, TimeSpan every)
        {
            // Runs only while this same instance stays loaded under its id, so unloading it or
            // loading another instance under that id ends the loop after the current wait.
            while (_loaded.TryGetValue(model.AddinId, out var e) && e.addin == addin)
            {
                try
                {
                    // The whole array is swapped in at once, so a search sees either the old copy
                    // or the new one. On failure the last good copy stays in use.
                    _caches[model.AddinId] = await ReadAll(cursor).ConfigureAwait(false);
                    Logger.Debug($"CRM cache of {model}: {_caches[model.AddinId].Length} records");
                }
                catch (Exception ex)
                {
                    Logger.Warning($"CRM cache of {model}: {ex.Message}");
                }
                // The wait follows every read, failed ones too, so the interval runs from the end
                // of one read to the start of the next.
                await Task.Delay(every).ConfigureAwait(false);
            }
        }

        /// <summary>Every record of the add-in's address book, read through its cursor.</summary>
        public static async Task<AddressBookRecord[]> ReadAll(ICursorFeature addin)
        {
            // Keyed by record id, so a later operation on the same id replaces an earlier one. For
            // example, add a, add b, delete a gives [b].
            var records = new Dictionary<string, AddressBookRecord>();
            var cursor = addin.GetCursor(new CursorParameters { MaxPageSize = 100 });
            CursorOperation[] page;
            // An empty page ends the read.
            while ((page = await cursor.MoveNext(System.Threading.CancellationToken.None).ConfigureAwait(false)).Length > 0)
            {
                foreach (var op in page)
                {
                    // A Reset drops everything gathered so far; the operations after it rebuild
                    // the list.
                    if (op.OperationType == CursorOperationType.Reset)
                        records.Clear();
                    else if (op.OperationType == CursorOperationType.Delete)
                        records.Remove(op.Record.Id);
                    else
                        records[op.Record.Id] = op.Record;
                }
            }
            return records.Values.ToArray();
        }

        /// <summary>
        /// The records that match a search: the id, else the number (one ends with the other, digits
        /// only, leading zeros left out), the e-mail address, every name, or the text anywhere.
        /// </summary>
        public static AddressBookRecord[] Find(IEnumerable<AddressBookRecord> records, SearchParameters p)
        {
            // Compares numbers by their trailing digits. "030 1234" gives "301234", "+49 30 1234"
            // gives "49301234", and the second ends with the first, so they match.
            string Digits(object v) => new string((v?.ToString() ?? "").Where(char.IsDigit).ToArray()).TrimStart('0');
            bool Has(AddressBookRecord r, string text) => r.Fields.Any(f => f.Value?.ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            var number = Digits(p.TelephoneNumber?.Tel);
            // Only the first criterion present is used, in this order: id, number, e-mail, names,
            // text. An empty Names array matches every record, so it must only get here when an
            // earlier criterion applies.
            return records.Where(r =>
                    !p.Id.IsNullOrEmpty() ? r.Id == p.Id
                    : number.Length > 0 ? r.Fields.Where(f => f.Descriptor.FieldType == FieldType.Telephone).Select(f => Digits(f.Value)).Any(t => t.Length > 0 && (t.EndsWith(number) || number.EndsWith(t)))
                    : !p.EmailAddress.IsNullOrEmpty() ? r.Fields.Any(f => f.Descriptor.FieldType == FieldType.Email && string.Equals(f.Value?.ToString(), p.EmailAddress, StringComparison.OrdinalIgnoreCase))
                    : p.Names != null ? p.Names.All(n => Has(r, n))
                    : !p.Query.IsNullOrEmpty() && Has(r, p.Query))
                .Skip(p.Offset).Take(p.Count > 0 ? p.Count : int.MaxValue).ToArray();
        }

        /// <summary>The add-in's records for a search: from its local copy when it has one, else its own search.</summary>
        private async Task<AddressBookRecord[]> SearchIn((CrmAddinModel model, ICrmAddin addin) e, SearchParameters parameters) =>
            _caches.TryGetValue(e.model.AddinId, out var cached) ? Find(cached, parameters)
            : await ((ISearchFeature)e.addin).Search(parameters).ConfigureAwait(false) ?? new AddressBookRecord[0];

        /// <summary>
        /// A disabled add-in is never searched. An add-in without its own search becomes searchable
        /// only after its first successful cache read.
        /// </summary>
        private bool CanSearch((CrmAddinModel model, ICrmAddin addin) e) => e.model.Enabled && (e.addin is ISearchFeature || _caches.ContainsKey(e.model.AddinId));

        public async Task UnloadAddin(string addinId)
        {
            if (!_loaded.TryRemove(addinId, out var entry))
                return;
            // Removing it from the loaded set first stops the cache loop and keeps new searches
            // off the instance while it unloads.
            _caches.TryRemove(addinId, out _);
            try
            {
                await entry.addin.Unload().ConfigureAwait(false);
            }
            finally
            {
                // Raised even when Unload throws; the exception still reaches the caller.
                LoadedAddinsChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// An add-in that is not loaded has no record types.
        /// </summary>
        public CrmAddressBookRecordTypeModel[] GetRecordTypesForAddin(CrmAddinModel addin) =>
            _loaded.TryGetValue(addin.AddinId, out var e)
                ? (e.addin.RecordTypes ?? Enumerable.Empty<AddressBookRecordType>()).Select(t => CrmAddressBookRecordTypeModel.FromType(e.model, t)).ToArray()
                : new CrmAddressBookRecordTypeModel[0];

        public Task Search(SearchParametersModel p, string addinId, Action<CrmAddinSearchResultModel> onResult)
        {
            var parameters = ToSearchParameters(p);
            // onResult can be called on pool threads, and for several add-ins at the same time. A
            // failing add-in gives a result with its exception instead of failing the whole task.
            var targets = _loaded.Values.Where(e => CanSearch(e) && (addinId.IsNullOrEmpty() || e.model.AddinId == addinId));
            return Task.WhenAll(targets.Select(async e =>
            {
                try
                {
                    var records = await SearchIn(e, parameters).ConfigureAwait(false);
                    onResult(new CrmAddinSearchResultModel(e.model, records.Select(r => FromRecord(e, r)).ToArray(), null));
                }
                catch (Exception ex)
                {
                    Logger.Warning($"CRM search in {e.model}: {ex.Message}");
                    onResult(new CrmAddinSearchResultModel(e.model, null, ex));
                }
            }));
        }

        public Task<CrmAddinActionModel> DecodeAction(string actionUniqueId)
        {
            // Throws ArgumentException for an id that does not decode, and
            // InvalidOperationException when its add-in is not loaded.
            var (addinId, typeId, recordId, action, kind) = CrmAddinActionModel.DecodeId(actionUniqueId);
            if (!_loaded.TryGetValue(addinId ?? "", out var e))
                throw new InvalidOperationException("No CRM add-in " + addinId);
            // The record is rebuilt from its ids alone, with no fields. A type the add-in no
            // longer lists gets a placeholder with the type id as its name.
            var type = e.addin.RecordTypes?.FirstOrDefault(t => t.Id == typeId) ?? new AddressBookRecordType(typeId, typeId);
            var record = new AddressBookRecord(type, recordId) { Addin = e.addin };
            var recordModel = CrmAddressBookRecordModel.FromRecord(e.model, record);
            return Task.FromResult(CrmAddinActionModel.FromAction(e.model, recordModel, new AddinAction(record, action, kind)));
        }

        public Task DoAction(CrmAddinActionModel action, ICallSourceModel callSource = null)
        {
            if (!_loaded.TryGetValue(action.Addin?.AddinId ?? "", out var e))
                throw new InvalidOperationException("No CRM add-in " + action.Addin?.AddinId);
            // Activity actions get the call as an activity, or null without a call source. All
            // other kinds go to the add-in's plain action feature.
            if (action.SpecialKind == AddinActionKind.Activity)
            {
                var f = e.addin as IActivityActionFeature ?? throw new NotSupportedException("The add-in logs no activities");
                return f.DoActivityAction(action.Action, ToActivity(callSource));
            }
            return (e.addin as IActionFeature ?? throw new NotSupportedException("The add-in has no actions")).DoAction(action.Action);
        }

        /// <summary>The record as the client shows it; every record can be shown in the contact window.</summary>
        private static CrmAddressBookRecordModel FromRecord((CrmAddinModel model, ICrmAddin addin) e, AddressBookRecord r)
        {
            // This changes the add-in's record itself. Records from a local copy are the same
            // objects in every search, so the check keeps the show action from being added again
            // each time.
            r.Addin ??= e.addin;
            if (!r.Actions.Any(a => a.Action == ShowRecordAction))
                r.Actions.Insert(0, new AddinAction(r, ShowRecordAction, AddinActionKind.Search) { DisplayText = "Show record", ImageSet = ShowRecordIcon.Value });
            return CrmAddressBookRecordModel.FromRecord(e.model, r);
        }

        /// <summary>A search text as the add-ins and directories take it: a number, an e-mail address or names.</summary>
        internal static SearchParameters ToSearchParameters(SearchParametersModel p)
        {
            string[] Split(string s) => s?.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToArrayOrNullIfEmpty();
            var number = p.Query.ExtractPhoneNumber();
            // A number needs at least 3 extracted digits, and the query may hold only digits and
            // "+()-/ .". For example, "030 1234" is a number and "Room 12" is not.
            var isNumber = !number.IsNullOrEmpty() && number.Length >= 3 && p.Query.All(c => char.IsDigit(c) || "+()-/ .".IndexOf(c) >= 0);
            return new SearchParameters
            {
                Query = p.Query,
                TelephoneNumber = isNumber ? AreaProvider.Default.CreateNumber(number) : null,
                EmailAddress = p.Query != null && p.Query.Contains("@") ? p.Query.Trim() : null,
                Names = isNumber || (p.Query?.Contains("@") ?? false) ? new string[0] : Split(p.Query),
                Others = Split(p.What),
                Places = Split(p.Where),
                Count = p.Count,
                Offset = p.Offset,
                WithPictures = p.WithPictures,
            };
        }

        private static CallActivityObject ToActivity(ICallSourceModel c)
        {
            if (c == null)
                return null;
            ActivityContact Contact(ContactModel m, bool caused) => m == null ? null : new ActivityContact
            {
                CausedActivity = caused,
                DisplayName = m.DisplayName,
                DisplayTel = m.DisplayTel,
                DialString = m.DialString,
                Department = m.Department,
                Email = m.Email,
                IsExternal = m.Type == ContactModel.ContactType.External,
            };
            // In an outgoing call the called party causes the activity; in every other direction
            // the caller does.
            var calledCauses = c.Direction == CallDirection.Outgoing;
            return new CallActivityObject
            {
                CallId = (c as MergedCallModel)?.Id,
                Caller = Contact(c.CallerContact, !calledCauses),
                Called = Contact(c.CalledContact, calledCauses),
                CausesActivity = calledCauses ? CausesActivityContact.Called : CausesActivityContact.Caller,
                Direction = c.Direction,
                Start = c.StartTimeUtc,
                Duration = c.Duration,
                Completed = c.Duration > TimeSpan.Zero,
            };
        }

        /// <summary>Looks up the other party of each new call in the add-ins and tells the result.</summary>
        public CrmContactInfoModel GetCallInfo(string callId) => callId != null && _callInfo.TryGetValue(callId, out var info) ? info : null;

        private void OnMergedCallsChanged(object sender, System.EventArgs e)
        {
            var calls = _session.MergedCallHub.MergedCalls;
            // Calls that left the hub lose their result, so GetCallInfo returns null for them.
            foreach (var gone in _callInfo.Keys.Where(id => calls.All(c => c.Id != id)).ToArray())
                _callInfo.TryRemove(gone, out _);
            foreach (var call in calls)
            {
                // A call is looked up once its other party is known.
                var party = call.OtherParty;
                // These calls are not marked yet, so a later change event can still look them up
                // once the party's number is known or an add-in can search.
                if (call.Id == null || party == null || party.DialString.IsNullOrEmpty() || !_loaded.Values.Any(CanSearch))
                    continue;
                // The handler can run on several threads, and HashSet is not thread-safe. A call
                // id is looked up at most once while this manager lives, because the set is never
                // emptied.
                lock (_lookedUpCalls)
                {
                    if (!_lookedUpCalls.Add(call.Id))
                        continue;
                }
                // Kept off the event thread, so the hub's handlers do not wait for the add-ins.
                Task.Run(() => LookUp(call, party.DialString));
            }
        }

        private async Task LookUp(MergedCallModel call, string dialString)
        {
            var number = AreaProvider.Default.CreateNumber(dialString);
            var records = new ConcurrentBag<CrmAddressBookRecordModel>();
            // At most 10 records per add-in. The records of all add-ins are gathered in no fixed
            // order.
            var parameters = new SearchParameters { TelephoneNumber = number, Query = dialString, Count = 10 };
            await Task.WhenAll(_loaded.Values.Where(CanSearch).Select(async v =>
            {
                try
                {
                    foreach (var r in await SearchIn(v, parameters).ConfigureAwait(false))
                        records.Add(FromRecord(v, r));
                }
                catch (Exception ex)
                {
                    // A failing add-in is left out, and the others still count.
                    Logger.Warning($"CRM lookup of {dialString} in {v.model}: {ex.Message}");
                }
            })).ConfigureAwait(false);
            var numberModel = PhoneNumberModel.FromNumber(number);
            // Stored and announced even when nothing was found, so listeners learn that the lookup
            // is done.
            var info = _callInfo[call.Id] = new CrmContactInfoModel { Number = numberModel, Records = records.ToArray() };
            CallInfoFetched?.Invoke(this, new FetchCrmInfoEventArgs(call, info, numberModel));
        }
    }
}
