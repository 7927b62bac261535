using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Logging;
using Newtonsoft.Json;

namespace IXRIRIX.Common.Extensibility.WebServer
{
    /// <summary>
    /// The local web server outside programs reach the client through: it serves the registered
    /// controllers on its base URIs while Run runs.
    /// </summary>
    public interface IWebServerExtensibility
    {
        Uri[] BaseUris { get; }

        /// <summary>Starts listening at once; the task ends when the token is cancelled.</summary>
        Task Run(CancellationToken token);

        void RegisterController(WebApiController controller);

        void UnregisterController(WebApiController controller);
    }

    /// <summary>Marks a controller method serving requests whose path (after the base route) matches <paramref name="regex"/>.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class WebApiRouteAttribute : Attribute
    {
        public WebApiRouteAttribute(string regex, params string[] methods)
        {
            Regex = regex;
            Methods = methods.Length == 0 ? new[] { "GET" } : methods;
        }

        public string Regex { get; }

        public string[] Methods { get; }
    }

    /// <summary>Request headers; names are case-insensitive and a missing one reads as null.</summary>
    public class PreparedHttpHeaders : Dictionary<string, string>
    {
        public PreparedHttpHeaders() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        public new string this[string name]
        {
            get => TryGetValue(name, out var v) ? v : null;
            set => base[name] = value;
        }
    }

    public class PreparedHttpRequest
    {
        public PreparedHttpRequest(string method, Uri uri, PreparedHttpHeaders headers, byte[] body, Encoding encoding = null)
        {
            Method = method.ToUpperInvariant();
            Uri = uri;
            Headers = headers ?? new PreparedHttpHeaders();
            Body = body ?? new byte[0];
            Encoding = encoding ?? Encoding.UTF8;
        }

        public string Method { get; }

        public Uri Uri { get; }

        /// <summary>The URL path, unescaped, starting with '/'.</summary>
        public string Path => Uri.UnescapeDataString(Uri.AbsolutePath);

        public PreparedHttpHeaders Headers { get; }

        public byte[] Body { get; }

        public Encoding Encoding { get; }

        public string GetBodyAsString() => Encoding.GetString(Body);

        /// <summary>The form fields of an application/x-www-form-urlencoded body.</summary>
        public NameValueCollection GetBodyAsFormData() => HttpUtility.ParseQueryString(GetBodyAsString(), Encoding);
    }

    public class PreparedHttpResponse
    {
        public PreparedHttpResponse(HttpStatusCode statusCode, byte[] body = null, string contentType = null)
        {
            StatusCode = statusCode;
            Body = body ?? new byte[0];
            ContentType = contentType;
        }

        public HttpStatusCode StatusCode { get; }

        public byte[] Body { get; }

        public string ContentType { get; }

        public static PreparedHttpResponse Empty(HttpStatusCode statusCode) => new PreparedHttpResponse(statusCode);

        public static PreparedHttpResponse Json(object o, HttpStatusCode statusCode, JsonSerializerSettings settings) =>
            new PreparedHttpResponse(statusCode, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o, settings ?? new JsonSerializerSettings())), "application/json; charset=utf-8");
    }

    /// <summary>
    /// Serves the requests under its base route: the [WebApiRoute] method whose pattern matches the
    /// rest of the path (anchored at its start, case-insensitive) and whose methods include the
    /// request's, after OnBeforeRequest let it pass. HttpResponseException gives its status and content, any
    /// other exception 500.
    /// </summary>
    public abstract class WebApiController
    {
        private readonly (Regex regex, string[] methods, MethodInfo method)[] _routes;

        protected WebApiController(string baseRoute)
        {
            BaseRoute = "/" + (baseRoute ?? "").Trim('/');
            var prefix = "^" + Regex.Escape(BaseRoute.TrimEnd('/') + "/");
            _routes = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(m => (m, a: m.GetCustomAttribute<WebApiRouteAttribute>()))
                .Where(x => x.a != null)
                .Select(x => (new Regex(prefix + x.a.Regex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant), x.a.Methods, x.m))
                .ToArray();
        }

        public string BaseRoute { get; }

        /// <summary>Checks a request before it is served; a response (or an exception) stops it.</summary>
        protected virtual Task<PreparedHttpResponse> OnBeforeRequest(PreparedHttpRequest request) => Task.FromResult<PreparedHttpResponse>(null);

        /// <summary>The answer to the request, or null when no route of this controller matches its path.</summary>
        public async Task<PreparedHttpResponse> HandleRequest(PreparedHttpRequest request)
        {
            var matching = _routes.Where(r => r.regex.IsMatch(request.Path)).ToArray();
            if (matching.Length == 0)
                return null;
            try
            {
                var route = matching.FirstOrDefault(r => r.methods.Contains(request.Method, StringComparer.OrdinalIgnoreCase));
                if (route.method == null)
                    throw new HttpResponseException(HttpStatusCode.MethodNotAllowed, request.Method + " is not allowed here");
                var before = await OnBeforeRequest(request).ConfigureAwait(false);
                if (before != null)
                    return before;
                object result;
                try
                {
                    result = route.method.Invoke(this, new object[] { request });
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
                return result is Task<PreparedHttpResponse> task ? await task.ConfigureAwait(false) : (PreparedHttpResponse)result;
            }
            catch (HttpResponseException e)
            {
                return PreparedHttpResponse.Json(new { error = e.Content }, e.StatusCode, null);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"{request.Method} {request.Path}");
                return PreparedHttpResponse.Json(new { error = e.Message }, HttpStatusCode.InternalServerError, null);
            }
        }
    }
}
