// Namespaces the callers import without using a type from them: each needs one type to exist.

namespace IXRIRIX.Presentation.X.Utils
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Presentation.X.ViewModels.SipForwarding
{
    internal static class NamespaceMarker
    {
    }
}
