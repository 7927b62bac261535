using System.Drawing;
using UCClient;

namespace Addins
{
    /// <summary>
    /// The Autotask add-in: its configuration page (cfgAutotask: user, password, the zone's web
    /// service, the entities to use) and that page's connection test.
    /// </summary>
    public class Autotask : addinsBase
    {
        /// <summary>The record types; the values are the positions in the page's entity list.</summary>
        public enum Entities
        {
            Accounts,
            Contacts,
            Resources
        }

        private cfgAutotask page;
        private dbPacket _configControls;

        protected override string name => "Autotask";

        protected override dbPacket m_configurationControls => _configControls ?? (_configControls = new dbPacket(XmlHelper.StringToElement(
            "<ConfigurationControls><Page1><Id>cfgAutotask</Id><Name>Configuration</Name></Page1></ConfigurationControls>")));

        protected override object getProperty(string prop)
        {
            switch (prop?.ToLower())
            {
                case "cfgautotask":
                    if (page == null || page.IsDisposed)
                        page = new cfgAutotask();
                    return page;
                case "capabilities":
                    return new dbPacket("Capabilities", "Cache=No,Live=No");
            }
            return null;
        }
    }
}
