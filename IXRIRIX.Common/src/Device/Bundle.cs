using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace IXRIRIX.Common.Misc
{
    /// <summary>The names of the values an update changed.</summary>
    public class UpdateResult : IEnumerable<string>
    {
        /// <summary>
        /// Names are compared ordinally, so case matters and a name added twice is kept once.
        /// </summary>
        private readonly HashSet<string> _changed = new HashSet<string>(StringComparer.Ordinal);

        public static readonly UpdateResult Empty = new UpdateResult();

        public UpdateResult()
        {
        }

        public UpdateResult(IEnumerable<string> changed)
        {
            // UnionWith throws ArgumentNullException for a null sequence.
            _changed.UnionWith(changed);
        }

        public void Add(string name) => _changed.Add(name);
        public bool Contains(string name) => _changed.Contains(name);
        public bool HasChanges => _changed.Count > 0;

        public IEnumerator<string> GetEnumerator() => _changed.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => string.Join(",", _changed);
    }

    /// <summary>A bag of named values that raises Updated with the names whose value changed.</summary>
    public class Bundle
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        /// <summary>
        /// A later duplicate key overwrites an earlier one. The constructor needs no lock because
        /// no other thread can see the bundle yet.
        /// </summary>
        public Bundle(IDictionary<string, object> values)
        {
            foreach (var kv in values)
                _values[kv.Key] = kv.Value;
        }

        public static Bundle FromDictionary(IDictionary<string, object> values) => new Bundle(values);

        public event EventHandler<EventArgs.UpdatedEventArgs> Updated;

        public object this[string key]
        {
            get
            {
                lock (_values)
                    return _values.TryGetValue(key, out var v) ? v : null;
            }
        }

        /// <summary>
        /// This returns a copy made under the lock, so callers can enumerate it while other threads
        /// update the bundle.
        /// </summary>
        public IReadOnlyDictionary<string, object> Values
        {
            get
            {
                lock (_values)
                    return new Dictionary<string, object>(_values);
            }
        }

        /// <summary>
        /// A null value or a value of another type gives false, even for a nullable T; a boxed int
        /// is not a long.
        /// </summary>
        public bool GetAs<T>(string key, out T value)
        {
            if (this[key] is T t)
            {
                value = t;
                return true;
            }
            value = default;
            return false;
        }

        public UpdateResult UpdateFrom(Bundle other) => UpdateFrom(other.Values.ToDictionary(k => k.Key, v => v.Value));

        public UpdateResult UpdateFrom<T>(IDictionary<string, T> values)
        {
            var result = new UpdateResult();
            lock (_values)
            {
                foreach (var kv in values)
                {
                    // A missing key counts as changed even when the new value is null. Boxed
                    // values are compared by Equals, so int 1 against long 1 is a change.
                    if (_values.TryGetValue(kv.Key, out var old) && Equals(old, kv.Value))
                        continue;
                    _values[kv.Key] = kv.Value;
                    result.Add(kv.Key);
                }
            }
            // Updated is raised only when something changed and after the lock is released. A
            // handler may therefore see values newer than the names it receives.
            if (result.HasChanges)
                Updated?.Invoke(this, new EventArgs.UpdatedEventArgs(result));
            return result;
        }

        public override string ToString() => string.Join(", ", Values.Select(kv => $"{kv.Key}={kv.Value}"));
    }
}
