using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BusyLightDriver;
using StubServers.UcServer;
using UCClient;
using UCClientUI;
using Xunit;

namespace Integrator.Tests.Legacy
{
    /// <summary>The legacy UC client parts (UCClient session, 016 UCClientUI, 006 Operator) against the UcServer stand-in.</summary>
    public class LegacyClientTests : IDisposable
    {
        /// <summary>
        /// Dialled outside numbers answer 200 ms after the call, so the tests wait for CONNECTED
        /// instead of asserting it at once.
        /// </summary>
        private readonly UcServerStub _server = new UcServerStub { ExternalAnswerDelayMs = 200 };
        private readonly dbSession _session = new dbSession();
        private readonly int _port;

        public LegacyClientTests()
        {
            _port = _server.Start(0);
            // Every test logs in as alice against its own server on a free port.
            Assert.True(_session.Login("127.0.0.1:" + _port, "alice", "alice123").Success);
        }

        public void Dispose()
        {
            // The session closes before the server it talks to.
            _session.Dispose();
            _server.Dispose();
        }

        [Fact]
        public void TrayBadgeAndBusyLight_FollowTheLineState() => OnUiThread(() =>
        {
            var tray = new TrayMenu3(_session, "Line");
            var dot = Field<Label>(tray.Tray, "lblPic");
            var tip = Field<ToolTip>(tray.Tray, "ToolTip1");
            // The colour at (8,8) of the badge image is the dot's colour.
            Color Dot() => ((Bitmap)dot.Image).GetPixel(8, 8);
            // BusyLight.Current is null until the light is first set. "== true" treats that as no
            // match.
            bool Light(params Color[] colors) => BusyLight.Current?.Colors.SequenceEqual(colors) == true;

            // Alice has messages waiting: the light adds magenta.
            WaitFor(() => Dot() == Color.FromArgb(30, 170, 30) && Light(Color.Green, Color.Black, Color.Magenta, Color.Black) && tip.GetToolTip(dot) == "Line: Onhook");

            // OfferCall returns the call id that ANSWER and HANGUP take.
            var id = _server.OfferCall("+31201234567", "201", "Dave Outside");
            WaitFor(() => Light(Color.Red, Color.Red, Color.Black, Color.Black) && tip.GetToolTip(dot) == "Line: Ringing");

            Assert.True(_session.DoAction("ANSWER", new dbValues("Id=" + id)).Success);
            WaitFor(() => Dot() == Color.FromArgb(220, 20, 20) && Light(Color.Red, Color.Red, Color.Red, Color.Magenta));

            Assert.True(_session.DoAction("HANGUP", new dbValues("Id=" + id)).Success);
            WaitFor(() => Light(Color.Green, Color.Black, Color.Magenta, Color.Black));
            // Do-not-disturb is kept by the server and comes back on the line: blue while on hook.
            Assert.True(_session.DoAction("DND", null).Success);
            WaitFor(() => Light(Color.Blue, Color.Blue, Color.Blue, Color.Magenta));
            // The server keeps DND on the device record, and it reads "1" after the toggle.
            Assert.Equal("1", _session.dbGet("DEVICE", new dbFilter("Id", "D201"), null).get_Value("Entities\\Entity\\DndState"));
            tray.Tray.Close();
        });

        [Fact]
        public void PhotoSelector_Save_UploadsAndSetsTheUserRecord() => OnUiThread(() =>
        {
            // The forms read the static session, so it must be set before one is created.
            UCClientUi.gSession = _session;
            var form = new frmPhotoSelector();
            form.Show();
            var photo = new Bitmap(200, 150);
            using (var g = Graphics.FromImage(photo))
                g.Clear(Color.SteelBlue);
            // Sets the private source image and calls ChangeImage directly.
            typeof(frmPhotoSelector).GetField("OriginalImage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, photo);
            typeof(frmPhotoSelector).GetMethod("ChangeImage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);

            ((Button)form.Controls["btnSave"]).PerformClick();

            // The user record's Photo holds the name of the uploaded file. The 200×150 picture is
            // stored at 96×96, and saving closes the form.
            var name = _session.dbGet("USER", new dbFilter("Id", "U1"), null).get_Value("Entities\\Entity\\Photo").ToString();
            Assert.True(_server.Files.ContainsKey(name), name);
            using (var saved = new Bitmap(new MemoryStream(_server.Files[name])))
                Assert.Equal(new Size(96, 96), saved.Size);
            Assert.True(form.IsDisposed);
        });

        [Fact]
        public void OperatorWindow_DialsAndAnswers_ShowingTheCalls() => OnUiThread(() =>
        {
            UCClientUi.gSession = _session;
            var form = new Operator.frmPhone();
            form.Show();
            var call = Field<CallDual>(form, "_CallDual1");
            var queue = Field<CallPanel>(form, "_CallPanel1");

            // Digits typed on the window go to the keyboard entry; Enter dials.
            foreach (var c in "0612345678")
                SendKey(form, c);
            // Key handlers are private, so keys are fed in through reflection.
            form.GetType().GetMethod("frmPhone_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new KeyEventArgs(Keys.Enter) });
            WaitFor(() => call.Connection?.get_Value("State").ToString() == "CONNECTED");
            Assert.Contains("0612345678", call.Controls[2].Text);

            // A second caller waits in the queue; taking it holds the first call.
            _server.OfferCall("+31201234567", "201", "Dave Outside");
            WaitFor(() => queue.Connections.Length == 1);
            ((Button)queue.Controls[0].Controls[0]).PerformClick();
            // Taking the queued caller moves the first call to the held panel, and the dual panel
            // shows the new call connected.
            WaitFor(() => Field<CallPanel>(form, "_CallPanel2").Connections.Length == 1 && call.Connection?.get_Value("State").ToString() == "CONNECTED");
            Assert.Contains("Dave Outside", call.Controls[2].Text);
            form.Close();
        });

        [Fact]
        public void OperatorWindow_AddressBook_FindsTheTypedNameAndDialsIt() => OnUiThread(() =>
        {
            UCClientUi.gSession = _session;
            var form = new Operator.frmPhone();
            form.Show();
            foreach (var c in "nora")
                SendKey(form, c);
            // Letters typed on the window search the address book.
            var contacts = Field<ListBox>(Field<Contacts3>(form, "_Contacts1"), "lstContacts");
            WaitFor(() => contacts.Items.Count == 1);
            Assert.True(contacts.Visible);
            Assert.Equal("Nora North - Northwind Traders  +31305550101", contacts.Items[0].ToString());

            contacts.SelectedIndex = 0;
            // OnDoubleClick is protected, so it is invoked by reflection to raise DoubleClick,
            // which dials the selection.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(contacts, new object[] { EventArgs.Empty });
            var call = Field<CallDual>(form, "_CallDual1");
            WaitFor(() => call.Connection?.get_Value("State").ToString() == "CONNECTED");
            Assert.Contains("+31305550101", call.Controls[2].Text);
            form.Close();
        });

        [Fact]
        public void OperatorWindow_EnterInTheEmptyNumberBoxAnswers_AndAMissedCallLeavesAMessage() => OnUiThread(() =>
        {
            UCClientUi.gSession = _session;
            var form = new Operator.frmPhone();
            form.Show();
            var entry = Field<KeyboardEntry>(form, "_KeyboardEntry1");
            // With focus in the empty number box, Enter answers the queued call instead of
            // dialling.
            entry.Controls.OfType<TextBox>().Single().Focus();
            Assert.True(entry.ContainsFocus);
            var first = _server.OfferCall("+31201234567", "201", "Dave Outside");
            WaitFor(() => Field<CallPanel>(form, "_CallPanel1").Connections.Length == 1);
            form.GetType().GetMethod("frmPhone_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new KeyEventArgs(Keys.Enter) });
            WaitFor(() => Field<CallDual>(form, "_CallDual1").Connection?.get_Value("Id").ToString() == first);

            // The next caller rings until the line hangs up: the user gets a message, newest first, and it calls back.
            _server.OfferCall("+31305550102", "201", "Frank Fields");
            WaitFor(() => Field<CallPanel>(form, "_CallPanel1").Connections.Length == 1);
            // Hanging up at the line while Frank still rings turns his call into a missed call
            // message.
            _server.HangupAt("201");
            WaitFor(() => _session.Connections.Length == 0);
            // Tab 4 shows the message history, newest first.
            Field<Operator.ctlTabs>(form, "_Tabs").SelectedIndex = 4;
            var messages = Field<ListBox>(Field<MessageHistory3>(form, "_MessageHistory1"), "lstMessages");
            Assert.Equal(new[] { "Missed call from Frank Fields (+31305550102)", "Bob Baker: the meeting room is booked at 3", "Nora North: please call back about the May order" },
                messages.Items.Cast<object>().Select(m => m.ToString()));
            Assert.Equal("1", _session.Line.get_Value("MessageState"));
            messages.SelectedIndex = 0;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(messages, new object[] { EventArgs.Empty });
            // Double-clicking the message calls back the number it names.
            WaitFor(() => Field<CallDual>(form, "_CallDual1").Connection?.get_Value("Call\\CalledContact\\Tel").ToString() == "+31305550102");
            form.Close();
        });

        [Fact]
        public void Session_RefusesAWrongPassword_AndActionsWithoutTheirTarget()
        {
            using (var other = new dbSession())
            {
                // A separate session, so the shared logged-in one is untouched.
                var login = other.Login("127.0.0.1:" + _port, "alice", "wrong");
                Assert.False(login.Success);
                Assert.Equal("InvalidUser", login.ErrorCode);
                Assert.Equal("MISSING", other.LineState);
            }
            Assert.Equal("NODESTINATION", _session.DoAction("MAKECALL", new dbValues()).ErrorCode);
            Assert.Equal("UnknownConnection", _session.DoAction("HANGUP", new dbValues("Id=C999")).ErrorCode);
            Assert.Equal("WRONGTYPE", _session.DoAction("JUMP", null).ErrorCode);
        }

        private static void SendKey(Form form, char c) =>
            form.GetType().GetMethod("frmPhone_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, new KeyPressEventArgs(c) });

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// call then throws.
        /// </summary>
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// DoEvents lets forms created on this thread handle their events while the test waits.
        /// </summary>
        private static void WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(sw.ElapsedMilliseconds < timeoutMs, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// WinForms needs an STA thread. The background thread cannot keep the process alive, and
        /// an exception is rethrown with its original stack.
        /// </summary>
        private static void OnUiThread(Action body)
        {
            Exception error = null;
            var t = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the window test did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
