using System;
using System.Linq;
using System.Net.Http;
using Integrator.Tests.Mirage;
using StubServers.Xsi;
using UCClient;
using Xunit;

namespace Integrator.Tests.Client
{
    // The Mirage add-in (017) in the client's pass, with its bridge (001) and the hub stand-in.
    public partial class IntegratorXTests
    {
        /// <summary>
        /// Logged in on the XSI stand-in with the Mirage integration configured as its page saves it (Url
        /// without scheme, participant, token): the add-in's bridge connects to the hub, a call to the user
        /// shows there as ringing, the hub's dial makes the client place the call and the hub hangs it up by its id;
        /// quitting the client unloads the integration, which says Disconnect to the hub before the program ends,
        /// and the stop of its named-pipes server is no failure.
        /// </summary>
        [Fact]
        public void Mirage_CallsReachTheHub_HubsDialPlacesAndHangsUpTheCall()
        {
            var pbx = XsiHttpServer.Demo();
            var hub = MirageServerTests.StartHub(out var url);
            try
            {
                using (var xsi = new XsiHttpServer(pbx))
                using (var http = new HttpClient { BaseAddress = new Uri(url), Timeout = TimeSpan.FromSeconds(20) })
                {
                    Prepare(xsi, null, "");
                    var config = new dbPacket("Config");
                    config["Url"] = new Uri(url).Authority;
                    config["Participant"] = "alice";
                    config["EncryptedToken"] = global::Addins.Utility.EncryptAes("s3cret", "Mirage");
                    AddLegacyIntegration(typeof(global::Addins.Mirage), "Mirage", false, config);
                    var alice = pbx.FindUser("alice@xsi.test");
                    var log = new IXRIRIX.Common.Logging.ListLoggerTarget();
                    IXRIRIX.Common.Logging.Logger.Targets.Add(log);
                    RunPass(() =>
                    {
                        WaitFor(() => MirageServerTests.State(http, s => s["connected"].HasValues).Result["connected"].Any(p => (string)p == "alice"));
                        WaitFor(() => Subscribed(pbx, "alice@xsi.test", "Advanced Call"));
                        pbx.OfferCall("alice@xsi.test", "+15557770000", "Outside Caller");
                        WaitFor(() => MirageServerTests.State(http, s => s["events"].HasValues).Result["events"]
                            .Any(e => (string)e["event"]["Action"] == "ring" && (string)e["event"]["From"] == "+15557770000" && (string)e["event"]["Direction"] == "incoming"));
                        Release(pbx, alice);

                        var dialled = http.PostAsync("/participants/alice/dial?number=1002", null).Result.EnsureSuccessStatusCode();
                        var hubId = dialled.Content.ReadAsStringAsync().Result.Trim('"');
                        bool Placed()
                        {
                            lock (pbx.Sync)
                                return pbx.Calls.Any(c => c.Owner == alice.UserId && c.Personality == "Originator" && (c.RemoteNumber ?? "").EndsWith("1002") && c.State != "Released");
                        }
                        WaitFor(Placed);
                        // The hub hangs up the call it dialled to an extension by its own id: linked, whichever number the line reports first.
                        WaitFor(() => http.PostAsync("/participants/alice/hangup/" + hubId, null).Result.IsSuccessStatusCode);
                        WaitFor(() => !Placed());
                    });
                    IXRIRIX.Common.Logging.Logger.Targets.Remove(log);
                    Assert.DoesNotContain(log.Entries, e => e.Exception != null && e.Member == "CreateAndRun");
                    Assert.Contains("alice", MirageServerTests.State(http, s => true).Result["disconnected"].Select(p => (string)p));
                }
            }
            finally
            {
                hub.Kill();
            }
        }
    }
}
