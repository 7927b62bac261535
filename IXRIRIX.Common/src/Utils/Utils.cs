using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace IXRIRIX.Common.Utils
{
    public static class TaskUtils
    {
        /// <summary>Waits for all the tasks; their failures are ignored.</summary>
        public static Task SilentWhenAll(params Task[] tasks) => tasks.SilentWhenAll();

        /// <summary>
        /// The sequence is materialized once. The tasks are then awaited in order, so this
        /// completes when all are done, swallowing failures and cancellations.
        /// </summary>
        public static async Task SilentWhenAll(this IEnumerable<Task> tasks)
        {
            foreach (var t in tasks.ToArray())
            {
                try
                {
                    await t.ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // ignored by design
                }
            }
        }
    }

    public static class DictionaryUtils
    {
        public static Dictionary<string, string> CreateStringDictionary() => new Dictionary<string, string>();

        public static Dictionary<string, string> CreateStringDictionaryAndAdd(string key, string value)
            => new Dictionary<string, string> { [key] = value };

        public static Dictionary<TK, TV> CreateDictionaryAndAdd<TK, TV>(TK key, TV value)
            => new Dictionary<TK, TV> { [key] = value };
    }

    public static class DateTimeUtils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The result is UTC.
        /// </summary>
        public static DateTime DateTimeFromUnixTimestampSeconds(long seconds) => Epoch.AddSeconds(seconds);

        public static DateTime DateTimeFromUnixTimestampMillis(long millis) => Epoch.AddMilliseconds(millis);
    }

}

namespace IXRIRIX.Common.Misc
{
    public static class AlwaysRandom
    {
        private static readonly Random Random = new Random();

        public static int Next(int min, int max)
        {
            // System.Random is not thread-safe, so every use is serialized on it.
            lock (Random) return Random.Next(min, max);
        }

        public static string RandomNumericString(int length)
        {
            var sb = new StringBuilder(length);
            lock (Random)
            {
                // Each character is a digit from 0 to 9. Length 0 gives "". A negative length
                // throws from the StringBuilder.
                for (var i = 0; i < length; i++) sb.Append((char)('0' + Random.Next(10)));
            }
            return sb.ToString();
        }
    }
}
