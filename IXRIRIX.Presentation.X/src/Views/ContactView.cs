/*
 * Shows one address-book record in an HTML-backed window, turning each field into either a fixed
 * content element or an editable wrapper. Assigning RecordViewModel rebuilds the page content in
 * PopulateData and the button bar in LoadButtons. Edits flow back through wrapper ValueChanged
 * handlers into each field's EditValue. The Save and Delete callbacks raise Op with the whole
 * record view model and then close the window. Action buttons on telephone, email and website
 * fields raise Action instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.X;
using IXRIRIX.Common.X.Content;
using IXRIRIX.Common.X.Content.Wrappers;
using IXRIRIX.Common.X.Extensions;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.X.Extensions;
using IXRIRIX.Common.X.Utils;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Misc;
using Newtonsoft.Json;
using Size = System.Drawing.Size;

namespace IXRIRIX.Presentation.X.Views
{
    [ViewBehaviour(ViewCreationMethod.CreateInstance)]
    public class ContactView : BaseView, IAddressBookRecordEditFragment
    {
        private readonly IViewPresenter _presenter;
        private AddressBookRecordViewModel _recordViewModel;
        /// <summary>
        /// Wrappers currently attached to the page. PopulateData detaches and clears them before
        /// building new ones, so a previous record's wrappers are not left attached beside the new
        /// ones.
        /// </summary>
        private readonly List<IWrapper> _wrappers = new List<IWrapper>();
        /// <summary>
        /// Built on the first read of ThumbnailImageProfile; the 128x128 size is scaled for DPI
        /// before conversion.
        /// </summary>
        private readonly Lazy<ThumbnailImageProfile> _thumbnailImageProfile = new Lazy<ThumbnailImageProfile>(() => new ThumbnailImageProfile
        {
            ImageSize = new Size(128, 128).DpiAware().ToUcSizeF()
        });

        public ContactView(IViewPresenter presenter) : base(
            new NativeWindowConfiguration
            {
                CenterScreen = true,
                Frameless = false,
                Maximizable = false,
                Minimizable = true,
                Resizable = true,
                Title = (TranslatedString)"Configuration",
                MinSize = new Size(320, 240).DpiAware(),
                Size = new Size(640, 480).DpiAware(),
                Icon = Common.Graphics.RawImage.FromBranding("EditCrmContactWindowIconImage").ToBufferImage(),
                CloseOnEscape = true
            })
        {
            // Only the markup is loaded here; the presenter gets the view later, in
            // OnContentLoaded.
            LoadHtml(Shared.ResourceManager.GetString("Views.ContactView.html"));
            this._presenter = presenter;
        }

        [Brandable("ActionDialImage2")]
        private Common.Graphics.RawImage DialActionImage { get; set; }
        [Brandable("ActionEmailImage2")]
        private Common.Graphics.RawImage EmailActionImage { get; set; }
        [Brandable("ActionWebsiteImage2")]
        private Common.Graphics.RawImage ActionWebsiteImage { get; set; }

        public Presentation.ViewModels.AddressBookRecordViewModel RecordViewModel
        {
            get { return this._recordViewModel; }

            // Every assignment rebuilds content and buttons, including assigning null or the same
            // instance again.
            set
            {
                this._recordViewModel = value;
                this.OnRecordChanged();
            }
        }

        private void OnRecordChanged()
        {
            this.PopulateData();
            this.LoadButtons();
        }

        private void LoadButtons()
        {
            // Delete appears only for records that are not new, while Save also appears for new
            // ones; both require the record type to allow edit mode. For example, a new record
            // whose type allows edit mode shows Save and Cancel, and a null record shows only
            // Cancel.
            var showDelete = this.RecordViewModel != null && !this.RecordViewModel.IsNew && this.RecordViewModel.RecordType.CanShowInEditMode;
            var showUpdate = this.RecordViewModel != null && this.RecordViewModel.RecordType.CanShowInEditMode;

            var buttons = new dynamic[] {
                new { text = "Delete".Translate(), id = "delete_button", invisible = !showDelete },
                new { text = "Save".Translate(), id = "save_button", type = "default", invisible = !showUpdate },
                new { text = "Cancel".Translate(), id = "cancel_button" }
            };

            this.Invoke("loadButtons", (object)buttons);

            // With a null record both operands are null, and string concatenation yields just ":
            // ".
            this.Title = this.RecordViewModel?.RecordModel.Addin.Name + ": " + this.RecordViewModel?.RecordModel.RecordType.Name;
        }

        protected override void OnContentLoaded(JavaScriptEventEventArgs e)
        {
            base.OnContentLoaded(e);

            // Branding runs before the presenter is handed the view, so it comes before anything
            // the presenter does with the view.
            this.ApplyBranding();

            this._presenter.View = this;
        }

        /// <summary>
        /// Picks the control from the field's well-known name and returns either a plain
        /// XContentElement (image) or a wrapper; PopulateData tells the two apart by type.
        /// Contact-style fields use double width, and Birthday uses single width.
        /// </summary>
        private object CreateElement(AddressBookFieldViewModel fvm)
        {
            var title = fvm.TranslatedName;
            var displayValue = fvm.DisplayValue?.ToString();

            switch (fvm.Field.WellKnownName)
            {
                case FieldWellKnownName.Image:
                    // DisplayValue is cast to RawImage here, so an image field holding any other
                    // non-null type throws InvalidCastException.
                    return new XContentElement("Picture", new Dictionary<string, object>
                    {
                        { "value", ((Common.Graphics.RawImage)fvm.DisplayValue).ToDataUri() }
                    });
                case FieldWellKnownName.Telephone:
                case FieldWellKnownName.Email:
                case FieldWellKnownName.Website:
                    // The three branches match the three case labels above, so buttonIcon is set
                    // for every field that reaches this block.
                    string buttonIcon = null;
                    if (fvm.Field.WellKnownName == FieldWellKnownName.Email)
                    {
                        buttonIcon = this.EmailActionImage.ToDataUri();
                    }
                    else if (fvm.Field.WellKnownName == FieldWellKnownName.Telephone)
                    {
                        buttonIcon = this.DialActionImage.ToDataUri();
                    }
                    else if (fvm.Field.WellKnownName == FieldWellKnownName.Website)
                    {
                        buttonIcon = this.ActionWebsiteImage.ToDataUri();
                    }

                    return new DxActionTextBoxWrapper(XContentWidth.Double)
                    {
                        Title = title,
                        Text = displayValue,
                        ButtonIcon = buttonIcon,
                    };
                // Birthday gets a plain single-width text box with no action button.
                case FieldWellKnownName.Birthday:
                    return new DxTextBoxWrapper("textbox", "dxTextBox", XContentWidth.Single, "TextBox")
                    {
                        Title = title,
                        Text = displayValue
                    };
                case FieldWellKnownName.Company:
                case FieldWellKnownName.Note:
                    return new DxTextAreaWrapper("textarea", "dxTextArea", XContentWidth.Double, "TextArea")
                    {
                        Title = title,
                        Text = displayValue
                    };
                // Any other field falls back to a double-width text box.
                default:
                    return new DxTextBoxWrapper("textbox", "dxTextBox", XContentWidth.Double, "TextBox")
                    {
                        Title = title,
                        Text = displayValue
                    };
            }
        }

        private void PopulateData()
        {
            // Old wrappers are detached before the list is cleared; once cleared, they could no
            // longer be reached to detach.
            this._wrappers.ForEach(f => f.Detach(this));
            this._wrappers.Clear();

            var elements = new List<XContentElement>();

            if (this.RecordViewModel != null)
            {
                // Page order follows Field.Ordinal, not the order of the Fields collection.
                foreach (var fieldViewModel in this.RecordViewModel.Fields.OrderBy(o => o.Field.Ordinal))
                {
                    var element = this.CreateElement(fieldViewModel);

                    if (element is IWrapper wrapper)
                    {
                        if (element is DxActionTextBoxWrapper actionTextBox)
                        {
                            // The handler reads the box's current Text at click time, so a value
                            // edited after loading is the one acted on. Each handler captures its
                            // own fieldViewModel from the foreach.
                            actionTextBox.Clicked += (sender, args) =>
                            {
                                var value = actionTextBox.Text;

                                if (fieldViewModel.Field.WellKnownName == FieldWellKnownName.Telephone)
                                {
                                    this.Action?.Raise(this, FragmentActionEventArgs.MakeCall(value, null, MessageBoxUtils.MakeCallExceptionHandler));
                                }
                                else if (fieldViewModel.Field.WellKnownName == FieldWellKnownName.Email)
                                {
                                    this.Action?.Raise(this, FragmentActionEventArgs.Email(value));
                                }
                                else if (fieldViewModel.Field.WellKnownName == FieldWellKnownName.Website)
                                {
                                    this.Action?.Raise(this, FragmentActionEventArgs.Website(value));
                                }
                                else
                                {
                                    // Only telephone, email and website fields produce an action
                                    // text box, so this branch is reached only if CreateElement's
                                    // mapping changes.
                                    throw new NotSupportedException(fieldViewModel.Field.WellKnownName.ToString());
                                }
                            };

                            actionTextBox.ValueChanged += (sender, args) =>
                            {
                                // Writes straight into the field view model; nothing is copied
                                // back to the record until Save raises Op.
                                fieldViewModel.EditValue = args.Value;
                            };
                        }
                        else if (element is DxTextBoxWrapper textBox)
                        {
                            textBox.ValueChanged += (sender, args) =>
                            {
                                fieldViewModel.EditValue = args.Value;
                            };
                        }

                        // The wrapper is kept so it can be attached below and detached on the next
                        // rebuild.
                        this._wrappers.Add(wrapper);
                        elements.Add(wrapper.CreateElement());
                    }
                    else if (element is XContentElement xElement)
                    {
                        elements.Add(xElement);
                    }
                    else
                    {
                        throw new NotSupportedException(element.ToString());
                    }
                }
            }

            // All elements are sent to the page in one call; with no record, an empty array is
            // sent.
            this.Invoke("loadContent", elements.ToArray());

            // Wrappers are attached only after their elements have been sent to the page.
            this._wrappers.ForEach(f => f.Attach(this));
        }

        [Callback("save_button")]
        private void OnSaveButtonClicked()
        {
            // The window closes right after Op is raised; this method does not wait for the
            // update's outcome.
            this.Op?.Invoke(this, new AddressBookRecordOpAsyncEventArgs(this.RecordViewModel, AddressBookRecordOpAsyncEventArgs.OpType.Update));
            this.Close();
        }

        [Callback("delete_button")]
        private void OnDeleteButtonClicked()
        {
            this.Op?.Invoke(this, new AddressBookRecordOpAsyncEventArgs(this.RecordViewModel, AddressBookRecordOpAsyncEventArgs.OpType.Delete));
            this.Close();
        }

        [Callback("cancel_button")]
        private void OnCancelButtonClicked()
        {
            // Cancel raises no event, but edits already written to EditValue remain in the view
            // model.
            this.Close();
        }

        #region IAddressBookRecordedEditFragment

        public event EventHandler<AddressBookRecordOpAsyncEventArgs> Op;
        #endregion

        #region IAddressBookRecordFragment implementation

        public ThumbnailImageProfile ThumbnailImageProfile => this._thumbnailImageProfile.Value;

        /// <summary>
        /// The view supplies its own thumbnail profile.
        /// </summary>
        public IThumbnailImageProfileProvider ThumbnailImageProfileProvider => this;
        #endregion

        #region ICommonActionsFragment

        public event EventHandler<FragmentActionEventArgs> Action;
        #endregion
    }
}
