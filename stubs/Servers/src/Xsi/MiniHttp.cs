// A small HTTP/1.1 server on a TcpListener for the XSI stand-ins: persistent connections, Content-Length bodies,
// and a chunked response a handler can keep open and write to (the Xsi-Events streaming channel).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace StubServers.Xsi
{
    public class MiniHttpRequest
    {
        public string Method, Path, Query;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body;
    }

    /// <summary>An open chunked response; each Write goes out as one chunk.</summary>
    public class MiniHttpStream
    {
        private readonly Stream _stream;
        private readonly object _lock = new object();

        internal MiniHttpStream(Stream stream)
        {
            _stream = stream;
        }

        public bool Closed { get; private set; }

        public bool Write(string text)
        {
            var data = Encoding.UTF8.GetBytes(text);
            lock (_lock)
            {
                if (Closed)
                    return false;
                try
                {
                    var head = Encoding.ASCII.GetBytes(data.Length.ToString("X") + "\r\n");
                    _stream.Write(head, 0, head.Length);
                    _stream.Write(data, 0, data.Length);
                    _stream.Write(new byte[] { 13, 10 }, 0, 2);
                    _stream.Flush();
                    return true;
                }
                catch
                {
                    Closed = true;
                    return false;
                }
            }
        }

        public void Close()
        {
            lock (_lock)
            {
                if (Closed)
                    return;
                Closed = true;
                try
                {
                    var end = Encoding.ASCII.GetBytes("0\r\n\r\n");
                    _stream.Write(end, 0, end.Length);
                    _stream.Close();
                }
                catch
                {
                }
            }
        }
    }

    public class MiniHttpServer : IDisposable
    {
        /// <summary>Answers a request: (status, content type, body, extra headers); or returns null after taking it over as a stream.</summary>
        public delegate (int Status, string ContentType, string Body, string[] Headers)? Handler(MiniHttpRequest request, Func<MiniHttpStream> openStream);

        private readonly Handler _handler;
        private TcpListener _listener;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        public MiniHttpServer(Handler handler)
        {
            _handler = handler;
        }

        public int Port { get; private set; }

        public int Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
            return Port;
        }

        private async Task AcceptLoop()
        {
            while (!_cts.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch
                {
                    return;
                }
                // Each connection blocks a thread of its own, so waiting keep-alive connections never starve the pool.
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            var streamed = false;
            try
            {
                var stream = client.GetStream();
                while (!_cts.IsCancellationRequested)
                {
                    var request = Read(stream);
                    if (request == null)
                        break;
                    MiniHttpStream open = null;
                    var reply = _handler(request, () =>
                    {
                        var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/xml; charset=UTF-8\r\nTransfer-Encoding: chunked\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Flush();
                        return open = new MiniHttpStream(stream);
                    });
                    if (open != null)
                    {
                        // The connection now belongs to the streaming response.
                        streamed = true;
                        return;
                    }
                    var (status, type, body, headers) = reply ?? (500, "text/plain", "", null);
                    var bytes = Encoding.UTF8.GetBytes(body ?? "");
                    var sb = new StringBuilder($"HTTP/1.1 {status} {Reason(status)}\r\nContent-Length: {bytes.Length}\r\n");
                    if (bytes.Length > 0)
                        sb.Append($"Content-Type: {type}\r\n");
                    foreach (var h in headers ?? new string[0])
                        sb.Append(h).Append("\r\n");
                    sb.Append("\r\n");
                    var headBytes = Encoding.ASCII.GetBytes(sb.ToString());
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                }
            }
            catch
            {
            }
            finally
            {
                if (!streamed)
                    client.Close();
            }
        }

        /// <summary>
        /// Every status not listed here and below 500, 405 included, gets the phrase "Bad Request",
        /// whereas HTTP gives each status its own phrase.
        /// </summary>
        private static string Reason(int status) => status == 200 ? "OK" : status == 401 ? "Unauthorized" : status == 403 ? "Forbidden"
            : status == 404 ? "Not Found" : status >= 500 ? "Server Error" : "Bad Request";

        private static MiniHttpRequest Read(Stream stream)
        {
            var line = ReadLine(stream);
            if (string.IsNullOrEmpty(line))
                return null;
            var parts = line.Split(' ');
            var target = parts[1];
            var q = target.IndexOf('?');
            var request = new MiniHttpRequest
            {
                Method = parts[0],
                Path = q < 0 ? target : target.Substring(0, q),
                Query = q < 0 ? "" : target.Substring(q + 1)
            };
            string h;
            while (!string.IsNullOrEmpty(h = ReadLine(stream)))
            {
                var i = h.IndexOf(':');
                if (i > 0)
                    request.Headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
            }
            // Only Content-Length bodies are read. A chunked request body, which an HTTP/1.1
            // server has to accept, stays on the connection and is then read as the next request
            // line.
            if (request.Headers.TryGetValue("Content-Length", out var len) && int.TryParse(len, out var n) && n > 0)
            {
                var buf = new byte[n];
                var read = 0;
                while (read < n)
                {
                    var r = stream.Read(buf, read, n - read);
                    if (r <= 0)
                        return null;
                    read += r;
                }
                request.Body = Encoding.UTF8.GetString(buf);
            }
            return request;
        }

        private static string ReadLine(Stream stream)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                    return sb.ToString().TrimEnd('\r');
                sb.Append((char)b);
            }
            return sb.Length > 0 ? sb.ToString() : null;
        }

        public void Dispose()
        {
            _cts.Cancel();
            _listener?.Stop();
        }
    }
}
