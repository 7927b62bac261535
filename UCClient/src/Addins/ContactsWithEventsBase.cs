using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Addins.ConnectionEventHelper;

namespace UCClient
{
    /// <summary>
    /// A directory add-in that also follows the calls of the user's line: once it called
    /// InitializeConnectionEvents, each connection change the host passes in (Attach(session) or
    /// OnConnectionChanged) that passes the configured filter reaches ConnectionUpdate, with the
    /// connection's state kept across updates. TelephonyDevice carries out call control, on the
    /// session or through the host (Attach(doAction)).
    /// </summary>
    public abstract class ContactsWithEventsBase : ContactsBase
    {
        private readonly ConcurrentDictionary<string, Connection> connections = new ConcurrentDictionary<string, Connection>();
        private ConnectionProcessorConfig eventConfig;
        private dbSession session;

        protected override ContactsCapabilities Capabilities => new ContactsCapabilities { CanHandleEvents = true };

        /// <summary>The calls now known on the line.</summary>
        protected IEnumerable<Connection> Connections => connections.Values.ToArray();

        /// <summary>Call control on the user's line.</summary>
        protected TelephonyDevice TelephonyDevice { get; private set; } = new TelephonyDevice((dbSession)null);

        protected void InitializeConnectionEvents(ConnectionProcessorConfig config) => eventConfig = config;

        protected virtual void ConnectionUpdate(object sender, ConnectionUpdateEventArgs e)
        {
        }

        /// <summary>Connects the add-in to the host's session: its line for call control, its connection events.</summary>
        public void Attach(dbSession hostSession)
        {
            if (session != null)
                session.ConnectionChanged -= Session_ConnectionChanged;
            session = hostSession;
            TelephonyDevice = new TelephonyDevice(hostSession);
            if (session != null)
                session.ConnectionChanged += Session_ConnectionChanged;
        }

        /// <summary>Connects the add-in to a host that is no UC session: call control goes to doAction (as dbSession.DoAction), connection changes come through OnConnectionChanged.</summary>
        public void Attach(Func<string, dbPacket, dbResult> doAction) => TelephonyDevice = new TelephonyDevice(doAction);

        private void Session_ConnectionChanged(dbSession sender, string sEvent, dbPacket xConnection) => OnConnectionChanged(sEvent, xConnection);

        /// <summary>A connection was added (ADD), changed (UPDATE) or removed (REMOVE).</summary>
        public void OnConnectionChanged(string sEvent, dbPacket xConnection)
        {
            var config = eventConfig;
            if (config == null || xConnection == null)
                return;
            var id = xConnection.get_Value("Id", "").ToString();
            if (id.Length == 0)
                return;
            var connection = connections.GetOrAdd(id, _ => new Connection(id));
            var previous = connection.Packet?.OuterXml;
            var oldState = connection.State;
            var oldInternal = connection.Internal;
            var oldOutbound = connection.Outbound;
            connection.Update(xConnection.Clone(""));
            var removed = "REMOVE".Equals(sEvent, StringComparison.OrdinalIgnoreCase) || connection.State == SimplifiedConnectionState.Disconnected;
            if (removed)
                connections.TryRemove(id, out _);

            var reasons = EventReasons.None;
            if (previous == null || connection.State != oldState)
                reasons |= EventReasons.StatusUpdate | EventReasons.OldStateUpdate;
            if (connection.State == SimplifiedConnectionState.Onhold || oldState == SimplifiedConnectionState.Onhold)
                reasons |= connection.State != oldState ? EventReasons.OnholdStatusUpdate : EventReasons.None;
            if (previous == null || connection.Internal != oldInternal || connection.Outbound != oldOutbound)
                reasons |= EventReasons.CallTypeUpdate;
            if ((reasons & config.Reasons) == 0 || !config.Accepts(connection))
                return;
            try
            {
                ConnectionUpdate(this, new ConnectionUpdateEventArgs(connection, reasons));
            }
            catch (Exception ex)
            {
                LogException("ConnectionUpdate", ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && session != null)
                session.ConnectionChanged -= Session_ConnectionChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>Call control on the line of the host's session, or through the host's own action handler.</summary>
    public class TelephonyDevice
    {
        private readonly Func<string, dbPacket, dbResult> doAction;

        public TelephonyDevice(dbSession session) => doAction = session == null ? null : (Func<string, dbPacket, dbResult>)session.DoAction;

        public TelephonyDevice(Func<string, dbPacket, dbResult> doAction) => this.doAction = doAction;

        public dbResult MakeCall(string destination, string callerId) => Do("MAKECALL", "Destination", destination);

        public dbResult Answer(string ucId) => Do("ANSWER", "Id", ucId);

        public dbResult Hold(string ucId) => Do("HOLD", "Id", ucId);

        public dbResult Unhold(string ucId) => Do("UNHOLD", "Id", ucId);

        public dbResult Hangup(string ucId) => Do("HANGUP", "Id", ucId);

        private dbResult Do(string action, string key, string value)
        {
            if (doAction == null)
                return new dbResult("FAILURE", "WRONGSTATE", "No telephony device");
            var values = new dbValues();
            values.set_Value(key, null, value ?? "");
            return doAction(action, values);
        }
    }
}

namespace Addins.ConnectionEventHelper
{
    using UCClient;

    /// <summary>Why a connection update is passed on.</summary>
    [Flags]
    public enum EventReasons
    {
        None = 0,
        CallTypeUpdate = 1,
        StatusUpdate = 2,
        OnholdStatusUpdate = 4,
        OldStateUpdate = 8,
    }

    public enum SimplifiedConnectionState
    {
        Unknown,
        Ringing,
        Dialing,
        Talking,
        Onhold,
        Disconnected,
    }

    /// <summary>
    /// Which connections an add-in follows: the line ("" = the user's own), caller and called
    /// patterns ("*" = any, else the exact number or a prefix ending in "*"), whether internal
    /// calls count, and the kinds of change it wants.
    /// </summary>
    public class ConnectionProcessorConfig
    {
        public ConnectionProcessorConfig(string line, string callerFilter, string calledFilter, bool includeInternal, EventReasons reasons)
        {
            Line = line ?? "";
            CallerFilter = callerFilter ?? "*";
            CalledFilter = calledFilter ?? "*";
            IncludeInternal = includeInternal;
            Reasons = reasons;
        }

        public string Line { get; }

        public string CallerFilter { get; }

        public string CalledFilter { get; }

        public bool IncludeInternal { get; }

        public EventReasons Reasons { get; }

        internal bool Accepts(Connection c)
            => (IncludeInternal || !c.Internal)
               && (Line.Length == 0 || Line == c.Packet.get_Value("Line", "").ToString())
               && Matches(CallerFilter, c.Caller) && Matches(CalledFilter, c.Called);

        private static bool Matches(string pattern, string number)
            => pattern == "*" || (pattern.EndsWith("*") ? (number ?? "").StartsWith(pattern.TrimEnd('*')) : pattern == number);
    }

    /// <summary>One call on the line as the add-in sees it; Extra keeps the add-in's own notes across updates.</summary>
    public class Connection
    {
        internal Connection(string id)
        {
            Id = id;
        }

        public string Id { get; }

        /// <summary>The UC Server's id of the connection, used for call control.</summary>
        public string UCId => Packet?.get_Value("UCId", Id).ToString() ?? Id;

        public string Caller => Packet?.get_Value("CallerTel", "").ToString() ?? "";

        public string Called => Packet?.get_Value("CalledTel", "").ToString() ?? "";

        public bool Outbound => Packet?.get_Value("Direction", "").ToString().StartsWith("O", StringComparison.OrdinalIgnoreCase) == true;

        public bool Internal => dbSessionIsOn(Packet?.get_Value("Internal", "0").ToString());

        public SimplifiedConnectionState State { get; private set; }

        public dbPacket Packet { get; private set; }

        public IDictionary<string, string> Extra { get; } = new ConcurrentDictionary<string, string>();

        internal void Update(dbPacket packet)
        {
            Packet = packet;
            State = Simplify(packet.get_Value("State", "").ToString());
        }

        /// <summary>The UC Server's connection states, folded into the few an add-in needs.</summary>
        internal static SimplifiedConnectionState Simplify(string state)
        {
            switch ((state ?? "").ToUpperInvariant())
            {
                case "RINGING":
                case "OFFERED":
                case "ALERTING":
                    return SimplifiedConnectionState.Ringing;
                case "DIALING":
                case "INITIATED":
                case "ORIGINATED":
                    return SimplifiedConnectionState.Dialing;
                case "CONNECTED":
                case "TALKING":
                case "ESTABLISHED":
                    return SimplifiedConnectionState.Talking;
                case "HELD":
                case "ONHOLD":
                case "HOLD":
                    return SimplifiedConnectionState.Onhold;
                case "DISCONNECTED":
                case "IDLE":
                case "CLEARED":
                    return SimplifiedConnectionState.Disconnected;
            }
            return SimplifiedConnectionState.Unknown;
        }

        private static bool dbSessionIsOn(string s) => s == "1" || "TRUE".Equals(s, StringComparison.OrdinalIgnoreCase) || "YES".Equals(s, StringComparison.OrdinalIgnoreCase);

        public override string ToString() => $"{Id} {State} {(Outbound ? "out" : "in")} {Caller} -> {Called}";
    }

    public class ConnectionUpdateEventArgs : EventArgs
    {
        public ConnectionUpdateEventArgs(Connection newValues, EventReasons reasons)
        {
            NewValues = newValues;
            Reasons = reasons;
        }

        public Connection NewValues { get; }

        public EventReasons Reasons { get; }

        public override string ToString() => $"{Reasons}: {NewValues}";
    }
}
