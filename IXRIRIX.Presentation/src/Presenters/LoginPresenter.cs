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
        /// <summary>
        /// The connection methods of the profile providers the program holds: the method (as the view
        /// lists it), its text, the profile provider that logs in with it and the credentials provider
        /// that first turns the typed credentials into the ones the phone system takes (null: the
        /// profile provider itself when it is one). A profile provider not named here is its own method.
        /// </summary>
        public static readonly IReadOnlyList<(string Method, string Text, string Profile, string Credentials)> KnownConnectionMethods = new[]
        {
            (nameof(ConnectionMethod.Http), "BroadWorks (HTTP)", "UcOneProvider", (string)null),
            (nameof(ConnectionMethod.Cti), "BroadWorks (CTI)", "CtiXsiProvider", null),
            ("Sip", "SIP", "SipProvider", null),
            ("UcServer", "UcServer", "UcServerProvider", null),
            ("Webex", "Webex", "WebexProvider", null),
            ("NetSapiens", "NetSapiens", "NetSapiensProvider", null),
            ("VeldeDor", "VeldeDor", "VeldeDorProvider", "BoomProvider"),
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
        private string _shownMethod;
        private string _shownServer;

        public LoginPresenter(CommonServices services, ProductCodeDiscovery discovery) : base(services)
        {
            _discovery = discovery;
        }

        private static IPreferences Prefs => Preferences.Default;

        private static string BrandingString(string key, string defaultValue = null) =>
            Branding.Current?.TryGetStringOrDefault(key, null).NullIfEmpty() ?? defaultValue;

        private static string[] BrandingList(string key) =>
            BrandingString(key)?.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();

        private static (string Method, string Text, string Profile, string Credentials) MethodOfProvider(string providerId)
        {
            var known = KnownConnectionMethods.FirstOrDefault(m => m.Profile == providerId);
            return known.Method != null ? known : (providerId, providerId, providerId, null);
        }

        /// <summary>
        /// The connection methods of the registered profile providers that the branding names
        /// (ProviderProfileStringArray; all of them when it names none), in the order of
        /// LoginConnectionMethodStringArray when it names them, else in the order above.
        /// </summary>
        public IEnumerable<string> AvailableConnectionMethods()
        {
            var profiles = BrandingList("ProviderProfileStringArray");
            var registered = Services.Session.Providers.OfType<IProfileProvider>().Select(p => p.Id)
                .Where(id => profiles == null || profiles.Contains(id, StringComparer.OrdinalIgnoreCase)).ToArray();
            var methods = KnownConnectionMethods.Where(k => registered.Contains(k.Profile)).Select(k => k.Method)
                .Concat(registered.Where(id => KnownConnectionMethods.All(k => k.Profile != id))).ToArray();
            var order = BrandingList("LoginConnectionMethodStringArray");
            return order == null ? methods : order.Select(o => methods.FirstOrDefault(m => string.Equals(m, o, StringComparison.OrdinalIgnoreCase))).Where(m => m != null).ToArray();
        }

        /// <summary>The registered connection method of that name; its Method is null when there is none.</summary>
        private (string Method, string Text, string Profile, string Credentials) Method(string method) =>
            Services.Session.Providers.OfType<IProfileProvider>().Select(p => MethodOfProvider(p.Id))
                .FirstOrDefault(m => string.Equals(m.Method, method, StringComparison.OrdinalIgnoreCase));

        /// <summary>The server the last login with this method used, else the branding's.</summary>
        private static string ServerOf(string method) => Prefs.GetString(ServerKey, method) ?? BrandingString("ProfileServerString");

        protected override void BindView(IView view)
        {
            if (!(view is ILoginFragment f))
                return;

            var methods = AvailableConnectionMethods().ToArray();
            f.ConnectionMethods = methods.Select(m => new EnumViewModel(m, Method(m).Text)).ToArray();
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
            _shownMethod = f.SelectedConnectionMethod;
            f.Server = _shownServer = _shownMethod == null ? BrandingString("ProfileServerString") : ServerOf(_shownMethod);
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
            // The server shown belongs to the method shown first: another method chosen since logs
            // in to its own server.
            var server = f.Server;
            if (server == _shownServer && !string.Equals(method, _shownMethod, StringComparison.OrdinalIgnoreCase))
                server = ServerOf(method);
            var creds = new LoginCredentials
            {
                Server = server,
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

            var chosen = Method(method);
            if (chosen.Method == null)
                throw new UserFriendlyException("Choose how to connect.");
            if (UcEnvironment.CanChangeProductCode && !productCode.IsNullOrEmpty() && productCode != _discovery.ProductCode)
                await _discovery.Discover(productCode).ConfigureAwait(false);

            // The branding's credentials provider (ProviderCredentialsString) before the method's own.
            await Services.Session.Login(creds, chosen.Profile, BrandingString("ProviderCredentialsString") ?? chosen.Credentials, e.IsAuto).ConfigureAwait(false);

            Prefs.SetString(ConnectionMethodKey, method);
            Prefs.SetString(ServerKey, creds.Server, method);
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
