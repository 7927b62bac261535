/*
 * Forwards analytics calls to the App Center SDK. Start registers the Analytics and Crashes
 * services once per instance and then enables the SDK, while Stop disables it. The tracking
 * methods silently drop events and errors until App Center is configured, so Start must run first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using IXRIRIX.Common.Analytics;

namespace IXRIRIX.Analytics.AppCenter
{
    public class AppCenterAnalyticsEngine : IAnalyticsEngine
    {
        /// <summary>
        /// Set by the first Start; Stop leaves it set, so a later Start only re-enables the SDK
        /// without registering services again.
        /// </summary>
        private bool _isStarted;
        private readonly string _appSecret;

        public AppCenterAnalyticsEngine(string appSecret)
        {
            _appSecret = appSecret;
        }

        public void Start()
        {
            if (!_isStarted)
            {
                global::Microsoft.AppCenter.AppCenter.Start(_appSecret,
                    typeof(global::Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));
                _isStarted = true;
            }

            // Runs on every Start, including after Stop; the task is not awaited, so enabling
            // completes asynchronously.
            Task.Run(() => global::Microsoft.AppCenter.AppCenter.SetEnabledAsync(true));
        }

        public void Stop()
        {
            Task.Run(() => global::Microsoft.AppCenter.AppCenter.SetEnabledAsync(false));
        }

        public void SetUser(string user)
        {
            global::Microsoft.AppCenter.AppCenter.SetUserId(user);
        }

        public void TrackEvent(string category, IDictionary<string, string> props = null)
        {
            // Returning here drops events sent before Start instead of passing them to an
            // unconfigured SDK.
            if (!global::Microsoft.AppCenter.AppCenter.Configured)
            {
                return;
            }

            global::Microsoft.AppCenter.Analytics.Analytics.TrackEvent(category, Analyst.MergedWithDefaultProps(props));
        }

        public void TrackCrash(Exception e, IDictionary<string, string> props = null)
        {
            if (!global::Microsoft.AppCenter.AppCenter.Configured)
            {
                return;
            }

            global::Microsoft.AppCenter.Crashes.Crashes.TrackError(e, Analyst.MergedWithDefaultProps(props));
        }
    }
}
