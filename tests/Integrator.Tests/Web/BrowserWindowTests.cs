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
    /// WebWindow on the WinformsCef platform: a Windows Forms window showing a headless chromium
    /// page (stubs/ChromiumHost), on an STA thread of its own.
    /// </summary>
    public partial class BrowserWindowTests
    {
        static BrowserWindowTests()
        {
            ResourceLocator.Pipeline.Add(new EmbeddedResourceLocator(typeof(BrowserWindowTests).Assembly, "Web.Assets"));
        }

        private class TestWindow : WebWindow
        {
            public TestWindow() : base(new NativeWindowConfiguration
            {
                CenterScreen = false,
                Location = new Point(0, 0),
                Size = new Size(640, 400),
                Title = "Web test",
            })
            {
                LoadHtmlFromResource("page.html");
            }

            public JToken Hello;
            public int Clicks;

            [Callback("hello")]
            private void OnHello(EventData d) => Hello = d.Payload;

            [EventHandler("#clickMe", "click")]
            private void OnClickMe() => Clicks++;
        }

        [Fact]
        public void WebWindow_ShowsPage_EvaluatesScript_AndDeliversPageEvents()
        {
            OnUiThread(() =>
            {
                var w = new TestWindow();
                // views set their presenter after LoadHtml: the load event must come later
                Assert.False(w.IsContentLoaded);
                w.Show();
                w.WaitForContentLoaded();

                Assert.Equal("Integrator web test|42", w.EvaluateJavaScript("document.getElementById('title').textContent + '|' + 6 * 7"));
                Assert.Equal("Integrator web test", w.GetText("#title"));

                Click(w, "#hello");
                WaitFor(() => w.Hello != null);
                Assert.Equal("Integrator web test", (string)w.Hello["text"]);
                Click(w, "#clickMe");
                WaitFor(() => w.Clicks == 1);

                // the page is painted into the form: its background shows on screen
                var form = (Form)w.NativeWebWindow;
                WaitFor(() => ScreenPixel(form.PointToScreen(new Point(600, 20))) == Color.FromArgb(0x1e, 0x90, 0xff));

                Assert.Throws<JavaScriptException>(() => w.EvaluateJavaScript("noSuchFunction()"));
                w.Close();
            });
        }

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

        private static Color ScreenPixel(Point p)
        {
            using (var bmp = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
                var c = bmp.GetPixel(0, 0);
                return Color.FromArgb(c.R, c.G, c.B);
            }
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
