/*
 * Extension method that lets any object apply the current branding through BrandingHelper, using
 * the shared XBrandingConverter.Default converter.
 */
using IXRIRIX.Common.Branding;
using IXRIRIX.Presentation.X.Misc;

namespace IXRIRIX.Presentation.X.Extensions
{
    public static class ObjectExtensions
    {
        public static void ApplyBranding(this object c)
        {
            BrandingHelper.ApplyBranding(c, Branding.Current, XBrandingConverter.Default);
        }
    }
}
