using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Views;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.Windows.Views;
using UC.Domain.Managers;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;
using static Integrator.Tests.TestApp.TellerenAppTests;

namespace Integrator.Tests.Presenters
{
    // The tray menu (015 TrayFormView) with the program's presenters, opened by the X tray's icon.
    public partial class PresenterTests
    {
        /// <summary>
        /// A click on the X tray's icon shows the tray menu; in it a search finds a colleague, a
        /// double click on the colleague calls them at the stand-in, the recent calls then list
        /// that call (their link opens the call-history view), and the devices page lists the line
        /// calls are made from.
        /// </summary>
        [Fact]
        public async Task TrayMenu_OpenedByTheTrayIcon_SearchesAndDials_ListsTheCallAndTheLines()
        {
            // The program's main view (the X tray) with its presenter; a click on its icon opens the menu.
            var tray = _program.Ui(() => (MyWebWindow.WebWindow)_program.Resolve<IViewFactory>().CreateView(ViewRole.Main));
            _program.Ui(() => tray.WaitForContentLoaded());
            _program.Ui(() => ((IXRIRIX.Common.Presentation.IView)tray).Fragments.OfType<NotifyIconOrFormFragment>().Single().RaiseIconClicked());
            await Until(() => _program.Forms<TrayFormView>().Any(f => f.Visible), "menu shown");
            var view = _program.Forms<TrayFormView>().Single();
            var menu = view.Fragments.OfType<TrayMenuControlFragment>().Single();

            _program.Ui(() => menu.SearchQuery = "bob");
            var search = menu.Fragments.OfType<AddressBookSearchControlFragment>().Single();
            await Until(() => search.SearchResults?.Count > 0, "found");
            var bob = search.SearchResults.Single();
            Assert.Equal("Bob Baker", bob.Name);
            _program.Ui(() =>
            {
                var results = Field<ListBox>(search, "_results");
                results.SelectedItem = bob;
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(results, new object[] { EventArgs.Empty });
            });
            await Until(() => _session.MergedCallHub.MergedCalls.SingleOrDefault()?.CalledContact?.DisplayName == "Bob Baker" && _pbx.Calls.Any(c => c.Owner == "bob@xsi.test" && c.State == "Alerting"), "Bob called");

            await _program.Resolve<IMergedCallHubManager>().Hangup(_session.MergedCallHub.MergedCalls.Single());
            var recent = menu.Fragments.OfType<CallHistoryControlFragment>().Single();
            await Until(() => recent.Calls.Count == 1, "call listed");
            Assert.Equal("Bob Baker", recent.Calls.Single().DisplayName);
            _program.Ui(() =>
            {
                var all = Field<LinkLabel>(menu, "showCallHistoryLabel");
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(all, new object[] { new LinkLabelLinkClickedEventArgs(all.Links[0]) });
            });
            // The program's view service opens the call-history window (013 CallHistoryView).
            await Until(() => _program.Forms<Form>().Any(f => f.Visible && f.Text == "Call History"), "call history shown");

            var lines = menu.Fragments.OfType<PreferedDeviceControlFragment>().Single();
            Assert.Equal(new[] { _session.DeviceHub.PreferredDialingEndpointOrDefault.Id }, lines.DialingEndpoints.Select(e => e.StringValue));
        }
    }
}
