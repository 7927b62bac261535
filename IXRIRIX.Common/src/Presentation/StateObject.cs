using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace IXRIRIX.Common.Presentation
{
    /// <summary>
    /// What a view is navigated with: an optional id naming the thing shown, and named values
    /// ("#CrmAddinId", "IsFromProductCodeScreen", ...).
    /// </summary>
    public sealed class StateObject : IEquatable<StateObject>
    {
        private StateObject(string id)
        {
            Id = id;
        }

        public static StateObject New(string id = null) => new StateObject(id);

        public string Id { get; }

        public Dictionary<string, object> Items { get; } = new Dictionary<string, object>();

        public StateObject Add(string key, object value)
        {
            Items[key] = value;
            return this;
        }

        public bool Has(string key) => Items.ContainsKey(key);

        /// <summary>
        /// The state as JSON text; values that can't be written (e.g. live objects) are left out.
        /// </summary>
        public string Save()
        {
            return JsonConvert.SerializeObject(new { Id, Items }, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Error = (sender, args) => args.ErrorContext.Handled = true
            });
        }

        /// <summary>
        /// Two states with ids are equal when the ids are; otherwise when they hold the same
        /// values under the same keys.
        /// </summary>
        public bool Equals(StateObject other)
        {
            if (ReferenceEquals(this, other))
                return true;
            if (other == null || Id != other.Id)
                return false;
            if (Id != null)
                return true;
            return Items.Count == other.Items.Count
                   && Items.All(kv => other.Items.TryGetValue(kv.Key, out var v) && Equals(kv.Value, v));
        }

        public override bool Equals(object obj) => Equals(obj as StateObject);

        public override int GetHashCode() => Id?.GetHashCode() ?? Items.Count;

        public override string ToString() => Save();
    }
}
