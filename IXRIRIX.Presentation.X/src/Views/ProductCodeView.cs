/*
 * Asks for a product code in a small window and runs discovery with it. Once content loads, the
 * window sizes itself and registers with the presenter. If the field already holds a code,
 * discovery starts at once without showing the window; otherwise the user types one and presses
 * OK. A failed discovery shows the error and the window again. A successful one moves on to the
 * splash view on the first run, or to login after a restart.
 */
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using System;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.X;
using IXRIRIX.Common.X.Extensions;
using IXRIRIX.Common.X.Misc;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.X.Extensions;
using static IXRIRIX.Presentation.X.Shared;


namespace IXRIRIX.Presentation.X.Views
{
  [ViewBehaviour(ViewCreationMethod.EveryTime, ShowOnNavigate = false)]
  public class ProductCodeView : BaseView, IDiscoveryFragment
  {
    private readonly IViewPresenter _presenter;

    private DxWebElement _productCodeInput;

    public ProductCodeView(IViewPresenter presenter)
      : base(new NativeWindowConfiguration
      {
        CenterScreen = true,
        ControlBox = false,
        Maximizable = false,
        Minimizable = false,
        Frameless = false,
        ShowInTaskbar = true,
        Title = "Product code",
        MinSize = new System.Drawing.Size(0, 0).DpiAware()
      })
    {
      _presenter = presenter;
      LoadHtml(ResourceManager.GetString("Views.ProductCodeView.html"));
    }

    public override bool IsRoot => true;

    protected override void OnContentLoaded(JavaScriptEventEventArgs e)
    {
      base.OnContentLoaded(e);
      InitializeComponent();
      this.ApplyBranding();
      SizeToContent();
      _presenter.View = this;
      // Checked after the presenter gets the view, so a code set at that point skips the form.
      if (ProductCode.IsNullOrEmpty())
      {
        Show();
      }
      else
      {
        RaisePerformDiscovery();
      }
    }

    public string ProductCode
    {
      // Reads and writes the text box directly, so the value is whatever is currently typed.
      get => _productCodeInput.GetValue<string>();
      set => _productCodeInput.SetValue(value);
    }

    private void RaisePerformDiscovery()
    {
      PerformDiscovery.Raise(
            this,
            new AsyncEventArgs
            {
              Completed = exception =>
              {
                if (exception != null)
                {
                  Common.Platform.Platform.Current.ShowException(exception, "Error");
                  Show();
                }
                else
                {
                  // Restart number 0 goes to the splash view with IsFromProductCodeScreen set,
                  // which makes the splash skip its own discovery; any other number goes straight
                  // to login.
                  if (UcEnvironment.RestartNumber == 0)
                    Action.Raise(
                      this,
                      FragmentActionEventArgs.Navigate("ViewRole.Splash",
                          StateObject.New().Add("IsFromProductCodeScreen", true)));
                  else
                    Action.Raise(
                      this,
                      FragmentActionEventArgs.Navigate("ViewRole.Login"));
                }
              }
            });
    }

    [Callback("onOkClicked")]
    protected void OnButtonClicked()
    {
      RaisePerformDiscovery();
    }

    public event EventHandler<AsyncEventArgs> PerformDiscovery;
    public event EventHandler<FragmentActionEventArgs> Action;

    /// <summary>
    /// Initialize the component
    /// </summary>
    public void InitializeComponent()
    {
      _productCodeInput = this.DxTextBox("#productCodeInput");
    }
  }
}
