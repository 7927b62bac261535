using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Cloud.Azure.DTO;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Networking;
using Microsoft.Azure.ServiceBus;
using Microsoft.Azure.ServiceBus.Primitives;
using Newtonsoft.Json.Linq;

namespace IXRIRIX.Cloud.Azure.Misc
{
    /// <summary>
    /// The cloud's change notifications for one user. Initialize registers the user's access token at
    /// the notification URL, which answers with a Service Bus topic subscription; messages are then
    /// read from it (Service Bus REST "receive and delete", signed with a shared access signature) and
    /// raised by their label ("ConfigurationUpdated", "PoliciesUpdated"). A failed read is raised as
    /// Exception and ends the reading; the owner then logs in again and makes a new event system.
    /// </summary>
    public class AzureEventSystem : IDisposable
    {
        private const int ReceiveTimeoutSeconds = 30;

        private readonly string _accessToken;
        private readonly HttpClient _httpClient;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private NotificationRegistrationDto _registration;
        private ITokenProvider _tokenProvider;

        public AzureEventSystem(string accessToken, HttpClient httpClient)
        {
            _accessToken = accessToken;
            _httpClient = httpClient;
        }

        public event EventHandler ConfigurationUpdated;
        public event EventHandler PoliciesUpdated;
        public event EventHandler<ExceptionReceivedEventArgs> Exception;

        /// <summary>
        /// Trimming the endpoint's trailing slash leaves a single separator before the entity path.
        /// </summary>
        private string SubscriptionUrl => $"{_registration.Endpoint.TrimEnd('/')}/{_registration.EntityPath}/subscriptions/{_registration.SubscriptionName}";

        public async Task Initialize()
        {
            _registration = await _httpClient.PostJsonForResultAs<NotificationRegistrationDto>(AzureCloudProvider.NotificationRegisterUrl, new object(),
                new Dictionary<string, string> { { "Authorization", $"Bearer {_accessToken}" } }).ConfigureAwait(false);
            _tokenProvider = TokenProvider.CreateSharedAccessSignatureTokenProvider(_registration.SasKeyName, _registration.SasKey);
            // This is not awaited: Initialize returns once the subscription is known. Reading runs
            // on the thread pool until Dispose or the first failure.
            Task.Run(Receive);
        }

        private async Task Receive()
        {
            while (!_cts.IsCancellationRequested)
            {
                try
                {
                    // A new signature is made for each request, scoped to the subscription URL and
                    // valid for one minute.
                    var token = await _tokenProvider.GetTokenAsync(SubscriptionUrl, TimeSpan.FromMinutes(1)).ConfigureAwait(false);
                    // A DELETE on messages/head reads and removes the first message in one step.
                    // The server holds the request for up to 30 seconds while it waits for one.
                    using (var request = new HttpRequestMessage(HttpMethod.Delete, $"{SubscriptionUrl}/messages/head?timeout={ReceiveTimeoutSeconds}"))
                    {
                        request.Headers.TryAddWithoutValidation("Authorization", token.TokenValue);
                        using (var response = await _httpClient.SendAsync(request, _cts.Token).ConfigureAwait(false))
                        {
                            var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            // 204 means no message arrived within the timeout, so the loop simply
                            // polls again.
                            if (response.StatusCode == HttpStatusCode.NoContent)
                                continue;
                            if (!response.IsSuccessStatusCode)
                                throw new HttpResponseException(response.StatusCode, text);
                            // The label comes from the JSON in the BrokerProperties header.
                            // Without that header the label is null and no event is raised.
                            var properties = response.Headers.TryGetValues("BrokerProperties", out var values) ? JObject.Parse(values.First()) : new JObject();
                            Dispatch(properties.Value<string>("Label"));
                        }
                    }
                }
                catch (Exception) when (_cts.IsCancellationRequested)
                {
                    return;
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    Exception?.Invoke(this, new ExceptionReceivedEventArgs(e, "Receive", _registration.Endpoint, _registration.EntityPath, _registration.SubscriptionName));
                    // After any other failure reading stops for good; nothing here retries.
                    return;
                }
            }
        }

        private void Dispatch(string label)
        {
            Logger.Debug($"Cloud notification: {label}");
            // Unknown labels are only logged.
            switch (label)
            {
                case "ConfigurationUpdated":
                    ConfigurationUpdated?.Invoke(this, EventArgs.Empty);
                    break;
                case "PoliciesUpdated":
                    PoliciesUpdated?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }

        public void Dispose()
        {
            // This only cancels the reading. The HttpClient came from the caller and is left open.
            _cts.Cancel();
        }
    }
}
