using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Device.UcServer;
using IXRIRIX.Common;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Storage;
using IXRIRIX.Graphics.Skia;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Fragments.Configuration;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Services.EventBusMessages;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.X.Misc;
using StubServers.UcServer;
using UC.Domain;
using UC.Domain.Managers;
using UC.Domain.Models;
using Xunit;
using UcColor = IXRIRIX.Common.Graphics.Primitives.UcColor;
using UcPointF = IXRIRIX.Common.Graphics.Primitives.UcPointF;
using UcSizeF = IXRIRIX.Common.Graphics.Primitives.UcSizeF;
using static Integrator.Tests.Devices.WebexTests;

namespace Integrator.Tests.Presenters
{
    /// <summary>
    /// The presenters of the configuration, CRM contact, presence and call history windows over a
    /// session logged in to the UcServer stand-in; the views are doubles of their fragment
    /// interfaces (the real ones are HTML pages).
    /// </summary>
    [Collection("ClientPipe")]
    public partial class PresenterTests : IDisposable
    {
        private readonly UcServerStub _server = new UcServerStub { ExternalAnswerDelayMs = 300 };
        private readonly ProgramScope _program = new ProgramScope();
        private readonly UcSession _session;
        private readonly IKeyValueStorageFactory _storage = new FileKeyValueStorageFactory(new FileName(Path.Combine(Path.GetTempPath(), "presenters-" + Guid.NewGuid().ToString("N"))));

        public PresenterTests()
        {
            _session = _program.Session;
            var port = _server.Start(0);
            _session.Login(new LoginCredentials { Server = "127.0.0.1:" + port, Username = "alice", Password = "alice123" }, UcServerProvider.ProviderId).Wait();
            // The phone system's line (the API add-in's device is never "ready").
            Until(() => _session.DeviceHub.Devices.All(d => d.IsReady || d.DeviceType == DeviceType.API), "line ready").Wait();
            MemoryCrm.Records.Clear();
        }

        public void Dispose()
        {
            _program.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// A UI context as the program's is, in that what it is given runs one at a time (xunit's
        /// runs posts side by side), on the thread pool.
        /// </summary>
        private class OneAtATimeContext : System.Threading.SynchronizationContext
        {
            public override void Post(System.Threading.SendOrPostCallback d, object state) => Task.Run(() => { lock (this) d(state); });
        }

        [Fact]
        public async Task PresenceList_GroupsAndSortsColleagues_FollowsHookState_AndSearches()
        {
            var graphics = new SkiaGraphics();
            var view = new PresenceDouble();
            var presenter = new PresencePresenter(_session, new PeerHubManager(_session), graphics);
            presenter.View = view;
            await presenter.Loaded;
            await Until(() => view.Peers != null, "list shown");

            Assert.Equal(PresenceGroupBy.Group, view.GroupBy);
            Assert.Equal(new[] { "Sales", "Sales", "Support", "Support" }, view.Peers.Select(p => p.TranslatedGroupName));
            Assert.Equal(new[] { "Alice Archer", "Alice mobile", "Bob Baker", "Carol Chen" }, view.Peers.Select(p => p.Line1));

            UcColor Badge(PeerHubModelViewModel p)
            {
                using (var image = graphics.CreateImage(p.ThumbnailWithHookStateUnselected))
                    return image.GetPixel(52, 52);
            }

            var bob = view.Peers.Single(p => p.Line1 == "Bob Baker");
            await Until(() => bob.Model.HookState == HookState.OnHook, "Bob on hook");
            Assert.Equal(UcColor.Green.G, Badge(bob).G);
            var changed = new List<string>();
            view.Peers.ItemPropertyChanged += (s, e) => changed.Add(((PeerHubModelViewModel)s).Line1 + " " + e.PropertyName);

            _server.OfferCall("+31201234567", "202", "Dave Outside");
            await Until(() => changed.Contains("Bob Baker " + nameof(PeerHubModelViewModel.ThumbnailWithHookStateUnselected)), "Bob's picture redrawn");
            Assert.Equal(HookState.Ringing, bob.Model.HookState);
            Assert.Equal(UcColor.OrangeRed.R, Badge(bob).R);
            Assert.Equal(UcColor.OrangeRed.G, Badge(bob).G);

            view.Search("carol");
            await Until(() => view.Peers.Count == 1, "search");
            Assert.Equal("Carol Chen", view.Peers.Single().Line1);
        }

        [Fact]
        public async Task CallHistory_ListsCallsMade_AndFollowsNewOnes()
        {
            var calls = new MergedCallHubManager(_session);
            var history = new CallHistoryManager(_session);
            await calls.MakeCall((PreparedNumber)"0612345678");
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 1, "call");
            await calls.Hangup(_session.MergedCallHub.MergedCalls.Single());
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 0, "call gone");

            var view = new CallHistoryDouble();
            var presenter = new CallHistoryPresenter(history);
            var previous = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new OneAtATimeContext());
            presenter.View = view;
            System.Threading.SynchronizationContext.SetSynchronizationContext(previous);
            await presenter.Refreshed;
            await Until(() => view.CallHistory?.Count == 1, "call listed");
            var made = view.CallHistory.Single();
            Assert.Equal("0612345678", made.DisplayName);
            Assert.Equal(CallDirection.Outgoing, made.Model.Direction);
            Assert.Equal("Today", made.TranslatedGroupName);

            _server.OfferCall("+31209999999", "201", "Eve Early");
            await Until(() => _session.MergedCallHub.MergedCalls.Length == 1, "ringing");
            _server.HangupAt("201");
            await Until(() => view.CallHistory.Count == 2, "missed call listed");
            Assert.Equal("Eve Early", view.CallHistory.First().DisplayName);
        }

        [Fact]
        public async Task EventBusShowRecord_OpensContact_EditIsSaved_DialedAndDeleted()
        {
            MemoryCrm.Records["c1"] = new Dictionary<string, object> { ["name"] = "Dave Outside", ["tel"] = "0612345678", ["company"] = "Outside Ltd" };
            var crm = new CrmAddinManager(_session);
            var storage = _storage.GetCrmAddinStorage("crm1");
            await storage.SetString("owner", "alice");
            await crm.LoadAddin(CrmAddinModel.FromBlob("crm1", new CrmAddinInfo(CrmAddinType.FromType(typeof(MemoryCrm)), "Memory CRM"), null, null, true), new MemoryCrm("crm1"), storage);

            // an add-in asks for the record to be shown (as the REST API does, by action id)
            var action = await crm.DecodeAction(CrmAddinActionModel.EncodeId("crm1", "contact", "c1", "ShowRecord", AddinActionKind.None));
            var handler = new CommonEventBusFragmentHandler();
            NavigateFragmentActionEventArgs navigate = null;
            handler.Action += (s, e) => navigate = e as NavigateFragmentActionEventArgs;
            Assert.True(handler.HandleEventBusMessage(new CrmActionEventBusMessage(action)));
            Assert.Equal(ViewRole.CrmContact, navigate.Role);

            var view = new ContactDouble();
            var presenter = new ContactPresenter(new CommonServices(_session, null, null, new EventBusService()), crm);
            presenter.View = view;
            view.State = navigate.State;
            await presenter.Loaded;
            await Until(() => view.RecordViewModel != null, "record shown");
            var record = view.RecordViewModel;
            Assert.Equal("Dave Outside", record.Fields.Single(f => f.Field.DescriptorId == "name").DisplayValue);
            Assert.True(record.RecordType.CanShowInEditMode);

            record.Fields.Single(f => f.Field.DescriptorId == "company").EditValue = "Inside Ltd";
            view.Raise(new AddressBookRecordOpAsyncEventArgs(record, AddressBookRecordOpAsyncEventArgs.OpType.Update));
            await presenter.OpDone;
            Assert.Equal("Inside Ltd", MemoryCrm.Records["c1"]["company"]);

            Exception dialError = null;
            view.Action?.Invoke(view, FragmentActionEventArgs.MakeCall("0612345678", null, e => dialError = e));
            await Until(() => _session.MergedCallHub.MergedCalls.SingleOrDefault()?.CalledContact?.Tel == "0612345678", "call placed");
            Assert.Null(dialError);
            await new MergedCallHubManager(_session).Hangup(_session.MergedCallHub.MergedCalls.Single());

            view.Raise(new AddressBookRecordOpAsyncEventArgs(record, AddressBookRecordOpAsyncEventArgs.OpType.Delete));
            await presenter.OpDone;
            Assert.Empty(MemoryCrm.Records);
        }

        [Fact]
        public async Task Configuration_SavesToolbar_AddsCrmIntegration_ChecksIt_AndLoadsItOnSave()
        {
            var crm = new CrmAddinManager(_session);
            var store = new ConfigCrmAddins(_session, crm, _storage);
            var view = new ConfigDouble();
            var presenter = new ConfigPresenter(_session, store);
            presenter.View = view;
            await presenter.PageMade;
            Assert.Equal(new[] { "general", "integrations", "about" }, view.Groups.Select(g => g.Id));

            await view.Click("toolbar", presenter);
            var toolbar = view.Page.OfType<ToolbarDouble>().Single();
            Assert.False(toolbar.ToolbarAlwaysOnTop);
            Assert.Contains(AppCap.AlwaysOnCallToolbar, toolbar.Caps);
            toolbar.ToolbarAlwaysOnTop = true;

            await view.Click("crm:add", presenter);
            var add = view.Page.OfType<AddDouble>().Single();
            add.SelectedAddinId = add.AvailableAddins.Single(a => a.Info?.Type.TypeFullName == typeof(MemoryCrm).FullName).Id;
            Exception addError = new Exception("not completed");
            add.Added?.Invoke(add, new AsyncEventArgs { Completed = e => addError = e });
            Assert.Null(addError);
            await presenter.PageMade;
            var edit = view.Page.OfType<EditDouble>().Single();
            Assert.Equal("Memory CRM", edit.Addin.Name);
            var owner = (TextBox)edit.Configuration.Controls.Single();

            // "Check connection" loads the add-in with the settings as shown
            Exception checkError = null;
            edit.PerformTestLoad?.Invoke(edit, new AsyncEventArgs { Completed = e => checkError = e });
            await presenter.TestDone;
            Assert.Equal("No owner set", checkError?.Message);
            owner.Value = "alice";
            edit.PerformTestLoad?.Invoke(edit, new AsyncEventArgs { Completed = e => checkError = e });
            await presenter.TestDone;
            Assert.Null(checkError);
            MemoryCrm.Records["c2"] = new Dictionary<string, object> { ["name"] = "Dave Outside", ["tel"] = "0612345678" };
            CrmAddressBookRecordModel[] found = null;
            edit.PerformTestSearch?.Invoke(edit, new TestSearchEventArgs("Dave") { Completed = (r, e) => found = r });
            await presenter.TestDone;
            Assert.Equal("Dave Outside", found.Single().DisplayName);
            Assert.Empty(crm.LoadedAddins);

            edit.Addin.Name = "Our CRM";
            view.Save?.Invoke(view, EventArgs.Empty);
            await presenter.Saved;
            Assert.Equal("True", ConfigItems.Get(_session, ConfigPresenter.ToolBarAlwaysOnTopItem));
            Assert.Equal("Our CRM", crm.LoadedAddins.Single().Name);
            Assert.Equal("alice", await _storage.GetCrmAddinStorage(crm.LoadedAddins.Single().AddinId).GetString("owner"));

            // the next configuration window lists it; deleting it and saving unloads it
            var view2 = new ConfigDouble();
            var presenter2 = new ConfigPresenter(_session, store);
            presenter2.View = view2;
            var item = view2.Groups.Single(g => g.Id == "integrations").Items.Single(i => i.DisplayText == "Our CRM");
            view2.Delete?.Invoke(view2, new ConfigMenuItemViewModelEventArgs(item));
            view2.Save?.Invoke(view2, EventArgs.Empty);
            await presenter2.Saved;
            Assert.Empty(crm.LoadedAddins);
            Assert.Empty(store.Entries);
        }
    }
}
