using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IntegratorX;
using IntegratorX.Shared;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Windows.Fragments;
using IXRIRIX.Presentation.X.Windows;
using MyWebWindow;
using StubServers.Xsi;
using Xunit;

namespace Integrator.Tests.Client
{
    /// <summary>
    /// The client program (032 IntegratorX) through its own start: the command line, the choice of
    /// the start view, and a whole pass of WinApp (Bootstrapper container, presenters, the real views
    /// on the chromium platform) logging in to the XSI stand-in.
    /// </summary>
    [Collection("ClientPipe")]
    public partial class IntegratorXTests : IDisposable
    {
        private readonly string _appData = FileName.AppData.FullPath;

        public void Dispose()
        {
            UcEnvironment.ProductCodeOverride = null;
            UcEnvironment.NewAccessCode = false;
            UcEnvironment.RestartNumber = 0;
            UcEnvironment.PartnerUser = null;
            UcEnvironment.NoCloudConfig = false;
            // The pass made its (now idle) window thread the UI context: later tests run without one again.
            typeof(IXRIRIX.Common.Platform.UiContext).GetField("_context", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            var discovered = Path.Combine(_appData, UcEnvironment.DiscoveredBrandingFile);
            if (File.Exists(discovered))
                File.Delete(discovered);
        }

        [Fact]
        public void Start_BadOptionExitsMinusOne()
        {
            var main = typeof(WinApp).Assembly.GetType("IntegratorX.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.Equal(-1, main.Invoke(null, new object[] { new[] { "--nocloudconfig", "--nosuchoption" } }));
        }

        /// <summary>While another instance holds the program's mutex, a start with --user only logs that one runs.</summary>
        [Fact]
        public void Start_WhileAnInstanceRuns_WithAUser_OnlyLogsIt()
        {
            var program = typeof(WinApp).Assembly.GetType("IntegratorX.Program");
            var log = new IXRIRIX.Common.Logging.ListLoggerTarget();
            IXRIRIX.Common.Logging.Logger.Targets.Add(log);
            try
            {
                using (var running = new InstanceMutex((string)program.GetField("AppUid", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)))
                {
                    Assert.True(running.WaitOne(0, false));
                    var main = program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                    Assert.Equal(-1, main.Invoke(null, new object[] { new[] { "--user=bob" } }));
                }
            }
            finally
            {
                IXRIRIX.Common.Logging.Logger.Targets.Remove(log);
            }
            Assert.Contains(log.Entries, e => e.Message == "An instance of Integrator is already running");
        }

        [Fact]
        public void StartupRole_ProductCodeUntilACodeIsKnown_ThenSplash_ThenLoginAfterARestart()
        {
            Branding.Load(ApplicationInfoBranding.LoadFromString("ProductNameString=Integrator\n"));
            Dispose();
            Assert.Equal(ViewRole.ProductCode, AppStarter.PickStartupViewRole());
            UcEnvironment.ProductCodeOverride = "ACME";
            Assert.Equal(ViewRole.Splash, AppStarter.PickStartupViewRole());
            UcEnvironment.NewAccessCode = true;
            Assert.Equal(ViewRole.ProductCode, AppStarter.PickStartupViewRole());
            UcEnvironment.NewAccessCode = false;
            UcEnvironment.RestartNumber = 1;
            Assert.Equal(ViewRole.Login, AppStarter.PickStartupViewRole());
        }

        /// <summary>
        /// A pass of the program after a soft restart with the access code given and a saved auto
        /// login: the login window, the session logged in through UcOneProvider, then the tray (main) view; a wrong password shows "Could not login: ..."
        /// and the login window again.
        /// </summary>
        [Theory]
        [InlineData("alice-pass")]
        [InlineData("wrong-pass")]
        public void Login_ThroughTheProgramsPass(string password)
        {
            var pbx = XsiHttpServer.Demo();
            using (var xsi = new XsiHttpServer(pbx))
            using (var cloud = new StubServers.Cloud.CloudServer())
            {
                xsi.Start(0);
                var cloudApi = $"http://127.0.0.1:{cloud.Start(0)}/api/";
                cloud.Users["alice@xsi.test"] = new StubServers.Cloud.CloudServer.User { Password = "alice-pass" };
                var platform = new RecordingPlatform();
                IXRIRIX.Common.Platform.Platform.Initialize(platform);
                var bin = Path.GetDirectoryName(typeof(WinApp).Assembly.Location);
                Branding.Load(new BrandingHub(new IBranding[]
                {
                    ApplicationInfoBranding.LoadFromString($"ProductNameString=Integrator\nSplashIntervalMillisecondsInteger=300\n" +
                                                           $"ExtensibilityWebServerUrlsStringArray=http://127.0.0.1:{ProgramScope.FreePort()}/\n" +
                                                           $"CloudServicesLoginUrlString={cloudApi}login\nCloudServicesPolicyUrlString={cloudApi}policies\n" +
                                                           $"CloudServicesConfigurationUrlString={cloudApi}configuration\nCloudServicesNotificationUrlString={cloudApi}notifications\n"),
                    new ResourceBranding(new FileName(Path.Combine(bin, "UC.Static.Windows.Resources.resources"))),
                    new ResourceBranding(new FileName(Path.Combine(bin, "UC.Static.Resources.resources"))),
                }));
                SaveAutoLogin(xsi, password);
                pbx.FindUser("alice@xsi.test").AgentState = "Unavailable";
                UcEnvironment.ProductCodeOverride = "ACME";
                // As after a soft restart: the pass starts with the login view.
                UcEnvironment.RestartNumber = 1;

                RunPass(() =>
                {
                    if (password == "alice-pass")
                    {
                        WaitFor(() => pbx.Subscriptions.Any(s => s.TargetId == "alice@xsi.test"));
                        // The pass's session asked the cloud for the user's policies and configuration.
                        WaitFor(() => cloud.Users["alice@xsi.test"].Logins > 0);
                        // An offered call opens the call toolbar, showing the agent's state the stand-in holds.
                        pbx.OfferCall("alice@xsi.test", "+15557770000", "Outside Caller");
                        WaitFor(() => OpenForm(f => f.Visible && f is IXRIRIX.Presentation.Windows.Views.ToolbarFormView) != null);
                        var toolbar = (IXRIRIX.Presentation.Windows.Views.ToolbarFormView)OpenForm(f => f is IXRIRIX.Presentation.Windows.Views.ToolbarFormView);
                        var state = TestApp.TellerenAppTests.Field<ToolStripItem>(toolbar.Fragments.OfType<CallActionsControlFragment2>().Single(), "acdAvailToolStripDropDownButton");
                        Assert.Equal("Unavailable", (string)_ui.Invoke(new Func<string>(() => state.Text)));
                        // The program's Windows Forms timers tick with the hidden tray form as its root.
                        var ticked = new ManualResetEventSlim();
                        _ui.Invoke(new Action(() => new System.Windows.Forms.Timer { Interval = 100, Enabled = true }.Tick += (s, e) => { ((System.Windows.Forms.Timer)s).Stop(); ticked.Set(); }));
                        Assert.True(ticked.Wait(5000), "timer ticked");
                        // The main (tray) view became the root: the login window the platform made is closed.
                        WaitFor(() => RecordingXPlatform.Made.Any() && RecordingXPlatform.Closed.Count == RecordingXPlatform.Made.Count);
                    }
                    else
                    {
                        WaitFor(() => platform.Errors.Count > 0);
                        Assert.StartsWith("Could not login:", platform.Errors.Single());
                        WaitFor(() => OpenForm(f => f.Visible && f.GetType() == typeof(XWindowsForm)) != null);
                    }
                });
                Assert.Empty(platform.Crashes);
            }
        }

        private static Control _ui;

        /// <summary>The program's windows that match, looked at on its UI thread.</summary>
        private static Form OpenForm(Func<Form, bool> match) =>
            (Form)_ui.Invoke(new Func<Form>(() => Application.OpenForms.Cast<Form>().FirstOrDefault(match)));

        /// <summary>
        /// The program's UI thread, one for every pass of the test run as in the program (the desktop
        /// synchronization context of Mono marshals to the first UI thread of the process).
        /// </summary>
        internal static readonly System.Collections.Concurrent.BlockingCollection<Action> UiWork = StartUiThread();

        private static System.Collections.Concurrent.BlockingCollection<Action> StartUiThread()
        {
            var work = new System.Collections.Concurrent.BlockingCollection<Action>();
            var t = new Thread(() =>
            {
                foreach (var a in work.GetConsumingEnumerable())
                    a();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            return work;
        }

        /// <summary>New preferences holding alice's automatic login to the XSI stand-in over HTTP.</summary>
        private static void SaveAutoLogin(XsiHttpServer xsi, string password)
        {
            Preferences.Initialize(new JsonFilePreferences(new FileName(Path.GetTempFileName())));
            Preferences.Default.SetString(LoginPresenter.ServerKey, xsi.ActionsUrl, "Http");
            Preferences.Default.SetString(LoginPresenter.ConnectionMethodKey, "Http");
            Preferences.Default.SetString(LoginPresenter.UsernameKey, "alice@xsi.test");
            Preferences.Default.SetString(LoginPresenter.AutoLoginKey, "True");
            Preferences.Default.SetEncryptedString(LoginPresenter.PasswordKey, password);
        }

        /// <summary>As Program starts the UI thread: the browser engine, the web-window platform, the pages' resources.</summary>
        internal static void StartBrowser(MyWebWindow.Native.IPlatform platform)
        {
            MyWebWindow.WinformsCef.CefStarter.Initialize();
            MyWebWindow.Native.Platform.Initialize(platform);
            if (!ResourceLocator.Pipeline.OfType<EmbeddedResourceLocator>().Any(l => l.GetType() == typeof(EmbeddedResourceLocator)))
            {
                ResourceLocator.Pipeline.Add(new EmbeddedResourceLocator(typeof(Stub).Assembly));
                ResourceLocator.Pipeline.Add(new EmbeddedResourceLocator(typeof(Stub).Assembly, "assets"));
            }
        }

        /// <summary>Runs the program's pass (WinApp.RunForever) on the UI thread as Program does, checks, then quits it.</summary>
        private static void RunPass(Action check)
        {
            Exception error = null;
            var ended = new ManualResetEventSlim();
            _ui = null;
            UiWork.Add(() =>
            {
                try
                {
                    StartBrowser(new RecordingXPlatform());
                    // A handle on the UI thread: the test looks at the program's windows and quits it through it.
                    var ui = new Control();
                    ui.CreateControl();
                    var unused = ui.Handle;
                    _ui = ui;
                    WinApp.RunForever();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    MyWebWindow.Native.Platform.Current?.Destroy();
                    ended.Set();
                }
            });
            WaitFor(() => _ui != null);
            Exception failed = null;
            try
            {
                check();
            }
            catch (Exception e)
            {
                failed = e;
            }

            // Quit once the pass runs its message loop: an Exit while the start view still loads would close its main form first.
            WaitFor(() => (bool)_ui.Invoke(new Func<bool>(() => Application.MessageLoop)));
            _ui.BeginInvoke(new Action(Application.Exit));
            var done = ended.Wait(60000);
            if (failed != null)
                ExceptionDispatchInfo.Capture(failed).Throw();
            Assert.True(done, "the program did not end");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static void WaitFor(Func<bool> condition, int timeoutMs = 60000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(sw.ElapsedMilliseconds < timeoutMs, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>The program's web-window platform, noting the windows it makes and which are closed.</summary>
        private class RecordingXPlatform : XWindowsPlatform
        {
            public static readonly System.Collections.Concurrent.ConcurrentQueue<MyWebWindow.Native.INativeWebWindow> Made = new System.Collections.Concurrent.ConcurrentQueue<MyWebWindow.Native.INativeWebWindow>();
            public static readonly System.Collections.Concurrent.ConcurrentQueue<MyWebWindow.Native.INativeWebWindow> Closed = new System.Collections.Concurrent.ConcurrentQueue<MyWebWindow.Native.INativeWebWindow>();

            public RecordingXPlatform()
            {
                while (Made.TryDequeue(out _)) { }
                while (Closed.TryDequeue(out _)) { }
            }

            public override MyWebWindow.Native.INativeWebWindow CreateWindow(MyWebWindow.Native.NativeWindowConfiguration cfg)
            {
                var w = base.CreateWindow(cfg);
                Made.Enqueue(w);
                w.Closed += (s, e) => Closed.Enqueue(w);
                return w;
            }
        }

        /// <summary>The desktop platform with its message boxes recorded instead of shown.</summary>
        internal class RecordingPlatform : WindowsPlatform
        {
            public readonly System.Collections.Concurrent.ConcurrentQueue<string> ErrorsQueue = new System.Collections.Concurrent.ConcurrentQueue<string>();
            public System.Collections.Generic.List<string> Errors => ErrorsQueue.ToList();
            public System.Collections.Generic.List<string> Crashes { get; } = new System.Collections.Generic.List<string>();

            public override Task ShowError(string title, string prompt)
            {
                if (title == "Critical error")
                    Crashes.Add(prompt);
                else
                    ErrorsQueue.Enqueue(prompt);
                return Task.CompletedTask;
            }

            public override Task ShowException(Exception exception, string title)
            {
                Crashes.Add(title + ": " + exception);
                return Task.CompletedTask;
            }
        }
    }
}
