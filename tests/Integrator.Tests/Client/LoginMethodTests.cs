using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.X.Views.New;
using IXRIRIX.Presentation.X.Windows.Views;
using Integrator.Tests.Devices;
using StubServers.NetSapiens;
using StubServers.Sip;
using StubServers.UcServer;
using UC.Domain;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Client
{
    /// <summary>
    /// A phone system chosen at the program's login view (013 LoginWindow and its LoginPresenter, made by
    /// the pass's view factory), against the system's stand-in.
    /// </summary>
    [Collection("Program")]
    public class LoginMethodTests : IClassFixture<NetSapiensTests.EventServer>, IDisposable
    {
        private readonly List<IDisposable> _servers = new List<IDisposable>();
        private readonly ShownErrors _platform = new ShownErrors();
        private ProgramScope _program;

        public LoginMethodTests(NetSapiensTests.EventServer events)
        {
        }

        public void Dispose()
        {
            _program?.Dispose();
            _servers.ForEach(s => s.Dispose());
        }

        private UcSession Session => _program.Session;

        private string Serve(StubServers.IStubServer server)
        {
            _servers.Add(server);
            return "127.0.0.1:" + server.Start(0);
        }

        /// <summary>
        /// Starts the pass with the branding's lines and, after <paramref name="before"/>, logs in through its
        /// login view: the error the view shows, null once it opened the main view and the devices are ready.
        /// </summary>
        private async Task<string> Login(string method, string user, string password, string branding, Action before = null)
        {
            _program = new ProgramScope(branding, _platform);
            before?.Invoke();
            var view = _program.View<LoginWindow>(ViewRole.Login);
            _program.Ui(() =>
            {
                view.SelectedConnectionMethod = method;
                view.Username = user;
                view.Password = password;
                view.EvaluateJavaScript("document.getElementById('login').click()");
            });
            await Until(() => _platform.Shown.Any() || _program.OpenViews<WindowsTrayView>().Any(), "login done", 30000);
            if (_platform.Shown.Any())
                return _platform.Shown.Single();
            await Until(() => Session.DeviceHub.Devices.All(d => d.IsReady || d.DeviceType == DeviceType.API), "devices ready");
            return null;
        }

        /// <summary>After a login with another method, SIP logs in to its own server, not to the other's.</summary>
        [Fact]
        public async Task Sip()
        {
            var branding = $"ProfileServerString={Serve(new SipStubServer())}\nGeneralDnsServerString=127.0.0.1";
            Assert.Null(await Login("Sip", "201", "secret", branding, () =>
            {
                Preferences.Default.SetString(LoginPresenter.ConnectionMethodKey, "Http");
                Preferences.Default.SetString(LoginPresenter.ServerKey, "http://127.0.0.1:9/com.broadsoft.xsi-actions", "Http");
            }));
        }

        /// <summary>The stand-in of the licence service refuses every licence tier: the branding's licence check refuses the login.</summary>
        [Fact]
        public async Task UcServer()
        {
            Assert.Equal("Not licensed: no licence was granted to this user.", await Login("UcServer", "alice", "alice123", $"ProfileServerString={Serve(new UcServerStub())}"));
            Assert.False(Session.IsLoggedIn);
        }

        /// <summary>The user's lines come with the login, so a call goes out from the user's own line.</summary>
        [Fact]
        public async Task NetSapiens()
        {
            var branding = $"ProfileServerString=http://{Serve(new NetSapiensServer { EventsUrl = NetSapiensTests.EventServer.Url })}";
            Assert.Null(await Login("NetSapiens", "1001@stub.ns", "secret1", branding));
            // the call is placed from the user's own line (a dialing endpoint of the platform)
            await Session.MergedCallHub.MakeCall((PreparedNumber)"1002", Session.DeviceHub.PreferredDialingEndpointOrDefault);
            await Until(() => Session.MergedCallHub.MergedCalls.Any(c => c.Direction == CallDirection.Outgoing && c.CalledContact?.Tel == "1002"), "the call to 1002");
        }

        /// <summary>The desktop platform with the errors it is asked to show kept instead of shown.</summary>
        private class ShownErrors : WindowsPlatform
        {
            public readonly ConcurrentQueue<string> Shown = new ConcurrentQueue<string>();

            public override Task ShowError(string title, string prompt)
            {
                Shown.Enqueue(prompt);
                return Task.CompletedTask;
            }
        }
    }
}
