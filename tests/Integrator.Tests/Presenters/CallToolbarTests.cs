using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Storage;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.Windows.Views;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;
using static Integrator.Tests.Devices.WebexTests;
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
            var storage = _program.Resolve<IKeyValueStorageFactory>().GetCrmAddinStorage("crm1");
            await storage.SetString("owner", "alice");
            await _program.Resolve<CrmAddinManager>().LoadAddin(CrmAddinModel.FromBlob("crm1", new CrmAddinInfo(CrmAddinType.FromType(typeof(MemoryCrm)), "Memory CRM"), null, null, true), new MemoryCrm("crm1"), storage);
            MergedCallModel Call() => _session.MergedCallHub.MergedCalls.SingleOrDefault();

            // The program opens its call toolbar for the new call.
            _pbx.OfferCall(Alice, "+31201234567", null);
            await Until(() => _program.Forms<ToolbarFormView>().Any(t => t.Visible), "toolbar shown");
            var toolbar = _program.Forms<ToolbarFormView>().Single();
            var actions = toolbar.Fragments.OfType<CallActionsControlFragment2>().Single();
            var card = toolbar.Fragments.OfType<CallPreviewControlFragment2>().Single().Fragments.Single();
            var caller = Field<Label>(card, "nameLabel");
            await Until(() => toolbar.Calls.Count == 1 && _program.Ui(() => caller.Text) == "Dave Outside", "caller shown");
            var answer = Field<ToolStripButton>(actions, "b1ToolStripButton");
            Assert.Equal("Answer", answer.Text);
            _program.Ui(() => answer.PerformClick());
            await Until(() => Call()?.CallState == CallState.Talking, "talking");

            var hangup = Field<ToolStripButton>(actions, "b4ToolStripButton");
            await Until(() => toolbar.Calls.Single().CallState == CallState.Talking && _program.Ui(() => hangup.Enabled), "hangup offered");
            Assert.Equal("Hangup", hangup.Text);
            _program.Ui(() => hangup.PerformClick());
            await Until(() => Call() == null && toolbar.Calls.Count == 0, "call gone");

            // A later caller's company has its row on the card, though the first caller had none when the card loaded.
            MemoryCrm.Records["c2"] = new Dictionary<string, object> { ["name"] = "Ada Lovelace", ["tel"] = "+442079460101", ["company"] = "Analytical Engines" };
            _pbx.OfferCall(Alice, "+442079460101", null);
            var company = Field<Label>(card, "dptLabel");
            await Until(() => _program.Ui(() => company.Text == "Analytical Engines" && company.Height > 0), "company shown");
        }
    }
}
