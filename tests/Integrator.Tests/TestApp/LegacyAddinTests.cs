using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Addins;
using CrmAddin.Legacy;
using CrmAddins.Telleren;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Storage;
using IXRIRIX.Common.Windows.Controls;
using IXRIRIX.Common.Windows.CrmAddins;
using StubServers.Crm;
using UCClient;
using Xunit;
using static Integrator.Tests.TestApp.TellerenAppTests;
using Button = System.Windows.Forms.Button;
using SearchParameters = IXRIRIX.Common.Core.SearchParameters;
using TextBox = System.Windows.Forms.TextBox;

namespace Integrator.Tests.TestApp
{
    public class LegacyAddinTests
    {
        /// <summary>A legacy add-in as the host makes it (its type as WindowsLegacyClient finds it), with its storage holding <paramref name="config"/>.</summary>
        internal static (LegacyAddin Addin, IKeyValueStorage Storage) Create(string typeName, dbPacket config = null, IXRIRIX.AddinHost.IAddinHost host = null)
        {
            // Single fails the test at once if the type name is not listed exactly once by the
            // legacy client.
            var type = new WindowsLegacyClient().EnumerateAddins().Single(i => i.Type.TypeFullName == typeName).Type;
            var id = Guid.NewGuid().ToString("N");
            // A fresh id per call gives each add-in its own storage folder under the temp path, so
            // saved configurations never leak between tests.
            var storage = new FileKeyValueStorageFactory(new FileName(Path.Combine(Path.GetTempPath(), id))).GetCrmAddinStorage(id);
            // Without a config the storage stays empty, as for an add-in that was never
            // configured.
            if (config != null)
                storage.SetString(LegacyAddin.ConfigKey, config.OuterXml).Wait();
            // The add-in is not handed the storage; callers pass it to LoadConfig, SaveConfig or
            // Load themselves.
            return (new LegacyAddin(id, type, host), storage);
        }

        /// <summary>Clicks the configuration's page button; each modal window that opens goes to <paramref name="handle"/>, which closes it. Gives their titles.</summary>
        private static List<string> ShowPage(ICrmConfiguration config, Action<Form> handle)
        {
            var seen = new List<Form>();
            // OnClick blocks in the dialog's modal loop, so only a Windows Forms timer, whose
            // ticks that loop still runs on this thread, can reach the dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The last modal form is the topmost one, so a dialog opened from another dialog
                // is handled before its owner.
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                // A dialog that handle has just closed can still be listed for a tick; handle must
                // see each window only once.
                if (dialog == null || seen.Contains(dialog))
                    return;
                seen.Add(dialog);
                handle(dialog);
            };
            timer.Start();
            ((IXRIRIX.Common.CrmAddin.Button)config.Controls.Single()).OnClick();
            // OnClick returns only after every dialog it opened has closed, so no more ticks are
            // needed.
            timer.Dispose();
            return seen.Select(f => f.Text).ToList();
        }

        [Fact]
        public void HubSpot_IsConfiguredOnItsPage_CachesAndFetchesItsRecords() => OnUiThread(() =>
        {
            using (var server = new HubSpotServer())
            {
                // Port 0 lets the system pick a free port; the URL must be set before the add-in
                // is created, since the setting is shared by the whole process.
                global::Addins.Properties.Settings.Default.HubspotApiUrl = $"http://127.0.0.1:{server.Start(0)}/";
                var (addin, storage) = Create("Addins.Hubspot");
                using (addin)
                {
                    // The user types the key on the add-in's page and presses OK.
                    var config = addin.CreateConfiguration();
                    // The page opens on what storage holds, here nothing.
                    config.LoadConfig(storage).Wait();
                    Assert.Equal("Configuration...", ((IXRIRIX.Common.CrmAddin.Button)config.Controls.Single()).Label);
                    ShowPage(config, dialog =>
                    {
                        var page = dialog.Controls.OfType<ConfigHubspot>().Single();
                        Field<TextBox>(page, "textBoxPassword").Text = "demo-key";
                        // The cache assertions in Run depend on the entities this check selects.
                        page.Controls.OfType<CheckedListBox>().Single().SetItemChecked(1, true);
                        ((Button)dialog.AcceptButton).PerformClick();
                    });
                    // Only what the page accepted reaches storage, and Run loads it from there.
                    config.SaveConfig(storage).Wait();
                    // Run's awaits must not come back to this thread: its QueueContext is pumped
                    // only by WaitFor, and GetResult blocks this thread, so awaiting here would
                    // hang.
                    Task.Run(() => Run(addin, storage)).GetAwaiter().GetResult();
                }
            }
        });

        /// <summary>Loaded with the saved configuration: the cache, a record by its id, a record the add-in can't open.</summary>
        private static async Task Run(LegacyAddin addin, IKeyValueStorage storage)
        {
            await addin.Load(storage);

            // The cache is read whole, a page at a time: Reset, then the records.
            var cursor = addin.GetCursor(new CursorParameters { MaxPageSize = 2 });
            var pages = new List<CursorOperation[]>();
            do
                pages.Add(await cursor.MoveNext(CancellationToken.None));
            while (pages.Last().Length > 0);
            Assert.Equal(new[] { "Reset Add Add", "Add", "" }, pages.Select(p => string.Join(" ", p.Select(o => o.OperationType))));
            // Index 1 skips the Reset that opens the first page.
            var ada = pages[0][1].Record;
            Assert.Equal(("Contacts:101", "Ada Lovelace", "Analytical Engines"), (ada.Id, ada.ContactName, ada.CompanyName));
            Assert.Equal("+44 20 7946 0101", ada.Fields.Single(f => f.Descriptor.FieldType == FieldType.Telephone).Value);
            Assert.Equal("London", ada.Fields.Single(f => f.Descriptor.WellKnownName == FieldWellKnownName.Address).Value);

            Assert.Equal("Analytical Engines", (await addin.Search(new SearchParameters { Id = "Companies:5001" })).Single().CompanyName);
            // A Deals id is a type the add-in cannot open, so the action throws instead of showing
            // anything.
            var e = await Assert.ThrowsAsync<InvalidOperationException>(() => addin.DoAction(new AddinAction(new AddressBookRecord(ada.Type, "Deals:1"), LegacyAddin.ShowContactAction)));
            Assert.Contains("Do not know how to pop Deals", e.Message);
            await addin.Unload();
        }

        [Fact]
        public void EachAddinsPage_OpensAsTheAddinOffersIt() => OnUiThread(() =>
        {
            // Autotask's page is an older UserControl (Config, Test), shown in the host's dialog.
            var autotask = (LegacyConfiguration)Create("Addins.Autotask").Addin.CreateConfiguration();
            // Exactly one title is expected, so any extra window, such as a sign-in, fails the
            // test.
            var titles = ShowPage(autotask, dialog =>
            {
                Field<TextBox>(dialog.Controls.OfType<cfgAutotask>().Single(), "textBoxUsername").Text = "agent";
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(new[] { "Autotask - Configuration" }, titles);
            Assert.Equal("agent", autotask.Config["Username"]);

            // Salesforce has its own settings dialog.
            var salesforce = (LegacyConfiguration)Create("Addins.SalesForce").Addin.CreateConfiguration();
            titles = ShowPage(salesforce, dialog =>
            {
                // Salesforce keeps its page in a private field named "page" rather than as a child
                // control found by type.
                Field<TextBox>(Field<cfgSalesForce>(dialog, "page"), "textBoxUser").Text = "alice@example.com";
                ((Button)dialog.AcceptButton).PerformClick();
            });
            Assert.Equal(new[] { "Salesforce CRM" }, titles);
            Assert.Equal("alice@example.com", salesforce.Config["user"]);

            // Zoho CRM with nothing configured yet shows its page, not the sign-in.
            titles = ShowPage(Create("Addins.ZohoCrm").Addin.CreateConfiguration(), dialog => dialog.DialogResult = DialogResult.Cancel);
            Assert.Equal(new[] { "Zoho CRM - Configuration" }, titles);
        });

        [Fact]
        public async Task WithoutTheirService_AddinsGiveTheirOwnError()
        {
            // SuperOffice Online with no entities chosen: its cache is empty.
            var (superOffice, _) = Create("Addins.SuperOfficeOnline");
            var ops = await superOffice.GetCursor(new CursorParameters()).MoveNext(CancellationToken.None);
            // Even with nothing to cache, the cursor still opens with a single Reset.
            Assert.Equal(CursorOperationType.Reset, Assert.Single(ops).OperationType);

            // Salesforce without a saved (machine-protected) password takes its encrypted one and logs in.
            var config = new dbPacket("Config");
            config["user"] = "127.0.0.1:alice@example.com";
            config["EncryptedPassword"] = Utility.EncryptAes("secret", "Salesforce");
            var (salesforce, storage) = Create("Addins.SalesForce", config);
            var log = new List<string>();
            // Subscribed before Load, so the row written during the failed login is caught.
            salesforce.Legacy.LogRowAdded += (s, row) => log.Add(row);
            // No server is started here, so the login has to fail.
            await Assert.ThrowsAsync<InvalidOperationException>(() => salesforce.Load(storage));
            Assert.StartsWith("ERROR: Login failed while calling login", log.First());
        }

        [Fact]
        public void TestApp_CreatesTheClassBoxesAddin_FillsItsCache_AndShowsAFailureAtOnce() => OnUiThread(() =>
        {
            // Without the remembered settings, the form starts with no add-in or instance chosen.
            File.Delete(Path.Combine(Path.GetTempPath(), "TELLEREN.settings.json"));
            var server = new HubSpotServer();
            global::Addins.Properties.Settings.Default.HubspotApiUrl = $"http://127.0.0.1:{server.Start(0)}/";
            using (server)
            using (var form = new MainForm())
            {
                form.Show();
                var addins = Field<ComboBoxEx>(form, "comboBoxAddin");
                WaitFor(() => addins.Enabled && Field<object>(form, "_demo") != null);

                // Mirage at the top, HubSpot picked in the class box: Create makes HubSpot.
                addins.SelectedItem = addins.AllItems.Cast<CrmAddinInfo>().Single(i => i.Type.TypeFullName == "Addins.Mirage");
                var classes = Field<ComboBox>(form, "comboBoxClass");
                // The class box, not the add-in list, decides what Create makes.
                classes.SelectedIndex = classes.FindStringExact("Addins.Hubspot");
                Field<Button>(form, "buttonCreate").PerformClick();
                WaitFor(() => Field<Button>(form, "buttonLoad").Enabled);
                var addin = Field<LegacyAddin>(form, "_addin");
                Assert.IsType<Hubspot>(addin.Legacy);

                // Its key as its page keeps it; loaded, the Cache button reads the whole cache.
                var config = new dbPacket("Config");
                config["EncryptedPassword"] = Utility.EncryptAes("demo-key", "Hubspot");
                config.get_SubPacket("entities").AppendValues("Contacts,Companies");
                // Written through the form's own factory under the instance's id, before Load, so
                // Load reads this config.
                Field<IKeyValueStorageFactory>(form, "_keyValueStorageFactory").GetCrmAddinStorage(addin.Id).SetString(LegacyAddin.ConfigKey, config.OuterXml).Wait();
                Field<Button>(form, "buttonLoad").PerformClick();
                Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tabPageCursor");
                var cache = Field<Button>(form, "buttonCache");
                WaitFor(() => cache.Enabled);
                cache.PerformClick();
                var log = Field<ObjectTreeView>(form, "_treeView1");
                WaitFor(() => log.Nodes.Cast<TreeNode>().Any(n => n.Text.StartsWith("Reached end of cursor")));
                // Three records reached the cache: two contacts and one company, as in the Run
                // test.
                Assert.StartsWith("Progress: 3 added", Field<Label>(form, "labelCursorProgress").Text);

                // With the service gone the cache fails: its exception shows at once, its properties when opened.
                server.Dispose();
                cache.PerformClick();
                WaitFor(() => log.Nodes.Cast<TreeNode>().Any(n => n.Text.StartsWith("CACHE FAILED")));
                var failed = log.Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("CACHE FAILED"));
                // The failure node shows the exception's properties only once it is opened.
                failed.Expand();
                Assert.Contains(failed.Nodes.Cast<TreeNode>(), n => n.Text.StartsWith("Message = Legacy cache failed"));
            }
        });
    }
}
