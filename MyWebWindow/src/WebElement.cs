using System.Collections.Generic;
using MyWebWindow.Extensions;

namespace MyWebWindow
{
    /// <summary>
    /// The elements matching a selector in a window's page; every member is a call into the page.
    /// </summary>
    public class WebElement
    {
        public WebElement(WebWindow window, string selector)
        {
            Window = window;
            Selector = selector;
        }

        public WebWindow Window { get; }
        public string Selector { get; }

        public string Text
        {
            get => Window.GetText(Selector);
            set => Window.SetText(Selector, value);
        }

        public string BackgroundColor
        {
            get => Window.GetCss(Selector, "background-color");
            set => Window.SetCss(Selector, "background-color", value);
        }

        /// <summary>
        /// The class names currently on the element.
        /// </summary>
        public HashSet<string> Classes =>
            new HashSet<string>((Window.GetAttr(Selector, "class") ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));

        public string SetAttr(string attr, string value) => Window.SetAttr(Selector, attr, value);

        public void AddClass(string className) => Window.AddClass(Selector, className);

        public void RemoveClass(string className) => Window.RemoveClass(Selector, className);
    }
}
