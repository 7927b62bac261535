using System;
using System.Collections.Generic;
using IXRIRIX.Common.Logging;

namespace IXRIRIX.Common.Analytics
{
    public interface IAnalyticsEngine
    {
        void Start();

        void Stop();

        void SetUser(string user);

        void TrackEvent(string category, IDictionary<string, string> props = null);

        void TrackCrash(Exception e, IDictionary<string, string> props = null);
    }

    /// <summary>
    /// Usage and crash reports through the engine in force (nothing is sent before one is set).
    /// </summary>
    public static class Analyst
    {
        /// <summary>
        /// Until Initialize is called, events are only traced to the log and nothing else is sent.
        /// </summary>
        public static IAnalyticsEngine Current { get; private set; } = new NullAnalyticsEngine();

        /// <summary>Properties sent with every event (product, version ...).</summary>
        public static IDictionary<string, string> DefaultProps { get; } = new Dictionary<string, string>();

        public static void Initialize(IAnalyticsEngine engine)
        {
            // A null engine falls back to the one that sends nothing.
            Current = engine ?? new NullAnalyticsEngine();
            // The defaults are set again on every call and overwrite earlier values.
            DefaultProps["Product"] = UcEnvironment.AppName;
            // Empty when there is no platform or no version.
            DefaultProps["Version"] = Platform.Platform.Current?.Version?.ToString() ?? string.Empty;
            Current.Start();
        }

        /// <summary>The default properties overridden by <paramref name="props"/>.</summary>
        public static IDictionary<string, string> MergedWithDefaultProps(IDictionary<string, string> props)
        {
            // Works on a copy, so DefaultProps is never changed. On a shared key the caller's
            // value wins: {Version: 1} merged with {Version: 2} gives 2.
            var merged = new Dictionary<string, string>(DefaultProps);
            if (props != null)
            {
                foreach (var p in props)
                {
                    merged[p.Key] = p.Value;
                }
            }
            return merged;
        }

        private class NullAnalyticsEngine : IAnalyticsEngine
        {
            public void Start() { }
            public void Stop() { }
            public void SetUser(string user) { }
            public void TrackEvent(string category, IDictionary<string, string> props = null) => Logger.Trace(category);
            public void TrackCrash(Exception e, IDictionary<string, string> props = null) { }
        }
    }

    /// <summary>
    /// Sends through the inner engine only while the user allows it (preference
    /// "Analytics.Enabled", allowed unless set to False).
    /// </summary>
    public class PreferencesAnalyticsEngine : IAnalyticsEngine
    {
        public const string EnabledPreference = "Analytics.Enabled";

        private readonly IAnalyticsEngine _inner;

        public PreferencesAnalyticsEngine(IAnalyticsEngine inner)
        {
            _inner = inner;
        }

        public bool Enabled
        {
            // Enabled unless the preference reads "False" in any case. A missing preference, any
            // other text, or no preferences at all counts as enabled.
            get => !bool.FalseString.Equals(Preferences.Preferences.Default?.GetString(EnabledPreference), StringComparison.OrdinalIgnoreCase);
            set
            {
                // Stored as "True" or "False". Without preferences nothing is saved, but the inner
                // engine is still started or stopped.
                Preferences.Preferences.Default?.SetString(EnabledPreference, value.ToString());
                if (value) _inner.Start();
                else _inner.Stop();
            }
        }

        public void Start()
        {
            if (Enabled) _inner.Start();
        }

        /// <summary>
        /// Stop is always passed on, whatever the preference.
        /// </summary>
        public void Stop() => _inner.Stop();

        public void SetUser(string user)
        {
            if (Enabled) _inner.SetUser(user);
        }

        public void TrackEvent(string category, IDictionary<string, string> props = null)
        {
            if (Enabled) _inner.TrackEvent(category, props);
        }

        public void TrackCrash(Exception e, IDictionary<string, string> props = null)
        {
            if (Enabled) _inner.TrackCrash(e, props);
        }
    }
}
