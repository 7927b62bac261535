// Replaces the App Center SDK (packages Microsoft.AppCenter, Microsoft.AppCenter.Analytics and
// Microsoft.AppCenter.Crashes), whose service is retired and not served. Only the members the client
// calls. Nothing leaves the machine: every event and error is kept in memory (Logs) and written to the
// trace, as the SDK's local store holds logs before they would be sent.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    /// <summary>One event or error as it would be sent.</summary>
    public class AppCenterLog
    {
        public string Type { get; internal set; }
        public string Name { get; internal set; }
        public Exception Exception { get; internal set; }
        public IDictionary<string, string> Properties { get; internal set; }
        public string UserId { get; internal set; }
        public DateTime Timestamp { get; internal set; }
    }

    public static class AppCenter
    {
        private static readonly object Sync = new object();
        private static readonly List<AppCenterLog> Stored = new List<AppCenterLog>();
        private static readonly HashSet<Type> Started = new HashSet<Type>();
        private static bool _enabled = true;
        private static string _userId;

        /// <summary>True once Start was given an app secret.</summary>
        public static bool Configured { get; private set; }

        /// <summary>The events and errors kept so far (a copy).</summary>
        public static IReadOnlyList<AppCenterLog> Logs
        {
            get { lock (Sync) return Stored.ToList(); }
        }

        /// <summary>Configures the SDK with the app secret and starts the given services (Analytics, Crashes); a second Start only adds services.</summary>
        public static void Start(string appSecret, params Type[] services)
        {
            lock (Sync)
            {
                if (string.IsNullOrEmpty(appSecret))
                {
                    Trace.WriteLine("AppCenter: an app secret is required, not started");
                    return;
                }
                Configured = true;
                foreach (var s in services ?? new Type[0])
                    Started.Add(s);
            }
        }

        public static Task SetEnabledAsync(bool enabled)
        {
            lock (Sync)
                _enabled = enabled;
            return Task.CompletedTask;
        }

        public static void SetUserId(string userId)
        {
            lock (Sync)
                _userId = userId;
        }

        /// <summary>Keeps a log when the SDK is configured and enabled and its service was started.</summary>
        internal static void Record(Type service, string type, string name, Exception exception, IDictionary<string, string> properties)
        {
            lock (Sync)
            {
                if (!Configured || !_enabled || !Started.Contains(service))
                    return;
                Stored.Add(new AppCenterLog
                {
                    Type = type,
                    Name = name,
                    Exception = exception,
                    Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties),
                    UserId = _userId,
                    Timestamp = DateTime.UtcNow,
                });
            }
            Trace.WriteLine($"AppCenter {type}: {name}");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) =>
            AppCenter.Record(typeof(Analytics), "event", name, null, properties);
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) =>
            AppCenter.Record(typeof(Crashes), "error", exception?.GetType().FullName, exception, properties);
    }
}
