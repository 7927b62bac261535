/*
 * Shows one contact view model as a preview panel and turns the user's clicks into events. Setting
 * Contact moves the view-model and collection subscriptions to the new contact. UpdateAll,
 * ReloadTypes and ReloadActions then rebuild the labels, type tags and action icons, and the same
 * methods run again whenever those subscriptions fire. In participants mode a list replaces the
 * detail table, and choosing an entry sets Contact. With ShowAllFields on, a virtual tile list is
 * added to the layout and fed from the _allFields array that UpdateAll rebuilds. Tile clicks raise
 * Action, CRM icon clicks raise PerformCrmAction, and Detached removes the subscriptions and field
 * activations.
 */
#pragma warning disable 618
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Controls;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Graphics.Default.Extensions;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Domain.Models;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;
using IXRIRIX.Common.Windows.Attributes;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Misc;

namespace IXRIRIX.Presentation.Windows.Fragments
{
    /// <summary>
    /// Contact preview panel. It shows one contact's photo, names, department, phone, notes, type
    /// tags and CRM actions, or, in participants mode, a list whose selected entry becomes the
    /// shown contact.
    /// </summary>
    [BrandableProperty("Font", "GeneralFont")]
    [BrandableProperty("BackColor", "PreviewWindowContactBackColor")]
    [NonTranslatableControl]
    [BrandableField("BackColor", "PreviewWindowContactBackColor", new[] { "participantsListBox" })]
    public class ContactPreviewControlFragment : IXRIRIX.Presentation.Windows.Controls.BaseControl, ICrmAddinActionFragment, 
        ICommonActionsFragment, IHookStateThumbnailImageProfileProvider, IContactFragment, ViewModelWithLifecycle.IOwner
    {
        // The contact whose events this control listens to. Only the Contact setter replaces it,
        // and Detached unhooks its handlers without clearing it.
        private ContactViewModel _contactViewModel;
        // Created on the first read of ThumbnailWithHookStateProfile with a 60 by 60 image size,
        // then reused.
        private HookStateThumbnailImageProfile _thumbnailWithHookStateProfile;
        // Shared by all instances: 24 by 24 action icons on a transparent background.
        private static readonly PerAddinActionImageProfileProvider PerAddinActionImageProfileProvider = new PerAddinActionImageProfileProvider(UcSizeF.Size24,
                                                                                                            UcColor.Transparent, 2f);

        // Never shown on screen. It is only used to measure tile height for the all-fields list.
        readonly ContactFieldItemControl _example = new ContactFieldItemControl();
        // Read by ReloadActions to decide whether the "#showContact" action is listed.
        bool _showContact = true;
        // Backing flag for ShowAllFields. While it is true, every UpdateAll pass rebuilds
        // _allFields.
        bool _showAllFields;
        // The virtual tile list of fields. It is non-null only while ShowAllFields is true,
        // because clearing the flag disposes it.
        TileControl _allFieldsControl;
        // Field view models indexed by tile position. Each one is activated against this control
        // while held and deactivated before replacement or in Detached. It stays null until
        // UpdateAll runs with ShowAllFields on and a contact set.
        ContactFieldViewModel[] _allFields;
        // When true and the CRM info has more than one distinct name or department, the extra
        // values go to the aka labels.
        bool _showAka;
        bool _showNotes;
        // When true, UpdateAll shows only the participant list and returns before touching any
        // label.
        bool _isParticipantsMode;
        // Checked together with the label text, so an empty phone line stays hidden even when this
        // is true.
        bool _showTel = true;

        // Owns the tooltip component, which Dispose releases together with this container.
        private IContainer components;
        private Panel notesPanel;
        // Read-only multi-line box that UpdateAll fills with all of the contact's notes.
        private TextBoxEx notesTextBox;
        private HoverImageExtenderProvider hoverImageExtenderProvider;
        private ToolTip toolTip1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pictureBox1;
        private TableLayoutPanel tableLayoutPanel3;
        private Label telLabel;
        private Label nameLabel;
        private Label dptLabel;
        private TableLayoutPanel tableLayoutPanel4;
        // Holds one colored tag per record type and contact type.
        private VirtualFlowLayoutPanel typesFlowLayoutPanel;
        // Holds the CRM action icons. WrapContents is off, so the icons stay on one line.
        private VirtualFlowLayoutPanel actionsFlowLayoutPanel;
        private Label akaContactNameLabel;
        private Label akaCompanyLabel;
        private SeparatorControl separatorControl1;
        // Bound through Participants, and its selection drives Contact.
        private CustomListBox participantsListBox;

        public ContactPreviewControlFragment()
        {
            // Must run before ApplyBranding, because brandable setters such as LabelsFont write
            // straight into the child controls created here.
            InitializeComponent();
            ApplyBranding();
        }

        #region Brandable LabelsFont property
        // One branded font is applied to every text label and to the participant list.
        [Brandable("PreviewWindowLabelsFont", Ordinal = 1)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font LabelsFont
        {
            // The getter reports only nameLabel's font, while the setter writes all six controls.
            get { return nameLabel.Font; }
            set
            {
                nameLabel.Font = value;
                akaCompanyLabel.Font = value;
                akaContactNameLabel.Font = value;
                participantsListBox.Font = value;
                dptLabel.Font = value;
                telLabel.Font = value;
            }
        }
        #endregion

        #region Brandable NotesForeColor property
        // Only the text box is recolored; notesPanel around it is not touched by either notes
        // color.
        [Brandable("PreviewWindowNotesForeColor")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color NotesForeColor
        {
            get { return notesTextBox.ForeColor; }
            set { notesTextBox.ForeColor = value; }
        }
        #endregion

        #region Brandable NotesBackColor property
        [Brandable("PreviewWindowNotesBackColor")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color NotesBackColor
        {
            get { return notesTextBox.BackColor; }
            set { notesTextBox.BackColor = value; }
        }
        #endregion

        [DefaultValue(false)]
        public bool ShowAllFields
        {
            get { return _showAllFields; }
            set
            {
                // Equal values return at once, so setting the same value again neither builds a
                // second tile list nor disposes a missing one.
                if (value != _showAllFields)
                {
                    _showAllFields = value;
                    // The tile list is only built the first time the flag is set and is torn down
                    // when it is cleared. The table then switches between filling the control and
                    // auto-sizing.
                    if (value && _allFieldsControl == null)
                    {
                        separatorControl1.Visible = true;
                        // Group headers are hidden and tiles span the full width, which gives a
                        // one-column list of fields.
                        _allFieldsControl = new TileControl
                        {
                            GroupHeaderVisible = false,
                            FullWidth = true,
                            Margin = new Padding(0)
                        };
                        // Between them, these four handlers supply the tile type, the tile count
                        // and size, the per-index data and the click wiring, and all of them read
                        // _allFields.
                        _allFieldsControl.VirtualModeControlCreated += AllFieldsControlOnVirtualModeControlCreated;
                        _allFieldsControl.VirtualModeInfo += AllFieldsControlOnVirtualModeInfo;
                        _allFieldsControl.VirtualModeUpdateControl += AllFieldsControlOnVirtualModeUpdateControl;
                        _allFieldsControl.VirtualModeCreateControl += AllFieldsControlOnVirtualModeCreateControl;
                        // The new row takes the remaining height so the virtual list scrolls
                        // inside it instead of growing the table.
                        tableLayoutPanel2.AddRow(new RowStyle(SizeType.Percent, 100), _allFieldsControl);
                        // AutoSize is turned off so that Dock Fill gives the table a fixed height
                        // for the percent row to take.
                        tableLayoutPanel2.AutoSize = false;
                        tableLayoutPanel2.Dock = DockStyle.Fill;
                        _allFieldsControl.Dock = DockStyle.Fill;
                        // Setting the flag does not call UpdateAll, so _allFields may still be
                        // null here. VirtualModeInfo then reports zero tiles until the next
                        // refresh fills the array.
                        _allFieldsControl.ReorganizeControls();
                    }
                    else if (!value && _allFieldsControl != null)
                    {
                        separatorControl1.Visible = false; 
                        // The row index is looked up rather than fixed, because rows are added at
                        // run time.
                        var cell = tableLayoutPanel2.GetPositionFromControl(_allFieldsControl);
                        // A negative row means the control is not in the table, and the removal is
                        // skipped.
                        if (cell.Row >= 0)
                        {
                            tableLayoutPanel2.RemoveRow(cell.Row);
                        }
                        _allFieldsControl?.Dispose();
                        // Cleared so that setting the flag to true again builds a fresh tile list.
                        _allFieldsControl = null;
                        // The table returns to auto-sizing; its Dock stays Fill as set when the
                        // list was added.
                        tableLayoutPanel2.AutoSize = true;
                    }
                }
            }
        }

        void AllFieldsControlOnVirtualModeCreateControl(object sender, TileControl.VirtualModeControlEventArgs e)
        {
            // Every tile is a ContactFieldItemControl, the same type that _example measures.
            e.ControlType = typeof(ContactFieldItemControl);
        }

        // _allFields must be set before the tile control asks for items; the Tag is what the click
        // handler reads back.
        void AllFieldsControlOnVirtualModeUpdateControl(object sender, TileControl.VirtualModeControlEventArgs e)
        {
            // e.Index is a position in _allFields. UpdateAll calls ReorganizeControls right after
            // replacing the array, so the tile layout is redone along with it.
            var viewModel = _allFields[e.Index];
            if (e.Control is ContactFieldItemControl control)
            {
                // Tag and ViewModel point at the same field, and the click handler reads Tag.
                control.Tag = viewModel;
                control.ViewModel = viewModel;
            }
        }

        // Every tile gets the height of the first field, so fields that need more height than the
        // first are not sized for it. With no fields the group count is 0.
        void AllFieldsControlOnVirtualModeInfo(object sender, TileControl.VirtualModeInfoEventArgs e)
        {
            // With a null or empty array the measuring step is skipped, and _example keeps
            // whatever size it had from the last measured field.
            var firstField = _allFields?.FirstOrDefault();
            if (firstField != null)
            {
                // We use first field only to define the size of the control
                _example.ViewModel = firstField;
                _example.AdjustHeight();
            }

            // A single group holds every tile, sized to _example.
            e.Groups = new[]
            {
                new TileControl.GroupInfo
                {
                    ControlCount = _allFields?.Length ?? 0,
                    Size = _example.Size
                }
            };
        }

        // The handler is attached once per created control and reads the field from Tag on each
        // click, so recycled tiles act on their current field. Field kinds other than email, web
        // and phone do nothing.
        void AllFieldsControlOnVirtualModeControlCreated(object sender, TileControl.VirtualModeControlEventArgs e)
        {
            if (e.Control is ContactFieldItemControl control)
            {
                // The lambda captures this, so Action is raised from the fragment rather than from
                // the tile.
                control.ActionClicked += (object s, System.EventArgs args) =>
                {
                    var field = ((Control)s).Tag.Cast<ContactFieldViewModel>();
                    switch (field.WellKnownName)
                    {
                        case FieldWellKnownName.Email:
                            Action.Raise(this, FragmentActionEventArgs.Email(field.Value));
                            break;
                        case FieldWellKnownName.Web:
                            Action.Raise(this, FragmentActionEventArgs.Website(field.Value));
                            break;
                        case FieldWellKnownName.Phone:
                            var ev = FragmentActionEventArgs.MakeCall(field.Value, null, MessageBoxUtils.MakeCallExceptionHandler);
                            Action.Raise(this, ev);
                            break;
                    }
                };
            }
        }

        // Null when nothing is selected.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContactViewModel SelectedParticipant => (ContactViewModel)participantsListBox.SelectedItem;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<ContactViewModel> Participants
        {
            // Returns null until a list has been set.
            get => (ObservableCollectionEx<ContactViewModel>)participantsListBox.DataSource;
            // Selecting index 0 fires SelectedIndexChanged, which sets Contact and with it
            // redraws. With an empty list nothing is selected, so the redraw is done directly
            // here.
            set
            {
                participantsListBox.DataSource = value;
                if (participantsListBox.Items.Count > 0)
                {
                    participantsListBox.SelectedIndex = 0;
                }
                else
                {
                    // Contact is not cleared here, so with an empty list the labels are redrawn
                    // from whatever contact was last shown.
                    UpdateAll();
                }
            }
        }

        [DefaultValue(false)]
        public bool IsParticipantsMode
        {
            get => _isParticipantsMode;
            set
            {
                if (value != _isParticipantsMode)
                {
                    _isParticipantsMode = value;
                    // Switches between the list and the detail table. On leaving the mode, it also
                    // refreshes the labels that were left stale.
                    UpdateAll();
                }
            }
        }

        [DefaultValue(false)]
        public bool ShowAka
        {
            get => _showAka;
            set
            {
                if (value != _showAka)
                {
                    _showAka = value;
                    // Rebuilds the name and department lines, which switch between aka and plain
                    // text.
                    UpdateAll();
                }
            }
        }

        [DefaultValue(true)]
        public bool ShowTel
        {
            get => _showTel;
            set
            {
                // Unlike the other flags, there is no equality check here. Only telLabel is
                // touched, using the text from the last UpdateAll.
                _showTel = value;
                telLabel.Visible = value && !telLabel.Text.IsNullOrEmpty();
            }
        }

        [DefaultValue(false)]
        public bool ShowNotes
        {
            get => _showNotes;
            set
            {
                if (value != _showNotes)
                {
                    _showNotes = value;
                    // UpdateAll shows notesPanel only when this is on and the contact has at least
                    // one note.
                    UpdateAll();
                }
            }
        }

        // Types and actions are shown and hidden together; the getter only reflects the actions
        // panel.
        [DefaultValue(false)]
        public bool ShowActions
        {
            get => actionsFlowLayoutPanel.Visible;
            set
            {
                // Neither panel is reloaded; both keep their contents and are only shown or
                // hidden.
                actionsFlowLayoutPanel.Visible = value;
                typesFlowLayoutPanel.Visible = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowContact
        {
            get => _showContact;
            set
            {
                if (value != _showContact)
                {
                    _showContact = value;
                    // Only the action list depends on this flag, so the labels are not rebuilt.
                    ReloadActions();
                }
            }
        }

        // Fixed at false, in line with TrackRelatedDataProgress, which does nothing.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WithRelatedData => false;

        [DefaultValue(false)]
        public bool TrackConnectedCall { get; set; }
         
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContactViewModel Contact
        {
            get => _contactViewModel;
            // Handlers are moved from the old contact to the new one so a replaced contact no
            // longer drives this view.
            set
            {
                // Removes the same handlers that Detached removes. Removing a handler that is no
                // longer attached has no effect on .NET events, so this is fine after Detached.
                if (_contactViewModel != null)
                {
                    _contactViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
                    _contactViewModel.Actions.CollectionChanged -= ActionsOnCollectionChanged;
                    _contactViewModel.Actions.ItemPropertyChanged -= ActionsOnItemPropertyChanged;
                    _contactViewModel.RecordTypes.CollectionChanged -= RecordTypesOnCollectionChanged;
                    _contactViewModel.ContactTypes.CollectionChanged -= ContactTypesOnCollectionChanged;
                }
                // Assigning the same contact again still unhooks and rehooks it, redraws, and
                // raises ContactChanged.
                _contactViewModel = value;
                // A null contact leaves no subscriptions. Outside participants mode, the redraw
                // below then empties the labels, tags and actions.
                if (_contactViewModel != null)
                {
                    _contactViewModel.PropertyChanged += ViewModelOnPropertyChanged;
                    _contactViewModel.Actions.CollectionChanged += ActionsOnCollectionChanged;
                    _contactViewModel.Actions.ItemPropertyChanged += ActionsOnItemPropertyChanged;
                    _contactViewModel.RecordTypes.CollectionChanged += RecordTypesOnCollectionChanged;
                    _contactViewModel.ContactTypes.CollectionChanged += ContactTypesOnCollectionChanged;
                }

                // Redraws labels, tags and actions before ContactChanged is raised, so listeners
                // see the updated view.
                UpdateAll();
                ReloadTypes();
                ReloadActions();
                ContactChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        #region Public events
        // Raised by LoadContact with the model to switch to; this control does not change Contact
        // itself.
        public event EventHandler<ChangeContactEventArgs> ChangeContact;
        // Raised when a CRM action icon is clicked, carrying that action's view model.
        public event EventHandler<CrmAddinActionViewModelEventArgs> PerformCrmAction;
        public event EventHandler RefreshCrmInfo;
        public event EventHandler SaveRecordTypes;
        public event EventHandler ContactChanged;
        #endregion

        // Ignores the state, in line with WithRelatedData being false.
        public void TrackRelatedDataProgress(int state)
        {}

        // Every instance hands out the same static provider.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAddinActionImageProfileProvider AddinActionImageProfileProvider => PerAddinActionImageProfileProvider;
        // Returns the fragment itself, whose ThumbnailWithHookStateProfile supplies the profile.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IHookStateThumbnailImageProfileProvider HookStateThumbnailImageProfileProvider => this;

        public CrmRelatedDataRecordTypeViewModel[] RelatedRecordTypes { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HookStateThumbnailImageProfile ThumbnailWithHookStateProfile => _thumbnailWithHookStateProfile ?? (_thumbnailWithHookStateProfile = new HookStateThumbnailImageProfile
        {
            ImageSize = new UcSizeF(60, 60)
        });

        // Releases field activations and contact handlers when taken off screen. Contact still
        // holds the view model, so setting Contact again later unhooks only what is attached.
        public override void Detached()
        {
            // The base class runs first, then this control's own cleanup follows.
            base.Detached();
            // The fields stay in _allFields. A later UpdateAll with ShowAllFields on calls
            // Deactivate on them once more before replacing them.
            _allFields?.ForEach(f => f.Deactivate(this));
            // With no contact there is nothing to unhook.
            if (_contactViewModel == null) return;
            _contactViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            _contactViewModel.Actions.CollectionChanged -= ActionsOnCollectionChanged;
            _contactViewModel.Actions.ItemPropertyChanged -= ActionsOnItemPropertyChanged;
            _contactViewModel.RecordTypes.CollectionChanged -= RecordTypesOnCollectionChanged;
            _contactViewModel.ContactTypes.CollectionChanged -= ContactTypesOnCollectionChanged;
        }

        // Only a visibility change alters which actions show, so other property changes are
        // ignored.
        private void ActionsOnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof keeps this comparison in step with the property name.
            if (e.PropertyName == nameof(CrmAddinActionViewModel.IsVisible))
            {
                ReloadActions();
            }
        }

        // Record types and contact types feed one panel, so a change in either rebuilds every tag.
        private void ContactTypesOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ReloadTypes();
        }

        private void RecordTypesOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ReloadTypes();
        }

        // Adds, removes and moves all rebuild the whole icon list.
        private void ActionsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ReloadActions();
        }
         
        private void ReloadActions()
        {
            // Null when there is no contact; ToEnumerableWithNullCheck then hands Populate an
            // empty sequence, so the panel is cleared. The "#showContact" action is dropped while
            // ShowContact is false.
            var visibleActions = Contact?.VisibleOrderedActions.Where(w => (w.Id != "#showContact" || ShowContact));
            actionsFlowLayoutPanel.Populate<CrmAddinActionViewModel, Label>(visibleActions.ToEnumerableWithNullCheck(), (action, control) =>
            {
                Image image = action.Icon?.ToImage();
                // Each action is drawn as an image-only label at the icon's own size. For example,
                // a 16 by 16 icon gives a 16 by 16 label, while no icon gives 24 by 24 and no
                // image.
                control.Size = new Size(image?.Width ?? 24, image?.Height ?? 24);
                control.Image = image;
                control.ImageAlign = ContentAlignment.MiddleCenter;
                control.AutoSize = false;
                control.Text = string.Empty;

                // Populate can hand back a control that already has a click handler, so remove
                // first to keep exactly one handler per control.
                control.Click -= CrmActionOnClick;
                control.Click += CrmActionOnClick;
                control.Tag = action;
                // The tooltip carries the translated text because the label itself shows none.
                toolTip1.SetToolTip(control, action.TranslatedDisplayText); 
                // Sets the two images the hover provider switches between; a missing HoverIcon
                // passes null.
                hoverImageExtenderProvider?.SetHoverImage(control, action.HoverIcon?.ToImage());
                hoverImageExtenderProvider?.SetUnhoverImage(control, action.Icon?.ToImage());
            });
        }

        private void CrmActionOnClick(object sender, System.EventArgs e)
        {
            // Tag was set in ReloadActions, so the clicked label maps back to its current action.
            var crmAddinAction = ((Control)sender).Tag.Cast<CrmAddinActionViewModel>(); 
            PerformCrmAction.Raise(this, new CrmAddinActionViewModelEventArgs(crmAddinAction));
        }

        private void ReloadTypes()
        {
            // Stays empty when Contact is null, so Populate clears the tag panel.
            var list = new List<object>();
            if (Contact != null)
            {
                list.AddRange(Contact.RecordTypes);
                list.AddRange(Contact.ContactTypes);
            }
            // Record types come before contact types, so record tags always lead. Any other item
            // type throws, so both collections must only hold these two view model types.
            typesFlowLayoutPanel.Populate<object, LabelWithBorder>(list, (item, control) =>
            {
                string title;
                Color backColor;
                Color foreColor;

                if (item is AddressBookRecordTypeViewModel recordType)
                {
                    title = recordType.TranslatedShortDisplayName;
                    backColor = recordType.Color.ToColor();
                    // Record types get white text and contact types black text; the border takes
                    // the back color so the tag looks borderless.
                    foreColor = Color.White;
                }
                else if (item is ColoredTextViewModel contactType)
                {
                    title = contactType.Text;
                    backColor = contactType.Color.ToColor();
                    foreColor = Color.Black;
                }
                else
                {
                    throw new NotSupportedException();
                }

                // Every tag gets the same margin and padding, whatever its type.
                control.Margin = new Padding(1, 3, 1, 3);
                control.Padding = new Padding(1, 3, 1, 3);
                control.Text = title;
                control.AutoSize = true;
                control.TextAlign = ContentAlignment.MiddleCenter;
                control.BackColor = backColor;
                control.ForeColor = foreColor;
                control.BorderColor = backColor;
                control.Visible = true;
            });
        }

        // Rebuilds every label from the current contact. propertyName is accepted but not used, so
        // any change on the contact refreshes all of it.
        private void UpdateAll(string propertyName = null)
        {
            // Read once into locals so the whole pass works with one contact and one mode.
            var isParticipantsMode = IsParticipantsMode;
            var contact = Contact;
            // Exactly one of the list and the detail table is visible.
            participantsListBox.Visible = isParticipantsMode;
            tableLayoutPanel1.Visible = !isParticipantsMode;
            // In participants mode only the list is shown; the detail labels, notes and fields
            // keep their last values until the mode is turned off.
            if (isParticipantsMode)
            {
                return;
            }

            // Stay empty when there is no CRM info, which keeps both aka labels hidden.
            var names = new string[] { };
            var depts = new string[] { };

            if (contact?.CrmInfo != null)
            {
                // Empty and repeated names are dropped first. For example, {"A", "", "A"} becomes
                // {"A"} and shows no aka line.
                names = contact.CrmInfo.AllNames.WhereIsNotNullOrEmpty().Distinct().ToArray();
                depts = contact.CrmInfo.AllDepartments.WhereIsNotNullOrEmpty().Distinct().ToArray();
            }

            // Aka text needs at least two distinct non-empty names. For example, names {"A", "B",
            // "C"} gives nameLabel "A" and "(aka: B; C)".
            if (ShowAka && names.Length > 1)
            {
                nameLabel.Text = names.First();
                akaContactNameLabel.Text = "(aka: " + string.Join("; ", names.Skip(1)) + ")";
                akaContactNameLabel.Visible = true;
            }
            else
            {
                akaContactNameLabel.Visible = false;
                // The plain path uses the translated name, not the first CRM name.
                nameLabel.Text = contact?.TranslatedName;
            }

            // Starts from Department, which the first distinct CRM department replaces when an aka
            // list is shown.
            string dept = contact?.Department;

            // For example, departments {"Sales", "Support"} give a department line of "Sales" and
            // "(aka: Support)".
            if (ShowAka && depts.Length > 1)
            {
                dept = depts.First();
                akaCompanyLabel.Text = "(aka: " + string.Join("; ", depts.Skip(1)) + ")";
                akaCompanyLabel.Visible = true;
            }
            else
            {
                akaCompanyLabel.Visible = false;
            }

            // When there is no name, the department moves up into the name line so the top row is
            // never blank.
            if (nameLabel.Text.IsNullOrEmpty())
            {
                // For example, no name with department "Sales" puts "Sales" on the name line and
                // empties dptLabel.
                nameLabel.Text = dept;
                dptLabel.Text = string.Empty;
            }
            else
            {
                dptLabel.Text = dept;
            }

            var num = contact?.Number ?? "";
            // A null location concatenates as empty text.
            var loc = contact?.TranslatedLocation;
            // The separator only appears when both parts are present. For example, "123" and "Room
            // 4" give "123 | Room 4", "123" alone gives "123", and a location alone gives just the
            // location.
            var tel = num + (num.IsNullOrEmpty() || loc.IsNullOrEmpty() ? "" : " | ") + loc;
 
            telLabel.Text = tel;
            // The label is hidden when both parts are empty, whatever ShowTel says.
            telLabel.Visible = ShowTel && !tel.IsNullOrEmpty();
            // Notes are joined with a "----" line between them; with no contact the box is
            // emptied.
            notesTextBox.Text = contact.IfNull(() => string.Empty, m => string.Join(Environment.NewLine + "----" + Environment.NewLine, m.AllNotes.ToEnumerableWithNullCheck()));

            // The picture box auto-sizes to the thumbnail, and null clears it.
            pictureBox1.Image = contact?.ThumbnailWithHookState?.ToImage();

            // A null AllNotes counts as no notes.
            if (ShowNotes && contact != null && contact.AllNotes.ToEnumerableWithNullCheck().Any())
            {
                notesPanel.Visible = true;
            }
            else
            {
                notesPanel.Visible = false;
            }

            // The old fields are deactivated before being replaced so none stays activated against
            // this control. Company, department and notes are left out because the header already
            // shows them, and empty values are dropped too.
            if (ShowAllFields)
            {
                _allFields?.ForEach(f => f.Deactivate(this));
                // A null contact leaves _allFields null, and the tile list then shows nothing.
                _allFields = contact?.GetAllFields(";")
                    .Where(w => w.WellKnownName != FieldWellKnownName.Company && w.WellKnownName != FieldWellKnownName.Department && w.WellKnownName != FieldWellKnownName.Notes &&
                                !w.Value.IsNullOrEmpty())
                    .OrderBy(o =>
                    {
                        // OrderBy keeps equal ranks in their GetAllFields order. For example,
                        // [Web, Phone, ContactId, Email] becomes [Phone, Email, Web, ContactId].
                        switch (o.WellKnownName)
                        {
                            case FieldWellKnownName.Phone:
                                return 0;
                            case FieldWellKnownName.Email:
                                return 1;
                            case FieldWellKnownName.ContactId:
                                return int.MaxValue;
                            default:
                                return 2;
                        }
                    })
                    .ToArray();
                // Activation is against this control, matching the Deactivate calls here and in
                // Detached.
                _allFields?.ForEach(f => f.Activate(this));
                // Lays the tiles out again now that the array has been replaced.
                _allFieldsControl?.ReorganizeControls();
            }
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any contact property, including the thumbnail, triggers the full rebuild.
            UpdateAll(e.PropertyName);
        }
         
        private void tableLayoutPanel2_SizeChanged(object sender, System.EventArgs e)
        {

        }
 
        // Labels are fitted to the branded font once the control loads.
        private void ContactPreviewControlFragment_Load(object sender, System.EventArgs e)
        {
            nameLabel.AdjustHeight();
            akaCompanyLabel.AdjustHeight();
            akaContactNameLabel.AdjustHeight();
            dptLabel.AdjustHeight();
            telLabel.AdjustHeight();
        }
         
        private void avatarLabel_Click(object sender, System.EventArgs e)
        { 
        }

        private void button1_Click(object sender, System.EventArgs e)
        {

        }

        #region Public events ICommonActionsFragment
        public event EventHandler<FragmentActionEventArgs> Action;
        #endregion

        private void tableLayoutPanel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void tableLayoutPanel2_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void fontScalingLabel1_Click(object sender, System.EventArgs e)
        {
        }

        private void typesFlowLayoutPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        // Both flow panels report here; the row is sized to the taller of the two. Once the handle
        // exists the height is set later through BeginInvoke, so the change is not made during the
        // layout pass that raised the event.
        private void typesFlowLayoutPanel_SizeChanged(object sender, System.EventArgs e)
        {
            // For example, types 40 high and actions 24 high give a row height of 40.
            var h = Math.Max(typesFlowLayoutPanel.Height, actionsFlowLayoutPanel.Height);
            if (tableLayoutPanel4.Height != h)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        // Recomputed inside the callback rather than reusing h, because the panels
                        // may have resized again before it runs.
                        tableLayoutPanel4.Height = Math.Max(typesFlowLayoutPanel.Height, actionsFlowLayoutPanel.Height);
                    }));
                }
                else
                {
                    // Without a window handle BeginInvoke cannot be used, so the height is set at
                    // once.
                    tableLayoutPanel4.Height = Math.Max(typesFlowLayoutPanel.Height, actionsFlowLayoutPanel.Height);
                }
            }
        }

        public void LoadContact(ContactModel model)
        {
            // Only raises the request; listeners decide whether and how Contact changes.
            ChangeContact.Raise(this, new ChangeContactEventArgs(model));
        }

        // Showing a participant means making it the current contact.
        private void participantsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A cleared selection yields null, which clears Contact.
            Contact = SelectedParticipant;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; child controls are disposed through
            // base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Builds the control tree. The outer table stacks the detail table, participant list,
        // notes, the types-and-actions row and the separator in rows 0 to 4, and the all-fields
        // row is appended after them later. The detail table puts the picture to the left of the
        // label stack: name, aka name, department, aka company, then phone. Both flow panels
        // report size changes to typesFlowLayoutPanel_SizeChanged. Layout is suspended while
        // everything is set up and resumed at the end.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notesPanel = new System.Windows.Forms.Panel();
            this.notesTextBox = new IXRIRIX.Common.Windows.Controls.TextBoxEx();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.telLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.dptLabel = new System.Windows.Forms.Label();
            this.akaContactNameLabel = new System.Windows.Forms.Label();
            this.akaCompanyLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.typesFlowLayoutPanel = new IXRIRIX.Common.Windows.Controls.VirtualFlowLayoutPanel();
            this.actionsFlowLayoutPanel = new IXRIRIX.Common.Windows.Controls.VirtualFlowLayoutPanel();
            this.separatorControl1 = new IXRIRIX.Common.Windows.Controls.SeparatorControl();
            this.participantsListBox = new IXRIRIX.Common.Windows.Controls.CustomListBox();
            this.hoverImageExtenderProvider = new IXRIRIX.Common.Windows.Components.HoverImageExtenderProvider();
            this.notesPanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // notesPanel
            // 
            this.notesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.notesPanel.Controls.Add(this.notesTextBox);
            this.notesPanel.Location = new System.Drawing.Point(0, 145);
            this.notesPanel.Margin = new System.Windows.Forms.Padding(0);
            this.notesPanel.Name = "notesPanel";
            this.notesPanel.Padding = new System.Windows.Forms.Padding(4, 10, 4, 10);
            this.notesPanel.Size = new System.Drawing.Size(421, 75);
            this.notesPanel.TabIndex = 4;
            this.notesPanel.Visible = false;
            // 
            // notesTextBox
            // 
            this.notesTextBox.BackColor = System.Drawing.Color.Lime;
            this.notesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.notesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesTextBox.Location = new System.Drawing.Point(4, 10);
            this.notesTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.notesTextBox.Multiline = true;
            this.notesTextBox.Name = "notesTextBox";
            this.notesTextBox.ReadOnly = true;
            this.notesTextBox.Size = new System.Drawing.Size(413, 55);
            this.notesTextBox.TabIndex = 4;
            this.notesTextBox.Text = "contactNotes\r\ncontactNotes\r\ncontactNotes";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.notesPanel, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.separatorControl1, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.participantsListBox, 0, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(421, 225);
            this.tableLayoutPanel2.TabIndex = 7;
            this.tableLayoutPanel2.SizeChanged += new System.EventHandler(this.tableLayoutPanel2_SizeChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(421, 87);
            this.tableLayoutPanel1.TabIndex = 7;
            this.tableLayoutPanel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanel1_MouseDoubleClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureBox1.Location = new System.Drawing.Point(3, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(47, 47);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.telLabel, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.nameLabel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.dptLabel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.akaContactNameLabel, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.akaCompanyLabel, 0, 3);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(53, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 6;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(368, 87);
            this.tableLayoutPanel3.TabIndex = 6;
            // 
            // telLabel
            // 
            this.telLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.telLabel.AutoEllipsis = true;
            this.telLabel.BackColor = System.Drawing.Color.Transparent;
            this.telLabel.Location = new System.Drawing.Point(5, 70);
            this.telLabel.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.telLabel.Name = "telLabel";
            this.telLabel.Size = new System.Drawing.Size(363, 13);
            this.telLabel.TabIndex = 1;
            this.telLabel.Text = "1232";
            this.telLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nameLabel
            // 
            this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.nameLabel.AutoEllipsis = true;
            this.nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.nameLabel.Location = new System.Drawing.Point(5, 3);
            this.nameLabel.Margin = new System.Windows.Forms.Padding(5, 3, 5, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(358, 16);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = "calContactName";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dptLabel
            // 
            this.dptLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dptLabel.AutoEllipsis = true;
            this.dptLabel.BackColor = System.Drawing.Color.Transparent;
            this.dptLabel.Location = new System.Drawing.Point(5, 35);
            this.dptLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.dptLabel.Name = "dptLabel";
            this.dptLabel.Size = new System.Drawing.Size(358, 16);
            this.dptLabel.TabIndex = 1;
            this.dptLabel.Text = "calDepartment / calCompany";
            this.dptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // akaContactNameLabel
            // 
            this.akaContactNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.akaContactNameLabel.AutoEllipsis = true;
            this.akaContactNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.akaContactNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.akaContactNameLabel.Location = new System.Drawing.Point(5, 19);
            this.akaContactNameLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.akaContactNameLabel.Name = "akaContactNameLabel";
            this.akaContactNameLabel.Size = new System.Drawing.Size(358, 16);
            this.akaContactNameLabel.TabIndex = 1;
            this.akaContactNameLabel.Text = "aka";
            this.akaContactNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.akaContactNameLabel.Visible = false;
            // 
            // akaCompanyLabel
            // 
            this.akaCompanyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.akaCompanyLabel.AutoEllipsis = true;
            this.akaCompanyLabel.BackColor = System.Drawing.Color.Transparent;
            this.akaCompanyLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.akaCompanyLabel.Location = new System.Drawing.Point(5, 51);
            this.akaCompanyLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.akaCompanyLabel.Name = "akaCompanyLabel";
            this.akaCompanyLabel.Size = new System.Drawing.Size(358, 16);
            this.akaCompanyLabel.TabIndex = 1;
            this.akaCompanyLabel.Text = "aka company";
            this.akaCompanyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.akaCompanyLabel.Visible = false;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.typesFlowLayoutPanel, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.actionsFlowLayoutPanel, 1, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 220);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(3, 0, 1, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(417, 1);
            this.tableLayoutPanel4.TabIndex = 8;
            // 
            // typesFlowLayoutPanel
            // 
            this.typesFlowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.typesFlowLayoutPanel.AutoSize = true;
            this.typesFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.typesFlowLayoutPanel.ChildrenMargin = new System.Windows.Forms.Padding(1, 0, 4, 2);
            this.typesFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.typesFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.typesFlowLayoutPanel.Name = "typesFlowLayoutPanel";
            this.typesFlowLayoutPanel.Size = new System.Drawing.Size(0, 0);
            this.typesFlowLayoutPanel.TabIndex = 0;
            this.typesFlowLayoutPanel.SizeChanged += new System.EventHandler(this.typesFlowLayoutPanel_SizeChanged);
            // 
            // actionsFlowLayoutPanel
            // 
            this.actionsFlowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.actionsFlowLayoutPanel.AutoSize = true;
            this.actionsFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.actionsFlowLayoutPanel.ChildrenMargin = new System.Windows.Forms.Padding(0, 0, 4, 2);
            this.actionsFlowLayoutPanel.Location = new System.Drawing.Point(418, 0);
            this.actionsFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.actionsFlowLayoutPanel.Name = "actionsFlowLayoutPanel";
            this.actionsFlowLayoutPanel.Size = new System.Drawing.Size(0, 0);
            this.actionsFlowLayoutPanel.TabIndex = 0;
            this.actionsFlowLayoutPanel.WrapContents = false;
            this.actionsFlowLayoutPanel.SizeChanged += new System.EventHandler(this.typesFlowLayoutPanel_SizeChanged);
            // 
            // separatorControl1
            // 
            this.separatorControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorControl1.BackColor = System.Drawing.Color.Silver;
            this.separatorControl1.Location = new System.Drawing.Point(0, 224);
            this.separatorControl1.Margin = new System.Windows.Forms.Padding(0);
            this.separatorControl1.Name = "separatorControl1";
            this.separatorControl1.Size = new System.Drawing.Size(421, 1);
            this.separatorControl1.TabIndex = 9;
            this.separatorControl1.Text = "separatorControl1";
            this.separatorControl1.Visible = false;
            // 
            // participantsListBox
            // 
            this.participantsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.participantsListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.participantsListBox.CustomBorder = true;
            this.participantsListBox.CustomBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(88)))), ((int)(((byte)(223)))), ((int)(((byte)(235)))));
            this.participantsListBox.DisplayMember = "ParticipantName";
            this.participantsListBox.FormattingEnabled = true;
            this.participantsListBox.Location = new System.Drawing.Point(3, 90);
            this.participantsListBox.Name = "participantsListBox";
            this.participantsListBox.Size = new System.Drawing.Size(415, 52);
            this.participantsListBox.TabIndex = 10;
            this.participantsListBox.Visible = false;
            this.participantsListBox.SelectedIndexChanged += new System.EventHandler(this.participantsListBox_SelectedIndexChanged);
            // 
            // ContactPreviewControlFragment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.tableLayoutPanel2);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ContactPreviewControlFragment";
            this.Size = new System.Drawing.Size(421, 277);
            this.Load += new System.EventHandler(this.ContactPreviewControlFragment_Load);
            this.notesPanel.ResumeLayout(false);
            this.notesPanel.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
