namespace MyWebWindow.Extensions
{
    public static partial class WebWindowExtensions
    {
        /// <summary>
        /// True once the page reports the image matching the selector complete.
        /// </summary>
        public static bool IsImageLoaded(this WebWindow w, string selector)
        {
            return bool.TryParse(w.Invoke("isImageLoaded", selector), out var loaded) && loaded;
        }
    }
}
