using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Device.UcOne;
using Device.Xsi;
using IXRIRIX.AddinHost;
using IXRIRIX.AddinHost.Misc;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device.ProfileSettings;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Preferences;
using StubServers.Xsi;
using UC.Domain;
using Xunit;

namespace Integrator.Tests.Addins
{
    /// <summary>SmartBusyLogic through the add-in host on a BroadWorks session (call settings kept by the XSI stand-in).</summary>
    public class SmartBusyTests : IDisposable
    {
        private readonly XsiHttpServer _http = new XsiHttpServer(XsiHttpServer.Demo());

        public SmartBusyTests()
        {
            Branding.Load(ApplicationInfoBranding.LoadFromString("SmartBusyAsDndBoolean=false\n"));
            if (Preferences.Default == null)
                Preferences.Initialize(new JsonFilePreferences(new FileName(Path.GetTempFileName())));
            if (IXRIRIX.Common.Platform.Platform.Current == null)
                IXRIRIX.Common.Platform.Platform.Initialize(new DesktopPlatform());
            _http.Start(0);
        }

        private class DesktopPlatform : IXRIRIX.Common.Platform.Platform
        {
        }

        public void Dispose() => _http.Dispose();

        [Fact]
        public async Task Busy_ForwardsToDestination_AndLeavingReverts_UnlessTheUserChangedIt()
        {
            var provider = new UcOneProvider();
            var session = new UcSession(new IProvider[] { provider });
            await session.Login(new LoginCredentials { Server = _http.ActionsUrl, Username = "alice@xsi.test", Password = "alice-pass" }, provider.Id);
            try
            {
                IAddinHost host = AddinApiTests.Host(session);
                async Task<CallForwardingAlwaysProfileSetting> Forwarding() => (CallForwardingAlwaysProfileSetting)(await host.FetchProfileSetting<CallForwardingAlwaysProfileSetting>()).Setting;
                var logic = new SmartBusyLogic(host) { WhenOnCallOrConference = true, Destination = "+15551112222" };

                await logic.Update(Availability.Available);
                Assert.False((await Forwarding()).Enabled);
                await logic.Update(Availability.OnCall);
                var on = await Forwarding();
                Assert.True(on.Enabled);
                Assert.Equal("+15551112222", on.Destination);
                await logic.Update(Availability.Available);
                Assert.False((await Forwarding()).Enabled);

                // While busy the user forwards elsewhere: leaving busy leaves that rule alone.
                await logic.Update(Availability.Ringing);
                var mine = await Forwarding();
                mine.Destination = "+15553334444";
                await host.PushProfileSetting(UC.Domain.Models.ProfileSettingModel.FromSetting(mine));
                await logic.Update(Availability.Available);
                var kept = await Forwarding();
                Assert.True(kept.Enabled);
                Assert.Equal("+15553334444", kept.Destination);
            }
            finally
            {
                await session.Logout();
            }
        }
    }
}
