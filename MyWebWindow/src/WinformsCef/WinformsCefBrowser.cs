using System;
using System.Threading;
using System.Windows.Forms;
using ChromiumHost;
using MyWebWindow.Native;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MyWebWindow.WinformsCef
{
    /// <summary>
    /// The chromium control as a window's browser. The page's bridge script (Resources/index.html)
    /// reports its events through the binding <see cref="BindingName"/> as one JSON object
    /// {Type, InnerId, Message, Payload}; they are raised later on the UI thread, never inside the
    /// call that caused them.
    /// </summary>
    public class WinformsCefBrowser : ChromiumControl, IBrowser
    {
        public const string BindingName = "webWindowEvent";

        private static readonly JsonSerializerSettings EventSettings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
        };

        private readonly SynchronizationContext _uiContext;

        public WinformsCefBrowser()
        {
            _uiContext = SynchronizationContext.Current as WindowsFormsSynchronizationContext ?? new WindowsFormsSynchronizationContext();
            AddBinding(BindingName);
            BindingCalled += OnBindingCalled;
        }

        public event EventHandler<JavaScriptEventEventArgs> JavaScriptEvent;

        public string EvaluateJavaScript(string func)
        {
            try
            {
                return Evaluate(func);
            }
            catch (ChromiumScriptException e)
            {
                throw new JavaScriptException(e.Message);
            }
        }

        public string SaveHtml()
        {
            return Evaluate("(document.doctype ? new XMLSerializer().serializeToString(document.doctype) : '') + document.documentElement.outerHTML");
        }

        // DevTools receive thread.
        private void OnBindingCalled(object sender, BindingCalledEventArgs e)
        {
            if (e.Name != BindingName)
                return;
            var data = JsonConvert.DeserializeObject<JObject>(e.Payload, EventSettings);
            var args = new JavaScriptEventEventArgs(new EventData
            {
                Type = (string)data["Type"],
                InnerId = (string)data["InnerId"],
                Message = (string)data["Message"],
                Payload = data["Payload"],
            });
            Action raise = () => JavaScriptEvent?.Invoke(this, args);
            // The window's handle exists from its constructor on, this control's only once shown.
            for (Control c = this; c != null; c = c.Parent)
            {
                if (!c.IsHandleCreated || c.IsDisposed)
                    continue;
                try
                {
                    c.BeginInvoke(raise);
                    return;
                }
                catch (InvalidOperationException)
                {
                    // handle just went away
                }
            }
            _uiContext.Post(_ => raise(), null);
        }
    }
}
