using System;
using System.Collections.Generic;
using IXRIRIX.Common;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments.Configuration;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.Services.EventBusMessages;
using IXRIRIX.Presentation.ViewModels;

namespace IXRIRIX.Presentation.Fragments
{
    /// <summary>
    /// Asks the application for something (navigate, dial, quit ...).
    /// </summary>
    public interface ICommonActionsFragment : IFragment
    {
        event EventHandler<FragmentActionEventArgs> Action;
    }

    /// <summary>
    /// Takes event-bus messages; returns true when it handled the message.
    /// </summary>
    public interface IEventBusFragment : IFragment
    {
        bool HandleEventBusMessage(IEventBusMessage message);
    }

    /// <summary>
    /// Is given the configuration items it names, as text.
    /// </summary>
    public interface IConfigurationFragment : IFragment
    {
        IEnumerable<string> RequiredConfigurationItems { get; }

        void LoadConfigItem(string name, string value);
    }

    /// <summary>
    /// Enables its controls from what the application may offer.
    /// </summary>
    public interface IAppCapsFragment : IFragment
    {
        void ApplyCaps(ISet<AppCap> cap);

        void HandleCapReady(AppCap cap, bool isReady);
    }

    /// <summary>
    /// Product (access) code entry; discovery finds the servers for the code.
    /// </summary>
    public interface IDiscoveryFragment : ICommonActionsFragment
    {
        string ProductCode { get; set; }

        event EventHandler<AsyncEventArgs> PerformDiscovery;
    }

    public interface ILoginFragment : ICommonActionsFragment
    {
        event EventHandler<LoginAsyncEventArgs> PerformLogin;

        string Server { get; set; }
        bool AutoLogin { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        bool UseProxy { get; set; }
        bool IgnoreInvalidCertificates { get; set; }
        string Extension { get; set; }
        CountryViewModel[] Countries { get; set; }
        string SelectedCountryTwoLetterCode { get; set; }
        string ProductCode { get; set; }
        bool CanChangeProductCode { get; set; }
        bool CanChangeServer { set; }
        EnumViewModel[] ConnectionMethods { set; }
        string SelectedConnectionMethod { get; set; }
        EnumViewModel[] DirectoryModes { set; }
        string SelectedDirectoryMode { get; set; }
        bool IsOAuthEnabled { get; set; }
        LoginAdvancedOptions AdvancedOptions { set; }
        bool ShowUser { get; set; }
        bool ShowExtension { get; set; }
        bool ShowCountry { get; set; }
        string ResetPasswordUrl { get; set; }
        bool IsPartnerMode { get; set; }
    }

    public interface ICallHistoryFragment : IFragment
    {
        ObservableCollectionEx<CallHistoryViewModel> CallHistory { get; set; }

        IEnumerable<CallHistoryViewModel> VisibleItems { get; }

        event EventHandler VisibleItemsChanged;

        event EventHandler<AsyncEventArgs> RefreshCallHistory;

        IThumbnailImageProfileProvider ThumbnailImageProfileProvider { get; }

        IAddinActionImageProfileProvider AddinActionImageProfileProvider { get; }

        /// <summary>
        /// Only the latest calls (a short list), not the whole history.
        /// </summary>
        bool IsRecent { get; }
    }

    public interface IPresenceListFragment : IFragment
    {
        ObservableCollectionEx<PeerHubModelViewModel> Peers { get; set; }

        IEnumerable<PeerHubModelViewModel> VisiblePeers { get; }

        event EventHandler VisiblePeersChanged;

        string SearchText { get; set; }

        event EventHandler SearchTextChanged;
    }

    public interface IAdvancedPresenceListFragment : IPresenceListFragment
    {
        bool IsLargeMode { get; set; }

        HashSet<string> CollapsedGroups { get; set; }

        event EventHandler CollapsedGroupsChanged;

        PresenceGroupBy GroupBy { get; set; }

        event EventHandler GroupByChanged;

        PresenceSortBy SortBy { get; set; }

        event EventHandler SortByChanged;

        EnumViewModel[] AvailableGroupBy { get; set; }

        IHookStateThumbnailImageProfileProvider HookStateThumbnailImageProfileProvider { get; }

        IHookStateImageProfileProvider HookStateImageProfileProvider { get; }

        IAvailabilityImageProfileProvider AvailabilityImageProfileProvider { get; }
    }

    /// <summary>
    /// Shows a CRM record; it gives the profile its pictures are drawn to.
    /// </summary>
    public interface IAddressBookRecordFragment : IFragment, IThumbnailImageProfileProvider
    {
        AddressBookRecordViewModel RecordViewModel { get; set; }

        IThumbnailImageProfileProvider ThumbnailImageProfileProvider { get; }
    }

    /// <summary>
    /// Edits a CRM record; <see cref="Op"/> asks for it to be saved or deleted.
    /// </summary>
    public interface IAddressBookRecordEditFragment : IAddressBookRecordFragment, ICommonActionsFragment
    {
        event EventHandler<AddressBookRecordOpAsyncEventArgs> Op;
    }

    public interface IConfigFragmentProvider
    {
        /// <summary>
        /// Null for a type this view has no fragment for.
        /// </summary>
        IFragment CreateConfigFragment(ConfigFragmentType type);
    }

    /// <summary>
    /// The configuration window: a menu of groups of items; selecting an item asks for its page.
    /// </summary>
    public interface IConfigMenuFragment : IFragment
    {
        ConfigGroupMenuItemViewModel[] MenuItems { set; }

        IConfigFragmentProvider ConfigFragmentProvider { get; }

        event EventHandler<FragmentsConfigMenuItemViewModelEventArgs> ContentWanted;

        event EventHandler<ConfigMenuItemViewModelEventArgs> MenuItemClicked;

        event EventHandler Save;

        event EventHandler<ConfigMenuItemViewModelEventArgs> Delete;

        event EventHandler<ConfigMenuItemViewModelEventArgs> Help;

        event EventHandler<MoveConfigMenuItemViewModelEventArgs> MoveItem;
    }
}
