using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Integrator.Tests.Common;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.X.Views;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using MyWebWindow.WinformsCef;
using Newtonsoft.Json.Linq;
using UC.Domain.Models;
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
            public IView View { get; set; }
        }

        [Fact]
        public void ViewPages_LoadAndTheirControlsReachTheViews()
        {
            BrandingTests.LoadClientBranding();
            OnUiThread(() =>
            {
                // no code yet: the view shows itself for the code to be typed; OK starts discovery
                var presenter = new Presenter();
                var productCode = new ProductCodeView(presenter);
                WaitFor(() => presenter.View != null);
                Assert.Equal("true", productCode.EvaluateJavaScript("String(!!document.querySelector('#productCodeInput'))"));
                AsyncEventArgs discovery = null;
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
                login.Username = "alice";
                login.AutoLogin = true;
                Click(login, "#advancedButton");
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

                // a CRM record: its fields laid out by the page, the phone field's button dials what it holds
                presenter = new Presenter();
                var contact = new ContactView(presenter);
                WaitFor(() => presenter.View != null);
                contact.RecordViewModel = new AddressBookRecordViewModel(new CrmAddressBookRecordModel
                {
                    RecordId = "r1",
                    Addin = new CrmAddinModel("a1", null, "Demo CRM", true),
                    RecordType = new CrmAddressBookRecordTypeModel { Name = "Contact" },
                    Fields = new[]
                    {
                        new CrmAddressBookFieldModel { Name = "Name", Value = "Alice", Ordinal = 1 },
                        new CrmAddressBookFieldModel { Name = "Phone", Value = "100", WellKnownName = FieldWellKnownName.Telephone, Ordinal = 2 },
                    },
                }, null);
                FragmentActionEventArgs action = null;
                contact.Action += (s, e) => action = e;
                Assert.Equal("Alice|100", contact.EvaluateJavaScript("Array.from(document.querySelectorAll('#content input')).map(i => i.value).join('|')"));
                contact.Show();
                Click(contact, "#content .x-action button");
                WaitFor(() => action != null);
                Assert.Equal(FragmentActionEventArgs.ActionType.MakeCall, action.Type);
                Assert.Equal("100", action.Value);
                contact.Close();

                // configuration: the menu a presenter gives is shown, a click on an item reaches the view
                presenter = new Presenter();
                var config = new ConfigView(presenter);
                WaitFor(() => presenter.View != null);
                var group = new ConfigGroupMenuItemViewModel("general", "General", null);
                group.Items.Add(new ConfigMenuItemViewModel("lang", "Language"));
                group.Items.Add(new ConfigMenuItemViewModel("logs", "Logs") { IsSelected = true });
                config.MenuItems = new[] { group };
                Assert.Equal("Logs", config.GetText("#menu .item.selected"));
                ConfigMenuItemViewModel clicked = null;
                config.MenuItemClicked += (s, e) => clicked = e.Item;
                config.Show();
                Click(config, "#menu .item");
                WaitFor(() => clicked != null);
                Assert.Equal("lang", clicked.Id);
                config.Close();
            });
        }
    }
}
