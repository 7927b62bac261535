using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Fragments.Configuration;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.ViewModels;
using UcPointF = IXRIRIX.Common.Graphics.Primitives.UcPointF;
using UcSizeF = IXRIRIX.Common.Graphics.Primitives.UcSizeF;

namespace Integrator.Tests.Presenters
{
    // Doubles of the fragment interfaces the HTML views implement.
    public partial class PresenterTests
    {
        private abstract class ViewDouble : IView
        {
            private StateObject _state;

            public StateObject State
            {
                get => _state;
                set
                {
                    _state = value;
                    StateChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public event EventHandler StateChanged;
            public string Title { get; set; }
            public bool IsRoot => false;
            public IEnumerable<IFragment> Fragments => new IFragment[0];
            public event EventHandler<FragmentEventArgs> FragmentAdded;
            public event EventHandler<FragmentEventArgs> FragmentRemoved;
            public event EventHandler Gone;
            public event EventHandler Disposed;
            public event EventHandler VisualStateChanged;
            public void Attached() { }
            public void Detached() { }
            public void SaveVisualState(Dictionary<string, string> dict) { }
            public void LoadVisualState(Dictionary<string, string> dict) { }
        }

        private class PresenceDouble : ViewDouble, IAdvancedPresenceListFragment, IHookStateThumbnailImageProfileProvider
        {
            public ObservableCollectionEx<PeerHubModelViewModel> Peers { get; set; }
            public IEnumerable<PeerHubModelViewModel> VisiblePeers => Peers;
            public event EventHandler VisiblePeersChanged;
            public string SearchText { get; set; }
            public event EventHandler SearchTextChanged;
            public bool IsLargeMode { get; set; }
            public HashSet<string> CollapsedGroups { get; set; }
            public event EventHandler CollapsedGroupsChanged;
            public PresenceGroupBy GroupBy { get; set; }
            public event EventHandler GroupByChanged;
            public PresenceSortBy SortBy { get; set; }
            public event EventHandler SortByChanged;
            public EnumViewModel[] AvailableGroupBy { get; set; }
            public IHookStateThumbnailImageProfileProvider HookStateThumbnailImageProfileProvider => this;
            public IHookStateImageProfileProvider HookStateImageProfileProvider => null;
            public IAvailabilityImageProfileProvider AvailabilityImageProfileProvider => null;

            public HookStateThumbnailImageProfile ThumbnailWithHookStateProfile { get; } = new HookStateThumbnailImageProfile
            {
                ImageSize = new UcSizeF(64, 64),
                HookStateIcon = { ImageSize = new UcSizeF(20, 20) },
                HookStateOffset = new UcPointF(2, 2),
            };

            public void Search(string text)
            {
                SearchText = text;
                SearchTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private class CallHistoryDouble : ViewDouble, ICallHistoryFragment
        {
            public ObservableCollectionEx<CallHistoryViewModel> CallHistory { get; set; }
            public IEnumerable<CallHistoryViewModel> VisibleItems => CallHistory;
            public event EventHandler VisibleItemsChanged;
            public event EventHandler<AsyncEventArgs> RefreshCallHistory;
            public IThumbnailImageProfileProvider ThumbnailImageProfileProvider => null;
            public IAddinActionImageProfileProvider AddinActionImageProfileProvider => null;
            public bool IsRecent => false;
        }

        private class ContactDouble : ViewDouble, IAddressBookRecordEditFragment
        {
            public AddressBookRecordViewModel RecordViewModel { get; set; }
            public IThumbnailImageProfileProvider ThumbnailImageProfileProvider => this;
            public ThumbnailImageProfile ThumbnailImageProfile { get; } = new ThumbnailImageProfile { ImageSize = new UcSizeF(128, 128) };
            public event EventHandler<AddressBookRecordOpAsyncEventArgs> Op;
            public EventHandler<FragmentActionEventArgs> Action;

            event EventHandler<FragmentActionEventArgs> ICommonActionsFragment.Action
            {
                add => Action += value;
                remove => Action -= value;
            }

            public void Raise(AddressBookRecordOpAsyncEventArgs e) => Op?.Invoke(this, e);
        }

        /// <summary>The configuration window: selecting an item asks for its page, as ConfigView does.</summary>
        private class ConfigDouble : ViewDouble, IConfigMenuFragment, IConfigFragmentProvider
        {
            public ConfigGroupMenuItemViewModel[] Groups { get; private set; }

            public IFragment[] Page { get; private set; }

            public ConfigGroupMenuItemViewModel[] MenuItems
            {
                set
                {
                    Groups = value;
                    foreach (var group in value)
                    {
                        foreach (var item in group.Items)
                            Watch(item);
                        group.Items.CollectionChanged += (s, e) => e.NewItems?.Cast<ConfigMenuItemViewModel>().ToList().ForEach(Watch);
                    }
                }
            }

            private void Watch(ConfigMenuItemViewModel item) => item.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ConfigMenuItemViewModel.IsSelected) && item.IsSelected)
                    ContentWanted?.Invoke(this, new FragmentsConfigMenuItemViewModelEventArgs(item)
                    {
                        Completed = (fragments, error) => Page = error == null ? fragments.ToArray() : throw error,
                    });
            };

            public Task Click(string id, ConfigPresenter presenter)
            {
                MenuItemClicked?.Invoke(this, new ConfigMenuItemViewModelEventArgs(Groups.SelectMany(g => g.Items).Single(i => i.Id == id)));
                return presenter.PageMade;
            }

            public IConfigFragmentProvider ConfigFragmentProvider => this;

            public IFragment CreateConfigFragment(ConfigFragmentType type)
            {
                switch (type)
                {
                    case ConfigFragmentType.CallToolbarSetup: return new ToolbarDouble();
                    case ConfigFragmentType.AddNewCrmAddin: return new AddDouble();
                    case ConfigFragmentType.EditCrmAddin: return new EditDouble();
                    default: return null;
                }
            }

            public event EventHandler<FragmentsConfigMenuItemViewModelEventArgs> ContentWanted;
            public event EventHandler<ConfigMenuItemViewModelEventArgs> MenuItemClicked;
            public EventHandler Save;
            public EventHandler<ConfigMenuItemViewModelEventArgs> Delete;
            public event EventHandler<ConfigMenuItemViewModelEventArgs> Help;
            public event EventHandler<MoveConfigMenuItemViewModelEventArgs> MoveItem;

            event EventHandler IConfigMenuFragment.Save
            {
                add => Save += value;
                remove => Save -= value;
            }

            event EventHandler<ConfigMenuItemViewModelEventArgs> IConfigMenuFragment.Delete
            {
                add => Delete += value;
                remove => Delete -= value;
            }
        }

        private abstract class FragmentDouble : IFragment
        {
            public ISet<AppCap> Caps { get; private set; }
            public void Attached() { }
            public void Detached() { }
            public void ApplyCaps(ISet<AppCap> cap) => Caps = cap;
            public void HandleCapReady(AppCap cap, bool isReady) { }
        }

        private class ToolbarDouble : FragmentDouble, IToolbarCfgFragment
        {
            public bool ToolbarAlwaysOnTop { get; set; }
        }

        private class AddDouble : FragmentDouble, IAddNewCrmAddinCfgFragment
        {
            public CrmAddinInfoViewModel[] AvailableAddins { get; set; }
            public string SelectedAddinId { get; set; }
            public string UnlockCode { get; set; }
            public EventHandler<AsyncEventArgs> Added;
            public event EventHandler<AsyncEventArgs> Unlock;

            event EventHandler<AsyncEventArgs> IAddNewCrmAddinCfgFragment.Added
            {
                add => Added += value;
                remove => Added -= value;
            }
        }

        private class EditDouble : FragmentDouble, IEditCrmAddinCfgFragment
        {
            public EnumViewModel[] AutoPopOptions { get; set; }
            public CrmAddinModelViewModel Addin { get; set; }
            public ICrmConfiguration Configuration { get; set; }
            public EventHandler<TestSearchEventArgs> PerformTestSearch;
            public event EventHandler<TestSearchEventArgs> PerformTestAction;
            public EventHandler<AsyncEventArgs> PerformTestLoad;

            event EventHandler<TestSearchEventArgs> IEditCrmAddinCfgFragment.PerformTestSearch
            {
                add => PerformTestSearch += value;
                remove => PerformTestSearch -= value;
            }

            event EventHandler<AsyncEventArgs> IEditCrmAddinCfgFragment.PerformTestLoad
            {
                add => PerformTestLoad += value;
                remove => PerformTestLoad -= value;
            }
        }
    }
}
