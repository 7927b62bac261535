using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace UCClient
{
    /// <summary>
    /// The legacy client's session with the UC Server: one TCP connection carrying XML "Packet"
    /// documents back to back (UTF-8, no framing). Each request has a RequestId that the answer
    /// repeats; packets without a pending RequestId are monitor events. After Login the session
    /// watches the user's line (its device) and the calls on it, keeps both, and raises
    /// LineStateChanged and ConnectionChanged from the reading thread.
    /// </summary>
    public class dbSession : IDisposable
    {
        public const int DefaultPort = 21050;
        public const int WaitTimeout = 15000;
        private const string PasswordHash = "UnifiedCommunications";
        private const string LineMonitorId = "Line";
        private const string CallsMonitorId = "Calls";

        public delegate void LineStateChangedEventHandler(dbSession sender, dbPacket xLine);
        public delegate void ConnectionChangedEventHandler(dbSession sender, string sEvent, dbPacket xConnection);

        /// <summary>The line's state or other values (DndState, ForwardState, MessageState) changed.</summary>
        public event LineStateChangedEventHandler LineStateChanged;

        /// <summary>A call on the line was added (ADD, INITIAL), changed (UPDATE) or ended (REMOVE).</summary>
        public event ConnectionChangedEventHandler ConnectionChanged;

        public event EventHandler Disconnected;

        private readonly object m_Sync = new object();
        private readonly Dictionary<string, PendingRequest> m_Pending = new Dictionary<string, PendingRequest>();
        private readonly Dictionary<string, dbPacket> m_Connections = new Dictionary<string, dbPacket>();
        private TcpClient m_Client;
        private Stream m_Stream;
        private Thread m_Reader;

        public string Application { get; set; } = "UCClient";

        public string SessionId { get; private set; } = "";

        /// <summary>The logged-in user's record (Id, Name, CurrentTel, ...).</summary>
        public dbUser User { get; private set; }

        /// <summary>The user's line: the device record, kept up to date from its events.</summary>
        public dbPacket Line { get; private set; }

        /// <summary>
        /// False during Login until User is set, even with the socket open.
        /// </summary>
        public bool Connected => m_Client?.Connected == true && User != null;

        /// <summary>ONHOOK, OFFHOOK, RINGING, HELD, or MISSING while there is no session.</summary>
        public string LineState => Line == null ? "MISSING" : Line.get_Value("State", "MISSING").ToString();

        /// <summary>The calls on the line, oldest first.</summary>
        public dbPacket[] Connections
        {
            get
            {
                // The reading thread changes the calls, so a copy is taken under the lock.
                lock (m_Sync)
                    return m_Connections.Values.ToArray();
            }
        }

        #region Login

        /// <summary>Connects to "host[:port]", logs in and starts watching the user's line.</summary>
        public dbResult Login(string sServer, string sUser, string sPassword)
        {
            // A second Login first closes the old connection and wakes its waiting requests.
            Logout();
            var parts = sServer.Split(':');
            try
            {
                m_Client = new TcpClient();
                // Only the part after the first colon is the port, parsed with int.Parse, which
                // throws on a non-numeric port instead of returning a dbResult.
                m_Client.Connect(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : DefaultPort);
                m_Stream = m_Client.GetStream();
            }
            catch (SocketException ex)
            {
                Logout();
                return new dbResult("FAILURE", "UNDERLYING", ex.Message);
            }
            // The reader must run before the first Execute, since answers arrive only through
            // ReadLoop.
            m_Reader = new Thread(ReadLoop) { IsBackground = true, Name = "UCClient session" };
            m_Reader.Start();

            var rq = new dbPacket();
            rq.set_Value("Command", null, "Login");
            rq.set_Value("UTC", null, "1");
            rq.set_Value("Application", null, Application);
            rq.set_Value("User", null, sUser.ToUpper());
            // The hash uses the lower-case user and the wire the upper-case one, so typed case
            // does not matter: "Ab" is sent as "AB" and hashed as "ab:UnifiedCommunications:" plus
            // the password.
            rq.set_Value("Password", null, EncodeHash(sUser.ToLower() + ":" + PasswordHash + ":" + sPassword));
            rq.set_Value("Transport", null, "UCClient 4.0");
            var result = Execute(rq);
            if (!result.Success)
            {
                Logout();
                return result;
            }
            SessionId = result.get_Value("SessionId", "").ToString();

            var user = dbGet("USER", new dbFilter("Id", result.get_Value("UserId", "").ToString()), null);
            // Login never succeeds without User: a failed lookup and an empty result both end the
            // session.
            if (!user.Success || !user.HasSubPacket("Entities\\Entity"))
            {
                Logout();
                return user.Success ? new dbResult("FAILURE", "NODATA", "User not found") : user;
            }
            User = new dbUser(user.get_SubPacket("Entities\\Entity").Clone(""));

            var line = new dbPacket();
            line.set_Value("Entity", null, "Device");
            line.set_Value("Command", null, "Monitor");
            line.set_Value("MonitorId", null, LineMonitorId);
            line.set_Value("Filter\\ShortName", null, User.CurrentTel);
            line.set_Value("Fields\\All", null, "");
            line.set_Value("SendValues", null, "1");
            var lineResult = Execute(line);
            // If the device is not found, Login still succeeds with Line null, so LineState is
            // MISSING, DoAction answers WRONGSTATE and line events are dropped.
            if (lineResult.Success && lineResult.HasSubPacket("Entities\\Entity"))
            {
                Line = lineResult.get_SubPacket("Entities\\Entity").Clone("Line");
                // This first notice is raised on the calling thread, not the reading thread.
                LineStateChanged?.Invoke(this, Line);
            }

            var calls = new dbPacket();
            calls.set_Value("Entity", null, "Connection");
            calls.set_Value("Command", null, "Monitor");
            calls.set_Value("MonitorId", null, CallsMonitorId);
            calls.set_Value("Filter\\Device.ShortName", null, User.CurrentTel);
            calls.set_Value("Fields\\All", null, "");
            // Existing calls arrive afterwards as INITIAL events; the answer to this monitor is
            // not checked.
            calls.set_Value("InitialValues", null, "1");
            Execute(calls);
            // The login answer is returned, not those of the monitors.
            return result;
        }

        public void Logout()
        {
            // The fields are cleared before Close, so the reading thread, ending on the closed
            // stream, finds m_Stream changed and stays quiet.
            var client = m_Client;
            m_Client = null;
            m_Stream = null;
            client?.Close();
            User = null;
            Line = null;
            lock (m_Sync)
            {
                m_Connections.Clear();
                // Waiting Execute calls wake at once and, with no Answer, return "No answer from
                // the server".
                foreach (var p in m_Pending.Values)
                    p.Done.Set();
                m_Pending.Clear();
            }
        }

        public void Dispose() => Logout();

        /// <summary>MD5 of the UTF-16LE text plus a zero byte, in upper-case hex.</summary>
        private static string EncodeHash(string sText)
        {
            var bytes = Encoding.Unicode.GetBytes(sText);
            // Resize appends one zero byte: "ab" is 4 UTF-16LE bytes, so 5 are hashed, giving 32
            // hex characters.
            Array.Resize(ref bytes, bytes.Length + 1);
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(bytes).Select(b => b.ToString("X2")));
        }

        #endregion

        #region Tables

        /// <summary>Reads rows of a table: Entities\Entity per row, with the given fields (all when null), a page of iMaxRows when given.</summary>
        public dbResult dbGet(string sTable, dbFilter xFilter, dbPacket xFields, int iMaxRows = 0, int iPageNo = 0)
        {
            var rq = TableRequest(sTable, "Get", xFilter);
            if (iMaxRows > 0)
            {
                rq.set_Value("MaxRows", null, iMaxRows);
                // Paging only with iMaxRows > 0; a page number of 0 or less asks for page 1.
                rq.set_Value("PageNo", null, Math.Max(1, iPageNo));
            }
            if (xFields != null)
                rq.Append(xFields.Clone("Fields"));
            else
                rq.set_Value("Fields\\All", null, "");
            return Execute(rq);
        }

        /// <summary>Writes the values to the rows of the table the filter picks.</summary>
        public dbResult dbSet(string sTable, dbFilter xFilter, dbValues xValues)
        {
            var rq = TableRequest(sTable, "Set", xFilter);
            rq.Append(xValues.Clone("Values"));
            return Execute(rq);
        }

        /// <summary>Sends a file to the server; the answer's Filename names it there.</summary>
        public dbResult UploadFile(string sFile, bool bPublic)
        {
            if (!File.Exists(sFile))
                return new dbResult("FAILURE", "MISSINGPARAMETER", "File not found: " + sFile);
            var rq = new dbPacket();
            rq.set_Value("Entity", null, "Session");
            rq.set_Value("Command", null, "Upload");
            rq.set_Value("Filename", null, Path.GetFileName(sFile));
            rq.set_Value("Public", null, bPublic ? "1" : "0");
            // The whole file goes into one packet as Base64, a third larger: 3 MB becomes 4 MB of
            // text.
            rq.set_Value("Data", null, Convert.ToBase64String(File.ReadAllBytes(sFile)));
            return Execute(rq);
        }

        private static dbPacket TableRequest(string sTable, string sCommand, dbFilter xFilter)
        {
            var rq = new dbPacket();
            rq.set_Value("Entity", null, sTable);
            rq.set_Value("Command", null, sCommand);
            if (xFilter != null)
                rq.Append(xFilter.Clone("Filter"));
            return rq;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Carries out a user action on the line or one of its calls. Values: Destination (MAKECALL,
        /// PICKUP, DEFLECT, FORWARD), Id of the connection (ANSWER, HANGUP, HOLD, UNHOLD, DEFLECT,
        /// SENDDTMF with Dtmf), State "1"/"0" for DND and FORWARD (toggled when absent).
        /// </summary>
        public dbResult DoAction(string sAction, dbPacket xValues)
        {
            xValues = xValues ?? new dbPacket();
            // Missing values read as "", hence the Length checks.
            string V(string name) => xValues.get_Value(name, "").ToString();
            if (Line == null)
                return new dbResult("FAILURE", "WRONGSTATE", "Not logged in");
            // Upper-cased, so "makecall" works too; the upper-cased name is sent as Command.
            var action = sAction.ToUpperInvariant();
            switch (action)
            {
                case "MAKECALL":
                case "PICKUP":
                    if (V("Destination").Length == 0)
                        return new dbResult("FAILURE", "NODESTINATION", "No number to call");
                    return Command("DEVICE", Line.get_Value("Id", "").ToString(), action, "Destination", V("Destination"));
                case "ANSWER":
                case "HANGUP":
                case "HOLD":
                case "UNHOLD":
                    // The Id is not checked; an empty one is sent as it stands.
                    return Command("CONNECTION", V("Id"), action, null, null);
                case "DEFLECT":
                    return Command("CONNECTION", V("Id"), action, "Destination", V("Destination"));
                case "SENDDTMF":
                    return Command("CONNECTION", V("Id"), action, "Dtmf", V("Dtmf"));
                case "DND":
                case "FORWARD":
                    var field = action == "DND" ? "DndState" : "ForwardState";
                    // An explicit State wins; otherwise the current value is flipped, a missing
                    // one counting as "0", so the first toggle sends "1".
                    var on = V("State").Length > 0 ? V("State") : (IsOn(Line.get_Value(field, "0").ToString()) ? "0" : "1");
                    var values = new dbValues();
                    values.set_Value(field, null, on);
                    if (action == "FORWARD" && V("Destination").Length > 0)
                        values.set_Value("ForwardDestination", null, V("Destination"));
                    // Written to the device record; Line changes only when the line monitor
                    // reports it.
                    return dbSet("DEVICE", new dbFilter("Id", Line.get_Value("Id", "").ToString()), values);
            }
            return new dbResult("FAILURE", "WRONGTYPE", "Unknown action " + sAction);
        }

        private dbResult Command(string sEntity, string sId, string sCommand, string sName, string sValue)
        {
            var rq = new dbPacket();
            rq.set_Value("Entity", null, sEntity);
            rq.set_Value("Command", null, sCommand);
            rq.set_Value("Id", null, sId);
            if (sName != null)
                rq.set_Value(sName, null, sValue);
            return Execute(rq);
        }

        /// <summary>
        /// "1" must match exactly, TRUE and ON in any case; anything else, "" included, is off.
        /// </summary>
        internal static bool IsOn(string s) => s == "1" || s.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || s.Equals("ON", StringComparison.OrdinalIgnoreCase);

        #endregion

        #region Transport

        private class PendingRequest
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public XmlElement Answer;
        }

        /// <summary>Sends the request and waits for its answer (FAILURE UNDERLYING on timeout or a lost connection).</summary>
        public dbResult Execute(dbPacket xRequest)
        {
            var stream = m_Stream;
            if (stream == null)
                return new dbResult("FAILURE", "UNDERLYING", "Not connected");
            // The id is written into the caller's packet, so reusing a request replaces it.
            var id = Guid.NewGuid().ToString("N");
            xRequest.set_Value("RequestId", null, id);
            var pending = new PendingRequest();
            // The request is registered before it is written, so an answer that arrives at once
            // still finds it.
            lock (m_Sync)
                m_Pending[id] = pending;
            try
            {
                var bytes = Encoding.UTF8.GetBytes(xRequest.OuterXml);
                // There is no framing, so writes from two threads must not interleave their bytes.
                lock (stream)
                    stream.Write(bytes, 0, bytes.Length);
                // WaitTimeout is in milliseconds: 15000 is 15 s. Answer stays null when Logout
                // woke the wait.
                if (!pending.Done.WaitOne(WaitTimeout) || pending.Answer == null)
                    return new dbResult("FAILURE", "UNDERLYING", "No answer from the server");
                return new dbResult(pending.Answer);
            }
            catch (IOException ex)
            {
                return new dbResult("FAILURE", "UNDERLYING", ex.Message);
            }
            finally
            {
                // The entry is removed on every path; a late answer then finds no pending request
                // and takes the event path.
                lock (m_Sync)
                    m_Pending.Remove(id);
            }
        }

        private void ReadLoop()
        {
            // The stream is captured once, so the check after the loop can tell whether a Logout
            // or a new Login has replaced it.
            var stream = m_Stream;
            // The decoder keeps state between reads, so a UTF-8 character split across two reads
            // still decodes whole.
            var decoder = Encoding.UTF8.GetDecoder();
            var buffer = new byte[4096];
            var text = new StringBuilder();
            try
            {
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    var chars = new char[decoder.GetCharCount(buffer, 0, n)];
                    decoder.GetChars(buffer, 0, n, chars, 0);
                    text.Append(chars);
                    int end;
                    // Several packets in one read are handled in order; an incomplete tail stays
                    // in text until more bytes arrive.
                    while ((end = PacketEnd(text.ToString())) > 0)
                    {
                        var xml = text.ToString(0, end);
                        text.Remove(0, end);
                        // Answers and event handlers all run here on the one reading thread. A
                        // handler that calls Execute waits the full WaitTimeout and fails, because
                        // no other thread can read its answer.
                        OnPacket(XmlHelper.StringToElement(xml));
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException)
            {
            }
            // Only when the stream is still the session's own: after Logout or a new Login
            // m_Stream differs, so Logout does not run twice and Disconnected is raised only for a
            // connection the server closed or lost.
            if (m_Stream == stream)
            {
                Logout();
                Disconnected?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnPacket(XmlElement xPacket)
        {
            var packet = new dbPacket(xPacket);
            var requestId = packet.get_Value("RequestId", "").ToString();
            // An answer to a pending request is never also treated as an event.
            lock (m_Sync)
                if (m_Pending.TryGetValue(requestId, out var pending))
                {
                    pending.Answer = xPacket;
                    pending.Done.Set();
                    return;
                }
            var ev = packet.get_Value("Event", "").ToString().ToUpperInvariant();
            switch (packet.get_Value("MonitorId", "").ToString())
            {
                case LineMonitorId:
                    // A local copy, as Logout may clear Line meanwhile.
                    var line = Line;
                    if (line == null)
                        return;
                    // Each value overwrites the kept one of the same name; values not in the event
                    // keep their old value.
                    foreach (var v in packet.get_SubPacket("Values", false).SubPackets)
                        line.set_Value(v.Name, null, v.InnerText);
                    // Handlers get the session's own Line object, not a copy.
                    LineStateChanged?.Invoke(this, line);
                    break;
                case CallsMonitorId:
                    var id = packet.get_Value("Id", "").ToString();
                    dbPacket conn;
                    lock (m_Sync)
                    {
                        if (!m_Connections.TryGetValue(id, out conn))
                        {
                            // A REMOVE for an unknown call is dropped; any other event creates a
                            // record holding only its Id.
                            if (ev == "REMOVE")
                                return;
                            conn = new dbPacket("Connection");
                            conn.set_Value("Id", null, id);
                            m_Connections[id] = conn;
                        }
                        var values = packet.get_SubPacket("Values", false);
                        if (values.Valid())
                            foreach (var v in values.SubPackets)
                                conn.set_Value(v.Name, null, v);
                        // A removed call leaves the list but is still raised once, with State
                        // DISCONNECTED.
                        if (ev == "REMOVE")
                        {
                            m_Connections.Remove(id);
                            conn.set_Value("State", null, "DISCONNECTED");
                        }
                    }
                    // Raised after the lock is released, so other threads reading Connections are
                    // not held up by handlers.
                    ConnectionChanged?.Invoke(this, ev, conn);
                    break;
            }
        }

        /// <summary>The length of the first complete element in the text, or 0.</summary>
        private static int PacketEnd(string s)
        {
            int depth = 0, i = 0;
            while ((i = s.IndexOf('<', i)) >= 0)
            {
                var close = s.IndexOf('>', i);
                // An unfinished tag means more bytes are needed.
                if (close < 0)
                    return 0;
                // close > i here, so s[i + 1] exists. Declarations and comments do not change the
                // depth, so a prolog is counted into the length returned.
                if (s[i + 1] == '?' || s[i + 1] == '!')
                {
                    i = close + 1;
                    continue;
                }
                // Start tag +1, end tag -1, self-closing 0. "<Packet><A/></Packet><Pa" gives 21,
                // the length of the first packet; "<Packet/>" gives 9.
                depth += s[i + 1] == '/' ? -1 : s[close - 1] == '/' ? 0 : 1;
                i = close + 1;
                if (depth == 0)
                    return i;
            }
            return 0;
        }

        #endregion
    }

    /// <summary>A user record of the session.</summary>
    public class dbUser : dbPacket
    {
        public dbUser(dbPacket xUser) : base(xUser.Element)
        {
        }

        public string Id => get_Value("Id", "").ToString();

        public string Name => get_Value("Name", "").ToString();

        /// <summary>The short name of the user's current device (the line).</summary>
        public string CurrentTel => get_Value("CurrentTel", "").ToString();
    }
}
