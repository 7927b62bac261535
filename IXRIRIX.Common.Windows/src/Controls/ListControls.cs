using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace IXRIRIX.Common.Windows.Controls
{
    /// <summary>
    /// A combo box over <see cref="AllItems"/> whose list shows the items containing the typed text; an item whose
    /// text is typed in full is selected.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        private List<object> _allItems = new List<object>();
        private bool _syncing;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<object> AllItems
        {
            get => _allItems;
            set
            {
                // A null list becomes an empty one so that Reset and Sync can always enumerate it.
                _allItems = value ?? new List<object>();
                Reset();
            }
        }

        /// <summary>Shows every item again, nothing selected.</summary>
        public void Reset()
        {
            // _syncing keeps the text changes caused by Items.Clear and SelectedIndex from running
            // Sync again.
            _syncing = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                Items.AddRange(_allItems.ToArray());
                EndUpdate();
                SelectedIndex = -1;
            }
            finally
            {
                _syncing = false;
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            // In DropDownList style the text cannot be typed, so the list is not filtered.
            if (!_syncing && DropDownStyle != ComboBoxStyle.DropDownList) Sync();
            base.OnTextChanged(e);
        }

        protected override void OnDropDown(System.EventArgs e)
        {
            if (DropDownStyle != ComboBoxStyle.DropDownList) Sync();
            base.OnDropDown(e);
        }

        private void Sync()
        {
            var text = Text ?? string.Empty;
            // The exact match is ordinal and case-sensitive, while the filter below is a
            // case-insensitive substring match. Typing "an" shows both "Anna" and "Dan".
            var exact = _allItems.FirstOrDefault(i => GetItemText(i) == text);
            // An exact match shows the whole list again, so after an item is chosen all items are
            // offered.
            var shown = exact != null ? _allItems
                : _allItems.Where(i => GetItemText(i).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            _syncing = true;
            try
            {
                // The list is rebuilt only when it differs, because rebuilding disturbs the text
                // and caret.
                if (!shown.SequenceEqual(Items.Cast<object>()))
                {
                    // The caret is saved before Items.Clear and restored after the text is put
                    // back, clamped to the text's length.
                    var caret = SelectionStart;
                    BeginUpdate();
                    Items.Clear();
                    Items.AddRange(shown.ToArray());
                    EndUpdate();
                    Text = text;
                    SelectionStart = Math.Min(caret, text.Length);
                }
                // ReferenceEquals skips re-selecting the item already selected, which would raise
                // the selection events again.
                if (exact != null && !ReferenceEquals(SelectedItem, exact)) SelectedItem = exact;
            }
            finally
            {
                _syncing = false;
            }
        }
    }

    /// <summary>
    /// A tree view that shows objects: a node per object, below it its dictionary entries, list items or public
    /// properties ("Name = value"), made when the node is first expanded (an object's properties may lead on without
    /// end: an exception's TargetSite, its Module, Assembly, types ...). <see cref="NodeCreated"/> lets the owner
    /// restyle each node (its Tag is the object).
    /// </summary>
    public class ObjectTreeView : TreeView
    {
        /// <summary>The Tag of the stand-in child of a node not yet expanded.</summary>
        private static readonly object NotFilled = new object();

        public event EventHandler<TreeViewEventArgs> NodeCreated;

        public TreeNode AddObjectNode(string text, object o)
        {
            var node = NewNode(text, o, o);
            Nodes.Add(node);
            NodeCreated?.Invoke(this, new TreeViewEventArgs(node));
            return node;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // A single child tagged NotFilled marks a node whose children are not made yet. It is
            // replaced on the first expand, so each node is filled only once.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == NotFilled)
            {
                e.Node.Nodes.Clear();
                // A dictionary entry's node carries the entry itself, and its children come from
                // the entry's value.
                Fill(e.Node, e.Node.Tag is DictionaryEntry de ? de.Value : e.Node.Tag);
            }
            base.OnBeforeExpand(e);
        }

        private static TreeNode NewNode(string text, object tag, object o)
        {
            var node = new TreeNode(text) { Tag = tag };
            // Values whose text already shows them in full get no expander.
            if (!(o == null || o is string || o.GetType().IsPrimitive || o is Enum || o is DateTime || o is Guid || o is decimal))
                node.Nodes.Add(new TreeNode { Tag = NotFilled });
            return node;
        }

        private void AddChild(TreeNode parent, string text, object tag)
        {
            var node = NewNode(text, tag, tag is DictionaryEntry de ? de.Value : tag);
            parent.Nodes.Add(node);
            NodeCreated?.Invoke(this, new TreeViewEventArgs(node));
        }

        private void Fill(TreeNode node, object o)
        {
            switch (o)
            {
                // Dictionaries come before IEnumerable because they are enumerable too; this way
                // their children keep key and value together.
                case IDictionary dictionary:
                    // The child's Tag is the DictionaryEntry, so NodeCreated handlers see the key
                    // as well.
                    foreach (DictionaryEntry entry in dictionary) AddChild(node, $"{entry.Key} = {entry.Value}", entry);
                    return;
                case IEnumerable items:
                    var i = 0;
                    foreach (var item in items) AddChild(node, $"[{i++}] {item}", item);
                    return;
            }
            // Indexers are skipped because they cannot be read without arguments.
            foreach (var p in o.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.GetIndexParameters().Length == 0))
            {
                object value;
                try
                {
                    value = p.GetValue(o);
                }
                catch (Exception e)
                {
                    // A throwing getter shows the base exception's message as its value. That
                    // value is a string, so it gets no expander.
                    value = e.GetBaseException().Message;
                }
                AddChild(node, $"{p.Name} = {value}", value);
            }
        }
    }

    /// <summary>A flow panel whose children are made from a list, reusing the controls it already has.</summary>
    public class VirtualFlowLayoutPanel : FlowLayoutPanel
    {
        public Padding ChildrenMargin { get; set; }

        /// <summary>One control per item (existing ones first, new ones as needed, extra ones removed), set up by <paramref name="update"/>.</summary>
        public void Populate<TItem, TControl>(IEnumerable<TItem> items, Action<TItem, TControl> update) where TControl : Control, new()
        {
            SuspendLayout();
            try
            {
                var index = 0;
                foreach (var item in items)
                {
                    TControl control;
                    // A control is reused only if the one at this index is a TControl. Otherwise a
                    // new one is inserted here, pushing the rest back.
                    if (index < Controls.Count && Controls[index] is TControl existing)
                    {
                        control = existing;
                    }
                    else
                    {
                        control = new TControl { Margin = ChildrenMargin };
                        Controls.Add(control);
                        // The new control is moved from the end to its index so that the order of
                        // controls follows the items.
                        Controls.SetChildIndex(control, index);
                    }
                    update(item, control);
                    // This is set after update, so every populated control ends up visible
                    // whatever update did.
                    control.Visible = true;
                    index++;
                }
                // Controls are removed from the end. A control of another type that inserts pushed
                // back ends up here and is disposed.
                while (Controls.Count > index)
                {
                    var extra = Controls[Controls.Count - 1];
                    Controls.Remove(extra);
                    extra.Dispose();
                }
            }
            finally
            {
                // Layout runs once, after all the changes.
                ResumeLayout(true);
            }
        }
    }

    /// <summary>
    /// Tiles made on demand (virtual mode): the owner tells the groups (count and tile size, VirtualModeInfo), the
    /// type of tile (VirtualModeCreateControl) and fills each tile for its index (VirtualModeUpdateControl). Tiles
    /// are reused when reorganized; with FullWidth each is as wide as the control.
    /// </summary>
    public class TileControl : ScrollableControl
    {
        private readonly List<Control> _tiles = new List<Control>();

        public TileControl()
        {
            AutoScroll = true;
        }

        public bool GroupHeaderVisible { get; set; } = true;

        public bool FullWidth { get; set; }

        public event EventHandler<VirtualModeInfoEventArgs> VirtualModeInfo;
        public event EventHandler<VirtualModeControlEventArgs> VirtualModeCreateControl;
        public event EventHandler<VirtualModeControlEventArgs> VirtualModeControlCreated;
        public event EventHandler<VirtualModeControlEventArgs> VirtualModeUpdateControl;

        public void ReorganizeControls()
        {
            var info = new VirtualModeInfoEventArgs();
            VirtualModeInfo?.Invoke(this, info);
            SuspendLayout();
            try
            {
                var index = 0;
                // AutoScrollPosition.Y is zero or negative, so tiles are placed against the
                // current scroll. With 200 px scrolled, the first tile starts at y = -200 plus any
                // header.
                var y = AutoScrollPosition.Y;
                foreach (var group in info.Groups ?? new GroupInfo[0])
                {
                    // A header row of Font.Height + 4 is reserved before each non-empty group.
                    if (GroupHeaderVisible && group.ControlCount > 0) y += Font.Height + 4;
                    for (var i = 0; i < group.ControlCount; i++, index++)
                    {
                        var tile = index < _tiles.Count ? _tiles[index] : CreateTile(index);
                        // With no control to create, reorganizing stops here: later tiles are
                        // neither placed nor removed.
                        if (tile == null) return;
                        // Every tile is at x = 0, one per row, stacked downward.
                        tile.Bounds = new Rectangle(0, y, FullWidth ? ClientSize.Width : group.Size.Width, group.Size.Height);
                        VirtualModeUpdateControl?.Invoke(this, new VirtualModeControlEventArgs { Index = index, Control = tile });
                        y += group.Size.Height;
                    }
                }
                // Tiles left over from a larger earlier layout are removed from the end and
                // disposed.
                while (_tiles.Count > index)
                {
                    var extra = _tiles[_tiles.Count - 1];
                    _tiles.RemoveAt(_tiles.Count - 1);
                    Controls.Remove(extra);
                    extra.Dispose();
                }
            }
            finally
            {
                ResumeLayout(true);
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Only the widths of existing tiles change; their heights and positions stay until the
            // next reorganize.
            if (FullWidth) foreach (var tile in _tiles) tile.Width = ClientSize.Width;
        }

        private Control CreateTile(int index)
        {
            var args = new VirtualModeControlEventArgs { Index = index };
            VirtualModeCreateControl?.Invoke(this, args);
            // A control supplied by the handler wins over ControlType. ControlType needs a public
            // parameterless constructor.
            var tile = args.Control ?? (args.ControlType == null ? null : (Control)Activator.CreateInstance(args.ControlType));
            if (tile == null) return null;
            _tiles.Add(tile);
            Controls.Add(tile);
            // This is raised after the tile is added, before it is placed and updated.
            VirtualModeControlCreated?.Invoke(this, new VirtualModeControlEventArgs { Index = index, Control = tile, ControlType = tile.GetType() });
            return tile;
        }

        public class VirtualModeControlEventArgs : System.EventArgs
        {
            public Type ControlType { get; set; }
            public int Index { get; set; }
            public Control Control { get; set; }
        }

        public class VirtualModeInfoEventArgs : System.EventArgs
        {
            public GroupInfo[] Groups { get; set; }
        }

        public class GroupInfo
        {
            public int ControlCount { get; set; }
            public Size Size { get; set; }
        }
    }
}
