using System;
using System.Collections.Generic;
using System.Linq;
using IXRIRIX.Common;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.ViewModels
{
    /// <summary>
    /// A party as the previews show it: the directory contact plus what the CRM add-ins found.
    /// </summary>
    public class ContactViewModel : ViewModel
    {
        private ContactModel _contact;
        private CrmContactInfoViewModel _crmInfo;
        private RawImage _thumbnailWithHookState;
        private string _location;

        public ContactViewModel(ContactModel contact)
        {
            _contact = contact;
        }

        public ContactModel Contact
        {
            get => _contact;
            set
            {
                if (SetField(ref _contact, value))
                {
                    OnPropertyChanged(nameof(Name));
                    OnPropertyChanged(nameof(Department));
                    OnPropertyChanged(nameof(Number));
                }
            }
        }

        /// <summary>
        /// The directory name, else the best CRM record's.
        /// </summary>
        public string Name => _contact?.DisplayName.NullIfEmpty() ?? CrmInfo?.AllNames.FirstOrDefault();

        public string TranslatedName => Name.IsNullOrEmpty() ? null : (string)(TranslatedString)Name;

        public string Department => _contact?.Department.NullIfEmpty() ?? CrmInfo?.AllDepartments.FirstOrDefault();

        public string Number => _contact?.DisplayTel;

        /// <summary>
        /// Where the number is (area or country), as found by the presenter.
        /// </summary>
        public string Location
        {
            get => _location;
            set
            {
                if (SetField(ref _location, value))
                    OnPropertyChanged(nameof(TranslatedLocation));
            }
        }

        public string TranslatedLocation => Location.IsNullOrEmpty() ? null : (string)(TranslatedString)Location;

        public CrmContactInfoViewModel CrmInfo
        {
            get => _crmInfo;
            set
            {
                if (SetField(ref _crmInfo, value))
                {
                    OnPropertyChanged(nameof(Name));
                    OnPropertyChanged(nameof(Department));
                    OnPropertyChanged(nameof(AllNotes));
                }
            }
        }

        /// <summary>
        /// The notes of every CRM record found.
        /// </summary>
        public IEnumerable<string> AllNotes => CrmInfo?.FieldValues(FieldWellKnownName.Note) ?? Enumerable.Empty<string>();

        /// <summary>
        /// The picture with the hook-state badge, drawn by the presenter to the view's profile.
        /// </summary>
        public RawImage ThumbnailWithHookState
        {
            get => _thumbnailWithHookState;
            set => SetField(ref _thumbnailWithHookState, value);
        }

        public ObservableCollectionEx<CrmAddinActionViewModel> Actions { get; } = new ObservableCollectionEx<CrmAddinActionViewModel>();

        public IEnumerable<CrmAddinActionViewModel> VisibleOrderedActions => Actions.Where(w => w.IsVisible);

        public ObservableCollectionEx<AddressBookRecordTypeViewModel> RecordTypes { get; } = new ObservableCollectionEx<AddressBookRecordTypeViewModel>();

        public ObservableCollectionEx<ColoredTextViewModel> ContactTypes { get; } = new ObservableCollectionEx<ColoredTextViewModel>();

        /// <summary>
        /// Every field the CRM records have, one per kind of field, the values of several records
        /// joined by <paramref name="separator"/>; the directory's number and e-mail come first.
        /// </summary>
        public ContactFieldViewModel[] GetAllFields(string separator)
        {
            var fields = new List<ContactFieldViewModel>();
            if (!Number.IsNullOrEmpty())
                fields.Add(new ContactFieldViewModel(FieldWellKnownName.Phone, "Phone", _contact.DialString));
            if (!(_contact?.Email).IsNullOrEmpty())
                fields.Add(new ContactFieldViewModel(FieldWellKnownName.Email, "Email", _contact.Email));
            foreach (var g in (CrmInfo?.Fields).ToEnumerableWithNullCheck().Where(w => w.DisplayValue != null).GroupBy(f => f.WellKnownType == FieldWellKnownName.None ? f.Name : f.WellKnownType.ToString()))
            {
                var values = g.Select(s => s.DisplayValue).Distinct().ToArray();
                var first = g.First();
                if (fields.Any(f => f.WellKnownName != FieldWellKnownName.None && f.WellKnownName == first.WellKnownType && values.Contains(f.Value)))
                    continue;
                fields.Add(new ContactFieldViewModel(first.WellKnownType, first.Name, string.Join(separator, values)));
            }

            return fields.ToArray();
        }
    }

    /// <summary>
    /// What the CRM add-ins found for a contact.
    /// </summary>
    public class CrmContactInfoViewModel
    {
        public CrmContactInfoViewModel(CrmContactInfoModel info)
        {
            Info = info;
        }

        public CrmContactInfoModel Info { get; }

        public IEnumerable<string> AllNames => Info.Records.Select(s => s.DisplayName).Where(w => !w.IsNullOrEmpty());

        public IEnumerable<string> AllDepartments => Info.Records.Select(s => s.CompanyName).Where(w => !w.IsNullOrEmpty());

        public IEnumerable<CrmAddressBookFieldModel> Fields => Info.Records.SelectMany(s => s.Fields.ToEnumerableWithNullCheck());

        public IEnumerable<string> FieldValues(FieldWellKnownName name)
            => Fields.Where(w => w.WellKnownType == name).Select(s => s.DisplayValue).Where(w => !w.IsNullOrEmpty());
    }

    /// <summary>
    /// One field of a contact, shown as a tile; e-mail, web and phone fields act on click.
    /// </summary>
    public class ContactFieldViewModel : ViewModelWithLifecycle
    {
        public ContactFieldViewModel(FieldWellKnownName wellKnownName, string name, string value)
        {
            WellKnownName = wellKnownName;
            Name = name;
            Value = value;
        }

        public FieldWellKnownName WellKnownName { get; }

        public string Name { get; }

        public string TranslatedName => (TranslatedString)Name;

        public string Value { get; }

        public bool HasAction => WellKnownName == FieldWellKnownName.Phone || WellKnownName == FieldWellKnownName.Email || WellKnownName == FieldWellKnownName.Web;
    }

    /// <summary>
    /// A coloured tag (the kind of contact).
    /// </summary>
    public class ColoredTextViewModel
    {
        public ColoredTextViewModel(string text, UcColor color)
        {
            Text = text;
            Color = color;
        }

        public string Text { get; }

        public UcColor Color { get; }
    }

    /// <summary>
    /// A kind of data related to CRM records (activities, tickets ...).
    /// </summary>
    public class CrmRelatedDataRecordTypeViewModel
    {
        public CrmRelatedDataRecordTypeViewModel(RelatedDataRecordType type)
        {
            Type = type;
        }

        public RelatedDataRecordType Type { get; }

        public string TranslatedName => (TranslatedString)Type.Name;
    }

    /// <summary>
    /// A feature an add-in class has or lacks (shown when adding an integration).
    /// </summary>
    public class CrmAddinInfoFeatureViewModel : ViewModelWithLifecycle
    {
        public CrmAddinInfoFeatureViewModel(string description, bool enabled)
        {
            Description = description;
            Enabled = enabled;
        }

        public string Description { get; }

        public string TranslatedDescription => (TranslatedString)Description;

        public bool Enabled { get; }

        public CrmAddinInfoFeatureViewModel ActivateInline(IOwner owner)
        {
            Activate(owner);
            return this;
        }

        /// <summary>
        /// Search, cache, activities and actions: from the legacy add-in's declaration, else from
        /// the interfaces the add-in class implements.
        /// </summary>
        public static IEnumerable<CrmAddinInfoFeatureViewModel> GetFeatures(CrmAddinInfo info)
        {
            var type = info.Type;
            var real = type.IsLegacy ? null : type.GetRealType();
            bool Has<T>(bool legacy) => type.IsLegacy ? legacy : real != null && typeof(T).IsAssignableFrom(real);

            yield return new CrmAddinInfoFeatureViewModel("Contact search", Has<ISearchFeature>(type.LegacySearchFeature));
            yield return new CrmAddinInfoFeatureViewModel("Contact cache", Has<ICursorFeature>(type.LegacyCursorFeature));
            yield return new CrmAddinInfoFeatureViewModel("Create call activities", Has<IActivityActionFeature>(type.LegacyActivityFeatureCreate));
            yield return new CrmAddinInfoFeatureViewModel("Show activities", Has<IRelatedDataFeature>(type.LegacyActivityFeatureShow));
            yield return new CrmAddinInfoFeatureViewModel("Record actions", Has<IActionFeature>(type.LegacyActionFeature));
        }
    }

    /// <summary>
    /// A call of the toolbar and preview: its parties, state and what can be done with it.
    /// </summary>
    public class MergedCallViewModel : ViewModel
    {
        private static readonly string[] Cans =
        {
            nameof(CanAnswer), nameof(CanHangup), nameof(CanHold), nameof(CanUnhold), nameof(CanDeflect), nameof(CanTransferBlind),
            nameof(CanTransferConsult), nameof(CanTransferComplete), nameof(CanTransferCancel), nameof(CanConference), nameof(CanSendDigits),
        };

        private MergedCallModel _mergedCall;
        private (CallState State, string AcdGroupId, string Outcome, CallAction Actions) _shown;

        public MergedCallViewModel(MergedCallModel mergedCall)
        {
            _mergedCall = mergedCall;
            _shown = Shown(mergedCall);
            Caller = new ContactViewModel(mergedCall.CallerContact);
            Called = new ContactViewModel(mergedCall.CalledContact);
        }

        /// <summary>What the call showed when it was last set (the model reads its live calls).</summary>
        private static (CallState, string, string, CallAction) Shown(MergedCallModel m) => (m.CallState, m.AcdGroupId, m.Outcome, m.Actions);

        /// <summary>
        /// Set to the new state of the same call; listeners are told what changed since it was last set.
        /// </summary>
        public MergedCallModel MergedCall
        {
            get => _mergedCall;
            set
            {
                var old = _shown;
                _mergedCall = value;
                _shown = Shown(value);
                Caller.Contact = value.CallerContact;
                Called.Contact = value.CalledContact;
                if (old.State != _shown.State)
                    OnPropertyChanged(nameof(CallState));
                if (old.AcdGroupId != _shown.AcdGroupId)
                {
                    OnPropertyChanged(nameof(AcdGroupId));
                    OnPropertyChanged(nameof(AcdGroup));
                }
                if (old.Outcome != _shown.Outcome)
                    OnPropertyChanged(nameof(Outcome));
                if (old.Actions != _shown.Actions)
                {
                    foreach (var c in Cans)
                        OnPropertyChanged(c);
                }
            }
        }

        public CallState CallState => _mergedCall.CallState;

        public CallDirection Direction => _mergedCall.Direction;

        public string AcdGroupId => _mergedCall.AcdGroupId;

        public string Outcome => _mergedCall.Outcome;

        public ContactViewModel Caller { get; }

        public ContactViewModel Called { get; }

        /// <summary>
        /// The parties of a conference.
        /// </summary>
        public ObservableCollectionEx<ContactViewModel> Participants { get; } = new ObservableCollectionEx<ContactViewModel>();

        /// <summary>
        /// The call centre the call came through; null for other calls.
        /// </summary>
        public ContactViewModel AcdGroup => _mergedCall.AcdGroup == null ? null : new ContactViewModel(_mergedCall.AcdGroup);

        /// <summary>
        /// The own line the call is on.
        /// </summary>
        public ContactViewModel Local => Direction == CallDirection.Outgoing ? Caller : Called;

        /// <summary>
        /// The strip with the line (or call centre) the call is on.
        /// </summary>
        public bool СallDetailsSectionVisible => AcdGroup != null || Local.Contact != null;

        public bool CanAnswer => Can(CallAction.Answer);
        public bool CanHangup => Can(CallAction.Hangup);
        public bool CanHold => Can(CallAction.Hold);
        public bool CanUnhold => Can(CallAction.Unhold);
        public bool CanDeflect => Can(CallAction.Deflect);
        public bool CanTransferBlind => Can(CallAction.TransferBlind);
        public bool CanTransferConsult => Can(CallAction.TransferConsult);
        public bool CanTransferComplete => Can(CallAction.TransferComplete);
        public bool CanTransferCancel => Can(CallAction.TransferCancel);
        public bool CanConference => Can(CallAction.Conference);
        public bool CanSendDigits => Can(CallAction.SendDigits);

        private bool Can(CallAction action) => (_mergedCall.Actions & action) != 0;
    }
}
