using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The presence list: the colleagues of every device's directory, monitored (by the peer hub,
    /// else while the view is open) so their pictures carry the hook state; grouped by department
    /// and sorted by name as the view asks, filtered through the peer hub's search while a search
    /// text is typed.
    /// </summary>
    public class PresencePresenter : IViewPresenter
    {
        private readonly UcSession _session;
        private readonly IPeerHubManager _peerHubManager;
        private readonly IGraphicsEngine _graphics;
        /// <summary>
        /// Only monitors this presenter started are kept here, so Unmonitor never stops one the
        /// peer hub already held.
        /// </summary>
        private readonly List<(IPeerFeature feature, Peer peer, MonitoredPeer monitored)> _monitored = new List<(IPeerFeature, Peer, MonitoredPeer)>();
        /// <summary>
        /// Entries are keyed by peer id, so the same id from a second device replaces the first
        /// entry. The lock is needed because Load writes to it while ShowPeersAsync copies it.
        /// </summary>
        private readonly Dictionary<string, PeerHubModelViewModel> _all = new Dictionary<string, PeerHubModelViewModel>();
        private SynchronizationContext _ui;
        private IView _view;
        private IPresenceListFragment _list;
        /// <summary>
        /// This counts ShowPeersAsync runs. Only the newest run may replace the list, so a slow
        /// search cannot overwrite a newer one.
        /// </summary>
        private int _reload;

        public PresencePresenter(UcSession session, IPeerHubManager peerHubManager, IGraphicsEngine graphics = null)
        {
            _session = session;
            _peerHubManager = peerHubManager;
            _graphics = graphics;
        }

        public IView View
        {
            get => _view;
            set
            {
                _view = value;
                // The context current when the view is set is the one OnUi posts to.
                _ui = SynchronizationContext.Current;
                _list = value as IPresenceListFragment;
                if (_list == null)
                    return;
                if (_list is IAdvancedPresenceListFragment advanced)
                {
                    advanced.AvailableGroupBy = Enum.GetValues(typeof(PresenceGroupBy)).Cast<PresenceGroupBy>()
                        .Select(g => new EnumViewModel(g, g.ToString())).ToArray();
                    advanced.GroupBy = PresenceGroupBy.Group;
                    advanced.SortBy = PresenceSortBy.Name;
                    advanced.GroupByChanged += (s, e) => ShowPeers();
                    advanced.SortByChanged += (s, e) => ShowPeers();
                }
                _list.SearchTextChanged += (s, e) => ShowPeers();
                value.Gone += (s, e) => Unmonitor();
                // Each new view starts a fresh load.
                Loaded = Load();
            }
        }

        /// <summary>The first fill of the list (done once the peers are read and monitored).</summary>
        public Task Loaded { get; private set; } = Task.CompletedTask;

        private async Task Load()
        {
            try
            {
                // A failure while fetching one device's peers ends the loop. The peers read up to
                // that point are still shown below.
                foreach (var device in _session.DeviceHub.Devices)
                {
                    var feature = device.PeerFeature();
                    if (feature == null)
                        continue;
                    foreach (var peer in await feature.FetchPeers().ConfigureAwait(false))
                    {
                        var model = new PeerHubPeerModel
                        {
                            Id = peer.Id,
                            DeviceId = device.LoadInfo?.Id,
                            Contact = ContactModel.FromContact(peer.Contact),
                            Email = peer.EmailAddress,
                        };
                        var vm = new PeerHubModelViewModel(model);
                        lock (_all)
                            _all[peer.Id] = vm;
                        // A colleague the peer hub monitors already stays monitored when the view closes.
                        var monitored = feature.GetMonitoredPeerById(peer.Id);
                        try
                        {
                            if (monitored == null)
                                _monitored.Add((feature, peer, monitored = await feature.MonitorPeer(peer).ConfigureAwait(false)));
                            Apply(vm, monitored.Info);
                            // Updates are applied through OnUi, which posts them to the view's
                            // context when they are raised on another one.
                            monitored.Info.Updated += (s, e) => OnUi(() => Apply(vm, monitored.Info));
                        }
                        catch (Exception e)
                        {
                            // A colleague that can't be monitored is listed without hook state.
                            Logger.Warning($"Monitor {peer}: {e.Message}");
                        }
                        // A missing profile leaves Picture null, and Draw then paints a plain
                        // disc.
                        model.Picture = (await SafeProfile(feature, peer).ConfigureAwait(false))?.Photo?.Buffer;
                        Draw(vm);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            // This runs even after a failure, so the list always gets filled.
            await ShowPeersAsync().ConfigureAwait(false);
        }

        private static async Task<PeerProfile> SafeProfile(IPeerFeature feature, Peer peer)
        {
            try
            {
                return await feature.FetchPeerProfile(peer).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Warning($"Profile of {peer}: {e.Message}");
                return null;
            }
        }

        private void Apply(PeerHubModelViewModel vm, Bundle info)
        {
            var model = vm.Model;
            // A missing hook state reads as Unknown and a missing online flag as false. A missing
            // availability keeps the previous value.
            model.HookState = info.GetAs("HookState", out HookState hs) ? hs : HookState.Unknown;
            model.IsOnline = info.GetAs("IsOnline", out bool online) && online;
            if (info.GetAs("Availability", out Availability availability))
                model.Availability = availability;
            Draw(vm);
        }

        private void ShowPeers() => _ = ShowPeersAsync();

        /// <summary>
        /// The peers the search text finds (all without one), department by department when grouped,
        /// by name within.
        /// </summary>
        private async Task ShowPeersAsync()
        {
            var reload = Interlocked.Increment(ref _reload);
            IEnumerable<PeerHubModelViewModel> peers;
            lock (_all)
                peers = _all.Values.ToArray();
            var text = _list.SearchText;
            if (!string.IsNullOrWhiteSpace(text))
            {
                try
                {
                    // When the search fails the filter is skipped and every peer is shown.
                    var found = (await _peerHubManager.SearchPeers(new SearchParametersModel(text)).ConfigureAwait(false)).Select(p => p.Id).ToSet();
                    peers = peers.Where(p => found.Contains(p.Id));
                }
                catch (Exception e)
                {
                    Logger.Warning("Peer search: " + e.Message);
                }
            }
            var advanced = _list as IAdvancedPresenceListFragment;
            // A plain list fragment always groups.
            var grouped = advanced == null || advanced.GroupBy == PresenceGroupBy.Group;
            // When not grouped, every key is the empty string, so the order is by Line1 alone.
            var ordered = peers.OrderBy(p => grouped ? p.GroupNameForSorting : string.Empty, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(p => p.Line1, StringComparer.CurrentCultureIgnoreCase).ToArray();
            OnUi(() =>
            {
                // _reload is read again on the UI context, so a result overtaken by a later run is
                // dropped.
                if (reload == _reload)
                    _list.Peers = new ObservableCollectionEx<PeerHubModelViewModel>(ordered);
            });
        }

        /// <summary>
        /// The picture (or a plain disc) in the profile's size with the hook-state badge at the
        /// profile's offset from the bottom-right corner; nothing without a graphics engine.
        /// </summary>
        private void Draw(PeerHubModelViewModel vm)
        {
            var profile = (_list as IAdvancedPresenceListFragment)?.HookStateThumbnailImageProfileProvider?.ThumbnailWithHookStateProfile;
            if (_graphics == null || profile == null)
                return;
            try
            {
                // The image is at least 1×1, even for an empty size.
                var w = Math.Max(1, (int)profile.ImageSize.Width);
                var h = Math.Max(1, (int)profile.ImageSize.Height);
                using (var image = _graphics.CreateBlankImage(w, h))
                using (var paint = image.CreatePaint())
                {
                    paint.HighQuality = true;
                    paint.Clear(UcColor.Transparent);
                    var rect = new UcRectF(0, 0, w, h);
                    var picture = Picture(vm.Model.Picture);
                    if (picture != null)
                    {
                        using (picture)
                        using (var clip = _graphics.CreatePath())
                        {
                            clip.AddEllipse(rect);
                            paint.SetClip(clip);
                            // The whole picture is scaled into the profile's size and clipped to
                            // the circle.
                            paint.DrawImage(picture, new UcRectF(0, 0, picture.Width, picture.Height), rect);
                            paint.ResetClip();
                        }
                    }
                    else
                    {
                        paint.FillEllipse(_graphics.CreateBrush(UcColor.WhiteSmoke), rect);
                    }
                    if (profile.DrawBorder)
                        paint.DrawEllipse(_graphics.CreatePen(profile.BorderColor, profile.BorderWidth), rect);

                    var badge = profile.HookStateIcon;
                    var bw = badge.ImageSize.Width;
                    var bh = badge.ImageSize.Height;
                    // The badge sits at the offset from the bottom-right corner. For example, w =
                    // 48, bw = 12 and offset X = 2 put it at x = 34.
                    var badgeRect = new UcRectF(w - bw - profile.HookStateOffset.X, h - bh - profile.HookStateOffset.Y, bw, bh);
                    paint.FillEllipse(_graphics.CreateBrush(HookStateColor(vm.Model.HookState)), badgeRect);
                    // Off hook and held count as connected for the badge border.
                    var connected = vm.Model.HookState == HookState.OffHook || vm.Model.HookState == HookState.Held;
                    if (badge.DrawBorder == HookStateImageProfile.DrawBorderMode.Always
                        || (badge.DrawBorder == HookStateImageProfile.DrawBorderMode.Connected && connected))
                        paint.DrawEllipse(_graphics.CreatePen(badge.BorderColor, 2), badgeRect);
                    vm.ThumbnailWithHookStateUnselected = image.ToRawImage();
                }
            }
            catch (Exception e)
            {
                Logger.Warning($"Picture of {vm.Id}: {e.Message}");
            }
        }

        /// <summary>The peer's picture; null when there is none or it can't be read.</summary>
        private IImage Picture(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            try
            {
                return _graphics.CreateImage(new RawImage(bytes));
            }
            catch (Exception e)
            {
                Logger.Trace("Unreadable peer picture: " + e.Message);
                return null;
            }
        }

        /// <summary>Green when free, red when busy, orange when ringing, grey when unknown or offline.</summary>
        internal static UcColor HookStateColor(HookState state)
        {
            switch (state)
            {
                case HookState.OnHook:
                case HookState.Idle:
                    return UcColor.Green;
                case HookState.Ringing:
                    return UcColor.OrangeRed;
                case HookState.OffHook:
                case HookState.Busy:
                case HookState.DND:
                    return UcColor.FromArgb(200, 0, 0);
                case HookState.Held:
                    return UcColor.FromArgb(230, 160, 0);
                default:
                    return UcColor.Gray;
            }
        }

        private void OnUi(Action action)
        {
            // The action runs directly when there is no captured context or the caller is already
            // on it.
            if (_ui == null || _ui == SynchronizationContext.Current)
                action();
            else
                _ui.Post(_ => action(), null);
        }

        private void Unmonitor()
        {
            // The unmonitor tasks are not awaited. The list is cleared, so a second Gone does
            // nothing.
            foreach (var (feature, peer, _) in _monitored.ToArray())
                _ = feature.UnmonitorPeer(peer);
            _monitored.Clear();
        }
    }
}
