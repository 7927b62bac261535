/*
 * Window that shows call history entries in a grid hosted by an embedded HTML page. Once the page
 * content has loaded, the grid element is bound, branding is applied, and only then does the view
 * register itself with the presenter, so _dxDataGrid exists before the presenter uses the view.
 * Assigning CallHistory, changing the collection, or changing an item's property rebuilds the
 * whole grid data source. The page reports scrolling with the ids of the rows shown, and
 * VisibleItems filters the history by those ids.
 */
namespace IXRIRIX.Presentation.X.Views;

using System.ComponentModel;
using System.Linq;
using Common.Branding;
using Common.Extensions;
using Common.Graphics;
using Common.Graphics.Default.Extensions;
using Common.Misc;
using Common.Presentation;
using Common.X.Extensions;
using Common.X.Misc;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using Presentation.EventArgs;
using Presentation.Fragments;
using Presentation.Misc;
using Presentation.ViewModels;
using Presentation.X.Extensions;

[BrandableField(nameof(System.Windows.Forms.Control.MinimumSize), nameof(Branding.Skin.CallHistoryWindowMinSize), nameof(NativeWebWindow))]
public class CallHistoryView : BaseView, ICallHistoryFragment, IThumbnailImageProfileProvider
{
  private ThumbnailImageProfile _thumbnailImageProfile;
  private ObservableCollectionEx<CallHistoryViewModel> _callHistory;
  private readonly IViewPresenter _presenter;
  /// <summary>
  /// Ids last reported by the page's onScroll callback. Duplicate ids are kept once.
  /// </summary>
  private readonly HashSet<string> _visibleIds = [];
  private DxWebElement _dxDataGrid;

  public CallHistoryView(IViewPresenter presenter) : base(new NativeWindowConfiguration
  {
    CenterScreen = true,
    Resizable = true,
    Title = "Call History",
    Icon = new RawImage(Branding.Current.GetByteArray(nameof(CommonResources.CallHistoryWindowIconImage))).ToBufferImage()
  })
  {
    LoadHtml(Shared.ResourceManager.GetString("Views.CallHistoryView.html"));
    _presenter = presenter;
  }

  public override bool IsRoot => false;

  /// <summary>
  /// Keeps the order of CallHistory and is empty when CallHistory is null.
  /// </summary>
  public IEnumerable<CallHistoryViewModel> VisibleItems => CallHistory.ToEnumerableWithNullCheck().Where(w => _visibleIds.Contains(w.Id));

  public event EventHandler VisibleItemsChanged;

  public event EventHandler<AsyncEventArgs> RefreshCallHistory;

  protected override void OnContentLoaded(JavaScriptEventEventArgs e)
  {
    base.OnContentLoaded(e);

    InitializeComponent();

    this.ApplyBranding();

    _presenter.View = this;
  }

  public ObservableCollectionEx<CallHistoryViewModel> CallHistory
  {
    get => _callHistory;

    set
    {
      // The old collection is unsubscribed so that its later changes no longer reload this grid.
      if (_callHistory != null)
      {
        _callHistory.CollectionChanged -= ChOnCollectionChanged;
        _callHistory.ItemPropertyChanged -= ChOnItemPropertyChanged;
      }

      _callHistory = value;

      if (_callHistory != null)
      {
        _callHistory.CollectionChanged += ChOnCollectionChanged;
        _callHistory.ItemPropertyChanged += ChOnItemPropertyChanged;
      }
      
      // Reloads even when the value is null, which leaves the grid with an empty data source.
      ReloadCallHistory();
    }
  }

  [Callback("onScroll")]
  protected void OnScroll(EventData e)
  {
    // Scrolling replaces the visible set with the ids the page reports.
    _visibleIds.Clear();
    // The page payload must contain an "ids" array of strings.
    _visibleIds.UnionWith(e.Payload["ids"].Values<string>());

    VisibleItemsChanged.Raise(this);
  }

  private void ReloadCallHistory()
  {
    // Each row is a flat object for the page grid. A missing thumbnail stays null, and otherwise
    // it is sent as a data URI.
    var d = CallHistory.ToEnumerableWithNullCheck().Select(s => new
    {
      Id = s.Id,
      GroupHeader = s.TranslatedGroupName,
      Name = s.DisplayName,
      DateTimeFormatted = s.TranslatedDateTimeFormatted,
      Thumbnail = s.Thumbnail?.ToDataUri(),
      Group = s.GroupNameForSorting
    });
    // The projection is copied to an array, and Refresh then redraws the grid from it.
    _dxDataGrid.DataSource = d.ToArray();
    _dxDataGrid.Refresh();
  }

  private void ChOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) => ReloadCallHistory();

  /// <summary>
  /// Any property change on any item rebuilds every row, not just the changed one.
  /// </summary>
  private void ChOnItemPropertyChanged(object sender, PropertyChangedEventArgs e) => ReloadCallHistory();

  public IThumbnailImageProfileProvider ThumbnailImageProfileProvider => this;

  public IAddinActionImageProfileProvider AddinActionImageProfileProvider => null;

  public bool IsRecent => false;

  /// <summary>
  /// Created once on first use: a 128 by 128 size scaled for the current DPI.
  /// </summary>
  public ThumbnailImageProfile ThumbnailImageProfile => _thumbnailImageProfile ??= new ThumbnailImageProfile
  {
    ImageSize = new System.Drawing.Size(128, 128).DpiAware().ToUcSize()
  };

  #region Component Initialization Code - Do not modify!

  /// <summary>
  /// The page must contain an element matching "#gridContainer". This runs from OnContentLoaded,
  /// before any reload can use the grid.
  /// </summary>
  public void InitializeComponent()
  {
    _dxDataGrid = this.DxDataGrid("#gridContainer");
  }

  #endregion
}
