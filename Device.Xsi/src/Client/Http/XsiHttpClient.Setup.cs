using System;
using System.Net.Http;
using System.Threading.Tasks;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Networking;

namespace Device.Xsi.Client.Http
{
    public partial class XsiHttpClient
    {
        private const string DefaultActions = "com.broadsoft.xsi-actions";

        /// <summary>
        /// The server is the Xsi-Actions URL, e.g. "https://host/com.broadsoft.xsi-actions": its scheme and authority
        /// become ActionsBaseUri and its path the Actions root. The events server, when given, is a URL of the same
        /// form for Xsi-Events on its own host; otherwise events go to the actions host under the matching
        /// "xsi-events" root.
        /// </summary>
        public XsiHttpClient(string server, string eventsServer = null)
        {
            var actions = new Uri(server);
            ActionsBaseUri = new Uri(actions.GetLeftPart(UriPartial.Authority));
            Actions = actions.AbsolutePath.Trim('/');
            if (Actions.IsNullOrEmpty())
            {
                Actions = DefaultActions;
            }

            IsCustomEventsUrl = !eventsServer.IsNullOrEmpty();
            if (IsCustomEventsUrl)
            {
                var events = new Uri(eventsServer);
                EventsBaseUri = new Uri(events.GetLeftPart(UriPartial.Authority));
                Events = events.AbsolutePath.Trim('/');
            }
            else
            {
                EventsBaseUri = ActionsBaseUri;
            }

            if (Events.IsNullOrEmpty())
            {
                Events = Actions.Replace("actions", "events");
            }

            // Redirects are answered by RequestAsync itself, so no client follows them on its own. The streaming
            // client keeps its response open for the life of the channel, so it never times out.
            _httpClient = CreateHttpClient(TimeSpan.FromSeconds(DefaultTimeout));
            _eventsHttpClient = CreateHttpClient(TimeSpan.FromSeconds(DefaultTimeout));
            _streamingHttpClient = CreateHttpClient(System.Threading.Timeout.InfiniteTimeSpan);
        }

        private static HttpClient CreateHttpClient(TimeSpan timeout)
        {
            var client = HttpClientFactory.Default.CreateHttpClient(handler =>
            {
                handler.AllowAutoRedirect = false;
                return handler;
            });
            client.Timeout = timeout;
            return client;
        }

        public Task<TResponse> RequestAsAsync<TRequest, TResponse>(HttpMethod method, string type, string name)
        {
            return RequestAsAsync<TRequest, TResponse>(method, type, name, default(TRequest));
        }
    }
}
