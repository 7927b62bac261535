using System;
using System.Drawing;
using UCClient;

namespace Addins
{
    /// <summary>
    /// The Zoho CRM add-in: its configuration page (ConfigZohoCrmV2) authorizes against the Zoho
    /// accounts server of the user's location and reads the modules' phone and e-mail fields.
    /// </summary>
    public class ZohoCrm : ContactsBase
    {
        public enum Entity
        {
            Accounts,
            Contacts,
            Leads
        }

        private dbPacket _configControls;

        protected override string Name => Properties.Resources.ZohoCrm_Name;

        protected override Icon Icon => Properties.Resources.ZohoCrm;

        protected override dbPacket ConfigurationControls => _configControls ?? (_configControls = new dbPacket(XmlHelper.StringToElement(
            "<ConfigurationControls><Page1><Id>ConfigZohoCrmV2</Id><Name>Configuration</Name></Page1></ConfigurationControls>")));

        protected override object GetPropertyCore(string name)
        {
            switch (name?.ToUpperInvariant())
            {
                case "CONFIGZOHOCRMV2":
                    if (ConfigPage == null)
                        ConfigPage = new ConfigZohoCrmV2();
                    return ConfigPage;
                case "CAPABILITIES":
                    return new dbPacket("Capabilities", "Cache=No,Live=No,Events=No");
            }
            return null;
        }

        /// <summary>
        /// The OAuth client for a Zoho data-centre location (us, eu, in, au, cn, jp; any case): its
        /// accounts server is accounts.zoho.{com|eu|in|com.au|com.cn|jp}.
        /// </summary>
        internal static OAuthClient CreateOAuthClient(string location)
        {
            string domain;
            switch ((location ?? "").ToLowerInvariant())
            {
                case "eu": domain = "eu"; break;
                case "in": domain = "in"; break;
                case "au": domain = "com.au"; break;
                case "cn": domain = "com.cn"; break;
                case "jp": domain = "jp"; break;
                default: domain = "com"; break;
            }
            var accounts = string.Format(Properties.Settings.Default.ZohoAccountsUrl, domain).TrimEnd('/');
            return new OAuthClient
            {
                AddinIcon = Properties.Resources.ZohoCrm,
                AddinName = Properties.Resources.ZohoCrm_Name,
                AuthorizeUrl = new Uri(accounts + "/oauth/v2/auth?scope=ZohoCRM.modules.ALL,ZohoCRM.settings.ALL&client_id={0}&response_type=code&access_type=offline&prompt=consent&redirect_uri={1}"),
                TokenUrl = new Uri(accounts + "/oauth/v2/token"),
                RedirectUri = new Uri("https://localhost"),
                IncludeRedirectUriInRefresh = false,
            };
        }
    }
}
