/*
 * Posts the configured Webex API URL as a webex_api_url JSON body to another service's
 * /api/GetPeopleList endpoint and parses the reply as a people list.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Device.Webex.Client.DTO;
using Device.Webex.Client.SupplementaryDTO;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;

namespace Device.Webex.Client {
public class WebexSupplementaryClient : IDisposable {
    private readonly string _webexUrl;
    private readonly string _baseUrl;
    private readonly HttpClient _httpClient;

    /// <summary>
    /// baseUrl is put in front of /api/GetPeopleList by plain string concatenation, not by Uri
    /// joining.
    /// </summary>
    public WebexSupplementaryClient(string webexUrl, string baseUrl = "http://localhost") {
        _webexUrl = webexUrl;
        _baseUrl = baseUrl;
        _httpClient = HttpClientFactory.Default.CreateHttpClient();
    }

    public Task<ListOfPeopleDto> GetPeopleList() {
        var request = new RequestDTO() {
            WebexUrl = _webexUrl
        };
        // No bearer token or token retry is involved here.
        return _httpClient.PostJsonForResultAs<ListOfPeopleDto>(_baseUrl + $"/api/GetPeopleList", request);
    }

    public void Dispose() {
        _httpClient?.Dispose();
    }
}
}
