// Stand-in for the UcServer PBX/CTI server that Device.UcServer (026) talks to: TCP, UTF-8 XML
// <Packet> documents without framing, each request answered with its RequestId and a Result, and
// monitor events pushed for devices, calls and peers. Users, devices and policies come from
// UcServerData (or the file named by UCSERVER_DATA); calls are placed, answered, held, transferred
// and ended on that state, and ended calls are written to the call history.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace StubServers.UcServer
{
    public partial class UcServerStub : IStubServer
    {
        public const int DefaultPort = 21050;

        private readonly object _sync = new object();
        private readonly XElement _data;
        private readonly List<Session> _sessions = new List<Session>();
        private readonly List<Conn> _conns = new List<Conn>();
        private readonly List<XElement> _history = new List<XElement>();
        private TcpListener _listener;
        private int _nextId;

        public UcServerStub() : this(Environment.GetEnvironmentVariable("UCSERVER_DATA"))
        {
        }

        public UcServerStub(string dataFile)
        {
            _data = string.IsNullOrEmpty(dataFile) ? XElement.Parse(UcServerData.Default) : XElement.Load(dataFile);
            ExternalAnswerDelayMs = (int?)_data.Attribute("ExternalAnswerDelayMs") ?? 1500;
        }

        public string Name => "UcServer";

        /// <summary>How long an outside number rings before it answers (negative: never).</summary>
        public int ExternalAnswerDelayMs { get; set; }

        /// <summary>The digits sent on each connection, for checks.</summary>
        public Dictionary<string, string> SentDigits { get; } = new Dictionary<string, string>();

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Task.Run(AcceptLoop);
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Dispose()
        {
            _listener?.Stop();
            lock (_sync)
                foreach (var s in _sessions.ToList())
                    s.Client.Close();
        }

        #region Controls (the other parties of calls)

        /// <summary>An outside number calls the extension; returns the id of the extension's ringing connection.</summary>
        public string OfferCall(string fromTel, string toShortName, string fromName = null)
        {
            lock (_sync)
            {
                var caller = new Conn(NewId(), null, fromTel, fromName ?? "", "O") { State = "RINGBACK" };
                var called = NewDeviceConn(Device(toShortName), "I");
                called.State = "RINGING";
                Pair(caller, called);
                Changed(caller, "ADD");
                Changed(called, "ADD");
                return called.Id;
            }
        }

        /// <summary>The extension's user lifts the handset: its ringing connection is answered.</summary>
        public void AnswerAt(string shortName)
        {
            lock (_sync)
            {
                var c = _conns.FirstOrDefault(x => x.Device?.Attr("ShortName") == shortName && x.State == "RINGING");
                if (c != null)
                    Answer(c);
            }
        }

        /// <summary>The extension's user hangs up all its calls.</summary>
        public void HangupAt(string shortName)
        {
            lock (_sync)
                foreach (var c in _conns.Where(x => x.Device?.Attr("ShortName") == shortName).ToList())
                    Hangup(c);
        }

        #endregion

        #region Network

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                var s = new Session(client);
                lock (_sync)
                    _sessions.Add(s);
                _ = Task.Run(() => ReadLoop(s));
            }
        }

        private async Task ReadLoop(Session s)
        {
            var decoder = Encoding.UTF8.GetDecoder();
            var buffer = new byte[4096];
            var text = new StringBuilder();
            try
            {
                var stream = s.Client.GetStream();
                int n;
                while ((n = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                {
                    var chars = new char[decoder.GetCharCount(buffer, 0, n)];
                    decoder.GetChars(buffer, 0, n, chars, 0);
                    text.Append(chars);
                    int end;
                    while ((end = PacketEnd(text.ToString())) > 0)
                    {
                        var xml = text.ToString(0, end);
                        text.Remove(0, end);
                        var request = XElement.Parse(xml);
                        XElement reply;
                        lock (_sync)
                            reply = Handle(s, request);
                        reply.SetElementValue("RequestId", (string)request.Element("RequestId"));
                        s.Send(reply);
                    }
                }
            }
            catch (Exception)
            {
                // the client went away
            }
            finally
            {
                lock (_sync)
                    _sessions.Remove(s);
                s.Client.Close();
            }
        }

        /// <summary>The length of the first complete element in the text, or 0.</summary>
        private static int PacketEnd(string s)
        {
            int depth = 0, i = 0;
            while ((i = s.IndexOf('<', i)) >= 0)
            {
                var close = s.IndexOf('>', i);
                if (close < 0)
                    return 0;
                if (s[i + 1] == '?' || s[i + 1] == '!')
                {
                    i = close + 1;
                    continue;
                }
                depth += s[i + 1] == '/' ? -1 : s[close - 1] == '/' ? 0 : 1;
                i = close + 1;
                if (depth == 0)
                    return i;
            }
            return 0;
        }

        private class Session
        {
            public Session(TcpClient client)
            {
                Client = client;
            }

            public TcpClient Client { get; }
            public XElement User { get; set; }

            /// <summary>Monitor id to (entity, key): key is a device short name for calls and devices, an id for peers.</summary>
            public Dictionary<string, (string Entity, string Key)> Monitors { get; } = new Dictionary<string, (string, string)>();

            public void Send(XElement packet)
            {
                var bytes = Encoding.UTF8.GetBytes(packet.ToString(SaveOptions.DisableFormatting));
                try
                {
                    lock (this)
                        Client.GetStream().Write(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                    // closed; the read loop ends the session
                }
            }
        }

        #endregion

        #region Requests

        private XElement Handle(Session s, XElement rq)
        {
            string V(string path) => Value(rq, path);
            var command = V("Command").ToUpperInvariant();
            var entity = V("Entity").ToUpperInvariant();
            if (command == "LOGIN")
                return Login(s, V("User"), V("Password"));
            if (command == "PING")
                return Ok();
            if (s.User == null)
                return Fail("NotLoggedIn");
            if (Legacy(command, entity, rq) is XElement legacy)
                return legacy;
            switch (command)
            {
                case "REQUESTRESOURCE":
                    // The stand-in of the licence service: it grants no licence.
                    return Fail("NoLicence");
                case "GET":
                    return Get(entity, rq);
                case "MONITOR":
                    return Monitor(s, entity, rq);
                case "MONITOREND":
                    s.Monitors.Remove(V("MonitorId"));
                    return Ok();
                case "DOWNLOAD":
                    return Ok(new XElement("Data", Convert.ToBase64String(Encoding.UTF8.GetBytes("photo:" + V("Filename")))));
            }
            return entity == "DEVICE" ? DeviceCommand(command, rq) : ConnectionCommand(command, rq);
        }

        private XElement Login(Session s, string user, string passwordHash)
        {
            var u = _data.Elements("User").FirstOrDefault(x =>
                x.Attr("Username").ToUpperInvariant() == user && Hash($"{x.Attr("Username").ToLowerInvariant()}:UnifiedCommunications:{x.Attr("Password")}") == passwordHash);
            if (u == null)
                return Fail("InvalidUser");
            s.User = u;
            foreach (var peer in _sessions.SelectMany(x => x.Monitors.Where(m => m.Value.Key == u.Attr("Id")).Select(m => (x, m.Key))).ToList())
                PushPeer(peer.Item1, peer.Item2, u.Attr("Id"));
            return Ok(new XElement("SessionId", Guid.NewGuid().ToString("N")), new XElement("UserId", u.Attr("Id")), new XElement("PolicyId", u.Attr("PolicyId")));
        }

        /// <summary>MD5 of the UTF-16LE text plus one zero byte, in upper-case hex (the client's rule).</summary>
        private static string Hash(string text)
        {
            var bytes = Encoding.Unicode.GetBytes(text);
            Array.Resize(ref bytes, bytes.Length + 1);
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(bytes).Select(b => b.ToString("X2")));
        }

        private XElement Get(string entity, XElement rq)
        {
            string F(string name) => Value(rq, "Filter\\" + name);
            IEnumerable<XElement> rows;
            switch (entity)
            {
                case "USER":
                    rows = _data.Elements("User").Where(u => rq.Element("Filter")?.Element("All") != null || u.Attr("Id") == F("Id")).Select(UserEntity);
                    break;
                case "USERPROFILE":
                    rows = _data.Elements("User").Where(u => u.Attr("Id") == F("UserId")).Select(UserEntity);
                    break;
                case "POLICY":
                    rows = _data.Elements("Policy").Where(p => p.Attr("Id") == F("Id")).Select(Entity);
                    break;
                case "EQUIPMENT":
                    rows = _data.Elements("Equipment").Where(e => e.Attr("Id") == F("Id")).Select(e =>
                        new XElement("Entity", new XElement("Id", e.Attr("Id")), new XElement("LocationCountry", e.Attr("LocationCountry")),
                            new XElement("LocationArea", new XElement("LocalArea", e.Attr("LocalArea")))));
                    break;
                case "DEVICE":
                    rows = _data.Elements("Device").Where(d => F("ClassType") == "DE" || d.Attr("Id") == F("Id") || d.Attr("ShortName") == F("ShortName")).Select(DeviceEntity);
                    break;
                case "CONNECTIONHISTORY":
                    var device = _data.Elements("Device").FirstOrDefault(d => d.Attr("Id") == F("DeviceId"));
                    var rowsWanted = int.TryParse(Value(rq, "MaxRows"), out var max) ? max : 50;
                    var page = int.TryParse(Value(rq, "PageNo"), out var pg) ? Math.Max(1, pg) : 1;
                    rows = _history.Where(h => h.Attr("DeviceId") == device?.Attr("Id")).Reverse().Skip((page - 1) * rowsWanted).Take(rowsWanted)
                        .Select(h => new XElement("Entity", h.Elements()));
                    break;
                default:
                    return Fail("UnknownEntity");
            }
            return Ok(new XElement("Entities", rows));
        }

        private XElement Monitor(Session s, string entity, XElement rq)
        {
            var monitorId = Value(rq, "MonitorId");
            switch (entity)
            {
                case "DEVICE" when Value(rq, "Filter\\ShortName").Length > 0:
                    var device = Device(Value(rq, "Filter\\ShortName"));
                    if (device == null)
                        return Fail("UnknownDevice");
                    s.Monitors[monitorId] = ("DEVICE", device.Attr("ShortName"));
                    return Ok(new XElement("Entities", DeviceEntity(device)));
                case "CONNECTION":
                    var shortName = Value(rq, "Filter\\Device.ShortName");
                    s.Monitors[monitorId] = ("CONNECTION", shortName);
                    if (Value(rq, "InitialValues") == "1")
                        foreach (var c in _conns.Where(c => c.Device?.Attr("ShortName") == shortName))
                            Task.Run(() => s.Send(Event(monitorId, "INITIAL", c.Id, ConnValues(c))));
                    return Ok();
                default:
                    var id = Value(rq, "Filter\\Id");
                    s.Monitors[monitorId] = ("PEER", id);
                    if (Value(rq, "InitialValues") == "1")
                        Task.Run(() => { lock (_sync) PushPeer(s, monitorId, id); });
                    return Ok();
            }
        }

        private XElement DeviceCommand(string command, XElement rq)
        {
            var device = _data.Elements("Device").FirstOrDefault(d => d.Attr("Id") == Value(rq, "Id"));
            if (device == null)
                return Fail("UnknownDevice");
            var destination = Value(rq, "Destination");
            switch (command)
            {
                case "MAKECALL":
                    if (destination.Length == 0)
                        return Fail("NoDestination");
                    var id = Value(rq, "NewConnectionId");
                    var caller = new Conn(id.Length > 0 ? id : NewId(), device, device.Attr("ShortName"), DeviceOwnerName(device), "O") { State = "DIALING" };
                    _conns.Add(caller);
                    Changed(caller, "ADD");
                    Connect(caller, destination);
                    return Ok(new XElement("ConnectionId", caller.Id));
                case "PICKUP":
                    var ringing = _conns.FirstOrDefault(c => c.Device?.Attr("ShortName") == destination && c.State == "RINGING");
                    if (ringing == null)
                        return Fail("NothingToPickup");
                    var picked = NewDeviceConn(device, "I");
                    Replace(ringing, picked);
                    Answer(picked);
                    return Ok();
                case "FEATURE":
                    return Ok();
            }
            return Fail("UnknownCommand");
        }

        private XElement ConnectionCommand(string command, XElement rq)
        {
            var c = _conns.FirstOrDefault(x => x.Id == Value(rq, "Id"));
            if (c == null)
                return Fail("UnknownConnection");
            switch (command)
            {
                case "ANSWER":
                    if (c.State != "RINGING")
                        return Fail("NotRinging");
                    Answer(c);
                    return Ok();
                case "HANGUP":
                    Hangup(c);
                    return Ok();
                case "HOLD":
                case "UNHOLD":
                    if (c.Other == null || (c.State != "CONNECTED" && c.State != "HELD"))
                        return Fail("NotConnected");
                    c.State = command == "HOLD" ? "HELD" : "CONNECTED";
                    Changed(c, "UPDATE");
                    return Ok();
                case "DEFLECT":
                    if (c.State != "RINGING")
                        return Fail("NotRinging");
                    var caller = c.Other;
                    Remove(c);
                    caller.Other = null;
                    Connect(caller, Value(rq, "Destination"));
                    return Ok();
                case "SENDDTMF":
                    SentDigits[c.Id] = (SentDigits.TryGetValue(c.Id, out var d) ? d : "") + Value(rq, "Dtmf");
                    return Ok();
                case "TRANSFERCOMPLETE":
                case "CONFERENCECOMPLETE":
                    var consult = _conns.FirstOrDefault(x => x.Id == Value(rq, "ConsultId"));
                    if (consult?.Other == null || c.Other == null)
                        return Fail("NoConsultCall");
                    if (command == "CONFERENCECOMPLETE")
                    {
                        foreach (var x in new[] { c, consult, c.Other, consult.Other })
                        {
                            x.State = "CONFERENCED";
                            Changed(x, "UPDATE");
                        }
                        return Ok();
                    }
                    // The two far ends are joined; the transferring extension drops out of both calls.
                    var a = c.Other;
                    var b = consult.Other;
                    Remove(c);
                    Remove(consult);
                    Pair(a, b);
                    foreach (var x in new[] { a, b })
                    {
                        if (a.Answered && b.Answered)
                            x.State = "CONNECTED";
                        else if (x.State != "RINGING")
                            x.State = "RINGBACK";
                        Changed(x, "UPDATE");
                    }
                    return Ok();
            }
            return Fail("UnknownCommand");
        }

        #endregion

        #region Calls

        private class Conn
        {
            public Conn(string id, XElement device, string tel, string name, string direction)
            {
                Id = id;
                Device = device;
                Tel = tel;
                Name = name;
                Direction = direction;
            }

            public string Id { get; }
            public XElement Device { get; }
            public string Tel { get; }
            public string Name { get; }
            public string Direction { get; }
            public string State { get; set; } = "INITIALIZING";
            public Conn Other { get; set; }
            public bool Answered { get; set; }
            public DateTime Start { get; } = DateTime.Now;
            public DateTime? AnswerTime { get; set; }
        }

        private string NewId() => "C" + Interlocked.Increment(ref _nextId);

        private Conn NewDeviceConn(XElement device, string direction)
        {
            if (device == null)
                throw new InvalidOperationException("UnknownDevice");
            var c = new Conn(NewId(), device, device.Attr("ShortName"), DeviceOwnerName(device), direction);
            _conns.Add(c);
            return c;
        }

        private static void Pair(Conn a, Conn b)
        {
            a.Other = b;
            b.Other = a;
        }

        /// <summary>Rings the destination: an extension gets a ringing connection; an outside number answers after a while.</summary>
        private void Connect(Conn caller, string destination)
        {
            var device = Device(destination);
            Conn called;
            if (device != null)
            {
                called = NewDeviceConn(device, "I");
                called.State = "RINGING";
                Pair(caller, called);
                Changed(called, "ADD");
            }
            else
            {
                called = new Conn(NewId(), null, destination, "", "I") { State = "RINGING" };
                Pair(caller, called);
                if (ExternalAnswerDelayMs >= 0)
                    Task.Delay(ExternalAnswerDelayMs).ContinueWith(_ =>
                    {
                        lock (_sync)
                            if (called.State == "RINGING" && caller.Other == called && _conns.Contains(caller))
                                Answer(called);
                    });
            }
            caller.State = "RINGBACK";
            Changed(caller, "UPDATE");
        }

        private void Answer(Conn c)
        {
            foreach (var x in new[] { c, c.Other }.Where(x => x != null))
            {
                x.State = "CONNECTED";
                x.Answered = true;
                x.AnswerTime = x.AnswerTime ?? DateTime.Now;
                Changed(x, "UPDATE");
            }
        }

        private void Hangup(Conn c)
        {
            var other = c.Other;
            foreach (var x in new[] { c, other }.Where(x => x?.Device != null && x.Direction == "I" && !x.Answered))
                LeaveMissedCallMessage(x);
            Remove(c);
            if (other != null)
                Remove(other);
        }

        /// <summary>Moves a call from one connection to another (pickup).</summary>
        private void Replace(Conn old, Conn with)
        {
            var other = old.Other;
            _conns.Remove(old);
            old.Other = null;
            Changed(old, "REMOVE");
            Pair(other, with);
            Changed(with, "ADD");
        }

        private void Remove(Conn c)
        {
            _conns.Remove(c);
            if (c.Device != null)
            {
                var caller = c.Direction == "O" ? c : c.Other;
                var called = c.Direction == "O" ? c.Other : c;
                var external = c.Other?.Device == null;
                _history.Add(new XElement("Row", new XAttribute("DeviceId", c.Device.Attr("Id")),
                    new XElement("Id", c.Id),
                    new XElement("Start", c.Start.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)),
                    new XElement("Direction", c.Direction),
                    new XElement("CallerContact", new XElement("Name", caller?.Name ?? ""), new XElement("ForeignId", caller?.Device?.Attr("Id") ?? "")),
                    new XElement("CalledContact", new XElement("Name", called?.Name ?? ""), new XElement("ForeignId", called?.Device?.Attr("Id") ?? "")),
                    new XElement("CallHistory",
                        new XElement("CallerTel", caller?.Tel ?? ""),
                        new XElement("CalledTel", called?.Tel ?? ""),
                        new XElement("Missed", c.Direction == "I" && !c.Answered ? "1" : "0"),
                        new XElement("DurationTotal", c.AnswerTime == null ? 0 : (int)(DateTime.Now - c.AnswerTime.Value).TotalSeconds),
                        external ? new XElement("Trunk", "T1") : null)));
            }
            Changed(c, "REMOVE");
        }

        /// <summary>Tells the monitors of the connection's device about it, then about the device's state.</summary>
        private void Changed(Conn c, string ev)
        {
            if (c.Device == null)
                return;
            var shortName = c.Device.Attr("ShortName");
            foreach (var s in _sessions)
                foreach (var m in s.Monitors.Where(m => m.Value.Entity == "CONNECTION" && m.Value.Key == shortName))
                    s.Send(Event(m.Key, ev, c.Id, ConnValues(c)));
            var state = DeviceState(shortName);
            var user = _data.Elements("User").FirstOrDefault(u => u.Attr("DeskDevice") == shortName);
            foreach (var s in _sessions)
                foreach (var m in s.Monitors.ToList())
                {
                    if (m.Value.Entity == "DEVICE" && m.Value.Key == shortName)
                        s.Send(Event(m.Key, "UPDATE", c.Device.Attr("Id"), new XElement("Values", new XElement("State", state), new XElement("MessageState", MessageState(shortName)))));
                    else if (m.Value.Entity == "PEER" && (m.Value.Key == c.Device.Attr("Id") || m.Value.Key == user?.Attr("Id")))
                        PushPeer(s, m.Key, m.Value.Key);
                }
        }

        private string DeviceState(string shortName)
        {
            var states = _conns.Where(c => c.Device?.Attr("ShortName") == shortName).Select(c => c.State).ToList();
            return states.Count == 0 ? "ONHOOK" : states.Contains("RINGING") ? "RINGING" : states.All(s => s == "HELD") ? "HELD" : "OFFHOOK";
        }

        /// <summary>Pushes the state of a user or device peer.</summary>
        private void PushPeer(Session s, string monitorId, string id)
        {
            var user = _data.Elements("User").FirstOrDefault(u => u.Attr("Id") == id);
            var device = user != null ? Device(user.Attr("DeskDevice")) : _data.Elements("Device").FirstOrDefault(d => d.Attr("Id") == id);
            if (device == null)
                return;
            var conn = _conns.FirstOrDefault(c => c.Device == device);
            var online = user != null && _sessions.Any(x => x.User == user);
            s.Send(Event(monitorId, "UPDATE", id, new XElement("Values",
                new XElement("State", DeviceState(device.Attr("ShortName"))),
                new XElement("DirectionState", conn?.Direction ?? "N"),
                new XElement("UserState", online ? "ONLINE" : "OFFLINE"),
                new XElement("ContactState", conn?.Other?.Name is string n && n.Length > 0 ? n : conn?.Other?.Tel ?? ""),
                new XElement("Photo", user != null ? user.Attr("Id") + ".jpg" : ""))));
        }

        private static XElement ConnValues(Conn c)
        {
            var caller = c.Direction == "O" ? c : c.Other;
            var called = c.Direction == "O" ? c.Other : c;
            XElement Party(string name, Conn p) => new XElement(name,
                new XElement("Tel", p?.Tel ?? ""), new XElement("DisplayName", p?.Name ?? ""), new XElement("Id", p?.Device?.Attr("Id") ?? ""));
            return new XElement("Values", new XElement("State", c.State), new XElement("Direction", c.Direction),
                new XElement("Call", Party("CallerContact", caller), Party("CalledContact", called)));
        }

        #endregion

        #region Entities

        private XElement Device(string shortName) => _data.Elements("Device").FirstOrDefault(d => d.Attr("ShortName") == shortName);

        private string DeviceOwnerName(XElement device) =>
            _data.Elements("User").FirstOrDefault(u => u.Attr("DeskDevice") == device.Attr("ShortName") || u.Attr("MobileDevice") == device.Attr("ShortName"))?.Attr("Name")
            ?? device.Attr("Name");

        private static XElement Entity(XElement e) => new XElement("Entity", e.Attributes().Select(a => new XElement(a.Name.LocalName, a.Value)));

        private XElement UserEntity(XElement u)
        {
            var e = Entity(u);
            e.Elements("Password").Remove();
            e.Add(new XElement("ClassType", "US"), new XElement("CurrentTel", u.Attr("DeskDevice")), new XElement("ShortName", u.Attr("Username")),
                new XElement("photo", u.Attr("Id") + ".jpg"));
            return e;
        }

        private XElement DeviceEntity(XElement d)
        {
            var e = Entity(d);
            e.Add(new XElement("ClassType", "DE"), new XElement("State", DeviceState(d.Attr("ShortName"))), new XElement("MessageState", MessageState(d.Attr("ShortName"))));
            return e;
        }

        private static XElement Event(string monitorId, string ev, string id, XElement values) =>
            new XElement("Packet", new XElement("MonitorId", monitorId), new XElement("Event", ev), new XElement("Id", id), values);

        private static XElement Ok(params object[] content) => new XElement("Packet", new XElement("Result", "SUCCESS"), content);

        private static XElement Fail(string error) =>
            new XElement("Packet", new XElement("Result", "FAILURE"), new XElement("ErrorCode", error), new XElement("Description", error));

        private static string Value(XElement e, string path)
        {
            foreach (var p in path.Split('\\'))
                e = e?.Elements().FirstOrDefault(x => string.Equals(x.Name.LocalName, p, StringComparison.OrdinalIgnoreCase));
            return e?.Value ?? "";
        }

        #endregion
    }

    internal static class XElementExtensions
    {
        public static string Attr(this XElement e, string name) => (string)e.Attribute(name) ?? "";
    }
}
