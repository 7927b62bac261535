/*
 * Shows the presence list in a resizable window whose rows are drawn by a grid element in the
 * page. The peers collection is pushed to the grid as plain row objects. Any add, remove or reset
 * rebuilds the whole data source, while a thumbnail change on one peer updates only that avatar.
 * On scroll the page reports which rows are visible, and VisiblePeers filters the collection by
 * those ids. Peers must not be assigned before content has loaded, because ReloadPeers uses the
 * grid handle that InitializeComponent creates at that point.
 */
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Misc;
using MyWebWindow.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Collections.Specialized;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Default.Extensions;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.X;
using IXRIRIX.Common.X.Extensions;
using IXRIRIX.Common.X.Misc;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.X.Extensions;
using static IXRIRIX.Presentation.X.Shared;

namespace IXRIRIX.Presentation.X.Views
{
    /// <summary>
    /// The attribute ties NativeWebWindow's MinimumSize to the skin entry PresenceWindowMinSize.
    /// </summary>
    [BrandableField(nameof(System.Windows.Forms.Control.MinimumSize), nameof(Branding.Skin.PresenceWindowMinSize), nameof(NativeWebWindow))]
    public class PresenceView : BaseView, IAdvancedPresenceListFragment, IAvailabilityImageProfileProvider, IHookStateImageProfileProvider, IHookStateThumbnailImageProfileProvider
    {
        private readonly IViewPresenter _presenter;
        /// <summary>
        /// Ids the page last reported as on screen. The set is replaced wholesale on each scroll
        /// report and is empty until the first one arrives.
        /// </summary>
        private readonly HashSet<string> _visibleIds = new HashSet<string>();
        
        private ObservableCollectionEx<PeerHubModelViewModel> _peers;
        private HookStateThumbnailImageProfile _thumbnailWithHookStateProfile;
        private DxWebElement _dxDataGrid;

        public PresenceView(IViewPresenter presenter)
          : base(new NativeWindowConfiguration()
          {
              CenterScreen = true,
              Resizable = true,
              Title = "Presence",
              Icon = new RawImage(Branding.Current.GetByteArray(BrandingExtensions.PresenceWindowIconImageName)).ToBufferImage()
          })
        {
            LoadHtml(ResourceManager.GetString("Views.PresenceView.html"));
            _presenter = presenter;
        }

        public override bool IsRoot => false;

        protected override void OnContentLoaded(JavaScriptEventEventArgs e)
        {
            base.OnContentLoaded(e);
            InitializeComponent();
            this.ApplyBranding();
            _presenter.View = this;
        }

        public IEnumerable<PeerHubModelViewModel> VisiblePeers => Peers.Where(w => _visibleIds.Contains(w.Id));
        public event EventHandler VisiblePeersChanged;
        
        public ObservableCollectionEx<PeerHubModelViewModel> Peers
        {
            get => _peers;
            set
            {
                // Handlers move from the old collection to the new one, so a replaced collection
                // no longer triggers reloads. Assigning the same instance again unhooks and then
                // rehooks it once, so its handlers are never attached twice.
                if (_peers != null)
                {
                    _peers.CollectionChanged -= PeersOnCollectionChanged;
                    _peers.ItemPropertyChanged -= PeersOnItemPropertyChanged;
                }

                _peers = value;

                
                if (_peers != null)
                {
                    _peers.CollectionChanged += PeersOnCollectionChanged;
                    _peers.ItemPropertyChanged += PeersOnItemPropertyChanged;
                }

                // Always reloads, even when the same collection is assigned again or the value is
                // null.
                ReloadPeers();
            }
        }

        

        private void PeersOnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the unselected hook-state thumbnail reaches the grid, so other property changes
            // are ignored. This case replaces one avatar instead of reloading every row.
            if (e.PropertyName == nameof(PeerHubModelViewModel.ThumbnailWithHookStateUnselected))
            {
                SetImageForPeer(sender.Cast<PeerHubModelViewModel>());
            }
        }

        private void PeersOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change, whatever its kind, resends every row; with 500 peers, a single insert
            // resends all 500.
            ReloadPeers();
        }

        private void SetImageForPeer(PeerHubModelViewModel peer)
        {
          // A peer without a thumbnail sends null as the image for its id.
          new JsExpression("setAvatar", peer.Id, peer.ThumbnailWithHookStateUnselected?.ToDataUri()).Invoke(this);
        }

        /// <summary>
        /// Scrolling replaces the visible set with the ids the page reports; listeners are told so
        /// they can ask for it again.
        /// </summary>
        [Callback("onScroll")]
        protected void OnScroll(EventData e)
        {
            _visibleIds.Clear();
            // The payload's ids array is read as strings, and duplicates collapse in the set.
            _visibleIds.UnionWith(e.Payload["ids"].Values<string>());
            VisiblePeersChanged.Raise(this);
        }

        private void ReloadPeers()
        {
            // Rows carry the id, which matches the ids used by setAvatar and onScroll, and the
            // display fields. Thumbnails are embedded as data URIs, so each reload re-encodes
            // every image.
            var data = 
            Peers
                .ToEnumerableWithNullCheck()
                .Select(s =>
                new
                {
                    s.Id,
                    s.TranslatedGroupName,
                    s.GroupNameForSorting,
                    s.Line1,
                    s.Line2,
                    Thumbnail = s.ThumbnailWithHookStateUnselected?.ToDataUri()
                });

          // ToArray runs the query once here; Refresh then redraws the grid from the new source.
          _dxDataGrid.DataSource = data.ToArray();
          _dxDataGrid.Refresh();
        }


        public bool IsLargeMode
        {
            get;set;
        }

        public HashSet<string> CollapsedGroups        
        {
            get ;set;
        }

        public event EventHandler GroupByChanged;
        public event EventHandler SortByChanged;
        public event EventHandler CollapsedGroupsChanged;

        public string SearchText
        {
            get;set;
        }

        public event EventHandler SearchTextChanged;

        public PresenceGroupBy GroupBy
        {
            get;set;
        }
        public PresenceSortBy SortBy
        {
            get;set;
        }
        /// <summary>
        /// The view serves as its own provider for all three profile kinds.
        /// </summary>
        public IHookStateThumbnailImageProfileProvider HookStateThumbnailImageProfileProvider => this;
        public IHookStateImageProfileProvider HookStateImageProfileProvider => this;

        public IAvailabilityImageProfileProvider AvailabilityImageProfileProvider => this;

        public EnumViewModel[] AvailableGroupBy
        {
            get; set;
        }

        /// <summary>
        /// No availability or hook-state image profile is offered; the thumbnail profile below is
        /// the one that returns a value.
        /// </summary>
        public AvailabilityImageProfile AvailabilityImageProfile => null;
        public HookStateImageProfile HookStateImageProfile => null;

        public HookStateThumbnailImageProfile ThumbnailWithHookStateProfile
        {
            get
            {
              
                // Built on first read and cached afterwards. The sizes and offset pass through
                // DpiAware only when the profile is first built, so a later DPI change does not
                // alter the cached profile.
                return _thumbnailWithHookStateProfile ?? (_thumbnailWithHookStateProfile = new HookStateThumbnailImageProfile
                {
                    ImageSize = new Size(128, 128).DpiAware().ToUcSize(),
                    HookStateIcon =
                {
                    ImageSize = new Size(44, 44).DpiAware().ToUcSize(),
                    DrawBorder = HookStateImageProfile.DrawBorderMode.Connected,
                    BorderColor = UcColor.Gray
                },
                    DrawBorder = false,
                    HookStateOffset = new Point(4, 4).DpiAware().ToUcPointF()
                });
            }
        }

        public void InitializeComponent()
        {
            _dxDataGrid = this.DxDataGrid("#gridContainer");
        }

        [BrandableMethod]
        protected void OnBranding(
          [Brandable(BrandingExtensions.TelephonyActionMakeCallImageName)] RawImage makeCallImage,
          [Brandable(BrandingExtensions.TelephonyActionMakeCallHoverImageName)] RawImage makeCallHoverImage,
          [Brandable(BrandingExtensions.PresenceShowImageName)] RawImage presenceImage,
          [Brandable(BrandingExtensions.PresenceShowHoverImageName)] RawImage presenceHoverImage,
          [Brandable(BrandingExtensions.TelephonyActionTeamsImageName)] RawImage teamsImage,
          [Brandable(BrandingExtensions.TelephonyActionTeamsHoverImageName)] RawImage teamsHoverImage,
          [Brandable(BrandingExtensions.TelephonyActionWebexImageName)] RawImage webexImage,
          [Brandable(BrandingExtensions.TelephonyActionWebexHoverImageName)] RawImage webexHoverImage,
          [Brandable(BrandingExtensions.TelephonyActionConsultImageName)] RawImage consImage,
          [Brandable(BrandingExtensions.TelephonyActionConsultHoverImageName)] RawImage consHoverImage,
          [Brandable(BrandingExtensions.TelephonyActionTransferImageName)] RawImage transImage,
          [Brandable(BrandingExtensions.TelephonyActionTransferHoverImageName)] RawImage transHoverImage,
          [Brandable(BrandingExtensions.TelephonyActionPickupImageName)] RawImage pickupImage,
          [Brandable(BrandingExtensions.TelephonyActionPickupHoverImageName)] RawImage pickupHoverImage)
        {
            // The make-call and info buttons get their normal and hover background images as
            // data-URI CSS rules. The rules are marked !important so they override other rules for
            // those classes.
            this.AppendCss($".make-call-button {{ " +
                           $"background-image: url('{makeCallImage.ToDataUri()}') !important;" +
                        "}" +
                        ".make-call-button:hover { " +
                            $"background-image: url('{makeCallHoverImage.ToDataUri()}') !important;" +
                        "}" +
                        ".info-button { " +
                            $"background-image: url('{presenceImage.ToDataUri()}') !important;" +
                        "}" +
                        ".info-button:hover { " +
                            $"background-image: url('{presenceHoverImage.ToDataUri()}') !important;" +
                         "}" );
        }
    }
}
