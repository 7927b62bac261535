/*
 * Default ICrmContentProviderFactory: support checks defer to XCrmContent.CanCreateContent, and
 * creation wraps the title and configuration in a new XCrmContent without using the legacy flag.
 */
using IXRIRIX.Common.CrmAddin;

namespace IXRIRIX.Presentation.X.Misc
{
    public class XCrmContentProviderFactory : ICrmContentProviderFactory
    {
        public virtual bool CanCreateContent(ICrmConfiguration config)
        {
            return XCrmContent.CanCreateContent(config);
        }

        public virtual ICrmContent CreateContent(string title, bool typeIsLegacy, ICrmConfiguration config)
        {
            return new XCrmContent(title, config);
        }
    }
}
