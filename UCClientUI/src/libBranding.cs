using System.Drawing;

namespace UCClientUI
{
    /// <summary>The branding images of the library (Branding/*.png, embedded); null for a name it has none of.</summary>
    public static class libBranding
    {
        public static Image GetBrandingImage(string sName)
        {
            using (var stream = typeof(libBranding).Assembly.GetManifestResourceStream("UCClientUI.Branding." + sName + ".png"))
            {
                if (stream == null)
                    return null;
                using (var image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
        }
    }
}
