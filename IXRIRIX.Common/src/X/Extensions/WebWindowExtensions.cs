using IXRIRIX.Common.X.Misc;
using MyWebWindow;

namespace IXRIRIX.Common.X.Extensions
{
    /// <summary>
    /// The page's own widgets by selector.
    /// </summary>
    public static class WebWindowExtensions
    {
        /// <summary>
        /// Each call makes a new DxWebElement. The names passed match the widget names the wrappers
        /// use, such as dxTextBox.
        /// </summary>
        public static DxWebElement DxTextBox(this WebWindow w, string selector) => new DxWebElement(w, selector, "dxTextBox");

        public static DxWebElement DxSelectBox(this WebWindow w, string selector) => new DxWebElement(w, selector, "dxSelectBox");

        public static DxWebElement DxCheckBox(this WebWindow w, string selector) => new DxWebElement(w, selector, "dxCheckBox");

        public static DxWebElement DxDataGrid(this WebWindow w, string selector) => new DxWebElement(w, selector, "dxDataGrid");
    }
}
