// UcServerProvider imports Device.UcServer.UCX without using a type from it: the namespace needs one type to exist.
namespace Device.UcServer.UCX
{
    internal static class NamespaceMarker
    {
    }
}
