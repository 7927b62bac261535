/*
 * Client for an HTTP API rooted at BaseUri plus "ns-api/". The static Authenticate and
 * RefreshToken methods post form fields to the oauth2/token endpoint under that root and return a
 * ClientStartupInfo. An instance needs that info before it can make any call. Every instance
 * operation funnels into GenericRequestForResultAsString, which puts object, action and
 * format=json in the query string, posts the form body with a bearer header, and returns the raw
 * text; the typed variants deserialize that text as JSON. Many calls take their domain from the
 * token response stored in StartupInfo.
 */
using Device.NetSapiens.Client.DTO.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.Utils;

namespace Device.NetSapiens.Client
{
    public class RestClient : IDisposable
    {
        public class ClientStartupInfo
        {
            public string AccessToken { get; set; }
            public long ExpiresInSeconds { get; set; }
            public string BaseUri { get; set; }
            /// <summary>
            /// Rebuilt on every access from the current AccessToken, so assigning a new token to
            /// StartupInfo affects the next request without creating a new client.
            /// </summary>
            internal Dictionary<string, string> AuthenticationHeader => DictionaryUtils.CreateStringDictionaryAndAdd("Authorization", "Bearer " + AccessToken);
            internal Uri ApiUri => new Uri(new Uri(BaseUri), "ns-api/");
            public string Domain { get; set; }
            public string RefreshToken { get; set; }
        }

        /// <summary>
        /// When false, Dispose leaves _httpClient alone so a caller-owned client can be shared; the
        /// default of true disposes even a client passed in.
        /// </summary>
        private readonly bool _disposeClient;
        private readonly HttpClient _httpClient;

        public RestClient(ClientStartupInfo authInfo, HttpClient httpClient = null, bool disposeClient = true)
        {
            _disposeClient = disposeClient;
            StartupInfo = authInfo;

            // Without a supplied client, one is created from the shared factory and is owned by
            // this instance under the disposeClient rule.
            _httpClient = httpClient ?? HttpClientFactory.Default.CreateHttpClient();
        }

        public ClientStartupInfo StartupInfo { get; }

        /// <summary>
        /// Exchanges a refresh token for new credentials using the refresh_token grant. BaseUri is
        /// copied from the argument, not from the response, and the other fields come from the
        /// token response.
        /// </summary>
        public static async Task<ClientStartupInfo> RefreshToken(string clientId, string clientSecret, string baseUri, string refreshToken)
        {
            var uri = new Uri(new Uri(baseUri), "ns-api/").Append("oauth2/token");
            using (var httpClient = HttpClientFactory.Default.CreateHttpClient())
            {
                var result = await httpClient.PostContentForResultAs<AccessTokenDto>(uri.ToString(),
                    new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        {"client_id", clientId},
                        {"client_secret", clientSecret},
                        {"grant_type", "refresh_token"},
                        {"refresh_token", refreshToken}
                    }), null);

                return new ClientStartupInfo
                {
                    BaseUri = baseUri,
                    AccessToken = result.AccessToken,
                    RefreshToken = result.RefreshToken,
                    Domain = result.Domain,
                    ExpiresInSeconds = result.ExpiresIn,
                };
            }
        }

        /// <summary>
        /// Password-grant login. If the first response signals MFA, mfaProvider supplies a
        /// passcode, and a second mfa-grant post uses the interim AccessToken, MfaType and
        /// MfaVendor from the first response. mfaProvider must be non-null whenever the account
        /// requires MFA, because it is invoked only on that path.
        /// </summary>
        public static async Task<ClientStartupInfo> Authenticate(string username, string password, string clientId, string clientSecret, string baseUri, Func<Task<string>> mfaProvider)
        {
            var uri = new Uri(new Uri(baseUri), "ns-api/").Append("oauth2/token");
            using (var httpClient = HttpClientFactory.Default.CreateHttpClient())
            {
                var result = await httpClient.PostContentForResultAs<AccessTokenDto>(uri.ToString(),
                    new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        {"client_id", clientId},
                        {"client_secret", clientSecret},
                        {"grant_type", "password"},
                        {"username", username},
                        {"password", password}
                    }), null);

                // An empty Mfa field means the first response already holds the final tokens.
                if (!result.Mfa.IsNullOrEmpty())
                {
                    var mfaString = await mfaProvider();
                    // A null or empty passcode stops the login before any second request is sent.
                    if (mfaString.IsNullOrEmpty())
                    {
                        throw new InvalidOperationException("Mfa!");
                    }

                    // Only the second post is wrapped. Failures from the first post or from
                    // mfaProvider propagate unchanged, while a failed MFA exchange surfaces as
                    // InvalidOperationException with the cause as its inner exception.
                    try
                    {
                        result = await httpClient.PostContentForResultAs<AccessTokenDto>(uri.ToString(),
                            new FormUrlEncodedContent(new Dictionary<string, string>
                            {
                                {"grant_type", "mfa"},
                                {"ns_id_type", "subscriber"},
                                {"client_id", clientId},
                                {"client_secret", clientSecret},
                                {"mfa_type", result.MfaType},
                                {"mfa_vendor", result.MfaVendor},
                                {"access_token", result.AccessToken},
                                {"passcode", mfaString}
                            }), null);
                    }
                    catch (Exception e)
                    {
                        throw new InvalidOperationException("Bad mfa", e);
                    }
                }

                // result is either the first response or, after MFA, the replacement from the
                // second post.
                return new ClientStartupInfo
                {
                    BaseUri = baseUri,
                    AccessToken = result.AccessToken,
                    RefreshToken = result.RefreshToken,
                    Domain = result.Domain,
                    ExpiresInSeconds = result.ExpiresIn,
                };
            }
        }

        /// <summary>
        /// Values sent as the "action" query parameter.
        /// </summary>
        private static class Actions
        {
            public const string Read = "read";
            public const string Answer = "answer";
            public const string Call = "call";
            public const string Xfer = "xfer";
            public const string Disconnect = "disconnect";
            public const string Hold = "hold_term";
            public const string Unhold = "unhold";
            public const string Create = "create";
            public const string Update = "update";
            public const string Delete = "delete";
            public const string List = "list";

        }

        /// <summary>
        /// Values sent as the "object" query parameter.
        /// </summary>
        private static class Objects
        {
            public const string Subcriber = "subscriber";
            public const string Call = "call";
            public const string Contact = "contact";
            public const string Cdr2 = "cdr2";
            public const string Device = "device";
            public const string NdpServer = "ndpserver";
            public const string CallQueue = "callqueue";
            public const string Agent = "agent";
            public const string UiConfig = "uiconfig";
        }

        /// <summary>
        /// Core request path. The query identifies the operation, and content travels as the POST
        /// body. Example: obj "device", action "read" and urlParameters {domain: d} produce
        /// ns-api/?object=device&amp;action=read&amp;format=json&amp;domain=d, with the values
        /// URL-encoded by the collection's ToString.
        /// </summary>
        public Task<string> GenericRequestForResultAsString(string obj, string action,
            HttpContent content, IDictionary<string, string> urlParameters = null)
        {
            var uriBuilder = new UriBuilder(StartupInfo.ApiUri.ToString());
            // An empty parse yields a query-string collection whose ToString encodes the values,
            // unlike a plain NameValueCollection.
            var nvc = HttpUtility.ParseQueryString(string.Empty);
            nvc["object"] = obj;
            nvc["action"] = action;
            nvc["format"] = "json";

            if (urlParameters != null)
            {
                // NVC doesn't have add range
                foreach (var kvp in urlParameters)
                {
                    // The indexer overwrites, so a urlParameters key named object, action or
                    // format replaces the value set above.
                    nvc[kvp.Key] = kvp.Value;
                }
            }

            // Replaces any query already present on ApiUri.
            uriBuilder.Query = nvc.ToString();

            return _httpClient.PostContentForResultAsString(uriBuilder.ToString(), content, StartupInfo.AuthenticationHeader);
        }

        /// <summary>
        /// Sends all fields in a form-encoded body rather than the URL. A null dict becomes an
        /// empty form so the POST still carries content.
        /// </summary>
        public Task<string> GenericRequestForResultAsString(string obj, string action, IDictionary<string, string> dict = null)
        {
            return GenericRequestForResultAsString(obj, action, dict == null ? new FormUrlEncodedContent(Enumerable.Empty<KeyValuePair<string, string>>()) : new FormUrlEncodedContent(dict));
        }

        public async Task<T> GenericRequestForResultAsJson<T>(string obj, string action,
            IDictionary<string, string> dict = null)
        {
            // Deserialization failures propagate to the caller, and the request has already been
            // sent when they occur.
            return (await GenericRequestForResultAsString(obj, action, dict)).DeserializeFromJson<T>();
        }

        /// <summary>
        /// The dict is the whole request: no object, action or format parameter is added, so the
        /// caller must include whatever the endpoint needs.
        /// </summary>
        public Task<string> GenericRequestForResultAsString(IDictionary<string, string> dict)
        {
            return _httpClient.PostContentForResultAsString(StartupInfo.ApiUri.ToString(), new FormUrlEncodedContent(dict), StartupInfo.AuthenticationHeader);
        }

        public Task<NdpServerDto[]> GetNdpServer(string cfgNdpServer = null)
        {
            return GenericRequestForResultAsJson<NdpServerDto[]>(Objects.NdpServer, Actions.Read, DictionaryUtils.CreateStringDictionary().AddInlineIfNotDefault("server", cfgNdpServer));
        }

        /// <summary>
        /// The domain comes from the authenticated token, not from a parameter.
        /// </summary>
        public Task<AgentDto[]> ReadAgent(string queue = null, string device = null)
        {
            return GenericRequestForResultAsJson<AgentDto[]>(Objects.Agent, Actions.Read,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("domain", StartupInfo.Domain).AddInlineIfNotDefault("device", device).AddInlineIfNotDefault("queue", queue));
        }

        /// <summary>
        /// Only the raw response text is awaited; no result is parsed.
        /// </summary>
        public Task UpdateAgentState(string device, string entryAction, string entryOption, string queue = null)
        {
            return GenericRequestForResultAsString(Objects.Agent, Actions.Update,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("domain", StartupInfo.Domain).AddInline("queue", queue).AddInline("device", device)
                    .AddInline("entry_action", entryAction).AddInline("entry_option", entryOption));
        }

        /// <summary>
        /// The config blob goes as a multipart part while domain, user and config_name go in the
        /// URL query via the urlParameters overload. The await sits inside the using block, so the
        /// content is disposed only after the request completes.
        /// </summary>
        public async Task WriteUiConfig(string user, string configName, string blob)
        {
            using (var content = new MultipartFormDataContent())
            {
                var sc = new StringContent(blob, Encoding.UTF8, "text/plain");
                // StringContent carries no Content-Disposition by default; this header names the
                // form field as config_value, and without it the part would be unnamed.
                sc.Headers.TryAddWithoutValidation("Content-Disposition", "form-data; name=\"config_value\"");
                content.Add(sc);

                await GenericRequestForResultAsString(Objects.UiConfig, Actions.Update, content,
                    DictionaryUtils.CreateStringDictionary().AddInline("domain", StartupInfo.Domain).AddInline("user", user).AddInline("config_name", configName));
            }
        }

        public Task<ConfigDto[]> ReadUiConfig(string user, string configName)
        {
            return GenericRequestForResultAsJson<ConfigDto[]>(Objects.UiConfig, Actions.Read,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("domain", StartupInfo.Domain).AddInline("user", user).AddInline("config_name", configName));
        }

        /// <summary>
        /// Unlike most calls, this one takes the domain as an argument, so it can query a domain
        /// other than the token's.
        /// </summary>
        public Task<DeviceDto[]> GetDevices(string user, string domain, string device = null)
        {
            return GenericRequestForResultAsJson<DeviceDto[]>(Objects.Device, Actions.Read,
                DictionaryUtils.CreateStringDictionary().AddInline("domain", domain).AddInline("user", user).AddInlineIfNotDefault("device", device));
        }

        public Task CreateDevice(string user, string domain, string device)
        {
            return GenericRequestForResultAsString(Objects.Device, Actions.Create,
                DictionaryUtils.CreateStringDictionary().AddInline("domain", domain).AddInline("user", user).AddInline("device", device));
        }

        public Task<CallQueueDto[]> GetCallQueue()
        {
            return GenericRequestForResultAsJson<CallQueueDto[]>(Objects.CallQueue, Actions.List, DictionaryUtils.CreateStringDictionary().AddInline("domain", StartupInfo.Domain));
        }

        /// <summary>
        /// uid is formed as user@domain. Both dates are cut to the day with a fixed 00:00:00 time,
        /// so their time-of-day parts are ignored.
        /// </summary>
        public Task<Cdr2Dto[]> GetCdr2(string user, string domain, DateTime startDate, DateTime endDate, int limit)
        {
            return GenericRequestForResultAsJson<Cdr2Dto[]>(Objects.Cdr2, Actions.Read,
                DictionaryUtils.CreateStringDictionary().AddInline("uid", user + "@" + domain).AddInline("domain", domain)
                    .AddInline("start_date", string.Format("{0:yyyy-MM-dd} 00:00:00", startDate))
                    .AddInline("end_date", string.Format("{0:yyyy-MM-dd} 00:00:00", endDate))
                    .AddInline("limit", limit.ToString()));
        }

        public Task DeleteContact(string user, string fn, string ln, string contactId)
        {
            return GenericRequestForResultAsString(Objects.Contact, Actions.Delete,
                DictionaryUtils.CreateStringDictionary().AddInline("domain", StartupInfo.Domain).AddInline("user", user)
                    .AddInline("first_name", fn).AddInline("last_name", ln).AddInlineIfNotDefault("contact_id", contactId));
        }

        public Task<ContactDto> CreateOrUpdateContact(string user, string fn, string ln, string homePhone = null, string cellPhone = null,
            string workPhone = null, string email = null, string fax = null, string contactId = null)
        {
            // A null or empty contactId selects create; any other value selects update of that
            // contact.
            return GenericRequestForResultAsJson<ContactDto>(Objects.Contact, contactId.IsNullOrEmpty() ? Actions.Create : Actions.Update,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("domain", StartupInfo.Domain).AddInline("user", user)
                    .AddInline("first_name", fn).AddInline("last_name", ln)
                    .AddInlineIfNotDefault("home_phone", homePhone)
                    .AddInlineIfNotDefault("cell_phone", cellPhone)
                    .AddInlineIfNotDefault("work_phone", workPhone)
                    .AddInlineIfNotDefault("email", email)
                    .AddInlineIfNotDefault("fax", fax)
                    .AddInlineIfNotDefault("contact_id", contactId));
        }

        /// <summary>
        /// The flag is sent as the strings "yes" or "no".
        /// </summary>
        public Task<ContactDto[]> ReadContacts(string user, bool includeDomain = true)
        {
            return GenericRequestForResultAsJson<ContactDto[]>(Objects.Contact, Actions.Read,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("domain", StartupInfo.Domain).AddInline("includeDomain", includeDomain ? "yes" : "no")
                    .AddInline("user", user));
        }

        /// <summary>
        /// Only the login is sent; no domain is added.
        /// </summary>
        public Task<SubscriberDto[]> GetSubscriber(string login)
        {
            return GenericRequestForResultAsJson<SubscriberDto[]>(Objects.Subcriber, Actions.Read,
                DictionaryUtils.CreateStringDictionary().AddInline("login", login));
        }

        /// <summary>
        /// destination is the bare userId, while uid is userId@domain.
        /// </summary>
        public Task Answer(string callId, string userId, string domain)
        {
            return GenericRequestForResultAsString(Objects.Call, Actions.Answer,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("callid", callId).AddInline("uid", userId + "@" + domain).AddInline("auto", "yes").AddInline("destination", userId));
        }

        public Task Hangup(string callId, string userId, string domain)
        {
            return GenericRequestForResultAsString(Objects.Call, Actions.Disconnect,
                DictionaryUtils.CreateStringDictionary().AddInline("callid", callId).AddInline("uid", userId + "@" + domain));
        }

        public Task Hold(string callId, string userId, string domain)
        {
            return GenericRequestForResultAsString(Objects.Call, Actions.Hold,
                DictionaryUtils.CreateStringDictionary().AddInline("callid", callId).AddInline("uid", userId + "@" + domain));
        }

        public Task Unhold(string callId, string userId, string domain)
        {
            return GenericRequestForResultAsString(Objects.Call, Actions.Unhold,
                DictionaryUtils.CreateStringDictionary().AddInline("callid", callId).AddInline("uid", userId + "@" + domain));
        }

        /// <summary>
        /// The destination gets a "sip:" prefix, compared ignoring case, and then "@" plus the
        /// token's domain, not the domain argument. Example: "1001" becomes sip:1001@ followed by
        /// StartupInfo.Domain.
        /// </summary>
        public Task TransferBlind(string callId, string userId, string domain, string sipDestinationWithoutDomain)
        {
            return GenericRequestForResultAsString(Objects.Call, Actions.Xfer,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("callid", callId).AddInline("uid", userId + "@" + domain)
                    .AddInline("destination", sipDestinationWithoutDomain.AddPrefix("sip:", StringComparison.OrdinalIgnoreCase) + "@" + StartupInfo.Domain));
        }

        /// <summary>
        /// Joins the held call, identified by heldCallId and heldHost, to the consult call passed
        /// as dest_sessionId.
        /// </summary>
        public Task TransferComplete(string heldCallId, string heldHost, string consultCallId, string userId, string domain)
        {
            return GenericRequestForResultAsString(Objects.Call, Actions.Xfer,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("callid", heldCallId).AddInline("uid", userId + "@" + domain)
                    .AddInline("hostname", heldHost).AddInline("dest_sessionId", consultCallId));
        }

        /// <summary>
        /// An empty origination defaults to sip:user@domain. dst is sent as both cbani and
        /// destination.
        /// </summary>
        public Task MakeCall(string user, string origination, string domain, string callId, string dst)
        {
            if (origination.IsNullOrEmpty())
            {
                origination = $"sip:{user}@{domain}";
            }
            return GenericRequestForResultAsString(Objects.Call, Actions.Call,
                DictionaryUtils.CreateStringDictionary()
                    .AddInline("origination", origination).AddInline("callid", callId)
                    .AddInline("uid", user + "@" + domain).AddInline("auto", "yes")
                    .AddInline("cbani", dst).AddInline("destination", dst));
        }

        /// <summary>
        /// The client is disposed only when owned; repeated calls reach the same Dispose on the
        /// same client.
        /// </summary>
        public void Dispose()
        {
            if (_disposeClient)
            {
                _httpClient?.Dispose();
            }
        }
    }
}
