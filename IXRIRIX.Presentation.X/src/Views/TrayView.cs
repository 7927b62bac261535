/*
 * Base for views that reuse an existing native web window. It loads an empty page into that window
 * and registers with the presenter once the content has loaded.
 */
using MyWebWindow;
using MyWebWindow.Native;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.X.Views
{
  public abstract class TrayView: BaseView
  {
    private readonly IViewPresenter _presenter;

    public TrayView(INativeWebWindow nativeWebWindow, IViewPresenter presenter)
      : base(nativeWebWindow)
    {
      _presenter = presenter;
      LoadHtml(string.Empty);
    } 
    
    public override bool IsRoot => true;

    protected override void OnContentLoaded(JavaScriptEventEventArgs e)
    {
      base.OnContentLoaded(e);
      _presenter.View = this;
    }
  }
}
