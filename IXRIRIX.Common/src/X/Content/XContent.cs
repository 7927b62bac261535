using System.Collections.Generic;
using System.Linq;

namespace IXRIRIX.Common.X.Content
{
    /// <summary>
    /// A titled group of page elements; pages lay it out with xui.renderContent (MyWebWindow's
    /// index.html), which reads Title and Elements.
    /// </summary>
    public class XContent
    {
        public XContent(string title, params XContentElement[] elements)
            : this(title, (IEnumerable<XContentElement>)elements)
        {
        }

        public XContent(string title, IEnumerable<XContentElement> elements)
        {
            Title = title;
            Elements = elements?.Where(w => w != null).ToArray() ?? new XContentElement[0];
        }

        public string Title { get; }
        public XContentElement[] Elements { get; }
    }

    /// <summary>
    /// One element of a content group: its kind ("Separator", "Picture", "Logo", or a wrapper's
    /// type) and the data the page needs to show it.
    /// </summary>
    public class XContentElement
    {
        public XContentElement(string type, object data)
        {
            Type = type;
            Data = data;
        }

        public string Type { get; }
        public object Data { get; }
    }

    /// <summary>
    /// Width of an element in a content row of three columns. Two spellings are in use for two of
    /// the values.
    /// </summary>
    public enum XContentWidth
    {
        Half,
        One,
        Single = One,
        Twofold,
        Double = Twofold,
        Three,
        Full
    }

    /// <summary>
    /// An entry of a combo box, list or drop-down button: shown text, value, and optional icon
    /// (data URI) or extra data for the page.
    /// </summary>
    public class XComboboxItem
    {
        public XComboboxItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; }
        public string Value { get; }
        public string Icon { get; set; }
        public object CustomData { get; set; }
    }
}
