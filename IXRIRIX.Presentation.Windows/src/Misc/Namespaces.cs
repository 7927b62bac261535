// Namespaces the callers import without using a type from them: each needs one type to exist.

namespace IXRIRIX.Presentation.Windows.Presenters
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Presentation.Windows.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Presentation.Windows.Misc
{
    internal static class NamespaceMarker
    {
    }
}
