// Stand-in for the BroadWorks XSI CTI interface (`StubServers xsi-cti [port]`): XspXMLInterface documents over TCP.
// Each <xsp:request> carries base64 credentials and a payload with the Xsi-Actions/Xsi-Events uri and method; the
// answer is an <xsp:response>; events go out as <xsp:event> on the connection that added the channel, and a
// <xsp:keepalive> is sent regularly. An HTTP side serves the devices' config.xml files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Linq;

namespace StubServers.Xsi
{
    public class XsiCtiServer : IStubServer
    {
        public const string XspNs = "http://schema.broadsoft.com/XspXMLInterface";
        private static readonly XNamespace Xsp = XspNs;

        private readonly XsiActions _actions;
        private readonly MiniHttpServer _config;
        private TcpListener _listener;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private readonly List<Connection> _connections = new List<Connection>();
        private int _seq;

        public XsiCtiServer() : this(XsiHttpServer.Demo())
        {
        }

        public XsiCtiServer(XsiPbx pbx)
        {
            Pbx = pbx;
            _actions = new XsiActions(pbx);
            _config = new MiniHttpServer((r, _) => r.Path.StartsWith("/dms/")
                ? XsiDeviceConfig.Serve(Pbx, r.Path.Substring(5), r.Headers.TryGetValue("Authorization", out var a) ? a : null)
                : (404, "text/plain", "", null));
        }

        public string Name => "xsi-cti";

        public XsiPbx Pbx { get; }

        public int Port { get; private set; }

        /// <summary>How often a keepalive goes out on each connection.</summary>
        public TimeSpan KeepAliveInterval { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>The URL a CTI login uses as its server (host and port of the TCP interface).</summary>
        public string ServerUrl => $"http://127.0.0.1:{Port}/com.broadsoft.xsi-actions";

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            var configPort = _config.Start(0);
            Pbx.ConfigBaseUrl = Pbx.ConfigBaseUrl ?? $"http://127.0.0.1:{configPort}/dms/";
            Task.Run(AcceptLoop);
            return Port;
        }

        private async Task AcceptLoop()
        {
            while (!_cts.IsCancellationRequested)
            {
                try
                {
                    var client = await _listener.AcceptTcpClientAsync();
                    var c = new Connection(this, client);
                    lock (_connections)
                        _connections.Add(c);
                    _ = Task.Run(c.Run);
                }
                catch
                {
                    return;
                }
            }
        }

        /// <summary>Closes every client connection, as a server restart would.</summary>
        public void DropConnections()
        {
            lock (_connections)
                foreach (var c in _connections.ToArray())
                    c.Close();
        }

        private string NextId(string prefix) => prefix + Interlocked.Increment(ref _seq);

        private class Connection : IEventSink
        {
            private readonly XsiCtiServer _server;
            private readonly TcpClient _client;
            private readonly NetworkStream _stream;
            private readonly object _writeLock = new object();
            private readonly StringBuilder _pending = new StringBuilder();

            public Connection(XsiCtiServer server, TcpClient client)
            {
                _server = server;
                _client = client;
                _stream = client.GetStream();
            }

            public string ChannelSetId { get; private set; }
            public string ChannelId { get; private set; }

            public async Task Run()
            {
                var keepAlive = Task.Run(async () =>
                {
                    while (_client.Connected && !_server._cts.IsCancellationRequested)
                    {
                        await Task.Delay(_server.KeepAliveInterval);
                        Write(new XElement(Xsp + "keepalive", new XAttribute(XNamespace.Xmlns + "xsp", XspNs),
                            new XElement("requestId", _server.NextId("keepalive-"))).ToString(SaveOptions.DisableFormatting));
                    }
                });
                var buffer = new byte[4096];
                var decoder = Encoding.UTF8.GetDecoder();
                var chars = new char[8192];
                try
                {
                    int n;
                    while ((n = await _stream.ReadAsync(buffer, 0, buffer.Length, _server._cts.Token)) > 0)
                    {
                        var count = decoder.GetChars(buffer, 0, n, chars, 0);
                        _pending.Append(chars, 0, count);
                        foreach (var doc in TakeDocuments())
                            Handle(doc);
                    }
                }
                catch
                {
                }
                finally
                {
                    Close();
                }
            }

            /// <summary>Splits the received text into whole documents: the root element up to its matching end tag.</summary>
            private IEnumerable<XElement> TakeDocuments()
            {
                var result = new List<XElement>();
                while (true)
                {
                    var text = _pending.ToString();
                    var m = Regex.Match(text, @"<([A-Za-z_][\w:.-]*)");
                    while (m.Success && (text.Substring(m.Index).StartsWith("<?") || text.Substring(m.Index).StartsWith("<!")))
                        m = m.NextMatch();
                    if (!m.Success)
                        break;
                    var name = m.Groups[1].Value;
                    var tagEnd = text.IndexOf('>', m.Index);
                    if (tagEnd < 0)
                        break;
                    int end;
                    if (text[tagEnd - 1] == '/')
                        end = tagEnd + 1;
                    else
                    {
                        var close = text.IndexOf("</" + name + ">", tagEnd, StringComparison.Ordinal);
                        if (close < 0)
                            break;
                        end = close + name.Length + 3;
                    }
                    result.Add(XElement.Parse(text.Substring(m.Index, end - m.Index)));
                    _pending.Remove(0, end);
                }
                return result;
            }

            private void Handle(XElement doc)
            {
                if (doc.Name != Xsp + "request")
                    return; // eventResponse and keepaliveResponse need no answer.

                var requestId = doc.Element("requestId")?.Value;
                var credentials = doc.Element("credentials")?.Value;
                XsiUser user = null;
                if (credentials != null)
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(credentials)).Split(new[] { ':' }, 2);
                    user = pair.Length == 2 ? _server.Pbx.Authenticate(pair[0], pair[1]) : null;
                }

                XsiReply reply;
                if (user == null)
                    reply = new XsiReply { Status = 401 };
                else
                {
                    var payload = doc.Element(Xsp + "payload")?.Elements().FirstOrDefault();
                    var kind = (string)payload?.Attribute(XsiPbx.XsiInstance + "type") ?? payload?.Name.LocalName ?? "";
                    kind = kind.Substring(kind.IndexOf(':') + 1);
                    var uri = payload?.Element("uri")?.Value ?? "";
                    var method = payload?.Element("method")?.Value ?? "GET";
                    var body = payload?.Element("payload")?.Elements().FirstOrDefault();
                    var q = uri.IndexOf('?');
                    var path = q < 0 ? uri : uri.Substring(0, q);
                    var query = HttpUtility.ParseQueryString(q < 0 ? "" : uri.Substring(q + 1));
                    reply = Route(user, kind, method, path, query, body);
                }

                Write(new XElement(Xsp + "response", new XAttribute(XNamespace.Xmlns + "xsp", XspNs),
                    new XElement("requestId", requestId),
                    new XElement("statusCode", reply.Status),
                    new XElement("reason", reply.Status == 200 ? "OK" : reply.Status == 401 ? "Unauthorized" : "Error"),
                    reply.Body == null ? null : new XElement(Xsp + "payload", reply.Body)).ToString(SaveOptions.DisableFormatting));
            }

            private XsiReply Route(XsiUser user, string kind, string method, string path, System.Collections.Specialized.NameValueCollection q, XElement body)
            {
                const string actions = "/com.broadsoft.xsi-actions/v2.0/", events = "/com.broadsoft.xsi-events/v2.0/";
                if (path.StartsWith(events))
                {
                    var rest = path.Substring(events.Length);
                    if (rest == "channel" && method == "POST")
                    {
                        ChannelSetId = body?.Element(XsiPbx.X + "channelSetId")?.Value;
                        ChannelId = _server.NextId("channel-");
                        lock (_server.Pbx.Sync)
                            _server.Pbx.Sinks.Add(this);
                        return XsiReply.Ok(XsiActions.Doc("Channel", new XElement(XsiPbx.X + "channelSetId", ChannelSetId),
                            new XElement(XsiPbx.X + "channelId", ChannelId), new XElement(XsiPbx.X + "expires", (string)body?.Element(XsiPbx.X + "expires") ?? "660")));
                    }
                    return _server._actions.Events(user, method, rest, body, kind);
                }
                if (path.StartsWith(actions))
                    return _server._actions.Actions(user, method, path.Substring(actions.Length), q, body);
                return XsiReply.Error(404, "Not found: " + path);
            }

            public void Send(string eventXml)
            {
                Write($"<xsp:event xmlns:xsp=\"{XspNs}\"><requestId>{_server.NextId("event-")}</requestId><xsp:eventData>{eventXml}</xsp:eventData></xsp:event>");
            }

            private void Write(string xml)
            {
                var data = Encoding.UTF8.GetBytes(xml);
                lock (_writeLock)
                {
                    try
                    {
                        _stream.Write(data, 0, data.Length);
                    }
                    catch
                    {
                    }
                }
            }

            public void Close()
            {
                lock (_server.Pbx.Sync)
                    _server.Pbx.Sinks.Remove(this);
                lock (_server._connections)
                    _server._connections.Remove(this);
                try
                {
                    _client.Close();
                }
                catch
                {
                }
            }
        }

        public void Dispose()
        {
            _cts.Cancel();
            _listener?.Stop();
            DropConnections();
            _config.Dispose();
        }
    }
}
