using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using MyWebWindow.WinformsCef;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Integrator.Tests.Web
{
    /// <summary>
    /// Helpers of the tests of pages on the WinformsCef platform: a Windows Forms window showing a
    /// headless chromium page (stubs/ChromiumHost), on an STA thread of its own.
    /// </summary>
    public partial class BrowserWindowTests
    {
        /// <summary>
        /// A left click on the element's centre, given to the browser control as Windows Forms
        /// mouse input.
        /// </summary>
        internal static void Click(WebWindow w, string selector)
        {
            var r = JObject.Parse(w.EvaluateJavaScript($"JSON.stringify(document.querySelector('{selector}').getBoundingClientRect())"));
            var x = (int)((double)r["x"] + (double)r["width"] / 2);
            var y = (int)((double)r["y"] + (double)r["height"] / 2);
            var control = (Control)w.NativeWebWindow.Browser;
            foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        internal static void WaitFor(Func<bool> condition, int timeoutMs = 20000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(sw.ElapsedMilliseconds < timeoutMs, "timed out waiting for the page");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the body on a new STA thread with the chromium platform, then ends chromium.
        /// </summary>
        internal static void OnUiThread(Action body)
        {
            Exception error = null;
            var t = new Thread(() =>
            {
                try
                {
                    Platform.Initialize(new WinformsCefPlatform());
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    Platform.Current?.Destroy();
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(120000), "the window test did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }
    }
}
