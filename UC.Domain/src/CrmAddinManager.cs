using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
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
    }

    public class CrmAddinManager : ICrmAddinManager
    {
        private readonly UcSession _session;
        private readonly ConcurrentDictionary<string, (CrmAddinModel model, ICrmAddin addin)> _loaded = new ConcurrentDictionary<string, (CrmAddinModel, ICrmAddin)>();
        private readonly HashSet<string> _lookedUpCalls = new HashSet<string>();

        public CrmAddinManager(UcSession session)
        {
            _session = session;
            session.MergedCallHub.MergedCallsChanged += OnMergedCallsChanged;
        }

        public event EventHandler LoadedAddinsChanged;

        public event EventHandler<FetchCrmInfoEventArgs> CallInfoFetched;

        public IEnumerable<CrmAddinModel> LoadedAddins => _loaded.Values.Select(v => v.model).ToArray();

        /// <summary>Loads an add-in instance with its storage and adds it to the searched ones.</summary>
        public async Task LoadAddin(CrmAddinModel model, ICrmAddin addin, IKeyValueStorage storage)
        {
            await addin.Load(storage).ConfigureAwait(false);
            _loaded[model.AddinId] = (model, addin);
            LoadedAddinsChanged?.Invoke(this, System.EventArgs.Empty);
        }

        public async Task UnloadAddin(string addinId)
        {
            if (!_loaded.TryRemove(addinId, out var entry))
                return;
            try
            {
                await entry.addin.Unload().ConfigureAwait(false);
            }
            finally
            {
                LoadedAddinsChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public CrmAddressBookRecordTypeModel[] GetRecordTypesForAddin(CrmAddinModel addin) =>
            _loaded.TryGetValue(addin.AddinId, out var e)
                ? (e.addin.RecordTypes ?? Enumerable.Empty<AddressBookRecordType>()).Select(t => CrmAddressBookRecordTypeModel.FromType(e.model, t)).ToArray()
                : new CrmAddressBookRecordTypeModel[0];

        public Task Search(SearchParametersModel p, string addinId, Action<CrmAddinSearchResultModel> onResult)
        {
            var parameters = ToSearchParameters(p);
            var targets = _loaded.Values.Where(e => e.model.Enabled && e.addin is ISearchFeature && (addinId.IsNullOrEmpty() || e.model.AddinId == addinId));
            return Task.WhenAll(targets.Select(async e =>
            {
                try
                {
                    var records = await ((ISearchFeature)e.addin).Search(parameters).ConfigureAwait(false) ?? new AddressBookRecord[0];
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
            var (addinId, typeId, recordId, action, kind) = CrmAddinActionModel.DecodeId(actionUniqueId);
            if (!_loaded.TryGetValue(addinId ?? "", out var e))
                throw new InvalidOperationException("No CRM add-in " + addinId);
            var type = e.addin.RecordTypes?.FirstOrDefault(t => t.Id == typeId) ?? new AddressBookRecordType(typeId, typeId);
            var record = new AddressBookRecord(type, recordId) { Addin = e.addin };
            var recordModel = CrmAddressBookRecordModel.FromRecord(e.model, record);
            return Task.FromResult(CrmAddinActionModel.FromAction(e.model, recordModel, new AddinAction(record, action, kind)));
        }

        public Task DoAction(CrmAddinActionModel action, ICallSourceModel callSource = null)
        {
            if (!_loaded.TryGetValue(action.Addin?.AddinId ?? "", out var e))
                throw new InvalidOperationException("No CRM add-in " + action.Addin?.AddinId);
            if (action.SpecialKind == AddinActionKind.Activity)
            {
                var f = e.addin as IActivityActionFeature ?? throw new NotSupportedException("The add-in logs no activities");
                return f.DoActivityAction(action.Action, ToActivity(callSource));
            }
            return (e.addin as IActionFeature ?? throw new NotSupportedException("The add-in has no actions")).DoAction(action.Action);
        }

        private static CrmAddressBookRecordModel FromRecord((CrmAddinModel model, ICrmAddin addin) e, AddressBookRecord r)
        {
            r.Addin ??= e.addin;
            return CrmAddressBookRecordModel.FromRecord(e.model, r);
        }

        private static SearchParameters ToSearchParameters(SearchParametersModel p)
        {
            string[] Split(string s) => s?.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToArrayOrNullIfEmpty();
            var number = p.Query.ExtractPhoneNumber();
            var isNumber = !number.IsNullOrEmpty() && number.Length >= 3 && p.Query.All(c => char.IsDigit(c) || "+()-/ .".IndexOf(c) >= 0);
            return new SearchParameters
            {
                Query = p.Query,
                TelephoneNumber = isNumber ? AreaProvider.Default.CreateNumber(number) : null,
                EmailAddress = p.Query != null && p.Query.Contains("@") ? p.Query.Trim() : null,
                Names = isNumber || (p.Query?.Contains("@") ?? false) ? null : Split(p.Query),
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
        private void OnMergedCallsChanged(object sender, System.EventArgs e)
        {
            foreach (var call in _session.MergedCallHub.MergedCalls)
            {
                lock (_lookedUpCalls)
                {
                    if (call.Id == null || !_lookedUpCalls.Add(call.Id))
                        continue;
                }
                var party = call.OtherParty;
                if (party == null || party.DialString.IsNullOrEmpty() || !_loaded.Values.Any(v => v.addin is ISearchFeature))
                    continue;
                Task.Run(() => LookUp(call, party.DialString));
            }
        }

        private async Task LookUp(MergedCallModel call, string dialString)
        {
            var number = AreaProvider.Default.CreateNumber(dialString);
            var records = new ConcurrentBag<CrmAddressBookRecordModel>();
            var parameters = new SearchParameters { TelephoneNumber = number, Query = dialString, Count = 10 };
            await Task.WhenAll(_loaded.Values.Where(v => v.model.Enabled && v.addin is ISearchFeature).Select(async v =>
            {
                try
                {
                    foreach (var r in await ((ISearchFeature)v.addin).Search(parameters).ConfigureAwait(false) ?? new AddressBookRecord[0])
                        records.Add(FromRecord(v, r));
                }
                catch (Exception ex)
                {
                    Logger.Warning($"CRM lookup of {dialString} in {v.model}: {ex.Message}");
                }
            })).ConfigureAwait(false);
            var numberModel = PhoneNumberModel.FromNumber(number);
            CallInfoFetched?.Invoke(this, new FetchCrmInfoEventArgs(call, new CrmContactInfoModel { Number = numberModel, Records = records.ToArray() }, numberModel));
        }
    }
}
