/*
 * Calls the Webex REST API with a bearer token for people lookups, organizations, the own profile,
 * call history and call control. Each public method builds a relative path, optional query values
 * and an anonymous JSON body, then hands them to Execute. Execute takes a token from ITokenService
 * and sends the request through ExecuteWithToken; after a 401 it asks for a refreshed token and
 * retries once. A token is stored back through StoreToken only after a request that used it
 * succeeds. Error bodies become WebexException and then UserFriendlyException, and GET requests
 * pass through ContentTypeFixHandler so they still carry a JSON Content-Type.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Device.Webex.Client.DTO;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.Utils;

namespace Device.Webex.Client {
public class WebexClient : IDisposable {
    private readonly ITokenService _tokenService;
    public const string DefaultUrl = "https://webexapis.com";
    public Uri BaseUrl { get; }
    private readonly HttpClient _httpClient;

    public WebexClient(ITokenService tokenService, string baseUrl = DefaultUrl) {
        _tokenService = tokenService;
        // The factory receives a wrapper, so every request from this client passes through
        // ContentTypeFixHandler before reaching the inner handler.
        _httpClient = HttpClientFactory.Default.CreateHttpClient(handler => new ContentTypeFixHandler(handler));
        BaseUrl = new Uri(baseUrl);
    }

    /// <summary>
    /// Fetches the avatar URL directly, without the bearer header or the token retry that Execute
    /// provides.
    /// </summary>
    public Task<byte[]> DownloadAvatar(string url) {
        return _httpClient.GetByteArrayAsync(url);
    }

    /// <summary>
    /// A null or empty email or displayName and a null max are left out of the query; for max 10
    /// the query gets max=10.
    /// </summary>
    public Task<ListOfPeopleDto> GetPeople(string email = null, string displayName = null, int? max = default) {
        var urlParams = new Dictionary<string, string>();
        if (!email.IsNullOrEmpty())
            urlParams["email"] = email;
        if (!displayName.IsNullOrEmpty())
            urlParams["displayName"] = displayName;
        if (max != null)
            urlParams["max"] = max.ToString();
        return ExecuteAs<ListOfPeopleDto>(Method.Get, "/v1/people", urlParams);
    }

    /// <summary>
    /// The id forms the path, the optional filters go into the query as in GetPeople, and the reply
    /// is parsed as a single item rather than a list.
    /// </summary>
    public Task<ListOfPeopleDto.ItemDto> GetPeopleById(string id, string email = null, string displayName = null) {
        var rel = $"/v1/people/{id}";

        var urlParams = new Dictionary<string, string>();
        if (!email.IsNullOrEmpty())
            urlParams["email"] = email;
        if (!displayName.IsNullOrEmpty())
            urlParams["displayName"] = displayName;
        return ExecuteAs<ListOfPeopleDto.ItemDto>(Method.Get, rel, urlParams);
    }

    /// <summary>
    /// Call control methods post anonymous objects whose property names become the JSON keys, such
    /// as callId. They complete once the request succeeds and discard the response text.
    /// </summary>
    public Task Answer(string callId) {
        var rel = $"/v1/telephony/calls/answer";
        return Execute(Method.Post, rel, null, new {
            callId
        });
    }

    public Task Hangup(string callId) {
        var rel = $"/v1/telephony/calls/hangup";
        return Execute(Method.Post, rel, null, new {
            callId
        });
    }

    /// <summary>
    /// toVoicemail defaults to false but is always sent, so the body carries all three keys.
    /// </summary>
    public Task Divert(string callId, string dst, bool toVoicemail = false) {
        var rel = $"/v1/telephony/calls/divert";
        return Execute(Method.Post, rel, null, new {
            callId,
            dst,
            toVoicemail
        });
    }

    public Task Pickup(string dst) {
        var rel = $"/v1/telephony/calls/pickup";
        return Execute(Method.Post, rel, null, new { dst });
    }

    public Task TransmitDtmf(string callId, string dtmf) {
        var rel = $"/v1/telephony/calls/transmitDtmf";
        return Execute(Method.Post, rel, null, new {
            callId,
            dtmf
        });
    }

    public Task Transfer(string callId1, string callId2) {
        var rel = $"/v1/telephony/calls/transfer";
        return Execute(Method.Post, rel, null, new {
            callId1,
            callId2
        });
    }

    public Task Resume(string callId) {
        var rel = $"/v1/telephony/calls/resume";
        return Execute(Method.Post, rel, null, new { callId });
    }

    public Task Hold(string callId) {
        var rel = $"/v1/telephony/calls/hold";
        return Execute(Method.Post, rel, null, new { callId });
    }

    /// <summary>
    /// Unlike the other call commands, Dial parses the response into CallDto to expose the new
    /// call's ids.
    /// </summary>
    public Task<CallDto> Dial(string dialString) {
        var rel = $"/v1/telephony/calls/dial";
        return ExecuteAs<CallDto>(Method.Post, rel, null, new {
            dialString
        });
    }

    public Task<ListOfCallHistoryItemsDto> GetCallHistory() {
        var rel = $"/v1/telephony/calls/history";
        return ExecuteAs<ListOfCallHistoryItemsDto>(Method.Get, rel);
    }

    /// <summary>
    /// bool.ToString gives "True" or "False", so the default request carries callingData=True.
    /// </summary>
    public Task<ListOfOrganizationsDto> GetOrganizations(bool callingData = true) {
        var urlParams = new Dictionary<string, string> {
            ["callingData"] = callingData.ToString()
        };
        return ExecuteAs<ListOfOrganizationsDto>(Method.Get, "/v1/organizations", urlParams);
    }

    public Task<ProfileDto> GetMe() {
        var rel = $"/v1/people/me";
        return ExecuteAs<ProfileDto>(Method.Get, rel);
    }

    public void Dispose() {
        _httpClient?.Dispose();
    }

    private async Task<T> ExecuteAs<T>(Method method, string rel, IDictionary<string, string> urlParams = null, object body = null) {
        var result = await Execute(method, rel, urlParams, body);
        return result.DeserializeFromJson<T>();
    }

    /// <summary>
    /// The first attempt uses ObtainToken(false), which may return a saved token. StoreToken runs
    /// after each success, so a token freshly obtained through OAuth is kept for later calls.
    /// </summary>
    private async Task<string> Execute(Method method, string rel, IDictionary<string, string> urlParams = null, object body = null) {
        var token = await _tokenService.ObtainToken(false);
        string res;
        try {
            res = await ExecuteWithToken(method, rel, token, urlParams, body);
            await _tokenService.StoreToken(token);
            return res;
        } catch (Exception ex) {
            // Only an HttpResponseException with status 401, located by FindException, leads to a
            // retry with ObtainToken(true); every other failure falls to the else branch.
            var httpException = ex.FindException<HttpResponseException>();
            if (httpException != null && httpException.StatusCode == System.Net.HttpStatusCode.Unauthorized) {
                // The second attempt is final: any failure, including another 401, is rethrown,
                // and a WebexException is first turned into a UserFriendlyException.
                token = await _tokenService.ObtainToken(true);
                try {
                    res = await ExecuteWithToken(method, rel, token, urlParams, body);
                    await _tokenService.StoreToken(token);
                    return res;
                } catch (Exception ex2) {
                    if (ex2 is WebexException ex1)
                        throw new UserFriendlyException(ex1.Message, ex2);
                    throw;
                }
            } else {
                // WebexException holds the server's error message, so wrapping it shows that text
                // to the user while keeping the original as the inner exception.
                if (ex is WebexException ex1)
                    throw new UserFriendlyException(ex1.Message, ex);
                throw;
            }
        }
    }

    private async Task<string> ExecuteWithToken(Method method, string rel, AccessToken token, IDictionary<string, string> urlParams = null, object body = null) {
        // Because rel starts with a slash, joining it to BaseUrl replaces any path on BaseUrl, so
        // the request path is exactly rel.
        var ub = new UriBuilder(new Uri(BaseUrl, rel));
        if (urlParams != null) {
            // ParseQueryString on an empty string returns a collection whose ToString URL-encodes
            // keys and values, giving a query such as email=a%40b.com&max=5.
            var nvs = System.Web.HttpUtility.ParseQueryString(string.Empty);
            foreach (var kvp in urlParams) {
                nvs[kvp.Key] = kvp.Value;
            }
            ub.Query = nvs.ToString();
        }

        // The header is rebuilt on every call, so a refreshed token takes effect on the retry.
        var headers = DictionaryUtils.CreateStringDictionaryAndAdd("Authorization", "Bearer " + token.Value);
        var url = ub.ToString();

        try {
            switch (method) {
                case Method.Get:
                    return await _httpClient.GetForResultAsString(url, headers);
                case Method.Post:
                    return await _httpClient.PostJsonForResultAsString(url, body, headers);
            }
        } catch (HttpResponseException ex) {
            // A JSON error body becomes a WebexException carrying the server's message; if it
            // deserializes to null, the HTTP exception is rethrown unchanged.
            var wex = ex.Content.DeserializeFromJson<ErrorDto>();
            if (wex != null)
                throw new WebexException(wex, ex);
            throw;
        }

        throw new NotSupportedException(method.ToString());
    }

    public Task<ListOfCallsDto> GetCalls() {
        return ExecuteAs<ListOfCallsDto>(Method.Get, "/v1/telephony/calls");
    }

    /// <summary>
    /// Lets GET requests carry a Content-Type: application/json header, which HttpRequestHeaders
    /// normally refuses because Content-Type is a content header.
    /// </summary>
    private class ContentTypeFixHandler : DelegatingHandler {
        /// <summary>
        /// Private HttpHeaders set of header names the request collection rejects; null when
        /// neither field name exists.
        /// </summary>
        private readonly System.Reflection.FieldInfo _field;

        public ContentTypeFixHandler(HttpMessageHandler innerHandler) : base(innerHandler) {
            // The field name differs between runtime versions, so both are tried; if neither
            // exists (Mono) the header can't be set and the GET goes out without it.
            var f1 = typeof(HttpHeaders).GetField("invalidHeaders", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var f2 = typeof(HttpHeaders).GetField("_invalidHeaders", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            _field = f1 ?? f2;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken) {
            if (request.Method == HttpMethod.Get) {
                // Removing Content-Type from that set on this request's headers lets Add accept
                // it, and calling Remove first leaves a single value.
                if (null != _field) {
                    ((HashSet<string>)_field.GetValue(request.Headers)).Remove("Content-Type");

                request.Headers.Remove("Content-Type");
                request.Headers.Add("Content-Type", "application/json");
                }
            }

            return await base.SendAsync(request, cancellationToken);
        }
    }

    /// <summary>
    /// ObtainToken(false) may return a saved token, while ObtainToken(true) is used after a 401.
    /// StoreToken receives the token once a request using it has succeeded.
    /// </summary>
    public interface ITokenService {
        Task<AccessToken> ObtainToken(bool isRefreshing);
        Task StoreToken(AccessToken token);
    }

    private enum Method {
        Get,
        Post
    }
}
}
