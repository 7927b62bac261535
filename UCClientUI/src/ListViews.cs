using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UCClient;

namespace UCClientUI
{
    /// <summary>
    /// The call history of a device (m_Device) from the server's ConnectionHistory table, newest
    /// first, a page at a time; with NavigationVisible the pages can be stepped through.
    /// </summary>
    public class CallHistory3 : UserControl
    {
        /// <summary>
        /// Rows fetched per request; it is passed to dbGet together with the page number.
        /// </summary>
        public const int PageRows = 50;

        public dbPacket m_Device;
        public DataGridView m_Grid;
        private readonly FlowLayoutPanel pnlNavigation = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        /// <summary>
        /// One-based page number. The "&lt;" button never takes it below 1, and no upper limit is
        /// checked.
        /// </summary>
        private int m_Page = 1;

        public CallHistory3()
        {
            // Each button moves the page by its step and reloads. Refresh has step 0, so it
            // reloads the same page.
            foreach (var (text, step) in new[] { ("<", -1), ("Refresh", 0), (">", 1) })
            {
                var b = new Button { Text = text, AutoSize = true };
                b.Click += (s, e) =>
                {
                    m_Page = Math.Max(1, m_Page + step);
                    LoadHistory();
                };
                pnlNavigation.Controls.Add(b);
            }
            Controls.Add(pnlNavigation);
        }

        /// <summary>More conditions for the rows, besides the device.</summary>
        public dbFilter Filter { get; set; } = new dbFilter();

        public bool NavigationVisible
        {
            get => pnlNavigation.Visible;
            set => pnlNavigation.Visible = value;
        }

        public void LoadHistory()
        {
            // Leaves any rows already shown in place. The grid is only cleared once a query is
            // actually made.
            if (m_Device == null || UCClientUi.gSession == null)
                return;
            if (m_Grid == null)
            {
                m_Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
                m_Grid.Columns.Add("Start", "Start");
                m_Grid.Columns.Add("Number", "Number");
                m_Grid.Columns.Add("Name", "Name");
                m_Grid.Columns.Add("Duration", "Duration");
                Controls.Add(m_Grid);
                // Docking lays out controls from the back of the z-order forward. With the Fill
                // grid at the front, it takes only the space the Top navigation panel leaves.
                m_Grid.BringToFront();
            }
            // The conditions are copied into a fresh filter so that adding DeviceId here never
            // changes the Filter property between loads.
            var filter = new dbFilter();
            foreach (var f in Filter.SubPackets)
                filter.set_Value(f.Name, null, f.InnerText);
            filter.set_Value("DeviceId", null, m_Device.get_Value("Id", "").ToString());
            var rq = new dbPacket("Fields");
            rq.AppendValues("Id,Start,Direction,CallerContact,CalledContact,CallHistory");
            var result = UCClientUi.gSession.dbGet("CONNECTIONHISTORY", filter, rq, PageRows, m_Page);
            m_Grid.Rows.Clear();
            foreach (var row in result.get_SubPacket("Entities", true).SubPackets)
            {
                // Direction "I" means incoming, so the other party is the caller. Any other value
                // is shown as outgoing, with the called number and contact.
                var incoming = row.get_Value("Direction", "").ToString() == "I";
                // DurationTotal is in seconds, and a missing value counts as 0. For example, 125
                // is shown as "00:02:05".
                m_Grid.Rows.Add(row.get_Value("Start", ""),
                    row.get_Value(incoming ? "CallHistory\\CallerTel" : "CallHistory\\CalledTel", ""),
                    row.get_Value(incoming ? "CallerContact\\Name" : "CalledContact\\Name", ""),
                    TimeSpan.FromSeconds(Common.ConvertToInt32(row.get_Value("CallHistory\\DurationTotal", "0"))).ToString());
            }
        }
    }

    /// <summary>
    /// The presence of the other extensions as tiles (name, number, line state colour). A tile
    /// click raises DoAction("MAKECALL") with its number; the toolbar reloads.
    /// </summary>
    public class PresenceView2 : UserControl
    {
        public delegate void DoActionEventHandler(string sAction, dbPacket xValues);

        public event DoActionEventHandler DoAction;

        private readonly FlowLayoutPanel pnlToolbar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        private readonly FlowLayoutPanel pnlTiles = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        public PresenceView2()
        {
            var refresh = new Button { Text = "Refresh", AutoSize = true };
            refresh.Click += (s, e) => LoadPresence();
            pnlToolbar.Controls.Add(refresh);
            // Tiles (Fill) are added before the toolbar (Top) so the toolbar docks first and the
            // tiles fill what is left instead of sliding under it.
            Controls.Add(pnlTiles);
            Controls.Add(pnlToolbar);
        }

        public int TileWidth { get; set; } = 60;

        public bool ToolbarVisible
        {
            get => pnlToolbar.Visible;
            set => pnlToolbar.Visible = value;
        }

        public void LoadPresence()
        {
            var session = UCClientUi.gSession;
            // Without a line the old tiles are kept, because Controls.Clear below is not reached.
            if (session?.Line == null)
                return;
            var filter = new dbFilter("ClassType", "DE");
            var result = session.dbGet("DEVICE", filter, null);
            pnlTiles.Controls.Clear();
            foreach (var d in result.get_SubPacket("Entities", true).SubPackets)
            {
                var number = d.get_Value("ShortName", "").ToString();
                // Hidden devices and the user's own extension (CurrentTel) get no tile.
                if (Common.IsTrue(d.get_Value("Hide", "").ToString()) || number == session.User.CurrentTel)
                    continue;
                var state = d.get_Value("State", "").ToString();
                // For example, a TileWidth of 60 makes tiles 120 by 44 pixels. ONHOOK is green,
                // RINGING and OFFHOOK are coral, HELD is khaki, and any other state is grey.
                var tile = new Button
                {
                    Text = d.get_Value("Name", "") + "\n" + number,
                    Size = new Size(TileWidth * 2, 44),
                    BackColor = state == "ONHOOK" ? Color.PaleGreen : state == "RINGING" || state == "OFFHOOK" ? Color.LightCoral : state == "HELD" ? Color.Khaki : Color.Gainsboro,
                    Tag = number,
                };
                // The number is read from the clicked tile's Tag.
                tile.Click += (s, e) => DoAction?.Invoke("MAKECALL", new dbValues("Destination=" + ((Control)s).Tag));
                pnlTiles.Controls.Add(tile);
            }
        }
    }

    /// <summary>The address book: the server's Company records whose words match the search text; a double-click calls the contact.</summary>
    public class Contacts3 : UserControl
    {
        public delegate void DoActionEventHandler(string sAction, dbPacket xValues);

        public event DoActionEventHandler DoAction;

        private readonly ListBox lstContacts = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly Button btnAdd = new Button { Dock = DockStyle.Bottom, Text = "Add contact", Visible = false };

        public Contacts3()
        {
            Controls.Add(lstContacts);
            // The list (Fill) comes before the Bottom button so the button docks first and the
            // list takes the rest.
            Controls.Add(btnAdd);
            lstContacts.DoubleClick += (s, e) =>
            {
                if (lstContacts.SelectedItem is dbPacket c)
                    DoAction?.Invoke("MAKECALL", new dbValues("Destination=" + c.get_Value("Telephone\\Phone1", "")));
            };
        }

        public bool ShowAdd
        {
            get => btnAdd.Visible;
            set => btnAdd.Visible = value;
        }

        public void Search(string sText)
        {
            lstContacts.Items.Clear();
            // The list is cleared first, so blank search text or no session leaves it empty. sText
            // must not be null, or Trim throws.
            if (UCClientUi.gSession == null || sText.Trim().Length == 0)
                return;
            var filter = new dbFilter("CompanyWord\\Who", sText.Trim());
            var result = UCClientUi.gSession.dbGet("COMPANY", filter, null);
            foreach (var c in result.get_SubPacket("Entities", true).SubPackets)
            {
                // The display line is "Contact - Company  Phone1". It is written into the packet
                // itself, and ToStringName makes the ListBox show it.
                c.set_Value("Text", null, c.get_Value("Contact", "") + " - " + c.get_Value("Company", "") + "  " + c.get_Value("Telephone\\Phone1", ""));
                c.ToStringName = "Text";
                lstContacts.Items.Add(c);
            }
        }
    }

    /// <summary>The user's messages (the server's Message records); a double-click calls the sender back.</summary>
    public class MessageHistory3 : UserControl
    {
        public delegate void DoActionEventHandler(string sAction, dbPacket xValues);

        public event DoActionEventHandler DoAction;

        private readonly TextBox txtSearch = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox lstMessages = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public MessageHistory3()
        {
            Controls.Add(lstMessages);
            Controls.Add(txtSearch);
            // Every keystroke queries the server again.
            txtSearch.TextChanged += (s, e) => LoadMessages();
            lstMessages.DoubleClick += (s, e) =>
            {
                if (lstMessages.SelectedItem is dbPacket m)
                    DoAction?.Invoke("MAKECALL", new dbValues("Destination=" + m.get_Value("FromTel", "")));
            };
        }

        public bool SearchVisible
        {
            get => txtSearch.Visible;
            set => txtSearch.Visible = value;
        }

        /// <summary>One toolbar row for search and buttons (kept for the designer; the view has one row).</summary>
        public bool SingleToolbar { get; set; }

        public void LoadMessages()
        {
            lstMessages.Items.Clear();
            var session = UCClientUi.gSession;
            if (session?.User == null)
                return;
            var filter = new dbFilter("UserId", session.User.Id);
            // Word is only sent when there is text, so an empty box lists all of the user's
            // messages.
            if (txtSearch.Text.Length > 0)
                filter.set_Value("Word", null, txtSearch.Text);
            var result = session.dbGet("MESSAGE", filter, null);
            foreach (var m in result.get_SubPacket("Entities", true).SubPackets)
                lstMessages.Items.Add(new dbPacket(m.Element) { ToStringName = "Text" });
        }
    }
}
