using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace IXRIRIX.Common.Misc
{
    /// <summary>
    /// An observable collection that also reports property changes of its items, and reports
    /// every change as a binding list too (so WinForms lists bound to it follow it).
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>, IBindingList
    {
        public ObservableCollectionEx()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> items) : base(items)
        {
            // The base constructor copies the items without calling InsertItem, so they are hooked
            // here.
            foreach (var item in this) Hook(item);
        }

        public event PropertyChangedEventHandler ItemPropertyChanged;

        public event ListChangedEventHandler ListChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Collection-changed subscribers are notified before ListChanged subscribers.
            base.OnCollectionChanged(e);
            var handler = ListChanged;
            if (handler == null) return;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Each added item gets its own ItemAdded. For example, 3 items added at index
                    // 5 report 5, 6 and 7.
                    for (var i = 0; i < e.NewItems.Count; i++) handler(this, new ListChangedEventArgs(ListChangedType.ItemAdded, e.NewStartingIndex + i));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Only one ItemDeleted is reported, at the starting index.
                    handler(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, e.OldStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // ListChangedEventArgs takes the new index first and the old index second.
                    handler(this, new ListChangedEventArgs(ListChangedType.ItemMoved, e.NewStartingIndex, e.OldStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Replace:
                    handler(this, new ListChangedEventArgs(ListChangedType.ItemChanged, e.NewStartingIndex));
                    break;
                default:
                    // Reset, and any other action, is reported as a ListChanged Reset with index
                    // -1.
                    handler(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
                    break;
            }
        }

        /// <summary>
        /// AllowNew is false, which matches AddNew throwing.
        /// </summary>
        bool IBindingList.AllowNew => false;
        bool IBindingList.AllowEdit => true;
        bool IBindingList.AllowRemove => true;
        bool IBindingList.SupportsChangeNotification => true;
        bool IBindingList.SupportsSearching => false;
        bool IBindingList.SupportsSorting => false;
        bool IBindingList.IsSorted => false;
        PropertyDescriptor IBindingList.SortProperty => null;
        ListSortDirection IBindingList.SortDirection => ListSortDirection.Ascending;
        object IBindingList.AddNew() => throw new NotSupportedException();
        /// <summary>
        /// Index requests are ignored rather than refused, so binding code that asks for one does
        /// not fail.
        /// </summary>
        void IBindingList.AddIndex(PropertyDescriptor property) { }
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) => throw new NotSupportedException();
        int IBindingList.Find(PropertyDescriptor property, object key) => throw new NotSupportedException();
        void IBindingList.RemoveIndex(PropertyDescriptor property) { }
        void IBindingList.RemoveSort() => throw new NotSupportedException();

        public int FindIndex(Predicate<T> match)
        {
            for (var i = 0; i < Count; i++)
            {
                if (match(this[i])) return i;
            }
            return -1;
        }

        /// <summary>Replaces the content with <paramref name="items"/>, raising one Reset.</summary>
        public void Reset(IEnumerable<T> items)
        {
            // Items is changed directly, bypassing InsertItem and ClearItems. This is why items
            // are hooked and unhooked here, and why only a single Reset is raised instead of one
            // event per item.
            foreach (var item in Items) Unhook(item);
            Items.Clear();
            foreach (var item in items)
            {
                Items.Add(item);
                Hook(item);
            }
            // These are the same property notifications the base class raises. Bindings listen for
            // "Item[]" as the indexer's name.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Hook(item);
        }

        protected override void SetItem(int index, T item)
        {
            // The outgoing item is unhooked, so its later changes are no longer passed on as this
            // collection's.
            Unhook(this[index]);
            base.SetItem(index, item);
            Hook(item);
        }

        protected override void RemoveItem(int index)
        {
            Unhook(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in Items) Unhook(item);
            base.ClearItems();
        }

        private void Hook(T item)
        {
            // Items that do not implement INotifyPropertyChanged are held but never reported as
            // changed.
            if (item is INotifyPropertyChanged n) n.PropertyChanged += OnItemPropertyChanged;
        }

        private void Unhook(T item)
        {
            if (item is INotifyPropertyChanged n) n.PropertyChanged -= OnItemPropertyChanged;
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ItemPropertyChanged?.Invoke(sender, e);
            var handler = ListChanged;
            if (handler != null)
            {
                // IndexOf gives the first position of an equal item. Nothing is reported when the
                // sender is not found.
                var i = IndexOf((T)sender);
                if (i >= 0) handler(this, new ListChangedEventArgs(ListChangedType.ItemChanged, i));
            }
        }
    }
}
