using System;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Misc;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.ViewModels;

namespace IXRIRIX.Presentation.Fragments.Configuration
{
    /// <summary>
    /// The kinds of configuration page a view can make (<see cref="IConfigFragmentProvider"/>).
    /// </summary>
    public enum ConfigFragmentType
    {
        Separator,
        LanguageSetup,
        CallToolbarSetup,
        PreviewWindowSetup,
        ActivateAnalytics,
        Updates,
        BrandingLogo,
        LoggingSetup,
        AddinConfiguration,
        AddNewCrmAddin,
        AddCrmAddIn = AddNewCrmAddin,
        EditCrmAddin,
    }

    /// <summary>
    /// Marks the class that makes the configuration page of a kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigFragmentAttribute : Attribute
    {
        public ConfigFragmentAttribute(ConfigFragmentType fragmentType)
        {
            FragmentType = fragmentType;
        }

        public ConfigFragmentType FragmentType { get; }
    }

    public interface ILanguageCfgFragment : Common.Presentation.IFragment
    {
        string SelectedLanguage { get; set; }

        EnumViewModel[] Languages { set; }
    }

    public interface IToolbarCfgFragment : IAppCapsFragment
    {
        bool ToolbarAlwaysOnTop { get; set; }
    }

    public interface IPreviewCfgFragment : Common.Presentation.IFragment
    {
        bool ShowPreviewForCallNotifications { get; set; }
        bool ShowPreviewForMessageNotifications { get; set; }
        bool ShowPreviewForMissedCalls { get; set; }

        /// <summary>
        /// Seconds the preview stays after the call connected.
        /// </summary>
        int PreviewWindowTtl { get; set; }
        bool AlwaysOnTop { get; set; }
    }

    public interface IAnalyticsCfgFragment : Common.Presentation.IFragment
    {
        bool SendAnalytics { get; set; }
    }

    public interface IUpdateCfgFragment : Common.Presentation.IFragment
    {
        UpdateViewModel UpdateState { get; set; }

        event EventHandler<DownloadAsyncEventArgs> Download;

        event EventHandler<AsyncEventArgs> Install;
    }

    public interface ILoggingFragment : Common.Presentation.IFragment
    {
        event EventHandler MinLogLevelChanged;

        /// <summary>
        /// Asks for the folder of the log files to be opened.
        /// </summary>
        event EventHandler OpenFolderContaining;

        int SelectedMinLogLevelIndex { get; set; }

        ObservableCollectionEx<LogLevelViewModel> LogLevels { get; set; }

        ObservableCollectionEx<LogEntryViewModel> DataSource { get; set; }
    }

    /// <summary>
    /// Hosts an add-in's own settings control.
    /// </summary>
    public interface IAddinCfgFragment : Common.Presentation.IFragment
    {
        IAddinConfigControl ConfigControl { get; set; }
    }

    public interface IAddNewCrmAddinCfgFragment : Common.Presentation.IFragment
    {
        CrmAddinInfoViewModel[] AvailableAddins { set; }

        string SelectedAddinId { get; set; }

        string UnlockCode { get; set; }

        event EventHandler<AsyncEventArgs> Added;

        event EventHandler<AsyncEventArgs> Unlock;
    }

    public interface IEditCrmAddinCfgFragment : IAppCapsFragment
    {
        EnumViewModel[] AutoPopOptions { get; set; }

        /// <summary>
        /// Set before <see cref="Configuration"/>.
        /// </summary>
        CrmAddinModelViewModel Addin { set; }

        ICrmConfiguration Configuration { get; set; }

        event EventHandler<TestSearchEventArgs> PerformTestSearch;

        event EventHandler<TestSearchEventArgs> PerformTestAction;

        /// <summary>
        /// "Check connection": load the add-in with the settings as they are.
        /// </summary>
        event EventHandler<AsyncEventArgs> PerformTestLoad;
    }
}
