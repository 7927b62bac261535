// Stand-in for a BroadWorks Xsi-Actions / Xsi-Events server over HTTP (`StubServers xsi [port]`), which also serves
// the access devices' config.xml files. The demo data: users alice@xsi.test / alice-pass (1001), bob@xsi.test /
// bob-pass (1002), carol@xsi.test / carol-pass (1003, with a desk phone), call centre sales@xsi.test (2000: its calls go to
// its joined, Available agents, alice and bob, joined from the start; the disposition codes they set are printed).
// POST /stub/incoming?from=NUMBER&name=NAME&to=USER rings the user with a call from outside.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace StubServers.Xsi
{
    public class XsiHttpServer : IStubServer
    {
        private const string ActionsRoot = "/com.broadsoft.xsi-actions/v2.0/";
        private const string EventsRoot = "/com.broadsoft.xsi-events/v2.0/";
        private const string StreamingRoot = "/com.broadsoft.async/com.broadsoft.xsi-events/v2.0/";
        private const string ConfigRoot = "/dms/";

        private readonly MiniHttpServer _http;
        private readonly XsiActions _actions;
        private readonly ConcurrentDictionary<string, HttpSink> _channels = new ConcurrentDictionary<string, HttpSink>();

        public XsiHttpServer() : this(Demo())
        {
        }

        public XsiHttpServer(XsiPbx pbx)
        {
            Pbx = pbx;
            _actions = new XsiActions(pbx);
            _http = new MiniHttpServer(Handle);
        }

        public string Name => "xsi";

        public XsiPbx Pbx { get; }

        /// <summary>The Xsi-Actions URL a login uses as its server.</summary>
        public string ActionsUrl => $"http://127.0.0.1:{_http.Port}/com.broadsoft.xsi-actions";

        public int Start(int port)
        {
            var p = _http.Start(port);
            Pbx.ConfigBaseUrl = Pbx.ConfigBaseUrl ?? $"http://127.0.0.1:{p}{ConfigRoot}";
            return p;
        }

        public static XsiPbx Demo()
        {
            var pbx = new XsiPbx();
            pbx.AddUser("alice@xsi.test", "alice-pass", "Alice", "Archer", "+15550001001", "1001").Department = "Sales";
            pbx.AddUser("bob@xsi.test", "bob-pass", "Bob", "Baker", "+15550001002", "1002").Department = "Support";
            pbx.AddUser("carol@xsi.test", "carol-pass", "Carol", "Cooper", "+15550001003", "1003")
                .Devices.Add(("Polycom VVX 400", "carol_desk@xsi.test", "carol-sip", "carol-sip-pass"));
            var cc = pbx.AddCallCenter("sales@xsi.test", "Sales Line", "+15550002000", "2000");
            cc.Agents.AddRange(new[] { "alice@xsi.test", "bob@xsi.test" });
            foreach (var agent in cc.Agents)
                pbx.FindUser(agent).Joined[cc.ServiceUserId] = true;
            cc.Supervisors.Add("carol@xsi.test");
            cc.DispositionCodes.AddRange(new[] { ("10", "Sale"), ("20", "No sale") });
            cc.Dnis.AddRange(new[] { ("Sales (Primary)", "+15550002000"), ("Sales Promo", "+15550002001") });
            return pbx;
        }

        private (int, string, string, string[])? Handle(MiniHttpRequest r, Func<MiniHttpStream> openStream)
        {
            if (r.Path.StartsWith(ConfigRoot))
                return XsiDeviceConfig.Serve(Pbx, r.Path.Substring(ConfigRoot.Length), r.Headers.TryGetValue("Authorization", out var a) ? a : null);
            if (r.Path == "/stub/incoming" && r.Method == "POST")
            {
                var q = HttpUtility.ParseQueryString(r.Query ?? "");
                return Pbx.FindUser(q["to"]) == null ? (404, "text/plain", "No such user", null) : (200, "text/plain", Pbx.OfferCall(q["to"], q["from"], q["name"]).Id, null);
            }

            var user = Authenticate(r);
            if (user == null)
                return (401, "text/plain", "", new[] { "WWW-Authenticate: Basic realm=\"BroadWorks\"" });

            var body = string.IsNullOrEmpty(r.Body) ? null : XElement.Parse(r.Body);
            XsiReply reply;
            if (r.Path.StartsWith(StreamingRoot) && r.Method == "POST")
            {
                OpenChannel(body, openStream());
                return null;
            }
            if (r.Path.StartsWith(EventsRoot))
            {
                var path = r.Path.Substring(EventsRoot.Length);
                var beat = System.Text.RegularExpressions.Regex.Match(path, "^channel/([^/]+)/heartbeat$");
                if (beat.Success && r.Method == "PUT")
                    reply = _channels.TryGetValue(beat.Groups[1].Value, out var c) && c.Stream.Write(HeartBeat) ? XsiReply.Ok()
                        : XsiReply.Error(404, "Channel not found", 110868);
                else if (path == "channel/eventresponse" && r.Method == "POST")
                    reply = XsiReply.Ok();
                else if (path.StartsWith("channel/") && r.Method == "DELETE")
                    reply = CloseChannel(path.Substring("channel/".Length));
                else
                    reply = _actions.Events(user, r.Method, path, body);
            }
            else if (r.Path.StartsWith(ActionsRoot))
                reply = _actions.Actions(user, r.Method, r.Path.Substring(ActionsRoot.Length), HttpUtility.ParseQueryString(r.Query), body);
            else
                reply = XsiReply.Error(404, "Not found");

            return (reply.Status, "application/xml", reply.Body?.ToString(SaveOptions.DisableFormatting) ?? "", null);
        }

        private static readonly string HeartBeat = $"<ChannelHeartBeat xmlns=\"{XsiPbx.Ns}\"/>";

        private XsiUser Authenticate(MiniHttpRequest r)
        {
            if (!r.Headers.TryGetValue("Authorization", out var auth) || !auth.StartsWith("Basic "))
                return null;
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(new[] { ':' }, 2);
            return pair.Length == 2 ? Pbx.Authenticate(pair[0], pair[1]) : null;
        }

        private void OpenChannel(XElement body, MiniHttpStream stream)
        {
            var sink = new HttpSink(body?.Element(XsiPbx.X + "channelSetId")?.Value, Pbx.NextId("channel-"), stream, this);
            _channels[sink.ChannelId] = sink;
            lock (Pbx.Sync)
                Pbx.Sinks.Add(sink);
            stream.Write(XsiActions.Doc("Channel", new XElement(XsiPbx.X + "channelId", sink.ChannelId),
                new XElement(XsiPbx.X + "channelSetId", sink.ChannelSetId), new XElement(XsiPbx.X + "expires", 3600)).ToString(SaveOptions.DisableFormatting));
        }

        private XsiReply CloseChannel(string id)
        {
            if (!_channels.TryRemove(id, out var sink))
                return XsiReply.Error(404, "Channel not found", 110868);
            sink.Close();
            return XsiReply.Ok();
        }

        /// <summary>Ends every open event channel, as a server restart would.</summary>
        public void DropChannels()
        {
            foreach (var id in _channels.Keys.ToArray())
                CloseChannel(id);
        }

        private class HttpSink : IEventSink
        {
            private readonly XsiHttpServer _owner;

            public HttpSink(string set, string id, MiniHttpStream stream, XsiHttpServer owner)
            {
                ChannelSetId = set;
                ChannelId = id;
                Stream = stream;
                _owner = owner;
            }

            public string ChannelSetId { get; }
            public string ChannelId { get; }
            public MiniHttpStream Stream { get; }

            public void Send(string eventXml)
            {
                if (!Stream.Write(eventXml))
                    Close();
            }

            public void Close()
            {
                _owner._channels.TryRemove(ChannelId, out _);
                lock (_owner.Pbx.Sync)
                    _owner.Pbx.Sinks.Remove(this);
                Stream.Close();
            }
        }

        public void Dispose()
        {
            DropChannels();
            _http.Dispose();
        }
    }

    /// <summary>The config.xml of an access device, as its device management would hand it to the phone.</summary>
    public static class XsiDeviceConfig
    {
        /// <summary>Path "{userId}/{device index}/config.xml"; the device's own credentials are asked for (Basic).</summary>
        public static (int, string, string, string[])? Serve(XsiPbx pbx, string path, string authorization)
        {
            var parts = path.Split('/');
            XsiUser user;
            lock (pbx.Sync)
                user = parts.Length == 3 && parts[2] == "config.xml" ? pbx.FindUser(Uri.UnescapeDataString(parts[0])) : null;
            if (user == null || !int.TryParse(parts[1], out var i) || i >= user.Devices.Count)
                return (404, "text/plain", "", null);
            var d = user.Devices[i];
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(d.User + ":" + d.Password));
            if (authorization != expected)
                return (401, "text/plain", "", new[] { "WWW-Authenticate: Basic realm=\"DMS\"" });
            var sip = new XElement("sip",
                new XElement("domain", "xsi.test"), new XElement("proxy", "127.0.0.1"), new XElement("proxy-port", 5060),
                new XElement("username", d.User), new XElement("password", d.Password), new XElement("extension", user.Extension),
                new XElement("blf-uri", "blf-" + user.Extension + "@xsi.test"));
            return (200, "application/xml", new XElement("config", new XElement("device", sip)).ToString(), null);
        }
    }
}
