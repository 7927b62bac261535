/*
 * Opens a long-lived XSI event channel over HTTP and turns its streamed XML into typed callbacks.
 * Initialize posts a channel request and keeps the response body open. A background RunningTask
 * reads that body in chunks and feeds each chunk to a ContinuousXmlReader, whose completed
 * documents go to an XmlDispatcher routing Channel, BaseEvent and ChannelHeartBeat to their
 * handlers and anything else to OnUnknown. Initialize returns only once OnChannel confirms a
 * channel id or the reader loop faults. Subscription and heartbeat calls are separate requests
 * through the same XsiHttpClient, keyed by ChannelSetId or the confirmed Id.
 */
using Device.Xsi.Client;
using Device.Xsi.Client.EventArgs;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;

namespace Device.Xsi.Client.Http
{
    public class XsiHttpChannel : IDisposable
    {
        /// <summary>
        /// Unknown is the default until Initialize sets Initializing; OnChannel moves to Ready, and
        /// a failing reader loop moves to Faulted.
        /// </summary>
        public enum ChannelState
        {
            Unknown,
            Initializing,
            Ready,
            Faulted
        }

        /// <summary>
        /// Read size per chunk; chunks need not line up with XML documents, so each one is handed
        /// to the continuous reader in arrival order.
        /// </summary>
        public const int BufferSize = 4096;

        public AsyncErrorHandler ErrorHandler;

        public object SyncRoot { get; } = new object();
        /// <summary>
        /// Stays DateTime.MinValue until the first new channel id or heartbeat arrives; OnChannel
        /// and OnHeartbeat write it under SyncRoot.
        /// </summary>
        public DateTime LastHeartBeatTime { get; set; } = DateTime.MinValue;
        public int HeartbeatTimeout { get; set; } = 10000;

        /// <summary>
        /// Kept as a field so the body stream stays open for the reader loop after Initialize
        /// returns; released in Dispose.
        /// </summary>
        private HttpResponseMessage _streamingResponse;
        private readonly ContinuousXmlReader _continuousXmlReader = new ContinuousXmlReader(false);
        private readonly XmlDispatcher _dispatcher = new XmlDispatcher();
        private RunningTask _runningTask;
        /// <summary>
        /// Completed by OnChannel or faulted by the reader loop; Initialize awaits it, so it
        /// decides whether Initialize succeeds or throws.
        /// </summary>
        private TaskCompletionSource<bool> _initializedCompletionSource;
        private ChannelState _state;

        /// <summary>
        /// The dispatcher picks a handler by the deserialized document type; unregistered documents
        /// fall through to OnUnknown.
        /// </summary>
        public XsiHttpChannel(string channelSetId, XsiHttpClient xsi)
        {
            XsiHttpClient = xsi;
            ChannelSetId = channelSetId;

            _dispatcher.RegisterHandler<Device.Xsi.Client.Channel>(OnChannel);
            _dispatcher.RegisterHandler<BaseEvent>(OnEvent);
            _dispatcher.RegisterHandler<ChannelHeartBeat>(OnHeartbeat);
            _dispatcher.Fallback = OnUnknown;
        }

        public string ChannelSetId { get; }
        public XsiHttpClient XsiHttpClient { get; }

        public string Id { get; set; }

        /// <summary>
        /// StateChanged fires only on an actual change, so repeated channel confirmations that
        /// reassert Ready raise no event.
        /// </summary>
        public ChannelState State
        {
            get => _state;
            private set
            {
                if (_state != value)
                {
                    _state = value;
                    StateChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }

        public event EventHandler StateChanged;
        public event EventHandler<SubscriptionEventEventArgs> Subscription;

        /// <summary>
        /// Maps the heartbeat element in the xsi namespace so the dispatcher can deserialize it and
        /// route it to OnHeartbeat.
        /// </summary>
        [XmlRoot(ElementName = "ChannelHeartBeat", Namespace = "http://schema.broadsoft.com/xsi")]
        public class ChannelHeartBeat
        {
            [XmlAttribute(AttributeName = "xmlns")]
            public string Xmlns { get; set; }
        }

        /// <summary>
        /// Exceptions from cancelling are swallowed and the task is always disposed and cleared, so
        /// calling Stop again, or before Initialize, does nothing.
        /// </summary>
        public async Task Stop()
        {
            if (_runningTask != null)
            {
                try
                {
                    await _runningTask.CancelAndWait(true);
                }
                catch { }
                finally
                {
                    _runningTask.Dispose();
                    _runningTask = null;
                }
            }
        }

        /// <summary>
        /// Requests a channel with priority 1, weight 100 and a 3600 expiry, then blocks until the
        /// server's Channel document confirms it.
        /// </summary>
        public async Task Initialize()
        {
            State = ChannelState.Initializing;

            var channel = new Device.Xsi.Client.Channel
            {
                channelSetId = ChannelSetId,
                priority = 1,
                prioritySpecified = true,
                weight = 100,
                weightSpecified = true,
                expires = 3600,
                expiresSpecified = true,
            };

            // get response header. do not download the body because we need to keep the stream
            _streamingResponse = await XsiHttpClient.StreamingRequestAsync(HttpMethod.Post, XsiHttpClient.Events, "channel", channel.SerializeToXml());

            // Created before the loop starts so that the first Channel document finds it.
            // RunContinuationsAsynchronously keeps the code awaiting Initialize from running
            // inline on the reader loop when OnChannel completes it.
            _initializedCompletionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            _runningTask = RunningTask.Start
            (
                async ct =>
                {
                    try
                    {
                        var buffer = new byte[BufferSize];
                        // Racing reads against this task lets cancellation end the loop even if a
                        // pending read does not react to the token.
                        var cancelled = ct.WhenCanceled();

                        var stream = await _streamingResponse.Content.ReadAsStreamAsync();
                        try
                        {
                            while (true)
                            {
                                var readTask = stream.ReadAsync(buffer, 0, buffer.Length, ct);
                                var result = await Task.WhenAny(cancelled, readTask);
                                if (result == cancelled)
                                {
                                    return;
                                }
                                // WhenAny returned readTask, so Result does not block; a faulted
                                // read rethrows here and reaches the catch below.
                                var size = readTask.Result;
                                if (size == 0)
                                {
                                    throw new InvalidOperationException("XSI channel stream ended");
                                }
                                var line = Encoding.UTF8.GetString(buffer, 0, size);
                                XsiHttpClient.RaiseResponsne(new HttpResponseEventArgs(_streamingResponse, line, _streamingResponse.StatusCode));
                                // ParseStreaming currently always returns true, so the loop ends
                                // only by cancellation, a thrown read or dispatch error, or the
                                // stream faulting; a zero-byte read (end of stream) throws
                                // above and faults the channel.
                                if (!await ParseStreaming(line))
                                {
                                    break;
                                }
                            }
                        }
                        catch
                        {
                            // Errors raised while cancelling are dropped, so Stop ends the loop
                            // gracefully; any other error goes to the outer catch.
                            if (!ct.IsCancellationRequested)
                            {
                                throw;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Faults the initialization task so a pending Initialize throws, marks the
                        // channel Faulted, logs, and rethrows to the running task.
                        _initializedCompletionSource.TrySetException(ex);
                        State = ChannelState.Faulted;
                        Logger.Exception(ex);
                        throw;
                    }
                    Logger.Debug("XSI Channel has finished gracefully");
                }
             );

            await _initializedCompletionSource.Task;
        }

        public Task SendHeartbeat()
        {
            // Id is only known once the channel is Ready, so earlier calls complete without
            // sending anything.
            if(State != ChannelState.Ready)
            {
                return Task.CompletedTask;
            }
            return XsiHttpClient.RequestAsync(HttpMethod.Put, XsiHttpClient.Events, $"channel/{Id}/heartbeat");
        }

        /// <summary>
        /// Renews an existing subscription with a PUT on its id, tied to this channel set and,
        /// unlike Subscribe, marked with a User target type.
        /// </summary>
        public Task<Device.Xsi.Client.Subscription> UpdateSubscription(string subscriptionId, EventPackage eventName, int expires = 3600, bool usePrimaryAppId = true)
        {
            var subscription = new Subscription
            {
                Item = ChannelSetId,
                applicationId = usePrimaryAppId ? XsiHttpClient.PrimaryApplicationId : XsiHttpClient.SecondaryApplicationId,
                @event = eventName,
                eventSpecified = true,
                targetIdType = EntityType.User,
                targetIdTypeSpecified = true,
                expires = expires,
            };

            return XsiHttpClient.RequestAsAsync<Subscription, Device.Xsi.Client.Subscription>(HttpMethod.Put, XsiHttpClient.Events, $"subscription/{subscriptionId}", subscription);
        }

        public Task Unsubscribe(string subscriptionId)
        {
            return XsiHttpClient.RequestAsync(HttpMethod.Delete, XsiHttpClient.Events, $"subscription/{subscriptionId}");
        }

        /// <summary>
        /// Creates a subscription for the user with a POST, delivering its events on this channel
        /// set.
        /// </summary>
        public Task<Device.Xsi.Client.Subscription> Subscribe(string userId, EventPackage eventName, int expires = 3600, bool usePrimaryAppId = true)
        {
            var subscription = new Subscription
            {
                Item = ChannelSetId,
                applicationId = usePrimaryAppId ? XsiHttpClient.PrimaryApplicationId : XsiHttpClient.SecondaryApplicationId,
                @event = eventName,
                eventSpecified = true,
                expires = expires,
            };

            return XsiHttpClient.RequestAsAsync<Subscription, Device.Xsi.Client.Subscription>(HttpMethod.Post, XsiHttpClient.Events, $"user/{userId}", subscription);
        }

        /// <summary>
        /// Dispatches each completed document in order, awaiting each handler. A handler exception,
        /// such as a channel-terminated event, propagates into the reader loop and faults the
        /// channel.
        /// </summary>
        internal async Task<bool> ParseStreaming(string line)
        {
            foreach (var doc in _continuousXmlReader.Append(line))
            {
                await _dispatcher.DispatchDocument(doc);
            }
            return true;
        }

        private Task OnHeartbeat(ChannelHeartBeat arg)
        {
            Logger.Trace($"arg: {arg}");
            lock (SyncRoot)
            {
                LastHeartBeatTime = DateTime.Now;
            }
            return Task.CompletedTask;
        }

        private Task OnUnknown(string arg)
        {
            Logger.Trace("arg: " + arg);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Each subscription event is acknowledged with status 200 before listeners run. If the
        /// acknowledgement request throws, listeners are skipped and the channel faults.
        /// </summary>
        private async Task OnEvent(BaseEvent arg)
        {
            Logger.Trace($"arg: {arg}");
            if (arg is ChannelTerminatedEvent cte)
            {
                throw new Exception($"Channel terminated! {cte.reason}");
            }
            if (arg is SubscriptionEvent se)
            {
                // confirm subscription event
                var eventResponse = new EventResponse1
                {
                    eventID = se.eventID,
                    statusCode = 200,
                    reason = "OK",
                };

                await XsiHttpClient.RequestAsync(HttpMethod.Post, XsiHttpClient.Events, "channel/eventresponse", eventResponse.SerializeToXml());

                // and then call event listeners
                Subscription?.Invoke(this, new SubscriptionEventEventArgs(se));
            }
        }

        /// <summary>
        /// Completion is signalled only when the id changes. With Id null and channelId "abc", the
        /// heartbeat time is reset and Initialize completes. A later Channel with "abc" only
        /// reasserts Ready.
        /// </summary>
        private Task OnChannel(Device.Xsi.Client.Channel arg)
        {
            bool raiseInitializer;
            lock (SyncRoot)
            {
                raiseInitializer = !string.Equals(Id, arg.channelId);

                Id = arg.channelId;
                State = ChannelState.Ready;

                if (raiseInitializer)
                {
                    LastHeartBeatTime = DateTime.Now;
                }
            }
            if (raiseInitializer)
            {
                // Called outside the lock. TrySetResult tolerates a source that is already
                // completed or faulted.
                _initializedCompletionSource?.TrySetResult(true);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Releases the response and the task without waiting; Stop is the path that cancels the
        /// loop and waits for it to end.
        /// </summary>
        public void Dispose()
        {
            _streamingResponse?.Dispose();
            _runningTask?.Dispose();
        }
    }
}
