/*
 * Connects the application to a cloud service that supplies three kinds of per-user data:
 * configuration values, feature policies and free-text notes. Each kind is a context whose login
 * credentials are recorded in _creds before any request is made. Every request goes through
 * ExecuteWithAccessTokenWithRetryContext, which logs in when needed, keeps one bearer token per
 * username and retries once with a fresh login. A successful fetch is written to that context's
 * local Cache, and a failed fetch falls back to the cached copy. After each login an event system
 * is started that raises ConfigurationChanged and PoliciesChanged and forces re-login when it
 * reports an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Azure.ServiceBus;
using Newtonsoft.Json;
using IXRIRIX.Cloud.Azure.DTO;
using IXRIRIX.Cloud.Azure.Misc;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.Storage;

namespace IXRIRIX.Cloud.Azure
{
    public class AzureCloudProvider : IConfigurationProvider, IProvider, IPolicyProvider, INotesProvider, IDisposable
    {
        /// <summary>
        /// Async lock keyed by username, so requests and logins for one user run one at a time
        /// while different users proceed in parallel.
        /// </summary>
        private readonly AsyncDuplicateLock _lock = new AsyncDuplicateLock();
        /// <summary>
        /// Created on first use, so Dispose can avoid building a client that was never needed.
        /// </summary>
        private readonly Lazy<HttpClient> _httpClient;
        /// <summary>
        /// Bearer tokens keyed by username rather than by context, so config, policy and notes
        /// contexts with the same user share one token.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _tokens = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// One live event system per username; a newer one replaces and disposes the previous one.
        /// </summary>
        private readonly ConcurrentDictionary<string, AzureEventSystem> _eventSystems = new ConcurrentDictionary<string, AzureEventSystem>();
        /// <summary>
        /// Fixed at construction with exactly the three context keys, so indexing with any other
        /// context throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, Cache> _caches;

        public AzureCloudProvider(IKeyValueStorageFactory storageFactory)
        {
            // The 60-second timeout applies to every request this provider makes, logins included.
            _httpClient = new Lazy<HttpClient>(() =>
            {
                var result = HttpClientFactory.Default.CreateHttpClient();
                result.Timeout = TimeSpan.FromSeconds(60);
                return result;
            });
            // Each context gets its own backing file, so config, policy and notes data never
            // overwrite one another.
            _caches = new Dictionary<string, Cache>
            {
                {
                    ConfigProviderContext, new Cache(storageFactory, "azure_cloud_provider_config.cache")
                },
                {
                    PolicyProviderContext, new Cache(storageFactory, "azure_cloud_provider_policy.cache")
                },
                {
                    NotesProviderContext, new Cache(storageFactory, "azure_cloud_provider_notes.cache")
                }
            };
        }

        public string Id => ProviderId;

        /// <summary>
        /// Delegates to the in-memory config dictionary; added items are only sent to the cloud by
        /// SaveConfig.
        /// </summary>
        public KeyValueItem GetOrAddItem(string key, string defaultValue = null) => _cfg.GetOrAddItem(key, defaultValue);

        /// <summary>
        /// These URLs are read from the current branding on every access rather than stored.
        /// </summary>
        public static string NotificationRegisterUrl => Branding.Current.GetString("CloudServicesNotificationUrlString");
        public static string LoginUrl => Branding.Current.GetString("CloudServicesLoginUrlString");
        public static string PolicyUrl => Branding.Current.GetString("CloudServicesPolicyUrlString");
        public static string ConfigUrl => Branding.Current.GetString("CloudServicesConfigurationUrlString");
        public static string NotesUrl => Branding.Current.GetString("CloudServicesNotesUrlString");

        public string Notes { get; set; }

        /// <summary>
        /// Initializes a context's cache once with the username it is first given; later calls
        /// return the same cache even if they pass another user.
        /// </summary>
        private async Task<Cache> InitializeCache(LoginCredentials creds, string context)
        {
            var cache = _caches[context];
            if (cache.HasInitialized)
            {
                return cache;
            }

            await cache.Initialize(creds.Username, false);
            return cache;
        }

        public async Task InitializeNotes(LoginCredentials creds)
        {
            Logger.Trace($@"{nameof(creds)}: {creds}");
            // The credentials must be stored before the request, because
            // ExecuteWithAccessTokenWithRetryContext looks them up by context.
            _creds[NotesProviderContext] = creds;

            var cache = await InitializeCache(creds, NotesProviderContext);

            Dictionary<string, string> record;
            try
            {
                // The fresh record is written to the cache only after the GET succeeds, so the
                // cached copy stays the last known good one.
                record = await ExecuteWithAccessTokenWithRetryContext(NotesProviderContext, async accessToken =>
                                                      {
                                                          var response = await _httpClient.Value.GetForResultAs<ConfigResponseDto>(NotesUrl,
                                                              new Dictionary<string, string>() { { "Authorization", $"Bearer {accessToken}" } });

                                                          cache.Update(NotesCacheKey, response.Record);

                                                          return response.Record;
                                                      }, false);
            }
            catch (Exception e)
            {
                // Any failure, including one after the retry, is logged and replaced by the cached
                // record; with no cached entry the record is null.
                Logger.Exception(e);
                cache.TryGetValue(NotesCacheKey, out var memory, false);
                record = (Dictionary<string, string>)memory;
            }

            // Returns null when the record is null or has no "notes" key, so Notes ends up null
            // rather than throwing.
            string ToNotesValue(Dictionary<string, string> d) => d?.GetValueOrDefault(NotesCacheKey);

            Notes = ToNotesValue(record);
        }

        public async Task InitializeConfig(LoginCredentials creds)
        {
            Logger.Trace($@"{nameof(creds)}: {creds}");
            // Credentials are stored even when cloud config is disabled, so a later SaveConfig
            // still finds this context's credentials.
            _creds[ConfigProviderContext] = creds;
            if (UcEnvironment.NoCloudConfig)
            {
                Logger.Info("NO CLOUD CONFIG OPTION!");
                return;
            }

            var cache = await InitializeCache(creds, ConfigProviderContext);

            Dictionary<string, string> record;
            try
            {
                // Same fetch-and-cache pattern as the notes context, using the config URL and
                // cache key.
                record = await ExecuteWithAccessTokenWithRetryContext(ConfigProviderContext, async accessToken =>
                                                      {
                                                          var response = await _httpClient.Value.GetForResultAs<ConfigResponseDto>(ConfigUrl,
                                                              new Dictionary<string, string>() { { "Authorization", $"Bearer {accessToken}" } });
                                                          cache.Update(ConfigCacheKey, response.Record);
                                                          return response.Record;
                                                      }, false);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                cache.TryGetValue(ConfigCacheKey, out var memory, false);
                record = (Dictionary<string, string>)memory;
            }

            // Cloud values are Base64-encoded; SaveConfig encodes them again with ToBase64 before
            // sending.
            KeyValueItem FromBase64(KeyValuePair<string, string> s) => new KeyValueItem(s.Key, s.Value.FromBase64());

            // Keys starting with an underscore are dropped, so they never reach _cfg. Example: a
            // record with "_meta" and "volume" yields only "volume".
            var dict = record?
                       .Where(w => !w.Key.StartsWith("_"))
                       .ToDictionary(key => key.Key, FromBase64);
            // Clearing first means a null record, when both the cloud and the cache fail, leaves
            // the config empty instead of stale.
            _cfg.Clear();
            if (dict != null)
            {
                _cfg.AddRange(dict);
            }
        }

        private readonly KeyValueItemDictionary _cfg = new KeyValueItemDictionary();

        public IEnumerable<KeyValueItem> Items => _cfg.Values;

        public async Task SaveNotes()
        {
            // The notes dictionary has the same single-key shape that InitializeNotes reads back.
            var dict = new Dictionary<string, string>
            {
                { NotesCacheKey, Notes }
            };

            try
            {
                // Needs the notes context credentials set by InitializeNotes; without them the
                // lookup throws and the exception is only logged here.
                await ExecuteWithAccessTokenWithRetryContext(NotesProviderContext, async accessToken =>
                                                             {
                                                                 Logger.Debug(await _httpClient.Value.PostJsonForResultAsString(NotesUrl, dict, new Dictionary<string, string>
                                                                                                                                                       {
                                                                                                                                                           { "Authorization", $"Bearer {accessToken}" }
                                                                                                                                                       }));
                                                                 return true;
                                                             }, false);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            finally
            {
                // The cache is updated in finally, so local notes keep the latest text even when
                // the upload failed.
                _caches[NotesProviderContext].Update(NotesCacheKey, dict);
            }
        }

        public async Task SaveConfig()
        {
            Logger.Trace();
            // Each value is Base64-encoded, mirroring the decoding in InitializeConfig.
            var dict = _cfg.ToDictionary(d => d.Value.Key, d => d.Value.Value.ToBase64());
            try
            {
                await ExecuteWithAccessTokenWithRetryContext(ConfigProviderContext, async accessToken =>
                                                             {
                                                                 Logger.Debug(await _httpClient.Value.PostJsonForResultAsString(ConfigUrl, dict, new Dictionary<string, string>
                                                                                                                                                  {
                                                                                                                                                      { "Authorization", $"Bearer {accessToken}" }
                                                                                                                                                  }));
                                                                 return true;
                                                             }, false);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
            finally
            {
                // As with notes, the cache receives the encoded dictionary whether or not the
                // upload succeeded.
                _caches[ConfigProviderContext].Update(ConfigCacheKey, dict, -1);
            }

            // Runs after the exception is swallowed, so changes are committed locally even if the
            // cloud did not accept them.
            _cfg.CommitChanges();
        }


        public Task DiscardChanges()
        {
            _cfg.DiscardChanges();
            return Task.CompletedTask;
        }

        public event EventHandler ConfigurationChanged;

        private async Task InitializeEventSystem(string username)
        {
            // Uses the token just stored for this username, so it must be called after a
            // successful login.
            var system = new AzureEventSystem(_tokens[username],  _httpClient.Value);
            system.ConfigurationUpdated += OnConfigurationUpdated;
            system.PoliciesUpdated += OnPoliciesUpdated;
            system.Exception += EventSystemOnException;
            try
            {
                // Only after Initialize succeeds is the system stored, replacing and disposing any
                // earlier one for the same user.
                await system.Initialize();
                _eventSystems.AddOrUpdate(username, x => system, (s, s1) =>
                                                                 {
                                                                     // Only the Exception handler is detached from the
                                                                     // replaced system before it is disposed.
                                                                     s1.Exception -= EventSystemOnException;
                                                                     s1.Dispose();
                                                                     return system;
                                                                 });
            }
            catch
            {
                // A system that failed to initialize is disposed and never stored, and the failure
                // reaches the caller's login path.
                system.Dispose();
                throw;
            }
        }

        private void EventSystemOnException(object sender, ExceptionReceivedEventArgs e)
        {
            // Snapshot of the contexts that have credentials, so each is forced to log in again
            // with a new token and event system.
            var keys = _creds.Keys.ToArray();
            // The tasks start when created and are not awaited, so the handler returns at once;
            // the per-username lock keeps contexts of one user logging in one after another.
            var task = Task.WhenAll(keys.Select(s =>
                                                    ExecuteWithAccessTokenWithRetryContext(s, s1 => Task.FromResult(true)
                                                                                           , true)));
            Task.Run(() => task);
        }

        private void OnPoliciesUpdated(object sender, EventArgs e)
        {
            PoliciesChanged?.Invoke(this, e);
        }

        private void OnConfigurationUpdated(object sender, EventArgs e)
        {
            ConfigurationChanged?.Invoke(this, e);
        }

        private Task<LoginResponseDto> Login(LoginCredentials creds)
        {
            // Token is null when the credentials carry no access token, so the login relies on
            // username, partner and password.
            var result = _httpClient.Value.PostJsonForResultAs<LoginResponseDto>(LoginUrl, new LoginRequestDto
            {
                Username = creds.Username,
                Partner = creds.PartnerId,
                Password = creds.Password,
                Token = creds.AccessToken?.Value.ToString()
            });
            return result;
        }

        private async Task<T> ExecuteWithAccessTokenWithRetryContext<T>(string context, Func<string, Task<T>> callback, bool force = false)
        {
            Logger.Trace($"context: {context}");
            // if the login credentials are null for that context we have an error in code logic
            _creds.ThrowIfNull("creds!");
            var creds = _creds[context];
            var username = creds.Username;
            // Holding the lock across login, event-system start and callback stops two calls from
            // logging in the same user at once.
            using (await _lock.LockAsync(username))
            {
                var accessToken = _tokens.GetValueOrDefault(username);
                // force is true only from EventSystemOnException, which replaces a token even when
                // one is present.
                if (accessToken == null || force)
                {
                    Logger.Debug($@"No access token for {username} (context: {context}) - trying to get one");

                    var response = await Login(creds);
                    accessToken = response.AccessToken;
                    _tokens[username] = accessToken;

                    Logger.Debug($@"Access token for {username}  (context: {context}) received");
                    Logger.Debug($@"Initializing event system for {username}");
                    await InitializeEventSystem(username);
                }


                try
                {
                    // Any exception from the callback, not only an authorization failure, leads to
                    // one re-login and one retry.
                    return await callback(accessToken);
                }
                catch
                {
                    Logger.Debug($@"Retrying getting access token for {username} (context: {context})");

                    // Example: an expired token makes the first GET throw; a new login stores a
                    // new token, restarts the event system and repeats the GET. A second failure
                    // propagates to the caller.
                    var response = await Login(creds);
                    accessToken = response.AccessToken;
                    _tokens[username] = accessToken;

                    Logger.Debug($@"New Access token for context for {username} (context: {context}) received");
                    Logger.Debug($@"Initializing event system for {username}");
                    await InitializeEventSystem(username);
                    return await callback(accessToken);
                }
            }
        }

        public async Task<Policy[]> GetPolicies(LoginCredentials creds)
        {
            Logger.Trace($@"{nameof(creds)}: {creds}");
            // Stored before the NoCloudConfig check, as in InitializeConfig, so the policy context
            // can still log in later.
            _creds[PolicyProviderContext] = creds;

            if (UcEnvironment.NoCloudConfig)
            {
                Logger.Info("NO CLOUD CONFIG OPTION!");
                // Returns null here, whereas a missing policy response further down returns an
                // empty array.
                return null;
            }
            var cache = await InitializeCache(creds, PolicyProviderContext);

            PolicyResponseDto policies;
            try
            {
                policies = await ExecuteWithAccessTokenWithRetryContext(PolicyProviderContext, async accessToken =>
                                                                        {
                                                                            var response = await _httpClient.Value.GetForResultAs<PolicyResponseDto>(PolicyUrl,
                                                                                new Dictionary<string, string>
                                                                                {
                                                                                    { "Authorization", $"Bearer {accessToken}" }
                                                                                });
                                                                            // The whole response object is cached, so the
                                                                            // fallback below casts back to PolicyResponseDto.
                                                                            cache.Update(PolicyCacheKey, response);
                                                                            return response;
                                                                        });
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                cache.TryGetValue(PolicyCacheKey, out var policiesMemory, false);
                policies = (PolicyResponseDto)policiesMemory;
            }

            if (policies != null)
            {
                //policies not in the map give back null and are filtered out after Select.
                return policies.Policy.ToEnumerableWithNullCheck().Select(s =>
                {
                    // The lookup ignores case, so an id like "crm" maps to ControlledFeature.CRM;
                    // ids with no entry are dropped.
                    if (PolicyToControlledFeatureMap.TryGetValue(s.Id, out var mappedFeature))
                        return new Policy
                        {
                            Id = s.Id,
                            PolicyFeature = mappedFeature,
                            Name = s.Name,
                            IsActive = s.Value
                        };

                    return null;
                }).Where(w => w != null).ToArray();
            }

            // Reached when neither the cloud nor the cache supplied a response.
            return new Policy[0];
        }

        public event EventHandler PoliciesChanged;

        /// <summary>
        ///     This should match the names in the 'Policy.Id' array from the cloud json
        /// </summary>
        private static readonly Dictionary<string, ControlledFeature> PolicyToControlledFeatureMap = new Dictionary<string, ControlledFeature>(StringComparer.OrdinalIgnoreCase)
        {
            {"Configuration", ControlledFeature.Configuration },
            {"CRM", ControlledFeature.CRM },
            {"CRMPlus", ControlledFeature.CRMPlus },
            {"Login", ControlledFeature.Login },
            {"API", ControlledFeature.API },
            {"Bluetooth", ControlledFeature.Bluetooth },
            {"Busylight", ControlledFeature.Busylight },
            {"CustomEvents", ControlledFeature.CustomEvents },
            {"ScreenRead", ControlledFeature.ScreenRead },
            {"AddressBook", ControlledFeature.AddressBook },
            {"CallHistory", ControlledFeature.CallHistory },
            {"Features", ControlledFeature.Features },
            {"Password", ControlledFeature.Password },
            {"Presence", ControlledFeature.Presence },
            {"Toolbar", ControlledFeature.Toolbar },
            {"Acd", ControlledFeature.Acd },
            {"AcdAgentState", ControlledFeature.AcdAgentState },
            {"AcdCallOutcome", ControlledFeature.AcdCallOutcome },
            {"AcdOutgoingNumber", ControlledFeature.AcdOutgoingNumber },
            {"Conference", ControlledFeature.Conference },
            {"OthersCalls", ControlledFeature.OthersCalls },
            {"Photos", ControlledFeature.Photos },
            {"OwnPhoto", ControlledFeature.OwnPhoto },
            {"CloudContacts", ControlledFeature.CloudContacts },
            {"CCPrivateRead", ControlledFeature.CCPrivateRead },
            {"CCPrivateWrite", ControlledFeature.CCPrivateWrite },
            {"CCSharedRead", ControlledFeature.CCSharedRead },
            {"CCSharedWrite", ControlledFeature.CCSharedWrite },
            {"CRMNewContact", ControlledFeature.CRMNewContact },
            {"CRMActivity", ControlledFeature.CRMActivity },
        };

        public void Dispose()
        {
            // Each cache is disposed and the dictionary emptied, so any later cache lookup throws
            // KeyNotFoundException.
            foreach (var kvPair in _caches)
            {
                kvPair.Value.Dispose();
            }
            _caches.Clear();

            // Checking IsValueCreated avoids creating an HttpClient just to dispose it.
            if (_httpClient.IsValueCreated)
            {
                _httpClient.Value.Dispose();
            }
        }

        public const string ProviderId = "AzureCloudProvider";
        /// <summary>
        /// Context names double as keys in both _caches and _creds.
        /// </summary>
        private const string ConfigProviderContext = nameof(ConfigProviderContext);
        private const string PolicyProviderContext = nameof(PolicyProviderContext);
        private const string NotesProviderContext = nameof(NotesProviderContext);
        private const string ConfigCacheKey = "config";
        private const string PolicyCacheKey = "policy";
        private const string NotesCacheKey = "notes";

        /// <summary>
        /// Filled by InitializeNotes, InitializeConfig and GetPolicies; a later call for the same
        /// context replaces the earlier credentials.
        /// </summary>
        private readonly Dictionary<string, LoginCredentials> _creds = new Dictionary<string, LoginCredentials>();
    }
}
