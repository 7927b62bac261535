using System.Collections.Generic;
using System.Linq;
using Addins;
using StubServers.Crm;
using UCClient;
using Xunit;

namespace Integrator.Tests.LegacyAddins
{
    /// <summary>
    /// The legacy Greyridge add-in's live lookup of a caller (Lookup → ContactsBase.Find →
    /// ProcessNumbers → FindCore) against the Greyridge stand-in on 127.0.0.1.
    /// </summary>
    public class GreyridgeAddinTests
    {
        private static Greyridge Start(GreyridgeServer server, string password, List<string> log)
        {
            var config = new dbPacket("Config");
            config["Url"] = $"http://127.0.0.1:{server.Start(0)}/search";
            config["Username"] = "agent";
            config["EncryptedPassword"] = Utility.EncryptAes(password, "GreyRidge");
            config.get_SubPacket("entities").AppendValues("Customers,Leads");
            var addin = new Greyridge();
            addin.LogRowAdded += (s, row) => log.Add(row);
            Assert.True(addin.Initialize(config).Success);
            Assert.True(addin.Load().Success);
            return addin;
        }

        [Fact]
        public void CallersNumberGivesTheirContact()
        {
            using (var server = new GreyridgeServer())
            {
                var addin = Start(server, "secret", new List<string>());
                var result = addin.Lookup(new dbValues("Telephone=01632 960000,StdAccess=0,InternationalAccess=00,MaxRows=5"));
                Assert.True(result.Success, result.DebugOutput());
                var contacts = result.get_SubPacket("Entities", false).SubPackets.ToList();
                var contact = Assert.Single(contacts);
                Assert.Equal("Jane Smithson", contact["ContactName"]);
                Assert.Equal("Smithson Joinery", contact["CompanyName"]);
                Assert.Equal("Contact", contact["ContactType"]);
                Assert.Equal("07700 900001", contact["Telephone\\Mobile"]);

                // A name with a place narrows by both; a number nobody has gives NODATA.
                result = addin.Lookup(new dbValues("Who=Smi,Where=LS1,MaxRows=5"));
                Assert.Equal(new[] { "Smithson Joinery" }, result.get_SubPacket("Entities", false).SubPackets.Select(c => c["CompanyName"].ToString()));
                result = addin.Lookup(new dbValues("Telephone=0999 123456,MaxRows=5"));
                Assert.Equal("NODATA", result.ErrorCode);
            }
        }

        [Fact]
        public void RejectedLogonGivesNoDataAndLogsEachEntity()
        {
            using (var server = new GreyridgeServer())
            {
                var log = new List<string>();
                var addin = Start(server, "wrong", log);
                var result = addin.Lookup(new dbValues("Telephone=01632 960000,MaxRows=5"));
                Assert.Equal("NODATA", result.ErrorCode);
                Assert.Equal(new[] { "Can't search Customers by company name and postcode: Unauthorized", "Can't search Leads by company name and postcode: Unauthorized" }, log);
            }
        }
    }
}
