/*
 * A BrandingValueConverter subclass with nothing of its own, shared through a single Default
 * instance that branding calls use.
 */
using IXRIRIX.Common.Branding;

namespace IXRIRIX.Presentation.X.Misc
{
    public class XBrandingConverter : BrandingValueConverter
    {
        public XBrandingConverter()
        {
        }

        public static XBrandingConverter Default { get; } = new XBrandingConverter();
    }
}
