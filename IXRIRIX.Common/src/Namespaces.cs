// Namespaces the callers import without using a type from them: each needs one type to exist.

namespace IXRIRIX.Common.Addin.Venus
{
    /// <summary>
    /// This type is never used. It exists so that the namespace is declared and using directives
    /// for it compile. The same applies to the classes below.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Attributes
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Configuration.Options
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.CrossCutting
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Native
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Tasks
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Threading
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Update
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common.Xml
{
    internal static class NamespaceMarker
    {
    }
}
