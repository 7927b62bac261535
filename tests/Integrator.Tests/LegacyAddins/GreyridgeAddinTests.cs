using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Addins;
using CrmAddin.Legacy;
using IXRIRIX.Common.Localization;
using StubServers.Crm;
using UCClient;
using Xunit;
using static Integrator.Tests.TestApp.LegacyAddinTests;
using SearchParameters = IXRIRIX.Common.Core.SearchParameters;

namespace Integrator.Tests.LegacyAddins
{
    /// <summary>
    /// The legacy Greyridge add-in's live lookup of a caller (Lookup → ContactsBase.Find →
    /// ProcessNumbers → FindCore) through CrmAddin.Legacy, against the Greyridge stand-in on 127.0.0.1.
    /// </summary>
    public class GreyridgeAddinTests
    {
        private static async Task<(LegacyAddin Addin, List<string> Log)> Start(GreyridgeServer server, string password)
        {
            var config = new dbPacket("Config");
            config["Url"] = $"http://127.0.0.1:{server.Start(0)}/search";
            config["Username"] = "agent";
            // The add-in takes its password only in encrypted form, so the test encrypts it with
            // the same key name the add-in uses.
            config["EncryptedPassword"] = Utility.EncryptAes(password, "GreyRidge");
            config.get_SubPacket("entities").AppendValues("Customers,Leads");
            var (addin, storage) = Create("Addins.Greyridge", config);
            var log = new List<string>();
            // This subscribes before Load so that rows written while loading are caught too.
            addin.Legacy.LogRowAdded += (s, row) => log.Add(row);
            await addin.Load(storage);
            return (addin, log);
        }

        /// <summary>
        /// The same text fills every form of the number, and Count caps the records returned at 5.
        /// </summary>
        private static SearchParameters Number(string tel) => new SearchParameters { TelephoneNumber = new PhoneNumber(tel, tel, tel, null), Count = 5 };

        [Fact]
        public async Task CallersNumberAndIdGiveTheirContact()
        {
            using (var server = new GreyridgeServer())
            {
                var (addin, _) = await Start(server, "secret");
                var jane = Assert.Single(await addin.Search(Number("01632 960000")));
                Assert.Equal(("Jane Smithson", "Smithson Joinery"), (jane.ContactName, jane.CompanyName));
                Assert.Equal(new[] { "01632 960000", "07700 900001" }, jane.Fields.Where(f => f.Descriptor.Id.StartsWith("Telephone")).Select(f => f.Value));

                // The record again by its id (its url), as the host asks for it later.
                var again = Assert.Single(await addin.Search(new SearchParameters { Id = jane.Id }));
                // Fields are compared as "id=value" pairs in order, so a lookup by id must give
                // the same fields in the same order as the lookup by number.
                Assert.Equal(jane.Fields.Select(f => f.Descriptor.Id + "=" + f.Value), again.Fields.Select(f => f.Descriptor.Id + "=" + f.Value));

                // A name with a place narrows by both; a number nobody has gives no records.
                var found = await addin.Search(new SearchParameters { Names = new[] { "Smi" }, Places = new[] { "LS1" }, Count = 5 });
                Assert.Equal(new[] { "Smithson Joinery" }, found.Select(c => c.CompanyName));
                Assert.Empty(await addin.Search(Number("0999 123456")));
            }
        }

        [Fact]
        public async Task RejectedLogonGivesNoRecordsAndLogsEachSearch()
        {
            using (var server = new GreyridgeServer())
            {
                var (addin, log) = await Start(server, "wrong");
                Assert.Empty(await addin.Search(new SearchParameters { Names = new[] { "Smi" }, Places = new[] { "LS1" }, Count = 5 }));
                // There are two entities times four ways of searching, so eight rows, entity by
                // entity. A refused logon makes each search log Unauthorized and return nothing
                // rather than throw.
                Assert.Equal(new[] { "Customers", "Leads" }.SelectMany(e => new[] { "company name and postcode", "contact name and postcode", "company name and address", "contact name and address" }
                    .Select(by => $"Can't search {e} by {by}: Unauthorized")), log);
            }
        }
    }
}
