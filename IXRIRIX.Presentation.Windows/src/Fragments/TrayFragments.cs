using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Utils;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Controls;

namespace IXRIRIX.Presentation.Windows.Fragments
{
    using EventArgs = System.EventArgs;

    /// <summary>
    /// The notification-area icon (or, with <see cref="ShowAsForm"/>, none: the main window is
    /// used instead). Clicking it raises <see cref="IconClicked"/>.
    /// </summary>
    public class NotifyIconOrFormFragment : Component, IFragment
    {
        private readonly NotifyIcon _notifyIcon;

        public NotifyIconOrFormFragment(IContainer container)
        {
            // With a container, disposing the container also disposes this component and so the
            // NotifyIcon; a null container leaves disposal to the owner.
            container?.Add(this);
            _notifyIcon = new NotifyIcon();
            _notifyIcon.MouseClick += (s, e) =>
            {
                // Only the left button counts as a click; other buttons never raise IconClicked.
                if (e.Button == MouseButtons.Left)
                {
                    IconClicked.Raise(this);
                }
            };
            // Raised on every mouse move over the icon, with no button or distance filter, so
            // handlers run often.
            _notifyIcon.MouseMove += (s, e) => IconMouseMove.Raise(this);
        }

        [DefaultValue(false)]
        public bool ShowAsForm { get; set; }

        public Icon TrayIcon
        {
            get => _notifyIcon.Icon;
            set => _notifyIcon.Icon = value;
        }

        public string TrayText
        {
            get => _notifyIcon.Text;
            // The notification area cuts tooltips at 63 characters.
            set => _notifyIcon.Text = value?.Ellipsis(63);
        }

        public event EventHandler IconClicked;

        public event EventHandler IconMouseMove;

        /// <summary>
        /// Raises <see cref="IconClicked"/> as a left click on the icon does (for a click on another
        /// icon standing for this one).
        /// </summary>
        public void RaiseIconClicked() => IconClicked.Raise(this);

        public void ShowTrayIcon()
        {
            // With ShowAsForm the icon is never made visible here; an icon that is already visible
            // is left as it is.
            if (!ShowAsForm)
            {
                _notifyIcon.Visible = true;
            }
        }

        public void HideTrayIcon() => _notifyIcon.Visible = false;

        public void Attached()
        {
        }

        public void Detached()
        {
        }

        /// <summary>
        /// The NotifyIcon is only touched on explicit disposal, because a finalizer must not use
        /// other managed objects.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Hiding first takes the icon out of the notification area before the NotifyIcon
                // is disposed.
                _notifyIcon.Visible = false;
                _notifyIcon.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The tray menu's side bar: one button per page.
    /// </summary>
    public class TraySideMenuControlFragment : BaseControl
    {
        private MainMenuMode _mode = MainMenuMode.Home;

        public TraySideMenuControlFragment()
        {
            // The panel fills the control and stacks the buttons top to bottom.
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            // One button per MainMenuMode value, in the order Enum.GetValues returns (by
            // underlying value), so a new member gets a button without further code.
            foreach (MainMenuMode m in Enum.GetValues(typeof(MainMenuMode)))
            {
                // The button text is the enum name as is, untranslated; Tag carries the mode the
                // click handler reads back.
                var b = new Button { Text = m.ToString(), Tag = m, Width = 46, FlatStyle = FlatStyle.Flat, ForeColor = Color.White };
                b.Click += (s, e) =>
                {
                    // Mode raises ModeChanged only when the page really changes, but
                    // SomethingClicked follows on every click, even on the page already shown.
                    Mode = (MainMenuMode)((Control)s).Tag;
                    SomethingClicked.Raise(this);
                };
                panel.Controls.Add(b);
            }

            Controls.Add(panel);
        }

        [DefaultValue(MainMenuMode.Home)]
        public MainMenuMode Mode
        {
            get => _mode;
            set
            {
                // Setting the current value again raises no ModeChanged.
                if (_mode != value)
                {
                    _mode = value;
                    ModeChanged.Raise(this);
                }
            }
        }

        public event EventHandler ModeChanged;

        /// <summary>
        /// Any button was clicked, also the one of the page shown.
        /// </summary>
        public event EventHandler SomethingClicked;
    }

    /// <summary>
    /// The tray menu's home page: links to the other windows.
    /// </summary>
    public class HomeMenuControlFragment : BaseControl, ICommonActionsFragment
    {
        public HomeMenuControlFragment()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            // Each iteration gets its own role variable, so every link navigates to its own view
            // and not to the last one.
            foreach (var (text, role) in new[] { ("Presence", ViewRole.Presence), ("Call history", ViewRole.CallHistory), ("Configuration", ViewRole.Configuration) })
            {
                var link = new LinkLabel { Text = text, AutoSize = true };
                // A link click only asks for navigation; opening the window is left to the
                // handler.
                link.LinkClicked += (s, e) => Action.Raise(this, FragmentActionEventArgs.Navigate(role));
                panel.Controls.Add(link);
            }

            Controls.Add(panel);
        }

        public event EventHandler<FragmentActionEventArgs> Action;
    }

    /// <summary>
    /// The tray menu's exit page.
    /// </summary>
    public class ExitMenuControlFragment : BaseControl, ICommonActionsFragment
    {
        public ExitMenuControlFragment()
        {
            var exit = new Button { Text = "Exit", AutoSize = true };
            // Exit only raises a Quit action; this control closes nothing itself.
            exit.Click += (s, e) => Action.Raise(this, FragmentActionEventArgs.Quit());
            Controls.Add(exit);
        }

        public event EventHandler<FragmentActionEventArgs> Action;
    }

    /// <summary>
    /// Address-book search of the tray menu: the query comes from the menu's search box, the
    /// results are listed, Enter dials the query.
    /// </summary>
    public class AddressBookSearchControlFragment : BaseControl, ICommonActionsFragment
    {
        /// <summary>
        /// Items are shown by their Name; IntegralHeight off lets the list fill the docked height
        /// exactly.
        /// </summary>
        private readonly ListBox _results = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(ContactViewModel.Name), IntegralHeight = false };
        private ObservableCollectionEx<ContactViewModel> _searchResults;

        public AddressBookSearchControlFragment()
        {
            Controls.Add(_results);
            _results.DoubleClick += (s, e) =>
            {
                // A double click on empty space or on a contact without a number does nothing.
                if (_results.SelectedItem is ContactViewModel c && !c.Number.IsNullOrEmpty())
                {
                    Action.Raise(this, FragmentActionEventArgs.MakeCall(c.Contact.DialString, c.Contact, MessageBoxUtils.MakeCallExceptionHandler));
                }
            };
        }

        [DefaultValue(false)]
        public bool IsCompact { get; set; }

        [DefaultValue(true)]
        public bool IsHeaderVisible { get; set; } = true;

        public string SearchQuery { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<ContactViewModel> SearchResults
        {
            get => _searchResults;
            set
            {
                _searchResults = value;
                // The list follows the collection set here; null empties it.
                _results.DataSource = value;
            }
        }

        /// <summary>
        /// Where to search (directory, each CRM add-in).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnumViewModel[] Sources { get; set; }

        [DefaultValue(-1)]
        public int SelectedSourceIndex { get; set; } = -1;

        public string SelectedRecordTypeId { get; set; }

        public event EventHandler<AsyncEventArgs> Search;

        public event EventHandler<FragmentActionEventArgs> Action;

        /// <summary>
        /// Raised when a search starts (the results page should show).
        /// </summary>
        public event EventHandler ActivateSearch;

        /// <summary>
        /// Raised when the query was cleared.
        /// </summary>
        public event EventHandler DeactivateSearch;

        public void RaiseSearch()
        {
            // A null or empty query raises only DeactivateSearch, never Search.
            if (SearchQuery.IsNullOrEmpty())
            {
                DeactivateSearch.Raise(this);
                return;
            }

            // ActivateSearch comes first so the results page is shown before the search runs.
            ActivateSearch.Raise(this);
            Search.Raise(this, new AsyncEventArgs());
        }

        public void RaiseMakeCallToQuery()
        {
            // The query is dialed as typed, with no contact attached; an empty query dials
            // nothing.
            if (!SearchQuery.IsNullOrEmpty())
            {
                Action.Raise(this, FragmentActionEventArgs.MakeCall(SearchQuery, null, MessageBoxUtils.MakeCallExceptionHandler));
            }
        }
    }

    /// <summary>
    /// A list of calls of the history (the latest ones in the tray menu).
    /// </summary>
    public class CallHistoryControlFragment : BaseControl, ICommonActionsFragment
    {
        /// <summary>
        /// Owner drawing with a fixed 32-pixel item height leaves room for the two text lines
        /// DrawItem draws.
        /// </summary>
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 32 };
        private ObservableCollectionEx<CallHistoryViewModel> _calls;

        public CallHistoryControlFragment()
        {
            Controls.Add(_list);
            _list.DrawItem += (s, e) =>
            {
                // DrawItem can be raised with index -1, for example for an empty list that has
                // focus; there is nothing to draw then.
                if (e.Index < 0)
                    return;
                var c = (CallHistoryViewModel)_list.Items[e.Index];
                e.DrawBackground();
                // With DisplayGroups the group name comes before the date, for example "Missed
                // 10:42" under the name.
                var text = DisplayGroups ? $"{c.TranslatedGroupName} {c.TranslatedDateTimeFormatted}" : c.TranslatedDateTimeFormatted;
                // The "\n" breaks the text into two lines because no single-line flag is passed.
                TextRenderer.DrawText(e.Graphics, $"{c.DisplayName}\n{text}", e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left);
            };
            // A double click calls the other party back.
            _list.DoubleClick += (s, e) =>
            {
                // A call with no other party or no dial string is ignored.
                if (_list.SelectedItem is CallHistoryViewModel c && !(c.OtherParty?.DialString).IsNullOrEmpty())
                    Action.Raise(this, FragmentActionEventArgs.MakeCall(c.OtherParty.DialString, c.OtherParty, MessageBoxUtils.MakeCallExceptionHandler));
            };
        }

        public event EventHandler<FragmentActionEventArgs> Action;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<CallHistoryViewModel> Calls
        {
            get => _calls;
            set
            {
                _calls = value;
                _list.DataSource = value;
            }
        }

        [DefaultValue(true)]
        public bool DisplayGroups { get; set; } = true;

        [DefaultValue(false)]
        public bool IsRecent { get; set; }
    }

    /// <summary>
    /// The tray menu's availability page: pick a presence state.
    /// </summary>
    public class AvailabilityControlFragment : BaseControl
    {
        private readonly ListBox _states = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public AvailabilityControlFragment()
        {
            Controls.Add(_states);
            // The items are the Availability values themselves, so SelectedItem can be matched
            // directly as Availability.
            _states.Items.AddRange(new object[] { Availability.Available, Availability.Busy, Availability.DoNotDisturb, Availability.OutOfOffice });
            _states.Click += (s, e) =>
            {
                // Both flags must hold; a click on the state already chosen raises
                // AvailabilityChanged again, because nothing is compared.
                if (CanChangeAvailability && IsChangeAvailabilityReady && _states.SelectedItem is Availability a)
                {
                    AvailabilityChanged.Raise(this, new AvailabilityEventArgs(a));
                    // ActionPerformed follows the change, so its handlers see the change already
                    // requested.
                    ActionPerformed.Raise(this);
                }
            };
        }

        [DefaultValue(true)]
        public bool CanChangeAvailability { get; set; } = true;

        [DefaultValue(false)]
        public bool IsChangeAvailabilityReady { get; set; }

        [DefaultValue(false)]
        public bool IsChangePhotoReady { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnumViewModel SelectedAvailability { get; set; }

        public event EventHandler ActionPerformed;

        public event EventHandler<AvailabilityEventArgs> AvailabilityChanged;
    }

    /// <summary>
    /// The tray menu's devices page: the line calls are made from.
    /// </summary>
    public class PreferedDeviceControlFragment : BaseControl
    {
        private readonly ListBox _endpoints = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DisplayMember = nameof(EnumViewModel.TranslatedDescription) };
        private EnumViewModel[] _dialingEndpoints;
        private bool _loading;

        public PreferedDeviceControlFragment()
        {
            Controls.Add(_endpoints);
            _endpoints.SelectedIndexChanged += (s, e) =>
            {
                var id = (_endpoints.SelectedItem as EnumViewModel)?.StringValue;
                // Changes made by the DialingEndpoints setter, and picking the endpoint already
                // preferred, raise nothing.
                if (!_loading && id != null && id != PreferredDialingEndpointId)
                {
                    // The id is stored before the event so handlers read the new value.
                    PreferredDialingEndpointId = id;
                    PreferredDialingEndpointChanged.Raise(this);
                }
            };
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnumViewModel[] Devices { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnumViewModel[] DialingEndpoints
        {
            get => _dialingEndpoints;
            set
            {
                _dialingEndpoints = value;
                // Binding a data source selects its first item and raises SelectedIndexChanged;
                // _loading keeps that from counting as a user choice.
                _loading = true;
                _endpoints.DataSource = value;
                // Selects the endpoint whose id is preferred, if any; PreferredDialingEndpointId
                // must already be set, because setting it later does not move the selection.
                _endpoints.SelectedItem = value?.FirstOrDefault(e => e.StringValue == PreferredDialingEndpointId);
                _loading = false;
            }
        }

        public string PreferredDialingEndpointId { get; set; }

        public event EventHandler PreferredDialingEndpointChanged;
    }

    /// <summary>
    /// The tray menu's call-centre page: the queues and the agent state.
    /// </summary>
    public class AcdFullControlFragment : BaseControl, ICallCenterListFragment, IAgentStateFragment
    {
        private readonly ListBox _queues = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, DisplayMember = nameof(CallCenterViewModel.Id) };
        /// <summary>
        /// DropDownList allows only the listed agent states, with no free text.
        /// </summary>
        private readonly ComboBox _states = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nameof(AgentStateViewModel.SubDescription) };
        private ObservableCollectionEx<CallCenterViewModel> _callCenters;
        private AgentStateViewModel[] _agentStates;
        private bool _loading;

        public AcdFullControlFragment()
        {
            Controls.Add(_queues);
            Controls.Add(_states);
            _states.SelectedIndexChanged += (s, e) =>
            {
                // SelectedAgentState is not changed here; it only changes when set from outside,
                // so the combo can show a state that is not yet confirmed.
                if (!_loading && _states.SelectedItem is AgentStateViewModel a && a.Id != SelectedAgentState)
                {
                    ChangeAgentState.Raise(this, new ChangeAgentStateViewModelAsyncEventArgs(a));
                }
            };
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollectionEx<CallCenterViewModel> CallCenters
        {
            get => _callCenters;
            set
            {
                _callCenters = value;
                _queues.DataSource = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AgentStateViewModel[] AgentStates
        {
            get => _agentStates;
            set
            {
                _agentStates = value;
                // Guards the rebind as in the devices page: binding selects the first state and
                // must not raise ChangeAgentState.
                _loading = true;
                _states.DataSource = value;
                // Both setters apply the selection, so AgentStates and SelectedAgentState may be
                // set in either order.
                _states.SelectedItem = value?.FirstOrDefault(f => f.Id == SelectedAgentState);
                _loading = false;
            }
        }

        private string _selectedAgentState;

        public string SelectedAgentState
        {
            get => _selectedAgentState;
            set
            {
                _selectedAgentState = value;
                // Moving the selection from code must not raise ChangeAgentState.
                _loading = true;
                _states.SelectedItem = AgentStates?.FirstOrDefault(f => f.Id == value);
                _loading = false;
            }
        }

        public event EventHandler<ChangeAgentStateViewModelAsyncEventArgs> ChangeAgentState;
    }

    /// <summary>
    /// The help page's browser: Windows' browser engine can't be had here, so pages are shown by the
    /// chromium control that stands in for the browser engine (stubs/ChromiumHost), with the
    /// navigation events the tray menu takes. A page there opens no new windows.
    /// </summary>
    public class WebBrowserEx : ChromiumHost.ChromiumControl
    {
        [DefaultValue(false)]
        public bool OpenNewWindowsInDefaultBrowser { get; set; }

        public event WebBrowserNavigatingEventHandler Navigating;

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public new void Navigate(string url)
        {
            // url must be an absolute URI; new Uri throws otherwise, before Navigating is raised
            // and outside the try.
            var e = new WebBrowserNavigatingEventArgs(new Uri(url), null);
            Navigating?.Invoke(this, e);
            // A Navigating handler can cancel; then nothing loads and DocumentCompleted is not
            // raised.
            if (e.Cancel)
                return;
            // A failing navigation is logged and not thrown to the caller.
            try
            {
                base.Navigate(url);
            }
            catch (Exception ex)
            {
                Logger.Warning($"Help page {url}: {ex.Message}");
            }
            // Raised as soon as base.Navigate returns, even after a logged failure.
            DocumentCompleted?.Invoke(this, new WebBrowserDocumentCompletedEventArgs(new Uri(url)));
        }
    }

    /// <summary>
    /// The app bar's menu; it shows items (a contact ...) in its drop-down.
    /// </summary>
    public class AppBarMenuControlFragment : BaseControl
    {
        /// <summary>
        /// ShowItem in the app bar handles every member; a new one needs its own case there.
        /// </summary>
        public enum ItemType
        {
            Contact,
        }
    }
}
