using System;
using System.Collections.Generic;
using System.Linq;
using IXRIRIX.Common.Extensions;
using MyWebWindow.Extensions;
using Newtonsoft.Json.Linq;

namespace IXRIRIX.Common.X.Content.Wrappers
{
    /// <summary>
    /// A push button.
    /// </summary>
    public class DxButtonWrapper : BaseDxWrapper
    {
        private string _text;
        /// <summary>
        /// Text is translated by default.
        /// </summary>
        private bool _isTextTranslated = true;

        public DxButtonWrapper(string type = "button", string widget = "dxButton", string xtype = "Button", XContentWidth width = XContentWidth.Twofold)
            : base(type, widget, width, xtype)
        {
        }

        public event EventHandler Clicked;

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                // Pushes the text as it is shown, translated or not, rather than the raw value.
                Push("text", ShownText);
            }
        }

        /// <summary>Whether Text goes through the translator before it is shown (default yes).</summary>
        public bool IsTextTranslated
        {
            get => _isTextTranslated;
            set
            {
                _isTextTranslated = value;
                // Changing the flag re-sends the text, so the page switches between the raw and
                // the translated text.
                Push("text", ShownText);
            }
        }

        /// <summary>
        /// Null or empty text is passed through without translating.
        /// </summary>
        private string ShownText => _isTextTranslated && !_text.IsNullOrEmpty() ? _text.Translate() : _text;

        protected override JObject Options()
        {
            var o = base.Options();
            // Must match what the setters push, so a widget built later starts in the current
            // state.
            o["text"] = ShownText;
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            // The click payload is ignored.
            e["click"] = p => Clicked.Raise(this);
            return e;
        }
    }

    /// <summary>
    /// A button that opens a menu of items; OnItemClicked gets the chosen item's value.
    /// </summary>
    public class DxDropDownButtonWrapper : BaseDxWrapper
    {
        private string _text;
        private XComboboxItem[] _items = new XComboboxItem[0];

        public DxDropDownButtonWrapper(XContentWidth width = XContentWidth.Twofold)
            : base("dropdownbutton", "dxDropDownButton", width, "DropDownButton")
        {
        }

        public Action<string> OnItemClicked { get; set; }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                Push("text", ShownText);
            }
        }

        public XComboboxItem[] Items
        {
            get => _items;
            set
            {
                // A null list becomes empty, so Options can always serialize it.
                _items = value ?? new XComboboxItem[0];
                Push("items", _items);
            }
        }

        /// <summary>
        /// Unlike DxButtonWrapper, non-empty text here is always translated. There is no switch to
        /// turn that off.
        /// </summary>
        private string ShownText => _text.IsNullOrEmpty() ? _text : _text.Translate();

        protected override JObject Options()
        {
            var o = base.Options();
            o["text"] = ShownText;
            o["items"] = JToken.FromObject(_items);
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            // The payload is the chosen item's value.
            e["itemClick"] = p => OnItemClicked?.Invoke((string)p);
            return e;
        }
    }

    /// <summary>
    /// A check box whose label is the Title.
    /// </summary>
    public class DxCheckBoxWrapper : BaseDxWrapper
    {
        private bool _checked;

        public DxCheckBoxWrapper(string type = "checkbox", string widget = "dxCheckBox", XContentWidth width = XContentWidth.Twofold, string xtype = "CheckBox")
            : base(type, widget, width, xtype)
        {
        }

        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        public bool Checked
        {
            get => _checked;
            set
            {
                _checked = value;
                // Setting from code only pushes the value. CheckedChanged is raised only for
                // changes made on the page.
                Push("value", value);
            }
        }

        // The title is the box's own label, not a caption above it.
        protected override string ShownTitle => null;

        protected override void PushTitle() => Push("text", Title.IsNullOrEmpty() ? Title : Title.Translate());

        protected override JObject Options()
        {
            var o = base.Options();
            o["value"] = _checked;
            o["text"] = Title.IsNullOrEmpty() ? Title : Title.Translate();
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            e["valueChanged"] = p =>
            {
                // A missing or non-boolean payload reads as unchecked.
                _checked = p != null && p.Type == JTokenType.Boolean && (bool)p;
                CheckedChanged.Raise(this, new CheckedChangedEventArgs(_checked));
            };
            return e;
        }
    }

    /// <summary>
    /// A drop-down list of items; SelectedValue is the chosen item's value (null for none).
    /// </summary>
    public class DxComboBoxWrapper : BaseDxWrapper
    {
        private XComboboxItem[] _items = new XComboboxItem[0];
        private string _selectedValue;
        private bool _searchable;
        private string _placeholder;

        public DxComboBoxWrapper(string type = "combobox", string widget = "dxSelectBox", XContentWidth width = XContentWidth.Twofold, string xtype = "ComboBox")
            : base(type, widget, width, xtype)
        {
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public XComboboxItem[] Items
        {
            get => _items;
            set
            {
                // The value is re-sent after the items, so the current selection is applied to the
                // new list.
                _items = value ?? new XComboboxItem[0];
                Push("items", _items);
                Push("value", _selectedValue);
            }
        }

        public string SelectedValue
        {
            get => _selectedValue;
            set
            {
                // Raises no ValueChanged. Only the page's valueChanged does.
                _selectedValue = value;
                Push("value", value);
            }
        }

        /// <summary>Shows a filter field that narrows the items by their text.</summary>
        public bool Searchable
        {
            get => _searchable;
            set
            {
                _searchable = value;
                Push("searchable", value);
            }
        }

        public string Placeholder
        {
            get => _placeholder;
            set
            {
                _placeholder = value;
                Push("placeholder", ShownPlaceholder);
            }
        }

        private string ShownPlaceholder => _placeholder.IsNullOrEmpty() ? _placeholder : _placeholder.Translate();

        protected override JObject Options()
        {
            var o = base.Options();
            o["placeholder"] = ShownPlaceholder;
            o["items"] = JToken.FromObject(_items);
            o["searchable"] = _searchable;
            o["value"] = _selectedValue;
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            e["valueChanged"] = p =>
            {
                // A JSON null clears the selection. Any other token is read as the string value.
                _selectedValue = p == null || p.Type == JTokenType.Null ? null : (string)p;
                ValueChanged.Raise(this, new ValueChangedEventArgs(_selectedValue));
            };
            return e;
        }
    }

    /// <summary>
    /// A combo box with a button beside it; OnClick runs when the button is pressed.
    /// </summary>
    public class DxActionComboBoxWrapper : DxComboBoxWrapper
    {
        private string _buttonText;

        /// <summary>
        /// This is the combo box with the dxActionSelectBox widget. Its value handling is
        /// inherited.
        /// </summary>
        public DxActionComboBoxWrapper(XContentWidth width = XContentWidth.Twofold)
            : base("combobox", "dxActionSelectBox", width, "ActionComboBox")
        {
        }

        public Action OnClick { get; set; }

        public string ButtonText
        {
            get => _buttonText;
            set
            {
                _buttonText = value;
                Push("buttonText", ShownButtonText);
            }
        }

        private string ShownButtonText => _buttonText.IsNullOrEmpty() ? _buttonText : _buttonText.Translate();

        protected override JObject Options()
        {
            var o = base.Options();
            o["buttonText"] = ShownButtonText;
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            // The button's click payload is ignored. Value changes still arrive through the
            // inherited valueChanged.
            e["click"] = p => OnClick?.Invoke();
            return e;
        }
    }

    /// <summary>
    /// A list of items with a check box each (and optionally "select all"); clicking an item
    /// selects it, ticking its box checks it.
    /// </summary>
    public class DxCheckedListBoxWrapper : BaseDxWrapper
    {
        private XComboboxItem[] _items = new XComboboxItem[0];
        private string[] _checkedItems = new string[0];
        private string _selectedItem;
        private bool _showAllControls;

        public DxCheckedListBoxWrapper(string type, bool showCheckBoxes, string widget, XContentWidth width = XContentWidth.Three)
            : base(type, widget, width, "CheckedListBox")
        {
            // Fixed for the life of the wrapper. There is no setter.
            ShowCheckBoxes = showCheckBoxes;
        }

        public bool ShowCheckBoxes { get; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        public XComboboxItem[] Items
        {
            get => _items;
            set
            {
                _items = value ?? new XComboboxItem[0];
                Push("items", _items);
            }
        }

        /// <summary>Values of the checked items.</summary>
        public string[] CheckedItems
        {
            get => _checkedItems;
            set
            {
                _checkedItems = value ?? new string[0];
                Push("checkedItems", _checkedItems);
            }
        }

        public string SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                Push("selectedItem", value);
            }
        }

        /// <summary>Shows the "select all" box.</summary>
        public bool ShowAllControls
        {
            get => _showAllControls;
            set
            {
                _showAllControls = value;
                Push("showSelectAll", value);
            }
        }

        protected override JObject Options()
        {
            var o = base.Options();
            o["items"] = JToken.FromObject(_items);
            o["checkedItems"] = JToken.FromObject(_checkedItems);
            o["selectedItem"] = _selectedItem;
            o["showSelectAll"] = _showAllControls;
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            e["checkedChanged"] = p =>
            {
                // The payload must be an object with "itemId" and a boolean "checked". A missing
                // "checked" fails the cast.
                var id = (string)p["itemId"];
                var state = (bool)p["checked"];
                // Union keeps values unique, and unchecking removes every copy. For example, ["a"]
                // plus "b" gives ["a", "b"], and checking "a" again still gives ["a", "b"].
                // Nothing is pushed back, because the page already shows the change.
                _checkedItems = state
                    ? _checkedItems.Union(new[] { id }).ToArray()
                    : _checkedItems.Where(w => w != id).ToArray();
                CheckedChanged.Raise(this, new CheckedChangedEventArgs(state, id));
            };
            e["selectionChanged"] = p =>
            {
                // Only the selected item is replaced. The checked items are left alone.
                _selectedItem = (string)p["itemId"];
                SelectionChanged.Raise(this, new SelectionChangedEventArgs(_selectedItem));
            };
            return e;
        }
    }

    /// <summary>
    /// Plain text under a title.
    /// </summary>
    public class LabelWrapper : BaseWrapper
    {
        private string _text;

        public LabelWrapper(XContentWidth width = XContentWidth.Twofold)
            : base("label", "label", width, "Label")
        {
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                // Unlike the Dx wrappers, the label text is sent untranslated.
                Push("value", value);
            }
        }

        protected override JObject Options()
        {
            var o = base.Options();
            o["value"] = _text;
            return o;
        }
    }

    /// <summary>
    /// A progress bar from Min to Max, or an indeterminate one.
    /// </summary>
    public class DxProgressBarWrapper : BaseDxWrapper
    {
        private double _value;
        private double _min;
        /// <summary>
        /// The range defaults to 0..100.
        /// </summary>
        private double _max = 100;
        private bool _indeterminate;

        public DxProgressBarWrapper(XContentWidth width = XContentWidth.Twofold)
            : base("progressbar", "dxProgressBar", width, "ProgressBar")
        {
        }

        public double Value
        {
            get => _value;
            set
            {
                _value = value;
                // Value is not clamped to Min..Max.
                Push("value", value);
            }
        }

        public double Min
        {
            get => _min;
            set
            {
                _min = value;
                Push("min", value);
            }
        }

        public double Max
        {
            get => _max;
            set
            {
                _max = value;
                // Sends the current Min together with the new Max in one xui.option call instead
                // of going through Push. Set Min first when changing both. Nothing is sent while
                // Window is null.
                Window?.Invoke("xui.option", Id, new JObject { ["min"] = _min, ["max"] = value });
            }
        }

        public bool Indeterminate
        {
            get => _indeterminate;
            set
            {
                _indeterminate = value;
                Push("indeterminate", value);
            }
        }

        protected override JObject Options()
        {
            var o = base.Options();
            o["min"] = _min;
            o["max"] = _max;
            o["value"] = _value;
            o["indeterminate"] = _indeterminate;
            return o;
        }
    }
}
