using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXRIRIX.Analytics.AppCenter;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Preferences;
using Microsoft.AppCenter;
using Xunit;

namespace Integrator.Tests.Cloud
{
    /// <summary>
    /// Analyst, Preferences and AppCenter.Logs are process-wide statics, so this test runs in the
    /// non-parallel collection.
    /// </summary>
    [Collection("CommonStatics")]
    public class AppCenterAnalyticsTests
    {
        /// <summary>The engine as Program.Main sets it up: App Center behind the user's analytics opt-in.</summary>
        [Fact]
        public void TracksEventsAndCrashesWithDefaultsAndUserOnlyWhileOptedIn()
        {
            // A fresh preferences file per run, so the opt-in value written below cannot leak into
            // other runs.
            var prefs = Path.Combine(Path.GetTempPath(), "analytics-" + Guid.NewGuid().ToString("N") + ".json");
            Preferences.Initialize(new JsonFilePreferences(new FileName(prefs)));
            try
            {
                Analyst.Initialize(new PreferencesAnalyticsEngine(new AppCenterAnalyticsEngine("app-secret")));
                Analyst.Current.SetUser("alice");
                Analyst.Current.TrackEvent("Test.Reconnected", new Dictionary<string, string> { { "Device", "Xsi" } });
                Analyst.Current.TrackCrash(new InvalidOperationException("boom"));

                var logs = AppCenter.Logs;
                var ev = logs.Single(l => l.Name == "Test.Reconnected");
                Assert.Equal("alice", ev.UserId);
                Assert.Equal("Xsi", ev.Properties["Device"]);
                // Product is never passed by the caller here, so the engine must add it as a
                // default property.
                Assert.True(ev.Properties.ContainsKey("Product"));
                Assert.Contains(logs, l => l.Type == "error" && l.Exception.Message == "boom");

                ((PreferencesAnalyticsEngine)Analyst.Current).Enabled = false;
                // After opting out, events are dropped and the choice is persisted as the string
                // "False".
                Analyst.Current.TrackEvent("Test.OptedOut");
                Assert.DoesNotContain(AppCenter.Logs, l => l.Name == "Test.OptedOut");
                Assert.Equal("False", Preferences.Default.GetString(PreferencesAnalyticsEngine.EnabledPreference));
            }
            finally
            {
                // Reset the global engine so later tests do not track into this one.
                Analyst.Initialize(null);
                File.Delete(prefs);
            }
        }
    }
}
