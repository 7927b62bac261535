/*
 * Shows the branded splash image while discovery runs, and moves to login only after both a timer
 * and discovery have finished. Two flags record these two events, and Proceed checks both each
 * time either one fires. When the view comes from the product code screen, discovery counts as
 * already done and ShortInterval is used. Otherwise discovery is raised here alongside
 * LongInterval.
 */
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using System;
using System.Threading;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.X.Extensions;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.X.Extensions;
using static IXRIRIX.Presentation.X.Shared;


namespace IXRIRIX.Presentation.X.Views
{
  public class SplashView : BaseView, IDiscoveryFragment, IDisposable
  {
    private readonly IViewPresenter _presenter;
    [Brandable(BrandingExtensions.SplashIntervalMillisecondsIntegerName)]
    private int LongInterval { get; set; }
    [Brandable(BrandingExtensions.SplashMinIntervalMillisecondsIntegerName)]
    private int ShortInterval { get; set; }
    private bool _timerElapsed;
    private bool _discoveryFinished;
    private Timer _timer;

    public SplashView(IViewPresenter presenter)
      : base(new NativeWindowConfiguration
      {
        Frameless = true,
        CenterScreen = true,
        Resizable = false,
        Title = string.Empty,
        ShowInTaskbar = false,
        Size = new System.Drawing.Size(1, 1),
        MinSize = new System.Drawing.Size(1, 1)
      })
    {
      _presenter = presenter;
      LoadHtml(ResourceManager.GetString("Views.SplashView.html"));
    }

    public override bool IsRoot => true;

    [BrandableMethod]
    protected void OnSplashImage([Brandable(BrandingExtensions.SplashImageName)] RawImage splashImage)
    {
      this.GetElement("#splashImg").SetAttr("src", splashImage.ToDataUri());      
      this.WaitForImageLoaded("#splashImg");
    }

    protected override void OnContentLoaded(MyWebWindow.JavaScriptEventEventArgs e)
    {
      Logger.Trace();
      base.OnContentLoaded(e);
      this.ApplyBranding();
      // Runs after branding so the window fits the splash image instead of its 1x1 starting size.
      SizeToContent();
      _presenter.View = this;
    }

    public override void Attached()
    {
      base.Attached();
      var isFromProductCodeScreen = (State?.Items).GetValueOrDefault("IsFromProductCodeScreen", false).Cast<bool>();
      if (isFromProductCodeScreen)
      {
        _discoveryFinished = true;
        RunTimer(false);
      }
      else
      {
        RunTimer(true);
        PerformDiscovery.Raise(
          this,
            new AsyncEventArgs
            {
              Completed = exception =>
              {
                // The exception is not inspected, so a failed discovery still leads on to login
                // once the timer has also fired.
                _discoveryFinished = true;
                Proceed();
              }
            });
      }
    }

    private void RunTimer(bool isLong)
    {
      // One-shot timer: the due time is in milliseconds and the period is Infinite, so the
      // callback runs once and then switches to the UI thread.
      _timer = new Timer(
        state =>
        {
          ExecuteOnUiThread(() =>
          {
            _timerElapsed = true;
            Proceed();
          });
        },
        null, isLong ? LongInterval : ShortInterval, Timeout.Infinite);
    }

    private void Proceed()
    {
      // Both paths call this method, and whichever finishes second raises navigation. For example,
      // a timer at 2000 ms and discovery at 3500 ms navigates at 3500 ms.
      if (_timerElapsed && _discoveryFinished)
        Action.Raise(
          this,
          FragmentActionEventArgs.Navigate("ViewRole.Login"));
    }

    public string ProductCode { get; set; }

    public event EventHandler<AsyncEventArgs> PerformDiscovery;

    public void Dispose()
    {
      // Stops a pending timer so its callback is not scheduled again.
      _timer?.Dispose();
    }

    public event EventHandler<FragmentActionEventArgs> Action;
  }
}
