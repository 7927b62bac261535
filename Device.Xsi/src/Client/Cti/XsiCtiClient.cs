/*
 * Client that runs request/response traffic over one TCP stream, which may be secure, exchanging
 * serialized XML documents. Each request gets a fresh GUID requestId and a TaskCompletionSource in
 * _pendingRequests, then is written under a send lock. A background read loop decodes incoming
 * chunks, cuts them into complete XML documents and dispatches them by root type to the keepalive,
 * response and event handlers. OnResponse completes the matching pending source, and ExecuteAsync
 * turns failed statuses into exceptions. ConnectAsync must run before any request, because
 * SendAsync throws while Stream is null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Device.Xsi.Client.EventArgs;
using Device.Xsi.Client.Cti.Exceptions;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Networking;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Device.Xsi.Client.Cti
{
    public class XsiCtiClient : IDisposable
    {
        /// <summary>
        /// Milliseconds; used both as the connect timeout and as the bound passed when waiting for
        /// each response.
        /// </summary>
        public const int WaitTimeout = 5000;
        /// <summary>
        /// Port keeps this value unless the caller sets it; turning on Secure does not switch it to
        /// DefaultSecurePort.
        /// </summary>
        public const int DefaultPort = 8011;
        public const int DefaultSecurePort = 8012;
        public string Host { get; set; }
        public string Actions { get; set; }
        public string Events { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool Secure { get; set; }
        public TcpClient TcpClient { get; private set; }
        public Stream Stream { get; private set; }
        public int Port
        {
            get;
            set;
        } = DefaultPort;

        public event EventHandler<CtiDataEventArgs> Sent;
        public event EventHandler<CtiDataEventArgs> Received;
        public event EventHandler<SubscriptionEventEventArgs> Subscription;
        public event EventHandler<ChannelTerminatedEventArgs> ChannelTerminated;
        /// <summary>
        /// Keyed by requestId; an entry is added before the request is written and removed by
        /// OnResponse when the matching response arrives.
        /// </summary>
        private readonly ConcurrentDictionary<string, TaskCompletionSource<Response>> _pendingRequests = new ConcurrentDictionary<string, TaskCompletionSource<Response>>();

        /// <summary>
        /// Holds partial XML text between reads; ConnectAsync resets it so text from an earlier
        /// connection cannot join new data.
        /// </summary>
        private readonly ContinuousXmlReader _continuousXmlReader = new ContinuousXmlReader(false);
        /// <summary>
        /// Gives serialized documents the xsp prefix for that namespace.
        /// </summary>
        private static readonly XmlSerializerNamespaces Namespaces = new XmlSerializerNamespaces(
            new[]
            {
                new XmlQualifiedName("xsp", "http://schema.broadsoft.com/XspXMLInterface")
            });
        private readonly XmlDispatcher _dispatcher = new XmlDispatcher();
        /// <summary>
        /// Each instance gets its own fresh GUID strings unless the caller assigns others.
        /// </summary>
        public string PrimaryApplicationId { get; set; } = Guid.NewGuid().ToString();
        public string SecondaryApplicationId { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// Incoming bytes are decoded as UTF-8. The decoder keeps a multi-byte character that is
        /// split across chunks until its remaining bytes arrive.
        /// </summary>
        private static readonly System.Text.Encoding PacketEncoding = System.Text.Encoding.UTF8;
        private readonly Decoder _packetDecoder = PacketEncoding.GetDecoder();
        /// <summary>
        /// Serializes writes, because requests from callers and replies sent from the read loop can
        /// be written at the same time.
        /// </summary>
        private readonly AsyncLock _senderLock = new AsyncLock();

        /// <summary>
        /// Each parsed document is routed to the handler registered for its root type; these three
        /// cover keepalives, responses and events.
        /// </summary>
        public XsiCtiClient()
        {
            _dispatcher.RegisterHandler<keepalive>(OnKeepAlive);
            _dispatcher.RegisterHandler<Response>(OnResponse);
            _dispatcher.RegisterHandler<Event>(OnEvent);
        }
        #region Internal

        /// <summary>
        /// Sends the payload, waits for the response with the same requestId, and returns it only
        /// when Succeded is true; every failure path throws instead.
        /// </summary>
        internal async Task<Response> ExecuteAsync(RequestPayload payload, CancellationToken ct)
        {
            // The pending entry is registered before the bytes are written, so even a very fast
            // response finds it.
            var tcs = await SendRequestAsync(payload);

            // wait for a response!!!
            var result = await tcs.Task.GetResultWithin(WaitTimeout, ct);
            if (!result.Succeded)
            {
                // Worked cases: 401 with no Item gives Unauthorized; 403 or 404 with no Item gives
                // ResourceNotFound; any 4xx with an Item gives a UserFriendlyException; 500 or any
                // status outside 400–499 gives BadStatusCodeException.
                switch (result.statusCode)
                {
                    case int x when 400 <= x && x < 500:
                    {
                        if (result.Item != null)
                        {
                            // The Item of a failed 4xx response is read as an ErrorInfo; its
                            // trimmed summary plus "Error: <code>" after a blank line becomes the
                            // message.
                            var ei = ((XmlElement) result.Item).Deserialize<ErrorInfo>();
                            var summary = ei.summary.SafeTrim() + $"\n\nError: {ei.errorCode}";
                            // For this one error code the server summary is replaced by the fixed
                            // message below.
                            if (ei.errorCode == 4477)
                            {
                                summary =
                                    "This call center does not let agents set their availability.";
                            }
                            throw new UserFriendlyException(summary, new XsiException(ei))
                            {
                                Title = "Could not perform command",
                            };
                        }
                        else
                        {
                            // Only 401 maps to Unauthorized; every other 4xx without error details
                            // is reported as ResourceNotFound.
                            throw new AuthoritiveFailureException(result.statusCode == 401
                                ? AuthoritiveFailureException.FailureType.Unauthorized
                                : AuthoritiveFailureException.FailureType.ResourceNotFound);
                        }
                    }

                    default:
                        throw new BadStatusCodeException(result.statusCode);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs ExecuteAsync, then deserializes the response Item into resultType; the typed
        /// wrapper below casts the object result.
        /// </summary>
        internal async Task<object> ExecuteForResult(
            RequestPayload payload, 
            Type resultType, 
            CancellationToken ct)
        {
            var x = await ExecuteAsync(payload, ct);
            var xml = (XmlElement) x.Item;
            // A successful response with no body yields resultType.GetDefaultValue() instead of a
            // deserialization attempt.
            if (xml == null)
            {
                return resultType.GetDefaultValue();
            }
            return xml.Deserialize(resultType);
        }

        internal async Task<TResponse> ExecuteForResultAsync<TResponse>(RequestPayload payload, CancellationToken ct)
        {
            return (TResponse) await ExecuteForResult(payload, typeof(TResponse), ct);
        }

        /// <summary>
        /// Built from the current Username and Password each time it is read, so changing either
        /// affects the next request.
        /// </summary>
        private byte[] Credentials64 => Encoding.UTF8.GetBytes($"{Username}:{Password}");

        /// <summary>
        /// Returns the completion source without waiting on it, so ExecuteAsync can apply its own
        /// timeout and cancellation to the wait.
        /// </summary>
        internal async Task<TaskCompletionSource<Response>> SendRequestAsync(RequestPayload payload)
        {
            var requestId = Guid.NewGuid().ToString();
            // Every request carries the credentials alongside the payload element, so
            // authentication does not rely on earlier requests.
            var obj = new Request()
            {
                requestId = requestId,
                ItemElementName = ItemChoiceType.credentials,
                Item = Credentials64,
                Item1 = payload.ToXmlElement()
            };

            // RunContinuationsAsynchronously keeps the caller's continuation off the read loop
            // when OnResponse calls SetResult, so slow callers cannot stall the reading of further
            // data.
            var tcs = new TaskCompletionSource<Response>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pendingRequests.TryAdd(requestId, tcs);
            await SendObject(obj);
            return tcs;
        }
        #endregion

        #region Requests
        /// <summary>
        /// Most action requests are built against the Actions base and the current Username; the
        /// calls and dispositions lookups take an explicit userId instead.
        /// </summary>
        public Task SavePersonalRecord(Personal p, CancellationToken ct = default)
        {
            return ExecuteAsync(CtiRequests.SavePersonalRecordRequest(Actions, Username, p), ct);
        }

        public Task DeletePersonalRecord(string id, CancellationToken ct = default)
        {
            return ExecuteAsync(CtiRequests.DeletePersonalRecord(Actions, Username, id), ct);
        }

        public Task SetDispositionCode(string outcome, string callId, CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.SetDispositionCodeRequest(Actions, Username, outcome, callId),
                ct);
        }

        public Task<Supervisors> GetSupervisors(CancellationToken ct = default)
        {
            return ExecuteForResultAsync<Supervisors>(
                CtiRequests.GetSupervisorsRequest(Actions, Username), ct);
        }

        public Task<ACDAgentUnavailableCodes> GetEnterpriseUnavailableCodes(
            string groupId, string serviceProviderId, CancellationToken ct = default)
        {
            return ExecuteForResultAsync<ACDAgentUnavailableCodes>(
                CtiRequests.GetEnterpriseUnavailableCodesRequest(Actions, groupId, serviceProviderId), ct);
        }

        public Task<ACDAgentUnavailableCodes> GetServiceProviderUnavailableCodes(
            string groupId, string serviceProviderId, CancellationToken ct = default)
        {
            return ExecuteForResultAsync<ACDAgentUnavailableCodes>(
                CtiRequests.GetServiceProviderUnavailableCodesRequest(Actions, groupId, serviceProviderId), ct);
        }

        public Task<ACDCallDispostionCodes> GetDispositionCodes(
            string userId, CancellationToken ct = default)
        {
            return ExecuteForResultAsync<ACDCallDispostionCodes>(
                CtiRequests.GetDispositionCodesRequest(Actions, userId), ct);
        }

        public Task ChangePassword(string oldPassword, string newPassword,
            CancellationToken ct = default)
        {
            return ExecuteAsync(CtiRequests.ChangePasswordRequest(Actions, Username,
                    oldPassword, newPassword),
                ct);
        }

        public Task<ACDDNIS> GetAcdDnis(string userId, CancellationToken ct = default)
        {
            return ExecuteForResultAsync<ACDDNIS>(
                CtiRequests.GetAcdDnisRequest(Actions, userId), ct);
        }

        public Task RequestAssistance(CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.RequestAssistanceRequest(Actions, Username), ct);
        }

        public async Task<T> FetchServiceAs<T>(string name, CancellationToken ct = default)
        {
            return (T) await FetchService(name, typeof(T), ct);
        }

        /// <summary>
        /// Shares the services request builder with GetServices: here it names one service, while
        /// GetServices passes null for the full list.
        /// </summary>
        public Task<object> FetchService(string name, Type responseType,
            CancellationToken ct = default)
        {
            return ExecuteForResult(CtiRequests.GetServicesRequest(Actions, Username,
                        name),
                    responseType, ct);
        }

        public Task DeleteService(string name, CancellationToken ct = default)
        {
            return ExecuteAsync(CtiRequests.DeleteServiceRequest(Actions, Username, name), ct);
        }

        public Task AddService(string name, object payload, CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.AddServiceRequest(Actions, Username, name, payload), ct);
        }

        public Task UpdateService(string name, object payload, CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.UpdateServiceRequest(Actions, Username, name, payload), ct);
        }

        public Task<Services> GetServices(CancellationToken ct = default)
        {
            return ExecuteForResultAsync<Services>(
                CtiRequests.GetServicesRequest(Actions, Username, null), ct);
        }

        public Task<Calls> GetCalls(string userId, CancellationToken ct = default)
        {
            return ExecuteForResultAsync<Calls>(CtiRequests.GetCallsRequest(Actions, userId),
                ct);
        }

        public Task<AccessDevices1> GetDeviceProfile(CancellationToken ct = default)
        {
            return ExecuteForResultAsync<AccessDevices1>(
                CtiRequests.GetDeviceProfileRequest(Actions, Username), ct);
        }

        public Task<Response> PostBusyLampField(BusyLampField blf, CancellationToken ct = default)
        {
            return ExecuteAsync(CtiRequests.PostBusyLampFieldRequest(Actions, Username, blf),
                ct);
        }

        public Task<BusyLampField> GetBusyLampField(CancellationToken ct = default)
        {
            return ExecuteForResultAsync<BusyLampField>(
                CtiRequests.GetBusyLampFieldRequest(Actions, Username), ct);
        }

        public Task<CallLogs> GetCallLogs(CancellationToken ct = default)
        {
            return ExecuteForResultAsync<CallLogs>(
                CtiRequests.GetCallLogsRequest(Actions, Username), ct);
        }

        /// <summary>
        /// startZeroBased and count select a page of entries, 1000 by default; extras is handed to
        /// the request builder unchanged, and the string picks the directory kind.
        /// </summary>
        public Task<Personal> GetPersonalDirectories(
            CancellationToken ct,
            int startZeroBased = 0,
            int count = 1000, Dictionary<string, string> extras = null)
        {
            return ExecuteForResultAsync<Personal>(
                CtiRequests.GetGroupDirectoriesRequest(Actions, Username, "personal",
                    startZeroBased, count, extras),
                ct);
        }

        public Task<EnterpriseCommon> GetEnterpriseCommonDirectories(
            CancellationToken ct,
            int startZeroBased = 0,
            int count = 1000, Dictionary<string, string> extras = null)
        {
            return ExecuteForResultAsync<EnterpriseCommon>(
                CtiRequests.GetGroupDirectoriesRequest(Actions, Username, "enterprisecommon",
                    startZeroBased, count, extras),
                ct);
        }

        public Task<GroupCommon> GetGroupCommonDirectories(
            CancellationToken ct,
            int startZeroBased = 0,
            int count = 1000, Dictionary<string, string> extras = null)
        {
            return ExecuteForResultAsync<GroupCommon>(
                CtiRequests.GetGroupDirectoriesRequest(Actions, Username, "groupcommon",
                    startZeroBased, count, extras),
                ct);
        }

        public Task<Enterprise> GetEnterpriseDirectories(
            CancellationToken ct,
            int startZeroBased = 0,
            int count = 1000, Dictionary<string, string> extras = null)
        {
            return ExecuteForResultAsync<Enterprise>(
                CtiRequests.GetGroupDirectoriesRequest(Actions, Username, "enterprise",
                    startZeroBased, count, extras),
                ct);
        }

        public Task<Group> GetGroupDirectories(
            CancellationToken ct,
            int startZeroBased = 0,
            int count = 1000, Dictionary<string, string> extras = null)
        {
            return ExecuteForResultAsync<Group>(
                CtiRequests.GetGroupDirectoriesRequest(Actions, Username, "group", startZeroBased,
                    count, extras),
                ct);
        }

        public Task<Response> HoldCall(string callId, CancellationToken ct = default(CancellationToken))
        {
            return ExecuteAsync(CtiRequests.HoldRequest(Actions, Username, callId), ct);
        }

        public Task<Response> ReleaseCall(string callId, CancellationToken ct = default)
        {
            return ExecuteAsync(CtiRequests.ReleaseRequest(Actions, Username, callId), ct);
        }

        public Task<CallStartInfo> Dial(string address, string location, string locationAddress,
            string origin, CancellationToken ct = default)
        {
            return ExecuteForResultAsync<CallStartInfo>(
                CtiRequests.DialRequest(Actions, Username, address, location, locationAddress,
                    origin), ct);
        }

        public Task<Profile> GetProfile(CancellationToken ct = default)
        {
            return ExecuteForResultAsync<Profile>(CtiRequests.GetProfileRequest(Actions, Username), ct);
        }

        public Task<Response> Talk(string callId, CancellationToken ct = default)
        {
            return ExecuteAsync(CtiRequests.TalkRequest(Actions, Username, callId), ct);
        }

        public Task<Response> Conference(string heldCallId, string consultCallId,
            CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.ConferenceRequest(Actions, Username, heldCallId,
                    consultCallId), ct);
        }

        public Task<Response> ConsultTransfer(string heldCallId, string consultCallId,
            CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.ConsultTransferRequest(Actions, Username, heldCallId,
                    consultCallId), ct);
        }

        public Task<Response> BlindTransfer(string callId, string address,
            CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.BlindTransferRequest(Actions, Username, callId, address),
                ct);
        }

        public Task<Response> TransmitDtmf(string callId, string digits,
            CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.TransmitDtmfRequest(Actions, Username, callId, digits), ct);
        }

        public Task<CallStartInfo> DirectedCallPickup(string address,
            CancellationToken ct = default)
        {
            return ExecuteForResultAsync<CallStartInfo>(
                CtiRequests.DirectedCallPickupRequest(Actions, Username, address),
                ct);
        }

        /// <summary>
        /// Channel requests go to the Events base rather than Actions; expires defaults to 660 and
        /// is sent with the request.
        /// </summary>
        public async Task<XsiCtiChannel> AddChannelAsync(string channelSetId,
            CancellationToken ct = default, int expires = 660)
        {
            var c = await ExecuteForResultAsync<Channel>(
                CtiRequests.AddChannelRequest(Events, channelSetId, expires, 100, 1), ct);
            // The channel wrapper keeps a reference to this client together with the channel set
            // id and the returned channel.
            return new XsiCtiChannel(this, channelSetId, c);
        }

        public Task CallCenterRequest(CallCenter cc, CancellationToken ct = default)
        {
            return ExecuteAsync(
                CtiRequests.CallCenterRequest(Actions, Username, cc), ct);
        }

        #endregion

        #region Connectivity
        /// <summary>
        /// Can be called again after Disconnect; the reader and decoder are cleared first so no
        /// leftover bytes or text from an old stream are parsed.
        /// </summary>
        public async Task ConnectAsync()
        {
            _continuousXmlReader.Reset();
            _packetDecoder.Reset();
            // The connect attempt is given WaitTimeout as its timeout and Secure decides whether
            // the stream is secured.
            var (client, stream) = await TcpClientFactory.Default.Connect(Host, Port,
                TimeSpan.FromMilliseconds(WaitTimeout),
                Secure);
            TcpClient = client;
            Stream = stream;
            // Stream must be assigned before the loop starts because the lambda reads it; each
            // read of up to 1024 bytes is handed to OnDataAsync.
            RunningTask = RunningTask.Start(
                ct => Stream.ReadForeverAsync(ct, OnDataAsync, 1024), null);
            // Starting the keepalive clock at connect time keeps the timestamp from being left at
            // DateTime.MinValue or at a value from a previous connection.
            LastKeepAlive = DateTime.Now;
        }

        private RunningTask RunningTask { get; set; }

        /// <summary>
        /// Any failure while stopping the read loop is swallowed so that the stream and client are
        /// always released; later sends then throw until ConnectAsync runs again.
        /// </summary>
        public async Task Disconnect()
        {
            try
            {
                if (RunningTask != null)
                {
                    // The loop is cancelled and awaited before the stream is disposed, so it is
                    // not reading from a disposed stream.
                    await RunningTask.CancelAndWait(true);
                    RunningTask.Dispose();
                    RunningTask = null;
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                Stream?.Dispose();
                TcpClient?.Dispose();
                Stream = null;
                TcpClient = null;
            }
        }

        private readonly object _lastKeepAliveLock = new object();
        /// <summary>
        /// Written by the keepalive handler on the read loop and read from other threads, so every
        /// access goes through the lock.
        /// </summary>
        private DateTime _lastKeepAlive = DateTime.MinValue;

        public DateTime LastKeepAlive
        {
            get
            {
                lock (_lastKeepAliveLock)
                {
                    return _lastKeepAlive;
                }
            }
            set
            {
                lock (_lastKeepAliveLock)
                {
                    _lastKeepAlive = value;
                }
            }
        }

        /// <summary>
        /// The serialised text is sent as UTF-8, and received text is decoded as UTF-8 as well.
        /// </summary>
        private Task SendObject<T>(T obj)
        {
            // Serialized with the xsp namespace prefix; the Sent event receives exactly these
            // bytes.
            var xml = obj.SerializeToXml(Namespaces);
            var bytes = Encoding.UTF8.GetBytes(xml);
            return SendAsync(bytes);
        }

        private async Task SendAsync(byte[] bytes)
        {
            using (await _senderLock.LockAsync())
            {
                // Checked inside the lock, so a send that started before Disconnect cleared the
                // stream fails with this exception rather than a null reference.
                if (Stream == null)
                {
                    throw new InvalidOperationException("Stream == null!");
                }
                await Stream.WriteAsync(bytes, 0, bytes.Length);
            }
            // Raised outside the lock and only after a successful write, so slow handlers do not
            // hold up other senders.
            Sent?.Invoke(this, new CtiDataEventArgs(bytes));
        }

        /// <summary>
        /// Called by the read loop for each chunk; bytes go through the decoder, then the XML
        /// reader, which returns only documents that are complete so far.
        /// </summary>
        private async Task OnDataAsync(byte[] bytes, int bytesRead)
        {
            // Copies just the bytesRead valid bytes, so Received handlers get an array of exact
            // length.
            var actual = new byte[bytesRead];
            Array.Copy(bytes, actual, bytesRead);
            Received?.Invoke(this, new CtiDataEventArgs(actual));
            
            // Sized for the worst case of this chunk; charCount gives the number actually
            // produced, which is smaller when a character is still incomplete.
            var chars = new char[PacketEncoding.GetMaxCharCount(actual.Length)];
            var charCount = _packetDecoder.GetChars(actual, 0, actual.Length, chars, 0);
            var s = new string(chars, 0, charCount);
            // A document split over reads is dispatched once its end arrives; one chunk holding
            // two documents dispatches both, in order and one after another.
            foreach (var doc in _continuousXmlReader.Append(s))
            {
                await _dispatcher.DispatchDocument(doc);
            }
        }

        /// <summary>
        /// The event body is read as a BaseEvent; event types other than the two below are ignored.
        /// </summary>
        private async Task OnEvent(Event arg)
        {
            var e = arg.Item.Deserialize<BaseEvent>();

            if (e is ChannelTerminatedEvent cte)
            {
                ChannelTerminated?.Invoke(this, new ChannelTerminatedEventArgs(cte.channelId, cte.reason));
            }
            else if (e is SubscriptionEvent se)
            {
                // The acknowledgement reuses the event's requestId and reports status 200 for its
                // eventID.
                var er = new EventResponse()
                {
                    requestId = arg.requestId,
                    Item = new EventResponse1()
                    {
                        eventID = se.eventID,
                        statusCode = 200,
                        reason = "OK"
                    }.ToXmlElement()
                };
                // The acknowledgement is written before subscribers run, so a slow Subscription
                // handler does not delay it.
                await SendObject(er);
                Subscription?.Invoke(this, new SubscriptionEventEventArgs(se));
            }
        }

        private Task OnResponse(Response arg)
        {
            // TryRemove completes each request at most once; responses whose requestId is not
            // pending are dropped.
            if (_pendingRequests.TryRemove(arg.requestId, out var tcs))
            {
                tcs.SetResult(arg);
            }

            return Task.CompletedTask;
        }

        private Task OnKeepAlive(keepalive arg)
        {
            // The timestamp is updated before replying, so it reflects receipt even if the reply
            // write fails.
            LastKeepAlive = DateTime.Now;
            var ka = new keepaliveResponse()
            {
                requestId = arg.requestId
            };

            return SendObject(ka);
        }
        #endregion

        /// <summary>
        /// Releases the connection and the read loop task without cancelling and awaiting it as
        /// Disconnect does, and leaves the properties set.
        /// </summary>
        public void Dispose()
        {
            TcpClient?.Dispose();
            Stream?.Dispose();
            RunningTask?.Dispose();
        }
    }
}
