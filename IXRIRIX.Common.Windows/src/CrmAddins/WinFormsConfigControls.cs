using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Windows.Extensions;
using CrmButton = IXRIRIX.Common.CrmAddin.Button;
using CrmTextBox = IXRIRIX.Common.CrmAddin.TextBox;

namespace IXRIRIX.Common.Windows.CrmAddins
{
    /// <summary>
    /// WinForms controls for the settings controls of a CRM add-in (its "Configure..." dialog),
    /// kept in step with them both ways.
    /// </summary>
    public static class WinFormsConfigControls
    {
        /// <summary>
        /// The control for <paramref name="ctrl"/>; null for a kind of control it has none for.
        /// <paramref name="mode"/> is set to how the form may translate the control: the texts
        /// come from the add-in and the user, so not at all (tips are translated here).
        /// </summary>
        public static Control CreateControl(BaseControl ctrl, ref TranslatableState mode)
        {
            // Set before the switch so that the early return for an unsupported kind still leaves
            // it set.
            mode = TranslatableState.False;
            Control control;
            switch (ctrl)
            {
                case Tip tip:
                    // A sub-heading shows its label in bold, and any other tip shows its
                    // translated value.
                    control = new Label { Text = tip.IsSubHeading ? tip.Label : tip.Value.Translate(), AutoSize = true };
                    if (tip.IsSubHeading)
                        control.Font = new System.Drawing.Font(control.Font, System.Drawing.FontStyle.Bold);
                    // A sub-heading's text comes from its label, so a change of value only
                    // re-texts a plain tip.
                    Follow(ctrl, control, nameof(BaseControl.Value), () => { if (!tip.IsSubHeading) control.Text = tip.Value.Translate(); });
                    break;
                case CrmButton button:
                    control = new System.Windows.Forms.Button { Text = button.Label, AutoSize = true };
                    control.Click += (s, e) => button.OnClick();
                    break;
                case OptionButton option:
                    control = CreateOptionButton(option);
                    break;
                case CrmTextBox textBox:
                    control = CreateTextBox(textBox);
                    break;
                case FilePicker picker:
                    control = CreateFilePicker(picker);
                    break;
                case Progress progress:
                    control = CreateProgress(progress);
                    break;
                case OptionList list:
                    control = list.ListType == OptionList.OptionListType.MultiSelectList ? CreateCheckedList(list) : CreateComboBox(list);
                    break;
                default:
                    return null;
            }

            // The current state is copied first; the Follow calls below only pass on later
            // changes.
            control.Enabled = ctrl.Enabled;
            control.Visible = ctrl.Visible;
            Follow(ctrl, control, nameof(BaseControl.Enabled), () => control.Enabled = ctrl.Enabled);
            Follow(ctrl, control, nameof(BaseControl.Visible), () => control.Visible = ctrl.Visible);
            return control;
        }

        /// <summary>
        /// Runs <paramref name="update"/> on the control's thread when the property changes.
        /// </summary>
        private static void Follow(INotifyPropertyChanged model, Control control, string property, Action update)
        {
            // The handler is never removed, so the model keeps the control alive for as long as
            // the model lives.
            model.PropertyChanged += (s, e) =>
            {
                // Changes that arrive after the form is closed are dropped rather than invoked on
                // a dead control.
                if (e.PropertyName == property && !control.IsDisposed)
                    control.SmartInvoke(update);
            };
        }

        private static Control CreateOptionButton(OptionButton option)
        {
            ButtonBase box = option.Type == OptionButton.OptionButtonType.RadioButton
                ? new RadioButton { Text = option.Label, AutoSize = true, Checked = option.Selected }
                : (ButtonBase)new CheckBox { Text = option.Label, AutoSize = true, Checked = option.Selected };
            // One handler serves both kinds and writes the new check state back to the model.
            void Changed(object s, System.EventArgs e) => option.Selected = box is RadioButton r ? r.Checked : ((CheckBox)box).Checked;
            if (box is RadioButton radio)
                radio.CheckedChanged += Changed;
            else
                ((CheckBox)box).CheckedChanged += Changed;
            // Model to control: setting Checked raises CheckedChanged, which writes the same value
            // back.
            Follow(option, box, nameof(OptionButton.Selected), () =>
            {
                if (box is RadioButton r)
                    r.Checked = option.Selected;
                else
                    ((CheckBox)box).Checked = option.Selected;
            });
            return box;
        }

        private static Control CreateTextBox(CrmTextBox textBox)
        {
            var box = new System.Windows.Forms.TextBox
            {
                Text = textBox.Value,
                UseSystemPasswordChar = textBox.IsPassword,
                Multiline = textBox.IsMultiline,
                Height = textBox.IsMultiline ? 60 : 20,
                Dock = DockStyle.Fill,
            };
            box.TextChanged += (s, e) => textBox.Value = box.Text;
            Follow(textBox, box, nameof(BaseControl.Value), () =>
            {
                // Set only when different, so echoing the user's own edit back does not set the
                // text again.
                if (box.Text != textBox.Value)
                    box.Text = textBox.Value;
            });
            return box;
        }

        private static Control CreateFilePicker(FilePicker picker)
        {
            var panel = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Margin = Padding.Empty };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            var box = new System.Windows.Forms.TextBox { Text = picker.Value, Dock = DockStyle.Fill };
            var browse = new System.Windows.Forms.Button { Text = "Browse...".Translate(), AutoSize = true };
            panel.Controls.Add(box, 0, 0);
            panel.Controls.Add(browse, 1, 0);
            box.TextChanged += (s, e) => picker.Value = box.Text;
            browse.Click += (s, e) =>
            {
                using (var dialog = new OpenFileDialog { InitialDirectory = picker.InitialDirectory, Filter = picker.Filter ?? string.Empty })
                {
                    // Owned by the form holding the panel, so the dialog stays above it.
                    if (dialog.ShowDialog(panel.FindForm()) == DialogResult.OK)
                        box.Text = dialog.FileName;
                }
            };
            Follow(picker, panel, nameof(BaseControl.Value), () =>
            {
                // Same guard as the text box: only a value that differs is written to the box.
                if (box.Text != picker.Value)
                    box.Text = picker.Value;
            });
            return panel;
        }

        private static Control CreateProgress(Progress progress)
        {
            var bar = new ProgressBar { Dock = DockStyle.Fill };
            void Update()
            {
                bar.Style = progress.Indeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
                // The bounds are clamped so that the bar never gets a range or value it rejects;
                // ProgressBar throws when Value is outside Minimum..Maximum. Example: Min 10, Max
                // 5, Value 50 gives 10..10 and 10.
                bar.Minimum = (int)progress.Min;
                bar.Maximum = Math.Max(bar.Minimum, (int)progress.Max);
                bar.Value = Math.Min(bar.Maximum, Math.Max(bar.Minimum, (int)progress.Value));
            }

            Update();
            // Every property change reapplies style, range and value, whichever property it was.
            progress.PropertyChanged += (s, e) =>
            {
                if (!bar.IsDisposed)
                    bar.SmartInvoke(Update);
            };
            return bar;
        }

        private static Control CreateComboBox(OptionList list)
        {
            var combo = new ComboBox
            {
                Dock = DockStyle.Fill,
                DropDownStyle = list.ListType == OptionList.OptionListType.SearchBox ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList,
                AutoCompleteMode = list.ListType == OptionList.OptionListType.SearchBox ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None,
                AutoCompleteSource = list.ListType == OptionList.OptionListType.SearchBox ? AutoCompleteSource.ListItems : AutoCompleteSource.None,
            };
            // True while the items are rebuilt. Clearing, refilling and selecting raise
            // SelectedIndexChanged, which must not be written back as a user choice.
            var updating = false;
            void Update()
            {
                updating = true;
                combo.Items.Clear();
                combo.Items.AddRange(list.Items.Cast<object>().ToArray());
                // No selected item gives null, which leaves the box with nothing selected.
                combo.SelectedItem = list.Items.FirstOrDefault(i => i.Selected);
                updating = false;
            }

            Update();
            combo.SelectedIndexChanged += (s, e) =>
            {
                // A single choice replaces the whole selection with that one value.
                if (!updating && combo.SelectedItem is OptionListItem item)
                    list.SelectedValues = new[] { item.Value };
            };
            list.Items.ListChanged += (s, e) =>
            {
                if (combo.IsDisposed)
                    return;
                // A selection change only moves the selection; other changes rebuild the items.
                combo.SmartInvoke(e.ListChangedType != ListChangedType.ItemChanged ? Update : () =>
                {
                    updating = true;
                    combo.SelectedItem = list.Items.FirstOrDefault(i => i.Selected);
                    updating = false;
                });
            };
            return combo;
        }

        private static Control CreateCheckedList(OptionList list)
        {
            var box = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false, Height = 100 };
            // As in the combo box: adding checked items raises ItemCheck, which must not reach the
            // model.
            var updating = false;
            void Update()
            {
                updating = true;
                box.Items.Clear();
                foreach (var item in list.Items)
                    box.Items.Add(item, item.Selected);
                updating = false;
            }

            Update();
            box.ItemCheck += (s, e) =>
            {
                if (!updating)
                    list.Items[e.Index].Selected = e.NewValue == CheckState.Checked;
            };
            // Highlighting follows the selected row and is kept apart from the check state.
            box.SelectedIndexChanged += (s, e) => list.HighlightedItem = box.SelectedItem as OptionListItem;
            list.Items.ListChanged += (s, e) =>
            {
                if (box.IsDisposed)
                    return;
                // A selection change only sets its check box; other changes rebuild the items.
                box.SmartInvoke(e.ListChangedType != ListChangedType.ItemChanged ? Update : () =>
                {
                    // An index outside the box (list and box out of step), or a check state that
                    // already matches, needs no change.
                    if (e.NewIndex < 0 || e.NewIndex >= box.Items.Count || box.GetItemChecked(e.NewIndex) == list.Items[e.NewIndex].Selected)
                        return;
                    updating = true;
                    box.SetItemChecked(e.NewIndex, list.Items[e.NewIndex].Selected);
                    updating = false;
                });
            };
            return box;
        }
    }
}
