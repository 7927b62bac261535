// Stand-in for the CEF browser engine (CefSharp): one DevTools protocol websocket to Debian's
// headless chromium. Requests are matched to responses by id; events are raised on the receive
// thread. Nothing here needs the UI thread, so a blocking Send on the UI thread cannot deadlock.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ChromiumHost
{
    /// <summary>A DevTools command answered with an error.</summary>
    public class DevToolsException : Exception
    {
        public DevToolsException(string message) : base(message) { }
    }

    internal sealed class DevToolsConnection : IDisposable
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            MaxDepth = 256,
        };

        private readonly ClientWebSocket _ws = new ClientWebSocket();
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        private readonly ConcurrentDictionary<int, (string Method, TaskCompletionSource<JObject> Tcs)> _pending =
            new ConcurrentDictionary<int, (string, TaskCompletionSource<JObject>)>();
        private int _nextId;

        /// <summary>method, params; raised on the receive thread.</summary>
        public event Action<string, JObject> Event;

        /// <summary>Raised once when the socket ends.</summary>
        public event Action Closed;

        public bool IsOpen => _ws.State == WebSocketState.Open;

        public async Task ConnectAsync(string url)
        {
            _ws.Options.KeepAliveInterval = TimeSpan.FromSeconds(30);
            await _ws.ConnectAsync(new Uri(url), CancellationToken.None).ConfigureAwait(false);
            _ = Task.Run(ReceiveLoop);
        }

        private async Task ReceiveLoop()
        {
            var buf = new byte[64 * 1024];
            var ms = new MemoryStream();
            try
            {
                while (_ws.State == WebSocketState.Open)
                {
                    ms.SetLength(0);
                    WebSocketReceiveResult r;
                    do
                    {
                        r = await _ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None).ConfigureAwait(false);
                        if (r.MessageType == WebSocketMessageType.Close)
                            return;
                        ms.Write(buf, 0, r.Count);
                    } while (!r.EndOfMessage);

                    var msg = JsonConvert.DeserializeObject<JObject>(Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length), Settings);
                    if (msg["id"] != null)
                    {
                        if (_pending.TryRemove((int)msg["id"], out var p))
                        {
                            if (msg["error"] != null)
                                p.Tcs.TrySetException(new DevToolsException(p.Method + ": " + msg["error"].ToString(Formatting.None)));
                            else
                                p.Tcs.TrySetResult(msg["result"] as JObject ?? new JObject());
                        }
                    }
                    else
                    {
                        try
                        {
                            Event?.Invoke((string)msg["method"], msg["params"] as JObject ?? new JObject());
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("ChromiumHost: event handler failed: " + e);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // socket gone: pending requests fail below
            }
            finally
            {
                foreach (var k in _pending.Keys.ToList())
                    if (_pending.TryRemove(k, out var p))
                        p.Tcs.TrySetException(new DevToolsException(p.Method + ": DevTools connection closed"));
                Closed?.Invoke();
            }
        }

        public async Task<JObject> SendAsync(string method, object parameters = null, int timeoutMs = 30000)
        {
            var id = Interlocked.Increment(ref _nextId);
            var tcs = new TaskCompletionSource<JObject>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[id] = (method, tcs);
            var o = new JObject { ["id"] = id, ["method"] = method };
            if (parameters != null)
                o["params"] = parameters as JObject ?? JObject.FromObject(parameters);
            var bytes = Encoding.UTF8.GetBytes(o.ToString(Formatting.None));
            await _sendLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (_ws.State != WebSocketState.Open)
                    throw new DevToolsException(method + ": DevTools connection closed");
                await _ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).ConfigureAwait(false);
            }
            catch
            {
                _pending.TryRemove(id, out _);
                throw;
            }
            finally
            {
                _sendLock.Release();
            }

            var done = await Task.WhenAny(tcs.Task, Task.Delay(timeoutMs)).ConfigureAwait(false);
            if (done != tcs.Task)
            {
                _pending.TryRemove(id, out _);
                throw new TimeoutException($"DevTools {method} timed out after {timeoutMs} ms");
            }
            return await tcs.Task.ConfigureAwait(false);
        }

        /// <summary>Blocking call; safe on the UI thread.</summary>
        public JObject Send(string method, object parameters = null, int timeoutMs = 30000)
        {
            try
            {
                return SendAsync(method, parameters, timeoutMs).GetAwaiter().GetResult();
            }
            catch (AggregateException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Fire and forget (input events, frame acks): failures are dropped.</summary>
        public void Post(string method, object parameters = null)
        {
            SendAsync(method, parameters).ContinueWith(t => { _ = t.Exception; }, TaskContinuationOptions.OnlyOnFaulted);
        }

        public void Dispose()
        {
            try
            {
                if (_ws.State == WebSocketState.Open)
                    _ws.CloseAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None).Wait(2000);
            }
            catch (Exception)
            {
                // closing anyway
            }
            _ws.Dispose();
        }
    }
}
