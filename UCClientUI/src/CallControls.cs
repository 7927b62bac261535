using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UCClient;

namespace UCClientUI
{
    internal static class CallText
    {
        /// <summary>The far party of a connection: the caller of an incoming call, the called of an outgoing one.</summary>
        public static dbPacket OtherParty(dbPacket xConnection) =>
            xConnection.get_SubPacket(xConnection.get_Value("Direction", "").ToString() == "I" ? "Call\\CallerContact" : "Call\\CalledContact", true);

        public static string Describe(dbPacket xConnection)
        {
            var other = OtherParty(xConnection);
            var name = other.get_Value("DisplayName", "").ToString();
            var tel = other.get_Value("Tel", "").ToString();
            // A name is followed by two spaces and the number; without a name only the number
            // shows.
            return (name.Length > 0 ? name + "  " : "") + tel;
        }
    }

    /// <summary>
    /// One call in the operator's call area: the far party, the state and the buttons that fit the
    /// state. A click on the control activates it; the buttons raise ConnectionClick with their action.
    /// </summary>
    public class CallDual : UserControl
    {
        public delegate void ActivateEventHandler(CallDual sender);
        public delegate void ContactChangeEventHandler(CallDual sender, dbPacket xContact);
        public delegate void ConnectionClickEventHandler(object sender, string sAction, dbPacket xConnection);

        public event ActivateEventHandler Activate;
        public event ContactChangeEventHandler ContactChange;
        public event ConnectionClickEventHandler ConnectionClick;

        private readonly Label lblParty = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font("Segoe UI", 11F) };
        private readonly Label lblState = new Label { Dock = DockStyle.Top, Height = 22 };
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
        private string m_PartyKey = "";

        public CallDual()
        {
            // Docked controls are added in reverse visual order: with DockStyle.Top the control
            // added last sits highest, so the party shows above the state.
            Controls.Add(pnlButtons);
            Controls.Add(lblState);
            Controls.Add(lblParty);
            // The labels cover the control, so they must activate it too; the buttons do not.
            foreach (Control c in new Control[] { this, lblParty, lblState })
                c.Click += (s, e) => Activate?.Invoke(this);
        }

        /// <summary>The call shown, or null when the control is idle.</summary>
        public dbPacket Connection { get; private set; }

        /// <summary>Shows the call (null clears); ContactChange is raised when the far party differs from before.</summary>
        public void ShowConnection(dbPacket xConnection)
        {
            Connection = xConnection;
            var state = xConnection?.get_Value("State", "").ToString() ?? "";
            lblParty.Text = xConnection == null ? "" : CallText.Describe(xConnection);
            lblState.Text = Common.Proper(state, false);
            pnlButtons.Controls.Clear();
            foreach (var action in Actions(state))
            {
                // The text is for display; Tag keeps the action as DoAction expects it.
                var b = new Button { Text = Common.Proper(action, false), AutoSize = true, Tag = action };
                // Reads Connection at click time, so a button always acts on the call shown now.
                b.Click += (s, e) => ConnectionClick?.Invoke(this, (string)((Control)s).Tag, Connection);
                pnlButtons.Controls.Add(b);
            }
            var party = xConnection == null ? null : CallText.OtherParty(xConnection);
            var key = party?.OuterXml ?? "";
            // The far party is compared by its XML, so any change in it counts as a new contact;
            // clearing after a call raises ContactChange once with null.
            if (key != m_PartyKey)
            {
                m_PartyKey = key;
                ContactChange?.Invoke(this, party);
            }
        }

        private static IEnumerable<string> Actions(string sState)
        {
            switch (sState)
            {
                case "RINGING":
                    return new[] { "ANSWER", "HANGUP" };
                case "CONNECTED":
                    return new[] { "HOLD", "HANGUP" };
                case "HELD":
                    return new[] { "UNHOLD", "HANGUP" };
                case "":
                case "DISCONNECTED":
                    return new string[0];
            }
            // Any other non-empty state offers only HANGUP; states must be upper case to match.
            return new[] { "HANGUP" };
        }
    }

    /// <summary>A queue of calls under a header; clicking a call raises ConnectionClick with "SELECT".</summary>
    public class CallPanel : UserControl
    {
        public delegate void ConnectionClickEventHandler(object sender, string sAction, dbPacket xConnection);

        public event ConnectionClickEventHandler ConnectionClick;

        private readonly Label lblHeader = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font("Segoe UI", 9F, FontStyle.Bold) };
        private readonly FlowLayoutPanel pnlItems = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public CallPanel()
        {
            // The Fill panel is added first so the header takes the top edge.
            Controls.Add(pnlItems);
            Controls.Add(lblHeader);
        }

        public string HeaderText
        {
            get => lblHeader.Text;
            set => lblHeader.Text = value;
        }

        public dbPacket[] Connections { get; private set; } = new dbPacket[0];

        public void ShowConnections(IEnumerable<dbPacket> xConnections)
        {
            Connections = xConnections.ToArray();
            pnlItems.Controls.Clear();
            foreach (var c in Connections)
            {
                // The width is set once at creation, at least 50: a 40-pixel panel still gives 50.
                var item = new Button { Text = CallText.Describe(c), Width = Math.Max(50, Width - 10), TextAlign = ContentAlignment.MiddleLeft, Tag = c };
                item.Click += (s, e) => ConnectionClick?.Invoke(this, "SELECT", (dbPacket)((Control)s).Tag);
                pnlItems.Controls.Add(item);
            }
        }
    }

    /// <summary>A toggle showing an on/off state of the line (DND, forward, message waiting).</summary>
    public class StateButton : CheckBox
    {
        public StateButton()
        {
            Appearance = Appearance.Button;
            // A click does not flip Checked; the state shown comes only from the code.
            AutoCheck = false;
            TextAlign = ContentAlignment.MiddleCenter;
            BackgroundImageLayout = ImageLayout.None;
        }
    }

    /// <summary>
    /// The dial pad with its number box. Dial or Enter raises DoAction("MAKECALL", Destination);
    /// TextChangedDelay follows half a second after the last change of the text (for searching).
    /// </summary>
    public class KeyboardEntry : UserControl
    {
        public delegate void DoActionEventHandler(string sAction, dbPacket xValues);
        public delegate void TextChangedDelayEventHandler();

        public event DoActionEventHandler DoAction;
        public event TextChangedDelayEventHandler TextChangedDelay;

        private readonly TextBox txtEntry = new TextBox { Dock = DockStyle.Top, Font = new Font("Segoe UI", 12F) };
        /// <summary>
        /// 12 keys plus Dial and Clear fill 14 of the 15 cells, row by row.
        /// </summary>
        private readonly TableLayoutPanel pnlKeys = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 5 };
        private readonly Timer m_Delay = new Timer { Interval = 500 };

        public KeyboardEntry()
        {
            for (var i = 0; i < 5; i++)
                pnlKeys.RowStyles.Add(new RowStyle(SizeType.Percent, 20));
            for (var i = 0; i < 3; i++)
                pnlKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            foreach (var key in "123456789*0#")
                AddButton(key.ToString(), () => AddKey(key));
            AddButton("Dial", Dial);
            AddButton("Clear", () => EntryText = "");
            Controls.Add(pnlKeys);
            Controls.Add(txtEntry);
            txtEntry.TextChanged += (s, e) =>
            {
                // Restarting the timer makes TextChangedDelay follow the last change by 500 ms,
                // key buttons and Clear included.
                m_Delay.Stop();
                m_Delay.Start();
            };
            txtEntry.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Keeps Enter from reaching the text box.
                    e.SuppressKeyPress = true;
                    Dial();
                }
            };
            m_Delay.Tick += (s, e) =>
            {
                // Stopped so it fires once per pause, not every 500 ms; this WinForms timer ticks
                // on the UI thread.
                m_Delay.Stop();
                TextChangedDelay?.Invoke();
            };
        }

        public string EntryText
        {
            get => txtEntry.Text;
            set => txtEntry.Text = value;
        }

        /// <summary>Types a key into the number box (backspace deletes the last character).</summary>
        public void AddKey(char cKey)
        {
            // Backspace on an empty box leaves it empty; other control characters are ignored.
            if (cKey == '\b')
                EntryText = EntryText.Length > 0 ? EntryText.Substring(0, EntryText.Length - 1) : "";
            else if (!char.IsControl(cKey))
                EntryText += cKey;
        }

        public void Dial()
        {
            // A blank entry dials nothing.
            var number = EntryText.Trim();
            if (number.Length == 0)
                return;
            var values = new dbValues();
            values.set_Value("Destination", null, number);
            DoAction?.Invoke("MAKECALL", values);
        }

        private void AddButton(string sText, Action click)
        {
            var b = new Button { Text = sText, Dock = DockStyle.Fill, TabStop = false };
            b.Click += (s, e) => click();
            pnlKeys.Controls.Add(b);
        }
    }
}
