using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text;

namespace IXRIRIX.Common.Extensions
{
    public static class MiscExtensions
    {
        /// <summary>The first <paramref name="count"/> characters (the whole text when shorter).</summary>
        public static string Left(this string s, int count) => s == null ? null : s.Substring(0, Math.Min(count, s.Length));

        /// <summary>"Key: value" split at the first separator, both trimmed; false when there is none.</summary>
        public static bool ExtractKeyValue(this string s, ref string key, ref string value, string separator)
        {
            var i = s?.IndexOf(separator, StringComparison.Ordinal) ?? -1;
            if (i <= 0) return false;
            key = s.Substring(0, i).Trim();
            value = s.Substring(i + separator.Length).Trim();
            return true;
        }

        /// <summary>"host:port" (or a URL) as host and port; port is -1 when absent.</summary>
        public static void ExtractHostPort(this string s, out string host, out int port)
        {
            if (Uri.TryCreate(s, UriKind.Absolute, out var uri) && !string.IsNullOrEmpty(uri.Host) && s.Contains("://"))
            {
                host = uri.Host;
                port = uri.IsDefaultPort && !s.Substring(s.IndexOf("://", StringComparison.Ordinal) + 3).Contains(":") ? -1 : uri.Port;
                return;
            }
            var i = s.LastIndexOf(':');
            if (i > 0 && int.TryParse(s.Substring(i + 1), out var p))
            {
                host = s.Substring(0, i);
                port = p;
            }
            else
            {
                host = s;
                port = -1;
            }
        }

        /// <summary>scheme://host[:port] of the URI.</summary>
        public static string GetLeftPart(this Uri uri) => uri.GetLeftPart(UriPartial.Authority);

        /// <summary>
        /// Calls <paramref name="visit"/> with (owner, depth, property) for each public readable
        /// property, going into properties that hold objects of our own classes.
        /// </summary>
        public static void WalkProperties(this object o, Action<object, int, PropertyInfo> visit) => Walk(o, 0, visit);

        private static void Walk(object o, int depth, Action<object, int, PropertyInfo> visit)
        {
            if (o == null || depth > 16) return;
            foreach (var p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                visit(o, depth, p);
                var t = p.PropertyType;
                if (t.IsClass && t != typeof(string) && !typeof(IEnumerable).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly)
                {
                    Walk(p.GetValue(o), depth + 1, visit);
                }
                // The items of a list or array of our own classes are walked too (011 DeviceConfig's profiles).
                else if (typeof(ICollection).IsAssignableFrom(t) && p.GetValue(o) is ICollection items)
                {
                    foreach (var item in items)
                        if (item != null && item.GetType().IsClass && item.GetType().Assembly != typeof(object).Assembly)
                            Walk(item, depth + 1, visit);
                }
            }
        }

        /// <summary>"Name=value, ..." of the public properties (for logs).</summary>
        public static string PrintProperties(this object o)
        {
            if (o == null) return "null";
            var sb = new StringBuilder(o.GetType().Name).Append(" {");
            foreach (var p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                object v;
                try { v = p.GetValue(o); } catch (Exception e) { v = e.GetType().Name; }
                sb.Append(' ').Append(p.Name).Append('=').Append(p.Name.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0 && v != null ? "***" : v).Append(',');
            }
            return sb.ToString().TrimEnd(',') + " }";
        }
    }
}

namespace IXRIRIX.Common.Extensions
{
    using System.Net.Http;

    public static class HttpExtensions
    {
        /// <summary>The request line, headers and body as text (for the data log).</summary>
        public static string Print(this HttpRequestMessage request)
        {
            var sb = new StringBuilder();
            sb.Append(request.Method).Append(' ').Append(request.RequestUri).AppendLine();
            foreach (var h in request.Headers)
            {
                sb.Append(h.Key).Append(": ").Append(h.Key.Equals("Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : string.Join(", ", h.Value)).AppendLine();
            }
            if (request.Content != null)
            {
                foreach (var h in request.Content.Headers)
                {
                    sb.Append(h.Key).Append(": ").Append(string.Join(", ", h.Value)).AppendLine();
                }
                sb.AppendLine().Append(request.Content.ReadAsStringAsync().GetAwaiter().GetResult());
            }
            return sb.ToString();
        }

        /// <summary>The URI with another port.</summary>
        public static Uri ChangePort(this Uri uri, int port) => new UriBuilder(uri) { Port = port }.Uri;

        public static Uri ChangeScheme(this Uri uri, string scheme) => new UriBuilder(uri) { Scheme = scheme }.Uri;

        /// <summary>The URI with <paramref name="relative"/> added to its path ("/" between them).</summary>
        public static Uri Append(this Uri uri, string relative)
        {
            var b = new UriBuilder(uri);
            b.Path = b.Path.TrimEnd('/') + "/" + (relative ?? string.Empty).TrimStart('/');
            return b.Uri;
        }
    }
}
