/*
 * Sends XML requests to a REST server on behalf of one user, whose Username forms the path of most
 * typed calls. A caller builds the client, or lets InitializeWith do so, runs Initialize to
 * resolve the actions and events hosts, then calls the typed methods, which format a path and go
 * through RequestAsync or the RequestAsAsync overloads for XML serialization. Every message is
 * built by CreateMessage, which adds the version segment and authorization and, for events and
 * streaming traffic, connects by resolved address while keeping the Host header. A 3xx is either
 * followed inside RequestAsync or thrown as RedirectException, which InitializeWith catches to
 * retry on the new server. Failed responses become UserFriendlyException, HttpResponseException or
 * AuthoritiveFailureException depending on the method and status.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Device.Xsi.Client.EventArgs;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;

namespace Device.Xsi.Client.Http
{
    public partial class XsiHttpClient : IDisposable
    {
        public class ErrorEventArgs : System.EventArgs
        {
            public Exception Error { get; set; }
        }

        /// <summary>
        /// _httpClient serves action requests, _eventsHttpClient serves requests whose type equals
        /// Events, and _streamingHttpClient serves StreamingRequestAsync, keeping long-held streams
        /// apart from ordinary calls.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly HttpClient _streamingHttpClient;
        private readonly HttpClient _eventsHttpClient;

        /// <summary>
        /// Inserted after the type segment of every request path built by CreateMessage.
        /// </summary>
        private const string Version = "v2.0";
        private const int DefaultTimeout = 15;
        /// <summary>
        /// Takes the place of the leading slash for streaming request paths; see CreateMessage.
        /// </summary>
        private const string StreamingUrlPart = "/com.broadsoft.async/";

        /// <summary>
        /// When true, RequestAsync resolves a 3xx target and repeats the request there; when false
        /// it throws RedirectException, which InitializeWith relies on to switch servers.
        /// </summary>
        public bool FollowRedirect { get; set; }

        /// <summary>
        /// Request is raised only by RequestAsync, before sending; Response is raised by
        /// RequestAsync for every response, error or not, and by StreamingRequestAsync only on
        /// failure.
        /// </summary>
        public event EventHandler<HttpRequestEventArgs> Request;
        public event EventHandler<HttpResponseEventArgs> Response;

        /// <summary>
        /// Lets other code in the assembly raise Response with this client as sender.
        /// </summary>
        internal void RaiseResponsne(HttpResponseEventArgs r)
        {
            Response?.Invoke(this, r);
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string PrimaryApplicationId { get; set; }
        public string SecondaryApplicationId { get; set; }
        /// <summary>
        /// Actions and Events are the type path segment passed to requests; RequestAsync compares
        /// type with Events to choose the events endpoint and client.
        /// </summary>
        public string Actions { get; }
        public string Events { get; }



        /// <summary>
        /// Builds a fresh client per attempt, runs Initialize and then func, and returns func's
        /// result with the live client, which the caller then owns and must dispose. A
        /// RedirectException from either step moves server to the redirect target and tries again;
        /// any other exception disposes the client and rethrows.
        /// </summary>
        public static async Task<Tuple<T, XsiHttpClient>> InitializeWith<T>(Func<XsiHttpClient, Task<T>> func, string username, string password, string accessToken, string server,
            string eventsServer = null, string userAgent = null, int maxRedirects = 2)
        {
            // i runs from 0 to maxRedirects inclusive, so the default of 2 allows three attempts:
            // the first request plus two redirects.
            for (int i = 0; i <= maxRedirects; i++)
            {
                // FollowRedirect is forced off so a redirect surfaces as RedirectException here
                // instead of being followed inside the client.
                var xsi = new XsiHttpClient(server, eventsServer)
                {
                    Username = username,
                    Password = password,
                    AccessToken = accessToken,
                    FollowRedirect = false,
                    UserAgent = userAgent
                };

                try
                {
                    await xsi.Initialize();
                    return new Tuple<T, XsiHttpClient>(await func(xsi), xsi);
                }
                catch (Exception e)
                {
                    if (e is RedirectException redirect)
                    {
                        var oldServer = server;
                        // Keeps the scheme, host and port of the redirect target but replaces its
                        // path with the Actions value, giving the base URL for the next attempt.
                        var builder = new UriBuilder(new Uri(redirect.NewUrl)) { Path = xsi.Actions };
                        server = builder.ToString();

                        // The events server follows the redirect only when it shared a host,
                        // compared case-insensitively, with the old actions server; a separately
                        // hosted events server is left as it is.
                        if (!eventsServer.IsNullOrEmpty() && new Uri(eventsServer).Host.Equals(new Uri(oldServer).Host, StringComparison.OrdinalIgnoreCase))
                        {
                            builder.Path = xsi.Events;
                            eventsServer = builder.ToString();
                        }

                        // Each redirected attempt disposes its own client before the next one is
                        // built.
                        xsi.Dispose();
                        continue;
                    }

                    xsi.Dispose();
                    throw;
                }
            }

            // Reached only when every attempt ended in a redirect, for example three redirects in
            // a row with maxRedirects of 2.
            throw new AuthoritiveFailureException(AuthoritiveFailureException.FailureType.Unknown);
        }

        /// <summary>
        /// When true, events and streaming requests go to the configured host name instead of the
        /// address chosen by Initialize.
        /// </summary>
        public bool IsCustomEventsUrl { get;  }

        /// <summary>
        /// Pairs each base Uri with one address picked by ResolveDns; both stay null until
        /// Initialize has run, and CreateMessage reads them for every request.
        /// </summary>
        public Tuple<Uri, IPAddress> ActionsEndpoint { get; private set; }
        public Tuple<Uri, IPAddress> EventsEndpoint { get; private set;  }

        public string AccessToken { get; set; }
        public string UserAgent { get; set; }

        public Uri ActionsBaseUri { get; }

        public Uri EventsBaseUri { get;  }

        /// <summary>
        /// Must complete before any request, since the request methods build messages from
        /// ActionsEndpoint and EventsEndpoint.
        /// </summary>
        public async Task Initialize()
        {
            // Both lookups run at once; Task.WhenAll keeps argument order, so arr[0] belongs to
            // the actions host and arr[1] to the events host.
            var arr = await Task.WhenAll(ResolveDns(ActionsBaseUri), ResolveDns(EventsBaseUri));
            EventsEndpoint = new Tuple<Uri, IPAddress>(EventsBaseUri, arr[1]);
            ActionsEndpoint = new Tuple<Uri, IPAddress>(ActionsBaseUri, arr[0]);
        }

		public XsiHttpChannel CreateChannel()
		{
			// Without an id, a new GUID string becomes the channel set id.
			return CreateChannel(Guid.NewGuid().ToString());
		}

		public XsiHttpChannel CreateChannel(string channelSetId)
		{
			return new XsiHttpChannel(channelSetId, this);
		}
        
        public Task Talk(string callId)
        {
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/calls/{callId}/Talk");
        }

        public Task Conference(string heldCallId, string consultCallId)
        {
            // The payload lists both calls as participants, while the URL names only
            // consultCallId.
            var payload = new Conference()
            {
                conferenceParticipantList = new[]
                {

                    new ConferenceParticipant() {callId = heldCallId},
                    new ConferenceParticipant() {callId = consultCallId}
                }
            }.SerializeToXml();

            return RequestAsync(HttpMethod.Post, Actions, $"user/{Username}/calls/Conference/{consultCallId}", payload);
        }

        public Task SetCallForwardingNoAnswer(CallForwardingNoAnswer payload)
        {
            var xml = payload.SerializeToXml();
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/services/callforwardingnoanswer", xml);
        }

        public Task<CallLogs> GetCallLogs()
        {
            var uri = $"user/{Username}/directories/calllogs";

            return RequestAsAsync<string, CallLogs>(HttpMethod.Get, Actions, uri);
        }

        public Task SavePersonalRecord(Personal p)
        {
            var payload = p.SerializeToXml();
            return RequestAsync(HttpMethod.Post, Actions, $"user/{Username}/directories/personal", payload);
        }

        public Task DeletePersonalRecord(string id)
        {
            return RequestAsync(HttpMethod.Delete, Actions, $"user/{Username}/directories/personal/{Uri.EscapeDataString(id)}");
        }


        public Task<Personal> GetPersonalDirectories(int startZeroBased = 0, int count = 1000, System.Collections.Generic.Dictionary<string, string> filter = null)
        {
            return GetDirectories<Personal>("personal", startZeroBased, count, filter);
        }


        public Task<EnterpriseCommon> GetEnterpriseCommonDirectories(int startZeroBased = 0, int count = 1000, System.Collections.Generic.Dictionary<string, string> filter = null)
        {
            return GetDirectories<EnterpriseCommon>("enterprisecommon", startZeroBased, count, filter);
        }

        public Task<GroupCommon> GetGroupCommonDirectories(int startZeroBased = 0, int count = 1000, System.Collections.Generic.Dictionary<string, string> filter = null)
        {
            return GetDirectories<GroupCommon>("groupcommon", startZeroBased, count, filter);
        }

        public Task<Enterprise> GetEnterpriseDirectories(int startZeroBased = 0, int count = 1000, System.Collections.Generic.Dictionary<string, string> filter = null)
        {
            return GetDirectories<Enterprise>("enterprise", startZeroBased, count, filter);
        }

        public Task<Group> GetGroupDirectories(int startZeroBased = 0, int count = 1000, System.Collections.Generic.Dictionary<string, string> filter = null)
        {
            return GetDirectories<Group>("group", startZeroBased, count, filter);
        }


        public Task<T> GetDirectories<T>(string mode, int startZeroBased = 0, int count = 1000, System.Collections.Generic.Dictionary<string, string> filter = null)
        {
            // The wire start index is one-based: startZeroBased 0 with count 50 yields
            // start=1&results=50. Each filter pair is appended verbatim as key=value, so a filter
            // {a: b} in group mode gives user/{Username}/directories/group?start=1&results=50&a=b.
            System.Collections.Generic.List<string> queryString = new System.Collections.Generic.List<string>
            {
                $"start={startZeroBased + 1}",
                $"results={count}"
            };

            if (filter != null)
            {
                filter.ForEach(f => { queryString.Add(f.Key + "=" + f.Value); });
            }

            var uri = $"user/{Username}/directories/" + mode + "?" + string.Join("&", queryString);

            return RequestAsAsync<string, T>(HttpMethod.Get, Actions, uri);
        }

        public Task BlindTransfer(string callId, string address)
        {
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/calls/{callId}/BlindTransfer?address={System.Web.HttpUtility.UrlEncode(address)}");
        }

        public Task ConsultTransfer(string heldCallId, string consultCallId)
        {
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/calls/{heldCallId}/ConsultTransfer/{consultCallId}");
        }

        public Task TransmitDtmf(string callId, string dtmf)
        {
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/calls/{callId}/TransmitDTMF?PlayDTMF={System.Web.HttpUtility.UrlEncode(dtmf)}");
        }

        public Task Hangup(string callId)
        {
            return RequestAsync(HttpMethod.Delete, Actions, $"user/{Username}/calls/{callId}");
        }

        public Task SetDispositionCode(string outcome, string callId = null)
        {
            // A null or empty callId targets the user-level disposition code path; otherwise the
            // code is applied to that call.
            var uri = callId.IsNullOrEmpty() ? $"user/{Username}/calls/dispositioncode/{outcome}" : $"user/{Username}/calls/{callId}/dispositioncode/{outcome}";
            return RequestAsync(HttpMethod.Put, Actions, uri);
        }

        public Task Hold(string callId)
        {
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/calls/{callId}/Hold");
        }

        public Task<Calls> GetCalls(string userId)
        {
            // Uses the userId argument rather than Username, so calls of a user other than this
            // client's own can be requested.
            return RequestAsAsync<string, Calls>(HttpMethod.Get, Actions, $"user/{userId}/calls");
        }

        public Task<Supervisors> GetSupervisors()
        {
            return RequestAsAsync<string, Supervisors>(HttpMethod.Get, Actions, $"user/{Username}/directories/supervisors");
        }

        public Task<ACDAgentUnavailableCodes> GetEnterpriseUnavailableCodes(string groupId, string entId)
        {
            return
                RequestAsAsync<string, ACDAgentUnavailableCodes>(HttpMethod.Get, Actions,
                    $"group/{groupId}/services/callcenter/unavailablecodes?enterpriseId={entId}");
        }

        /// <summary>
        /// Same path as GetEnterpriseUnavailableCodes, differing only in the serviceProviderId
        /// query parameter.
        /// </summary>
        public Task<ACDAgentUnavailableCodes> GetServiceProviderUnavailableCodes(string groupId, string serviceProviderId)
        {
            return
                RequestAsAsync<string, ACDAgentUnavailableCodes>(HttpMethod.Get, Actions,
                    $"group/{groupId}/services/callcenter/unavailablecodes?serviceProviderId={serviceProviderId}");
        }

        public Task<ACDCallDispostionCodes> GetDispositionCodes(string serviceUserId)
        {
            return
                RequestAsAsync<string, ACDCallDispostionCodes>(HttpMethod.Get, Actions,
                    $"callcenter/{serviceUserId}/profile/dispositioncodes");
        }

        public Task<ACDDNIS> GetAcdDnis(string serviceUserId)
        {
            return RequestAsAsync<string, ACDDNIS>(HttpMethod.Get, Actions, $"callcenter/{serviceUserId}/profile/dnis");
        }

        public Task RequestAssistance()
        {
            // Sends no body; the reply is deserialized but not handed to the caller, so the Task
            // only signals completion or failure.
            return RequestAsAsync<string, string>(HttpMethod.Post, Actions, $"user/{Username}/calls/escalate");
        }

        public Task СallCenterRequest(CallCenter payload)
        {
            var xml = payload.SerializeToXml();
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/services/callcenter", xml);
        }

        public Task<CallStartInfo> MakeCall(string destination, string location, string locationAddress, string origin = null)
        {
            var uri = $"user/{Username}/calls/new?address={System.Web.HttpUtility.UrlEncode(destination)}";

            // A non-empty location takes precedence and is added unencoded beside an encoded
            // locationAddress; only without it does a non-empty origin add a fixed location with
            // origin as address; with neither, only the destination is sent.
            if (!location.IsNullOrEmpty())
            {
                uri += $"&location={location}&locationAddress={System.Web.HttpUtility.UrlEncode(locationAddress)}";
            }
            else if (!string.IsNullOrEmpty(origin))
            {
                uri += $"&location=BroadworksAnywhere&locationAddress={System.Web.HttpUtility.UrlEncode(origin)}";
            }

            return RequestAsAsync<string, CallStartInfo>(HttpMethod.Post, Actions, uri);
        }

        public Task<CallStartInfo> DirectedCallPickup(string destination)
        {
            var uri = $"user/{Username}/calls/DirectedCallPickup?address={System.Web.HttpUtility.UrlEncode(destination)}";

            return RequestAsAsync<string, CallStartInfo>(HttpMethod.Post, Actions, uri);
        }

        public Task PostBusyLampField(BusyLampField blf)
        {
            var xml = blf.SerializeToXml();
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/services/busylampfield", xml);
        }

        public Task<BusyLampField> GetBusyLampField()
        {
            return RequestAsAsync<string, BusyLampField>(HttpMethod.Get, Actions, $"user/{Username}/services/busylampfield");
        }

        public Task UpdateService(string name, object payload)
        {
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/services/{name}", payload.SerializeToXml());
        }

        public Task ChangePassword(string oldPassword, string newPassword)
        {
            var payload = new Portal() { newPassword = newPassword, oldPassword = oldPassword }.SerializeToXml();
            return RequestAsync(HttpMethod.Put, Actions, $"user/{Username}/profile/password/portal", payload);
        }

        /// <summary>
        /// Posts to the same path UpdateService puts to; name is an object and enters the path
        /// through its string form.
        /// </summary>
        public Task AddService(object name, object payload)
        {
            return RequestAsync(HttpMethod.Post, Actions, $"user/{Username}/services/{name}", payload.SerializeToXml());
        }

        public Task DeleteService(string xsiName)
        {
            return RequestAsync(HttpMethod.Delete, Actions, $"user/{Username}/services/{xsiName}");
        }

        public async Task<T> FetchServiceAs<T>(string name)
        {
            return (T)await FetchService(name, typeof(T));
        }

        public Task<object> FetchService(string name, Type responseType)
        {
            // Passes a null payload, so no body is sent, and has the response deserialized to
            // responseType chosen at run time.
            return RequestAsAsync(HttpMethod.Get, Actions, $"user/{Username}/services/{name}", (object)null, responseType);
        }

        public Task<Services> GetServices()
        {
            return RequestAsAsync<string, Services>(HttpMethod.Get, Actions, $"user/{Username}/services");
        }

        public Task<AccessDevices1> GetDeviceProfile()
        {
            return RequestAsAsync<string, AccessDevices1>(HttpMethod.Get, Actions, $"user/{Username}/profile/device");
        }

        public Task<Profile> GetUserProfile()
        {
            return RequestAsAsync<string, Profile>(HttpMethod.Get, Actions, $"user/{Username}/profile");
        }

        /// <summary>
        /// Sends to EventsEndpoint through the streaming client with
        /// HttpCompletionOption.ResponseHeadersRead, so the call returns once headers arrive and
        /// the body can be read as a stream. On success the response is returned undisposed and the
        /// caller owns it; Request is not raised here.
        /// </summary>
        public async Task<HttpResponseMessage> StreamingRequestAsync(HttpMethod method, string type, string name, string payload, bool auth = true)
        {
            var msg = CreateMessage(EventsEndpoint, method, type, name, payload, true, auth);

            var response = await _streamingHttpClient.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead);

            if (!response.IsSuccessStatusCode)
            {
                // Any 3xx throws RedirectException whatever FollowRedirect says; the new server is
                // taken from the Location header.
                if ((int)response.StatusCode >= 300 && (int)response.StatusCode <= 399)
                {
                    var newServer = new Uri(response.Headers.Location.GetLeftPart());
                    throw new RedirectException(EventsEndpoint.Item1.ToString(), newServer.ToString());
                }

                // On other failures the body is read once, reported through Response and carried
                // in HttpResponseException.
                var content = await response.Content.ReadAsStringAsync();
                Response?.Invoke(this, new HttpResponseEventArgs(response, content, response.StatusCode));
                throw new HttpResponseException(response.StatusCode, content);
            }

            return response;
        }

        /// <summary>
        /// Serializes a non-null payload to XML, sends it through RequestAsync and deserializes the
        /// response body to responseType; a null payload sends no body.
        /// </summary>
        public async Task<object> RequestAsAsync(HttpMethod method, string type, string name, object payload, Type responseType, bool auth = true)
        {
            var p = payload?.SerializeToXml();
            var response = await RequestAsync(method, type, name, p, auth);
            return response.DeserializeFromXml(responseType);
        }

        /// <summary>
        /// Generic form of the overload above: TRequest only drives serialization, and TResponse
        /// fixes the result type at compile time.
        /// </summary>
        public async Task<TResponse> RequestAsAsync<TRequest, TResponse>(HttpMethod method, string type, string name, TRequest payload, bool auth = true)
        {
            var p = payload?.SerializeToXml();
            var response = await RequestAsync(method, type, name, p, auth);
            return response.DeserializeFromXml<TResponse>();
        }

        /// <summary>
        /// Picks endpoint and client by type, sends, reports, and turns the status into a result or
        /// an exception. redirectEndpoint, when set, replaces the chosen endpoint and is passed
        /// only by the redirect-following call below.
        /// </summary>
        public async Task<string> RequestAsync(HttpMethod method, string type, string name, string payload = null, bool auth = true, Tuple<Uri, IPAddress> redirectEndpoint = null)
        {
            var isEvents = type == Events;

            try
            {
                var ep = isEvents ? EventsEndpoint : ActionsEndpoint;

                // The message and response are disposed when this call ends, so Request and
                // Response handlers should copy what they need during the event; the body text is
                // read before disposal and passed as Content.
                using (var msg = CreateMessage(redirectEndpoint ?? ep, method, type, name, payload, false, auth))
                {
                    Request?.Invoke(this, new HttpRequestEventArgs(msg));

                    using (var response = await (isEvents ? _eventsHttpClient : _httpClient).SendAsync(msg))
                    {
                        var content = await response.Content.ReadAsStringAsync();

                        // Raised for every status, before any redirect or error handling, so
                        // handlers also see failed calls.
                        Response?.Invoke(this, new HttpResponseEventArgs(response, content, response.StatusCode));
                        var code = (int)response.StatusCode;

                        if (code >= 300 && code <= 399)
                        {
                            var newUrl = new Uri(response.Headers.Location.GetLeftPart());

                            // Following a redirect resolves the new host, then repeats the request
                            // with the same arguments against that endpoint; each redirect adds
                            // one nested call.
                            if (FollowRedirect)
                            {
                                var o = await ResolveDns(newUrl);
                                return await RequestAsync(method, type, name, payload, auth, new Tuple<Uri, IPAddress>(newUrl, o));
                            }

                            // The exception names the endpoint picked for this type, not any
                            // redirectEndpoint.
                            throw new RedirectException(ep.Item1.ToString(), newUrl.ToString());
                        }

                        if (!response.IsSuccessStatusCode)
                        {
                            var e = new HttpResponseException(response.StatusCode, content);

                            // Only a 4xx with a body is parsed as ErrorInfo; the summary becomes
                            // the trimmed server text, a blank line and the error code, and codes
                            // 4477 and 1116 get fixed wording instead.
                            if (400 <= code && code < 500 && !string.IsNullOrEmpty(content))
                            {
                                var info = content.DeserializeFromXml<ErrorInfo>();
                                var summary = info.summary.SafeTrim() + $"\n\nError: {info.errorCode}";

                                if (info.errorCode == 4477)
                                {
                                    summary = "This call center does not let agents set their availability.";
                                } 
                                else if (info.errorCode == 1116)
                                {
                                    summary = "Required field's missing";
                                }

                                // The parsed ErrorInfo travels inside XsiException as the inner
                                // exception.
                                throw new UserFriendlyException(summary, new XsiException(info)) { Title = "Could not perform command" };
                            }


                            // Reached for 4xx responses with an empty body and for any other
                            // non-success status outside 300 to 399, such as 5xx.
                            throw e;
                        }

                        return content;
                    }
                }
            }
            catch (Exception e)
            {
                // Catches HttpResponseException whether thrown directly or as an inner exception
                // and converts it, keeping the original as inner: a 401 with an empty body becomes
                // AuthFailure, while a 500 becomes Unknown. Other exceptions are rethrown
                // unchanged.
                var ex = e.InnerException as HttpResponseException ?? e as HttpResponseException;

                if (ex != null)
                {
                    throw new AuthoritiveFailureException(ex.StatusCode == HttpStatusCode.Unauthorized ? AuthoritiveFailureException.FailureType.AuthFailure : AuthoritiveFailureException.FailureType.Unknown, e);
                }

                throw;
            }
        }

        private async Task<IPAddress> ResolveDns(Uri uri)
        {
            var dnsEntry = await Dns.GetHostEntryAsync(uri.Host);
            // Orders the addresses by random GUID keys and takes the first, spreading clients
            // across addresses; an empty list yields null.
            return dnsEntry.AddressList.OrderBy(o => Guid.NewGuid()).FirstOrDefault();
        }

        private HttpRequestMessage CreateMessage(Tuple<Uri, IPAddress> endpoint, HttpMethod method, string type, string name, string payload = null, bool isStreaming = false, bool auth = true)
        {
            // For type T and name user/u/calls this gives /T/v2.0/user/u/calls, or the same with
            // StreamingUrlPart in place of the first slash when streaming. The leading slash makes
            // new Uri(baseUri, path) replace any path of the base URI.
            var path = (isStreaming ? StreamingUrlPart : "/") + type + "/" + Version + "/" + name;

            // For events or streaming requests without a custom events URL, the host is swapped
            // for the address from Initialize, so the connection goes to that address; actions
            // requests use the host name.
            var baseUri = (!IsCustomEventsUrl && (type == Events || isStreaming)) ? new UriBuilder(endpoint.Item1) { Host = endpoint.Item2.ToString() }.Uri :  endpoint.Item1;

            var msg = new HttpRequestMessage(method, new Uri(baseUri, path));
            // Host keeps the original name even when the URI holds an address, so the server still
            // sees the expected host.
            msg.Headers.Host = endpoint.Item1.Host;

            if (auth)
            {
                msg.Headers.Authorization = CreateAuthorizationHeader();
            }

            if (!string.IsNullOrEmpty(UserAgent))
            {
                msg.Headers.Add("User-Agent", UserAgent);
            }

            // Accept and content type are set only with a non-empty payload; requests without a
            // body send neither.
            if (!string.IsNullOrEmpty(payload))
            {
                msg.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
                msg.Content = new StringContent(payload, Encoding.UTF8, "application/xml");
            }

            return msg;
        }

        /// <summary>
        /// An access token wins: Bearer is used whenever AccessToken is non-empty, else Basic with
        /// Base64 of Username:Password, so u and p give dTpw.
        /// </summary>
        private AuthenticationHeaderValue CreateAuthorizationHeader()
        {
            if (AccessToken.IsNullOrEmpty())
            {
                var byteArray = Encoding.UTF8.GetBytes($"{Username}:{Password}");
                return new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
            }

            return new AuthenticationHeaderValue("Bearer", AccessToken);
        }

        /// <summary>
        /// Disposes the three clients; responses returned by StreamingRequestAsync stay with their
        /// caller.
        /// </summary>
        public void Dispose()
        {
            _httpClient?.Dispose();
            _streamingHttpClient?.Dispose();
            _eventsHttpClient?.Dispose();
        }
    }
}
