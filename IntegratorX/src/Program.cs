/*
 * Starts the Windows desktop application. Main creates a named instance mutex, initializes the
 * Windows platform layer and parses the command line into Options. On success it hands them to
 * MainWithOpts. MainWithOpts copies every option into UcEnvironment and stops with -1 if another
 * process already holds the mutex. Otherwise it sets up global services in a fixed order:
 * branding, logging, the browser engine, resources, preferences, analytics, area and translation
 * databases, network factories, version checking and OAuth. It then blocks in WinApp.RunForever
 * until the application ends for good, and the mutex is released in Main's finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommandLine;
using IntegratorX.Shared;
using MyWebWindow;
using MyWebWindow.Native;
using MyWebWindow.WinformsCef;
using IXRIRIX.Analytics.AppCenter;
using IXRIRIX.Common;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.Application;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Windows.Application;
using IXRIRIX.Common.Windows.OAuth;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Common.Windows.Presentation;
using UC.Localization;
using IXRIRIX.Presentation.X;
using IXRIRIX.Presentation.X.Misc;
using IXRIRIX.Presentation.X.Windows;
using IXRIRIX.Presentation.X.Windows.Misc;
using Platform = IXRIRIX.Common.Windows.Platform.WindowsPlatform;

namespace IntegratorX
{
    static class Program
    {
        /// <summary>
        /// Command-line switches bound by CommandLineParser. None is required, so an omitted string
        /// stays null and an omitted bool stays false, and MainWithOpts copies each of them into
        /// UcEnvironment.
        /// </summary>
        public class Options
        {
            [Option("nocloudconfig", Required = false, Default = false)]
            public bool NoCloudConfig { get; set; }
            
            [Option("user", Required = false)]
            public string PartnerUser { get; set; }
            
            [Option("previoususer", Required = false)]
            public string PartnerPreviousUser { get; set; }
            
            
            /// <summary>
            /// Together with --user, this decides whether a second instance reports itself only in
            /// the log or with a message box.
            /// </summary>
            [Option("tel", Required = false)]
            public string ParnerTel { get; set; }
            
            /// <summary>
            /// Copied into UcEnvironment.ProductCodeOverride.
            /// </summary>
            [Option("accesscode", Required = false)]
            public string AccessCode { get; set; }
            
            [Option("verbose", Required = false, Default = false)]
            public bool Verbose { get; set; }

            [Option("newaccesscode", Required = false, Default = false)]
            public bool NewAccessCode { get; set; }
            
            [Option("disablebusylight", Required = false, Default = false)]
            public bool DisableBusyLight { get; set; }
        }
        
        /// <summary>
        /// Name of the instance mutex; processes share the single-instance lock only when they use
        /// this identical string.
        /// </summary>
        private const string AppUid = "{66B45486-7AB0-46A2-B08A-47DE9A40272F}";
        /// <summary>
        /// Handed to the AppCenter analytics engine, which is wrapped in a preferences-based engine
        /// before Analyst is initialized.
        /// </summary>
        private const string AppCenterId = "YOUR_APPCENTER_APP_SECRET";

        /// <summary>
        /// Created at the very start of Main and disposed in its finally block, so it lives for the
        /// whole run; MainWithOpts tries to acquire it without waiting.
        /// </summary>
        private static InstanceMutex _instanceRunning;

        [STAThread]
        static int Main(string[] args)
        {
            // Created outside the try so the finally below always has an instance to dispose;
            // acquiring it happens later in MainWithOpts.
            _instanceRunning = new InstanceMutex(AppUid);
            
            try
            {
                // Must run before parsing, because MainWithOpts, reached through MapResult, uses
                // Platform.Current for the log folder.
                Platform.Initialize(Platform.Default);
                try
                {
                    // MapResult calls MainWithOpts only when parsing succeeds, and the lambda
                    // otherwise, so a malformed switch yields exit code -1 without starting
                    // anything; MainWithOpts' own result becomes the process exit code.
                    return Parser.Default.ParseArguments<Options>(args).MapResult(MainWithOpts, errors =>
                    {
                        Logger.Error("Bad command line");
                        return -1;
                    });    
                }
                catch (Exception e)
                {
                    // An exception escaping startup or the UI loop is logged and turned into exit
                    // code -1 instead of ending the process unhandled.
                    Logger.Exception(e);
                    return (-1);
                }
            }
            finally
            {
                _instanceRunning.Dispose();
            }
        }

        /// <summary>
        /// Folder of the entry executable, rebuilt on each read; branding files, and the SQLite
        /// databases when a debugger is attached, are resolved relative to it.
        /// </summary>
        public static FileName EntryLocation
        {
            get { return new FileName(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)); }
        }

        /// <summary>
        /// Builds the branding chain: the two resource files beside the executable, then
        /// application.info if it has text, all passed in that order to one BrandingHub.
        /// </summary>
        private static void LoadBranding()
        {
            var brandings = new List<IBranding>();
            var resources = new List<FileName>();

            resources.AddRange(new[]
            {
                EntryLocation.ChangeKey("UC.Static.Windows.Resources.resources"),
                EntryLocation.ChangeKey("UC.Static.Resources.resources")
            });

            brandings.AddRange(resources.Select(s => new ResourceBranding(s)));

            var app = EntryLocation.ChangeKey("application.info").ReadAllTextIfExists();

            if (!app.IsNullOrEmpty())
            {
                var append = ApplicationInfoBranding.LoadFromString(app);
                // Product-code changes are allowed only when application.info gives no
                // ProductCodeString; a missing key falls back to the empty default and so also
                // allows them.
                UcEnvironment.CanChangeProductCode = append.TryGetStringOrDefault("ProductCodeString", "").IsNullOrEmpty();
                
                brandings.Add(append);    
            }

            Branding.Load(new BrandingHub(brandings));
        }
        
        /// <summary>
        /// General log output goes to a timestamped Serilog file behind a branding target and to an
        /// in-memory list target; data logging gets its own file target.
        /// </summary>
        private static void SetupLogger()
        {
            // The name holds day, month, year, hours, minutes and seconds, so launches at least a
            // second apart write separate files in the integrator logs folder.
            var brandingTarget = new BrandingLoggerTarget(new SerilogTarget(Path.Combine(Platform.Current.IntegratorLogsFolder, $"{DateTime.Now:ddMMyyyy_HHmmss}.log")));

            var dataFileBrandingTarget = new DataFileLoggerTarget(null);

            Logger.Targets.Add(brandingTarget);
            Logger.Targets.Add(new ListLoggerTarget());
            DataLogger.Targets.Add(dataFileBrandingTarget);
        }

        /// <summary>
        /// Runs only after a successful parse. It returns -1 when another instance holds the mutex,
        /// otherwise 0 once WinApp.RunForever returns.
        /// </summary>
        private static int MainWithOpts(Options opts)
        {
            Logger.Debug("Application started: " + Environment.CommandLine);

            UcEnvironment.NoCloudConfig = opts.NoCloudConfig;
            UcEnvironment.PartnerUser = opts.PartnerUser;
            UcEnvironment.PartnerPreviousUser = opts.PartnerPreviousUser;
            UcEnvironment.PartnerTel = opts.ParnerTel;
            UcEnvironment.ProductCodeOverride = opts.AccessCode;
            UcEnvironment.Verbose = opts.Verbose;
            UcEnvironment.NewAccessCode = opts.NewAccessCode;
            UcEnvironment.DisableBusyLight = opts.DisableBusyLight;
            
            // A zero timeout makes this a non-blocking check; false means another process already
            // owns the mutex.
            if (!_instanceRunning.WaitOne(0, false))
            {
                // When launched with --user or --tel, a second instance only logs a warning
                // instead of showing a blocking dialog.
                if (!UcEnvironment.PartnerUser.IsNullOrEmpty() || !UcEnvironment.PartnerTel.IsNullOrEmpty())
                {
                    Logger.Warning("An instance of Integrator is already running");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("An instance of Integrator is already running", "Already running", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);    
                }
                
                return -1;
            }

            // Runs after the instance check, so a rejected second instance never reads branding
            // files or opens a log file.
            LoadBranding();
            SetupLogger();
            
            // These must be set before the first form is created, which happens later inside
            // WinApp.RunForever.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // The browser engine and the web-window platform must exist before WinApp creates its
            // first view.
            CefStarter.Initialize();

            MyWebWindow.Native.Platform.Initialize(new XWindowsPlatform());

            // The Stub assembly's embedded resources are registered twice, once at its root and
            // once under the assets prefix.
            ResourceLocator.Pipeline.Add(new EmbeddedResourceLocator(typeof(Stub).Assembly));
            ResourceLocator.Pipeline.Add(new EmbeddedResourceLocator(typeof(Stub).Assembly, "assets"));
            
            // Settings persist as JSON in settings.json under the application data folder.
            Preferences.Initialize(new JsonFilePreferences(FileName.AppData.ChangeKey("settings.json")));

            Analyst.Initialize(new PreferencesAnalyticsEngine(new AppCenterAnalyticsEngine(AppCenterId)));
            CrmContentProviderFactory.Default = new WindowsCrmContentProviderFactory();

            Logger.Trace("");

            // With a debugger attached, the database is taken from beside the executable,
            // otherwise from ProgramData; Languages.db below follows the same rule.
            AreaProvider.Initialize(
                new SqliteAreaProvider((Debugger.IsAttached ? EntryLocation : FileName.ProgramData).ChangeKey("Areas.db").ToFileInfo().FullName ?? "")
                );

            Translator.Initialize(new SqliteTranslatorProvider(
                (Debugger.IsAttached ? EntryLocation : FileName.ProgramData).ChangeKey("Languages.db")
                    .ToFileInfo().FullName));

            HttpClientFactory.Default = new PreferencesHttpClientFactory();
            TcpClientFactory.Default = new PreferencesTcpClientFactory();

            VersionCheckerService.Initialize(new WindowsDefaultVersionCheckerService());
            OAuthProvider.Initialize(new WindowsOAuthProvider());

            // Marks every unobserved task exception as observed and handles each inner exception
            // with no action, so none of them is rethrown.
            TaskScheduler.UnobservedTaskException += (sender, e) =>
            {
                e.SetObserved();

                e.Exception.Handle((ex) =>
                {
                    return true;
                });
            };

            Logger.Trace("");
            // Returns only when the user ends the application, not on soft restarts; the
            // web-window platform is torn down after that.
            WinApp.RunForever();
            
            MyWebWindow.Native.Platform.Current.Destroy();

            return 0;
        }
    }
}
