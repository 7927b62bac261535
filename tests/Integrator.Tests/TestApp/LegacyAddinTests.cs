using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;
using TextBox = System.Windows.Forms.TextBox;
using CrmAddin.Legacy;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Storage;
using UCClient;
using Xunit;

namespace Integrator.Tests.TestApp
{
    /// <summary>A small legacy directory: its contacts come from the configured "Entries" (name;company;phone, '|' between).</summary>
    public class TestLegacyDirectory : ContactsBase
    {
        private List<ContactHelper.Contact> _contacts;
        private int _next;

        public static readonly List<string> Shown = new List<string>();

        protected override void LoadCore() =>
            _contacts = Config.get_Value("Entries", "").ToString().Split('|').Select((e, i) =>
            {
                var parts = e.Split(';');
                var c = new ContactHelper.Contact { Id = "C" + i, ContactName = parts[0], CompanyName = parts[1] };
                c.Telephones.Add(new ContactHelper.TelephoneNumber(ContactHelper.TelephoneNames.Work, parts[2]));
                var address = new ContactHelper.Address { Town = "Leeds", PostalCode = "LS1" };
                address.AddStreet("1 Park Row");
                c.Addresses.Add(address);
                return c;
            }).ToList();

        protected override dbPacket ConfigurationControls =>
            new dbPacket(XmlHelper.StringToElement("<ConfigurationControls><Page1><Id>ConfigTestDirectory</Id><Name>Directory</Name></Page1></ConfigurationControls>"));

        protected override object GetPropertyCore(string name) =>
            name == "CAPABILITIES" ? new dbPacket("Capabilities", "Cache=Yes,Live=Yes")
            : name == "ConfigTestDirectory" ? ConfigPage ?? (ConfigPage = new TestDirectoryPage())
            : null;

        /// <summary>Matches stored numbers by their national significant part, as the directory keeps them ("0113 496 0000").</summary>
        protected override dbResult FindCore(SearchParameters search)
        {
            var results = new SearchResults();
            foreach (var c in _contacts.Where(c => new string(c.Telephones[0].Number.Where(char.IsDigit).ToArray()).TrimStart('0') == search.Telephone?.SignificantNumber))
                results.Add(c);
            return results;
        }

        protected override dbPacket GetContactDataCore(string id) => _contacts.FirstOrDefault(c => c.Id == id)?.Packet;

        protected override dbResult ActionShowContact(string id)
        {
            Shown.Add(id);
            return ErrSuccess;
        }

        protected override void CacheStartCore() => _next = 0;

        protected override dbResult CacheRecordCore() => _next < _contacts.Count ? new dbResult("SUCCESS", _contacts[_next++].Packet) : EndOfCache;
    }

    /// <summary>The directory's configuration page: the entries in one box; Test counts them.</summary>
    public class TestDirectoryPage : global::Addins.ConfigBase
    {
        public readonly TextBox Entries = new TextBox();

        public string Tested;

        public TestDirectoryPage() => Controls.Add(Entries);

        public override dbPacket ConfigCore
        {
            get
            {
                var config = base.ConfigCore;
                config["Entries"] = Entries.Text;
                return config;
            }
            set => Entries.Text = value?.get_Value("Entries", "").ToString();
        }

        public override void Test() => Tested = Entries.Text.Split('|').Length + " entries";
    }

    /// <summary>Job 17 (legacy part): a legacy directory add-in through CrmAddin.Legacy.</summary>
    public class LegacyAddinTests
    {
        [Fact]
        public void LegacyAddin_IsConfiguredOnItsPage_LooksUpByNumber_CachesAndShowsTheContact() => TellerenAppTests.OnUiThread(() =>
        {
            var storage = new FileKeyValueStorageFactory(new FileName(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")))).GetCrmAddinStorage("legacy-1");
            var type = new CrmAddinType(typeof(TestLegacyDirectory).FullName, typeof(TestLegacyDirectory).Assembly.Location, true);
            using (var addin = new LegacyAddin("legacy-1", type, null))
            {
                // Configuration: the page's button shows the add-in's page; the user fills it in, tests it and presses OK.
                var config = addin.CreateConfiguration();
                config.LoadConfig(storage).Wait();
                var pageButton = (IXRIRIX.Common.CrmAddin.Button)config.Controls.Single();
                Assert.Equal("Directory...", pageButton.Label);
                TestDirectoryPage page = null;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    page = dialog?.Controls.OfType<TestDirectoryPage>().Single();
                    if (page == null)
                        return;
                    timer.Stop();
                    page.Entries.Text = "Ann Lee;Acme;0113 496 0000|Bob Ray;Initech;0207 946 0111";
                    dialog.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Test").PerformClick();
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                pageButton.OnClick();
                Assert.Equal("2 entries", page.Tested);
                config.SaveConfig(storage).Wait();
                System.Threading.Tasks.Task.Run(() => Run(addin, storage)).GetAwaiter().GetResult();
            }
        });

        /// <summary>Loaded with the saved configuration: lookup, show contact, cache.</summary>
        private static async System.Threading.Tasks.Task Run(LegacyAddin addin, IKeyValueStorage storage)
        {
            await addin.Load(storage);

            // The caller's number in E.164 with its area: the add-in gets the area's prefixes and finds the national form.
            var caller = new PhoneNumber("+441134960000", "01134960000", "+44 113 496 0000", new Area("44", "United Kingdom", "44"));
            var found = await addin.Search(new IXRIRIX.Common.Core.SearchParameters { TelephoneNumber = caller, Count = 5 });
            var ann = Assert.Single(found);
            Assert.Equal(("C0", "Ann Lee", "Acme"), (ann.Id, ann.ContactName, ann.CompanyName));
            Assert.Equal("0113 496 0000", ann.Fields.Single(f => f.Descriptor.FieldType == FieldType.Telephone).Value);
            Assert.Equal("1 Park Row, Leeds, LS1", ann.Fields.Single(f => f.Descriptor.WellKnownName == FieldWellKnownName.Address).Value);
            Assert.Empty(await addin.Search(new IXRIRIX.Common.Core.SearchParameters { TelephoneNumber = new PhoneNumber("+15550100", "+15550100", "+15550100", null) }));
            Assert.Equal("Bob Ray", (await addin.Search(new IXRIRIX.Common.Core.SearchParameters { Id = "C1" })).Single().ContactName);

            // Opening the record goes to the add-in's show-contact.
            await addin.DoAction(ann.GetActions().Single());
            Assert.Contains("C0", TestLegacyDirectory.Shown);

            // The cache is read whole: Reset, then the records, one page at a time.
            var cursor = addin.GetCursor(new CursorParameters { MaxPageSize = 1 });
            var pages = new List<CursorOperation[]>();
            do
                pages.Add(await cursor.MoveNext(CancellationToken.None));
            while (pages.Last().Length > 0);
            Assert.Equal(new[] { "Reset Add", "Add", "" }, pages.Select(p => string.Join(" ", p.Select(o => o.OperationType))));
            Assert.Equal("Bob Ray", pages[1][0].Record.ContactName);
            await addin.Unload();
        }
    }
}
