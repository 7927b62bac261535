using System;
using System.IO;
using System.Linq;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;

namespace IXRIRIX.Common
{
    /// <summary>
    /// How this run was started (command line) and facts about the running program.
    /// </summary>
    public static class UcEnvironment
    {
        public const string DefaultAppName = "Integrator";
        public const string DiscoveredBrandingFile = "Discovered.resources";
        public const string WhatsNewPreference = "WhatsNew.ShownVersion";
        private const string CrashFlagFile = "crash.flag";

        // command line
        public static bool NoCloudConfig { get; set; }
        public static string PartnerUser { get; set; }
        public static string PartnerPreviousUser { get; set; }
        public static string PartnerTel { get; set; }
        public static string ProductCodeOverride { get; set; }
        public static bool Verbose { get; set; }
        public static bool NewAccessCode { get; set; }
        public static bool DisableBusyLight { get; set; }

        /// <summary>A server port that replaces the one of the login server (null: none).</summary>
        public static int? Port { get; set; }

        /// <summary>False when application.info fixes the product code.</summary>
        public static bool CanChangeProductCode { get; set; } = true;

        /// <summary>How many soft restarts this process has done (0 on the first pass).</summary>
        public static int RestartNumber { get; set; }

        /// <summary>True on the first pass of the process, before any soft restart.</summary>
        public static bool IsFirstRestart => RestartNumber == 0;

        public static string AppName => Branding.Branding.Current.TryGetStringOrDefault("ProductNameString", null).NullIfEmpty() ?? DefaultAppName;

        public static bool IsCallCenterEnabled => Branding.Branding.Current.TryGetStringOrDefault("GeneralCallCenterEnabledBoolean", null).To(false);

        public static int MaximumPeerFetchSize => Branding.Branding.Current.TryGetStringOrDefault("PeersMaximumPeerFetchSizeInteger", null).To(1000);

        public static string XsiEventsUrl => Branding.Branding.Current.TryGetStringOrDefault("XsiEventsUrlString", null).NullIfEmpty();

        public static string XsiUserAgent => Branding.Branding.Current.TryGetStringOrDefault("XsiUserAgentString", null).NullIfEmpty() ?? AppName;

        /// <summary>
        /// Adds the branding that discovery saved (Discovered.resources under AppData) in front of
        /// the current one.
        /// </summary>
        public static void LoadDiscoveredBranding()
        {
            var file = FileName.AppData.ChangeKey(DiscoveredBrandingFile);
            if (!file.Exists)
            {
                return;
            }

            var discovered = new Branding.ResourceBranding(file);
            var current = Branding.Branding.Current;
            Branding.Branding.Load(new Branding.BrandingHub(current == null
                ? new Branding.IBranding[] { discovered }
                : new Branding.IBranding[] { discovered, current }));
        }

        /// <summary>
        /// Marks a risky step (login) as running; the mark stays if the process dies in it.
        /// </summary>
        public static void SetCrashFlag()
        {
            FileName.AppData.ChangeKey(CrashFlagFile).WriteAllText(DateTime.UtcNow.ToString("o"));
        }

        public static void DropCrashFlag()
        {
            var f = FileName.AppData.ChangeKey(CrashFlagFile);
            if (f.Exists)
            {
                File.Delete(f.FullPath);
            }
        }

        /// <summary>True when the previous run died during a step marked by <see cref="SetCrashFlag"/>.</summary>
        public static bool HasCrashFlag => FileName.AppData.ChangeKey(CrashFlagFile).Exists;

        public static string WhatsNewUrl => Branding.Branding.Current.TryGetStringOrDefault("WhatsNewUrlString", null).NullIfEmpty();

        /// <summary>
        /// True when there is a what's-new page and it hasn't been shown for this version.
        /// </summary>
        public static bool ShowWhatsNew
            => WhatsNewUrl != null && Preferences.Preferences.Default != null
               && Preferences.Preferences.Default.GetString(WhatsNewPreference) != Platform.Platform.Current?.Version?.ToString();

        public static void WhatsNewShown()
        {
            Preferences.Preferences.Default?.SetString(WhatsNewPreference, Platform.Platform.Current?.Version?.ToString());
        }
    }
}
