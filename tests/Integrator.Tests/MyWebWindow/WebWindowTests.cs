using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using HtmlAgilityPack;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using Xunit;
using NativeMenuItem = MyWebWindow.Native.MenuItem;

namespace Integrator.Tests.WebWindowToolkit
{
    /// <summary>
    /// Drives WebWindow through a fake browser that records what the window sends to the page.
    /// </summary>
    public class WebWindowTests
    {
        /// <summary>
        /// This runs once before any window of these tests is built. It lets relative URLs in pages
        /// resolve to the assets embedded under "MyWebWindow.Assets".
        /// </summary>
        static WebWindowTests()
        {
            // The test assembly embeds MyWebWindow/Assets/** (site.css, img/dot.png).
            ResourceLocator.Pipeline.Add(new EmbeddedResourceLocator(typeof(WebWindowTests).Assembly, "MyWebWindow.Assets"));
        }

        [Fact]
        public void LoadHtml_MergesPageIntoMasterTemplate_AndInlinesEmbeddedResources()
        {
            var native = new FakeNativeWindow();
            var w = new PageWindow(native);

            // The page starts with a byte order mark. "./" and "?v=1" must still resolve to the
            // embedded image. "missing.png" has no asset and "#top" is an anchor, so both must be
            // left as written.
            w.Load("\uFEFF<html><head><title>T</title><link rel=\"stylesheet\" href=\"site.css\"></head>" +
                   "<body><img id=\"i\" src=\"./img/dot.png?v=1\"><a href=\"#top\">a</a><img id=\"m\" src=\"missing.png\">" +
                   "<div id=\"d\" style=\"background-image:url('img/dot.png')\"></div></body></html>");

            var html = Assert.Single(native.FakeBrowser.Loaded);
            // Every "<!--@" marker of the master template must have been replaced.
            Assert.DoesNotContain("<!--@", html);
            Assert.DoesNotContain("\uFEFF", html, StringComparison.Ordinal);

            // The expected data URI is built from the same embedded bytes the window reads.
            var png = "data:image/png;base64," + Convert.ToBase64String(ReadAsset("img.dot.png"));
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            var head = doc.DocumentNode.SelectSingleNode("//head");
            Assert.NotNull(head.SelectSingleNode("meta[@charset]"));
            Assert.Equal("T", head.SelectSingleNode("title").InnerText);

            var css = head.SelectSingleNode("link").GetAttributeValue("href", "");
            Assert.StartsWith("data:text/css;base64,", css);
            // The stylesheet is inlined as base64, and the url() inside it is rewritten to the
            // image's data URI in double quotes.
            Assert.Contains("url(\"" + png + "\")", Encoding.UTF8.GetString(Convert.FromBase64String(css.Substring(css.IndexOf(',') + 1))));

            Assert.Equal(png, doc.GetElementbyId("i").GetAttributeValue("src", ""));
            Assert.Contains(png, doc.GetElementbyId("d").GetAttributeValue("style", ""));
            Assert.Equal("missing.png", doc.GetElementbyId("m").GetAttributeValue("src", ""));
            Assert.Equal("#top", doc.DocumentNode.SelectSingleNode("//a").GetAttributeValue("href", ""));
        }

        [Fact]
        public void Calls_AreBuiltFromCSharpArguments()
        {
            var native = new FakeNativeWindow();
            var w = new PageWindow(native);
            // The class list comes back with a double space, and Classes must still yield
            // "hidden". Any other script answers null.
            native.FakeBrowser.Respond = js =>
                js.StartsWith("getAttr(") ? "a  hidden" :
                js.StartsWith("isImageLoaded(\"#ok\")") ? "true" : null;

            w.Invoke("f", "it's \"q\"\n", true, MouseButton.Right, 3, null, new { x = 1, b = MouseButton.Left });
            var e = w.GetElement("#p");
            e.AddClass("hidden");
            // The property is sent as the CSS name "background-color".
            e.BackgroundColor = "#FF0000";

            Assert.Equal(new[]
            {
                "f(\"it\\u0027s \\\"q\\\"\\n\", true, \"Right\", 3, \"\", JSON.parse(\"{\\\"x\\\":1,\\\"b\\\":\\\"Left\\\"}\"));",
                "addClass(\"#p\", \"hidden\");",
                "setCss(\"#p\", \"background-color\", \"#FF0000\");",
            }, native.FakeBrowser.Scripts);

            Assert.Contains("hidden", e.Classes);
            Assert.True(w.IsImageLoaded("#ok"));
            // A null answer counts as not loaded.
            Assert.False(w.IsImageLoaded("#other"));
        }

        private static byte[] ReadAsset(string name)
        {
            // Resource names are the default namespace plus the path with dots, so img/dot.png is
            // "img.dot.png".
            using (var s = typeof(WebWindowTests).Assembly.GetManifestResourceStream("Integrator.Tests.MyWebWindow.Assets." + name))
                return s.ReadFully();
        }

        private class PageWindow : WebWindow
        {
            public PageWindow(INativeWebWindow native) : base(native, "res")
            {
            }

            public void Load(string html) => LoadHtml(html);
        }

        private class FakeBrowser : IBrowser
        {
            public readonly List<string> Loaded = new List<string>();
            public readonly List<string> Scripts = new List<string>();
            public Func<string, string> Respond = js => null;

            public string Url => null;
            public void LoadHtml(string html) => Loaded.Add(html);

            public string EvaluateJavaScript(string func)
            {
                Scripts.Add(func);
                return Respond(func);
            }

            public event EventHandler<JavaScriptEventEventArgs> JavaScriptEvent;
            public string SaveHtml() => Loaded.LastOrDefault();
            public void Navigate(string uri) { }
        }

        private class FakeNativeWindow : INativeWebWindow
        {
            public readonly FakeBrowser FakeBrowser = new FakeBrowser();
            /// <summary>
            /// Running inline keeps every window call synchronous in these tests.
            /// </summary>
            public void ExecuteOnUiThread(Action a) => a();
            public void Show() { }
            public IBrowser Browser => FakeBrowser;
            public event EventHandler Closed;
            public Size ClientSize { get; set; }
            public Point Location { get; set; }
            public string Title { get; set; }
            public void Close() => Closed?.Invoke(this, EventArgs.Empty);
            public void Minimize() { }
            public void Maximize() { }
            public void ShowContextMenu(NativeMenuItem[] menuItems, Action<NativeMenuItem> onClicked) { }
            public void HideContextMenu() { }
        }
    }
}
