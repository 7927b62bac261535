using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Integrator.Tests.Common;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.X.Views;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using MyWebWindow.WinformsCef;
using Newtonsoft.Json.Linq;
using Xunit;
using static Integrator.Tests.Web.BrowserWindowTests;

namespace Integrator.Tests.Pages
{
    /// <summary>
    /// 013's views on their own pages, in the chromium-backed window (stubs/ChromiumHost).
    /// </summary>
    [Collection("CommonStatics")]
    public class ViewPagesTests
    {
        /// <summary>The views' presenter: here it only receives the view.</summary>
        private class Presenter : IViewPresenter
        {
            /// <summary>
            /// The view sets this once its page has loaded, and the test waits for it.
            /// </summary>
            public IView View { get; set; }
        }

        [Fact]
        public void ViewPages_LoadAndTheirControlsReachTheViews()
        {
            // The branding the pages read is loaded before any view is created.
            BrandingTests.LoadClientBranding();
            // The views are created and driven on the UI thread.
            OnUiThread(() =>
            {
                // no code yet: the view shows itself for the code to be typed; OK starts discovery
                var presenter = new Presenter();
                var productCode = new ProductCodeView(presenter);
                WaitFor(() => presenter.View != null);
                // The script result comes back as a string, hence the String(...) wrapper and the
                // comparison with "true".
                Assert.Equal("true", productCode.EvaluateJavaScript("String(!!document.querySelector('#productCodeInput'))"));
                AsyncEventArgs discovery = null;
                // This subscribes before the click so the event is not missed.
                productCode.PerformDiscovery += (s, e) => discovery = e;
                productCode.EvaluateJavaScript("document.querySelector('#productCodeInput').value = 'ACME42'");
                Click(productCode, "#okButton");
                WaitFor(() => discovery != null);
                Assert.Equal("ACME42", productCode.ProductCode);
                productCode.Close();

                // login: the page's texts are translated, fields reach the view, the buttons its callbacks
                presenter = new Presenter();
                var login = new LoginView(presenter);
                WaitFor(() => presenter.View != null);
                Assert.Equal("Welcome to Integrator", login.GetText("#welcomeText"));
                Assert.Equal("true", login.EvaluateJavaScript("String(document.querySelector('#advancedPane').classList.contains('hidden'))"));
                // These are set from C# before the click and read back afterwards, so both
                // directions between page and view are covered.
                login.Username = "alice";
                login.AutoLogin = true;
                Click(login, "#advancedButton");
                // The pane toggles asynchronously, so the test waits instead of reading it at
                // once.
                WaitFor(() => login.EvaluateJavaScript("String(document.querySelector('#advancedPane').classList.contains('hidden'))") == "false");
                LoginAsyncEventArgs performed = null;
                login.PerformLogin += (s, e) => performed = e;
                login.EvaluateJavaScript("document.querySelector('#password').value = 'secret'");
                Click(login, "#loginButton");
                WaitFor(() => performed != null);
                Assert.Equal("alice", login.Username);
                Assert.Equal("secret", login.Password);
                Assert.True(login.AutoLogin);
                login.Close();
            });
        }
    }
}
