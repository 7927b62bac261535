using System;
using System.Linq;
using System.Threading.Tasks;
using Device.UcOne;
using IXRIRIX.AddinHost;
using IXRIRIX.Common;
using IXRIRIX.AddinHost.Misc;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device.ProfileSettings;
using StubServers.Xsi;
using UC.Domain;
using Xunit;

namespace Integrator.Tests.Addins
{
    /// <summary>SmartBusyLogic through the program's add-in host on a BroadWorks session (call settings kept by the XSI stand-in).</summary>
    [Collection("Program")]
    public class SmartBusyTests : IDisposable
    {
        private readonly XsiHttpServer _http = new XsiHttpServer(XsiHttpServer.Demo());
        /// <summary>
        /// With SmartBusyAsDndBoolean off, busy is expressed through the always-forward profile
        /// setting that Forwarding() reads back.
        /// </summary>
        private readonly ProgramScope _program = new ProgramScope("SmartBusyAsDndBoolean=false\n");

        /// <summary>
        /// Port 0 lets the stub bind any free port, and ActionsUrl then carries the bound one.
        /// </summary>
        public SmartBusyTests() => _http.Start(0);

        public void Dispose()
        {
            _program.Dispose();
            _http.Dispose();
        }

        [Fact]
        public async Task Busy_ForwardsToDestination_AndLeavingReverts_UnlessTheUserChangedIt()
        {
            var session = _program.Session;
            await session.Login(new LoginCredentials { Server = _http.ActionsUrl, Username = "alice@xsi.test", Password = "alice-pass" }, _program.Resolve<System.Collections.Generic.IEnumerable<IProvider>>().OfType<UcOneProvider>().Single().Id);
            var host = _program.Resolve<IAddinHost>();
            async Task<CallForwardingAlwaysProfileSetting> Forwarding() => (CallForwardingAlwaysProfileSetting)(await host.FetchProfileSetting<CallForwardingAlwaysProfileSetting>()).Setting;
            var logic = new SmartBusyLogic(host) { WhenOnCallOrConference = true, Destination = "+15551112222" };

            await logic.Update(Availability.Available);
            Assert.False((await Forwarding()).Enabled);
            // OnCall counts as busy because WhenOnCallOrConference is set, so forwarding turns on
            // towards Destination.
            await logic.Update(Availability.OnCall);
            var on = await Forwarding();
            Assert.True(on.Enabled);
            Assert.Equal("+15551112222", on.Destination);
            await logic.Update(Availability.Available);
            Assert.False((await Forwarding()).Enabled);

            // While busy the user forwards elsewhere: leaving busy leaves that rule alone.
            await logic.Update(Availability.Ringing);
            // Ringing also turns forwarding on. The user's new destination is then pushed through
            // the host as a change made outside the logic.
            var mine = await Forwarding();
            mine.Destination = "+15553334444";
            await host.PushProfileSetting(UC.Domain.Models.ProfileSettingModel.FromSetting(mine));
            // Only the destination differs from what the logic set, and that alone keeps the rule
            // enabled after leaving busy.
            await logic.Update(Availability.Available);
            var kept = await Forwarding();
            Assert.True(kept.Enabled);
            Assert.Equal("+15553334444", kept.Destination);
        }
    }
}
