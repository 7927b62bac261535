using System;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using UC.Domain.Managers;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The CRM contact window: shows the record the view is navigated with ("#CrmAddressBookRecordModel",
    /// else "#CrmAddinId" and "#CrmAddinRecordId"), saves or deletes it through its add-in; dialling, mailing
    /// or opening the web site of a field is the common fragment action (CommonPresenter).
    /// </summary>
    public class ContactPresenter : CommonPresenter, AddressBookRecordViewModel.IServices
    {
        /// <summary>
        /// The three keys of the view state. A record model given under RecordModelKey is used as
        /// is; only without one are the add-in id and record id read.
        /// </summary>
        public const string AddinIdKey = "#CrmAddinId";
        public const string RecordIdKey = "#CrmAddinRecordId";
        public const string RecordModelKey = "#CrmAddressBookRecordModel";

        private readonly ICrmAddinManager _crmAddinManager;
        private IAddressBookRecordEditFragment _edit;

        public ContactPresenter(CommonServices services, ICrmAddinManager crmAddinManager)
            : base(services)
        {
            _crmAddinManager = crmAddinManager;
        }

        protected override void BindView(IView view)
        {
            // A view that is not an edit fragment is left alone: no handlers are attached and
            // nothing is loaded.
            _edit = view as IAddressBookRecordEditFragment;
            if (_edit == null)
                return;
            _edit.Op += OnOp;
            // Every state change starts a new load, and Loaded always holds the latest one.
            // Earlier loads keep running and may still set their view model.
            view.StateChanged += (s, e) => Loaded = Load(view.State);
            if (view.State != null)
                Loaded = Load(view.State);
        }

        /// <summary>The loading of the record of the latest state.</summary>
        public Task Loaded { get; private set; } = Task.CompletedTask;

        /// <summary>The latest save or delete.</summary>
        public Task OpDone { get; private set; } = Task.CompletedTask;

        private async Task Load(StateObject state)
        {
            if (state == null || _edit == null)
                return;
            try
            {
                var record = state.Items.GetValueOrDefault(RecordModelKey) as CrmAddressBookRecordModel;
                if (record == null)
                {
                    // Without a model, the ids build a "ShowRecord" action id that the manager
                    // decodes into the record. A missing id is passed on as null.
                    var addinId = state.Items.GetValueOrDefault(AddinIdKey)?.ToString();
                    var recordId = state.Items.GetValueOrDefault(RecordIdKey)?.ToString();
                    var action = await _crmAddinManager.DecodeAction(CrmAddinActionModel.EncodeId(addinId, null, recordId, "ShowRecord", AddinActionKind.None)).ConfigureAwait(false);
                    record = action.Record;
                }
                // A record named only by its id (an action of the API, say) is read from its add-in.
                if (record.Fields.Length == 0 && record.Record?.Addin is ISearchFeature search)
                {
                    // Although Count is 1, only a result with exactly the record's id is taken.
                    // When none matches, the bare record is shown.
                    var found = (await search.Search(new SearchParameters { Id = record.RecordId, Count = 1 }).ConfigureAwait(false))
                        ?.FirstOrDefault(r => r.Id == record.RecordId);
                    if (found != null)
                    {
                        // The found record takes the add-in of the record it replaces when it has
                        // none, because DoOp needs the add-in to check IModifyFeature.
                        found.Addin ??= record.Record.Addin;
                        record = CrmAddressBookRecordModel.FromRecord(record.Addin, found);
                    }
                }
                var vm = new AddressBookRecordViewModel(record, this);
                // The awaits above resume off the UI context, so the view model is handed to the
                // view through OnUi.
                OnUi(() => _edit.RecordViewModel = vm);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Show CRM record");
                await ShowError(e).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// OpDone only holds the latest save or delete.
        /// </summary>
        private void OnOp(object sender, AddressBookRecordOpAsyncEventArgs e) => OpDone = DoOp(e);

        /// <summary>
        /// Writes the edits into the add-in's record and saves it, or deletes it; the view may be
        /// closed already, so a failure without a Completed handler is shown here.
        /// </summary>
        private async Task DoOp(AddressBookRecordOpAsyncEventArgs e)
        {
            try
            {
                // Starting may cancel the operation. ConfigureAwait(true) keeps Commit and the
                // field writes below on the context the event was raised on.
                if (e.Starting != null && !await e.Starting().ConfigureAwait(true))
                    return;
                var vm = e.Record ?? throw new InvalidOperationException("No record");
                var record = vm.RecordModel.Record ?? throw new InvalidOperationException("The record is not from an add-in");
                if (!(record.Addin is IModifyFeature))
                    throw new NotSupportedException("The add-in can't change records");
                if (e.Op == AddressBookRecordOpAsyncEventArgs.OpType.Delete)
                {
                    await record.Delete().ConfigureAwait(true);
                }
                else
                {
                    // Commit runs before the fields are read, so the copy below sees what it
                    // writes into the record model.
                    vm.Commit();
                    foreach (var f in vm.RecordModel.Fields)
                    {
                        // Fields are matched by descriptor id. A field the record lacks is added
                        // with the record type's descriptor, or else a descriptor built from the
                        // edited field.
                        var field = record.Fields.FirstOrDefault(r => r.Descriptor.Id == f.DescriptorId);
                        if (field != null)
                            field.Value = f.Value;
                        else
                            record.Fields.Add(new AddressBookField(
                                record.Type?.Fields.FirstOrDefault(d => d.Id == f.DescriptorId) ?? new FieldDescriptor(f.DescriptorId, f.Name, f.FieldType, f.WellKnownName), f.Value));
                    }
                    await record.Save().ConfigureAwait(true);
                }
                // Completed gets null on success and the exception on failure.
                e.Completed?.Invoke(null);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, $"CRM record {e.Op}");
                if (e.Completed != null)
                    e.Completed(ex);
                else
                    await ShowError(ex).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Without a current platform the error is only logged.
        /// </summary>
        private static Task ShowError(Exception e) => Common.Platform.Platform.Current?.ShowException(e, "Error") ?? Task.CompletedTask;

        #region AddressBookRecordViewModel.IServices

        public IThumbnailImageProfileProvider ThumbnailImageProfileProvider => (_edit as IAddressBookRecordFragment)?.ThumbnailImageProfileProvider;

        /// <summary>
        /// This window provides none of these three services.
        /// </summary>
        public IConfigManager ConfigManager => null;

        public IAddinActionImageProfileProvider AddinActionImageProfileProvider => null;

        public IAddinImageProfileProvider AddinImageProfileProvider => null;

        public ICrmAddinManager CrmAddinManager => _crmAddinManager;

        #endregion
    }
}
