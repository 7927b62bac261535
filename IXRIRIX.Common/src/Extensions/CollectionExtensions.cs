using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace IXRIRIX.Common.Extensions
{
    public static class CollectionExtensions
    {
        public static IEnumerable<T> ToEnumerableWithNullCheck<T>(this IEnumerable<T> items) => items ?? Enumerable.Empty<T>();

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        public static HashSet<T> ToSet<T>(this IEnumerable<T> items, IEqualityComparer<T> comparer = null)
            => new HashSet<T>(items ?? Enumerable.Empty<T>(), comparer ?? EqualityComparer<T>.Default);

        public static IEnumerable<string> WhereIsNotNullOrEmpty(this IEnumerable<string> items) => items.Where(s => !string.IsNullOrEmpty(s));

        /// <summary>The first item of each key, in order.</summary>
        public static IEnumerable<T> Dedup<T, TK>(this IEnumerable<T> items, Func<T, TK> key)
        {
            var seen = new HashSet<TK>();
            return items.Where(i => seen.Add(key(i)));
        }

        public static T[] ToArrayOrNullIfEmpty<T>(this IEnumerable<T> items)
        {
            var a = items?.ToArray();
            return a == null || a.Length == 0 ? null : a;
        }

        /// <summary>The dictionary read backwards (values must be unique).</summary>
        public static Dictionary<TV, TK> Reverse<TK, TV>(this Dictionary<TK, TV> dict) => dict.ToDictionary(p => p.Value, p => p.Key);

        /// <summary>The item at <paramref name="index"/>, or default when the list is shorter (or null).</summary>
        public static T Optional<T>(this IList<T> items, int index)
            => items != null && index >= 0 && index < items.Count ? items[index] : default;

        /// <summary>Null-safe: a null dictionary or a missing key gives <paramref name="defaultValue"/>.</summary>
        public static TV GetValueOrDefault<TK, TV>(this IDictionary<TK, TV> dict, TK key, TV defaultValue = default)
            => dict != null && key != null && dict.TryGetValue(key, out var v) ? v : defaultValue;

        public static TV GetValueOrDefault<TK, TV>(this Dictionary<TK, TV> dict, TK key, TV defaultValue = default)
            => ((IDictionary<TK, TV>)dict).GetValueOrDefault(key, defaultValue);

        public static TV GetOrAdd<TK, TV>(this IDictionary<TK, TV> dict, TK key, Func<TV> create) => dict.GetOrAdd(key, k => create());

        public static TV GetOrAdd<TK, TV>(this IDictionary<TK, TV> dict, TK key, Func<TK, TV> create)
        {
            if (!dict.TryGetValue(key, out var v))
            {
                v = create(key);
                dict[key] = v;
            }
            return v;
        }

        /// <summary>Adds (or replaces) and returns the same dictionary, for chaining.</summary>
        public static IDictionary<TK, TV> AddInline<TK, TV>(this IDictionary<TK, TV> dict, TK key, TV value)
        {
            dict[key] = value;
            return dict;
        }

        public static Dictionary<TK, TV> AddInline<TK, TV>(this Dictionary<TK, TV> dict, TK key, TV value)
        {
            dict[key] = value;
            return dict;
        }

        /// <summary>As <see cref="AddInline{TK,TV}"/>, but only when the value is not default.</summary>
        public static Dictionary<TK, TV> AddInlineIfNotDefault<TK, TV>(this Dictionary<TK, TV> dict, TK key, TV value)
        {
            if (!EqualityComparer<TV>.Default.Equals(value, default))
            {
                dict[key] = value;
            }
            return dict;
        }

        public static bool TryRemove<TK, TV>(this IDictionary<TK, TV> dict, TK key, out TV value)
        {
            if (dict.TryGetValue(key, out value))
            {
                dict.Remove(key);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A dictionary of the items grouped by key (null keys left out), each value made from the
        /// items of its key; repeated keys can't make it fail.
        /// </summary>
        public static Dictionary<TK, TV> ToSafeDictionary<T, TK, TV>(this IEnumerable<T> items, Func<T, TK> key, Func<IEnumerable<T>, TV> value)
            => items.ToEnumerableWithNullCheck().Where(i => key(i) != null).GroupBy(key).ToDictionary(g => g.Key, g => value(g));
    }
}
