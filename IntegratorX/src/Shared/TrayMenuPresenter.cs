using System;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.Windows.Views;
using UC.Domain.Managers;
using UC.Domain.Models;

namespace IntegratorX.Shared
{
    /// <summary>
    /// The tray menu (015 TrayFormView; the preview and app-bar windows it owns get one too, which
    /// binds only what every presenter does): the address-book search in the directory and the CRM
    /// add-ins, the recent calls, the own availability, the line calls are made from (the session's
    /// default line when the devices list none), the call centres and agent state of the agent
    /// feature, the help page (branding ExternalHelpUrlString, {0} the text searched) and what every
    /// presenter does (open views, dial, quit). Its own tray icon stays
    /// hidden: the X tray's icon opens it, and the X tray's handler takes the event-bus messages.
    /// </summary>
    public class TrayMenuPresenter : CommonPresenter
    {
        private readonly IPeerHubManager _peers;
        private readonly ICrmAddinManager _crm;
        private readonly ICallHistoryManager _history;

        public TrayMenuPresenter(CommonServices services, IPeerHubManager peers, ICrmAddinManager crm, ICallHistoryManager history) : base(services)
        {
            _peers = peers;
            _crm = crm;
            _history = history;
        }

        protected override bool TakesEventBusMessages => false;

        /// <summary>The menu's link to the whole call history opens the client's call-history view.</summary>
        protected override void OnAction(object sender, FragmentActionEventArgs e) =>
            base.OnAction(sender, e is NavigateFragmentActionEventArgs n && n.ViewType == typeof(CallHistoryFormView) ? FragmentActionEventArgs.Navigate(ViewRole.CallHistory) : e);

        protected override void BindView(IView view)
        {
            var menu = view.Fragments?.OfType<TrayMenuControlFragment>().SingleOrDefault();
            if (menu == null)
                return;
            var icon = view.Fragments.OfType<NotifyIconOrFormFragment>().Single();
            icon.ShowAsForm = true;
            icon.HideTrayIcon();

            var search = menu.Fragments.OfType<AddressBookSearchControlFragment>().Single();
            search.Search += (s, e) => RunAsync(e, () => Search(search));

            var recent = menu.Fragments.OfType<CallHistoryControlFragment>().Single();
            recent.Calls = new ObservableCollectionEx<CallHistoryViewModel>();
            void ShowRecent() => recent.Calls.Reset(_history.CallHistory.Take(recent.IsRecent ? CallHistoryPresenter.RecentCount : int.MaxValue).Select(c => new CallHistoryViewModel(c)));
            _history.CallHistoryChanged += (s, e) => OnUi(ShowRecent);
            ShowRecent();

            var devices = Services.Session.DeviceHub.Devices;
            var availability = menu.Fragments.OfType<AvailabilityControlFragment>().Single();
            availability.IsChangeAvailabilityReady = devices.Any(d => d.PeerFeature() != null);
            availability.AvailabilityChanged += (s, e) => RunAsync(new AsyncEventArgs(), () => _peers.SetMyAvailability(new AvailabilityPair(e.Availability)));

            var hub = Services.Session.DeviceHub;
            var endpoints = hub.DialingEndpoints.DefaultIfEmpty(hub.PreferredDialingEndpointOrDefault).ToArray();
            var lines = menu.Fragments.OfType<PreferedDeviceControlFragment>().Single();
            lines.PreferredDialingEndpointId = hub.PreferredDialingEndpointOrDefault.Id;
            lines.DialingEndpoints = endpoints.Select(ep => new EnumViewModel(ep.Id, ep.Name)).ToArray();
            lines.PreferredDialingEndpointChanged += (s, e) => hub.PreferredDialingEndpoint = endpoints.First(ep => ep.Id == lines.PreferredDialingEndpointId);

            var help = Branding.Current?.TryGetStringOrDefault("ExternalHelpUrlString");
            menu.SearchTextChanged += (s, e) =>
            {
                if (!help.IsNullOrEmpty())
                    menu.OpenUrl(string.Format(help, Uri.EscapeDataString(menu.SearchText ?? "")));
            };

            ServeCallCentre(menu.Fragments.ToArray());
        }

        /// <summary>
        /// The colleagues of the directory, then the records of the CRM add-ins (with their first
        /// telephone number), for the query; shown unless the query changed meanwhile.
        /// </summary>
        private async Task Search(AddressBookSearchControlFragment f)
        {
            var text = f.SearchQuery;
            var query = new SearchParametersModel(text);
            var found = (await _peers.SearchPeers(query)).Select(p => new ContactViewModel(p.Contact)).ToList();
            await _crm.Search(query, null, r =>
            {
                lock (found)
                    found.AddRange(r.Records.Select(c => new ContactViewModel(new ContactModel(c.Fields.FirstOrDefault(x => x.FieldType == FieldType.Telephone)?.DisplayValue) { DisplayName = c.DisplayName })));
            });
            if (f.SearchQuery == text)
                f.SearchResults = new ObservableCollectionEx<ContactViewModel>(found);
        }
    }

    /// <summary>
    /// The X tray (the main view) as <see cref="TrayPresenter"/> serves it; a click on its icon
    /// opens the tray menu (015 TrayFormView), made from the pass's scope at the first click.
    /// </summary>
    public class XTrayPresenter : TrayPresenter
    {
        private readonly Lazy<TrayFormView> _menu;

        public XTrayPresenter(CommonServices services, Lazy<TrayFormView> menu) : base(services)
        {
            _menu = menu;
        }

        protected override void BindView(IView view)
        {
            base.BindView(view);
            foreach (var icon in view.Fragments.OfType<NotifyIconOrFormFragment>())
                icon.IconClicked += (s, e) => _menu.Value.Fragments.OfType<NotifyIconOrFormFragment>().Single().RaiseIconClicked();
        }
    }
}
