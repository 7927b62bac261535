// Namespaces the program imports that hold nothing it uses.

namespace Autofac.Features.ContainerFeatures
{
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Presentation.X.Windows.WebUI.Files
{
    internal static class NamespaceMarker
    {
    }
}
