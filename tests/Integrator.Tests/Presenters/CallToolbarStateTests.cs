using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.Windows.Views;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;
using static Integrator.Tests.TestApp.TellerenAppTests;

namespace Integrator.Tests.Presenters
{
    public partial class PresenterTests
    {
        /// <summary>
        /// The toolbar's buttons follow the call's state through the presenter and the merged call hub:
        /// a ringing call offers Answer; answered, Send digits, Transfer and Hold; held, Unhold. The
        /// width follows the buttons' texts, also after an agent-state change that comes without a call change.
        /// </summary>
        [Fact]
        public async Task CallToolbar_ButtonsFollowTheCallsState()
        {
            _pbx.OfferCall(Alice, "+31201234567", null);
            await Until(() => _program.Forms<ToolbarFormView>().Any(t => t.Visible), "toolbar shown");
            var actions = _program.Forms<ToolbarFormView>().Single().Fragments.OfType<CallActionsControlFragment2>().Single();
            ToolStripButton B(int i) => Field<ToolStripButton>(actions, $"b{i}ToolStripButton");
            string Offered(int i) => _program.Ui(() => B(i).Enabled ? B(i).Text : null);

            await Until(() => Offered(1) == "Answer", "Answer offered");
            _program.Ui(() => B(1).PerformClick());
            await Until(() => Offered(1) == "Send digits" && Offered(3) == "Transfer" && Offered(5) == "Hold", "talking");
            _program.Ui(() => B(5).PerformClick());
            await Until(() => Offered(5) == "Unhold", "held");
            _program.Ui(() => B(5).PerformClick());
            await Until(() => Offered(5) == "Hold", "unheld");

            // As wide as a toolbar made anew for the call as it is now: its buttons' past texts leave no width behind.
            var toolbar = _program.Forms<ToolbarFormView>().Single();
            var fresh = _program.Ui(() => _program.Resolve<ToolbarFormView>());
            await Until(() => _program.Ui(() => fresh.Width == toolbar.Width), "width as a new toolbar's");
            _program.Ui(fresh.Dispose);

            // The agent set Unavailable at the stand-in, the call unchanged: the width follows the agent state's text too.
            // Set again until shown: its event is dropped while the client hasn't taken in its subscription's id yet.
            await Until(() =>
            {
                using (var xsi = new System.Net.WebClient { Credentials = new System.Net.NetworkCredential(Alice, "alice-pass") })
                    xsi.UploadString($"{_server.ActionsUrl}/v2.0/user/{Alice}/services/callcenter", "PUT",
                        "<CallCenter xmlns=\"http://schema.broadsoft.com/xsi\"><agentACDState>Unavailable</agentACDState></CallCenter>");
                return _program.Ui(() => Field<ToolStripItem>(actions, "acdAvailToolStripDropDownButton").Text) == "Unavailable";
            }, "agent unavailable");
            fresh = _program.Ui(() => _program.Resolve<ToolbarFormView>());
            await Until(() => _program.Ui(() => fresh.Width == toolbar.Width), "width as a new toolbar's after the agent state");
            _program.Ui(fresh.Dispose);
        }
    }
}
