using System.Collections.Generic;

namespace IXRIRIX.Common.Core
{
    public static class KeyValueItemDictionaryExtensions
    {
        /// <summary>Adds ready-made items, replacing those with the same key (034 NetSapiensProvider.InitializeConfig).</summary>
        public static void AddRange(this KeyValueItemDictionary dictionary, IEnumerable<KeyValuePair<string, KeyValueItem>> items)
        {
            foreach (var kv in items)
                dictionary[kv.Key] = kv.Value;
        }
    }
}
