using System.Collections.Generic;
using System.Linq;
using Addins;
using StubServers.Crm;
using UCClient;
using Xunit;

namespace Integrator.Tests.LegacyAddins
{
    /// <summary>
    /// The legacy HubSpot add-in driven as the host drives it (Initialize, Load, CacheStart,
    /// CacheRecord until Eof, GetContactData) against the HubSpot stand-in on 127.0.0.1.
    /// </summary>
    public class HubspotAddinTests
    {
        private static (Hubspot addin, List<string> log) Start(HubSpotServer server, string apiKey)
        {
            global::Addins.Properties.Settings.Default.HubspotApiUrl = $"http://127.0.0.1:{server.Start(0)}/";
            var config = new dbPacket("Config");
            config["EncryptedPassword"] = Utility.EncryptAes(apiKey, "Hubspot");
            config.get_SubPacket("entities").AppendValues("Contacts,Companies");
            var addin = new Hubspot();
            var log = new List<string>();
            addin.LogRowAdded += (s, row) => log.Add(row);
            Assert.True(addin.Initialize(config).Success);
            Assert.True(addin.Load().Success);
            return (addin, log);
        }

        private static List<dbResult> Cache(Hubspot addin)
        {
            Assert.True(addin.CacheStart().Success);
            var records = new List<dbResult>();
            for (var r = addin.CacheRecord(); r.get_Value("Eof", "").ToString() != "1"; r = addin.CacheRecord())
            {
                Assert.True(r.Success, r.DebugOutput());
                records.Add(r);
            }
            Assert.True(addin.CacheStop().Success);
            return records;
        }

        [Fact]
        public void CallersNumberIsFoundInTheCacheAndItsRecordFetched()
        {
            using (var server = new HubSpotServer())
            {
                var (addin, log) = Start(server, "demo-key");
                Assert.Contains("Portal id: 4711", log);

                var records = Cache(addin);
                Assert.Equal(new[] { "Contacts:101", "Contacts:102", "Companies:5001" }, records.Select(r => r["Id"].ToString()));

                var caller = records.Single(r => Utility.TestUCResult(r, "0044 20 7946 0101", "", ""));
                Assert.Equal("Ada Lovelace", caller["ContactName"]);
                Assert.Equal("Analytical Engines", caller["CompanyName"]);
                Assert.Equal("Contact", caller["ContactType"]);

                var record = addin.GetContactData(caller["Id"].ToString());
                Assert.Equal("ada@example.com", record["Email"]);
                Assert.Equal("London", record["Address\\Business\\Town"]);
                Assert.Null(addin.GetContactData("Deals:1"));
            }
        }

        [Fact]
        public void RejectedKeyEndsTheCacheEmptyAndLogsTheError()
        {
            using (var server = new HubSpotServer())
            {
                var (addin, log) = Start(server, "wrong-key");
                Assert.Contains("Could not get portal id. Popping may not work.", log);
                Assert.Empty(Cache(addin));
                Assert.Equal(2, log.Count(l => l == "Error caching page: The API key provided is invalid."));
            }
        }
    }
}
