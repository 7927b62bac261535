using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.Windows.Views;
using UC.Domain.Managers;
using Xunit;
using static Integrator.Tests.TestApp.TellerenAppTests;

namespace Integrator.Tests.Presenters
{
    public partial class PresenterTests
    {
        /// <summary>
        /// The toolbar's buttons follow the call's state through the presenter and the merged call hub:
        /// a ringing call offers Answer; answered, Send digits, Transfer and Hold; held, Unhold.
        /// </summary>
        [Fact]
        public void CallToolbar_ButtonsFollowTheCallsState() => OnUiThread(() =>
        {
            var toolbar = new ToolbarFormView(new CallToolbarPresenter(new CommonServices(_session, null, null, new EventBusService()), new MergedCallHubManager(_session), new CrmAddinManager(_session)));
            try
            {
                toolbar.Show();
                var actions = toolbar.Fragments.OfType<CallActionsControlFragment2>().Single();
                ToolStripButton B(int i) => Field<ToolStripButton>(actions, $"b{i}ToolStripButton");
                string Offered(int i) => B(i).Enabled ? B(i).Text : null;

                _server.OfferCall("+31201234567", "201");
                WaitFor(() => Offered(1) == "Answer");
                B(1).PerformClick();
                WaitFor(() => Offered(1) == "Send digits" && Offered(3) == "Transfer" && Offered(5) == "Hold");
                B(5).PerformClick();
                WaitFor(() => Offered(5) == "Unhold");
                B(5).PerformClick();
                WaitFor(() => Offered(5) == "Hold");
            }
            finally
            {
                toolbar.Close();
            }
        });
    }
}
