using System.Collections.Generic;
using MyWebWindow.Misc;

namespace MyWebWindow
{
    /// <summary>
    /// Asks the locators of the pipeline in order; the first one that knows the URL wins.
    /// </summary>
    public static class ResourceLocator
    {
        public static List<IResourceLocator> Pipeline { get; } = new List<IResourceLocator>();

        /// <summary>
        /// The library's own embedded resources (the master template).
        /// </summary>
        public static EmbeddedResourceManager RootResourceManager { get; } = new EmbeddedResourceManager(typeof(ResourceLocator).Assembly);

        /// <summary>
        /// Returns null when no locator knows the URL.
        /// </summary>
        public static Resource LocateResource(WebWindow window, string url)
        {
            foreach (var locator in Pipeline.ToArray())
            {
                var r = locator.LocateResource(window, url);
                if (r != null)
                    return r;
            }

            return null;
        }
    }
}
