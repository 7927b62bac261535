using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IXRIRIX.Common.IO;
using Newtonsoft.Json;

namespace CrmAddins.Telleren.Properties
{
    /// <summary>
    /// What the test app remembers between runs, kept as JSON in the temp folder: the last add-in
    /// class, and per class its instance ids, the last instance and per instance the time of the
    /// last cache run. Indexing a class or an instance that isn't there yet adds it.
    /// </summary>
    public class TellerenSettings
    {
        private static string FilePath => Path.Combine(FileName.Temp.FullPath, "TELLEREN.settings.json");

        public string LastAddinId { get; set; }

        [JsonProperty]
        private Dictionary<string, AddinSettings> Addins { get; set; } = new Dictionary<string, AddinSettings>();

        public AddinSettings this[string addinClass] => Addins.TryGetValue(addinClass, out var a) ? a : Addins[addinClass] = new AddinSettings();

        public static Task<TellerenSettings> Load() => Task.Run(() =>
            File.Exists(FilePath) ? JsonConvert.DeserializeObject<TellerenSettings>(File.ReadAllText(FilePath)) ?? new TellerenSettings() : new TellerenSettings());

        public Task Save()
        {
            var json = JsonConvert.SerializeObject(this, Formatting.Indented);
            return Task.Run(() => File.WriteAllText(FilePath, json));
        }

        public class AddinSettings
        {
            private string _lastInstanceId;

            public List<string> Instances { get; set; } = new List<string>();

            /// <summary>The instance used last; setting it keeps the id among the saved instances.</summary>
            public string LastInstanceId
            {
                get => _lastInstanceId;
                set
                {
                    _lastInstanceId = value;
                    if (!string.IsNullOrEmpty(value) && !Instances.Contains(value))
                        Instances.Add(value);
                }
            }

            [JsonProperty]
            private Dictionary<string, InstanceSettings> InstanceSettingsById { get; set; } = new Dictionary<string, InstanceSettings>();

            public InstanceSettings this[string instanceId] => InstanceSettingsById.TryGetValue(instanceId, out var i) ? i : InstanceSettingsById[instanceId] = new InstanceSettings();
        }

        public class InstanceSettings
        {
            private string _lastCache;

            /// <summary>Start of the last cache run ("u" format); empty for none (Mono's masked box takes no null).</summary>
            public string LastCache
            {
                get => _lastCache ?? "";
                set => _lastCache = value;
            }
        }
    }
}
