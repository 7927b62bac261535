using System;
using System.Collections.Generic;
using System.Reflection;
using IXRIRIX.Common.Extensions;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Utils;
using Newtonsoft.Json.Linq;

namespace IXRIRIX.Common.X.Content.Wrappers
{
    public interface IWrapper
    {
        void Attach(WebWindow parent);
        void Detach(WebWindow parent);
        XContentElement CreateElement();
    }

    /// <summary>
    /// A page widget seen from C#. The wrapper keeps the widget's state, so it can be set before
    /// the page shows the widget: CreateElement describes it for the page's layout, Attach binds
    /// it to a window (widget created or refreshed, page events wired), and while attached every
    /// change is sent to the page at once. Page events arrive as callbacks "&lt;id&gt;:&lt;event&gt;".
    /// </summary>
    public abstract class BaseWrapper : IWrapper
    {
        private readonly List<Guid> _callbacks = new List<Guid>();
        private string _title;
        private bool _visible = true;

        protected BaseWrapper(string type, string widget, XContentWidth width, string xtype)
        {
            Type = type;
            Widget = widget;
            Width = width;
            XType = xtype;
            Id = "x" + HtmlUtils.NewId();
        }

        /// <summary>Id of the widget's container element in the page.</summary>
        public string Id { get; }
        public string Type { get; }
        public string Widget { get; }
        public string XType { get; }
        public XContentWidth Width { get; }

        public object Tag { get; set; }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                PushTitle();
            }
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                Push("visible", value);
            }
        }

        protected WebWindow Window { get; private set; }

        public bool IsAttached => Window != null;

        protected virtual void PushTitle() => Push("title", ShownTitle);

        protected virtual string ShownTitle => _title.IsNullOrEmpty() ? _title : _title.Translate();

        /// <summary>
        /// Removes every handler of the named event of this wrapper.
        /// </summary>
        public void ClearEvents(string eventName)
        {
            for (var t = GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null && typeof(Delegate).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(this, null);
                    return;
                }
            }
        }

        public XContentElement CreateElement()
        {
            return new XContentElement(Type, new Dictionary<string, object>
            {
                ["id"] = Id,
                ["widget"] = Widget,
                ["xtype"] = XType,
                ["width"] = WidthName(Width),
                ["title"] = ShownTitle,
                ["visible"] = Visible,
                ["options"] = Options(),
            });
        }

        public virtual void Attach(WebWindow parent)
        {
            if (Window != null)
                Detach(Window);
            Window = parent;
            foreach (var e in PageEvents())
            {
                var handler = e.Value;
                _callbacks.Add(parent.RegisterCallback(Id + ":" + e.Key, d => handler(d.Payload)));
            }
            var options = Options();
            options["title"] = ShownTitle;
            options["visible"] = Visible;
            parent.Invoke("xui.create", Id, Widget, options);
        }

        public virtual void Detach(WebWindow parent)
        {
            foreach (var c in _callbacks)
                parent.UnregisterCallback(c);
            _callbacks.Clear();
            if (Window == parent)
                Window = null;
        }

        /// <summary>
        /// The widget's state as page options (value, items, enabled, ...).
        /// </summary>
        protected virtual JObject Options() => new JObject();

        /// <summary>
        /// Page events of the widget and what each does with its payload.
        /// </summary>
        protected virtual IDictionary<string, Action<JToken>> PageEvents() => new Dictionary<string, Action<JToken>>();

        /// <summary>
        /// Sends one option to the shown widget; nothing to do while detached.
        /// </summary>
        protected void Push(string option, object value)
        {
            Window?.Invoke("xui.option", Id, new JObject { [option] = value == null ? JValue.CreateNull() : JToken.FromObject(value) });
        }

        private static string WidthName(XContentWidth w)
        {
            switch (w)
            {
                case XContentWidth.Half: return "half";
                case XContentWidth.One: return "one";
                case XContentWidth.Twofold: return "two";
                case XContentWidth.Three: return "three";
                default: return "full";
            }
        }
    }

    /// <summary>
    /// A wrapper whose widget can be disabled.
    /// </summary>
    public abstract class BaseDxWrapper : BaseWrapper
    {
        private bool _enabled = true;

        protected BaseDxWrapper(string type, string widget, XContentWidth width, string xtype)
            : base(type, widget, width, xtype)
        {
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                Push("enabled", value);
            }
        }

        protected override JObject Options()
        {
            var o = base.Options();
            o["enabled"] = _enabled;
            return o;
        }
    }

    public class ValueChangedEventArgs : System.EventArgs
    {
        public ValueChangedEventArgs(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public class CheckedChangedEventArgs : System.EventArgs
    {
        public CheckedChangedEventArgs(bool checkedState, string itemId = null)
        {
            CheckedState = checkedState;
            ItemId = itemId;
        }

        public bool CheckedState { get; }

        /// <summary>The list item whose check box changed (lists only).</summary>
        public string ItemId { get; }
    }

    public class SelectionChangedEventArgs : System.EventArgs
    {
        public SelectionChangedEventArgs(string itemId)
        {
            ItemId = itemId;
        }

        public string ItemId { get; }
    }
}
