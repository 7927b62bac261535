/*
 * Turns a CRM configuration's control models into UI wrappers and keeps both sides in step. The
 * constructor maps each model through CreateControl and its per-type builders, drops nulls, and
 * links radio-tagged check boxes into one exclusive group. CreateContent turns the wrappers into
 * an XContent, while Attach and Detach pass a WebWindow to each wrapper. Wrapper events write user
 * input back into the models, and model PropertyChanged or list events push changes to the
 * wrappers, mostly through UiContext.Execute. CanCreateContent lets callers check that every
 * control type is supported before constructing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MyWebWindow;
using IXRIRIX.Common;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.X.Content;
using IXRIRIX.Common.X.Content.Wrappers;

namespace IXRIRIX.Presentation.X.Misc
{
    public class XCrmContent : ICrmContent
    {
        /// <summary>
        /// Shared by all instances and all text boxes: set by a text box edit just before it writes
        /// the model, so the resulting Value change is not copied back into that text box; cleared
        /// after every property update that CreateControl handles through UiContext.
        /// </summary>
        private static bool _fromValueChanged;

        public XCrmContent(string name, ICrmConfiguration configuration)
        {
            Name = name;
            Configuration = configuration;

            // With no configuration, Controls stays null and CreateContent returns null.
            if (configuration != null)
            {
                // Models of unknown types, and option lists of unknown list type, come back as
                // null and are dropped here.
                Controls = CreateControls(configuration).Where(w => w != null).ToArray();
                // All radio-tagged check boxes in this content form a single group, whatever
                // models they came from.
                var radios = Controls.OfType<DxCheckBoxWrapper>().Where(w => w.Tag?.ToString() == "radio").ToArray();
                foreach (var radio in radios)
                {
                    radio.CheckedChanged += (sender, args) =>
                    {
                        // Only a change to checked clears the others; if clearing them raises
                        // CheckedChanged again, this return keeps it from cascading.
                        if (!args.CheckedState)
                            return;

                        foreach (var item in radios.Where(w => w != sender))
                        {
                            item.Checked = false;
                        }
                    };
                }
            }
        }

        public string Name { get; }
        public ICrmConfiguration Configuration { get; }
        public BaseWrapper[] Controls { get; }

        public virtual void Detach(WebWindow parent)
        {
            // Controls is null when no configuration was given, hence the null-checked
            // enumeration.
            foreach (var c in Controls.ToEnumerableWithNullCheck())
            {
                c.Detach(parent);
            }
        }

        public virtual void Attach(WebWindow parent)
        {
            foreach (var c in Controls.ToEnumerableWithNullCheck())
            {
                c.Attach(parent);
            }
        }

        public virtual XContent CreateContent()
        {
            if (Configuration == null)
                return null;

            // Each wrapper builds its own element, kept in the configuration's control order.
            return new XContent(Name, Controls.Select(s => s.CreateElement()));
        }

        private static IEnumerable<BaseWrapper> CreateControls(ICrmConfiguration cfg)
        {
            // Lazy sequence; the constructor materialises it once with ToArray, so each model gets
            // one wrapper and one set of handlers.
            foreach (var c in cfg.Controls.ToEnumerableWithNullCheck())
            {
                yield return CreateControl(c);
            }
        }

        private static BaseWrapper CreateControl(BaseControl ucControl)
        {
            BaseWrapper bw = null;
            // Picks a builder by model type; any other type leaves bw null, so no initial state is
            // copied and nothing is subscribed.
            switch (ucControl)
            {
                case Tip t:
                    bw = CreateLabel(t);
                    break;
                case OptionButton ob:
                    bw = CreateOptionButton(ob);
                    break;
                case Button b:
                    bw = CreateButton(b);
                    break;
                case FilePicker p:
                    bw = CreateFilePicker(p);
                    break;
                case TextBox tb:
                    bw = CreateTextBox(tb);
                    break;
                case OptionList l:
                    bw = CreateOptionList(l);
                    break;
                case Progress p:
                    bw = CreateProgress(p);
                    break;
            }
            if (bw != null)
            {
                // Initial visibility, and for Dx wrappers only the enabled state, are copied from
                // the model.
                bw.Visible = ucControl.Visible;
                var dx = bw as BaseDxWrapper;
                if (dx != null)
                    dx.Enabled = ucControl.Enabled;
                // Text boxes take the raw Value and labels the translated Value, replacing the
                // untranslated text CreateLabel set.
                switch (bw)
                {
                    case DxTextBoxWrapper dtb:
                        dtb.Text = ucControl.Value;
                        break;
                    case LabelWrapper lw:
                        lw.Text = ucControl.Value.Translate();
                        break;
                }
                // Later model changes go through UiContext.Execute; an Enabled change does nothing
                // for wrappers that are not BaseDxWrapper.
                ucControl.PropertyChanged += (sender, e) =>
                {
                    UiContext.Execute(() =>
                    {
                        switch (e.PropertyName)
                        {
                            case nameof(BaseControl.Enabled):
                                if (dx != null)
                                    dx.Enabled = ucControl.Enabled;
                                break;
                            case nameof(BaseControl.Visible):
                                bw.Visible = ucControl.Visible;
                                break;
                            case nameof(BaseControl.Value):
                                switch (bw)
                                {
                                    case DxTextBoxWrapper tbw:
                                        // Skips the echo of an edit made in the text box itself,
                                        // because CreateTextBox set the flag before writing
                                        // tb.Value.
                                        if (!_fromValueChanged)
                                            tbw.Text = ucControl.Value;
                                        _fromValueChanged = false;
                                        break;
                                    case LabelWrapper lw:
                                        lw.Text = ucControl.Value.Translate();
                                        break;
                                    case DxProgressBarWrapper pb:
                                        // Progress Min, Max and Indeterminate are mirrored by the
                                        // separate handler added in CreateProgress.
                                        if (ucControl is Progress p)
                                            pb.Value = p.Value;
                                        break;
                                }
                                break;
                        }
                        // Cleared after every property change, whichever control raised it.
                        _fromValueChanged = false;
                    });
                };
            }
            return bw;
        }

        private static BaseWrapper CreateLabel(Tip tip)
        {
            // A Tip shows its Label as the title only when it is a subheading.
            return new LabelWrapper
            {
                Title = tip.IsSubHeading ? tip.Label : string.Empty,
                Text = tip.Value
            };
        }

        private static BaseWrapper CreateButton(Button button)
        {
            var re = new DxButtonWrapper();
            re.Text = button.Label;
            // Clicks go straight to the model's OnClick.
            re.Clicked += (sender, args) => button.OnClick();
            return re;
        }

        private static BaseWrapper CreateOptionButton(OptionButton b)
        {
            // Both option button kinds become check boxes; the radio Tag is what the constructor
            // uses to group them.
            var rb = new DxCheckBoxWrapper();
            rb.Title = b.Label;
            rb.Checked = b.Selected;
            var cb = rb;
            // Two-way binding: wrapper changes set Selected, and Selected changes set Checked
            // directly, not through UiContext.
            cb.CheckedChanged += (sender, args) => b.Selected = args.CheckedState;
            if (b.Type == OptionButton.OptionButtonType.RadioButton)
            {
                cb.Tag = "radio";
            }
            b.PropertyChanged += (sender, e) =>
            {
                if (nameof(OptionButton.Selected) == e.PropertyName)
                    cb.Checked = b.Selected;
            };
            return cb;
        }

        private static BaseWrapper CreateFilePicker(FilePicker fp)
        {
            // Typed text flows into fp.Value; the button opens a file dialog started at the
            // model's initial directory with its filter.
            var res = new DxActionTextBoxWrapper
            {
                Title = fp.NeedsLabel ? fp.Label : string.Empty,
                Text = fp.Value,
                IsButtonTextTranslated = true,
                ButtonText = "Browse...",
            };
            res.ValueChanged += (sender, args) => fp.Value = args.Value;
            res.Clicked += async (sender, args) =>
            {
                // ConfigureAwait(true) resumes on the captured context before res.Text is set; a
                // null path leaves the text as it was.
                var path = await Platform.Current.ShowFilePickerDialog(fp.InitialDirectory, fp.Filter)
                    .ConfigureAwait(true);
                if (path != null)
                {
                    res.Text = path;
                }
            };
            return res;
        }

        private static BaseWrapper CreateTextBox(TextBox tb)
        {
            var re = new DxTextBoxWrapper
            {
                Title = tb.NeedsLabel ? tb.Label : string.Empty,
                Text = tb.Value,
                IsPassword = tb.IsPassword,
            };
            re.ValueChanged += (sender, args) =>
            {
                // Must be set before the model write so the Value handler in CreateControl does
                // not overwrite the text box with its own edit.
                _fromValueChanged = true;
                tb.Value = args.Value;
            };
            return re;
        }

        private static BaseWrapper CreateProgress(Progress p)
        {
            // Starts from the model's Value, Min, Max and Indeterminate, with no title.
            var w = new DxProgressBarWrapper
            {
                Title = null,
                Value = p.Value,
                Min = p.Min,
                Max = p.Max,
                Indeterminate = p.Indeterminate
            };
            var pb = w;
            // Keeps those four properties in step, applied through UiContext.
            p.PropertyChanged += (sender, e) =>
            {
                UiContext.Execute(() =>
                {
                    switch (e.PropertyName)
                    {
                        case nameof(Progress.Value):
                            pb.Value = p.Value;
                            break;
                        case nameof(Progress.Min):
                            pb.Min = p.Min;
                            break;
                        case nameof(Progress.Max):
                            pb.Max = p.Max;
                            break;
                        case nameof(Progress.Indeterminate):
                            pb.Indeterminate = p.Indeterminate;
                            break;
                    }
                });
            };
            return pb;
        }

        private static BaseWrapper CreateOptionList(OptionList ol)
        {
            // ComboBox and SearchBox share one combo box, searchable only for SearchBox;
            // MultiSelectList becomes a checked list box; any other type returns null.
            switch (ol.ListType)
            {
                case OptionList.OptionListType.ComboBox:
                case OptionList.OptionListType.SearchBox:
                {
                    // The one-element array is filtered back to its single combo box.
                    var res = new BaseDxWrapper[]
                            {new DxComboBoxWrapper {Title = ol.Label, Searchable = ol.ListType == OptionList.OptionListType.SearchBox}}
                        .OfType<DxComboBoxWrapper>().First();
                    // Selection is by item Id: the first item with Selected set, or null if there
                    // is none.
                    res.SelectedValue = ol.Items.FirstOrDefault(f => f.Selected)?.Id;
                    res.ValueChanged += (sender, args) =>
                    {
                        // The model gets a one-element array holding the Value of the item whose
                        // Id matches, or holding null when none matches.
                        ol.SelectedValues = new object[]
                        {
                            ol.Items.FirstOrDefault(f => f.Id == args.Value)?.Value
                        };
                    };
                    ol.Items.ListChanged += (sender, args) => { Update(); };
                    ol.ItemSelectedChanged += (sender, e) =>
                    {
                        // Only a newly selected item moves the combo box; a deselection leaves it
                        // unchanged.
                        if (e.Item.Selected)
                        {
                            UiContext.Execute(() => { res.SelectedValue = e.Item.Id; });
                        }
                    };
                    // Fills the items once before returning; every ListChanged repeats this.
                    Update();
                    return res;

                    // Rebuilds items as label and Id pairs and reselects the first selected Id,
                    // setting SelectedValue only when it differs; items with Ids "1" and "2" where
                    // only "2" is selected give SelectedValue "2".
                    void Update()
                    {
                        UiContext.Execute(() =>
                        {
                            res.Items = ol.Items.Select(s => new XComboboxItem(s.Label, s.Id)).ToArray();
                            var selected = ol.Items.FirstOrDefault(f => f.Selected)?.Id;
                            if (selected != res.SelectedValue)
                                res.SelectedValue = selected;
                        });
                    }
                }
                case OptionList.OptionListType.MultiSelectList:
                {
                    var res = new BaseDxWrapper[]
                        {new DxCheckedListBoxWrapper("list", true, "dxList"){Title = ol.Label, ShowAllControls = ol.ShowSelectAll} }
                        .OfType<DxCheckedListBoxWrapper>().First();
                    // Seeds the highlighted row from the highlighted item's Value as a string, or
                    // null when nothing is highlighted.
                    res.SelectedItem = ol.HighlightedItem?.Value.ToSafeString();
                    res.SelectionChanged += (sender, args) =>
                    {
                        // The highlight follows the list's selection by Id and becomes null if no
                        // item matches.
                        ol.HighlightedItem = ol.Items.FirstOrDefault(f => f.Id == args.ItemId);
                    };
                    res.CheckedChanged += (sender, args) =>
                    {
                        // Checking or unchecking a row sets that item's Selected; unknown Ids are
                        // ignored.
                        var li = ol.Items.FirstOrDefault(f => f.Id == args.ItemId);
                        if (li != null)
                            li.Selected = args.CheckedState;
                    };
                    ol.ItemSelectedChanged += (sender, e) =>
                    {
                        UiContext.Execute(() =>
                        {
                            // Working on a set of the checked Ids means an add is not duplicated
                            // and removing an absent Id does nothing.
                            var cs = res.CheckedItems.ToSet();
                            if (e.Item.Selected)
                                cs.Add(e.Item.Id);
                            else
                                cs.Remove(e.Item.Id);
                            res.CheckedItems = cs.ToArray();
                        });
                    };
                    ol.Items.ListChanged += (sender, args) => { Update(); };
                    Update();
                    return res;

                    // Unlike the combo box's Update, this runs on the caller's context rather than
                    // through UiContext; checked Ids come from SelectedIndices, so indices 0 and 2
                    // over Ids a, b and c give a and c.
                    void Update()
                    {
                        res.Items = ol.Items.Select(s => new XComboboxItem(s.Label, s.Id)).ToArray();
                        res.CheckedItems = ol.SelectedIndices.Select(s => ol.Items[s].Id).ToArray();
                    }
                }
                default:
                {
                    return null;
                }
            }
        }

        public static bool CanCreateContent(ICrmConfiguration config)
        {
            // Stops at the first control whose type has no builder in CreateControl and logs its
            // type; a configuration with no controls passes.
            foreach (var c in config.Controls.ToEnumerableWithNullCheck())
            {
                // Only the type is checked, so an OptionList whose ListType has no builder still
                // passes here and is then dropped by the constructor's null filter.
                if (!(c is Tip) &&
                    !(c is OptionButton) &&
                    !(c is Button) &&
                    !(c is FilePicker) &&
                    !(c is TextBox) &&
                    !(c is OptionList) &&
                    !(c is Progress))
                {
                    Logger.Debug($"{c.GetType()} is not supported, please use different content");
                    return false;
                }
            }
            return true;
        }
    }
}
