using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;

namespace IXRIRIX.Presentation.Windows.Fragments
{
    using EventArgs = System.EventArgs;

    /// <summary>
    /// The toolbar's view of the selected call: the other party (or the participants of a
    /// conference) and the direction.
    /// </summary>
    public class CallPreviewControlFragment2 : BaseControl, ICompoundFragment, IHookStateThumbnailImageProfileProvider
    {
        private readonly PictureBox _direction = new PictureBox { Dock = DockStyle.Left, Width = 24, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly ContactPreviewControlFragment _contact = new ContactPreviewControlFragment { Dock = DockStyle.Fill };
        private HookStateThumbnailImageProfile _profile;
        private MergedCallViewModel _call;

        public CallPreviewControlFragment2()
        {
            Controls.Add(_contact);
            // The Fill control goes in first. The Left-docked icon, added after it, is then docked
            // first and keeps its 24 pixels, and the contact fills the rest.
            Controls.Add(_direction);
        }

        public IEnumerable<IFragment> Fragments => new IFragment[] { _contact };

        public Image IncomingImage { get; set; }

        public Image OutgoingImage { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MergedCallViewModel Call
        {
            get => _call;
            set
            {
                // Unhook the old call before replacing it. Otherwise it would keep driving this
                // control and keep it reachable.
                if (_call != null)
                    _call.PropertyChanged -= CallOnPropertyChanged;
                _call = value;
                if (_call != null)
                    _call.PropertyChanged += CallOnPropertyChanged;
                // Also runs for a null call, which clears the icon and the contact.
                UpdateAll();
            }
        }

        /// <summary>
        /// Created on first use and reused after that.
        /// </summary>
        public HookStateThumbnailImageProfile ThumbnailWithHookStateProfile => _profile ??= new HookStateThumbnailImageProfile
        {
            ImageSize = new UcSizeF(48, 48)
        };

        private void CallOnPropertyChanged(object sender, PropertyChangedEventArgs e) => UpdateAll();

        private void UpdateAll()
        {
            _direction.Image = _call == null ? null : _call.Direction == CallDirection.Outgoing ? OutgoingImage : IncomingImage;
            // Conference mode needs the Conferenced state and at least one participant. A
            // conference with no participants falls back to showing a single contact.
            var conference = _call != null && _call.CallState == CallState.Conferenced && _call.Participants.Count > 0;
            if (conference)
            {
                _contact.Participants = _call.Participants;
            }
            else
            {
                // Outgoing calls show the called party; incoming calls show the caller.
                _contact.Contact = _call == null ? null : _call.Direction == CallDirection.Outgoing ? _call.Called : _call.Caller;
            }

            _contact.IsParticipantsMode = conference;
        }
    }

    /// <summary>
    /// The toolbar's queue panel: the call centres with their state, and the outgoing numbers.
    /// </summary>
    public class AcdQueueListFragment : BaseControl, ICallCenterListFragment
    {
        private readonly ListBox _queues = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DrawMode = DrawMode.OwnerDrawFixed };
        private ObservableCollectionEx<CallCenterViewModel> _callCenters;

        public AcdQueueListFragment()
        {
            Controls.Add(_queues);
            _queues.DrawItem += (s, e) =>
            {
                // Owner-draw can be asked for index -1, for example when the list is empty; there
                // is nothing to draw then.
                if (e.Index < 0)
                    return;
                var cc = (CallCenterViewModel)_queues.Items[e.Index];
                e.DrawBackground();
                var text = $"{cc.CallCenter.Name} ({(cc.HasJoined ? "joined" : "not joined")})";
                TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            };
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<CallCenterViewModel> CallCenters
        {
            get => _callCenters;
            set
            {
                if (_callCenters != null)
                    _callCenters.ItemPropertyChanged -= OnItemPropertyChanged;
                _callCenters = value;
                if (_callCenters != null)
                    _callCenters.ItemPropertyChanged += OnItemPropertyChanged;
                // Bound after the handler swap, so only the current collection's item changes
                // repaint the list.
                _queues.DataSource = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<OutgoingNumberViewModel> OutgoingNumbers { get; set; }

        /// <summary>
        /// A property change on an item only repaints the list, so the joined state in the drawn
        /// text stays current.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e) => _queues.Invalidate();
    }

    /// <summary>
    /// The preview window's call buttons; each enabled by its Can* flag.
    /// </summary>
    public class CallActionsControlFragment : BaseControl, ICallActionsFragment
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
        /// <summary>
        /// Holds exactly the actions in the constructor's list. Can and SetCan throw for any other
        /// action.
        /// </summary>
        private readonly Dictionary<Common.CallAction, Button> _buttons = new Dictionary<CallAction, Button>();
        private MergedCallViewModel _call;

        public CallActionsControlFragment()
        {
            Controls.Add(_panel);
            foreach (var (action, text) in new[]
                     {
                         (Common.CallAction.Answer, "Answer"), (Common.CallAction.Hold, "Hold"), (Common.CallAction.Unhold, "Unhold"),
                         (Common.CallAction.TransferBlind, "Transfer"), (Common.CallAction.TransferConsult, "Consult"),
                         (Common.CallAction.TransferComplete, "Complete"), (Common.CallAction.TransferCancel, "Cancel"),
                         (Common.CallAction.Conference, "Conference"), (Common.CallAction.Hangup, "Hang up"),
                     })
            {
                // Every button starts disabled until a call enables it.
                var b = new Button { Text = text, AutoSize = true, Enabled = false, Tag = action };
                // Call and Tel are read when the click happens, not when the button is built. Each
                // handler keeps its own action.
                b.Click += (s, e) => CallAction.Raise(this, new CallActionEventArgs(action, Call)
                {
                    Tel = Tel,
                    Completed = MessageBoxUtils.CallActionExceptionHandler,
                });
                _buttons[action] = b;
                _panel.Controls.Add(b);
            }
        }

        [DefaultValue(false)] public bool CanAnswer { get => Can(Common.CallAction.Answer); set => SetCan(Common.CallAction.Answer, value); }
        [DefaultValue(false)] public bool CanHold { get => Can(Common.CallAction.Hold); set => SetCan(Common.CallAction.Hold, value); }
        [DefaultValue(false)] public bool CanUnhold { get => Can(Common.CallAction.Unhold); set => SetCan(Common.CallAction.Unhold, value); }
        /// <summary>
        /// CanTransfer is the blind transfer; CanCancel cancels a transfer.
        /// </summary>
        [DefaultValue(false)] public bool CanTransfer { get => Can(Common.CallAction.TransferBlind); set => SetCan(Common.CallAction.TransferBlind, value); }
        [DefaultValue(false)] public bool CanConsult { get => Can(Common.CallAction.TransferConsult); set => SetCan(Common.CallAction.TransferConsult, value); }
        [DefaultValue(false)] public bool CanCompleteTransfer { get => Can(Common.CallAction.TransferComplete); set => SetCan(Common.CallAction.TransferComplete, value); }
        [DefaultValue(false)] public bool CanCancel { get => Can(Common.CallAction.TransferCancel); set => SetCan(Common.CallAction.TransferCancel, value); }
        [DefaultValue(false)] public bool CanConference { get => Can(Common.CallAction.Conference); set => SetCan(Common.CallAction.Conference, value); }
        [DefaultValue(false)] public bool CanHangup { get => Can(Common.CallAction.Hangup); set => SetCan(Common.CallAction.Hangup, value); }

        [DefaultValue(DefaultAction.Unassigned)]
        public DefaultAction DefaultAction { get; set; }

        /// <summary>
        /// The number transfers go to.
        /// </summary>
        public string Tel { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MergedCallViewModel Call
        {
            get => _call;
            set
            {
                if (_call != null)
                    _call.PropertyChanged -= CallOnPropertyChanged;
                _call = value;
                if (_call != null)
                    _call.PropertyChanged += CallOnPropertyChanged;
                UpdateCans();
            }
        }

        public event EventHandler<CallActionEventArgs> CallAction;

        private void CallOnPropertyChanged(object sender, PropertyChangedEventArgs e) => UpdateCans();

        private void UpdateCans()
        {
            // With no call, every button is disabled.
            CanAnswer = _call?.CanAnswer ?? false;
            CanHold = _call?.CanHold ?? false;
            CanUnhold = _call?.CanUnhold ?? false;
            CanTransfer = _call?.CanTransferBlind ?? false;
            CanConsult = _call?.CanTransferConsult ?? false;
            CanCompleteTransfer = _call?.CanTransferComplete ?? false;
            CanCancel = _call?.CanTransferCancel ?? false;
            CanConference = _call?.CanConference ?? false;
            CanHangup = _call?.CanHangup ?? false;
        }

        private bool Can(Common.CallAction a) => _buttons[a].Enabled;

        private void SetCan(Common.CallAction a, bool value) => _buttons[a].Enabled = value;
    }

    /// <summary>
    /// The contact window's content: the contact preview with all its fields.
    /// </summary>
    public class ContactFullPreviewControlFragment : BaseControl, ICompoundFragment
    {
        private readonly ContactPreviewControlFragment _preview = new ContactPreviewControlFragment
        {
            Dock = DockStyle.Fill,
            ShowAllFields = true,
            ShowNotes = true,
            ShowActions = true,
            ShowAka = true,
        };

        public ContactFullPreviewControlFragment()
        {
            Controls.Add(_preview);
            // Re-raised with this control as the sender.
            _preview.ContactChanged += (s, e) => ContactChanged.Raise(this);
        }

        public IEnumerable<IFragment> Fragments => new IFragment[] { _preview };

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContactViewModel Contact
        {
            get => _preview.Contact;
            set => _preview.Contact = value;
        }

        public event EventHandler ContactChanged;
    }

    /// <summary>
    /// The presence window's content: a search box over the list of colleagues.
    /// </summary>
    public class PresenceCompoundControlFragment : BaseControl, IPresenceListFragment, ICommonActionsFragment
    {
        private readonly TextBox _search = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DisplayMember = nameof(PeerHubModelViewModel.Line1) };
        private ObservableCollectionEx<PeerHubModelViewModel> _peers;

        public PresenceCompoundControlFragment()
        {
            Controls.Add(_list);
            // Same docking rule as above: the Top search box is added after the Fill list, so it
            // is docked first.
            Controls.Add(_search);
            _search.TextChanged += (s, e) => SearchTextChanged.Raise(this);
            _list.DoubleClick += (s, e) =>
            {
                // A double-click on a peer with no number does nothing.
                if (_list.SelectedItem is PeerHubModelViewModel p && !p.Tel.IsNullOrEmpty())
                {
                    Action.Raise(this, FragmentActionEventArgs.MakeCall(p.Tel, p.Model.Contact, MessageBoxUtils.MakeCallExceptionHandler));
                }
            };
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<PeerHubModelViewModel> Peers
        {
            get => _peers;
            set
            {
                _peers = value;
                _list.DataSource = value;
                // Raised only when the collection is replaced. Typing raises SearchTextChanged
                // instead, even though it also changes VisiblePeers.
                VisiblePeersChanged.Raise(this);
            }
        }

        /// <summary>
        /// The peers matching the search text.
        /// </summary>
        public IEnumerable<PeerHubModelViewModel> VisiblePeers
            => Peers.ToEnumerableWithNullCheck().Where(w => SearchText.IsNullOrEmpty()
                                                            || (w.Line1 ?? string.Empty).IndexOf(SearchText, StringComparison.CurrentCultureIgnoreCase) >= 0
                                                            || (w.Tel ?? string.Empty).Contains(SearchText));

        public event EventHandler VisiblePeersChanged;

        /// <summary>
        /// In VisiblePeers, an empty search shows everyone. Line1 is matched ignoring case in the
        /// current culture, while Tel must contain the text exactly. A null Peers gives no peers.
        /// </summary>
        public string SearchText
        {
            get => _search.Text;
            set => _search.Text = value;
        }

        public event EventHandler SearchTextChanged;

        public event EventHandler<FragmentActionEventArgs> Action;

        public void ActivateSearch() => _search.Focus();
    }

    /// <summary>
    /// Edits a CRM record: a text box per field; edits go to the field view models.
    /// </summary>
    public class AddressBookRecordEditControlFragment : BaseControl, IAddressBookRecordEditFragment
    {
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        private AddressBookRecordViewModel _recordViewModel;

        public AddressBookRecordEditControlFragment()
        {
            Controls.Add(_table);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AddressBookRecordViewModel RecordViewModel
        {
            get => _recordViewModel;
            set
            {
                _recordViewModel = value;
                // Layout is suspended so the table is laid out once after all rows are added, not
                // once per control.
                _table.SuspendLayout();
                _table.Controls.Clear();
                // Reset along with the controls so that rows start again at 0.
                _table.RowCount = 0;
                // A null record, or a record with null fields, leaves the table empty.
                foreach (var f in (value?.Fields).ToEnumerableWithNullCheck())
                {
                    var box = new TextBox { Text = f.EditValue, Dock = DockStyle.Fill };
                    // Each box writes back to its own field on every change. Nothing is held back
                    // for a save step.
                    box.TextChanged += (s, e) => f.EditValue = box.Text;
                    // RowCount is read before it is raised, so the label and the box share a row.
                    // For example, the first field goes in row 0 and RowCount then becomes 1.
                    _table.Controls.Add(new Label { Text = f.TranslatedName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, _table.RowCount);
                    _table.Controls.Add(box, 1, _table.RowCount);
                    _table.RowCount++;
                }

                _table.ResumeLayout();
            }
        }

        /// <summary>
        /// One fixed 64×64 profile, served by this control itself.
        /// </summary>
        public ThumbnailImageProfile ThumbnailImageProfile { get; } = new ThumbnailImageProfile { ImageSize = new UcSizeF(64, 64) };

        public IThumbnailImageProfileProvider ThumbnailImageProfileProvider => this;

        public event EventHandler<AddressBookRecordOpAsyncEventArgs> Op;

        public event EventHandler<FragmentActionEventArgs> Action;
    }
}
