using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using Newtonsoft.Json;

namespace IXRIRIX.Common.Networking
{
    /// <summary>Makes the HttpClients of the program; Default is replaced at start-up.</summary>
    public abstract class HttpClientFactory
    {
        /// <summary>
        /// Static and settable: replacing it affects only the clients created after the change.
        /// </summary>
        public static HttpClientFactory Default { get; set; } = new DefaultHttpClientFactory();

        /// <summary>A client over a fresh handler; wrap may set the handler up or put handlers in front of it.</summary>
        public HttpClient CreateHttpClient(Func<HttpClientHandler, HttpMessageHandler> wrap = null)
        {
            var handler = CreateHandler();
            // The client owns the handler chain (disposeHandler: true). If wrap returns null, the
            // bare handler is used.
            return new HttpClient(wrap == null ? handler : wrap(handler) ?? handler, true);
        }

        protected virtual HttpClientHandler CreateHandler() => new HttpClientHandler
        {
            AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
        };
    }

    public class DefaultHttpClientFactory : HttpClientFactory
    {
    }

    /// <summary>Uses the proxy the user set at login (preference Login.Proxy, host[:port]).</summary>
    public class PreferencesHttpClientFactory : HttpClientFactory
    {
        protected override HttpClientHandler CreateHandler()
        {
            var handler = base.CreateHandler();
            // The preference is read each time a handler is made, so a changed proxy applies to
            // clients created afterwards.
            var proxy = ProxySettings.FromPreferences();
            if (proxy != null)
            {
                handler.Proxy = new WebProxy(proxy.Host, proxy.Port);
                handler.UseProxy = true;
            }
            return handler;
        }
    }

    /// <summary>Opens the TCP (optionally TLS) connections of the devices; Default is replaced at start-up.</summary>
    public abstract class TcpClientFactory
    {
        public static TcpClientFactory Default { get; set; } = new DefaultTcpClientFactory();

        public async Task<(TcpClient, Stream)> Connect(string host, int port, TimeSpan timeout, bool tls)
        {
            var client = new TcpClient();
            try
            {
                // The timeout covers only the TCP connect, not the TLS handshake. Closing the
                // client when the timer fires aborts a pending connect.
                using (var cts = new CancellationTokenSource(timeout))
                using (cts.Token.Register(() => client.Close()))
                {
                    try
                    {
                        await OpenAsync(client, host, port).ConfigureAwait(false);
                    }
                    catch (Exception) when (cts.IsCancellationRequested)
                    {
                        throw new TimeoutException($"Connecting to {host}:{port} timed out");
                    }
                }
                Stream stream = client.GetStream();
                if (tls)
                {
                    // With leaveInnerStreamOpen false, disposing the SslStream also closes the
                    // network stream. The host name is the name the server certificate is checked
                    // against.
                    var ssl = new SslStream(stream, false);
                    await ssl.AuthenticateAsClientAsync(host).ConfigureAwait(false);
                    stream = ssl;
                }
                return (client, stream);
            }
            catch
            {
                // On any failure the socket is closed, so the caller never receives a half-open
                // connection.
                client.Close();
                throw;
            }
        }

        protected virtual Task OpenAsync(TcpClient client, string host, int port) => client.ConnectAsync(host, port);
    }

    public class DefaultTcpClientFactory : TcpClientFactory
    {
    }

    /// <summary>Tunnels through the login proxy (HTTP CONNECT) when one is set.</summary>
    public class PreferencesTcpClientFactory : TcpClientFactory
    {
        protected override async Task OpenAsync(TcpClient client, string host, int port)
        {
            var proxy = ProxySettings.FromPreferences();
            if (proxy == null)
            {
                await base.OpenAsync(client, host, port).ConfigureAwait(false);
                return;
            }
            // The socket connects to the proxy, and the target is then named in the CONNECT
            // request.
            await client.ConnectAsync(proxy.Host, proxy.Port).ConfigureAwait(false);
            var s = client.GetStream();
            var req = Encoding.ASCII.GetBytes($"CONNECT {host}:{port} HTTP/1.1\r\nHost: {host}:{port}\r\n\r\n");
            await s.WriteAsync(req, 0, req.Length).ConfigureAwait(false);
            // The answer head is read byte by byte so nothing of the tunnelled stream is taken.
            var head = new StringBuilder();
            var b = new byte[1];
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                // A read of 0 bytes means the proxy closed the connection before finishing the
                // head.
                if (await s.ReadAsync(b, 0, 1).ConfigureAwait(false) == 0)
                    throw new IOException("The proxy closed the connection");
                // Each byte is taken as one character, which is enough for the ASCII status line.
                head.Append((char)b[0]);
            }
            // For example, "HTTP/1.1 200 Connection established" splits so that [1] is "200". Any
            // other status fails.
            var status = head.ToString().Split(' ');
            if (status.Length < 2 || status[1] != "200")
                throw new IOException("The proxy refused the connection: " + head.ToString().Split('\r')[0]);
        }
    }

    internal class ProxySettings
    {
        public const string ProxyKey = "Login.Proxy";

        public string Host { get; private set; }
        public int Port { get; private set; }

        public static ProxySettings FromPreferences()
        {
            // With no preferences, or a blank value, no proxy is used.
            var s = Preferences.Preferences.Default?.GetString(ProxyKey);
            if (string.IsNullOrWhiteSpace(s))
                return null;
            // "host:3128" gives port 3128. "host" alone takes the port from the branding key
            // LoginProxyPortInteger, and anything that does not parse, or a missing branding,
            // gives 8080.
            var parts = s.Trim().Split(':');
            var defaultPort = Branding.Branding.Current?.TryGetStringOrDefault("LoginProxyPortInteger", "8080");
            return new ProxySettings
            {
                Host = parts[0],
                Port = int.TryParse(parts.Length > 1 ? parts[1] : defaultPort, out var p) ? p : 8080,
            };
        }
    }

    /// <summary>Hands each request and response, as text, to the given log actions.</summary>
    public class HttpClientLoggingHandler2 : DelegatingHandler
    {
        private readonly Action<string> _request;
        private readonly Action<string> _response;

        public HttpClientLoggingHandler2(HttpMessageHandler inner, Action<string> request, Action<string> response) : base(inner)
        {
            _request = request;
            _response = response;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Bodies are read in full as text before logging. An empty text is logged when there
            // is no content.
            var body = request.Content == null ? "" : await request.Content.ReadAsStringAsync().ConfigureAwait(false);
            _request?.Invoke($"{request.Method} {request.RequestUri}\r\n{body}");
            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            // Reading the response buffers its content, so the caller can still read it after
            // logging.
            var text = response.Content == null ? "" : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            _response?.Invoke($"{(int)response.StatusCode} {request.RequestUri}\r\n{text}");
            return response;
        }
    }

    /// <summary>Request helpers: a status other than 2xx throws HttpResponseException with the answer's text.</summary>
    public static class HttpClientExtensions
    {
        /// <summary>
        /// Performs the same GET as GetForResultAsString.
        /// </summary>
        public static Task<string> ExecuteWithHeaders(this HttpClient client, string url, IDictionary<string, string> headers = null) =>
            client.GetForResultAsString(url, headers);

        public static Task<string> GetForResultAsString(this HttpClient client, string url, IDictionary<string, string> headers = null) =>
            client.SendForResultAsString(HttpMethod.Get, url, null, headers);

        public static async Task<T> GetForResultAs<T>(this HttpClient client, string url, IDictionary<string, string> headers = null) =>
            JsonConvert.DeserializeObject<T>(await client.GetForResultAsString(url, headers).ConfigureAwait(false));

        public static Task<string> PostJsonForResultAsString(this HttpClient client, string url, object body, IDictionary<string, string> headers = null) =>
            client.SendForResultAsString(HttpMethod.Post, url, JsonContent(body), headers);

        public static async Task<T> PostJsonForResultAs<T>(this HttpClient client, string url, object body, IDictionary<string, string> headers = null) =>
            JsonConvert.DeserializeObject<T>(await client.PostJsonForResultAsString(url, body, headers).ConfigureAwait(false));

        public static Task<string> PostContentForResultAsString(this HttpClient client, string url, HttpContent content, IDictionary<string, string> headers = null) =>
            client.SendForResultAsString(HttpMethod.Post, url, content, headers);

        public static async Task<T> PostContentForResultAs<T>(this HttpClient client, string url, HttpContent content, IDictionary<string, string> headers = null) =>
            JsonConvert.DeserializeObject<T>(await client.PostContentForResultAsString(url, content, headers).ConfigureAwait(false));

        public static async Task<string> SendForResultAsString(this HttpClient client, HttpMethod method, string url, HttpContent content, IDictionary<string, string> headers = null)
        {
            using (var request = new HttpRequestMessage(method, url) { Content = content })
            {
                // Headers that belong to the content, such as Content-Type, are rejected by
                // request.Headers and silently skipped.
                foreach (var h in headers ?? new Dictionary<string, string>())
                    request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                // Disposing the request also disposes the content passed in, so callers cannot
                // reuse it.
                using (var response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    // The body is read before the status is checked, so the exception carries the
                    // server's text.
                    var text = response.Content == null ? "" : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw new HttpResponseException(response.StatusCode, text);
                    return text;
                }
            }
        }

        private static HttpContent JsonContent(object body) =>
            new StringContent(body as string ?? JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
    }
}
