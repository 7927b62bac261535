using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IntegratorX.Shared;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.Windows.Views;
using UC.Domain.Managers;
using Xunit;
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
        public void TrayMenu_OpenedByTheTrayIcon_SearchesAndDials_ListsTheCallAndTheLines() => OnUiThread(() =>
        {
            Branding.Load(ApplicationInfoBranding.LoadFromString("ProductNameString=Integrator\n"));
            var views = new Addins.AddinApiTests.Views();
            var services = new CommonServices(_session, views, null, new EventBusService());
            TrayMenuPresenter Presenter() => new TrayMenuPresenter(services, new PeerHubManager(_session), new CrmAddinManager(_session), new CallHistoryManager(_session));
            var made = new Lazy<TrayFormView>(() => new TrayFormView(Presenter(), new PreviewFormView(Presenter()), new AppBarHostFormView(Presenter())));
            try
            {
                var tray = new TrayDouble();
                new XTrayPresenter(services, made).View = tray;
                tray.Icon.RaiseIconClicked();
                var view = Application.OpenForms.OfType<TrayFormView>().Single();
                Assert.True(view.Visible);
                var menu = view.Fragments.OfType<TrayMenuControlFragment>().Single();

                menu.SearchQuery = "bob";
                var search = menu.Fragments.OfType<AddressBookSearchControlFragment>().Single();
                WaitFor(() => search.SearchResults?.Count > 0);
                var bob = search.SearchResults.Single();
                Assert.Equal("Bob Baker", bob.Name);
                var results = Field<ListBox>(search, "_results");
                results.SelectedItem = bob;
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(results, new object[] { EventArgs.Empty });
                WaitFor(() => _session.MergedCallHub.MergedCalls.SingleOrDefault()?.CalledContact?.Tel == "202");

                new MergedCallHubManager(_session).Hangup(_session.MergedCallHub.MergedCalls.Single());
                var recent = menu.Fragments.OfType<CallHistoryControlFragment>().Single();
                WaitFor(() => recent.Calls.Count == 1);
                Assert.Equal("Bob Baker", recent.Calls.Single().DisplayName);
                var all = Field<LinkLabel>(menu, "showCallHistoryLabel");
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(all, new object[] { new LinkLabelLinkClickedEventArgs(all.Links[0]) });
                WaitFor(() => views.Shown.Contains(IXRIRIX.Presentation.ViewRole.CallHistory));

                var lines = menu.Fragments.OfType<PreferedDeviceControlFragment>().Single();
                Assert.Equal(new[] { _session.DeviceHub.PreferredDialingEndpointOrDefault.Id }, lines.DialingEndpoints.Select(e => e.StringValue));
            }
            finally
            {
                made.Value.Dispose();
            }
        });

        /// <summary>The X tray (the main view) with its icon.</summary>
        private class TrayDouble : ViewDouble, IView
        {
            public readonly NotifyIconOrFormFragment Icon = new NotifyIconOrFormFragment(null);

            IEnumerable<IFragment> IView.Fragments => new IFragment[] { Icon };
        }
    }
}
