using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Device.UcOne;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Storage;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Services.EventBusMessages;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.X.Views;
using MyWebWindow;
using StubServers.Xsi;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;
using UcColor = IXRIRIX.Common.Graphics.Primitives.UcColor;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Presenters
{
    /// <summary>
    /// The presenters of the configuration, CRM contact, presence and call history windows over the
    /// program's session logged in to the XSI stand-in.
    /// </summary>
    [Collection("Program")]
    public partial class PresenterTests : IDisposable
    {
        private const string Alice = "alice@xsi.test";
        /// <summary>
        /// The demo phone system; the four colleagues, their departments and the user passwords the
        /// tests expect come from it.
        /// </summary>
        private readonly XsiPbx _pbx = XsiHttpServer.Demo();
        private readonly XsiHttpServer _server;
        private readonly ProgramScope _program = new ProgramScope();
        private readonly UcSession _session;

        public PresenterTests()
        {
            _session = _program.Session;
            _server = new XsiHttpServer(_pbx);
            // Started before the login, whose Server is the address the started server reports as
            // ActionsUrl.
            _server.Start(0);
            // Blocks on the login, since a constructor cannot await.
            _session.Login(new LoginCredentials { Server = _server.ActionsUrl, Username = Alice, Password = "alice-pass" }, UcOneProvider.ProviderId).Wait();
            // The phone system's line (the API add-in's device is never "ready").
            Until(() => _session.DeviceHub.Devices.All(d => d.IsReady || d.DeviceType == DeviceType.API), "line ready").Wait();
            // Its own calls are subscribed at the stand-in.
            Until(() => _pbx.Subscriptions.Any(s => s.TargetId == Alice && s.Package == "Advanced Call"), "calls subscribed").Wait();
            // The records are static and outlive a test; clearing them keeps an earlier test's
            // contacts out of this one.
            MemoryCrm.Records.Clear();
        }

        public void Dispose()
        {
            _program.Dispose();
            _server.Dispose();
        }

        /// <summary>The program's main view (the X tray), as the view service opens it after the login.</summary>
        private IView MainView() => _program.View<IView>(ViewRole.Main);

        /// <summary>The first button of the page that reads the text, clicked.</summary>
        private void ClickText(WebWindow view, string selector, string text = null) => _program.Ui(() => view.EvaluateJavaScript(
            $"Array.from(document.querySelectorAll('{selector}')).find(e => {(text == null ? "true" : "e.textContent.trim() === '" + text + "'")}).click()"));

        [Fact]
        public async Task PresenceList_GroupsAndSortsColleagues_FollowsHookState()
        {
            var view = _program.View<PresenceView>(ViewRole.Presence);
            // Waits until the view model exists and holds all four colleagues, as Peers is null
            // until the view has loaded.
            await Until(() => view.Peers?.Count == 4, "list shown");

            Assert.Equal(PresenceGroupBy.Group, view.GroupBy);
            // The directory's departments; the call centre and carol have none.
            Assert.Equal(new[] { "Other", "Other", "Sales", "Support" }, view.Peers.Select(p => p.TranslatedGroupName));
            // Follows the groups' order above; within Other, Carol Cooper comes before Sales Line.
            Assert.Equal(new[] { "Carol Cooper", "Sales Line", "Alice Archer", "Bob Baker" }, view.Peers.Select(p => p.Line1));
            Assert.Contains("Carol Cooper", _program.Ui(() => view.EvaluateJavaScript("document.body.innerText")));
            // a scroll of the list reports the colleagues in sight
            _program.Ui(() => view.EvaluateJavaScript("document.getElementById('gridContainer').dispatchEvent(new Event('scroll'))"));
            // The scroll event makes the page report the rows in sight; VisiblePeers is read on
            // the UI thread until the first row is among them.
            await Until(() => _program.Ui(() => view.VisiblePeers.Any(p => p.Line1 == "Carol Cooper")), "first colleague in sight");

            // The hook state's badge sits in the picture's lower right corner.
            var graphics = _program.Resolve<IGraphicsEngine>();
            // Each call renders the current thumbnail anew, so a read after the offer sees the
            // redrawn badge; the image is disposed once its pixel is read.
            UcColor Badge(PeerHubModelViewModel p)
            {
                using (var image = graphics.CreateImage(p.ThumbnailWithHookStateUnselected))
                    return image.GetPixel(102, 102);
            }

            var bob = view.Peers.Single(p => p.Line1 == "Bob Baker");
            await Until(() => bob.Model.HookState == HookState.Idle, "Bob idle");
            // Only the green channel is compared for the idle badge.
            Assert.Equal(UcColor.Green.G, Badge(bob).G);
            // Records each change as the colleague's name and the property, so the wait below can
            // single out Bob's picture.
            var changed = new List<string>();
            view.Peers.ItemPropertyChanged += (s, e) => changed.Add(((PeerHubModelViewModel)s).Line1 + " " + e.PropertyName);

            _pbx.OfferCall("bob@xsi.test", "+31201234567", "Dave Outside");
            // Waits for the picture itself, not the hook state, because the badge is read from the
            // redrawn thumbnail.
            await Until(() => changed.Contains("Bob Baker " + nameof(PeerHubModelViewModel.ThumbnailWithHookStateUnselected)), "Bob's picture redrawn");
            Assert.Equal(HookState.Ringing, bob.Model.HookState);
            // Red and green together tell orange-red from the idle green checked above.
            Assert.Equal(UcColor.OrangeRed.R, Badge(bob).R);
            Assert.Equal(UcColor.OrangeRed.G, Badge(bob).G);
        }

        [Fact]
        public async Task CallHistory_ListsCallsMade_AndFollowsNewOnes()
        {
            var calls = _program.Resolve<IMergedCallHubManager>();
            await calls.MakeCall((PreparedNumber)"0612345678");
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 1, "call");
            await calls.Hangup(_session.MergedCallHub.MergedCalls.Single());
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 0, "call gone");

            // Opened only after the call has ended, so the history holds it when the view first
            // loads; the missed call below checks that it also follows new calls.
            var view = _program.View<CallHistoryView>(ViewRole.CallHistory);
            await Until(() => view.CallHistory?.Count == 1, "call listed");
            var made = view.CallHistory.Single();
            Assert.Equal("0612345678", made.DisplayName);
            Assert.Equal(CallDirection.Outgoing, made.Model.Direction);
            Assert.Equal("Today", made.TranslatedGroupName);
            await Until(() => _program.Ui(() => view.EvaluateJavaScript("document.body.innerText")).Contains("0612345678"), "call shown");
            _program.Ui(() => view.EvaluateJavaScript("document.getElementById('gridContainer').dispatchEvent(new Event('scroll'))"));
            await Until(() => _program.Ui(() => view.VisibleItems.Any(i => i.DisplayName == "0612345678")), "the call in sight after a scroll");

            var missed = _pbx.OfferCall(Alice, "+31209999999", "Eve Early");
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 1, "ringing");
            _pbx.Release(_pbx.FindUser(Alice), missed.Id);
            await Until(() => view.CallHistory.Count == 2, "missed call listed");
            // First() is the missed call, so the newest call heads the list.
            Assert.Equal("Eve Early", view.CallHistory.First().DisplayName);
        }

        /// <summary>
        /// An add-in's ShowRecord posted on the program's event bus opens the record in the contact
        /// window (013 ContactView); an edit typed there is saved, its phone button dials, Delete deletes.
        /// </summary>
        [Fact]
        public async Task EventBusShowRecord_OpensContact_EditIsSaved_DialedAndDeleted()
        {
            // The phone number is the one the contact window's phone button must dial below.
            MemoryCrm.Records["c1"] = new Dictionary<string, object> { ["name"] = "Dave Outside", ["tel"] = "0612345678", ["company"] = "Outside Ltd" };
            var crm = _program.Resolve<CrmAddinManager>();
            var storage = _program.Resolve<IKeyValueStorageFactory>().GetCrmAddinStorage("crm1");
            // Set before the load, as the configuration test shows a check without an owner fails
            // with "No owner set".
            await storage.SetString("owner", "alice");
            await crm.LoadAddin(CrmAddinModel.FromBlob("crm1", new CrmAddinInfo(CrmAddinType.FromType(typeof(MemoryCrm)), "Memory CRM"), null, null, true), new MemoryCrm("crm1"), storage);
            MainView();

            // Decodes the add-in's ShowRecord action from its encoded id, posts it on the event
            // bus and waits for a contact window with a record; Single() fails if a second Show
            // leaves two contact windows open.
            async Task<ContactView> Show()
            {
                var action = await crm.DecodeAction(CrmAddinActionModel.EncodeId("crm1", "contact", "c1", "ShowRecord", AddinActionKind.None));
                _program.Resolve<IEventBusService>().Post(new CrmActionEventBusMessage(action));
                await Until(() => _program.OpenViews<ContactView>().Any(v => v.RecordViewModel != null), "record shown");
                return _program.OpenViews<ContactView>().Single();
            }

            var view = await Show();
            Assert.Equal("Dave Outside", view.RecordViewModel.Fields.Single(f => f.Field.DescriptorId == "name").DisplayValue);
            // Setting a value by script fires no change event, so one is dispatched for the view
            // to take in the edit.
            _program.Ui(() => view.EvaluateJavaScript("var t = document.querySelector('#content textarea'); t.value = 'Inside Ltd'; t.dispatchEvent(new Event('change'));"));
            // Saving before the view model holds the edit would save the old company.
            await Until(() => view.RecordViewModel.Fields.Single(f => f.Field.DescriptorId == "company").DisplayValue as string == "Inside Ltd", "edit seen");
            ClickText(view, "#save_button");
            await Until(() => MemoryCrm.Records["c1"]["company"] as string == "Inside Ltd", "saved");

            view = await Show();
            ClickText(view, "#content .x-action button");
            // The call placed must carry the contact whose number was dialled.
            await Until(() => _session.MergedCallHub.MergedCalls.SingleOrDefault()?.CalledContact?.Tel == "0612345678", "call placed");
            // Hung up so that no call stays open while the contact is deleted.
            await _program.Resolve<IMergedCallHubManager>().Hangup(_session.MergedCallHub.MergedCalls.Single());
            // A call made shows no error box.
            Assert.DoesNotContain(_program.Forms<System.Windows.Forms.Form>(), f => f.Text == "Error");

            ClickText(view, "#delete_button");
            await Until(() => MemoryCrm.Records.Count == 0, "deleted");
        }

        /// <summary>A legacy add-in whose load failed (Mirage with a bad Url, as "Check" loads it) is told no calls of the program's host.</summary>
        [Fact]
        public async Task LegacyAddin_WhoseLoadFailed_IsToldNoCalls()
        {
            // The program's add-in host, handed to the add-in so it reaches the same host that
            // tells about calls.
            var host = _program.Resolve<IXRIRIX.AddinHost.IAddinHost>();
            var config = new UCClient.dbPacket("Config");
            config["Url"] = "no such host";
            var (mirage, storage) = TestApp.LegacyAddinTests.Create("Addins.Mirage", config, host);
            var log = new List<string>();
            mirage.Legacy.LogRowAdded += (s, row) => log.Add(row);
            // Url "no such host" makes the load throw an InvalidOperationException whose message
            // names the invalid URI.
            Assert.Contains("Invalid URI", (await Assert.ThrowsAsync<InvalidOperationException>(() => mirage.Load(storage))).Message);
            // Told after the add-in would be.
            var told = false;
            // Subscribed after the failed load; the |= keeps the flag set once any calls-changed
            // event has passed.
            host.Event += (s, e) => told |= e.Event is IXRIRIX.AddinHost.Models.CallsChangedEventModel;
            _pbx.OfferCall(Alice, "+15557770000", null);
            await Until(() => told, "the call told");
            // No ConnectionUpdate row in the add-in's log: the failed add-in was told nothing of
            // the call.
            Assert.DoesNotContain(log, row => row.Contains("ConnectionUpdate"));
        }

        /// <summary>
        /// The configuration window (013 ConfigView) with its presenter: a native CRM add-in is added
        /// and checked without and with its owner; Save loads it; deleted and saved again, it is unloaded.
        /// </summary>
        [Fact]
        public async Task Configuration_AddsACrmIntegration_ChecksIt_LoadsItOnSave_AndDeletesIt()
        {
            // Initialized as the platform so that a failed check shows up in its recorded crashes.
            var platform = new Client.IntegratorXTests.RecordingPlatform();
            IXRIRIX.Common.Platform.Platform.Initialize(platform);
            var crm = _program.Resolve<CrmAddinManager>();
            var view = _program.View<ConfigView>(ViewRole.Configuration);
            // Runs script in the configuration page on the UI thread and returns its result as a
            // string.
            string Eval(string js) => _program.Ui(() => view.EvaluateJavaScript(js));
            await Until(() => Eval("document.body.innerText").Contains("Add integration"), "menu shown");
            ClickText(view, "#menu .item", "Add integration");
            // String(!!...) turns whether the option exists into the text "true" or "false" for
            // the comparison.
            await Until(() => Eval("String(!!Array.from(document.querySelectorAll('option')).find(o => o.text === 'Memory CRM'))") == "true", "add-ins listed");
            Eval("var s = document.querySelector('select'); s.value = Array.from(s.options).find(o => o.text === 'Memory CRM').value; s.dispatchEvent(new Event('change'));");
            ClickText(view, "button", "Add");
            await Until(() => Eval("document.body.innerText").Contains("Owner"), "its settings shown");

            // "Check" loads the add-in with the settings as shown.
            ClickText(view, "button", "Check");
            // The check without an owner fails, and the failure reaches the recording platform as
            // one crash.
            await Until(() => platform.Crashes.Any(), "check failed");
            Assert.Contains("No owner set", platform.Crashes.Single());
            // Finds the setting whose title reads Owner and types alice into its input, with a
            // change event so the page takes it.
            Eval("var i = Array.from(document.querySelectorAll('.x-item')).find(e => e.querySelector('.x-title').textContent === 'Owner').querySelector('input'); i.value = 'alice'; i.dispatchEvent(new Event('change'));");
            ClickText(view, "#save_button");
            await Until(() => crm.LoadedAddins.Any(), "loaded on save");
            Assert.Equal("Memory CRM", crm.LoadedAddins.Single().Name);
            // The owner is saved in the storage of the add-in id the load assigned.
            Assert.Equal("alice", await _program.Resolve<IKeyValueStorageFactory>().GetCrmAddinStorage(crm.LoadedAddins.Single().AddinId).GetString("owner"));

            // The next configuration window lists it; deleting it and saving unloads it.
            view = _program.View<ConfigView>(ViewRole.Configuration);
            await Until(() => Eval("document.body.innerText").Contains("Memory CRM"), "listed");
            ClickText(view, "#menu .item", "Memory CRM");
            // The delete button only exists once an integration is selected in the menu.
            await Until(() => Eval("String(!!document.querySelector('#delete_button'))") == "true", "selected");
            ClickText(view, "#delete_button");
            ClickText(view, "#save_button");
            // Saving without the deleted entry unloads the add-in; its settings entry is removed
            // after that.
            await Until(() => !crm.LoadedAddins.Any(), "unloaded");
            // Its settings are removed after the unload.
            await Until(() => !_program.Resolve<ConfigCrmAddins>().Entries.Any(), "its entry removed");
        }
    }
}
