/*
 * Runs the login form as a frameless, fixed-width window whose inputs live in an HTML page. Most
 * properties read or write page fields by name through the base class calls. After content loads,
 * the window applies branding and registers with the presenter, then either starts an automatic
 * login or shows itself. The login itself is handed off through PerformLogin. Its Completed
 * callback either navigates to the main view, or reports the error and then quits or shows the
 * form again.
 */
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using System;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.X.Extensions;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.X.Extensions;
using IXRIRIX.Presentation.ViewModels;

namespace IXRIRIX.Presentation.X.Views.New
{
  [ViewBehaviour(ViewCreationMethod.EveryTime, ShowOnNavigate = false)]
  public class LoginWindow : BaseNewWindow, ILoginFragment
  {
    readonly IViewPresenter _presenter;
    private EnumViewModel[] _connectionMethods;
    private EnumViewModel[] _modes;

    /// <summary>
    /// Logical width in pixels; the height is taken from the page on each resize.
    /// </summary>
    private const int Width = 500;

    public LoginWindow(IViewPresenter presenter)
       : base(new NativeWindowConfiguration()
       {
         CenterScreen = true,
         Frameless = true,
         Maximizable = false,
         Minimizable = false,
         Resizable = false,
         Title = "Login",
         Size = new System.Drawing.Size(Width, 1).DpiAware(),
         Icon = RawImage.FromBranding(BrandingExtensions.LoginWindowIconImageName).ToBufferImage()
       })
    {
      LoadHtmlFromResource("LoginWindow.LoginWindow.html");
      _presenter = presenter;
    }

    public override bool IsRoot => true;

    protected override void OnFormResize(EventData e)
    {
      // Width stays fixed while height follows the height the page reports. For example, a payload
      // height of 400 gives 500x400 before DpiAware scaling.
      NativeWebWindow.ClientSize = new System.Drawing.Size(Width, e.Payload.Value<int>("height")).DpiAware();
    }

    [BrandableMethod]
    private void OnBranding(
      [Brandable(BrandingExtensions.LoginWindowLogoImageName)] RawImage logo, 
      [Brandable(BrandingExtensions.LoginWindowHeaderBackColorName)] UcColor bgColor, 
      [Brandable(BrandingExtensions.LoginWindowHeaderBottomColorName)] UcColor borderColor
    ) => SendFromCSharp("load_branding", new 
    { 
      logo = logo == null ? null : logo?.ToDataUri(), 
      bgColor = bgColor.ToHex(), 
      borderColor = borderColor.ToHex() 
    });

    protected override void OnContentLoaded(JavaScriptEventEventArgs e)
    {
      base.OnContentLoaded(e);
      this.ApplyBranding();
      // The window has no frame, so it can be dragged by any element that is not an input.
      SetDraggable(":not(input)");
      // The presenter receives the view before AutoLogin and IsPartnerMode are read, so values set
      // during that hand-off decide between an automatic login and showing the form.
      _presenter.View = this;
      if (AutoLogin || IsPartnerMode)
        RaisePerformLogin(true);
      else
        Show();
    }

    [Callback("cancel")]
    protected void OnCancelClicked()
    {
      Action.Raise(this, FragmentActionEventArgs.Quit());
    }

    [Callback("login")]
    protected void OnLoginClicked() => RaisePerformLogin(false);

    private Task ShowException(System.Exception e)
    {
      string title = "Login";
      // An AuthoritiveFailureException shows a translated message with its Failure filled in; any
      // other exception goes to the platform's exception display.
      if (e is AuthoritiveFailureException afe)
        return Common.Platform.Platform.Current.ShowError((TranslatedString)title, new TranslatedString("Could not login: <1>", afe.Failure));
      return Common.Platform.Platform.Current.ShowException(e, title);
    }

    private void RaisePerformLogin(bool isAuto)
    {
      PerformLogin.Raise(
        this,
        new LoginAsyncEventArgs
        {
          Starting = () =>
          {
            // The crash flag stays set from the start of an attempt until Completed drops it,
            // whether the attempt fails or succeeds.
            UcEnvironment.SetCrashFlag();
            return Task.FromResult(true);
          },
          IsAuto = isAuto,
          Completed = async exception =>
          {
            UcEnvironment.DropCrashFlag();
            if (exception == null)
              Action.Raise(
                this,
                FragmentActionEventArgs.Navigate("ViewRole.Main"));
            else
            {
              await ShowException(exception);
              // Partner mode logs in automatically on load and never calls Show there, so after a
              // failure it raises Quit instead of showing the form.
              if (IsPartnerMode)
                Action.Raise(
                  this,
                  FragmentActionEventArgs.Quit());
              else
                Show();
            }
          }
        });
    }

    public string Server { get; set; }
    public string ProductCode { get => GetFieldValueAs<string>("access_code"); set => SetFieldValue("access_code", value); }
    /// <summary>
    /// The base conversion also reads an integer reply, so "1" gives true and "0" gives false.
    /// </summary>
    public bool AutoLogin { get => GetFieldValueAs<bool>("auto_login"); set => SetFieldValue("auto_login", value); }
    public string Username { get => GetFieldValueAs<string>("user"); set => SetFieldValue("user", value); }
    public string Password { get => GetFieldValueAs<string>("password"); set => SetFieldValue("password", value); }
    public bool UseProxy { get => GetFieldValueAs<bool>("use_proxy"); set => SetFieldValue("use_proxy", value); }
    public bool IgnoreInvalidCertificates { get => GetFieldValueAs<bool>("ignore_ssl"); set => SetFieldValue("ignore_ssl", value); }
    /// <summary>
    /// Like Server, these values are kept in this object only and are not sent to the page.
    /// </summary>
    public string Extension { get; set; }
    public CountryViewModel[] Countries { get; set; }
    public string SelectedCountryTwoLetterCode { get; set; }

    public bool CanChangeProductCode { get; set; }
    /// <summary>
    /// False hides the server pane; true leaves the pane as it is, so it never unhides a pane that
    /// is already hidden.
    /// </summary>
    public bool CanChangeServer { set { if (!value) this.GetElement("#serverPane").AddClass("hidden"); } }
    public EnumViewModel[] ConnectionMethods
    {
      // Each method goes to the page's methods field as a key taken from StringValue and a text
      // taken from TranslatedDescription.
      set => SetFieldValue("methods", value.ToEnumerableWithNullCheck().Select(s => new { key = s.StringValue, text = s.TranslatedDescription }).ToArray());
    }

    public EnumViewModel[] DirectoryModes
    {
      set => _modes = value;
    }

    public bool IsOAuthEnabled { get; set; }

    public LoginAdvancedOptions AdvancedOptions
    {
      set
      {
        // Each missing flag hides its pane; a flag that is present leaves its pane as it was.
        if (!value.HasFlag(LoginAdvancedOptions.CanSelectConnectionMethod))
          this.GetElement("#methodPane").AddClass("hidden");
        if (!value.HasFlag(LoginAdvancedOptions.CanSelectMode))
          this.GetElement("#modePane").AddClass("hidden");
      }
    }

    public bool ShowUser { get; set; }
    public bool ShowExtension { get; set; }
    public bool ShowCountry { get; set; }
    public string ResetPasswordUrl { get; set; }
    public bool IsPartnerMode { get; set; }

    public string SelectedConnectionMethod
    {
      get => GetFieldValueAs<string>("method");
      set => SetFieldValue("method", value);
    }

    public string SelectedDirectoryMode { get; set; }

    public event EventHandler<LoginAsyncEventArgs> PerformLogin;
    public event EventHandler<FragmentActionEventArgs> Action;
  }
}
