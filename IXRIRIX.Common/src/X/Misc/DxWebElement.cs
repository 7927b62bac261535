using MyWebWindow;
using MyWebWindow.Extensions;
using Newtonsoft.Json.Linq;

namespace IXRIRIX.Common.X.Misc
{
    /// <summary>
    /// A widget the page itself contains (an input, select, check box, or a container for a list
    /// or grid), found by selector; reads and writes go to the page at once.
    /// </summary>
    public class DxWebElement
    {
        private object _dataSource;

        public DxWebElement(WebWindow window, string selector, string widget)
        {
            Window = window;
            Selector = selector;
            Widget = widget;
            window.Invoke("xui.attach", selector, widget);
        }

        public WebWindow Window { get; }
        public string Selector { get; }
        public string Widget { get; }

        public T GetValue<T>()
        {
            var s = Window.Invoke("xui.getValue", Selector);
            if (typeof(T) == typeof(string))
                return (T)(object)s;
            if (string.IsNullOrEmpty(s))
                return default;
            return JToken.Parse(s).ToObject<T>();
        }

        public void SetValue(object value)
        {
            Window.Invoke("xui.setValue", Selector, value);
        }

        /// <summary>
        /// The items of a select box ({text, value}) or the rows of a grid; a grid shows them on
        /// Refresh.
        /// </summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                Window.Invoke("xui.setDataSource", Selector, value);
            }
        }

        public void Refresh()
        {
            Window.Invoke("xui.refresh", Selector);
        }
    }
}
