/*
 * Bridges telephony connection events to a separate Mirage server process over a pair of named
 * pipes. LoadCore starts the server with the service URL, participant, token and a fresh pipe
 * name. It connects both pipes, starts a background reader and then blocks until the server
 * reports its connect result. ConnectionUpdate turns call state changes into one-line
 * "InformEvent|json" messages, skipping duplicates and calls the server never heard of. The reader
 * thread dispatches the server's LOG, DIAL, RFS, ANSWER, HOLD, UNHOLD and HANGUP lines to the
 * telephony device and sets the flags that the load and unload waits poll.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Xml;
using Addins.ConnectionEventHelper;
using Addins.MirageAddin.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UCClient;

namespace Addins {
    /// <summary>
    /// Communication with Salesforce Open CTI events.
    /// </summary>
    [JsonObject(ItemRequired = Required.AllowNull)]
    struct EventInfo {
        /// <summary>
        /// Serialized as JSON for each InformEvent. Action is one of the Actions constants,
        /// Internal is "yes" or "no" and Direction is "outgoing" or "incoming"; ParentCallId,
        /// OriginFrom, OriginTo and Extrainfo are always sent as null.
        /// </summary>
        public string CallId { get; set; }
        public string ParentCallId { get; set; }
        public string Action { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Internal { get; set; }
        public string OriginFrom { get; set; }
        public string OriginTo { get; set; }
        public string Direction { get; set; }
        public string Extrainfo { get; set; }
    }

    /// <summary>
    /// The parameters for DIAL from Salesforce Open CTI.
    /// </summary>
    [JsonObject]
    struct DialParameters {
        /// <summary>
        /// Parsed from the JSON after "DIAL|". Number is both dialled and used as the key under
        /// which NewCallId is remembered.
        /// </summary>
        public string Number { get; set; }
        public string NewCallId { get; set; }
    }

    /// <summary>
    /// CTI addin for http://www.SalesForce.com.
    /// </summary>
    public class Mirage : ContactsWithEventsBase {

        /// <summary>
        /// Maps a number dialled at the server's request to the server's call id. It is written by
        /// the reader thread and consumed in ConnectionUpdate, so it needs to be concurrent.
        /// </summary>
        ConcurrentDictionary<string, string> _octiCallIds;

        /// <summary>
        /// Passed on the server's command line; the participant is also sent with Disconnect at
        /// unload.
        /// </summary>
        string _participant;
        string _token;
        /// <summary>
        /// We are the pipe client on the "_tx" pipe we write to and the pipe server on the "_rx"
        /// pipe we read from.
        /// </summary>
        NamedPipeClientStream _transmitter;
        NamedPipeServerStream _receiver;
        StreamWriter _txStream;
        StreamReader _rxStream;

        /// <summary>
        /// The flags and error are set by Rfs on the reader thread and polled by
        /// WaitForConnectResult and UnloadCore; a null _connectError after a connect result means
        /// success.
        /// </summary>
        Thread _rxThread;
        bool _gotDisconnectResult;
        string _connectError;
        bool _gotConnectResult;

        #region Configuration

        internal static string AddinName { get { return Resources.Mirage_Name; } }
        internal static Icon AddinIcon { get { return Resources.Salesforce; } }

        /// <summary>
        /// Gets the name of this addin to be displayed on user interfaces.
        /// </summary>
        protected override string Name {
            get { return AddinName; }
        }

        /// <summary>
        /// Gets the icon to be displayed on user interfaces.
        /// </summary>
        protected override Icon Icon {
            get { return AddinIcon; }
        }

        /// <summary>
        /// Built on first use and then reused.
        /// </summary>
        dbPacket _configControls;

        /// <summary>
        /// Gets the configuration controls used by UCClientSetup to configure or view this addin.
        /// </summary>
        /// <remarks>Basic UCAddin will show the Name and Description on one page.  You can override this to provide
        ///          a different user interface to view or edit the basic settings.</remarks>
        protected override dbPacket ConfigurationControls {
            get {
                if (_configControls == null) {
                    // The page Id "ConfigMirage" is the name GetPropertyCore answers with the
                    // dialog.
                    _configControls = new dbPacket(XmlHelper.StringToElement(
                        "<ConfigurationControls><Page1><Id>ConfigMirage</Id><Name>Configuration</Name></Page1></ConfigurationControls>"));
                }
                return _configControls;
            }
        }

        /// <summary>
        /// Gets the value of an object or untranslated control from the driver's configuration dialog.
        /// </summary>
        protected override object GetPropertyCore(string name) {
            if (name == null)
                return null;
            // Compared case-insensitively; one dialog instance is created and then reused.
            if (name.ToUpperInvariant() == "CONFIGMIRAGE") {
                if (ConfigPage == null) ConfigPage = new ConfigMirage();
                return ConfigPage;
            }
            return null;
        }

        /// <summary>
        /// Gets the capabilities of this directory, defaults to no capabilities.
        /// </summary>
        protected override ContactsCapabilities Capabilities {
            get {
                // Only event handling is advertised.
                return new ContactsCapabilities { CanHandleEvents = true };
            }
        }

        #endregion

        #region Utility

        /// <summary>
        /// Converts the number in the specified phone number into the E.164 format it typically looks like to Octi.
        /// </summary>
        private string GetE164Tel(string tel, string countryCode, string areaCode) {
            // Returns tel unchanged when either code is missing or it already carries a "+"
            // prefix.
            if (string.IsNullOrEmpty(countryCode) || string.IsNullOrEmpty(areaCode))
                return tel;
            if (tel.StartsWith("+"))
                return tel;
            // Only the first occurrence of areaCode counts, and everything before it must be
            // zeros.
            if (tel.IndexOf(areaCode) == -1 || tel.Substring(0, tel.IndexOf(areaCode)).Trim('0') != "")
                return tel;
            // The trunk zeros before the area code are dropped. Example: tel "0301234", country
            // "49", area "30" gives "+4930" + "1234" = "+49301234"; "1230456" stays as it is.
            return "+" + countryCode + tel.Substring(tel.IndexOf(areaCode));
        }

        #endregion

        #region Connection Processing

        /// <summary>
        /// Event handler, called when a connection is updated and at other times.
        /// </summary>
        protected override void ConnectionUpdate(object sender, ConnectionUpdateEventArgs e) {
            // Derives the called and calling numbers, maps the state to an action, and sends it
            // only if it differs from the last message for this connection.
            try {
                Utility.DebugLog(AddinName, $"Connection update: {e}");

                string cc = e.NewValues.Packet["Call\\CalledContact\\Location\\Country\\Code"].ToString();
                string ac = e.NewValues.Packet["Call\\CalledContact\\Location\\Area\\Code"].ToString();
                string tel = e.NewValues.Called;
                // Any value other than "0" turns the option on; the same rule holds for the three
                // settings below.
                if (Config["UseConnectionCalledTel", "1"].ToString() != "0")  // defaults to on
                    tel = e.NewValues.Packet["CalledTel", e.NewValues.Called].ToString();
                if (Config["UseE164ForCalledTel", "1"].ToString() != "0")  // defaults to on
                    tel = GetE164Tel(tel, cc, ac);

                cc = e.NewValues.Packet["Call\\CallerContact\\Location\\Country\\Code"].ToString();
                ac = e.NewValues.Packet["Call\\CallerContact\\Location\\Area\\Code"].ToString();
                string from = e.NewValues.Caller;
                if (Config["UseConnectionCallerTel", "1"].ToString() != "0")  // defaults to on
                    from = e.NewValues.Packet["CallerTel", e.NewValues.Caller].ToString();
                if (Config["UseE164ForCallerTel", "1"].ToString() != "0")  // defaults to on
                    from = GetE164Tel(from, cc, ac);

                // Pairs the server's id from an earlier DIAL with this connection id. This happens
                // once per dialled number and before any of the checks below, so it is sent even
                // if the event itself is skipped.
                if (e.NewValues.Outbound && _octiCallIds.ContainsKey(tel)) {
                    _octiCallIds.TryRemove(tel, out string id);
                    Utility.DebugLog("Mirage", string.Format("Stored {0} OCTI ids", _octiCallIds.Count));
                    Transmit("SetCallId|" + id + "|" + e.NewValues.Id);
                }

                if (e.NewValues.Outbound && e.NewValues.State == SimplifiedConnectionState.Dialing && string.IsNullOrEmpty(tel)) {
                    Utility.DebugLog(AddinName, "Ignoring dialing a blank number.");
                    return;  // ignore empty dialing events caused by dial tone
                }

                // determine last state
                e.NewValues.Extra.TryGetValue("MiragePrevState", out string prevState);

                // Action comes out null for states that GetOctiActionFromState doesn't map; that
                // case is dropped after the state is recorded.
                var eventParam = new EventInfo {
                    CallId = e.NewValues.Id,
                    ParentCallId = null,
                    Action = GetOctiActionFromState(e.NewValues.State, prevState),
                    From = from,
                    To = tel,
                    Internal = e.NewValues.Internal ? "yes" : "no",
                    OriginFrom = null,
                    OriginTo = null,
                    Direction = e.NewValues.Outbound ? "outgoing" : "incoming",
                    Extrainfo = null
                };

                var action = JObject.FromObject(eventParam);

                // make sure we don't tell Octi the same thing twice
                string fullpacket = action.ToString(Newtonsoft.Json.Formatting.None).GetHashCode().ToString("X");
                // The stored value is the hex string hash of the compact JSON of the last message
                // sent, so an update that produces identical JSON is not sent again.
                e.NewValues.Extra.TryGetValue("MirageInformedOf", out string dup);
                if(fullpacket.Equals(dup)) {
                    Utility.DebugLog(AddinName, "Not informing Mirage of duplicate event.");
                    return;
                }

                // Recorded even for updates skipped below, so later mapping and Answer see the
                // last observed state rather than the last one sent.
                e.NewValues.Extra["MiragePrevState"] = e.NewValues.State.ToString();

                if (eventParam.Action == null) {
                    Utility.DebugLog(AddinName, "Ignoring state that is not supported by Mirage: " + e.NewValues.State.ToString());
                    return;  // Don't need to pass states that Octi doesn't know about
                }
                // MirageInformedAt is set only when a message is actually sent, so a call that was
                // filtered out entirely gets no hangup message.
                if (Actions.Disconnected == eventParam.Action && !e.NewValues.Extra.ContainsKey("MirageInformedAt")) {
                    Utility.DebugLog(AddinName, "Not informing Mirage of disconnect of call it was never informed of");
                    return;  // if Mirage never knew about the call, don't tell it now
                }
                e.NewValues.Extra["MirageInformedAt"] = DateTime.UtcNow.ToString();
                e.NewValues.Extra["MirageInformedOf"] = fullpacket;

                // Compact formatting keeps the JSON on one line, because the pipe protocol is one
                // message per line.
                Transmit("InformEvent|" + action.ToString(Newtonsoft.Json.Formatting.None));
            } catch (Exception e2) {
                LogException(e2, "ConnectionUpdate");
            }
        }

        /// <summary>
        /// Serializes writes from event threads and unload so that lines don't interleave; each one
        /// is flushed at once.
        /// </summary>
        readonly object _txLock = new object();
        /// <summary>
        /// An empty message writes a blank line, which UnloadCore sends as its goodbye before
        /// closing the pipe.
        /// </summary>
        void Transmit(string message) {
            if (!string.IsNullOrEmpty(message))
                Utility.DebugLog("Mirage", message);
            else
                Utility.DebugLog("Mirage", "Saying goodbye...");
            lock (_txLock) {
                _txStream.WriteLine(message);
                _txStream.Flush();
            }
        }

        /// <summary>
        /// Ringing and Dialing both map to "ring". Talking maps to "resume" only when the previous
        /// state parses case-insensitively as Onhold, and to "answered" otherwise. Any state
        /// without a case gets null.
        /// </summary>
        static string GetOctiActionFromState(SimplifiedConnectionState state, string previousState) {
            switch (state) {
                case SimplifiedConnectionState.Ringing:
                case SimplifiedConnectionState.Dialing:
                    return Actions.Ringing;
                case SimplifiedConnectionState.Talking:
                    if (!string.IsNullOrEmpty(previousState) && Enum.TryParse(previousState, true, out SimplifiedConnectionState prev) && prev == SimplifiedConnectionState.Onhold)
                        return Actions.Unheld;
                    return Actions.Answered;
                case SimplifiedConnectionState.Disconnected:
                    return Actions.Disconnected;
                case SimplifiedConnectionState.Onhold:
                    return Actions.Held;
                default:
                    return null;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Processes the loading of this addin.
        /// </summary>
        protected override void LoadCore() {
            // Created before the reader thread starts, because a DIAL may arrive as soon as the
            // pipes connect.
            _octiCallIds = new ConcurrentDictionary<string, string>();

            _participant = Config["Participant"].ToString();
            // Decrypted with the same key ConfigMirage uses to encrypt it.
            _token = Utility.DecryptAes(Config["EncryptedToken"].ToString(), "Mirage");
            InitializeConnectionEvents(new ConnectionProcessorConfig("", "*", "*", true, EventReasons.CallTypeUpdate | EventReasons.StatusUpdate | EventReasons.OnholdStatusUpdate | EventReasons.OldStateUpdate));

            // A fresh GUID names the pipe pair, so each load gets its own pipes.
            string tempName = Guid.NewGuid().ToString();
            // The server executable is expected in a MirageServer folder beside this assembly.
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MirageServer", "Addins.Mirage.Server.exe");
            // The arguments are separated by spaces, in this order: service URL, participant,
            // token, pipe name.
            string args = $"{GetServiceUrl(Config["Url"].ToString())} {_participant} {_token} {tempName}";

            // Started before InitStreams, which blocks until the server's pipes connect.
            Process.Start(path, args);

            InitStreams(tempName);

            // Background, so it never keeps the process alive on its own.
            _rxThread = new Thread(ReceiverReader);
            _rxThread.IsBackground = true;
            _rxThread.Name = "ReceiverReader";
            _rxThread.Start();

            // LoadCore throws, and loading fails, on timeout or on a connect error reported
            // through RFS.
            WaitForConnectResult();
        }

        /// <summary>
        /// Waits until we know if the connection succeeded or not.
        /// </summary>
        void WaitForConnectResult() {
            // Polls every 100 ms for up to 10 seconds. It throws TimeoutException when the limit
            // passes, and AddinException when Rfs stored a non-empty message with a code from 101
            // to 199.
            var limit = DateTime.UtcNow.AddSeconds(10);
            while (DateTime.UtcNow < limit && !_gotConnectResult)
                Thread.Sleep(100);
            if (DateTime.UtcNow >= limit)
                throw new TimeoutException("Timed out waiting for connection to Mirage.");
            if (!string.IsNullOrEmpty(_connectError))
                throw new AddinException(_connectError);
        }

        /// <summary>
        /// Initializes the I/O streams.
        /// </summary>
        /// <remarks><see href="https://stackoverflow.com/a/9292630"/></remarks>
        void InitStreams(string name) {
            // Connect waits up to 10 seconds for the server's "_tx" pipe and throws
            // TimeoutException otherwise. WaitForConnection then blocks without a limit until the
            // server opens "_rx".
            _transmitter = new NamedPipeClientStream($"{name}_tx");
            _txStream = new StreamWriter(_transmitter);
            _receiver = new NamedPipeServerStream($"{name}_rx");
            _rxStream = new StreamReader(_receiver);

            _transmitter.Connect(10000);
            _receiver.WaitForConnection();
        }

        #endregion

        #region Reception and Response

        /// <summary>
        /// Reads the incoming data and handles it.
        /// </summary>
        void ReceiverReader() {
            // Reads one command per line until end of stream (null) or a blank line. Each line has
            // its own try, so one bad command is logged and the loop goes on.
            try {
                for (; ; ) {
                    string line = _rxStream.ReadLine();
                    if (string.IsNullOrEmpty(line))
                        break;
                    try {
                        string[] parts = GetMethodAndParams(line);
                        switch (parts[0].ToUpperInvariant()) {
                            case "LOG":
                                Utility.DebugLog("Mirage", parts[1]);
                                break;

                            case "DIAL":
                                var dial = JsonConvert.DeserializeObject<DialParameters>(parts[1]);
                                Dial(dial);
                                break;

                            case "RFS":
                                // A code that doesn't parse stays 0, so it is not treated as an
                                // error and falls in no range.
                                int.TryParse(parts[1], out int rfsCode);
                                // An RFS line with fewer than three parts throws here and is
                                // logged by the per-line catch.
                                string rfsMesg = parts[2];
                                Rfs(rfsCode, rfsMesg);
                                break;

                            case "ANSWER":
                                // Matches the Id that ConnectionUpdate sent as CallId;
                                // FirstOrDefault gives null when no connection matches.
                                Answer(Connections.FirstOrDefault(c => c.Id == parts[1]));
                                break;

                            case "UNHOLD":
                                Unhold(Connections.FirstOrDefault(c => c.Id == parts[1]));
                                break;

                            case "HOLD":
                                Hold(Connections.FirstOrDefault(c => c.Id == parts[1]));
                                break;

                            case "HANGUP":
                                Hangup(Connections.FirstOrDefault(c => c.Id == parts[1]));
                                break;

                            default:
                                AddLogRow("Unknown command received");
                                Utility.DebugLog("Mirage", "Unknown command: " + line);
                                break;
                        }
                    } catch (Exception ex) {
                        AddLogRow("Error while parsing event: " + ex.Message);
                        LogException("receive " + line, ex);
                    }

                }
            } catch (Exception e) {
                // Reached when reading the pipe itself fails; the finally block still runs.
                LogException(e, "ReceiverReader");
            } finally {
                // fix for internal State.Running error in NamedPipeServerStream
                try {
                    // Errors are swallowed. Nulling _receiver ends UnloadCore's wait on it.
                    _receiver.Disconnect();
                    _receiver.Close();
                    _receiver.Dispose();
                    _receiver = null;
                } catch { }
            }
        }

        /// <summary>
        /// Hangup, Hold and Unhold pass the connection's UCId to TelephonyDevice and only log the
        /// result.
        /// </summary>
        void Hangup(Connection conn) {
            Utility.DebugLog("Mirage", "Hangup(\"" + conn.UCId + "\")...");
            dbResult r = TelephonyDevice.Hangup(conn.UCId);
            Utility.DebugLog("Mirage", "...returned " + r.DebugOutput());
        }

        void Hold(Connection conn) {
            Utility.DebugLog("Mirage", "Hold(\"" + conn.UCId + "\")...");
            dbResult r = TelephonyDevice.Hold(conn.UCId);
            Utility.DebugLog("Mirage", "...returned " + r.DebugOutput());
        }

        void Answer(Connection conn) {
            // If the connection's last recorded state is Onhold, an answer request is carried out
            // as Unhold.
            if (conn != null && conn.Extra.TryGetValue("MiragePrevState", out string prevState) && Enum.TryParse(prevState, out SimplifiedConnectionState prev) && prev == SimplifiedConnectionState.Onhold) {
                Unhold(conn);
                return;
            }

            Utility.DebugLog("Mirage", "Answer(\"" + conn.UCId + "\")...");
            dbResult r = TelephonyDevice.Answer(conn.UCId);
            Utility.DebugLog("Mirage", "...returned " + r.DebugOutput());
        }

        void Unhold(Connection conn) {
            Utility.DebugLog("Mirage", "Unhold(\"" + conn.UCId + "\")...");
            dbResult r = TelephonyDevice.Unhold(conn.UCId);
            Utility.DebugLog("Mirage", "...returned " + r.DebugOutput());
        }

        /// <summary>
        /// Codes not divisible by 100 are errors and are logged. For example, 100 means connected
        /// without error, 150 means connected with message as the error, 300 means disconnected,
        /// and 301 is logged as an error and also counts as disconnected.
        /// </summary>
        void Rfs(int code, string message) {
            Utility.DebugLog("Mirage", $"Return code from server: {code} (\"{message}\")");
            if (code % 100 != 0) {  // is this an error code (as opposed to a success code)?
                if (!string.IsNullOrEmpty(message))
                    AddLogRow($"{message} (error {code})");
                else
                    AddLogRow($"Error {code}");
            }
            if (100 <= code && code < 200) {  // 100-199 mean "connected"
                _connectError = code == 100 ? null : message;
                _gotConnectResult = true;
            }
            if (300 <= code && code < 400) {  // 300-399 mean "disconnected"
                _gotDisconnectResult = true;
            }
        }

        /// <summary>
        /// Places the call first, then records NewCallId under the dialled number, replacing any id
        /// still pending for that number.
        /// </summary>
        void Dial(DialParameters dial) {
            Utility.DebugLog("Mirage", "MakeCall(\"" + dial.Number + "\")...");
            dbResult r = TelephonyDevice.MakeCall(dial.Number, "");
            Utility.DebugLog("Mirage", "...returned " + r.DebugOutput());
            _octiCallIds.AddOrUpdate(dial.Number, dial.NewCallId, (k, v) => dial.NewCallId);
            Utility.DebugLog("Mirage", dial.Number + " = " + _octiCallIds[dial.Number]);
        }

        /// <summary>
        /// Splits at the first "|", so the parameter keeps any further bars, such as those inside
        /// JSON. RFS is split into at most three parts, so "RFS|150|a|b" gives "RFS", "150" and
        /// "a|b". A line with no "|" throws in Substring and is logged by the caller.
        /// </summary>
        string[] GetMethodAndParams(string line) {
            int i = line.IndexOf('|');
            string method = line.Substring(0, i);
            if("RFS".Equals(method, StringComparison.OrdinalIgnoreCase)) {
                return line.Split(new char[] { '|' }, 3);
            }
            return new string[] { method, line.Substring(i + 1) };
        }

        static Uri GetServiceUrl(string url) {
            string result = url;
            if (!result.Contains("://")) {
                result = "https://" + result;
            } else if (result.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) {
                result = "https://" + result.Substring(7);
            }
            if (!result.EndsWith("/octi", StringComparison.OrdinalIgnoreCase)) {
                if (!result.EndsWith("/"))
                    result += "/";
                result += "octi";
            }
            return new Uri(result);
        }

        #endregion

        #region Unload
        /// <summary>
        /// Both waits share one 5-second budget. Disconnect is sent and the 300-range RFS awaited,
        /// then a blank line is sent and the transmitter closed. After that it waits for the reader
        /// thread to drop the receiver, and logs a warning if the budget ran out.
        /// </summary>
        protected override void UnloadCore() {
            var timeout = DateTime.UtcNow.AddSeconds(5);

            if (_transmitter?.IsConnected == true) {
                Transmit("Disconnect|" + _participant);

                while (!_gotDisconnectResult && DateTime.UtcNow < timeout)  // wait for the GoodBye result protocol message
                    Thread.Sleep(100);

                Transmit("");  // our goodbye message to the server, then we'll close the transmitter

                _transmitter.Close();
                _transmitter.Dispose();
            }
            while (_receiver?.IsConnected == true && DateTime.UtcNow < timeout)  // wait for the server to close the receiver
                Thread.Sleep(100);

            if (DateTime.UtcNow >= timeout)
                AddLogRow("Warning: Timed out waiting to unload");
        }
        #endregion

    }

    /// <summary>
    /// The strings sent as EventInfo.Action; GetOctiActionFromState chooses among them, and
    /// ConnectionUpdate compares against Disconnected.
    /// </summary>
    internal static class Actions {
        internal const string Ringing = "ring";
        internal const string Answered = "answered";
        internal const string Disconnected = "hungup";
        internal const string Held = "onhold";
        internal const string Unheld = "resume";
    }

}
