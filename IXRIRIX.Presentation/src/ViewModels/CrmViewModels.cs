using System;
using System.Linq;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Misc;
using UC.Domain.Managers;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.ViewModels
{
    /// <summary>
    /// A CRM record being shown or edited: its type and its fields. Edits stay in the field view
    /// models until <see cref="Commit"/>.
    /// </summary>
    public class AddressBookRecordViewModel : ViewModel
    {
        public interface IServices : CrmAddinActionViewModel.IServices, AddressBookRecordTypeViewModel.IServices
        {
            IThumbnailImageProfileProvider ThumbnailImageProfileProvider { get; }

            IConfigManager ConfigManager { get; }
        }

        public AddressBookRecordViewModel(CrmAddressBookRecordModel recordModel, IServices services)
        {
            RecordModel = recordModel;
            Services = services;
            RecordType = new AddressBookRecordTypeViewModel(recordModel, services);
            Fields = recordModel.Fields.ToEnumerableWithNullCheck().Select(f => new AddressBookFieldViewModel(f)).ToArray();
        }

        public CrmAddressBookRecordModel RecordModel { get; }

        public IServices Services { get; }

        public AddressBookRecordTypeViewModel RecordType { get; }

        public AddressBookFieldViewModel[] Fields { get; }

        /// <summary>
        /// A record the CRM doesn't have yet (made to be filled in and saved).
        /// </summary>
        public bool IsNew => RecordModel.RecordId.IsNullOrEmpty();

        /// <summary>
        /// Writes the edited values into the record's fields.
        /// </summary>
        public void Commit()
        {
            foreach (var f in Fields)
            {
                f.Commit();
            }
        }
    }

    /// <summary>
    /// The type of a record: its picture and whether its records can be edited.
    /// </summary>
    public class AddressBookRecordTypeViewModel
    {
        public interface IServices
        {
            IAddinImageProfileProvider AddinImageProfileProvider { get; }

            ICrmAddinManager CrmAddinManager { get; }
        }

        private readonly CrmAddressBookRecordModel _record;
        private readonly IServices _services;

        public AddressBookRecordTypeViewModel(CrmAddressBookRecordModel record, IServices services)
        {
            _record = record;
            _services = services;
        }

        public string Name => _record.RecordType?.Name;

        public string TranslatedShortDisplayName => (TranslatedString)Name;

        /// <summary>
        /// The colour of the type's tag.
        /// </summary>
        public UcColor Color { get; set; } = UcColor.Gray;

        /// <summary>
        /// Records can be edited when their add-in can save records.
        /// </summary>
        public bool CanShowInEditMode => _record.Record?.Addin is IModifyFeature;

        /// <summary>
        /// The type's icon in the size of the add-in image profile (16 when there is none).
        /// </summary>
        public RawImage Image
            => _record.Record?.Type?.ImageSet?.GetClosest(_services?.AddinImageProfileProvider?.AddinImageProfile?.Size ?? UcSizeF.Size16, out _);
    }

    /// <summary>
    /// A field of a record; <see cref="EditValue"/> holds an edit not yet committed.
    /// </summary>
    public class AddressBookFieldViewModel : ViewModel
    {
        private string _editValue;
        private bool _isEdited;

        public AddressBookFieldViewModel(CrmAddressBookFieldModel field)
        {
            Field = field;
        }

        public CrmAddressBookFieldModel Field { get; }

        public string TranslatedName => Field.TranslatedName;

        /// <summary>
        /// The value as shown: a picture for image fields, else the text.
        /// </summary>
        public object DisplayValue
        {
            get
            {
                if (Field.WellKnownType == FieldWellKnownName.Image)
                {
                    return Field.Value is byte[] bytes ? new RawImage(bytes) : Field.Value as RawImage;
                }

                return _isEdited ? _editValue : Field.DisplayValue;
            }
        }

        public string EditValue
        {
            get => _isEdited ? _editValue : Field.DisplayValue;
            set
            {
                _isEdited = true;
                SetField(ref _editValue, value);
            }
        }

        public void Commit()
        {
            if (_isEdited)
            {
                Field.Value = _editValue;
                _isEdited = false;
            }
        }
    }

    /// <summary>
    /// An add-in class offered in "Add integration"; without <see cref="Info"/> it is a special entry
    /// (e.g. "#OtherApplication").
    /// </summary>
    public class CrmAddinInfoViewModel
    {
        public CrmAddinInfoViewModel(CrmAddinInfo info)
            : this(info.Type.TypeFullName, info.GetDescription(), info)
        {
        }

        public CrmAddinInfoViewModel(string id, string displayText, CrmAddinInfo info = null)
        {
            Id = id;
            DisplayText = displayText;
            Info = info;
        }

        public string Id { get; }

        public string DisplayText { get; }

        public string TranslatedDisplayText => (TranslatedString)DisplayText;

        public CrmAddinInfo Info { get; }
    }

    /// <summary>
    /// The settings of a configured CRM add-in as the edit page changes them.
    /// </summary>
    public class CrmAddinModelViewModel : ViewModel
    {
        private bool _silent;
        private string _name;
        private bool _enabled;
        private bool _cached;
        private int _cacheFrequencyMinutes;
        private bool _createActivityOnCallEnd;
        private bool _showActivityOnCall;
        private string _cacheStatusText;

        public CrmAddinModelViewModel(CrmAddinModel addinModel)
        {
            AddinModel = addinModel;
            _name = addinModel.Name;
            _enabled = addinModel.Enabled;
        }

        public CrmAddinModel AddinModel { get; }

        public string TypeName => AddinModel.Info?.GetDescription() ?? AddinModel.Type?.TypeFullName;

        public string Name { get => _name; set => SetField(ref _name, value); }

        public bool Enabled { get => _enabled; set => SetField(ref _enabled, value); }

        public bool Cached { get => _cached; set => SetField(ref _cached, value); }

        public int CacheFrequencyMinutes { get => _cacheFrequencyMinutes; set => SetField(ref _cacheFrequencyMinutes, value); }

        public bool CreateActivityOnCallEnd { get => _createActivityOnCallEnd; set => SetField(ref _createActivityOnCallEnd, value); }

        public bool ShowActivityOnCall { get => _showActivityOnCall; set => SetField(ref _showActivityOnCall, value); }

        /// <summary>
        /// A local cache needs the add-in to read its whole address book.
        /// </summary>
        public bool CanSearch => Has<ICursorFeature>(AddinModel.Type?.LegacyCursorFeature);

        public bool CanCreateActivity => Has<IActivityActionFeature>(AddinModel.Type?.LegacyActivityFeatureCreate);

        public bool CanShowActivity => Has<IRelatedDataFeature>(AddinModel.Type?.LegacyActivityFeatureShow);

        public string CacheStatusText
        {
            get => _cacheStatusText;
            set
            {
                if (SetField(ref _cacheStatusText, value))
                    OnPropertyChanged(nameof(TranslatedCacheStatusText));
            }
        }

        public string TranslatedCacheStatusText => (TranslatedString)(CacheStatusText ?? "Unknown");

        /// <summary>
        /// Makes the change without telling listeners (the page made it itself).
        /// </summary>
        public void SetSilent(Action<CrmAddinModelViewModel> change)
        {
            _silent = true;
            try
            {
                change(this);
            }
            finally
            {
                _silent = false;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (!_silent)
                base.OnPropertyChanged(propertyName);
        }

        private bool Has<TFeature>(bool? legacyFlag)
        {
            var type = AddinModel.Type;
            if (type == null)
                return false;
            return type.IsLegacy ? legacyFlag == true : typeof(TFeature).IsAssignableFrom(type.GetRealType());
        }
    }
}

namespace IXRIRIX.Presentation.ViewModels
{
    /// <summary>
    /// A CRM action offered on a contact, with its icons in the sizes of the action image profile.
    /// </summary>
    public class CrmAddinActionViewModel : ViewModel
    {
        public interface IServices
        {
            IAddinActionImageProfileProvider AddinActionImageProfileProvider { get; }
        }

        private readonly IServices _services;
        private bool _isVisible = true;

        public CrmAddinActionViewModel(CrmAddinActionModel model, IServices services)
        {
            Model = model;
            _services = services;
        }

        public CrmAddinActionModel Model { get; }

        public string Id => Model.ActionId;

        public string TranslatedDisplayText => (TranslatedString)Model.DisplayText;

        public bool IsVisible { get => _isVisible; set => SetField(ref _isVisible, value); }

        public RawImage Icon => IconFor(_services?.AddinActionImageProfileProvider?.AddinImageProfile);

        public RawImage HoverIcon => IconFor(_services?.AddinActionImageProfileProvider?.SelectedAddinImageProfile);

        private RawImage IconFor(AddinActionImageProfile profile)
            => Model.Action?.ImageSet?.GetClosest(profile?.Size ?? UcSizeF.Size24, out _);
    }
}
