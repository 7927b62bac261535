using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using IXRIRIX.Common.Storage;

namespace IXRIRIX.Common.CrmAddin
{
    /// <summary>
    /// The settings of a CRM add-in: controls the host shows (as web or WinForms controls), loaded
    /// from and saved to the add-in's storage.
    /// </summary>
    public interface ICrmConfiguration
    {
        IEnumerable<BaseControl> Controls { get; }

        Task LoadConfig(IKeyValueStorage storage);

        Task SaveConfig(IKeyValueStorage storage);
    }

    /// <summary>A settings control: label, text value, enabled and visible, with change notification.</summary>
    public abstract class BaseControl : INotifyPropertyChanged
    {
        private string _label;
        private string _value;
        /// <summary>
        /// New controls start enabled and visible.
        /// </summary>
        private bool _enabled = true;
        private bool _visible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The storage key of the value.</summary>
        public string Id { get; set; }

        public string Label
        {
            get => _label;
            set => Set(ref _label, value);
        }

        public string Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        public bool Enabled
        {
            get => _enabled;
            set => Set(ref _enabled, value);
        }

        public bool Visible
        {
            get => _visible;
            set => Set(ref _visible, value);
        }

        /// <summary>Whether the host shows the label beside the control.</summary>
        public virtual bool NeedsLabel => !string.IsNullOrEmpty(Label);

        protected bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // Equal values raise no PropertyChanged. Equality uses the type's default comparer.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            // With CallerMemberName the event carries the calling property's name, e.g. "Label".
            OnPropertyChanged(name);
            return true;
        }

        protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public override string ToString() => $"{GetType().Name} {Label}";
    }

    /// <summary>A text shown to the user (Value), or a subheading (Label).</summary>
    public class Tip : BaseControl
    {
        public bool IsSubHeading { get; set; }

        /// <summary>
        /// The control shows its own text, so no separate label is needed.
        /// </summary>
        public override bool NeedsLabel => false;
    }

    public class Button : BaseControl
    {
        public event EventHandler Click;

        public override bool NeedsLabel => false;

        public void OnClick() => Click?.Invoke(this, System.EventArgs.Empty);
    }

    public class OptionButton : BaseControl
    {
        public enum OptionButtonType
        {
            CheckBox,
            RadioButton,
        }

        private bool _selected;

        public OptionButtonType Type { get; set; }

        public bool Selected
        {
            get => _selected;
            set => Set(ref _selected, value);
        }

        public override bool NeedsLabel => false;
    }

    public class TextBox : BaseControl
    {
        public bool IsPassword { get; set; }

        public bool IsMultiline { get; set; }
    }

    public class FilePicker : BaseControl
    {
        public string InitialDirectory { get; set; }

        /// <summary>A file dialog filter, e.g. "Databases|*.mdb".</summary>
        public string Filter { get; set; }
    }

    public class Progress : BaseControl
    {
        private double _value;
        private double _min;
        /// <summary>
        /// The range defaults to 0–100.
        /// </summary>
        private double _max = 100;
        private bool _indeterminate;

        /// <summary>
        /// This hides BaseControl.Value. Through a BaseControl reference the string Value is read,
        /// and that one is never changed here. Both raise a change named "Value".
        /// </summary>
        public new double Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        public double Min
        {
            get => _min;
            set => Set(ref _min, value);
        }

        public double Max
        {
            get => _max;
            set => Set(ref _max, value);
        }

        public bool Indeterminate
        {
            get => _indeterminate;
            set => Set(ref _indeterminate, value);
        }
    }

    public class OptionListItem : INotifyPropertyChanged
    {
        private bool _selected;

        public OptionListItem(string id, string label, object value = null)
        {
            Id = id;
            Label = label;
            // Without a value, the item's value is its id.
            Value = value ?? id;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; }

        public string Label { get; }

        public object Value { get; }

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value)
                    return;
                _selected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selected)));
            }
        }

        public override string ToString() => Label;
    }

    public class OptionListItemEventArgs : System.EventArgs
    {
        public OptionListItemEventArgs(OptionListItem item)
        {
            Item = item;
        }

        public OptionListItem Item { get; }
    }

    /// <summary>A list to pick one (combo / search box) or several (multi-select list) items from.</summary>
    public class OptionList : BaseControl
    {
        public enum OptionListType
        {
            ComboBox,
            SearchBox,
            MultiSelectList,
        }

        private OptionListItem _highlightedItem;

        public OptionList()
        {
            // BindingList forwards an item's PropertyChanged as ItemChanged, which is how Selected
            // changes reach the list.
            Items.RaiseListChangedEvents = true;
            Items.ListChanged += (s, e) =>
            {
                // Only Selected changes are passed on. Adding or removing items raises nothing
                // here.
                if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor?.Name == nameof(OptionListItem.Selected))
                    OnItemSelectedChanged(Items[e.NewIndex]);
            };
        }

        public event EventHandler<OptionListItemEventArgs> ItemSelectedChanged;

        public OptionListType ListType { get; set; }

        public BindingList<OptionListItem> Items { get; } = new BindingList<OptionListItem>();

        public bool ShowSelectAll { get; set; }

        public OptionListItem HighlightedItem
        {
            get => _highlightedItem;
            set => Set(ref _highlightedItem, value);
        }

        /// <summary>
        /// Indices are in list order.
        /// </summary>
        public int[] SelectedIndices => Items.Select((item, i) => item.Selected ? i : -1).Where(i => i >= 0).ToArray();

        /// <summary>The values of the selected items; setting selects exactly the items with these values (one for a combo box).</summary>
        public object[] SelectedValues
        {
            // Values are in list order, not in the order they were assigned.
            get => Items.Where(i => i.Selected).Select(i => i.Value).ToArray();
            set
            {
                // Null clears every selection.
                var values = value ?? new object[0];
                var single = ListType != OptionListType.MultiSelectList;
                var found = false;
                foreach (var item in Items)
                {
                    // Comparison uses Equals. For a single-selection list only the first match is
                    // kept, e.g. values A, B, A set to [A] selects the first A alone.
                    var select = values.Contains(item.Value) && !(single && found);
                    found |= select;
                    // Each changed item raises its own ItemSelectedChanged and SelectedValues
                    // notification.
                    item.Selected = select;
                }
            }
        }

        private void OnItemSelectedChanged(OptionListItem item)
        {
            ItemSelectedChanged?.Invoke(this, new OptionListItemEventArgs(item));
            // Raised after the item event, so handlers of either see the new selection.
            OnPropertyChanged(nameof(SelectedValues));
        }
    }
}
