/*
 * Wraps the VeldeDor REST endpoints behind typed async methods that all go through one POST helper
 * or one GET helper. A client either logs in through Create, which stores the returned session id,
 * or is built around an existing session id with CreateAuthenticated; either way every later call
 * sends that id. An HTTP 500 whose body is valid JSON is read as an error object and rethrown as a
 * PortaClientException carrying its fault code and text. The client disposes the HttpClient only
 * when it created it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Device.VeldeDor.Client.Exceptions;
using Device.VeldeDor.Client.RestDTO;
using Device.VeldeDor.Client.CommonDTO;
using Newtonsoft.Json;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;

namespace Device.VeldeDor.Client
{
    /// <summary>
    /// Thin client for the VeldeDor REST API. Every POST sends auth_info and params as form fields
    /// containing JSON.
    /// </summary>
    public sealed class VeldeDorRestClient : IDisposable
    {
        /// <summary>
        /// One shared instance is used as the params payload for calls that take no arguments, so
        /// those requests still send a params field.
        /// </summary>
        private static readonly object EmptyPayload = new object();

        public const string DefaultBaseUrl = "https://localhost:8445";
        private readonly HttpClient _httpClient;
        private readonly bool _disposeHttpClient;

        public string BaseUrl { get; }

        /// <summary>
        /// Logs in before returning, so the returned client already has a SessionId. If login
        /// throws, the half-built client is disposed and the original exception is rethrown
        /// unchanged with `throw;`.
        /// </summary>
        public static async Task<VeldeDorRestClient> Create(string login, string password, string baseUrl = DefaultBaseUrl,
            HttpClient httpClient = null)
        {
            var client = new VeldeDorRestClient(baseUrl, httpClient);
            try
            {
                await client.Authenticate(login, password);
            }
            catch
            {
                client.Dispose();
                throw;
            }
            return client;
        }

        /// <summary>
        /// Makes no network call and does not check the session id. An invalid id only shows up as
        /// an error on the first request.
        /// </summary>
        public static VeldeDorRestClient CreateAuthenticated(string sessionId, string baseUrl = DefaultBaseUrl,
            HttpClient httpClient = null)
        {
            return new VeldeDorRestClient(baseUrl, httpClient) { SessionId = sessionId };
        }

        private VeldeDorRestClient(string baseUrl = DefaultBaseUrl, HttpClient httpClient = null)
        {
            BaseUrl = baseUrl;
            // The client owns the HttpClient, and so disposes it, only when the caller passed
            // none.
            _disposeHttpClient = httpClient == null;
            _httpClient = httpClient ?? HttpClientFactory.Default.CreateHttpClient();
        }

        public string SessionId { get; private set; }

        private async Task Authenticate(string login, string password)
        {
            // Login sends a null session id in auth_info, because no session exists yet.
            var loginResponse = await PostRequest<LoginResponseDto>("/rest/Session/login", null,
                new LoginRequestDto { Login = login, Password = password });

            SessionId = loginResponse.SessionId;
        }

        public Task<AccountInfoResponseDto> GetAccountInfo()
        {
            return PostRequest<AccountInfoResponseDto>("/rest/Account/get_account_info", SessionId, EmptyPayload);
        }

        public Task<GetAccountListResponseDto> GetAccountList()
        {
            return PostRequest<GetAccountListResponseDto>("/rest/Account/get_account_list", SessionId, EmptyPayload);
        }

        public Task<SessionDataResponseDto> GetSessionData()
        {
            // Unlike the other calls, this is a GET that puts the session id into the path as a
            // JSON fragment. For SessionId "abc" the path becomes
            // rest/Generic/get_session_data/{"session_id":"abc"}.
            return GetRequest<SessionDataResponseDto>("rest/Generic/get_session_data/{\"session_id\":\"" + SessionId + "\"}");
        }


        public Task<GetXdrListResponseDto> GetXdrList(GetXdrListRequestDto request)
        {
            return PostRequest<GetXdrListResponseDto>("/rest/Account/get_xdr_list", SessionId, request);
        }

        public Task<ExtensionsListDto> GetExtensionsList(GetExtensionsListRequestDto requestDto)
        {
            return PostRequest<ExtensionsListDto>("/rest/Customer/get_extensions_list", SessionId, requestDto);
        }

        /// <summary>
        /// Uses the same endpoint as GetAccountList, but sends the caller's request object as
        /// params instead of the empty payload.
        /// </summary>
        public Task<GetAccountListResponseDto> GetAccountsList(GetAccountListRequestDto request)
        {
            return PostRequest<GetAccountListResponseDto>("/rest/Account/get_account_list", SessionId, request);
        }

        private async Task<T> GetRequest<T>(string path)
        {
            var combinedUri = new Uri(new Uri(this.BaseUrl), path);

            try
            {
                var result = await _httpClient.GetForResultAs<T>(combinedUri.ToString());
                return result;
            }
            catch (HttpResponseException e) when (e.StatusCode == HttpStatusCode.InternalServerError && e.Content.IsValidJson())
            {
                var result = e.Content.DeserializeFromJson<ErrorDto>();
                throw new PortaClientException(result.Faultcode, result.Faultstring, e);
            }
        }

        private async Task<T> PostRequest<T>(string path, string sessionId, object payload)
        {
            var combinedUri = new Uri(new Uri(this.BaseUrl), path);

            // The API expects a form-encoded body with two fields, auth_info and params, each
            // holding a JSON string.
            var formData = new Dictionary<string, string>
            {
                {"auth_info", new AuthInfoDto(sessionId).SerializeToJson()},
                {"params", payload.SerializeToJson()}
                
            };
            try
            {                
                var result = (await _httpClient.PostContentForResultAs<T>(combinedUri.ToString(), new FormUrlEncodedContent(formData)));
                return result;
            }
            catch (HttpResponseException e) when (e.StatusCode == HttpStatusCode.InternalServerError && e.Content.IsValidJson())
            {
                // Only a 500 response with a valid JSON body reaches this point. Any other status,
                // or a non-JSON 500 body, propagates as the original HttpResponseException.
                var result = e.Content.DeserializeFromJson<ErrorDto>();
                throw new PortaClientException(result.Faultcode, result.Faultstring, e);
            }
        }

        public void Dispose()
        {
            // When the HttpClient was passed in by the caller, the caller keeps ownership and this
            // leaves it open.
            if (_disposeHttpClient)
                _httpClient?.Dispose();
        }
    }
}
