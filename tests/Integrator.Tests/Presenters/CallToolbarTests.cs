using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.Windows.Views;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;
using static Integrator.Tests.TestApp.TellerenAppTests;
using Label = System.Windows.Forms.Label;

namespace Integrator.Tests.Presenters
{
    // The call toolbar (015 ToolbarFormView) with its presenter over the stand-in session.
    public partial class PresenterTests
    {
        /// <summary>
        /// A call offered at the stand-in shows in the toolbar with the caller the CRM add-in found;
        /// the toolbar's Answer button connects it and its Hangup button ends it.
        /// </summary>
        [Fact]
        public async Task CallToolbar_ShowsOfferedCallWithCrmContact_AnswersAndHangsUp()
        {
            MemoryCrm.Records["c1"] = new Dictionary<string, object> { ["name"] = "Dave Outside", ["tel"] = "+31201234567" };
            var crm = new CrmAddinManager(_session);
            var storage = _storage.GetCrmAddinStorage("crm1");
            await storage.SetString("owner", "alice");
            await crm.LoadAddin(CrmAddinModel.FromBlob("crm1", new CrmAddinInfo(CrmAddinType.FromType(typeof(MemoryCrm)), "Memory CRM"), null, null, true), new MemoryCrm("crm1"), storage);
            MergedCallModel Call() => _session.MergedCallHub.MergedCalls.SingleOrDefault();

            OnUiThread(() =>
            {
                var toolbar = new ToolbarFormView(new CallToolbarPresenter(new CommonServices(_session, null, null, new EventBusService()), new MergedCallHubManager(_session), crm));
                try
                {
                    toolbar.Show();
                    var actions = toolbar.Fragments.OfType<CallActionsControlFragment2>().Single();
                    var caller = Field<Label>(toolbar.Fragments.OfType<CallPreviewControlFragment2>().Single().Fragments.Single(), "nameLabel");

                    _server.OfferCall("+31201234567", "201");
                    WaitFor(() => toolbar.Calls.Count == 1 && caller.Text == "Dave Outside");
                    var answer = Field<ToolStripButton>(actions, "b1ToolStripButton");
                    Assert.Equal("Answer", answer.Text);
                    answer.PerformClick();
                    WaitFor(() => Call()?.CallState == CallState.Talking);

                    var hangup = Field<ToolStripButton>(actions, "b4ToolStripButton");
                    WaitFor(() => toolbar.Calls.Single().CallState == CallState.Talking && hangup.Enabled);
                    Assert.Equal("Hangup", hangup.Text);
                    hangup.PerformClick();
                    WaitFor(() => Call() == null && toolbar.Calls.Count == 0);
                }
                finally
                {
                    toolbar.Close();
                }
            });
        }
    }
}
