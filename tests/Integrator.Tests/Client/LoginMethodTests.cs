using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using IntegratorX;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Exceptions;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.ViewModels;
using Integrator.Tests.Common;
using Integrator.Tests.Devices;
using StubServers.NetSapiens;
using StubServers.Sip;
using StubServers.UcServer;
using StubServers.VeldeDor;
using StubServers.Webex;
using StubServers.Xsi;
using UC.Domain;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Client
{
    /// <summary>
    /// Each phone system chosen at the login: the login presenter over the providers as the program's
    /// pass registers them (WinApp), against the system's stand-in: a wrong password fails, the right
    /// one logs in and the system's device gets ready.
    /// </summary>
    [Collection("CommonStatics")]
    public class LoginMethodTests : IClassFixture<NetSapiensTests.EventServer>, IDisposable
    {
        private readonly List<IDisposable> _servers = new List<IDisposable>();
        private readonly string _prefs = Path.Combine(Path.GetTempPath(), "login-prefs-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly IContainer _providers;
        private UcSession _session;

        public LoginMethodTests(NetSapiensTests.EventServer events)
        {
            var builder = new ContainerBuilder();
            WinApp.RegisterProviders(builder);
            _providers = builder.Build();
            Preferences.Initialize(new JsonFilePreferences(new FileName(_prefs)));
            if (IXRIRIX.Common.Platform.Platform.Current == null)
                IXRIRIX.Common.Platform.Platform.Initialize(IXRIRIX.Common.Windows.Platform.WindowsPlatform.Default);
        }

        public void Dispose()
        {
            _session?.Logout().Wait(10000);
            _providers.Dispose();
            _servers.ForEach(s => s.Dispose());
            File.Delete(_prefs);
        }

        private string Serve(StubServers.IStubServer server)
        {
            _servers.Add(server);
            return "127.0.0.1:" + server.Start(0);
        }

        /// <summary>
        /// Binds a login view to a new presenter of the pass's session, chooses the method, logs in
        /// and gives the failure (null once the session's devices are ready).
        /// </summary>
        private async Task<Exception> Login(string method, string user, string password, string branding)
        {
            BrandingTests.LoadClientBranding(branding);
            // The pass's session, made (with its providers) once the branding is loaded, as in the program.
            _session = _session ?? new UcSession(_providers.Resolve<IEnumerable<IProvider>>());
            var view = new LoginDouble();
            new LoginPresenter(new CommonServices(_session, null, null, new EventBusService()), new ProductCodeDiscovery()).View = view;
            Assert.Contains(method, view.Methods);
            view.SelectedConnectionMethod = method;
            view.Username = user;
            view.Password = password;
            var done = new TaskCompletionSource<Exception>();
            view.Raise(new LoginAsyncEventArgs { Completed = e => done.TrySetResult(e) });
            var failure = await done.Task;
            if (failure == null)
                await Until(() => _session.DeviceHub.Devices.Any() && _session.DeviceHub.Devices.All(d => d.IsReady), "devices ready");
            return failure;
        }

        [Fact]
        public async Task BroadWorksHttp()
        {
            var xsi = new XsiHttpServer(XsiHttpServer.Demo());
            Serve(xsi);
            var branding = $"ProfileServerString={xsi.ActionsUrl}";
            Assert.IsType<AuthoritiveFailureException>(await Login("Http", "alice@xsi.test", "wrong", branding));
            Assert.Null(await Login("Http", "alice@xsi.test", "alice-pass", branding));
        }

        [Fact]
        public async Task BroadWorksCti()
        {
            var cti = new XsiCtiServer(XsiHttpServer.Demo()) { KeepAliveInterval = TimeSpan.FromSeconds(1) };
            Serve(cti);
            var branding = $"ProfileServerString={cti.ServerUrl}";
            Assert.IsType<AuthoritiveFailureException>(await Login("Cti", "alice@xsi.test", "wrong", branding));
            Assert.Null(await Login("Cti", "alice@xsi.test", "alice-pass", branding));
        }

        /// <summary>After a login with another method, SIP logs in to its own server, not to the other's.</summary>
        [Fact]
        public async Task Sip()
        {
            var branding = $"ProfileServerString={Serve(new SipStubServer())}\nGeneralDnsServerString=127.0.0.1";
            Preferences.Default.SetString(LoginPresenter.ConnectionMethodKey, "Http");
            Preferences.Default.SetString(LoginPresenter.ServerKey, "http://127.0.0.1:9/com.broadsoft.xsi-actions", "Http");
            Assert.Equal("SIP registration failed: 403 Forbidden", (await Login("Sip", "201", "wrong", branding)).Message);
            Assert.Null(await Login("Sip", "201", "secret", branding));
        }

        /// <summary>The stand-in of the licence service refuses every licence tier: the user logs in unlicensed.</summary>
        [Fact]
        public async Task UcServer()
        {
            var branding = $"ProfileServerString={Serve(new UcServerStub())}";
            Assert.IsType<AuthoritiveFailureException>(await Login("UcServer", "alice", "wrong", branding));
            Assert.Null(await Login("UcServer", "alice", "alice123", branding));
            Assert.Empty(_session.Licences);
        }

        /// <summary>The sign-in runs in the OAuth form: a refused password there fails the login.</summary>
        [Fact]
        public async Task Webex()
        {
            var url = "http://" + Serve(new WebexServer());
            var branding = $"WebexApiUrlString={url}\nOAuthAuthorizeUrlString={url}/oauth/authorize\nOAuthTokenUrlString={url}/oauth/token\n" +
                         "OAuthRedirectUrlString=http://127.0.0.1:9/signed-in";
            OAuthProvider.Initialize(new FormUser("alice@webex.test", "wrong"));
            Assert.Equal("Failed to perform login", (await Login("Webex", null, null, branding)).Message);
            OAuthProvider.Initialize(new FormUser("alice@webex.test", "alice-pw"));
            Assert.Null(await Login("Webex", null, null, branding));
        }

        /// <summary>The user's lines come with the login, so a call goes out from the user's own line.</summary>
        [Fact]
        public async Task NetSapiens()
        {
            var branding = $"ProfileServerString=http://{Serve(new NetSapiensServer { EventsUrl = NetSapiensTests.EventServer.Url })}";
            Assert.IsType<AuthoritiveFailureException>(await Login("NetSapiens", "1001@stub.ns", "wrong", branding));
            Assert.Null(await Login("NetSapiens", "1001@stub.ns", "secret1", branding));
            // the call is placed from the user's own line (a dialing endpoint of the platform)
            await _session.MergedCallHub.MakeCall((PreparedNumber)"1002", _session.DeviceHub.PreferredDialingEndpointOrDefault);
        }

        /// <summary>VeldeDor's sign-in goes through BoomProvider's OAuth form, which gives the portal credentials.</summary>
        [Fact]
        public async Task VeldeDor()
        {
            var url = "http://" + Serve(new VeldeDorServer());
            var branding = $"ProfileServerString={url}\nVeldeDorSupplementaryClientString={url}\nOAuthAuthorizeUrlString={url}/oauth/authorize\nOAuthTokenUrlString={url}/oauth/token\n" +
                         "OAuthRedirectUrlString=http://127.0.0.1:9/signed-in";
            OAuthProvider.Initialize(new FormUser("31201002", "wrong"));
            Assert.Equal("Failed to perform login", (await Login("VeldeDor", null, null, branding)).Message);
            OAuthProvider.Initialize(new FormUser("31201002", "secret2"));
            Assert.Null(await Login("VeldeDor", null, null, branding));
            Assert.Equal("Bram Smit", _session.UserProfile.Name);
        }

        private class LoginDouble : IView, ILoginFragment
        {
            public string[] Methods;

            public void Raise(LoginAsyncEventArgs e) => PerformLogin?.Invoke(this, e);

            public event EventHandler<LoginAsyncEventArgs> PerformLogin;
            public event EventHandler<FragmentActionEventArgs> Action;
            public string Server { get; set; }
            public bool AutoLogin { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public bool UseProxy { get; set; }
            public bool IgnoreInvalidCertificates { get; set; }
            public string Extension { get; set; }
            public CountryViewModel[] Countries { get; set; }
            public string SelectedCountryTwoLetterCode { get; set; }
            public string ProductCode { get; set; }
            public bool CanChangeProductCode { get; set; }
            public bool CanChangeServer { set { } }
            public EnumViewModel[] ConnectionMethods { set => Methods = value.Select(m => m.StringValue).ToArray(); }
            public string SelectedConnectionMethod { get; set; }
            public EnumViewModel[] DirectoryModes { set { } }
            public string SelectedDirectoryMode { get; set; }
            public bool IsOAuthEnabled { get; set; }
            public LoginAdvancedOptions AdvancedOptions { set { } }
            public bool ShowUser { get; set; }
            public bool ShowExtension { get; set; }
            public bool ShowCountry { get; set; }
            public string ResetPasswordUrl { get; set; }
            public bool IsPartnerMode { get; set; }
            public StateObject State { get; set; }
            public event EventHandler StateChanged;
            public string Title { get; set; }
            public bool IsRoot => true;
            public IEnumerable<IFragment> Fragments => new IFragment[0];
            public event EventHandler<FragmentEventArgs> FragmentAdded;
            public event EventHandler<FragmentEventArgs> FragmentRemoved;
            public event EventHandler Gone;
            public event EventHandler Disposed;
            public event EventHandler VisualStateChanged;
            public void Attached() { }
            public void Detached() { }
            public void SaveVisualState(Dictionary<string, string> dict) { }
            public void LoadVisualState(Dictionary<string, string> dict) { }
        }
    }
}
