/*
 * Shows a configuration window in a web-rendered native window, with a grouped menu on one side
 * and, on the other, the fragments the presenter supplies for the selected menu item. Once the
 * page has loaded, the view hands itself to the presenter, which assigns MenuItems. After that, an
 * item becoming selected raises ContentWanted, and the presenter's Completed callback passes back
 * fragments that SetContent renders, caches per instance and binds with AttachElements. The nested
 * BaseCfgFragment classes are found by reflection through their ConfigFragment attribute and
 * created on request by CreateConfigFragment. Each one binds wrapper controls such as combo boxes,
 * check boxes and buttons to this window. Page buttons call back into the view by command name,
 * and closing the window unwires the view models and detaches every fragment still attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MyWebWindow;
using MyWebWindow.Extensions;
using MyWebWindow.Native;
using MyWebWindow.Utils;
using Newtonsoft.Json.Linq;
using IXRIRIX.Common;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Addin.Venus;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Presentation.ViewModelWithLifecycle;
using IXRIRIX.Common.Update;
using IXRIRIX.Common.X;
using IXRIRIX.Common.X.Addin;
using IXRIRIX.Common.X.Content;
using IXRIRIX.Common.X.Content.Wrappers;
using IXRIRIX.Common.X.Extensions;
using IXRIRIX.Common.X.Misc;
using IXRIRIX.Common.X.Utils;
using UC.Domain;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Extensions;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Fragments.Configuration;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.X.Extensions;
using IXRIRIX.Presentation.X.Misc;
using IXRIRIX.Presentation.X.Utils;
using WebWindowExtensions = IXRIRIX.Common.X.Extensions.WebWindowExtensions;
using Platform = IXRIRIX.Common.Platform.Platform;

namespace IXRIRIX.Presentation.X.Views
{

    /// <summary>
    /// The window is both the menu fragment and the factory for its own nested fragment classes,
    /// since ConfigFragmentProvider returns this same instance.
    /// </summary>
    [ViewBehaviour(ViewCreationMethod.ApplicationAskedView)]
    public class ConfigView : BaseView, IConfigMenuFragment, IConfigFragmentProvider
    {
        /// <summary>
        /// Raised only when an item's IsSelected turns true. The args carry a Completed callback
        /// that a subscriber calls with fragments or an exception. If it is never called, the
        /// content pane keeps whatever it showed before.
        /// </summary>
        public event EventHandler<FragmentsConfigMenuItemViewModelEventArgs> ContentWanted;
        /// <summary>
        /// The view changes nothing itself when an item is clicked. New content follows only if a
        /// subscriber then sets IsSelected on the item, which arrives through
        /// ItemOnPropertyChanged.
        /// </summary>
        public event EventHandler<ConfigMenuItemViewModelEventArgs> MenuItemClicked;
        /// <summary>
        /// Raised from the Save button just before the window closes. Cancel and Escape close
        /// without raising it.
        /// </summary>
        public event EventHandler Save;
        /// <summary>
        /// Both Delete and Help carry the currently selected item, which is null when no item is
        /// flagged as selected.
        /// </summary>
        public event EventHandler<ConfigMenuItemViewModelEventArgs> Delete;
        public event EventHandler<ConfigMenuItemViewModelEventArgs> Help;
        public event EventHandler<MoveConfigMenuItemViewModelEventArgs> MoveItem;

        /// <summary>
        /// Supplied at construction, but it receives this view only in OnContentLoaded, once the
        /// page exists.
        /// </summary>
        private readonly IViewPresenter _presenter;
        /// <summary>
        /// Null until MenuItems is first assigned. The wiring and menu-building paths handle that
        /// through ToEnumerableWithNullCheck.
        /// </summary>
        private ConfigGroupMenuItemViewModel[] _menuItems;
        /// <summary>
        /// Set in InitializeComponent from the page element matched by the "#menu" selector.
        /// </summary>
        private DxWebElement _dxAccordion;

        /// <summary>
        /// Built once by reflection from the nested classes that carry ConfigFragmentAttribute. Two
        /// classes with the same FragmentType make ToDictionary throw, so the type initializer of
        /// ConfigView fails.
        /// </summary>
        private static readonly Dictionary<ConfigFragmentType, Type> FragmentTypeToTypeMap =
            typeof(ConfigView).GetNestedTypes()
                              .Select(s => new {Type = s, Attribute = s.GetCustomAttribute<ConfigFragmentAttribute>()})
                              .Where(w => w.Attribute != null)
                              .ToDictionary(d => d.Attribute.FragmentType, d => d.Type);


        /// <summary>
        /// Cache of rendered content, keyed by fragment instance. Entries stay for the window's
        /// lifetime, and OnClosed uses the keys to find the fragments that still need detaching.
        /// </summary>
        readonly Dictionary<IFragment, XContent[]> _content = new Dictionary<IFragment, XContent[]>();

        /// <summary>
        /// The window centres itself, keeps its frame, can be resized and minimised but not
        /// maximised, and closes on Escape. Both the minimum size of 640x480 and the default size
        /// of 1024x768 pass through GetAdjustedSizeDpiAware, so they are capped to the screen.
        /// </summary>
        public ConfigView(IViewPresenter presenter) : base(new NativeWindowConfiguration
        {
            CenterScreen = true,
            Frameless = false,
            Maximizable = false,
            Minimizable = true,
            Resizable = true,
            Title = (string)(TranslatedString)"Configuration",
            MinSize = GetAdjustedSizeDpiAware(640, 480).DpiAware(),
            Size = GetAdjustedSizeDpiAware(1024, 768).DpiAware(),
            Icon = RawImage.FromBranding("ConfigWindowIconImage").ToBufferImage(),
            CloseOnEscape = true
        })
        {
            // The page HTML comes from the shared resources. Callbacks and element lookups only
            // work after OnContentLoaded fires for this page.
            LoadHtml(Shared.ResourceManager.GetString("Views.ConfigView.html"));
            _presenter = presenter;
        }


        /// <summary>
        /// Caps the requested size at 80% of the primary screen's work area, or of the first screen
        /// if none is primary, and keeps the aspect ratio. For a 1280x720 work area and a 1024x768
        /// request, the limits are 1024x576 and the scale is min(576/768, 1024/1024) = 0.75, giving
        /// 768x576.
        /// </summary>
        private static Size GetAdjustedSizeDpiAware(int w, int h)
        {
            // Falls back to the first reported screen when none is flagged as primary, and yields
            // null when the platform reports no screens at all.
            var scr = MyWebWindow.Native.Platform.Current.Screens.FirstOrDefault(f => f.IsPrimary) ?? MyWebWindow.Native.Platform.Current.Screens.FirstOrDefault();
            // The size is scaled for DPI before it is compared with the work area, so the cap
            // applies to the scaled pixels.
            var sz = new Size(w, h).DpiAware();
            // With no screen reported, the DPI-scaled size is used as is.
            if (null == scr)
            {
                return sz;
            }

            // Both limits are fractions of the work area, which excludes parts of the screen such
            // as taskbars, rather than of the full screen bounds.
            var workArea = scr.WorkingArea;
            const float maxSz = 0.8f;
            var maxWidth = workArea.Width * maxSz;
            var maxHeight = workArea.Height * maxSz;
            // The comparison is strict, so a size exactly at the limit is still scaled, with a
            // factor of 1.
            if (sz.Height < maxHeight && sz.Width < maxWidth)
            {
                return sz;
            }

            // Taking the smaller ratio makes both sides fit. For a 1000x900 work area the limits
            // are 800x720. For 1024x768 the ratios are 720/768 = 0.9375 and 800/1024 = 0.78125, so
            // the scale is 0.78125 and the result is 800x600.
            var scale = Math.Min(maxHeight / sz.Height, maxWidth / sz.Width);
            // The casts truncate, so the result can be a pixel smaller than the exact scaled size.
            var rsz = new Size((int)(scale * sz.Width), (int)(scale * sz.Height));
            return rsz;
        }

        public override bool IsRoot => false;

        /// <summary>
        /// The base handler runs first so the page is ready. Branding and the menu element lookup
        /// follow.
        /// </summary>
        protected override void OnContentLoaded(JavaScriptEventEventArgs e)
        {
            base.OnContentLoaded(e);
            this.ApplyBranding();
            InitializeComponent();
            // The presenter is given the view last, after branding and the menu element are ready,
            // because it may start pushing menu items and fragments straight away.
            _presenter.View = this;
        }

        /// <summary>
        /// Public so it can be called again, but OnContentLoaded already calls it once the page has
        /// loaded.
        /// </summary>
        public void InitializeComponent()
        {
            _dxAccordion = this.DxDataGrid("#menu");
        }
        

        /// <summary>
        /// Every assignment drops the handlers on the old groups, wires the new ones and redraws
        /// the whole menu.
        /// </summary>
        public ConfigGroupMenuItemViewModel[] MenuItems
        {
            // Assigning null clears the menu, because ReloadMenu then sends an empty configuration
            // to the page.
            set
            {
                // Unwire before replacing the array, so the old items stop redrawing this window.
                UnwireEvents();
                _menuItems = value;
                WireEvents();
                ReloadMenu();
            }
        }

        /// <summary>
        /// Safe to call before any menu has been assigned, and again on close, because a null array
        /// yields no groups.
        /// </summary>
        private void UnwireEvents()
        {
            foreach (var group in _menuItems.ToEnumerableWithNullCheck())
            {
                group.Items.ListChanged -= ItemsOnListChanged;
                // Passing false only removes the item handlers, so items that outlive this window
                // no longer call back into it.
                WireEvents(group.Items, false);
            }
        }

        /// <summary>
        /// The flag chooses between removing and adding. In both cases the removal runs first for
        /// every item.
        /// </summary>
        private void WireEvents(IEnumerable<ConfigMenuItemViewModel> enumerable, bool wire = true)
        {
            foreach (var item in enumerable)
            {
                // The handler is always removed first, so wiring the same item twice never leaves
                // two subscriptions.
                item.PropertyChanged -= ItemOnPropertyChanged;
                if (wire)
                {
                    item.PropertyChanged += ItemOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Only the first selected item counts if more than one is flagged.
        /// </summary>
        private ConfigMenuItemViewModel SelectedItem => _menuItems.SelectMany(f => f.Items).FirstOrDefault(f => f.IsSelected);

        /// <summary>
        /// Builds plain anonymous objects whose lowercase property names are what the page script
        /// reads. Group icons are sent inline as data URIs. Groups or item lists that are null
        /// become empty.
        /// </summary>
        private void ReloadMenu()
        {
            var config = _menuItems.ToEnumerableWithNullCheck()
                                   .Select(s => new
                                   {
                                       id = s.Id,
                                       title = s.TranslatedTitle,
                                       expanded = s.IsExpanded,
                                       icon = s.Icon.ToDataUri(),
                                       items = s.Items.ToEnumerableWithNullCheck()
                                                      .Select(z => new
                                                      {
                                                          id = z.Id,
                                                          text = z.TranslatedDisplayText,
                                                          canDelete = z.CanDelete,
                                                          selected = z.IsSelected,
                                                          canHelp = z.CanHelp
                                                      })
                                                      .ToArray()
                                   })
                                   .ToArray();
            // The menu is pushed to the page before the selection, so "selectItem" finds the
            // item's element.
            this.Invoke("setConfig", (object)config);
            // Reloading restores the highlight and the button row for the selected item, but it
            // does not raise ContentWanted, so the content pane is left as it is.
            if (SelectedItem != null)
            {
                SelectItem(SelectedItem);
            }
        }

        /// <summary>
        /// Returns null for a type that has no nested fragment class.
        /// </summary>
        public IFragment CreateConfigFragment(ConfigFragmentType configElementType)
        {
            // The lookup uses the reflection-built map, so a new fragment class only needs the
            // attribute and a matching constructor to be found here.
            var type = FragmentTypeToTypeMap.GetValueOrDefault(configElementType, null);
            if (null == type)
            {
                return null;
            }

            // Every mapped class must have a public constructor that takes a single ConfigView.
            return (IFragment)Activator.CreateInstance(type, this);
        }

        //Callbacks START
        [Callback(null)]
        protected void OnMenuItemClicked(EventData args)
        {
            // The page sends the clicked item's id as a string property named "id" in the payload.
            var id = args.Payload.Value<string>("id");
            // First throws if the page reports an id that is not in the current menu.
            var item = _menuItems.SelectMany(s => s.Items).First(f => f.Id == id);
            MenuItemClicked.Raise(this, new ConfigMenuItemViewModelEventArgs(item));
        }

        /// <summary>
        /// The name given to Callback must equal the cmd value that SelectItem sends for the
        /// button.
        /// </summary>
        [Callback("save_button")]
        private void OnSaveButtonClicked()
        {
            // Save is raised while the window is still open, so handlers can still read control
            // values before Close tears the page down.
            Save.Raise(this);
            Close();
        }

        /// <summary>
        /// Delete is offered only when the selected item has CanDelete, but the callback itself
        /// does not check this again.
        /// </summary>
        [Callback("delete_button")]
        private void OnDeleteButtonClicked()
        {
            // SelectedItem is null when nothing is selected, and the event args carry that null.
            Delete.Raise(this, new ConfigMenuItemViewModelEventArgs(SelectedItem));
        }

        [Callback("help_button")]
        private void OnHelpButtonClicked()
        {
            Help.Raise(this, new ConfigMenuItemViewModelEventArgs(SelectedItem));
        }

        /// <summary>
        /// Closing here still runs OnClosed, so handlers are unwired and fragments detached exactly
        /// as they are after Save.
        /// </summary>
        [Callback("cancel_button")]
        private void OnCancelButtonClicked()
        {
            Close();
        }

        //Callbacks END

        private void SelectItem(ConfigMenuItemViewModel s)
        {
            // Buttons are rebuilt for each selection. Help and Delete appear only when the item
            // allows them, and Save and Cancel always come last.
            this.Invoke("selectItem", s.Id);
            // Each button is an anonymous object with the text, the command name and an optional
            // colour. Help and Cancel have no colour, so the page chooses one.
            var buttons = new List<object>();
            if (s.CanHelp)
            {
                buttons.Add(new { text = "Help".Translate(), cmd = "help_button" });
            }

            if (s.CanDelete)
            {
                buttons.Add(new { text = "Delete".Translate(), cmd = "delete_button", color = "danger" });
            }

            buttons.Add(new { text = "Save".Translate(), cmd = "save_button", color = "default" });
            buttons.Add(new { text = "Cancel".Translate(), cmd = "cancel_button" });

            // The same object cast as for setConfig keeps the array as a single argument.
            this.Invoke("setButtons", (object)buttons.ToArray());
        }

        /// <summary>
        /// Both the selection change and the text change are handled here. Changes to any other
        /// property are ignored.
        /// </summary>
        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender.Cast<ConfigMenuItemViewModel>();
            switch (e.PropertyName)
            {
            case "IsSelected":
                if (item.IsSelected)
                {
                    SelectItem(item);
                    // Content is requested only when an item becomes selected. Deselection changes
                    // nothing.
                    OnContentWanted(item);
                }
                break;
            case "TranslatedDisplayText":
                // Only this one menu entry is updated on the page, so the menu is not rebuilt and
                // the selection stays in place.
                this.Invoke("updateItem", item.Id, new {text = item.TranslatedDisplayText, icon = true});
                break;
            }
        }

        /// <summary>
        /// Mirrors UnwireEvents: each group's list gets the ListChanged handler and each of its
        /// items gets the property handler.
        /// </summary>
        private void WireEvents()
        {
            foreach (var group in _menuItems.ToEnumerableWithNullCheck())
            {
                group.Items.ListChanged += ItemsOnListChanged;
                WireEvents(group.Items);
            }
        }

        /// <summary>
        /// The sender is the group's item list. If the sender is not an enumerable of items, the
        /// cast yields null.
        /// </summary>
        private void ItemsOnListChanged(object sender, ListChangedEventArgs e)
        {
            // ItemChanged is skipped because item property changes already arrive through
            // ItemOnPropertyChanged. Adds, removes, moves and resets rewire the list and redraw
            // the menu.
            if (e.ListChangedType != ListChangedType.ItemChanged)
            {
                // Existing items are not subscribed twice, because WireEvents removes each handler
                // before adding it.
                WireEvents(sender as IEnumerable<ConfigMenuItemViewModel>);
                // A full reload follows every structural change, so group titles, icons and flags
                // are resent along with the items.
                ReloadMenu();
            }
        }

        private void OnItemsOnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Unwiring first stops view models that live on after the window from calling back into a
        /// closed page.
        /// </summary>
        protected override void OnClosed()
        {
            UnwireEvents();
            // Fragments whose elements are still attached are detached on close, so their wrappers
            // release the page.
            _content.Keys.OfType<BaseCfgFragment>().Where(w => w.IsAttached)
                    .ForEach(f => f.DetachElements());
            // The base close runs last, after the handlers are removed and the elements are
            // released.
            base.OnClosed();
        }



        #region Implementation of IConfigMenuFragment

        #region Implementation of IConfigFragmentProvider

        /// <summary>
        /// The view acts as its own fragment provider, so callers reach CreateConfigFragment
        /// through this property.
        /// </summary>
        public IConfigFragmentProvider ConfigFragmentProvider => this;

        #endregion

        /// <summary>
        /// The item is captured, so the content shown is labelled with the id and text of the item
        /// that asked for it, even if the selection has moved on before Completed runs.
        /// </summary>
        private void OnContentWanted(ConfigMenuItemViewModel zender)
        {
            // The presenter answers through Completed. An error is shown to the user and leaves
            // the current content in place.
            ContentWanted.Raise(this, new FragmentsConfigMenuItemViewModelEventArgs(zender)
            {
                Completed = (fragments, exception) =>
                            {
                                if (exception != null)
                                {
                                    Platform.Current.ShowException(exception, "Error");
                                }
                                else
                                {
                                    // The current display text is read when Completed runs, not
                                    // when the request was raised.
                                    SetContent(zender.Id, zender.TranslatedDisplayText, fragments);
                                }
                            }
            });
        }

        /// <summary>
        /// Content for all fragments is sent to the page in a single call, in the order the
        /// fragments arrive. Fragments are then bound in that same order.
        /// </summary>
        private void SetContent(string id, string title, IEnumerable<IFragment> fragments)
        {
            // Only BaseCfgFragment instances can render, so null entries and other fragment kinds
            // are dropped.
            var frags = fragments.Where(w => w != null)
                              .OfType<BaseCfgFragment>()
                              .ToArray();
            // Content is created once per fragment instance and cached, so selecting an item again
            // reuses the same elements. A null from CreateContent is cached as an empty array.
            var content = frags.SelectMany(s => _content.TryGetValue(s, out var c) ? c : (_content[s] = s.CreateContent() ?? new XContent[0]))
                               .Where(w => w != null)
                               .ToArray();
            // The item id is turned into a valid HTML id before it is passed to the page.
            this.Invoke("setContent", HtmlUtils.MakeValidHtmlId(id), title, content);

            // Binding runs after setContent, so each wrapper looks up elements that the page has
            // just rendered.
            foreach (var f in frags)
            {
                // Detach before attach, so a fragment shown again never binds its elements twice.
                if (f.IsAttached) f.DetachElements();
                f.AttachElements();
            }
        }

        #endregion

        /// <summary>
        /// Base for every page fragment. AttachElements and DetachElements must be called in pairs,
        /// and IsAttached records which of the two ran last.
        /// </summary>
        public abstract class BaseCfgFragment : BaseFragment
        {
            /// <summary>
            /// The constructor only records the owner window and the fragment kind. Any wrappers a
            /// subclass needs are built in that subclass's constructor.
            /// </summary>
            public BaseCfgFragment(ConfigView parent, ConfigFragmentType fragmentType)
            {
                Parent = parent;
                FragmentType = fragmentType;
            }


            public ConfigView Parent { get; }
            public ConfigFragmentType FragmentType { get; }

            /// <summary>
            /// Returns the sections to render. Each XContent pairs an optional heading with the
            /// elements created by the wrappers.
            /// </summary>
            public abstract XContent[] CreateContent();

            public bool IsAttached { get; private set; }

            /// <summary>
            /// Overrides call the base first and then attach their wrappers to Parent, so
            /// IsAttached is already true while the wrappers bind.
            /// </summary>
            public virtual void AttachElements()
            {
                IsAttached = true;
            }

            public virtual void DetachElements()
            {
                IsAttached = false;
            }

        }

        /// <summary>
        /// Renders a single page element named "Separator". It has no wrappers, so attaching and
        /// detaching only toggle IsAttached.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.Separator)]
        public class SeparatoCfgFragment : BaseCfgFragment
        {
            public SeparatoCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.Separator)
            {
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// Each call makes a fresh div id, but SetContent's cache makes this run once per
            /// instance.
            /// </summary>
            public override XContent[] CreateContent() =>
                new XContent[]
                {
                new XContent(null, new XContentElement("Separator", new {divId = HtmlUtils.NewId()}))
                };

            #endregion
        }

        /// <summary>
        /// A single combo box for choosing the interface language.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.LanguageSetup)]
        public class LanguageCfgFragment : BaseCfgFragment, ILanguageCfgFragment
        {
            private readonly DxComboBoxWrapper _langComboBox;

            public LanguageCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.LanguageSetup)
            {
                // The title given here is the wrapper's label. CreateContent adds a translated
                // section heading of its own.
                _langComboBox = new DxComboBoxWrapper()
                {
                    Title = "Language"
                };
            }

            /// <summary>
            /// Reads and writes the StringValue of the chosen EnumViewModel, which the Languages
            /// setter uses as each item's value.
            /// </summary>
            public string SelectedLanguage
            {
                get => _langComboBox.SelectedValue;
                set => _langComboBox.SelectedValue = value;
            }


            public EnumViewModel[] Languages
            {
                // A null list produces an empty combo box.
                set => _langComboBox.Items = value.ToEnumerableWithNullCheck().Select(s => new XComboboxItem(s.TranslatedDescription, s.StringValue)).ToArray();
            }
            #region Overrides of BaseCfgFragment

            /// <summary>
            /// A single section, headed "Language", that holds the combo box element.
            /// </summary>
            public override XContent[] CreateContent() =>
                new[]
                {
                new XContent("Language".Translate(), _langComboBox.CreateElement())
                };

            #endregion

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// Binding of the combo box is undone after the base flag is cleared, mirroring
            /// AttachElements.
            /// </summary>
            public override void DetachElements()
            {
                base.DetachElements();
                _langComboBox.Detach(Parent);
            }

            public override void AttachElements()
            {
                base.AttachElements();
                _langComboBox.Attach(Parent);
            }

            #endregion
        }

        /// <summary>
        /// Holds the always-on-top setting for the call toolbar. The capabilities decide whether it
        /// can be changed.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.CallToolbarSetup)]
        public class CallToolbarCfgFragment : BaseCfgFragment, IToolbarCfgFragment
        {
            private readonly DxCheckBoxWrapper _alwaysOnTopCheckBox;
            public CallToolbarCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.CallToolbarSetup)
            {
                _alwaysOnTopCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Always on top"
                };
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// The heading is cast through TranslatedString, which is the same translation path
            /// that Translate() uses elsewhere in this window.
            /// </summary>
            public override XContent[] CreateContent() =>
                new XContent[]
                {
                new XContent((string)(TranslatedString)"Call toolbar", _alwaysOnTopCheckBox.CreateElement())
                };

            #endregion

            /// <summary>
            /// A direct pass-through to the check box, so the value reflects what the user last
            /// clicked.
            /// </summary>
            public bool ToolbarAlwaysOnTop
            {
                get => _alwaysOnTopCheckBox.Checked;
                set => _alwaysOnTopCheckBox.Checked = value;
            }

            #region Implementation of IAppCapsFragment

            public void ApplyCaps(ISet<AppCap> cap)
            {
                // Overrides the enabled state. Whichever of this and other updates runs last
                // decides it.
                _alwaysOnTopCheckBox.Enabled = cap.Contains(AppCap.AlwaysOnCallToolbar);
            }

            #endregion

            #region Implementation of IOwner

            public void HandleCapReady(AppCap cap, bool isReady)
            {
            }

            #endregion

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// Detaching ends the binding between the check box and the page, while the Checked
            /// value stays on the wrapper.
            /// </summary>
            public override void DetachElements()
            {
                base.DetachElements();
                _alwaysOnTopCheckBox.Detach(Parent);
            }

            public override void AttachElements()
            {
                base.AttachElements();
                _alwaysOnTopCheckBox.Attach(Parent);
            }

            #endregion
        }

        /// <summary>
        /// Settings for the preview window: two notification check boxes, a hide delay and an
        /// always-on-top option.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.PreviewWindowSetup)]
        public class PreviewWindowCfgFragment : BaseCfgFragment, IPreviewCfgFragment
        {
            private readonly DxCheckBoxWrapper _showPreviewForCallCheckBox;
            private readonly DxCheckBoxWrapper _showPreviewForMissedCallsCheckBox;
            private readonly DxComboBoxWrapper _ttlComboBox;
            private readonly DxCheckBoxWrapper _alwaysOnTopCheckBox;

            /// <summary>
            /// The four wrappers are created once here and reused by every CreateContent call and
            /// every attach.
            /// </summary>
            public PreviewWindowCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.LanguageSetup)
            {
                _showPreviewForCallCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Show preview for call notifications"
                };
                _showPreviewForMissedCallsCheckBox = new DxCheckBoxWrapper()
                {
                    Title = "Show preview for missed calls",
                };
                // Item values are the timeout in seconds as strings. PreviewWindowTtl converts
                // them both ways.
                _ttlComboBox = new DxComboBoxWrapper
                {
                    Title = "Connected hide delay",
                    Items = TimeoutViewModel.GenerateDefaultSequence().Select(s => new XComboboxItem(s.TranslatedDisplayText, s.TimeoutSeconds.ToString())).ToArray()
                };

                _alwaysOnTopCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Always on top"
                };
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// All four controls go into one section, in the order call preview, missed calls,
            /// delay and always on top.
            /// </summary>
            public override XContent[] CreateContent() =>
                new XContent[]
                {
                new XContent((string)(TranslatedString)"Preview window", _showPreviewForCallCheckBox.CreateElement(), _showPreviewForMissedCallsCheckBox.CreateElement(), _ttlComboBox.CreateElement(), _alwaysOnTopCheckBox.CreateElement())
                };

            #endregion
            #region Overrides of BaseCfgFragment

            public override void DetachElements()
            {
                base.DetachElements();
                _alwaysOnTopCheckBox.Detach(Parent);
                _showPreviewForCallCheckBox.Detach(Parent);
                _showPreviewForMissedCallsCheckBox.Detach(Parent);
                _ttlComboBox.Detach(Parent);
            }

            /// <summary>
            /// Attach order differs from the order of elements on the page. Each wrapper binds on
            /// its own, so the order does not change what is shown.
            /// </summary>
            public override void AttachElements()
            {
                base.AttachElements();
                _alwaysOnTopCheckBox.Attach(Parent);
                _showPreviewForCallCheckBox.Attach(Parent);
                _showPreviewForMissedCallsCheckBox.Attach(Parent);
                _ttlComboBox.Attach(Parent);
            }

            #endregion

            public bool ShowPreviewForCallNotifications
            {
                get => _showPreviewForCallCheckBox.Checked;
                set => _showPreviewForCallCheckBox.Checked = value;
            }
            /// <summary>
            /// A plain stored value that no control is bound to, so it has no element on the page.
            /// </summary>
            public bool ShowPreviewForMessageNotifications { get; set; }
            public bool ShowPreviewForMissedCalls
            {
                get => _showPreviewForMissedCallsCheckBox.Checked;
                set => _showPreviewForMissedCallsCheckBox.Checked = value;
            }
            /// <summary>
            /// The setter writes the number in the same string form used for item values, so 30
            /// becomes "30".
            /// </summary>
            public int PreviewWindowTtl
            {
                // The selected string is converted back to seconds.
                get => _ttlComboBox.SelectedValue.To<int>();
                set => _ttlComboBox.SelectedValue = value.ToString();
            }
            public bool AlwaysOnTop
            {
                get => _alwaysOnTopCheckBox.Checked;
                set => _alwaysOnTopCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// One check box that turns on sending anonymous usage statistics.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.ActivateAnalytics)]
        public class AnalyticsCfgFragment : BaseCfgFragment, IAnalyticsCfgFragment
        {
            private readonly DxCheckBoxWrapper _sendAnalyticsCheckBox;
            public AnalyticsCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.CallToolbarSetup)
            {

                _sendAnalyticsCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Send anonymous statistics to help improve product development"
                };
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// The section heading is "Customer feedback", and the check box label is the longer
            /// title set above.
            /// </summary>
            public override XContent[] CreateContent() =>
                new[]
                {
                new XContent((string)(TranslatedString)"Customer feedback", _sendAnalyticsCheckBox.CreateElement())
                };

            #endregion

            #region Overrides of BaseCfgFragment

            public override void DetachElements()
            {
                base.DetachElements();
                _sendAnalyticsCheckBox.Detach(Parent);
            }

            public override void AttachElements()
            {
                base.AttachElements();
                _sendAnalyticsCheckBox.Attach(Parent);
            }

            #endregion

            /// <summary>
            /// A direct pass-through to the check box state, read by whoever saves the settings.
            /// </summary>
            public bool SendAnalytics
            {
                get => _sendAnalyticsCheckBox.Checked;
                set => _sendAnalyticsCheckBox.Checked = value;
            }

        }

        /// <summary>
        /// One button whose text and action follow the update state: Install, Download, or a
        /// progress-and-cancel display while a download runs.
        /// </summary>
        [ConfigFragment( ConfigFragmentType.Updates)]
        public class UpdateCfgFragment : BaseCfgFragment, IUpdateCfgFragment
        {
            /// <summary>
            /// Starts with the title "N/A" and the text "Download" until UpdateState is assigned.
            /// </summary>
            private readonly DxButtonWrapper _button;

            private UpdateViewModel _updateState;

            public UpdateCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.Updates)
            {
                _button = new DxButtonWrapper
                {
                    Title = "N/A",
                    Text = "Download"
                };

                // Every click goes through OnClick, which decides between cancelling, installing
                // and downloading.
                _button.Clicked += (sender, args) =>
                {
                    OnClick();
                };
            }

            /// <summary>
            /// Non-null exactly while a download started by this fragment is running.
            /// </summary>
            private CancellationTokenSource _cancelToken;
            /// <summary>
            /// The checks run in order: cancel a running download, then install, then download. A
            /// click when no branch applies does nothing.
            /// </summary>
            private void OnClick()
            {
                // While a download is running, the same button cancels it instead of starting
                // anything.
                if (_cancelToken != null)
                {
                    _cancelToken.Cancel();
                    return;
                }

                // Install takes precedence over download when both are possible.
                if (_updateState.CanInstall)
                {
                    // The button is disabled when the install starts and stays disabled when it
                    // completes. Errors are shown to the user.
                    Install.Raise(this, new AsyncEventArgs
                    {
                        Starting = () =>
                                   {
                                       _button.Enabled = false;
                                       return Task.FromResult(true);
                                   },
                        Completed = exception =>
                                    {
                                        _button.Enabled = false;
                                        if (exception != null)
                                        {
                                            Platform.Current.ShowException(exception, "Error");
                                        }
                                    }
                    });
                }
                else if (_updateState.CanDownload)
                {
                    // A non-null token means a download is in progress. UpdateControls uses it to
                    // show progress and the Cancel text.
                    _cancelToken = new CancellationTokenSource();
                    // The subscriber receives the token and is expected to observe it. Cancelling
                    // only signals the token and leaves the rest to the subscriber.
                    Download.Raise(this, new DownloadAsyncEventArgs
                    {
                        CancellationToken = _cancelToken.Token,
                        Starting = () =>
                                   {
                                       _button.Enabled = false;
                                       return Task.FromResult(true);
                                   },
                        Completed = exception =>
                                    {
                                        _button.Enabled = true;
                                        // The token is cleared on every completion, so the next
                                        // click starts a new action.
                                        _cancelToken = null;
                                        // A user cancel ends as OperationCanceledException and is
                                        // not reported as an error.
                                        if (exception != null && !(exception is OperationCanceledException))
                                        {
                                            Platform.Current.ShowException(exception, "Error");
                                        }
                                    }
                    });
                }
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// A single section with no heading that holds only the button.
            /// </summary>
            public override XContent[] CreateContent() =>
                new XContent[]
                {
                new XContent(null, _button.CreateElement())
                };

            #endregion

            #region Overrides of BaseCfgFragment

            public override void DetachElements()
            {
                base.DetachElements();
                _button.Detach(Parent);
            }

            public override void AttachElements()
            {
                base.AttachElements();
                _button.Attach(Parent);
            }

            #endregion

            /// <summary>
            /// Assigning the state refreshes the button at once, and every later property change on
            /// the state refreshes it again.
            /// </summary>
            public UpdateViewModel UpdateState
            {
                get => _updateState;
                set
                {
                    // The handler is moved from the old state object to the new one, so only the
                    // current state drives the button.
                    if (null != _updateState)
                    {
                        _updateState.PropertyChanged -= UpdateStateOnPropertyChanged;
                    }

                    _updateState = value;

                    if (null != _updateState)
                    {
                        _updateState.PropertyChanged += UpdateStateOnPropertyChanged;
                    }

                    UpdateControls();
                }
            }

            private void UpdateStateOnPropertyChanged(object sender,  PropertyChangedEventArgs e)
            {
                UpdateControls();
            }

            /// <summary>
            /// The first matching case wins: no state, install ready, download ready, download
            /// running, otherwise disabled. A null state changes only the text and the enabled flag
            /// and leaves the title as it was.
            /// </summary>
            private void UpdateControls()
            {
                // With no state, the button is disabled and shows "N/A".
                if (null == UpdateState)
                {
                    _button.Text = "N/A";
                    _button.Enabled = false;
                }
                else
                {
                    // The title shows the state text, and the button text shows the action.
                    _button.Title = UpdateState.TranslatedState;
                    if (UpdateState.CanInstall)
                    {
                        _button.Enabled = true;
                        _button.Text = "Install";
                    }
                    else if (UpdateState.CanDownload)
                    {
                        _button.Enabled = true;
                        _button.Text = "Download";
                    }
                    else if (_cancelToken != null)
                    {
                        // The progress is truncated, so 42.9 shows as "(42%) Cancel".
                        _button.Text = $"({(int)UpdateState.DownloadProgress}%) Cancel";
                        _button.Enabled = true;
                    }
                    else
                    {
                        _button.Enabled = false;
                    }
                }
            }

            #region Events

            /// <summary>
            /// Both events expect subscribers to call Starting and Completed on the args, because
            /// the button's state changes only through those callbacks.
            /// </summary>
            public event EventHandler<DownloadAsyncEventArgs> Download;
            public event EventHandler<AsyncEventArgs> Install;

            #endregion
        }

        [ConfigFragment(ConfigFragmentType.BrandingLogo)]
        public class LogoCfgFragment : BaseCfgFragment
        {
            public LogoCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.BrandingLogo)
            {
                // Branding fills the properties marked Brandable below, so it must run before
                // CreateContent reads them.
                this.ApplyBranding();
            }

            [Brandable("AboutLogoImage")]
            public RawImage Logo { get; set; }
            [Brandable("CopyrightString")]
            public string Copyright { get; set; }

            [Brandable("ProductNameString")]
            public string ProductName { get; set; }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// The dictionary keys are the names the page's "Logo" element reads. The image is sent
            /// inline as a data URI.
            /// </summary>
            public override XContent[] CreateContent() =>
                new[]
                {
                new XContent(null, new XContentElement("Logo", new Dictionary<string, object>
                {
                    ["icon"] = Logo.ToDataUri(),
                    ["copyright"] = Copyright,
                    ["productname"] = ProductName,
                    ["version"] = Platform.Current.Version.ToString()
                }))
                };

            #endregion
        }

        /// <summary>
        /// One button that asks the subscriber to show the folder holding the application logs.
        /// </summary>
        [ConfigFragment( ConfigFragmentType.LoggingSetup)]
        public class LoggingCfgFragment : BaseCfgFragment, ILoggingFragment
        {
            private readonly DxButtonWrapper _button;
            public event EventHandler MinLogLevelChanged;
            public event EventHandler OpenFolderContaining;

            public LoggingCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.CallToolbarSetup)
            {
                _button = new DxButtonWrapper
                {
                    Title = "Application logs",
                    Text = "Show..."
                };
                // The click only raises the event. Opening the folder is left to the subscriber.
                _button.Clicked += (sender, args) =>
                {
                    OpenFolderContaining.Raise(this);
                };
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// The section is headed "Logs" and holds only the button.
            /// </summary>
            public override XContent[] CreateContent() => new[]
            {
                new XContent((string)(TranslatedString)"Logs", _button.CreateElement())
            };

            #endregion

            #region Overrides of BaseCfgFragment

            public override void DetachElements()
            {
                base.DetachElements();
                _button.Detach(Parent);
            }

            public override void AttachElements()
            {
                base.AttachElements();
                _button.Attach(Parent);
            }

            #endregion

            /// <summary>
            /// These three are plain stored values. None of them is rendered by CreateContent.
            /// </summary>
            public int SelectedMinLogLevelIndex { get; set; }

            public ObservableCollectionEx<LogLevelViewModel> LogLevels { get; set; }

            public ObservableCollectionEx<LogEntryViewModel> DataSource { get; set; }
        }

        /// <summary>
        /// Shows the configuration controls supplied by an addin, through the IXAddinConfigControl
        /// interface.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.AddinConfiguration)]
        public class AddinCfgFragment : BaseCfgFragment, IAddinCfgFragment
        {
            public AddinCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.AddinConfiguration)
            {
                
            }

            /// <summary>
            /// Set by the presenter. Only the cast in XConfigControl decides whether anything is
            /// rendered.
            /// </summary>
            public IAddinConfigControl ConfigControl { get; set; }


            #region Overrides of BaseCfgFragment

            /// <summary>
            /// With no control, or one that is not an IXAddinConfigControl, this returns null.
            /// SetContent then caches an empty array.
            /// </summary>
            public override XContent[] CreateContent() => XConfigControl?.CreateContent();

            #endregion

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// When there is no control, or the control is not of the X kind, only the base flag
            /// changes.
            /// </summary>
            public override void DetachElements()
            {
                base.DetachElements();
                XConfigControl?.DetachElements(Parent);
            }

            public override void AttachElements()
            {
                base.AttachElements();
                XConfigControl?.AttachElements(Parent);
            }

            #endregion

            /// <summary>
            /// Only controls that implement the X interface can render in this window. Others are
            /// ignored.
            /// </summary>
            public IXAddinConfigControl XConfigControl => ConfigControl as IXAddinConfigControl;
        }

        /// <summary>
        /// Lets the user pick an integration to add, or enter a code that unlocks more entries
        /// through the "#OtherApplication" choice.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.AddNewCrmAddin)]
        public class AddNewIntegrationCfgFragment : BaseCfgFragment, IAddNewCrmAddinCfgFragment
        {
            /// <summary>
            /// Branding fills these private properties as well. They provide the badge shown to the
            /// right of each integration in the list.
            /// </summary>
            [Brandable("AddCrmLegacyImage")]
            private RawImage LegacyAddinImage { get; set; }
            [Brandable("AddCrmVenusImage")]
            private RawImage VenusAddinImage { get; set; }

            private readonly DxActionComboBoxWrapper _actionComboBox;
            private readonly DxActionTextBoxWrapper _actionTextBox;
            public event EventHandler<AsyncEventArgs> Added;
            public event EventHandler<AsyncEventArgs> Unlock;

            public AddNewIntegrationCfgFragment(ConfigView parent) : base(parent, ConfigFragmentType.CallToolbarSetup)
            {
                // The combo box spans the full width and can be searched. Its Add button runs
                // OnClick.
                _actionComboBox = new DxActionComboBoxWrapper(XContentWidth.Full)
                {
                    Title = "Integration",
                    Placeholder = "(Please select)",
                    ButtonText = "Add",
                    Searchable = true
                };

                // Hidden until the "#OtherApplication" entry is chosen and Add is pressed.
                _actionTextBox = new DxActionTextBoxWrapper(XContentWidth.Full)
                {
                    Title = "Enter code",
                    ButtonText = "Unlock",
                    Visible = false
                };

                // Both inputs stay disabled while the code is checked. Whatever the outcome, the
                // code is cleared and the inputs are enabled again.
                _actionTextBox.Clicked += (sender, args) =>
                {
                    // The code box is the only input here. The subscriber reads it through
                    // UnlockCode.
                    Unlock?.Invoke(this, new AsyncEventArgs
                    {
                        Starting = () =>
                                   {
                                       _actionTextBox.Enabled = false;
                                       _actionComboBox.Enabled = false;
                                       return Task.FromResult(true);
                                   },
                        Completed = exception =>
                                    {
                                        _actionTextBox.Text = string.Empty;
                                        _actionTextBox.Enabled = true;
                                        _actionComboBox.Enabled = true;
                                        if (exception != null)
                                        {
                                            // Any exception is reported as an invalid code. The
                                            // exception text is not shown.
                                            Platform.Current.ShowError((string)(TranslatedString)"Error", (string)(TranslatedString)"That code is invalid.");
                                        }
                                        else
                                        {
                                            // On success the code box is hidden and the selection
                                            // is reset.
                                            _actionTextBox.Visible = false;
                                            _actionComboBox.SelectedValue = null;
                                        }
                                    }
                    });
                };

                // Switching away from the code entry discards any half-typed code.
                _actionComboBox.ValueChanged += (sender, args) =>
                {
                    // Choosing anything other than the "#OtherApplication" entry hides the code
                    // box and clears it.
                    if (args.Value != "#OtherApplication")
                    {
                        _actionTextBox.Text = string.Empty;
                        _actionTextBox.Visible = false;
                    }
                };
                // OnClick is a single delegate rather than an event, so assigning it again would
                // replace this handler.
                _actionComboBox.OnClick = () =>
                {
                    // The "#OtherApplication" entry reveals the unlock code box instead of adding
                    // an integration.
                    if (_actionComboBox.SelectedValue == "#OtherApplication")
                    {
                        _actionTextBox.Visible = true;
                        return;
                    }

                    // There is no Starting callback, so the inputs stay enabled while the add
                    // runs. The error is shown through MessageBoxUtils, not through Platform.
                    Added?.Raise(this, new AsyncEventArgs
                    {
                        Completed = exception =>
                                    {
                                        if (exception != null)
                                        {
                                            MessageBoxUtils.ShowException(exception, "Error");
                                        }
                                        // The selection is reset after every add attempt, whether
                                        // it succeeded or failed.
                                        _actionComboBox.SelectedValue = null;
                                    }
                    });
                };

                // Runs last, so the Brandable images are set before AvailableAddins builds the
                // item icons.
                this.ApplyBranding();
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// Both controls share one section with no heading. The text box is in the content from
            /// the start but stays hidden until it is revealed.
            /// </summary>
            public override XContent[] CreateContent() =>
                new[]
                {
                new XContent(null, _actionComboBox.CreateElement(), _actionTextBox.CreateElement())
                };

            #endregion

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// Both wrappers are detached whatever their visibility, matching how AttachElements
            /// binds them.
            /// </summary>
            public override void DetachElements()
            {
                base.DetachElements();
                _actionComboBox.Detach(Parent);
                _actionTextBox.Detach(Parent);
            }

            public override void AttachElements()
            {
                base.AttachElements();
                _actionComboBox.Attach(Parent);
                _actionTextBox.Attach(Parent);
            }

            #endregion

            /// <summary>
            /// Each addin becomes an item whose value is the addin Id and whose display text is its
            /// translated name. The icons go into CustomData for the page.
            /// </summary>
            public CrmAddinInfoViewModel[] AvailableAddins
            {
                set => _actionComboBox.Items = value.ToEnumerableWithNullCheck().Select(s =>
                {
                    var item = new XComboboxItem(s.TranslatedDisplayText, s.Id);
                    var info = s.Info;
                    // The left icon is the one in the set closest to 16 units. It is null when the
                    // addin has no info or no icons.
                    var leftIcon = info?.IconSet?.GetClosest(16.UcSize(), out var _)?.ToDataUri();
                    // Legacy is false when Info is null, but in that case no right badge is used
                    // anyway.
                    var islegacy = s.Info?.Type.IsLegacy ?? false;
                    // The right badge appears only when Info is present. It is the legacy image or
                    // the other image, depending on the addin type.
                    var rightIcon = null != s.Info ? islegacy ? LegacyAddinImage : VenusAddinImage : null;
                    item.CustomData = new Dictionary<string, object>
                    {
                        ["leftIcon"] = leftIcon,
                        ["rightIcon"] = rightIcon?.ToDataUri()
                    };
                    return item;
                }).ToArray();
            }

            /// <summary>
            /// The value is the Id of the chosen addin, or "#OtherApplication" for the code entry.
            /// </summary>
            public string SelectedAddinId
            {
                get => _actionComboBox.SelectedValue;
                set => _actionComboBox.SelectedValue = value;
            }

            /// <summary>
            /// The subscriber reads the typed code from here while handling Unlock.
            /// </summary>
            public string UnlockCode
            {
                get => _actionTextBox.Text;
                set => _actionTextBox.Text = value;
            }
        }

        /// <summary>
        /// The edit page for a single CRM addin: name, enabled toggle, addin-specific content,
        /// caching, activities and tests.
        /// </summary>
        [ConfigFragment(ConfigFragmentType.EditCrmAddin)]
        public class EditCrmFragment : BaseCfgFragment, IEditCrmAddinCfgFragment
        {
            /// <summary>
            /// Branding flags that together decide whether the activity section is rendered and
            /// bound.
            /// </summary>
            [Brandable("BehaviorCrmActivityBoolean")]
            private bool IsCrmActivity { get; set; }
            [Brandable("BehaviorHideCrmActivityControlBoolean")]
            private bool HideCrmActivityControl { get; set; }
            /// <summary>
            /// Activity controls are shown only when the branding turns activities on and does not
            /// hide their controls.
            /// </summary>
            private bool IsCrmActivityAllowed => IsCrmActivity && !HideCrmActivityControl;
            /// <summary>
            /// Every control is created once here. UpdateControls then refills them and rewires
            /// their handlers for the current addin.
            /// </summary>
            private readonly DxTextBoxWrapper _nameTextBox;
            private readonly DxButtonWrapper _enabledButton;
            private readonly LabelWrapper _addinTypeLabel;
            private readonly DxCheckBoxWrapper _cacheCheckBox;
            private readonly DxNumTextBoxWrapper _cacheNumBox;
            private readonly LabelWrapper _cacheStatusLabel;
            private readonly DxCheckBoxWrapper _createActivityOnCallEndCheckBox;
            private readonly DxCheckBoxWrapper _showActivitiesOnCallCheckBox;
            private readonly DxButtonWrapper _checkConnectionButton;
            private readonly DxActionTextBoxWrapper _testSearchButton;

            /// <summary>
            /// ApplyBranding runs at the end of this constructor, so the activity flags are already
            /// known before CreateContent runs.
            /// </summary>
            public EditCrmFragment(ConfigView parent) : base(parent, ConfigFragmentType.EditCrmAddin)
            {
                _nameTextBox = new DxTextBoxWrapper
                {
                    Title = "Name"
                };

                // Starts with "Disable" until UpdateControls sets the text from the addin's
                // Enabled value.
                _enabledButton = new DxButtonWrapper
                {
                    Title = "Enabled",
                    Text = DisableString
                };

                _addinTypeLabel = new LabelWrapper
                {
                    Title = "Addin type"
                };

                _cacheCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Cache"
                };

                // The page limits the frequency to 1 to 999 minutes.
                _cacheNumBox = new DxNumTextBoxWrapper(XContentWidth.Half)
                {
                    Title = "Cache frequency, minutes",
                    Min = 1,
                    Max = 999
                };

                _cacheStatusLabel = new LabelWrapper
                {
                    Title = "Status",
                    Text = "Unknown"
                };

                _createActivityOnCallEndCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Create activity on call end"
                };

                _showActivitiesOnCallCheckBox = new DxCheckBoxWrapper
                {
                    Title = "Show activities on call"
                };

                _checkConnectionButton = new DxButtonWrapper
                {
                    Title = "Check connection",
                    Text = "Check"
                };

                // The check is handed to the subscriber. The button stays disabled from Starting
                // until Completed, whatever the outcome.
                _checkConnectionButton.Clicked += (sender, args) =>
                {
                    PerformTestLoad.Raise(this, new AsyncEventArgs
                    {
                        Starting = () =>
                                   {
                                       _checkConnectionButton.Enabled = false;
                                       return Task.FromResult(true);
                                   },
                        Completed = exception =>
                                    {
                                        if (exception != null)
                                        {
                                            Platform.Current.ShowException(exception, "Error");
                                        }
                                        else
                                        {
                                            // A message box confirms success, so the user gets
                                            // feedback even though no data is shown.
                                            Platform.Current.ShowMessageBox("Check connection".Translate(), "Loaded".Translate());
                                        }
                                        _checkConnectionButton.Enabled = true;
                                    }
                    });
                };

                // A text box with its own button. The typed number becomes the search input.
                _testSearchButton = new DxActionTextBoxWrapper
                {
                    Title = "Test search",
                    ButtonText = "Test...",
                    Placeholder = "Input number"
                };

                _testSearchButton.Clicked += (sender, args) =>
                                            {
                                                // The text is read at click time and passed in the
                                                // event args, so later edits do not change the
                                                // running search.
                                                var text = _testSearchButton.Text;
                                                PerformTestSearch.Raise(this, new TestSearchEventArgs(text)
                                                {
                                                    Starting = () =>
                                                                {
                                                                    _testSearchButton.Enabled = false;
                                                                    return Task.FromResult(true);
                                                                },
                                                    Completed = (models, exception) =>
                                                                {
                                                                    if (exception != null)
                                                                    {
                                                                        Platform.Current.ShowException(exception, "Error");
                                                                    }
                                                                    else
                                                                    {
                                                                        // Each result becomes a block of "name: value"
                                                                        // lines, one per field.
                                                                        var report = new StringBuilder();
                                                                        foreach (var model in models.ToEnumerableWithNullCheck())
                                                                        {
                                                                            // Status fields and fields with an empty display
                                                                            // value are left out of the report.
                                                                            foreach (var field in model.Fields.Where(w => w.WellKnownType != FieldWellKnownName.Status && !w.DisplayValue.ToSafeString().IsNullOrEmpty()))
                                                                            {
                                                                                report.AppendLine($"{field.TranslatedName}: {field.DisplayValue}");
                                                                            }

                                                                            // A blank line separates one result from the next.
                                                                            report.AppendLine();
                                                                        }

                                                                        // The null-check wrapper lets a null result list
                                                                        // count as zero, which leads to "No results".
                                                                        int modelCount = models.ToEnumerableWithNullCheck().Count();
                                                                        // Reports are cut to 512 characters. An empty or
                                                                        // null result list shows "No results".
                                                                        var message = modelCount > 0 ? report.ToString().Ellipsis(512) : "No results".Translate();

                                                                        Platform.Current.ShowMessageBox("Search results".Translate(), message);
                                                                    }
                                                                    _testSearchButton.Enabled = true;
                                                                }
                                                });
                                            };

                // Branding sets IsCrmActivity and HideCrmActivityControl here. They are read later
                // by CreateContent, AttachElements and DetachElements.
                this.ApplyBranding();
            }

            #region Overrides of BaseCfgFragment

            /// <summary>
            /// Sections appear in a fixed order: name and toggle, addin-specific content, caching,
            /// optional activities, then the integration tests.
            /// </summary>
            public override XContent[] CreateContent()
            {
                var result = new List<XContent>();

                result.Add(new XContent(null, _nameTextBox.CreateElement(), _enabledButton.CreateElement()));
                // Addin-specific settings appear only when Configuration has produced content.
                var cx = _crmContent?.CreateContent();
                if (null != cx)
                {
                    result.Add(cx);
                }

                result.Add(new XContent("Caching".Translate(), _cacheCheckBox.CreateElement(), _cacheNumBox.CreateElement(), _cacheStatusLabel.CreateElement()));
                // Must match the condition in AttachElements and DetachElements, so that only
                // rendered elements are bound.
                if (IsCrmActivityAllowed)
                {
                    result.Add(new XContent("Activities".Translate(), _createActivityOnCallEndCheckBox.CreateElement(), _showActivitiesOnCallCheckBox.CreateElement()));
                }

                result.Add(new XContent("Integration test".Translate(), _checkConnectionButton.CreateElement(), _testSearchButton.CreateElement()));
                return result.ToArray();
            }

            /// <summary>
            /// Binds the same wrappers that CreateContent rendered, plus the addin-specific content
            /// when there is some.
            /// </summary>
            public override void AttachElements()
            {
                base.AttachElements();
                _nameTextBox.Attach(Parent);
                _enabledButton.Attach(Parent);
                _addinTypeLabel.Attach(Parent);
                _cacheCheckBox.Attach(Parent);
                _cacheNumBox.Attach(Parent);
                _cacheStatusLabel.Attach(Parent);
                _checkConnectionButton.Attach(Parent);
                _testSearchButton.Attach(Parent);
                _crmContent?.Attach(Parent);
                if (IsCrmActivityAllowed)
                {
                    _createActivityOnCallEndCheckBox.Attach(Parent);
                    _showActivitiesOnCallCheckBox.Attach(Parent);
                }
            }

            /// <summary>
            /// Mirrors AttachElements wrapper by wrapper, including the activity condition.
            /// </summary>
            public override void DetachElements()
            {
                base.DetachElements();
                _nameTextBox.Detach(Parent);
                _enabledButton.Detach(Parent);
                _addinTypeLabel.Detach(Parent);
                _cacheCheckBox.Detach(Parent);
                _cacheNumBox.Detach(Parent);
                _cacheStatusLabel.Detach(Parent);
                _checkConnectionButton.Detach(Parent);
                _testSearchButton.Detach(Parent);
                _crmContent?.Detach(Parent);
                if (IsCrmActivityAllowed)
                {
                    _createActivityOnCallEndCheckBox.Detach(Parent);
                    _showActivitiesOnCallCheckBox.Detach(Parent);
                }
            }

            #endregion

            /// <summary>
            /// A plain stored list with no control bound to it on this page.
            /// </summary>
            public EnumViewModel[] AutoPopOptions
            {
                get; 
                set;
            }

            /// <summary>
            /// The button shows the action it will take, so an enabled addin shows "Disable".
            /// </summary>
            private const string DisableString = "Disable";
            private const string EnableString = "Enable";

            /// <summary>
            /// Setting the addin refreshes every control. Configuration depends on this and must be
            /// set after it.
            /// </summary>
            public CrmAddinModelViewModel Addin
            {
                // The handler moves from the old addin to the new one, the same way
                // UpdateCfgFragment handles its state.
                set
                {
                    if (null != _addin)
                    {
                        _addin.PropertyChanged -= AddinOnPropertyChanged;
                    }
                    _addin = value;
                    if (null != _addin)
                    {
                        _addin.PropertyChanged += AddinOnPropertyChanged;
                    }

                    UpdateControls();
                }
            }

            /// <summary>
            /// Runs on every addin property change, so each handler is cleared before it is added
            /// again.
            /// </summary>
            private void UpdateControls()
            {
                // The lambdas below capture vm, which is the addin that is current at this call.
                var vm = _addin;
                if (null == vm)
                {
                    return;
                }

                // Each control follows the same steps: show the addin value, remove the previous
                // handler, then add one that writes the user's changes back.
                _nameTextBox.Text = vm.Name;
                _nameTextBox.ClearEvents(nameof(_nameTextBox.ValueChanged));
                _nameTextBox.ValueChanged += (sender, args) =>
                {
                    if (null != _addin)
                    {
                        // The handler is suspended while the name is written back. Otherwise the
                        // change would run UpdateControls and overwrite the text box being edited.
                        _addin.PropertyChanged -= AddinOnPropertyChanged;
                        _addin.Name = args.Value;
                        _addin.PropertyChanged += AddinOnPropertyChanged;
                    }
                };
                _addinTypeLabel.Title = vm.TypeName;

                // The text is taken from the addin's current Enabled flag every time the controls
                // are refreshed.
                _enabledButton.Text = vm.Enabled ? DisableString : EnableString;
                _enabledButton.ClearEvents(nameof(_enabledButton.Clicked));
                _enabledButton.Clicked += (sender, args) =>
                {
                    // The button text is updated here directly after the silent change.
                    vm.SetSilent(v => v.Enabled = !v.Enabled);
                    _enabledButton.Text = vm.Enabled ? DisableString : EnableString;
                };

                // The number is shown as text. The page's own limits of 1 to 999 apply to what the
                // user types.
                _cacheNumBox.Text = vm.CacheFrequencyMinutes.ToString();
                _cacheNumBox.ClearEvents(nameof(_cacheNumBox.ValueChanged));
                _cacheNumBox.ValueChanged += (sender, args) =>
                {
                    // Input that is not a number is ignored and leaves the previous value.
                    if (int.TryParse(args.Value, out var intValue))
                    {
                        vm.SetSilent(v => v.CacheFrequencyMinutes = intValue);
                    }
                };
                _cacheCheckBox.ClearEvents(nameof(_cacheCheckBox.CheckedChanged));
                _cacheCheckBox.Checked = vm.Cached;
                _cacheCheckBox.CheckedChanged += (sender, args) =>
                {
                    vm.SetSilent(v => v.Cached = args.CheckedState);
                };

                // Caching can be turned on only for addins that can search, and the test search
                // only for addins whose model has the search feature.
                _cacheCheckBox.Enabled = vm.CanSearch;
                _testSearchButton.Enabled = vm.AddinModel.HasSearchFeature;
                _createActivityOnCallEndCheckBox.ClearEvents(nameof(_createActivityOnCallEndCheckBox.CheckedChanged));
                _createActivityOnCallEndCheckBox.Checked = vm.CreateActivityOnCallEnd;
                _createActivityOnCallEndCheckBox.CheckedChanged += (sender, args) =>
                {
                    vm.SetSilent(v => v.CreateActivityOnCallEnd = args.CheckedState);
                };
                // The enabled state comes from the addin here, but ApplyCaps may set it again from
                // the capabilities.
                _createActivityOnCallEndCheckBox.Enabled = vm.CanCreateActivity;

                _showActivitiesOnCallCheckBox.ClearEvents(nameof(_showActivitiesOnCallCheckBox.CheckedChanged));
                _showActivitiesOnCallCheckBox.Checked = vm.ShowActivityOnCall;
                _showActivitiesOnCallCheckBox.CheckedChanged += (sender, args) =>
                {
                    vm.SetSilent(v => v.ShowActivityOnCall = args.CheckedState);
                };
                _showActivitiesOnCallCheckBox.Enabled = vm.CanShowActivity;
                // The status label is read-only and is refreshed on every addin property change.
                _cacheStatusLabel.Text = vm.TranslatedCacheStatusText;
            }

            /// <summary>
            /// Any addin property change refreshes all the controls, not only the one that changed.
            /// </summary>
            private void AddinOnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                UpdateControls();
            }


            /// <summary>
            /// Held only so it can be read back. The rendered content comes from _crmContent, which
            /// is built from this value.
            /// </summary>
            private ICrmConfiguration _configuration;
            public event EventHandler<TestSearchEventArgs> PerformTestSearch;
            public event EventHandler<TestSearchEventArgs> PerformTestAction;
            /// <summary>
            /// The connection check raises this event, and the test search raises
            /// PerformTestSearch.
            /// </summary>
            public event EventHandler<AsyncEventArgs> PerformTestLoad;

            public ICrmConfiguration Configuration
            {
                get => _configuration;
                set
                {
                    _configuration = value;
                    // Reads _addin, so Addin must be set first. A new configuration replaces the
                    // addin-specific content. Content that SetContent has already cached for this
                    // fragment is not rebuilt.
                    _crmContent = CrmContentProviderFactory.Default.CreateContent(_addin.TypeName, _addin.AddinModel.Type.IsLegacy, value);
                }
            }
            /// <summary>
            /// Written only through the Addin setter, which also moves the property-changed
            /// handler.
            /// </summary>
            private CrmAddinModelViewModel _addin;
            /// <summary>
            /// Null until Configuration is assigned. CreateContent, AttachElements and
            /// DetachElements skip it while it is null.
            /// </summary>
            private ICrmContent _crmContent;
            #region Implementation of IAppCapsFragment

            public void ApplyCaps(ISet<AppCap> cap)
            {
                // Sets both activity checkboxes from the capability. UpdateControls sets them from
                // the addin, and whichever runs last wins.
                _showActivitiesOnCallCheckBox.Enabled =
                    _createActivityOnCallEndCheckBox.Enabled = cap.Contains(AppCap.ActivityControl);
            }

            public void HandleCapReady(AppCap cap, bool isReady)
            {
            }

            #endregion
        }

    }
}
