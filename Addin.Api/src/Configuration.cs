using System;
using System.Collections.Generic;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Extensibility.WebServer.Default;
using IXRIRIX.Common.Branding;
using Newtonsoft.Json;

namespace Addin.Api
{
    /// <summary>The API add-in's configuration text: on/off and the listener URLs (default: the branding's).</summary>
    public class Configuration
    {
        public bool Enabled { get; set; } = true;

        public string[] Urls { get; set; }

        public static Configuration Load(string cfg)
        {
            // Empty text, or JSON that reads as null, gives the defaults; Enabled is true unless
            // the text sets it.
            var c = cfg.IsNullOrEmpty() ? new Configuration() : JsonConvert.DeserializeObject<Configuration>(cfg) ?? new Configuration();
            // After Load, Urls is never null: it falls back to the branding URLs, then to an empty
            // array.
            if (c.Urls == null || c.Urls.Length == 0)
                c.Urls = LazyBrandingValue.Optional(DefaultWebServer.UrlsBrandingKey, new string[0]).Value ?? new string[0];
            return c;
        }

        public string Save() => JsonConvert.SerializeObject(this);
    }

    /// <summary>The applications the user allowed to use the API (kept in the user's preferences).</summary>
    public class Preferences
    {
        private const string Key = "AddinApiApplications";

        /// <summary>Raised after any Save.</summary>
        public static event EventHandler Saved;

        public class AllowedApplication
        {
            public bool Enabled { get; set; }

            public Guid Id { get; set; }

            public string Name { get; set; }
        }

        public Dictionary<Guid, AllowedApplication> Applications { get; set; } = new Dictionary<Guid, AllowedApplication>();

        public static Preferences Load()
        {
            // With no preferences store, Load returns an empty set, while Save throws.
            var text = IXRIRIX.Common.Preferences.Preferences.Default?.GetString(Key);
            var p = text.IsNullOrEmpty() ? null : JsonConvert.DeserializeObject<Preferences>(text);
            p ??= new Preferences();
            // JSON holding "Applications": null would otherwise leave the dictionary null.
            p.Applications ??= new Dictionary<Guid, AllowedApplication>();
            return p;
        }

        public void Save()
        {
            var prefs = IXRIRIX.Common.Preferences.Preferences.Default ?? throw new InvalidOperationException("Preferences are not initialized");
            prefs.SetString(Key, JsonConvert.SerializeObject(this));
            // Saved is raised only after SetString has returned.
            Saved?.Invoke(this, EventArgs.Empty);
        }
    }
}
