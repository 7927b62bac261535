namespace Addins.Properties {
    /// <summary>The add-ins' names and icons (Resources.resx; the icons are blank placeholders).</summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("Addins.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static System.Drawing.Icon Adapt16 => (System.Drawing.Icon)ResourceManager.GetObject("Adapt16", Culture);

        internal static System.Drawing.Icon Adapt32 => (System.Drawing.Icon)ResourceManager.GetObject("Adapt32", Culture);

        internal static System.Drawing.Icon Places16 => (System.Drawing.Icon)ResourceManager.GetObject("Places16", Culture);

        internal static System.Drawing.Icon Places32 => (System.Drawing.Icon)ResourceManager.GetObject("Places32", Culture);

        internal static System.Drawing.Icon SalesForce16 => (System.Drawing.Icon)ResourceManager.GetObject("SalesForce16", Culture);

        internal static System.Drawing.Icon SalesForce32 => (System.Drawing.Icon)ResourceManager.GetObject("SalesForce32", Culture);

        internal static System.Drawing.Icon Hubspot16 => (System.Drawing.Icon)ResourceManager.GetObject("Hubspot16", Culture);

        internal static System.Drawing.Icon Hubspot32 => (System.Drawing.Icon)ResourceManager.GetObject("Hubspot32", Culture);

        internal static System.Drawing.Icon Greyridge16 => (System.Drawing.Icon)ResourceManager.GetObject("Greyridge16", Culture);

        internal static System.Drawing.Icon Greyridge32 => (System.Drawing.Icon)ResourceManager.GetObject("Greyridge32", Culture);

        internal static System.Drawing.Icon maximmo16 => (System.Drawing.Icon)ResourceManager.GetObject("maximmo16", Culture);

        internal static System.Drawing.Icon maximmo32 => (System.Drawing.Icon)ResourceManager.GetObject("maximmo32", Culture);

        internal static System.Drawing.Icon Hubspot => (System.Drawing.Icon)ResourceManager.GetObject("Hubspot", Culture);

        internal static System.Drawing.Icon Greyridge => (System.Drawing.Icon)ResourceManager.GetObject("Greyridge", Culture);

        internal static System.Drawing.Icon ZohoCrm => (System.Drawing.Icon)ResourceManager.GetObject("ZohoCrm", Culture);

        internal static System.Drawing.Icon SuperOfficeOnline => (System.Drawing.Icon)ResourceManager.GetObject("SuperOfficeOnline", Culture);

        internal static System.Drawing.Icon Infusionsoft => (System.Drawing.Icon)ResourceManager.GetObject("Infusionsoft", Culture);

        internal static string AdaptOnDemand_Name => ResourceManager.GetString("AdaptOnDemand_Name", Culture);

        internal static string Hubspot_Name => ResourceManager.GetString("Hubspot_Name", Culture);

        internal static string Greyridge_Name => ResourceManager.GetString("Greyridge_Name", Culture);

        internal static string ZohoCrm_Name => ResourceManager.GetString("ZohoCrm_Name", Culture);

        internal static string SuperOfficeOnline_Name => ResourceManager.GetString("SuperOfficeOnline_Name", Culture);

        internal static string Infusionsoft_Name => ResourceManager.GetString("Infusionsoft_Name", Culture);

        internal static string MaxImmo_Name => ResourceManager.GetString("MaxImmo_Name", Culture);
    }
}
