using IXRIRIX.Common.Addin;
using IXRIRIX.Common.X.Content;
using MyWebWindow;

namespace IXRIRIX.Common.X.Addin
{
    /// <summary>
    /// An add-in's settings panel shown as web content in the configuration view: CreateContent
    /// describes it, Attach/DetachElements bind its wrappers to the window that shows it.
    /// </summary>
    public interface IXAddinConfigControl : IAddinConfigControl
    {
        XContent[] CreateContent();
        void AttachElements(WebWindow parent);
        void DetachElements(WebWindow parent);
    }

    public abstract class XBaseAddinConfigControl : IXAddinConfigControl
    {
        public abstract void LoadConfig(string config);

        public abstract string SaveConfig();

        /// <summary>
        /// Releases what the panel holds when it is no longer shown.
        /// </summary>
        public virtual void Destroy()
        {
        }

        public abstract XContent[] CreateContent();

        public abstract void AttachElements(WebWindow parent);

        public abstract void DetachElements(WebWindow parent);
    }
}
