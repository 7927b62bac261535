// Namespaces the callers import without using a type from them: each needs one type to exist.

namespace IXRIRIX.Presentation.Extensions
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Presentation.Presenters
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Presentation.Controls
{
    internal static class NamespaceMarker
    {
    }
}
