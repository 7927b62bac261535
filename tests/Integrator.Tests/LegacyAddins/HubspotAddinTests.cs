using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Addins;
using IXRIRIX.Common.CrmAddin;
using StubServers.Crm;
using UCClient;
using Xunit;
using static Integrator.Tests.TestApp.LegacyAddinTests;

namespace Integrator.Tests.LegacyAddins
{
    /// <summary>The legacy HubSpot add-in through CrmAddin.Legacy against the HubSpot stand-in on 127.0.0.1, with a key the service rejects.</summary>
    public class HubspotAddinTests
    {
        [Fact]
        public async Task RejectedKeyEndsTheCacheEmptyAndLogsTheError()
        {
            using (var server = new HubSpotServer())
            {
                global::Addins.Properties.Settings.Default.HubspotApiUrl = $"http://127.0.0.1:{server.Start(0)}/";
                var config = new dbPacket("Config");
                config["EncryptedPassword"] = Utility.EncryptAes("wrong-key", "Hubspot");
                config.get_SubPacket("entities").AppendValues("Contacts,Companies");
                var (addin, storage) = Create("Addins.Hubspot", config);
                var log = new List<string>();
                addin.Legacy.LogRowAdded += (s, row) => log.Add(row);
                await addin.Load(storage);
                // The portal id lookup fails with the rejected key, but Load still completes.
                Assert.Contains("Could not get portal id. Popping may not work.", log);
                var ops = await addin.GetCursor(new CursorParameters()).MoveNext(CancellationToken.None);
                // The cursor's first move gives one Reset and nothing else, so the cache ends
                // empty.
                Assert.Equal(CursorOperationType.Reset, Assert.Single(ops).OperationType);
                // The error is logged once for each entity, Contacts and Companies.
                Assert.Equal(2, log.Count(l => l == "Error caching page: The API key provided is invalid."));
            }
        }
    }
}
