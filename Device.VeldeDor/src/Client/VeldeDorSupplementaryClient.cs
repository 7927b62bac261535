/*
 * Calls a separate web API that looks up extensions on the user's behalf. Each request posts JSON
 * carrying the VeldeDor REST URL given to the constructor, the caller's session id, the
 * environment and an optional account. The response comes back as an array of extended extension
 * entries.
 */
using System;
using Device.VeldeDor.Client.SupplementaryDTO;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;
using System.Net.Http;
using System.Threading.Tasks;

namespace Device.VeldeDor.Client
{
    /// <summary>
    /// Client for the supplementary web API, which receives the VeldeDor REST URL and session so it
    /// can act for the user.
    /// </summary>
    public class VeldeDorSupplementaryClient : IDisposable
    {
        private readonly string _portOneUrl;
        private readonly string _baseUrl;
        private readonly HttpClient _httpClient;
        
        public VeldeDorSupplementaryClient(string portOneUrl, string baseUrl = "http://localhost")
        {
            _portOneUrl = portOneUrl;
            _baseUrl = baseUrl;
            // Each instance creates its own HttpClient.
            _httpClient = HttpClientFactory.Default.CreateHttpClient();            
        }

        public Task<ExtensionListExtendedItemDto[]> GetExtensionsList(string sessionId, string environment, string account = null)
        {
            var request = new RequestDto
            {
                VeldeDorUrl = _portOneUrl,
                SessionId = sessionId,
                Environment = environment,
                Account = account
            };

            return _httpClient.PostJsonForResultAs<ExtensionListExtendedItemDto[]>(_baseUrl + "/api/GetExtensionsList", request);
        }

        public void Dispose()
        {

        }
    }


}
