/*
 * Runs the login window: a frameless form whose properties read and write web widgets on the page
 * directly. After the content loads, it translates and brands the page, binds the widget fields,
 * and hands itself to the presenter. It then either logs in automatically or shows itself. A login
 * raises PerformLogin with callbacks that set a crash flag at the start and drop it on completion.
 * On success the callbacks navigate to the main view role; on failure they show the error and then
 * quit or show the form again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using MyWebWindow;
using MyWebWindow.Native;
using MyWebWindow.Extensions;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics.Primitives;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.X.Extensions;
using IXRIRIX.Common.X.Misc;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.X.Extensions;

namespace IXRIRIX.Presentation.X.Views
{
    /// <summary>
    /// The window is not shown on navigation; OnContentLoaded or a failed login decides when to
    /// call Show.
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.CreateInstance, ShowOnNavigate = false)]
    public class LoginView : BaseView, ILoginFragment
    {
        private readonly IViewPresenter _presenter;

        private EnumViewModel[] _connectionMethods;
        private EnumViewModel[] _modes;

        /// <summary>
        /// These widget handles stay null until InitializeComponent runs, so the widget-backed
        /// properties below work only after the content has loaded.
        /// </summary>
        private WebElement _advancedPane;
        private DxWebElement _loginTextBox;
        private DxWebElement _passwordTextBox;
        private DxWebElement _accessCodeTextBox;
        private DxWebElement _connectionMethodsSelectBox;
        private DxWebElement _modesSelectBox;
        private DxWebElement _useProxyCheckBox;
        private DxWebElement _ignoreSslCheckBox;
        private WebElement _welcomeText;
        private DxWebElement _autoLoginCheckBox;
        private DxWebElement _serverTextBox;

        public LoginView(IViewPresenter presenter) : base(
            new NativeWindowConfiguration
            {
                CenterScreen = true,
                Frameless = true,
                Maximizable = false,
                Minimizable = false,
                Resizable = false,
                Title = "Login",
                Icon = Common.Graphics.RawImage.FromBranding("LoginWindowIconImage").ToBufferImage(),
            })
        {
            LoadHtml(Shared.ResourceManager.GetString("Views.LoginView.html"));
            this._presenter = presenter;
        }

        public override bool IsRoot => true;

        protected override void OnContentLoaded(JavaScriptEventEventArgs e)
        {
            base.OnContentLoaded(e);

            // The only key resolved here is "productname", matched case-insensitively, which maps
            // to the application name. Returning null for any other key leaves it to the default
            // translation.
            this.Translate(s =>
            {
                switch (s.ToLower())
                {
                    case "productname":
                        return UcEnvironment.AppName;
                }

                return null;
            });

            this.ApplyBranding();
            // Fields are bound before the presenter gets the view, because the property accessors
            // the presenter may use dereference them.
            this.InitializeComponent();

            this._presenter.View = this;

            // The advanced pane starts collapsed, and the window is sized to the collapsed form.
            this._advancedPane.AddClass("hidden");

            this.SizeToContent();

            this.SetDraggable("div", true);

            // AutoLogin reads the checkbox, so this check sees whatever value was set after the
            // presenter received the view. On the automatic path the window stays hidden unless
            // the login fails outside partner mode.
            if (this.AutoLogin || this.IsPartnerMode)
            {
                this.RaisePerformLogin(true);
            }
            else
            {
                this.Show();
            }
        }

        #region UI actions

        [Callback(null)]
        protected void OnAdvancedClicked()
        {
            // Toggles the pane's visibility by its "hidden" class, then refits the window to the
            // new content height.
            if (this._advancedPane.Classes.Contains("hidden"))
            {
                this._advancedPane.RemoveClass("hidden");
            }
            else
            {
                this._advancedPane.AddClass("hidden");
            }

            this.SizeToContent();
        }

        [Callback(null)]
        protected void OnResetClicked()
        {
        }

        [Callback(null)]
        protected void OnCancelClicked()
        {
            this.Action.Raise(this, FragmentActionEventArgs.Quit());
        }

        [Callback(null)]
        protected void OnLoginClicked()
        {
            this.RaisePerformLogin(false);
        }
        #endregion

        /// <summary>
        /// An AuthoritiveFailureException shows a plain error with its Failure text filled into the
        /// "Could not login: &lt;1&gt;" template. Any other exception goes through the platform's
        /// general exception display.
        /// </summary>
        private Task ShowException(Exception e)
        {
            var caption = "Login";

            if (e is AuthoritiveFailureException afe)
            {
                return Common.Platform.Platform.Current.ShowError((string)(TranslatedString)caption, (string)new TranslatedString("Could not login: <1>", afe.Failure));
            }

            return Common.Platform.Platform.Current.ShowException(e, caption);
        }

        private void RaisePerformLogin(bool isAuto)
        {
            // Starting sets the crash flag and always reports true; Completed drops the flag for
            // both success and failure.
            this.PerformLogin.Raise(this, new LoginAsyncEventArgs
            {
                Starting = () => { UcEnvironment.SetCrashFlag(); return Task.FromResult(true); },
                IsAuto = isAuto,
                Completed = async exception =>
                {
                    UcEnvironment.DropCrashFlag();

                    if (exception == null)
                    {
                        this.Action.Raise(this, FragmentActionEventArgs.Navigate("ViewRole.Main"));
                    }
                    else
                    {
                        // The quit-or-show decision waits for the error display task to complete
                        // first.
                        await this.ShowException(exception);

                        if (this.IsPartnerMode)
                        {
                            this.Action.Raise(this, FragmentActionEventArgs.Quit());
                        }
                        else
                        {
                            // Outside partner mode the form is shown again so the user can retry,
                            // including after an automatic login that failed.
                            this.Show();
                        }
                    }
                }
            });
        }

        #region ILoginFragment
        public event EventHandler<LoginAsyncEventArgs> PerformLogin;

        public string Server
        {
            get
            {
                return this._serverTextBox.GetValue<string>();
            }

            set
            {
                this._serverTextBox.SetValue(value);
            }
        }

        public bool AutoLogin
        {
            get
            {
                return this._autoLoginCheckBox.GetValue<bool>();
            }

            set
            {
                this._autoLoginCheckBox.SetValue(value);
            }
        }

        public string Username
        {
            get
            {
                return this._loginTextBox.GetValue<string>();
            }

            set
            {
                this._loginTextBox.SetValue(value);
            }
        }

        public string Password
        {
            get
            {
                return this._passwordTextBox.GetValue<string>();
            }

            set
            {
                this._passwordTextBox.SetValue(value);
            }
        }

        /// <summary>
        /// Plain stored value, not tied to any widget; the selected method shown in the UI is read
        /// through SelectedConnectionMethod.
        /// </summary>
        public ConnectionMethod ConnectionMethod { get; set; }
        public DirectoryMode DirectoryMode { get; set; }

        public bool UseProxy
        {
            get
            {
                return this._useProxyCheckBox.GetValue<bool>();
            }

            set
            {
                this._useProxyCheckBox.SetValue(value);
            }
        }

        public bool IgnoreInvalidCertificates
        {
            get
            {
                return this._ignoreSslCheckBox.GetValue<bool>();
            }

            set
            {
                this._ignoreSslCheckBox.SetValue(value);
            }
        }

        public string Extension { get; set; }
        public CountryViewModel[] Countries { get; set; }
        public string SelectedCountryTwoLetterCode { get; set; }

        public string ProductCode
        {
            get
            {
                return this._accessCodeTextBox.GetValue<string>();
            }

            set
            {
                this._accessCodeTextBox.SetValue(value);
            }
        }

        public bool CanChangeProductCode { get; set; }

        /// <summary>
        /// Write-only; false hides the server pane, and true never shows it again.
        /// </summary>
        public bool CanChangeServer
        {
            set
            {
                if (!value)
                {
                    this.GetElement("#serverPane").AddClass("hidden");
                }
            }
        }

        public EnumViewModel[] ConnectionMethods
        {
            set
            {
                // The raw array is kept, and the select box receives text/value pairs built from
                // each item's translated description and value.
                this._connectionMethods = value;
                this._connectionMethodsSelectBox.DataSource = value.ToEnumerableWithNullCheck().Select(
                        s => new
                        {
                            text = s.TranslatedDescription,
                            value = s.Value
                        });
            }
        }

        public string SelectedConnectionMethod
        {
            get
            {
                return this._connectionMethodsSelectBox.GetValue<string>();
            }

            set
            {
                this._connectionMethodsSelectBox.SetValue(value);
            }
        }

        public EnumViewModel[] DirectoryModes
        {
            set
            {
                this._modes = value;
                this._modesSelectBox.DataSource = value.ToEnumerableWithNullCheck().Select(
                        s => new
                        {
                            text = s.TranslatedDescription,
                            value = s.Value
                        });
            }
        }

        public string SelectedDirectoryMode
        {
            get
            {
                return this._modesSelectBox.GetValue<string>();
            }

            set
            {
                this._modesSelectBox.SetValue(value);
            }
        }

        public bool IsOAuthEnabled { get; set; }

        /// <summary>
        /// Hides the method and mode panes whose flags are absent; a later value with those flags
        /// does not show them again.
        /// </summary>
        public LoginAdvancedOptions AdvancedOptions
        {
            set
            {
                if (!value.HasFlag(LoginAdvancedOptions.ConnectionMethod))
                {
                    this.GetElement("#methodPane").AddClass("hidden");
                }

                if (!value.HasFlag(LoginAdvancedOptions.DirectoryMode))
                {
                    this.GetElement("#modePane").AddClass("hidden");
                }
            }
        }

        public bool ShowUser { get; set; }
        public bool ShowExtension { get; set; }
        public bool ShowCountry { get; set; }
        public string ResetPasswordUrl { get; set; }
        public bool IsPartnerMode { get; set; }
        #endregion

        public event EventHandler<FragmentActionEventArgs> Action;

        /// <summary>
        /// Binds each field to its page element by CSS selector; the welcome text's own content is
        /// used as a template, with the application name as its argument.
        /// </summary>
        public void InitializeComponent()
        {
            this._advancedPane = this.GetElement("#advancedPane");

            this._loginTextBox = this.DxTextBox("#login");
            this._serverTextBox = this.DxTextBox("#server");
            this._passwordTextBox = this.DxTextBox("#password");
            this._accessCodeTextBox = this.DxTextBox("#accessCode");

            this._connectionMethodsSelectBox = this.DxSelectBox("#methodSelectBox");
            this._modesSelectBox = this.DxSelectBox("#modeSelectBox");

            this._useProxyCheckBox = this.DxCheckBox("#useProxyCheckBox");
            this._ignoreSslCheckBox = this.DxCheckBox("#ignoreSslCheckBox");

            this._autoLoginCheckBox = this.DxCheckBox("#autoLoginCheckBox");

            this._welcomeText = this.GetElement("#welcomeText");
            this._welcomeText.Text = new TranslatedString(this._welcomeText.Text, UcEnvironment.AppName);
        }

        /// <summary>
        /// Receives the branded logo and header colour, sets the logo source as a data URI and the
        /// header background as hex, then waits on the logo image having loaded.
        /// </summary>
        [BrandableMethod]
        protected void OnBranding([Brandable("LoginWindowLogoImage")]Common.Graphics.RawImage logoImage, [Brandable("LoginWindowHeaderBackColor")]UcColor logoBackColor)
        {
            var elm = this.GetElement("#logoImg");
            elm.SetAttr("src", logoImage.ToDataUri());

            var headderWrapperElm = this.GetElement("#headerPane");

            headderWrapperElm.BackgroundColor = logoBackColor.ToHex();

            this.WaitForImageLoaded("#logoImg");
        }
    }
}
