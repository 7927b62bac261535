/*
 * Resolves a URL requested by a given window to a Resource.
 */
namespace MyWebWindow
{
    public interface IResourceLocator
    {
        Resource LocateResource(WebWindow window, string url);
    }
}
