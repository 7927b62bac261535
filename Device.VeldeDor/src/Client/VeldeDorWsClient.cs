using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Device.VeldeDor.Client.CommonDTO;
using Device.VeldeDor.Client.Exceptions;
using Device.VeldeDor.Client.WsDTO;
using IXRIRIX.Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Device.VeldeDor.Client
{
    /// <summary>
    /// Call control over the server's WebSocket (/ws). Every frame is one JSON text message:
    /// a request <c>{"id":n,"method":"…","params":{…}}</c> is answered by <c>{"id":n,"result":{…}}</c>
    /// or <c>{"id":n,"error":{"faultcode","faultstring"}}</c>; the server pushes
    /// <c>{"method":"&lt;subscribed event&gt;","params":{"call_info":{…}}}</c> (or <c>"calls_list"</c>) for
    /// every change of the account's calls once call control is subscribed. The socket is opened
    /// with "login" carrying the REST session. Pushes and the snapshot reach <see cref="MessageHandler"/>
    /// as <see cref="RootCallInfoDto"/> / <see cref="RootCallListDto"/>.
    /// </summary>
    public class VeldeDorWsClient : IDisposable
    {
        /// <summary>Call-control API versions the client can speak; the server accepts some of them.</summary>
        public enum ApiVersion
        {
            Version60 = 60,
            Version70 = 70,
        }

        /// <summary>
        /// Counted from the end of the send, so time spent waiting for the send lock is not
        /// included.
        /// </summary>
        private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(15);

        private readonly string _sessionId;
        private readonly long _account;
        private readonly Uri _url;
        private readonly Action<string> _tx;
        private readonly Action<string> _rx;
        private readonly ClientWebSocket _socket = new ClientWebSocket();
        /// <summary>
        /// ClientWebSocket allows only one send at a time, so all senders share this lock.
        /// ReceiveLoop is the only receiver.
        /// </summary>
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Maps each request id to its waiting caller. An entry lives only while Request is
        /// running.
        /// </summary>
        private readonly ConcurrentDictionary<long, TaskCompletionSource<JToken>> _pending = new ConcurrentDictionary<long, TaskCompletionSource<JToken>>();
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// Starts at 0. Interlocked.Increment makes the first id 1 and keeps ids unique across
        /// threads.
        /// </summary>
        private long _lastId;
        /// <summary>
        /// Set once, by the receive loop when it stops. Later requests then fail at once instead of
        /// timing out.
        /// </summary>
        private Exception _closed;

        public VeldeDorWsClient(string sessionId, long account, string url, Action<string> tx, Action<string> rx)
        {
            _sessionId = sessionId;
            _account = account;
            _url = new Uri(url);
            _tx = tx;
            _rx = rx;
        }

        /// <summary>Receives the call lists and call changes the server sends.</summary>
        public Action<object> MessageHandler { get; set; }

        /// <summary>Sent with make_call when set (how the server brings up the own phone).</summary>
        public string AnswerMode { get; set; }

        public async Task Connect()
        {
            try
            {
                await _socket.ConnectAsync(_url, _cts.Token).ConfigureAwait(false);
                // The loop must run before login is sent, or the login reply is never read and
                // Request times out. It is not awaited; its failure ends up in _closed.
                _ = Task.Run(ReceiveLoop);
                await Request("login", new JObject { ["session_id"] = _sessionId, ["i_account"] = _account }).ConfigureAwait(false);
            }
            catch
            {
                // The socket cannot be reconnected after this, so a failed Connect needs a new
                // instance.
                Dispose();
                throw;
            }
        }

        public Task KeepAlive()
        {
            return Request("ping", new JObject());
        }

        /// <summary>
        /// Sends <paramref name="method"/> to start the notifications named by <paramref name="notification"/>
        /// under the given API version; false when the server refuses that version.
        /// </summary>
        public async Task<bool> SubscribeCallControl(ApiVersion version, string method, string notification)
        {
            var result = await Request(method, new JObject { ["api_version"] = (int)version, ["notification"] = notification }).ConfigureAwait(false);
            // A missing or null success counts as a refusal.
            return result.Value<bool?>("success") ?? false;
        }

        /// <summary>Asks for every current call; the list goes to <see cref="MessageHandler"/>.</summary>
        public async Task SnapshotCallControl()
        {
            var result = await Request("get_calls_snapshot", new JObject()).ConfigureAwait(false);
            // Runs on the caller's continuation, not in the receive loop, so the handler can see
            // this list at the same time as pushes.
            MessageHandler?.Invoke(result.ToObject<RootCallListDto>());
        }

        public async Task<CallDto> MakeCall(ApiVersion version, string destination, string username)
        {
            var p = new JObject { ["api_version"] = (int)version, ["destination"] = destination, ["username"] = username };
            // Left out entirely when null. An empty string is still sent.
            if (AnswerMode != null)
                p["answer_mode"] = AnswerMode;
            // A reply without a result deserialises from an empty object, so the CallDto holds
            // only defaults.
            return (await Request("make_call", p).ConfigureAwait(false)).ToObject<CallDto>();
        }

        public Task Answer(string callId, string tag, string transportId) => CallRequest("answer_call", callId, tag, transportId);

        public Task Hangup(string callId, string tag, string transportId) => CallRequest("hangup_call", callId, tag, transportId);

        public Task Hold(string callId, string tag, string transportId) => CallRequest("hold_call", callId, tag, transportId);

        public Task Unhold(string callId, string tag, string transportId) => CallRequest("unhold_call", callId, tag, transportId);

        public Task TransferCall(string callId, string tag, string transportId, string destination) => CallRequest("transfer_call", callId, tag, transportId, destination);

        /// <summary>Connects the far ends of two calls and drops this account from both (attended transfer).</summary>
        public Task JoinCalls(string callId1, string tag1, string callId2, string tag2)
        {
            return Request("join_calls", new JObject
            {
                ["call_1"] = new JObject { ["call_id"] = callId1, ["tag"] = tag1 },
                ["call_2"] = new JObject { ["call_id"] = callId2, ["tag"] = tag2 },
            });
        }

        private Task CallRequest(string method, string callId, string tag, string transportId, string destination = null)
        {
            // transport_id is always written, as JSON null when not given. destination is added
            // only when set.
            var p = new JObject { ["call"] = new JObject { ["call_id"] = callId, ["tag"] = tag }, ["transport_id"] = transportId };
            if (destination != null)
                p["destination"] = destination;
            return Request(method, p);
        }

        private async Task<JToken> Request(string method, JObject parameters)
        {
            if (_closed != null)
                throw new WebSocketException("The call-control connection is closed", _closed);
            var id = Interlocked.Increment(ref _lastId);
            // Without RunContinuationsAsynchronously, completing this from Dispatch would run the
            // caller's code on the receive loop and stall reading.
            var tcs = new TaskCompletionSource<JToken>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Registered before sending so that a fast reply already finds its entry.
            _pending[id] = tcs;
            try
            {
                var text = new JObject { ["id"] = id, ["method"] = method, ["params"] = parameters }.ToString(Formatting.None);
                // Logged before taking the lock, so under concurrency the log order can differ
                // from the wire order.
                _tx?.Invoke(text);
                await _sendLock.WaitAsync().ConfigureAwait(false);
                try
                {
                    // Each request is one complete text frame.
                    await _socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, _cts.Token).ConfigureAwait(false);
                }
                finally
                {
                    _sendLock.Release();
                }
                // On timeout the entry is removed in finally, and a reply arriving later is
                // dropped by Dispatch.
                if (await Task.WhenAny(tcs.Task, Task.Delay(RequestTimeout)).ConfigureAwait(false) != tcs.Task)
                    throw new TimeoutException($"No answer to {method}");
                return await tcs.Task.ConfigureAwait(false);
            }
            finally
            {
                _pending.TryRemove(id, out _);
            }
        }

        private async Task ReceiveLoop()
        {
            // Messages larger than 8 KB arrive in several receives and are joined in the stream
            // until EndOfMessage.
            var buffer = new byte[8192];
            try
            {
                while (!_cts.IsCancellationRequested)
                {
                    using (var message = new MemoryStream())
                    {
                        WebSocketReceiveResult r;
                        do
                        {
                            r = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), _cts.Token).ConfigureAwait(false);
                            // A close frame ends the loop through the outer catch, which fails
                            // every pending request.
                            if (r.MessageType == WebSocketMessageType.Close)
                                throw new WebSocketException("Closed by the server");
                            message.Write(buffer, 0, r.Count);
                        } while (!r.EndOfMessage);
                        // Decoded only once the whole message is in, so a UTF-8 character split
                        // across fragments stays intact.
                        var text = Encoding.UTF8.GetString(message.ToArray());
                        _rx?.Invoke(text);
                        try
                        {
                            Dispatch(JObject.Parse(text));
                        }
                        catch (Exception ex) when (!(ex is WebSocketException))
                        {
                            // A message the handler fails on must not stop the connection.
                            Logger.Exception(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Also reached through cancellation from Dispose, so disposing marks the client
                // closed as well.
                _closed = ex;
                foreach (var p in _pending.Values)
                    p.TrySetException(new WebSocketException("The call-control connection is closed", ex));
            }
        }

        private void Dispatch(JObject message)
        {
            // A message with an id is a reply. One without is a push.
            var id = message.Value<long?>("id");
            if (id.HasValue)
            {
                // The id is unknown or the request already timed out.
                if (!_pending.TryGetValue(id.Value, out var tcs)) return;
                var error = message["error"];
                // Only an object counts as an error. Any other value of "error" resolves as
                // success.
                if (error != null && error.Type == JTokenType.Object)
                {
                    var e = error.ToObject<ErrorDto>();
                    tcs.TrySetException(new PortaClientException(e.Faultcode, e.Faultstring));
                }
                else
                    tcs.TrySetResult(message["result"] ?? new JObject());
                return;
            }
            // The method name is not checked; the keys of params choose the type, and call_info
            // wins over calls_list.
            var p = message["params"] as JObject;
            if (p == null) return;
            if (p["call_info"] != null)
                MessageHandler?.Invoke(p.ToObject<RootCallInfoDto>());
            else if (p["calls_list"] != null)
                MessageHandler?.Invoke(p.ToObject<RootCallListDto>());
        }

        public void Dispose()
        {
            // Cancel first so the pending receive stops and the loop records the connection as
            // closed.
            _cts.Cancel();
            _socket.Dispose();
        }
    }
}
