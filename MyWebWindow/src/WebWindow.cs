/*
 * Wraps a native window and its browser, loads HTML into it, and routes events raised by the page
 * to .NET delegates. Loaded HTML is split into head and body and merged into a shared master page
 * through placeholder comments. UrlFixer then rewrites its resource references into URLs or data
 * URIs. Browser events are passed to the UI thread, where PreHandle deals with content-loaded,
 * callback and error events, and any other event is looked up by id among the registered event
 * handlers. Methods carrying Callback or EventHandler attributes are bound by reflection once the
 * page reports DOMContentLoaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using HtmlAgilityPack;
using MyWebWindow.Extensions;
using MyWebWindow.Misc;
using MyWebWindow.Native;
using MyWebWindow.Utils;

// ReSharper disable VirtualMemberCallInConstructor

namespace MyWebWindow
{
    public class WebWindow
    {
        /// <summary>
        /// When resFolder is null, RootFolder is read from the current platform, so
        /// Platform.Initialize must have run first.
        /// </summary>
        public WebWindow(INativeWebWindow nativeWebWindow, string resFolder = null)
        {
            ResourceFolder = resFolder ?? Platform.Current.RootFolder;
            NativeWebWindow = nativeWebWindow;

            NativeWebWindow.Browser.JavaScriptEvent += NativeWebWindowOnJavaScriptEvent;
            NativeWebWindow.Closed += NativeWebWindowOnClosed;
        }

        public WebWindow(NativeWindowConfiguration cfg = null, string resFolder = null)
            : this(Platform.Current.CreateWindow(cfg ?? new NativeWindowConfiguration()), resFolder)
        {

        }

        /// <summary>
        /// Reset by each LoadHtml call and set when the page reports DOMContentLoaded.
        /// </summary>
        public bool IsContentLoaded { get; private set; }
        public string ResourceFolder { get; }

        public event EventHandler Closed;

        public string SaveHtml() => NativeWebWindow.Browser.SaveHtml();

        /// <summary>
        /// Uses the resource's text when present, otherwise its binary content decoded with its
        /// encoding.
        /// </summary>
        protected void LoadHtmlFromResource(string resource)
        {
            var r = LocateResource(resource);            
            LoadHtml(r.Text ?? r.Encoding.GetString(r.Binary));
        }

        protected void LoadHtml(string html)
        {
            IsContentLoaded = false;
            // Byte-order marks and zero-width spaces are trimmed from both ends before the HTML is
            // merged into the master page.
            NativeWebWindow.Browser.LoadHtml(BootstrapWindow(html.Trim('\uFEFF', '\u200B')));
        }

        public delegate void EventHandlerDelegate0();
        public delegate void EventHandlerDelegate1(EventData d);


        public void UnregisterCallback(Guid handle)
        {
            foreach (var s in _callbacks)
            {
                if (s.Value.Remove(handle))
                    break;
            }
        }

        /// <summary>
        /// Several delegates can share one id, and ids compare case-insensitively. The returned
        /// Guid is the handle that UnregisterCallback takes.
        /// </summary>
        public Guid RegisterCallback(string id, EventHandlerDelegate1 d)
        {
            if (!_callbacks.TryGetValue(id, out var s))
            {
                s = new Dictionary<Guid, Delegate>();
                _callbacks[id] = s;
            }

            var key = Guid.NewGuid();
            s[key] = d;
            return key;
        }

        public Guid RegisterCallback(string id, EventHandlerDelegate0 d)
        {
            // The returned handle refers to the wrapping lambda, not to d itself.
            return RegisterCallback(id, data => d());
        }

        /// <summary>
        /// Registers each Callback-attributed instance method under the attribute's Id, or under
        /// the method name when Id is null.
        /// </summary>
        private void RegisterStaticCallbacks()
        {
            foreach (var s in
                from s in GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                let w = new { Member = s, Attributes = s.GetCustomAttributes<CallbackAttribute>().ToArray() }
                where w.Attributes != null && w.Attributes.Length > 0
                select w)
            {
                foreach (var r in s.Attributes)
                {
                    // The parameterless shape is tried first without throwing. Otherwise the
                    // one-argument bind throws if the signature fits neither shape.
                    var cb0 = (EventHandlerDelegate0) Delegate.CreateDelegate(typeof(EventHandlerDelegate0), this, s.Member, false);
                    var id = r.Id ?? s.Member.Name;

                    if (cb0 != null)
                    {
                        RegisterCallback(id, cb0);
                        continue;
                    }

                    var cb1 = (EventHandlerDelegate1)Delegate.CreateDelegate(typeof(EventHandlerDelegate1), this, s.Member, true);
                    if (cb1 != null)
                        RegisterCallback(id, cb1);
                }
            }
        }

        private void RegisterStaticEventHandlers(WebComponent component = null)
        {
            var targetObj = (object)component ?? this;

            foreach (var s in
                from s in targetObj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                let w = new { Member = s, Attributes = s.GetCustomAttributes<EventHandlerAttribute>().ToArray() }
                where w.Attributes != null
                select w)
            {
                foreach (var r in s.Attributes)
                {
                    // Uses the same binding order as callbacks, targeting the given component
                    // instead of the window when one is passed.
                    var cb = Delegate.CreateDelegate(typeof(EventHandlerDelegate0), targetObj, s.Member, false) ?? Delegate.CreateDelegate(typeof(EventHandlerDelegate1), targetObj, s.Member, true);
                    RegisterEventHandler(r.Selector, r.EventType, cb, r.StopPropagation, r.PreventDefault, r.Capture);
                }
            }
        }

        /// <summary>
        /// The random hex id links the page-side listener to this delegate, and HandleEventHandler
        /// looks it up by the event's inner id.
        /// </summary>
        public string RegisterEventHandler(string selector, string eventType, Delegate dlg,
            bool stopPropagation = false, bool preventDefault = false, bool capture = false)
        {
            var id = Guid.NewGuid().ToString("N");
            this.RegisterEventHandler(selector, eventType, id, stopPropagation, preventDefault, capture);

            _eventHandlers.Add(id, dlg);
            return id;
        }

        public string EvaluateJavaScript(string func)
        {
            return NativeWebWindow.Browser.EvaluateJavaScript(func);
        }

        public void Close()
        {
            NativeWebWindow.Close();
        }

        public void ExecuteOnUiThread(Action a)
        {
            NativeWebWindow.ExecuteOnUiThread(a);
        }

        /// <summary>
        /// Returns at once if the page has already loaded. Otherwise it pumps platform events and
        /// sleeps 10 ms between checks.
        /// </summary>
        public void WaitForContentLoaded()
        {
            while (!IsContentLoaded)
            {
                Platform.Current.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Show()
        {
            NativeWebWindow.Show();
        }

        public INativeWebWindow NativeWebWindow { get; }

        public WebComponent[] Components => _components.Values.ToArray();

        /// <summary>
        /// Every component is bootstrapped and stored before any HTML is appended. Duplicate Ids
        /// make ToDictionary throw before anything is stored.
        /// </summary>
        public void AddComponents(IEnumerable<WebComponent> components)
        {
            var list = components.Select(s => new
            {
                Component = s,
                Html = s.Bootstrap(this)
            }).ToDictionary(d => d.Component.Id);

            foreach (var c in list.Values)
                _components[c.Component.Id] = c.Component;

            // Parents come before children, so a child B of A is appended after A even if B is
            // listed first. A parent id outside this batch throws on the list lookup.
            foreach (var i in list.Keys.TopologicalSort(s =>
            {
                var m = list[s];

                return !string.IsNullOrEmpty(m.Component.ParentComponentId)
                    ? new[] { m.Component.ParentComponentId }
                    : new string[] { };
            }).ToArray().Select(s => list[s]).GroupBy(s => s.Component.TargetId))
            {
                // Each target element receives its components' HTML in one append, in sorted
                // order.
                this.AppendMultipleHtml(i.Key, i.Select(s => s.Html));
            }
        }

        public void SetDraggable(string selector, bool stopPropagationForInputs = true)
        {
            this.Invoke("setDraggable", selector);
        }

        /// <summary>
        /// Reads the page body size and applies it, DPI-scaled, as the window's client area.
        /// </summary>
        public void SizeToContent()
        {
            var s = this.GetBodySize();
            NativeWebWindow.ClientSize = new Size(s.Width, s.Height).DpiAware();
        }

        protected virtual string BootstrapWindow(string html)
        {
            HtmlDocument d = new HtmlDocument();
            d.LoadHtml(html);
            var dict = new Dictionary<string, string>();

            var head = d.DocumentNode.SelectSingleNode("//head");
            // Without a head element the value is null, so the @Head placeholder is left in place.
            dict[HeadToken] = head?.InnerHtml;
            head?.Remove();

            var body = d.DocumentNode.OuterHtml;
            dict[BodyToken] = body;

            var ret = HtmlUtils.ReplacePlaceholders(MasterIndex, str => dict.TryGetValue(str, out var v) ? v : null);
            ret = HtmlUtils.ReplaceBackgroundUrls(ret, UrlFixer);

            // Load modified HTML
            d.LoadHtml(ret);
            d.FixUrls(UrlFixer);
            ret = d.DocumentNode.OuterHtml;

            return ret;
        }

        protected Resource LocateResource(string res)
        {
            return ResourceLocator.LocateResource(this, res);
        }

        /// <summary>
        /// Returns null for unknown resources, the URL for URL resources, and a data URI for
        /// anything else. CSS is first scanned recursively so its own url(...) references are
        /// inlined too.
        /// </summary>
        internal string UrlFixer(string arg)
        {
            var r = ResourceLocator.LocateResource(this, arg);
            if (r == null)
                return null;

            if (r.IsUrl)
                return r.Url;

            if (r.MimeType != null && r.IsTextMimeType)
            {
                var txt = r.GetStringRepresentation();

                if (r.MimeType.StartsWith("text/css", StringComparison.OrdinalIgnoreCase))
                {
                    return HtmlUtils.ToDataUri(HtmlUtils.ReplaceBackgroundUrls(txt, UrlFixer), r.MimeType);
                }
            }

            return r.ToDataUri();
        }
        
        /// <summary>
        /// If the window is at (100,100) and the mouse at (10,10) when the drag starts, a mouse at
        /// (25,40) moves the window to (115,130).
        /// </summary>
        [Callback("dragmove")]
        protected virtual void OnDragMove()
        {
            var p = Platform.Current.MouseLocation;
            var dx = p.X - _dragStart.X;
            var dy = p.Y - _dragStart.Y;

            var d = new Point(_dragLocation.X + dx, _dragLocation.Y + dy);
            NativeWebWindow.Location = d;
        }

        [Callback("dragend")]
        protected virtual void OnDragEnd()
        {
            _isDragging = false;
        }

        [Callback("dragstart")]
        protected virtual void OnDragStart()
        {
            _dragStart = Platform.Current.MouseLocation;
            _dragLocation = NativeWebWindow.Location;
        }

        /// <summary>
        /// Components are disposed before Closed is raised.
        /// </summary>
        protected virtual void OnClosed()
        {
            //dispose all IDisposables in this form
            foreach (var j in Components.OfType<IDisposable>())
            {
                j.Dispose();
            }

            Closed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnJavaScriptEvent(JavaScriptEventEventArgs e)
        {
            if (PreHandle(e))
                return;

            HandleEventHandler(e);
        }

        /// <summary>
        /// Runs every delegate registered under the event's inner id, passing the event data to
        /// those that take it. Unknown ids are ignored.
        /// </summary>
        private void HandleCallback(JavaScriptEventEventArgs e)
        {
            if (!_callbacks.TryGetValue( e.EventData.InnerId, out var s))
                return;

            foreach (var kbd in s)
            {
                switch (kbd.Value)
                {
                    case EventHandlerDelegate0 d0:
                        d0();
                        break;

                    case EventHandlerDelegate1 d1:
                        d1(e.EventData);
                        break;
                }
            }
        }

        private void HandleEventHandler(JavaScriptEventEventArgs e)
        {
            if (!_eventHandlers.TryGetValue  (e.EventData.InnerId, out var s))
                return;

            switch (s)
            {
                case EventHandlerDelegate0 d0:
                    d0();
                    break;

                case EventHandlerDelegate1 d1:
                    d1(e.EventData);
                    break;
            }
        }

        /// <summary>
        /// A true result means the event type is consumed here and skips the event-handler table.
        /// </summary>
        private bool PreHandle(JavaScriptEventEventArgs e)
        {
            switch (e.EventData.Type)
            {
                case "DOMContentLoaded":
                    {
                        // Handlers are bound before the flag is set, so WaitForContentLoaded
                        // returns only after binding is done.
                        OnContentLoaded(e);
                        IsContentLoaded = true;
                        return true;
                    }

                case "_callback":
                    {
                        HandleCallback(e);
                        return true;
                    }

                case "error":
                    {
                        throw new DocumentErrorException(e.EventData.Message);
                    }

                default:
                    return false;
            }
        }

        /// <summary>
        /// Event handlers are bound on every content load, but callbacks only on the first, since
        /// the callback table outlives page reloads.
        /// </summary>
        protected virtual void OnContentLoaded(JavaScriptEventEventArgs e)
        {
            RegisterStaticEventHandlers();
            if (!_staticCallbacksRegistered)
            {
                RegisterStaticCallbacks();
                _staticCallbacksRegistered = true;
            }
        }

        /// <summary>
        /// Forwards the browser event to OnJavaScriptEvent through ExecuteOnUiThread.
        /// </summary>
        private void NativeWebWindowOnJavaScriptEvent(object sender, JavaScriptEventEventArgs e)
        {
            ExecuteOnUiThread(() =>
            {
                OnJavaScriptEvent(e);
            });
        }

        private void NativeWebWindowOnClosed(object sender, EventArgs e)
        {
            OnClosed();
        }


        private readonly Dictionary<string, Delegate> _eventHandlers = new Dictionary<string, Delegate>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps callback ids to their delegates, each keyed by its registration handle.
        /// </summary>
        private readonly Dictionary<string, Dictionary<Guid, Delegate>> _callbacks = new Dictionary<string, Dictionary<Guid, Delegate>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A later component with the same Id replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, WebComponent> _components = new Dictionary<string, WebComponent>();
        private Point _dragStart = Point.Empty;
        private Point _dragLocation = Point.Empty;
        private bool _isDragging;
        private bool _mouseMoveRegistered;
        private bool _mouseUpRegistered;
        private const string BodyToken = "@Body";
        private const string HeadToken = "@Head";
        /// <summary>
        /// The master page is read once, when the type is first used, from the root resource
        /// manager's Resources.index.html.
        /// </summary>
        private static readonly string MasterIndex;
        private bool _propagationStopped;
        private bool _staticCallbacksRegistered;

        static WebWindow()
        {
            MasterIndex = ResourceLocator.RootResourceManager.GetString("Resources.index.html");
        }
    }
}
