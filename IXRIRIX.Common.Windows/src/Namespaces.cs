// Namespaces the callers import (032) without using a type from them yet: each needs one type to exist.

namespace IXRIRIX.Common.Windows.Application
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Windows.Presentation
{
    internal static class NamespaceMarker
    {
    }
}
