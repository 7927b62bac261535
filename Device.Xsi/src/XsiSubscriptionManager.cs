/*
 * Keeps subscriptions in a dictionary keyed by subscription id. Every read and write takes a lock
 * on that dictionary, so threads can register, look up, re-key and remove entries concurrently.
 * Each item keeps a reference to its manager, which lets it remove itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Device.Xsi.Client;
using IXRIRIX.Common.Extensions;

namespace Device.Xsi
{
    public sealed class XsiSubscriptionManager
    {
        private readonly Dictionary<string, SubscriptionItem> _items = new Dictionary<string, SubscriptionItem>();

        public void Clear()
        {
            lock(_items)
                _items.Clear();
        }

        public SubscriptionItem[] GetItems(Func<SubscriptionItem,bool> where = null)
        {
            // A null predicate gives null != false, which is true, so every item is returned;
            // otherwise only the items the predicate accepts are returned.
            lock(_items)
                return _items.Values.Where((w)=>where?.Invoke(w) != false).ToArray();
        }

        public SubscriptionItem GetItemById(string id)
        {
            lock (_items)
            {
                // Returns null when the id is not registered.
                _items.TryGetValue(id, out var item);
                return item;
            }
        }

        public SubscriptionItem[] GetItemsByHostId(string hostId)
        {
            lock (_items)
            {
                // Linear scan of all items with string equality, so a null hostId matches items
                // registered with a null host.
                return _items.Values.Where((w) => w.HostId == hostId).ToArray();
            }
        }

        public void Unregister(string id)
        {
            lock (_items)
                _items.Remove(id);
        }

        /// <summary>
        /// Re-keys a subscription: the old item is removed, and a new one is registered under newId
        /// with the same package, host and self flag, so CreatedAt restarts. Returns false,
        /// changing nothing, when oldId is absent. Calling Register while holding the lock works
        /// because a C# lock is reentrant on the same thread.
        /// </summary>
        public bool Update(string oldId, string newId)
        {
            lock (_items)
            {
                if (!_items.TryRemove(oldId, out var items))
                    return false;

                Register(newId, items.EventPackage, items.HostId, items.IsSelf);

                return true;
            }
        }

        public XsiSubscriptionManager.SubscriptionItem Register(string subscriptionId, EventPackage ep, string hostId, bool isSelf)
        {
            lock (_items)
            {
                var item = new SubscriptionItem(this, subscriptionId, ep, hostId, isSelf);
                // Dictionary.Add throws ArgumentException if the id is already registered.
                _items.Add(item.SubscriptionId, item);
                return item;
            }
        }


        public class SubscriptionItem
        {
            protected internal SubscriptionItem(XsiSubscriptionManager manager, string subscriptionId, EventPackage ep, string hostId, bool isSelf)
            {
                Manager = manager;
                SubscriptionId = subscriptionId;
                HostId = hostId;
                // Local time; SecondsSinceCreated counts from here.
                CreatedAt = DateTime.Now;
                EventPackage = ep;
                IsSelf = isSelf;
                
            }
            public bool IsSelf { get; }
            public DateTime CreatedAt { get; set; }
            /// <summary>
            /// Truncates toward zero, e.g. 90.7 seconds gives 90.
            /// </summary>
            public int SecondsSinceCreated => (int) (DateTime.Now - CreatedAt).TotalSeconds;
            public XsiSubscriptionManager Manager { get; }
            public string SubscriptionId { get; }
            public EventPackage EventPackage { get; }
            public string HostId { get; }

            public void Unregister()
            {
                Manager.Unregister(SubscriptionId);
            }

            public override string ToString()
            {
                return $"{SubscriptionId} {EventPackage} {HostId} (self: {IsSelf})";
            }
        }
    }
}
