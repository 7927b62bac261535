/*
 * Accepts every configuration, returning the base factory's content whenever the base accepts the
 * config and otherwise falling back to WindowsCrmContent.
 */
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Presentation.X.Misc;

namespace IXRIRIX.Presentation.X.Windows.Misc;

public class WindowsCrmContentProviderFactory : XCrmContentProviderFactory
{
    public override bool CanCreateContent(ICrmConfiguration config) => true;

    public override ICrmContent CreateContent(string title, bool isLegacy,
        ICrmConfiguration config)
    {
        if (base.CanCreateContent(config))
        {
            return base.CreateContent(title, isLegacy, config);
        }

        return new WindowsCrmContent(title, isLegacy, config);
    
    }

   
}  
