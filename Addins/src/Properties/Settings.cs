using System.Configuration;

namespace Addins.Properties
{
    /// <summary>
    /// The service addresses the add-ins would otherwise have fixed in code; each defaults to the
    /// service's own address and can be pointed elsewhere (the host's .config, userSettings
    /// section Addins.Properties.Settings, or set at run time).
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>Takes the values of the host's userSettings section, which Mono's settings provider leaves unread.</summary>
        public Settings()
        {
            if (ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).GetSection("userSettings/" + GetType().FullName) is ClientSettingsSection section)
                foreach (SettingElement e in section.Settings)
                    this[e.Name] = e.Value.ValueXml.InnerText.Trim();
        }

        /// <summary>The HubSpot API (Hubspot, ConfigHubspot).</summary>
        [UserScopedSetting, DefaultSettingValue("https://api.hubapi.com/")]
        public string HubspotApiUrl
        {
            get => (string)this[nameof(HubspotApiUrl)];
            set => this[nameof(HubspotApiUrl)] = value;
        }

        /// <summary>The Salesforce partner SOAP login endpoint (wsSalesForce.SforceService).</summary>
        [UserScopedSetting, DefaultSettingValue("https://login.salesforce.com/services/Soap/u/26.0")]
        public string SalesforceLoginUrl
        {
            get => (string)this[nameof(SalesforceLoginUrl)];
            set => this[nameof(SalesforceLoginUrl)] = value;
        }

        /// <summary>The Autotask web service that tells each user's zone (AutotaskAPI.ATWS).</summary>
        [UserScopedSetting, DefaultSettingValue("https://webservices.autotask.net/ATServices/1.5/atws.asmx")]
        public string AutotaskUrl
        {
            get => (string)this[nameof(AutotaskUrl)];
            set => this[nameof(AutotaskUrl)] = value;
        }

        /// <summary>SuperOffice's OpenID discovery document; {0} is the environment's subdomain (online, qaonline, sod).</summary>
        [UserScopedSetting, DefaultSettingValue("https://{0}.superoffice.com/login/.well-known/openid-configuration")]
        public string SuperOfficeDiscoveryUrl
        {
            get => (string)this[nameof(SuperOfficeDiscoveryUrl)];
            set => this[nameof(SuperOfficeDiscoveryUrl)] = value;
        }

        /// <summary>The Zoho accounts server; {0} is the data centre's domain (com, eu, in, com.au, com.cn, jp).</summary>
        [UserScopedSetting, DefaultSettingValue("https://accounts.zoho.{0}/")]
        public string ZohoAccountsUrl
        {
            get => (string)this[nameof(ZohoAccountsUrl)];
            set => this[nameof(ZohoAccountsUrl)] = value;
        }
    }
}
