using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.ViewModels;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The login view: fills it from the last login (preferences), the branding and the command line
    /// (--user: partner mode), and logs the session in through the provider of the chosen connection
    /// method. The choices remembered are saved after a successful login; the password only for
    /// auto login.
    /// </summary>
    public class LoginPresenter : CommonPresenter
    {
        /// <summary>Connection method (as the view lists it) → id of the provider that logs in with it.</summary>
        public static readonly IReadOnlyDictionary<string, string> ProvidersByConnectionMethod = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { nameof(ConnectionMethod.Http), "UcOneProvider" },
            { nameof(ConnectionMethod.Cti), "CtiXsiProvider" },
            { "Sip", "SipProvider" },
        };

        private static readonly Dictionary<string, string> Descriptions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { nameof(ConnectionMethod.Http), "BroadWorks (HTTP)" },
            { nameof(ConnectionMethod.Cti), "BroadWorks (CTI)" },
            { "Sip", "SIP" },
        };

        public const string UsernameKey = "Login.Username";
        public const string PasswordKey = "Login.Password";
        public const string ServerKey = "Login.Server";
        public const string ConnectionMethodKey = "Login.ConnectionMethod";
        public const string DirectoryModeKey = "Login.DirectoryMode";
        public const string AutoLoginKey = "Login.AutoLogin";
        public const string UseProxyKey = "Login.UseProxy";
        public const string IgnoreInvalidCertificatesKey = "Login.IgnoreInvalidCertificates";

        private readonly ProductCodeDiscovery _discovery;

        public LoginPresenter(CommonServices services, ProductCodeDiscovery discovery) : base(services)
        {
            _discovery = discovery;
        }

        private static IPreferences Prefs => Preferences.Default;

        private static string BrandingString(string key, string defaultValue = null) =>
            Branding.Current?.TryGetStringOrDefault(key, null).NullIfEmpty() ?? defaultValue;

        /// <summary>The connection methods whose provider the program has, in the branding's order (LoginConnectionMethodStringArray) when it names them.</summary>
        public IEnumerable<string> AvailableConnectionMethods()
        {
            var registered = new HashSet<string>(Services.Session.Providers.OfType<IProfileProvider>().Select(p => p.Id));
            var methods = BrandingString("LoginConnectionMethodStringArray")?.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim())
                          ?? ProvidersByConnectionMethod.Keys;
            return methods.Where(m => ProvidersByConnectionMethod.TryGetValue(m, out var id) && registered.Contains(id)).ToArray();
        }

        protected override void BindView(IView view)
        {
            if (!(view is ILoginFragment f))
                return;

            var methods = AvailableConnectionMethods().ToArray();
            f.ConnectionMethods = methods.Select(m => new EnumViewModel(m, Descriptions[m])).ToArray();
            var method = Prefs.GetString(ConnectionMethodKey);
            f.SelectedConnectionMethod = methods.FirstOrDefault(m => string.Equals(m, method, StringComparison.OrdinalIgnoreCase)) ?? methods.FirstOrDefault();
            f.DirectoryModes = Enum.GetValues(typeof(DirectoryMode)).Cast<DirectoryMode>().Select(m => new EnumViewModel(m, m.ToString())).ToArray();
            f.SelectedDirectoryMode = Prefs.GetString(DirectoryModeKey) ?? nameof(DirectoryMode.Enterprise);
            f.AdvancedOptions = AdvancedOptions();
            f.ShowUser = true;
            f.ShowExtension = BrandingString("LoginWindowShowExtensionBoolean").To(false);
            f.ShowCountry = BrandingString("LoginWindowShowCountryBoolean").To(false);
            f.ResetPasswordUrl = BrandingString("LoginWindowResetPasswordUrlString");
            f.CanChangeServer = true;
            f.ProductCode = _discovery.ProductCode;
            f.CanChangeProductCode = UcEnvironment.CanChangeProductCode;
            f.Server = Prefs.GetString(ServerKey) ?? BrandingString("ProfileServerString");
            f.UseProxy = Prefs.GetString(UseProxyKey).To(false);
            f.IgnoreInvalidCertificates = Prefs.GetString(IgnoreInvalidCertificatesKey).To(false);

            f.IsPartnerMode = !UcEnvironment.PartnerUser.IsNullOrEmpty();
            f.Username = f.IsPartnerMode ? UcEnvironment.PartnerUser : Prefs.GetString(UsernameKey);
            var autoLogin = Prefs.GetString(AutoLoginKey).To(false);
            if (autoLogin)
                f.Password = Prefs.GetEncryptedString(PasswordKey);
            f.AutoLogin = autoLogin;

            f.PerformLogin += (s, e) => RunAsync(e, () => Login(f, e));
        }

        private static LoginAdvancedOptions AdvancedOptions()
        {
            var names = BrandingString("LoginAdvancedOptionsStringArray");
            if (names == null)
                return LoginAdvancedOptions.ConnectionMethod | LoginAdvancedOptions.DirectoryMode;
            return names.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => Enum.TryParse<LoginAdvancedOptions>(n.Trim(), true, out var o) ? o : LoginAdvancedOptions.None)
                .Aggregate(LoginAdvancedOptions.None, (a, o) => a | o);
        }

        private async Task Login(ILoginFragment f, LoginAsyncEventArgs e)
        {
            // The view's fields are read on the UI thread, before the work leaves it.
            var method = f.SelectedConnectionMethod;
            var creds = new LoginCredentials
            {
                Server = f.Server,
                Username = f.Username,
                Password = f.Password,
                Extension = f.Extension,
                PartnerId = BrandingString("PartnerIdString"),
            };
            var productCode = f.ProductCode;
            var autoLogin = f.AutoLogin;
            var useProxy = f.UseProxy;
            var ignoreSsl = f.IgnoreInvalidCertificates;
            var directoryMode = f.SelectedDirectoryMode;

            if (method.IsNullOrEmpty() || !ProvidersByConnectionMethod.TryGetValue(method, out var providerId))
                throw new UserFriendlyException("Choose how to connect.");
            if (UcEnvironment.CanChangeProductCode && !productCode.IsNullOrEmpty() && productCode != _discovery.ProductCode)
                await _discovery.Discover(productCode).ConfigureAwait(false);

            await Services.Session.Login(creds, providerId, auto: e.IsAuto).ConfigureAwait(false);

            Prefs.SetString(ConnectionMethodKey, method);
            Prefs.SetString(ServerKey, creds.Server);
            Prefs.SetString(DirectoryModeKey, directoryMode);
            Prefs.SetString(UseProxyKey, useProxy.ToString());
            Prefs.SetString(IgnoreInvalidCertificatesKey, ignoreSsl.ToString());
            Prefs.SetString(AutoLoginKey, autoLogin.ToString());
            if (!f.IsPartnerMode)
                Prefs.SetString(UsernameKey, creds.Username);
            Prefs.SetEncryptedString(PasswordKey, autoLogin ? creds.Password : null);
        }
    }
}
