// Stand-in for the CEF browser control (CefSharp's ChromiumWebBrowser): a Windows Forms control
// that shows a page of Debian's headless chromium. It drives its own page target over the DevTools
// protocol, paints the page's screencast frames into itself and forwards mouse, wheel and keys.
// Page-to-C# messages use Runtime.addBinding (a global function the page calls with one string).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ChromiumHost
{
    public class BindingCalledEventArgs : EventArgs
    {
        public BindingCalledEventArgs(string name, string payload)
        {
            Name = name;
            Payload = payload;
        }

        public string Name { get; }
        public string Payload { get; }
    }

    /// <summary>A script run by Evaluate threw.</summary>
    public class ChromiumScriptException : Exception
    {
        public ChromiumScriptException(string message) : base(message) { }
    }

    public class ChromiumControl : Control
    {
        private readonly object _frameLock = new object();
        private readonly List<string> _bindings = new List<string>();
        private readonly ConcurrentDictionary<string, string> _documents = new ConcurrentDictionary<string, string>();
        private DevToolsConnection _page;
        private string _targetId;
        private string _pageBase;
        private int _loadCount;
        private Bitmap _frame;
        private bool _closed;
        private TaskCompletionSource<bool> _domReady;
        private MouseButtons _buttons;

        public ChromiumControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Selectable |
                     ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
            BackColor = Color.White;
            TabStop = true;
        }

        /// <summary>URL of the current document.</summary>
        public string Url { get; private set; } = "about:blank";

        /// <summary>How long LoadHtml/Navigate wait for the new document's DOMContentLoaded.</summary>
        public int LoadTimeoutMs { get; set; } = 15000;

        /// <summary>
        /// A page called one of the bindings. Raised on the DevTools receive thread: marshal to the
        /// UI thread with BeginInvoke (never Invoke).
        /// </summary>
        public event EventHandler<BindingCalledEventArgs> BindingCalled;

        /// <summary>
        /// Makes window[name](string) call back into BindingCalled, in this and every later document.
        /// </summary>
        public void AddBinding(string name)
        {
            lock (_bindings)
                _bindings.Add(name);
            _page?.Send("Runtime.addBinding", new { name });
        }

        /// <summary>Replaces the document with the given HTML; returns once its DOM is parsed.</summary>
        public void LoadHtml(string html)
        {
            EnsurePage();
            var url = _pageBase + "page" + Interlocked.Increment(ref _loadCount) + ".html";
            _documents[url] = html ?? string.Empty;
            // Blocks until DOMContentLoaded or LoadTimeoutMs, then returns without error either
            // way. This differs from CefSharp, whose LoadHtml starts the load and returns at once.
            NavigateAndWait(url);
        }

        public void Navigate(string url)
        {
            EnsurePage();
            NavigateAndWait(url);
        }

        /// <summary>
        /// Runs the script in the page and returns its value: strings as they are, other values as
        /// JSON, undefined and null as null. A script that throws raises ChromiumScriptException.
        /// </summary>
        public string Evaluate(string script)
        {
            EnsurePage();
            var r = _page.Send("Runtime.evaluate", new { expression = script, returnByValue = true, userGesture = true });
            var ex = r["exceptionDetails"];
            // A script error throws here. CefSharp's EvaluateScriptAsync instead reports it in the
            // response's Success and Message.
            if (ex != null)
                throw new ChromiumScriptException((string)ex["exception"]?["description"] ?? (string)ex["text"] ?? ex.ToString(Formatting.None));
            var v = r["result"]?["value"];
            if (v == null || v.Type == JTokenType.Null || v.Type == JTokenType.Undefined)
                return null;
            return v.Type == JTokenType.String ? (string)v : v.ToString(Formatting.None);
        }

        /// <summary>The page as PNG bytes, as chromium renders it now.</summary>
        public byte[] CaptureScreenshot()
        {
            EnsurePage();
            return Convert.FromBase64String((string)_page.Send("Page.captureScreenshot", new { format = "png" })["data"]);
        }

        /// <summary>Closes the page; the control stays blank.</summary>
        public void CloseBrowser()
        {
            if (_closed)
                return;
            _closed = true;
            var page = _page;
            _page = null;
            if (page != null)
            {
                ChromiumProcess.ClosePage(_targetId);
                page.Dispose();
            }
        }

        private void EnsurePage()
        {
            if (_closed)
                throw new ObjectDisposedException(nameof(ChromiumControl));
            if (_page != null)
                return;

            var wsUrl = ChromiumProcess.NewPage(out _targetId);
            var page = new DevToolsConnection();
            page.Event += OnDevToolsEvent;
            page.ConnectAsync(wsUrl).GetAwaiter().GetResult();
            _page = page;
            // Documents are served by this control (Fetch interception) from an address of the
            // DevTools server itself, so nothing can leave the machine.
            _pageBase = $"http://127.0.0.1:{new Uri(wsUrl).Port}/chromiumhost/{_targetId}/";
            page.Send("Page.enable");
            page.Send("Runtime.enable");
            page.Send("Fetch.enable", new { patterns = new[] { new { urlPattern = _pageBase + "*", requestStage = "Request" } } });
            page.Send("Emulation.setFocusEmulationEnabled", new { enabled = true });
            page.Send("Emulation.setDeviceMetricsOverride", Metrics());
            lock (_bindings)
                foreach (var b in _bindings)
                    page.Send("Runtime.addBinding", new { name = b });
            page.Send("Page.startScreencast", new { format = "png", everyNthFrame = 1 });
        }

        private object Metrics() => new
        {
            width = Math.Max(1, ClientSize.Width),
            height = Math.Max(1, ClientSize.Height),
            deviceScaleFactor = 1,
            mobile = false,
        };

        private void NavigateAndWait(string url)
        {
            var ready = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            _domReady = ready;
            var r = _page.Send("Page.navigate", new { url });
            if (r["errorText"] != null)
                throw new DevToolsException("navigation to " + url + " failed: " + r["errorText"]);
            Url = url;
            ready.Task.Wait(LoadTimeoutMs);
        }

        // DevTools receive thread: never block here on another DevTools reply (use Post).
        private void OnDevToolsEvent(string method, JObject p)
        {
            var page = _page;
            switch (method)
            {
                case "Fetch.requestPaused":
                    var requestId = (string)p["requestId"];
                    var url = (string)p["request"]?["url"];
                    if (url != null && _documents.TryGetValue(url, out var html))
                    {
                        page?.Post("Fetch.fulfillRequest", new
                        {
                            requestId,
                            responseCode = 200,
                            responseHeaders = new[] { new { name = "Content-Type", value = "text/html; charset=utf-8" } },
                            body = Convert.ToBase64String(Encoding.UTF8.GetBytes(html)),
                        });
                        // Only the latest few documents are kept (a reload of the current one
                        // must still work).
                        foreach (var k in _documents.Keys)
                            if (k != url && k != Url)
                                _documents.TryRemove(k, out _);
                    }
                    else
                    {
                        page?.Post("Fetch.failRequest", new { requestId, errorReason = "Failed" });
                    }
                    break;

                case "Page.domContentEventFired":
                    _domReady?.TrySetResult(true);
                    break;

                case "Runtime.bindingCalled":
                    BindingCalled?.Invoke(this, new BindingCalledEventArgs((string)p["name"], (string)p["payload"]));
                    break;

                case "Page.javascriptDialogOpening":
                    page?.Post("Page.handleJavaScriptDialog", new { accept = true });
                    break;

                case "Page.screencastFrame":
                    page?.Post("Page.screencastFrameAck", new { sessionId = (int)p["sessionId"] });
                    SetFrame(Convert.FromBase64String((string)p["data"]));
                    break;
            }
        }

        // Mono's libgdiplus does not draw 24-bit bitmaps into controls: redraw as 32bpp ARGB.
        private void SetFrame(byte[] png)
        {
            Bitmap bmp;
            using (var src = new Bitmap(new MemoryStream(png)))
            {
                bmp = new Bitmap(src.Width, src.Height, PixelFormat.Format32bppArgb);
                using (var g = Graphics.FromImage(bmp))
                    g.DrawImageUnscaled(src, 0, 0);
            }
            Bitmap old;
            lock (_frameLock)
            {
                old = _frame;
                _frame = bmp;
            }
            old?.Dispose();
            if (IsHandleCreated && !IsDisposed)
            {
                try
                {
                    BeginInvoke((Action)Invalidate);
                }
                catch (InvalidOperationException)
                {
                    // handle went away meanwhile
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            lock (_frameLock)
                if (_frame != null && _frame.Width >= ClientSize.Width && _frame.Height >= ClientSize.Height)
                    return;
            base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            lock (_frameLock)
                if (_frame != null)
                    e.Graphics.DrawImageUnscaled(_frame, 0, 0);
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (ClientSize.Width > 0 && ClientSize.Height > 0)
            {
                _page?.Post("Emulation.setDeviceMetricsOverride", Metrics());
                // The screencast sends no frame for a new size until the page changes: started again,
                // it sends the page as it is now.
                _page?.Post("Page.stopScreencast");
                _page?.Post("Page.startScreencast", new { format = "png", everyNthFrame = 1 });
            }
        }

        #region input

        private static int Modifiers()
        {
            var k = ModifierKeys;
            return ((k & Keys.Alt) != 0 ? 1 : 0) | ((k & Keys.Control) != 0 ? 2 : 0) | ((k & Keys.Shift) != 0 ? 8 : 0);
        }

        private static string ButtonName(MouseButtons b) =>
            b == MouseButtons.Left ? "left" : b == MouseButtons.Right ? "right" : b == MouseButtons.Middle ? "middle" : "none";

        private int ButtonsMask() =>
            ((_buttons & MouseButtons.Left) != 0 ? 1 : 0) | ((_buttons & MouseButtons.Right) != 0 ? 2 : 0) |
            ((_buttons & MouseButtons.Middle) != 0 ? 4 : 0);

        private void SendMouse(string type, MouseEventArgs e, string button, int clickCount)
        {
            _page?.Post("Input.dispatchMouseEvent", new
            {
                type, x = e.X, y = e.Y, button, buttons = ButtonsMask(), clickCount, modifiers = Modifiers(),
            });
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
                Focus();
            _buttons |= e.Button;
            SendMouse("mousePressed", e, ButtonName(e.Button), Math.Max(1, e.Clicks));
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _buttons &= ~e.Button;
            SendMouse("mouseReleased", e, ButtonName(e.Button), Math.Max(1, e.Clicks));
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            SendMouse("mouseMoved", e, ButtonName(e.Button), 0);
            base.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            _page?.Post("Input.dispatchMouseEvent", new
            {
                type = "mouseWheel", x = e.X, y = e.Y, deltaX = 0, deltaY = -e.Delta, modifiers = Modifiers(),
            });
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Enter:
                case Keys.Escape:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        private static readonly Dictionary<Keys, string> KeyNames = new Dictionary<Keys, string>
        {
            [Keys.Enter] = "Enter", [Keys.Tab] = "Tab", [Keys.Back] = "Backspace", [Keys.Escape] = "Escape",
            [Keys.Delete] = "Delete", [Keys.Left] = "ArrowLeft", [Keys.Right] = "ArrowRight", [Keys.Up] = "ArrowUp",
            [Keys.Down] = "ArrowDown", [Keys.Home] = "Home", [Keys.End] = "End", [Keys.PageUp] = "PageUp",
            [Keys.PageDown] = "PageDown", [Keys.Space] = " ", [Keys.ShiftKey] = "Shift", [Keys.ControlKey] = "Control",
            [Keys.Menu] = "Alt",
        };

        private void SendKey(string type, KeyEventArgs e)
        {
            var code = e.KeyCode;
            KeyNames.TryGetValue(code, out var key);
            if (key == null)
                key = code >= Keys.A && code <= Keys.Z ? ((char)('a' + (code - Keys.A))).ToString()
                    : code >= Keys.D0 && code <= Keys.D9 ? ((char)('0' + (code - Keys.D0))).ToString()
                    : code.ToString();
            _page?.Post("Input.dispatchKeyEvent", new
            {
                type, key, windowsVirtualKeyCode = (int)code, nativeVirtualKeyCode = (int)code, modifiers = Modifiers(),
            });
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            SendKey("rawKeyDown", e);
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            SendKey("keyUp", e);
            base.OnKeyUp(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Printable characters and Enter become text input; Tab, Backspace and the like act
            // on the key-down already.
            if (e.KeyChar >= ' ' || e.KeyChar == '\r')
                _page?.Post("Input.dispatchKeyEvent", new
                {
                    type = "char", text = e.KeyChar.ToString(), unmodifiedText = e.KeyChar.ToString(), modifiers = Modifiers(),
                });
            base.OnKeyPress(e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseBrowser();
                lock (_frameLock)
                {
                    _frame?.Dispose();
                    _frame = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
