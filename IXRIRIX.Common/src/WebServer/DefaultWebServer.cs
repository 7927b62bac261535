using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensibility.WebServer;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Extensibility.WebServer.Default
{
    /// <summary>
    /// The local web server on HttpListener: listens on its URL prefixes (https ones need the
    /// certificate binding IntegratorHelper makes) and hands each request to the registered
    /// controllers; a request no controller serves gets 404.
    /// </summary>
    public class DefaultWebServer : IWebServerExtensibility
    {
        public const string UrlsBrandingKey = "ExtensibilityWebServerUrlsStringArray";

        private readonly string[] _prefixes;
        private readonly List<WebApiController> _controllers = new List<WebApiController>();

        public DefaultWebServer(params string[] prefixes)
        {
            _prefixes = prefixes.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim().EndsWith("/") ? p.Trim() : p.Trim() + "/").ToArray();
        }

        /// <summary>The server on the URLs of the branding.</summary>
        public static DefaultWebServer FromBranding() =>
            new DefaultWebServer(LazyBrandingValue.Optional(UrlsBrandingKey, new string[0]).Value ?? new string[0]);

        /// <summary>
        /// The wildcard hosts + and * can't be requested directly, so they are reported as
        /// localhost.
        /// </summary>
        public Uri[] BaseUris => _prefixes.Select(p => new Uri(p.Replace("://+", "://localhost").Replace("://*", "://localhost"))).ToArray();

        public void RegisterController(WebApiController controller)
        {
            lock (_controllers)
                _controllers.Add(controller);
        }

        public void UnregisterController(WebApiController controller)
        {
            lock (_controllers)
                _controllers.Remove(controller);
        }

        public Task Run(CancellationToken token)
        {
            // The listener starts before the task is returned. A bad prefix or missing permission
            // therefore throws from Run itself, not from the task.
            var listener = new HttpListener();
            foreach (var p in _prefixes)
                listener.Prefixes.Add(p);
            listener.Start();
            Logger.Info("Web server listening on " + string.Join(", ", _prefixes));
            return Task.Run(async () =>
            {
                // Stopping the listener on cancel ends the pending GetContextAsync. The filter
                // below then breaks out of the loop.
                using (token.Register(() => listener.Stop()))
                {
                    while (!token.IsCancellationRequested)
                    {
                        HttpListenerContext context;
                        try
                        {
                            context = await listener.GetContextAsync().ConfigureAwait(false);
                        }
                        catch (Exception) when (token.IsCancellationRequested || !listener.IsListening)
                        {
                            break;
                        }
                        catch (HttpListenerException e)
                        {
                            Logger.Warning("Web server: " + e.Message);
                            continue;
                        }
                        // Each request is served on its own task without being awaited, so a slow
                        // controller does not block accepting. Serve catches its own errors.
                        _ = Task.Run(() => Serve(context));
                    }
                }
                listener.Close();
                Logger.Info("Web server stopped");
            });
        }

        private async Task Serve(HttpListenerContext context)
        {
            var rq = context.Request;
            var rs = context.Response;
            try
            {
                byte[] body;
                using (var ms = new MemoryStream())
                {
                    // The whole request body is buffered before any controller sees it.
                    await rq.InputStream.CopyToAsync(ms).ConfigureAwait(false);
                    body = ms.ToArray();
                }
                var headers = new PreparedHttpHeaders();
                foreach (string name in rq.Headers)
                    headers[name] = rq.Headers[name];
                var request = new PreparedHttpRequest(rq.HttpMethod, rq.Url, headers, body, rq.ContentEncoding);

                WebApiController[] controllers;
                // The controller list is copied, so controllers can register or unregister while a
                // request runs.
                lock (_controllers)
                    controllers = _controllers.ToArray();
                PreparedHttpResponse response = null;
                // Controllers are asked in registration order, and the first non-null response
                // wins.
                foreach (var c in controllers)
                {
                    response = await c.HandleRequest(request).ConfigureAwait(false);
                    if (response != null)
                        break;
                }
                response ??= PreparedHttpResponse.Json(new { error = "Not found: " + request.Path }, HttpStatusCode.NotFound, null);

                rs.StatusCode = (int)response.StatusCode;
                if (response.ContentType != null)
                    rs.ContentType = response.ContentType;
                // The length is set before the body is written. The body must be non-null, even
                // when empty.
                rs.ContentLength64 = response.Body.Length;
                if (response.Body.Length > 0)
                    await rs.OutputStream.WriteAsync(response.Body, 0, response.Body.Length).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Web server request " + rq.Url);
                try
                {
                    // Setting the status throws once the headers have gone out, and that error is
                    // swallowed.
                    rs.StatusCode = (int)HttpStatusCode.InternalServerError;
                }
                catch (Exception)
                {
                    // headers already sent
                }
            }
            finally
            {
                try
                {
                    // Always closed, so the client gets its answer and the connection is released,
                    // even after an error.
                    rs.Close();
                }
                catch (Exception)
                {
                    // client gone
                }
            }
        }
    }
}
