using System.Collections.Generic;
using IXRIRIX.Common.X.Content;
using IXRIRIX.Common.X.Content.Wrappers;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using Xunit;

namespace Integrator.Tests.Web
{
    public partial class BrowserWindowTests
    {
        /// <summary>A page with a place for content; its "hello" callback tells that the page's earlier events are through.</summary>
        private class TestWindow : WebWindow
        {
            public TestWindow() : base(new NativeWindowConfiguration { Size = new System.Drawing.Size(640, 400), Title = "Web test" })
            {
                // renderContent is later given "content", the id of this div.
                LoadHtml("<html><body><div id=\"content\"></div></body></html>");
            }

            public object Hello;

            [Callback("hello")]
            private void OnHello(EventData d) => Hello = d;
        }

        /// <summary>
        /// Wrappers shown by the page (xui.renderContent) carry state both ways: C# values appear
        /// in the real inputs, user changes come back as the wrappers' values and events.
        /// </summary>
        [Fact]
        public void Wrappers_RoundTripTextBoxCheckBoxAndComboBox()
        {
            OnUiThread(() =>
            {
                var w = new TestWindow();
                w.Show();
                // The script calls below need the page to have loaded.
                w.WaitForContentLoaded();

                var name = new DxTextBoxWrapper { Title = "Name", Text = "Alice" };
                var cached = new DxCheckBoxWrapper { Title = "Cache", Checked = true };
                var mode = new DxComboBoxWrapper
                {
                    Title = "Mode",
                    Items = new[] { new XComboboxItem("First", "1"), new XComboboxItem("Second", "2"), new XComboboxItem("Third", "3") },
                    SelectedValue = "2",
                };
                var events = new List<string>();
                name.ValueChanged += (s, e) => events.Add("name=" + e.Value);
                // CheckedState is a C# value, so it prints as "False", whereas the page prints
                // "true".
                cached.CheckedChanged += (s, e) => events.Add("cached=" + e.CheckedState);
                mode.ValueChanged += (s, e) => events.Add("mode=" + e.Value);

                w.Invoke("xui.renderContent", "content", new[] { new XContent("Settings", name.CreateElement(), cached.CreateElement(), mode.CreateElement()) });
                // Attached after rendering, so each wrapper's element is already in the page.
                foreach (var wrapper in new BaseWrapper[] { name, cached, mode })
                    wrapper.Attach(w);

                // The selector reaches the input or select inside the wrapper's element; String()
                // turns the page's booleans into "true" or "false".
                string Input(BaseWrapper x, string prop) => w.EvaluateJavaScript($"String(document.querySelector('#{x.Id} input, #{x.Id} select').{prop})");
                Assert.Equal("Alice", Input(name, "value"));
                Assert.Equal("true", Input(cached, "checked"));
                Assert.Equal("2", Input(mode, "value"));

                // the user edits the page
                w.EvaluateJavaScript($@"(function () {{
                    var t = document.querySelector('#{name.Id} input'); t.value = 'Bob'; t.dispatchEvent(new Event('change'));
                    var c = document.querySelector('#{cached.Id} input'); c.click();
                    var s = document.querySelector('#{mode.Id} select'); s.value = '3'; s.dispatchEvent(new Event('change'));
                }})()");
                // Events come back asynchronously, in the order the page dispatched them.
                WaitFor(() => events.Count == 3);
                Assert.Equal(new[] { "name=Bob", "cached=False", "mode=3" }, events);
                Assert.Equal("Bob", name.Text);
                Assert.False(cached.Checked);
                Assert.Equal("3", mode.SelectedValue);

                // and C# changes show in the page
                name.Text = "Carol";
                cached.Checked = true;
                mode.SelectedValue = "1";
                mode.Enabled = false;
                Assert.Equal("Carol", Input(name, "value"));
                Assert.Equal("true", Input(cached, "checked"));
                Assert.Equal("1", Input(mode, "value"));
                Assert.Equal("true", Input(mode, "disabled"));

                // a detached wrapper no longer hears the page
                name.Detach(w);
                w.EvaluateJavaScript($"var t = document.querySelector('#{name.Id} input'); t.value = 'Dave'; t.dispatchEvent(new Event('change'));");
                // Page events arrive in order, so once "hello" is received, a change from "Dave"
                // would already have arrived had the wrapper still been listening.
                w.EvaluateJavaScript("callback('hello', null)");
                WaitFor(() => w.Hello != null);
                Assert.Equal("Carol", name.Text);
                w.Close();
            });
        }
    }
}
