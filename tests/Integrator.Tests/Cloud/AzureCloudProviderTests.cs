using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Cloud.Azure;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Storage;
using StubServers.Cloud;
using Xunit;

namespace Integrator.Tests.Cloud
{
    /// <summary>AzureCloudProvider (003) against the cloud stand-in, with its caches in a temporary folder.</summary>
    [Collection("CommonStatics")]
    public class AzureCloudProviderTests : IDisposable
    {
        private readonly CloudServer _server = new CloudServer();
        private readonly string _root = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
        private readonly LoginCredentials _alice = new LoginCredentials { Username = "alice", Password = "secret1", PartnerId = "stub" };

        public AzureCloudProviderTests()
        {
            var url = $"http://127.0.0.1:{_server.Start(0)}/api/";
            Branding.Load(ApplicationInfoBranding.LoadFromString(
                $"CloudServicesLoginUrlString={url}login\nCloudServicesConfigurationUrlString={url}configuration\nCloudServicesPolicyUrlString={url}policies\n" +
                $"CloudServicesNotesUrlString={url}notes\nCloudServicesNotificationUrlString={url}notifications"));
        }

        public void Dispose()
        {
            _server.Dispose();
            // Cleanup failures are swallowed so a cache file still held open does not fail the
            // test.
            try { Directory.Delete(_root, true); } catch { }
        }

        /// <summary>
        /// Every provider built here shares _root, and the offline half of the second test relies
        /// on reading those caches.
        /// </summary>
        private AzureCloudProvider NewProvider() => new AzureCloudProvider(new FileKeyValueStorageFactory(new FileName(_root)));

        private static async Task Within(TaskCompletionSource<bool> done, string what)
        {
            // A 15-second ceiling makes a lost Service Bus message fail the test instead of
            // hanging it.
            Assert.True(await Task.WhenAny(done.Task, Task.Delay(15000)) == done.Task, what);
        }

        [Fact]
        public async Task LogsInOnceAndReadsSavesConfigurationPoliciesAndNotesWithChangeEvents()
        {
            var user = _server.Users["alice"];
            // Configuration values are stored base64-encoded. The _Revision entry is not surfaced
            // among Items, as the next assertion shows.
            user.Configuration = new Dictionary<string, string> { { "Language", "de".ToBase64() }, { "_Revision", "Nw==" } };
            // Notes are stored as plain text, unlike configuration values.
            user.Notes = new Dictionary<string, string> { { "notes", "call Bob back" } };
            using (var provider = NewProvider())
            {
                await provider.InitializeConfig(_alice);
                Assert.Equal(new[] { "Language=de" }, provider.Items.Select(i => i.ToString()));

                var policies = await provider.GetPolicies(_alice);
                Assert.Equal(new[] { "Configuration:True", "CRM:True", "Presence:False" },
                    policies.Select(p => $"{p.PolicyFeature}:{p.IsActive}"));
                Assert.Equal("CRM integration", policies[1].Name);

                // the POSTs carry the same bearer token as the GETs: no second login
                provider.GetOrAddItem("Language").Value = "fr";
                // Passing a value adds a new item. The server sees it encoded the same way as
                // Language.
                provider.GetOrAddItem("Toolbar", "on");
                await provider.SaveConfig();
                Assert.Equal("fr".ToBase64(), user.Configuration["Language"]);
                Assert.Equal("on", user.Configuration["Toolbar"].FromBase64());
                // A successful save clears IsChanged on the saved items.
                Assert.False(provider.GetOrAddItem("Language").IsChanged);

                await provider.InitializeNotes(_alice);
                Assert.Equal("call Bob back", provider.Notes);
                provider.Notes = "done";
                await provider.SaveNotes();
                Assert.Equal("done", user.Notes["notes"]);
                // Config, policies and notes together took a single login.
                Assert.Equal(1, user.Logins);

                // a policy changed by the administrator arrives through the Service Bus subscription
                var changed = new TaskCompletionSource<bool>();
                provider.PoliciesChanged += (s, e) => changed.TrySetResult(true);
                _server.SetPolicy("alice", "Presence", true);
                await Within(changed, "PoliciesChanged");
                Assert.True((await provider.GetPolicies(_alice)).Single(p => p.PolicyFeature == ControlledFeature.Presence).IsActive);
            }
        }

        [Fact]
        public async Task LogsInAgainOn401AndFallsBackToItsCachesWhenTheServiceIsDown()
        {
            using (var provider = NewProvider())
            {
                // A rejected login does not throw; the provider just starts with no items.
                var wrong = await Record.ExceptionAsync(() => provider.InitializeConfig(new LoginCredentials { Username = "alice", Password = "wrong" }));
                Assert.Null(wrong);
                Assert.Empty(provider.Items);

                await provider.InitializeConfig(_alice);
                await provider.GetPolicies(_alice);
                // With the tokens expired, the next save gets a 401, so the provider logs in
                // again. That is why Logins reaches 2.
                _server.ExpireTokens();
                provider.GetOrAddItem("Language", "it");
                await provider.SaveConfig();
                Assert.Equal("it".ToBase64(), _server.Users["alice"].Configuration["Language"]);
                Assert.Equal(2, _server.Users["alice"].Logins);
            }

            // With the server gone, a new provider over the same cache root must serve the last
            // saved config and policies.
            _server.Dispose();
            using (var offline = NewProvider())
            {
                await offline.InitializeConfig(_alice);
                Assert.Equal("it", offline.GetOrAddItem("Language").Value);
                var policies = await offline.GetPolicies(_alice);
                Assert.Equal(3, policies.Length);
                // Presence still shows the cached value, inactive, as the server had it before.
                Assert.False(policies.Single(p => p.PolicyFeature == ControlledFeature.Presence).IsActive);
            }
        }
    }
}
