using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UCClient;
using UCClientUI;

namespace Operator
{
    /// <summary>
    /// The console's logic: the session's line and calls are shown in the call area (the two
    /// calls in front), the queues (waiting and held calls), the state buttons and the Auto view;
    /// every user action becomes DoAction, which the session carries out on the UC Server.
    /// </summary>
    public partial class frmPhone
    {
        private dbSession m_Session;
        private CallDual m_Active;

        /// <summary>Brings the window back as it was before it was minimized.</summary>
        public void RestoreWindow()
        {
            WindowState = m_LastRestore;
            Activate();
        }

        /// <summary>Carries out an action on the UI thread; a failure is shown to the user.</summary>
        public void DoAction(string sAction, dbPacket xValues)
        {
            if (InvokeRequired)
            {
                // Calls from other threads are re-posted to the UI thread and return at once.
                BeginInvoke(new Delegate_DoAction(DoAction), sAction, xValues);
                return;
            }
            var result = m_Session.DoAction(sAction, xValues);
            if (!result.Success)
                MessageBox.Show(this, UCClientUi.QT("<1> failed: <2>", false, Common.Proper(sAction, false), result.DebugOutput()), Text);
            else if (sAction == "MAKECALL")
                KeyboardEntry1.EntryText = "";
        }

        private void frmPhone_Load(object sender, EventArgs e)
        {
            m_Session = UCClientUi.gSession;
            Text = "Operator - " + m_Session.User.Name + " (" + m_Session.User.CurrentTel + ")";
            stateDND.Text = "Do not disturb";
            stateForward.Text = "Forward";
            stateMessage.Text = "Messages";
            stateDND.Click += (s, a) => DoAction("DND", null);
            // The forward destination is whatever is typed in the keyboard entry.
            stateForward.Click += (s, a) => DoAction("FORWARD", new dbValues("Destination=" + KeyboardEntry1.EntryText.Trim()));
            // Index 4 is the message history (see Tabs_SelectedIndexChanged).
            stateMessage.Click += (s, a) => Tabs.SelectedIndex = 4;
            Contacts1.DoAction += DoAction;
            CallPanel1.HeaderText = "Waiting";
            CallPanel2.HeaderText = "Held";
            CallHistory1.m_Device = m_Session.Line;
            m_Session.LineStateChanged += Session_LineStateChanged;
            m_Session.ConnectionChanged += Session_ConnectionChanged;
            // The session only raises changes, so line, calls, tab and layout are shown once here.
            ShowLine();
            ShowCalls();
            Tabs_SelectedIndexChanged(Tabs, EventArgs.Empty);
            frmPhone_Resize(this, EventArgs.Empty);
        }

        private void frmPhone_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_Session == null)
                return;
            // The handlers are removed before closing so that session events stop reaching the
            // form.
            m_Session.LineStateChanged -= Session_LineStateChanged;
            m_Session.ConnectionChanged -= Session_ConnectionChanged;
        }

        private void frmPhone_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_Session = null;
        }

        private void Session_LineStateChanged(dbSession sender, dbPacket xLine)
        {
            // Session events are marshalled to the UI thread. A disposed form is skipped.
            if (!IsDisposed)
                BeginInvoke(new MethodInvoker(ShowLine));
        }

        private void Session_ConnectionChanged(dbSession sender, string sEvent, dbPacket xConnection)
        {
            if (!IsDisposed)
                BeginInvoke(new MethodInvoker(ShowCalls));
        }

        private void ShowLine()
        {
            var line = m_Session?.Line;
            if (line == null)
                return;
            stateDND.Checked = Common.IsTrue(line.get_Value("DndState", "").ToString());
            stateForward.Checked = Common.IsTrue(line.get_Value("ForwardState", "").ToString());
            stateMessage.Checked = Common.IsTrue(line.get_Value("MessageState", "").ToString());
            // A ringing line brings a minimized window back.
            if (line.get_Value("State", "").ToString() == "RINGING" && WindowState == FormWindowState.Minimized)
                RestoreWindow();
        }

        /// <summary>Ringing calls queue in CallPanel1, held ones in CallPanel2; the others take the two call places, keeping their place.</summary>
        private void ShowCalls()
        {
            if (m_Session == null)
                return;
            var calls = m_Session.Connections;
            string State(dbPacket c) => c.get_Value("State", "").ToString();
            string Id(dbPacket c) => c?.get_Value("Id", "").ToString();
            CallPanel1.ShowConnections(calls.Where(c => State(c) == "RINGING"));
            CallPanel2.ShowConnections(calls.Where(c => State(c) == "HELD"));
            // Calls that are neither ringing nor held take the two call places in front.
            var front = calls.Where(c => State(c) != "RINGING" && State(c) != "HELD").ToList();
            var duals = new[] { CallDual1, CallDual2 };
            // A place keeps its call while that call is still in front, and remaining calls fill
            // free places in order. For example, if place 1 held A and the calls are now B and A,
            // A stays in place 1 and B goes to place 2.
            var kept = duals.Select(d => front.FirstOrDefault(c => Id(c) == Id(d.Connection))).ToArray();
            var rest = front.Except(kept).ToList();
            for (var i = 0; i < duals.Length; i++)
            {
                var c = kept[i] ?? rest.FirstOrDefault();
                rest.Remove(c);
                duals[i].ShowConnection(c);
            }
            // The active place stays while its call does; otherwise it moves to the first place
            // with a call.
            if (m_Active?.Connection == null)
                m_Active = duals.FirstOrDefault(d => d.Connection != null);
            CallHighlight1.Visible = m_Active == CallDual1 && CallDual1.Connection != null;
            CallHighlight2.Visible = m_Active == CallDual2 && CallDual2.Connection != null;
            if (m_Active?.Connection != null)
                AutoView1.ShowContact(CallText(m_Active.Connection), State(m_Active.Connection));
        }

        private static dbPacket CallText(dbPacket xConnection) =>
            xConnection.get_SubPacket(xConnection.get_Value("Direction", "").ToString() == "I" ? "Call\\CallerContact" : "Call\\CalledContact", true);

        private void CallDual_Activate(CallDual sender)
        {
            if (sender.Connection == null)
                return;
            m_Active = sender;
            ShowCalls();
        }

        private void CallDual1_ContactChange(CallDual sender, dbPacket xContact)
        {
            AutoView1.ShowContact(xContact, sender.Connection?.get_Value("State", "").ToString());
        }

        /// <summary>
        /// A call's button or a queued call was clicked. A queued call is answered (ringing) or
        /// taken back (held); the call talking in front is held first.
        /// </summary>
        private void Call_ItemClick(object sender, string sAction, dbPacket xConnection)
        {
            if (xConnection == null)
                return;
            var state = xConnection.get_Value("State", "").ToString();
            if (sAction == "SELECT")
                sAction = state == "RINGING" ? "ANSWER" : state == "HELD" ? "UNHOLD" : "";
            if (sAction.Length == 0)
                return;
            if (sAction == "ANSWER" || sAction == "UNHOLD")
                foreach (var talking in m_Session.Connections.Where(c => c.get_Value("State", "").ToString() == "CONNECTED"))
                    DoAction("HOLD", new dbValues("Id=" + talking.get_Value("Id", "")));
            DoAction(sAction, new dbValues("Id=" + xConnection.get_Value("Id", "")));
        }

        private void KeyboardEntry1_DoAction(string sAction, dbPacket xValues) => DoAction(sAction, xValues);

        private void PresenceView1_DoAction(string sAction, dbPacket xValues) => DoAction(sAction, xValues);

        private void MessageHistory1_DoAction(string sAction, dbPacket xValues) => DoAction(sAction, xValues);

        /// <summary>Typed text that is not a number searches the address book.</summary>
        private void KeyboardEntry1_TextChangedDelay()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Delegate_SearchTextChanged(KeyboardEntry1_TextChangedDelay));
                return;
            }
            var text = KeyboardEntry1.EntryText.Trim();
            if (text.Any(char.IsLetter))
            {
                Tabs.SelectedIndex = 2;
                Contacts1.Search(text);
            }
        }

        /// <summary>Enter dials the typed number or answers the first waiting call; Escape hangs up the call in front.</summary>
        private void frmPhone_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with text in a focused entry is left to the entry itself. Otherwise typed text
            // is dialled, or else the first waiting call is answered.
            if (e.KeyCode == Keys.Enter && !(KeyboardEntry1.ContainsFocus && KeyboardEntry1.EntryText.Trim().Length > 0))
            {
                if (KeyboardEntry1.EntryText.Trim().Length > 0)
                    KeyboardEntry1.Dial();
                else if (CallPanel1.Connections.Length > 0)
                    Call_ItemClick(CallPanel1, "SELECT", CallPanel1.Connections[0]);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape && m_Active?.Connection != null)
            {
                Call_ItemClick(m_Active, "HANGUP", m_Active.Connection);
                e.Handled = true;
            }
        }

        /// <summary>Keys typed anywhere but in a text box go to the keyboard entry.</summary>
        private void frmPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter and Escape are skipped here because KeyDown handles them.
            if (ActiveControl is TextBoxBase || KeyboardEntry1.ContainsFocus || e.KeyChar == '\r' || e.KeyChar == (char)27)
                return;
            KeyboardEntry1.AddKey(e.KeyChar);
            e.Handled = true;
        }

        private void frmPhone_SizeChanged(object sender, EventArgs e)
        {
            // The last state that was not minimized is what RestoreWindow returns to.
            if (WindowState != FormWindowState.Minimized)
                m_LastRestore = WindowState;
        }

        /// <summary>The call area is as wide as the queue area above it.</summary>
        private void frmPhone_Resize(object sender, EventArgs e)
        {
            if (SplitMain == null)
                return;
            // The call area follows the splitter, with 3 px more width and a 4 px gap before the
            // keys.
            pnlCall.Width = SplitMain.SplitterDistance + 3;
            pnlKeys.Left = pnlCall.Right + 4;
            pnlKeys.Width = Math.Max(0, pnlBottom.Width - pnlKeys.Left - 4);
        }

        private void SplitMain_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Delegate_SplitterMoved(SplitMain_SplitterMoved), sender, e);
                return;
            }
            frmPhone_Resize(sender, e);
            Halves(pnlQueue, CallPanel1, CallPanel2);
            Tabs.Width = SplitMain.Panel2.Width + 2;
        }

        private void pnlStatus_Resize(object sender, EventArgs e)
        {
            // Three buttons share the width with two 3 px gaps. For example, 306 px gives 100
            // each, at 0, 103 and 206.
            var width = (pnlStatus.Width - 6) / 3;
            var buttons = new[] { stateDND, stateForward, stateMessage };
            for (var i = 0; i < buttons.Length; i++)
                buttons[i].SetBounds(i * (width + 3), buttons[i].Top, width, buttons[i].Height);
        }

        private void pnlCall_Resize(object sender, EventArgs e)
        {
            Halves(pnlCall, CallDual1, CallDual2);
            // The frame reaches 6 px beyond each side of its call place.
            CallHighlight1.SetBounds(CallDual1.Left - 6, 0, CallDual1.Width + 12, pnlCall.Height);
            CallHighlight2.SetBounds(CallDual2.Left - 6, 0, CallDual2.Width + 12, pnlCall.Height);
        }

        /// <summary>Places two controls side by side, each half the parent's width.</summary>
        private static void Halves(Control parent, Control a, Control b)
        {
            if (a == null || b == null)
                return;
            // There are 6 px margins at the sides and between the controls. For example, 218 px
            // gives 100 each, at 6 and 112.
            var width = (parent.Width - 18) / 2;
            a.SetBounds(6, a.Top, width, a.Height);
            b.SetBounds(12 + width, b.Top, width, b.Height);
        }

        /// <summary>The active call's place is framed in the line colour.</summary>
        private void CallHighlight_Paint(object sender, PaintEventArgs e)
        {
            var label = (Label)sender;
            using (var pen = new Pen(ctlTabs.LineColor, 3))
                e.Graphics.DrawRectangle(pen, 1, 1, label.Width - 3, label.Height - 3);
        }

        private void pnlTabs_Paint(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(ctlTabs.LineColor))
                e.Graphics.DrawRectangle(pen, 0, 0, pnlTabs.Width - 1, pnlTabs.Height - 1);
        }

        /// <summary>Each tab shows its view over the others and loads it.</summary>
        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Session == null)
                return;
            // The views are listed in tab order; index i shows views[i].
            var views = new Control[] { AutoView1, PresenceView1, Contacts1, CallHistory1, MessageHistory1 };
            for (var i = 0; i < views.Length; i++)
                views[i].Visible = i == Tabs.SelectedIndex;
            switch (Tabs.SelectedIndex)
            {
                case 1:
                    PresenceView1.LoadPresence();
                    break;
                case 3:
                    CallHistory1.LoadHistory();
                    break;
                case 4:
                    MessageHistory1.LoadMessages();
                    break;
            }
        }
    }
}
