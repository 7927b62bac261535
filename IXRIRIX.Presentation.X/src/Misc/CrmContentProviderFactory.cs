/*
 * A settable static default for the CRM content provider factory, initialised to
 * XCrmContentProviderFactory.
 */
namespace IXRIRIX.Presentation.X.Misc
{
    public static class CrmContentProviderFactory
    {
        public static ICrmContentProviderFactory Default { get; set; } = new XCrmContentProviderFactory();
    }
}
