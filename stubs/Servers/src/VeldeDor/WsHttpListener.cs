// Part of the VeldeDor stand-in: a small HTTP/1.1 + WebSocket listener on TcpListener (Mono's HttpListener
// can't accept WebSockets). Requests are answered by a callback; WebSocket upgrades get a WsConnection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StubServers.VeldeDor
{
    public class HttpRequest
    {
        public string Method;
        public string Path;
        public string Query;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body;
    }

    public class HttpResponse
    {
        public int Status = 200;
        public string ContentType = "application/json";
        public string Body = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>();

        public static HttpResponse Json(int status, string body) => new HttpResponse { Status = status, Body = body };
    }

    /// <summary>One accepted WebSocket: text messages in and out.</summary>
    public class WsConnection
    {
        private readonly Stream _stream;
        private readonly SemaphoreSlim _send = new SemaphoreSlim(1, 1);

        internal WsConnection(Stream stream) { _stream = stream; }

        public bool IsOpen { get; private set; } = true;

        /// <summary>Reads the next text message; null when the connection closed.</summary>
        public async Task<string> ReceiveAsync()
        {
            var message = new MemoryStream();
            while (true)
            {
                var head = await ReadExact(2);
                if (head == null) return Closed();
                var fin = (head[0] & 0x80) != 0;
                var opcode = head[0] & 0x0f;
                long len = head[1] & 0x7f;
                if (len == 126) { var b = await ReadExact(2); if (b == null) return Closed(); len = (b[0] << 8) | b[1]; }
                else if (len == 127) { var b = await ReadExact(8); if (b == null) return Closed(); len = 0; foreach (var x in b) len = (len << 8) | x; }
                var mask = (head[1] & 0x80) != 0 ? await ReadExact(4) : null;
                var payload = await ReadExact((int)len);
                if (payload == null) return Closed();
                if (mask != null)
                    for (var i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
                if (opcode == 8) { await SendFrame(8, new byte[0]); return Closed(); }
                if (opcode == 9) { await SendFrame(10, payload); continue; }
                if (opcode == 10) continue;
                message.Write(payload, 0, payload.Length);
                if (fin) return Encoding.UTF8.GetString(message.ToArray());
            }
        }

        public Task SendAsync(string text) => SendFrame(1, Encoding.UTF8.GetBytes(text));

        public void Close()
        {
            if (IsOpen)
                try { SendFrame(8, new byte[0]).Wait(1000); } catch { } // the close frame tells the client at once
            IsOpen = false;
            try { _stream.Dispose(); } catch { }
        }

        private string Closed() { IsOpen = false; return null; }

        private async Task SendFrame(int opcode, byte[] payload)
        {
            var header = new List<byte> { (byte)(0x80 | opcode) };
            if (payload.Length < 126) header.Add((byte)payload.Length);
            else if (payload.Length <= 0xffff) { header.Add(126); header.Add((byte)(payload.Length >> 8)); header.Add((byte)payload.Length); }
            else { header.Add(127); for (var i = 7; i >= 0; i--) header.Add((byte)((long)payload.Length >> (8 * i))); }
            await _send.WaitAsync();
            try
            {
                await _stream.WriteAsync(header.ToArray(), 0, header.Count);
                await _stream.WriteAsync(payload, 0, payload.Length);
                await _stream.FlushAsync();
            }
            catch (Exception) { IsOpen = false; }
            finally { _send.Release(); }
        }

        private async Task<byte[]> ReadExact(int count)
        {
            var buf = new byte[count];
            var read = 0;
            try
            {
                while (read < count)
                {
                    var n = await _stream.ReadAsync(buf, read, count - read);
                    if (n == 0) return null;
                    read += n;
                }
            }
            catch (Exception) { return null; }
            return buf;
        }
    }

    public class WsHttpListener : IDisposable
    {
        private readonly Func<HttpRequest, HttpResponse> _handler;
        private readonly Func<HttpRequest, WsConnection, Task> _wsHandler;
        private TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        public WsHttpListener(Func<HttpRequest, HttpResponse> handler, Func<HttpRequest, WsConnection, Task> wsHandler)
        {
            _handler = handler;
            _wsHandler = wsHandler;
        }

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Task.Run(AcceptLoop);
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await _listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                lock (_clients) _clients.Add(client);
                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                while (true)
                {
                    var request = await ReadRequest(stream);
                    if (request == null) return;
                    if (request.Headers.TryGetValue("Upgrade", out var up) && up.Equals("websocket", StringComparison.OrdinalIgnoreCase))
                    {
                        string accept;
                        using (var sha = SHA1.Create())
                            accept = Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(request.Headers["Sec-WebSocket-Key"].Trim() + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                        var hs = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                        await stream.WriteAsync(hs, 0, hs.Length);
                        await _wsHandler(request, new WsConnection(stream));
                        return;
                    }
                    HttpResponse response;
                    try { response = _handler(request); }
                    catch (Exception ex) { response = HttpResponse.Json(500, "{\"faultcode\":\"Server.Internal\",\"faultstring\":" + Newtonsoft.Json.JsonConvert.ToString(ex.Message) + "}"); }
                    var body = Encoding.UTF8.GetBytes(response.Body ?? "");
                    var sb = new StringBuilder();
                    sb.Append("HTTP/1.1 ").Append(response.Status).Append(' ').Append(((HttpStatusCode)response.Status).ToString()).Append("\r\n");
                    sb.Append("Content-Type: ").Append(response.ContentType).Append("\r\n");
                    sb.Append("Content-Length: ").Append(body.Length).Append("\r\n");
                    foreach (var h in response.Headers) sb.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
                    sb.Append("\r\n");
                    var head = Encoding.ASCII.GetBytes(sb.ToString());
                    await stream.WriteAsync(head, 0, head.Length);
                    await stream.WriteAsync(body, 0, body.Length);
                    await stream.FlushAsync();
                }
            }
            catch (Exception) { }
            finally
            {
                client.Close();
                lock (_clients) _clients.Remove(client);
            }
        }

        private static async Task<HttpRequest> ReadRequest(Stream stream)
        {
            var head = new List<byte>();
            var one = new byte[1];
            while (true)
            {
                if (await stream.ReadAsync(one, 0, 1) == 0) return null;
                head.Add(one[0]);
                var n = head.Count;
                if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n') break;
            }
            var lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            var first = lines[0].Split(' ');
            var request = new HttpRequest { Method = first[0] };
            var target = first.Length > 1 ? first[1] : "/";
            var q = target.IndexOf('?');
            request.Path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
            request.Query = q < 0 ? "" : target.Substring(q + 1);
            foreach (var line in lines) 
            {
                var c = line.IndexOf(':');
                if (c > 0 && line != lines[0]) request.Headers[line.Substring(0, c).Trim()] = line.Substring(c + 1).Trim();
            }
            var length = request.Headers.TryGetValue("Content-Length", out var cl) ? int.Parse(cl) : 0;
            var body = new byte[length];
            var read = 0;
            while (read < length)
            {
                var r = await stream.ReadAsync(body, read, length - read);
                if (r == 0) return null;
                read += r;
            }
            request.Body = Encoding.UTF8.GetString(body);
            return request;
        }

        public void Dispose()
        {
            try { _listener?.Stop(); } catch { }
            lock (_clients)
                foreach (var c in _clients) try { c.Close(); } catch { }
        }
    }
}
