/*
 * Contract for checking whether a CRM configuration can be shown, and for creating titled
 * ICrmContent from it.
 */
using IXRIRIX.Common.CrmAddin;

namespace IXRIRIX.Presentation.X.Misc
{
    public interface ICrmContentProviderFactory
    {
        bool CanCreateContent(ICrmConfiguration config);

        ICrmContent CreateContent(string title, bool isLegacy, ICrmConfiguration config);
    }
}
