using System.Reflection;
using MyWebWindow.Misc;
using MyWebWindow.Utils;

namespace MyWebWindow
{
    /// <summary>
    /// Finds a relative URL among an assembly's embedded resources: "img/logo.png" is the resource
    /// "&lt;assembly&gt;[.prefix].img.logo.png". URLs with a scheme (data:, http:, ...) and
    /// anchors are not resources.
    /// </summary>
    public class EmbeddedResourceLocator : IResourceLocator
    {
        private readonly EmbeddedResourceManager _manager;
        private readonly string _prefix;

        public EmbeddedResourceLocator(Assembly assembly, string prefix = null)
        {
            _manager = new EmbeddedResourceManager(assembly);
            _prefix = prefix;
        }

        public Resource LocateResource(WebWindow window, string url)
        {
            if (string.IsNullOrWhiteSpace(url) || url.StartsWith("#") || url.Contains(":"))
                return null;

            var path = url.Split('?', '#')[0].Replace('\\', '/');
            while (path.StartsWith("./"))
                path = path.Substring(2);
            path = path.TrimStart('/').Replace('/', '.');
            if (path.Length == 0)
                return null;

            var name = string.IsNullOrEmpty(_prefix) ? path : _prefix + "." + path;
            if (!_manager.Exists(name))
                return null;

            return new Resource(_manager.GetBytes(name), MimeTypeHelper.GuessMimeTypeByExtension(path));
        }
    }
}
