using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using CrmAddin.Legacy;
using Integrator.Tests.Client;
using IntegratorX;
using IntegratorX.Shared;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Application;
using IXRIRIX.Common.Windows.CrmAddins;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Extensibility.Pipes.NetFramework;
using IXRIRIX.Extensibility.WebServer.Default;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Views;
using IXRIRIX.Presentation.X.Windows;
using IXRIRIX.Presentation.X.Windows.Views;
using MyWebWindow;
using UC.Domain;

namespace Integrator.Tests
{
    /// <summary>
    /// The client's own wiring for a test: WinApp's root container and one "integrator" pass scope,
    /// registered as WinApp.RunForever registers them (Bootstrapper, the providers, WinApp,
    /// WindowsXViewService), with the pass's message loop on the program's UI thread and no start view.
    /// </summary>
    internal sealed class ProgramScope : IDisposable
    {
        private readonly ManualResetEventSlim _ended = new ManualResetEventSlim();
        private Control _ui;
        private Exception _error;

        /// <param name="applicationInfo">application.info lines that win over the built resources.</param>
        public ProgramScope(string applicationInfo = "", Platform platform = null)
        {
            WebUrl = $"http://127.0.0.1:{FreePort()}/";
            var bin = Path.GetDirectoryName(typeof(WinApp).Assembly.Location);
            Branding.Load(new BrandingHub(new IBranding[]
            {
                ApplicationInfoBranding.LoadFromString($"ProductNameString=Integrator\nExtensibilityWebServerUrlsStringArray={WebUrl}\n{applicationInfo}"),
                new ResourceBranding(new FileName(Path.Combine(bin, "UC.Static.Windows.Resources.resources"))),
                new ResourceBranding(new FileName(Path.Combine(bin, "UC.Static.Resources.resources"))),
            }));
            Preferences.Initialize(new JsonFilePreferences(new FileName(Path.GetTempFileName())));
            Platform.Initialize(platform ?? WindowsPlatform.Default);
            UcEnvironment.NoCloudConfig = true;
            var ready = new ManualResetEventSlim();
            IntegratorXTests.UiWork.Add(() =>
            {
                try
                {
                    // As Program and WinApp.Run start the UI thread.
                    IntegratorXTests.StartBrowser(new XWindowsPlatform());
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    _ui = new Control();
                    _ui.CreateControl();
                    var unused = _ui.Handle;
                    UiContext.Initialize();
                    using (var root = BuildRootContainer())
                    using (var scope = root.BeginLifetimeScope("integrator", RegisterPass))
                    {
                        Scope = scope;
                        var context = new ApplicationContext();
                        typeof(WinApp).GetProperty(nameof(WinApp.Context)).SetValue(scope.Resolve<WinApp>(), context);
                        ready.Set();
                        Application.Run(context);
                    }
                }
                catch (Exception e)
                {
                    _error = e;
                }
                finally
                {
                    MyWebWindow.Native.Platform.Current?.Destroy();
                    typeof(UiContext).GetField("_context", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                    ready.Set();
                    _ended.Set();
                }
            });
            ready.Wait();
            if (_error != null)
                ExceptionDispatchInfo.Capture(_error).Throw();
        }

        /// <summary>The local web server's address (the branding key the program reads).</summary>
        public string WebUrl { get; }

        /// <summary>The pass's scope.</summary>
        public ILifetimeScope Scope { get; private set; }

        public UcSession Session => Scope.Resolve<UcSession>();

        public T Resolve<T>() => Scope.Resolve<T>();

        /// <summary>The pass's message loop has ended (the application quit, or the scope was disposed).</summary>
        public bool Ended => _ended.IsSet;

        /// <summary>Runs on the program's UI thread and returns what it gives.</summary>
        public T Ui<T>(Func<T> func) => (T)_ui.Invoke(func);

        public void Ui(Action action) => _ui.Invoke(action);

        /// <summary>The program's open windows of a type, looked at on its UI thread.</summary>
        public TForm[] Forms<TForm>() => Ui(() => Application.OpenForms.OfType<TForm>().ToArray());

        /// <summary>A view of a role made by the program's view factory (with its presenter), its page loaded, as the view service makes it.</summary>
        public TView View<TView>(string role) => Ui(() =>
        {
            var view = Resolve<IViewFactory>().CreateView(role);
            ((WebWindow)view).WaitForContentLoaded();
            return (TView)view;
        });

        /// <summary>The views of a type the program's view service has open.</summary>
        public TView[] OpenViews<TView>() => Ui(() =>
            ((System.Collections.IEnumerable)typeof(WindowsXViewService).GetField("_openedForms", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(Resolve<IViewService>())).OfType<TView>().ToArray());

        /// <summary>As WinApp.RunForever builds its root container (no legacy add-ins are registered by the folder here).</summary>
        private static IContainer BuildRootContainer() => Bootstrapper.BuildRootContainer(root =>
        {
            root.RegisterType<WindowsCallbackFactory>().As<ICallbackFactory>().SingleInstance();
            root.Register(context => DefaultWebServer.FromBranding()).AsImplementedInterfaces().SingleInstance();
            root.Register(context => new NetFrameworkNamedPipesServer()).AsImplementedInterfaces().SingleInstance();
            using (var legacy = new WindowsLegacyClient())
            {
                foreach (var f in legacy.EnumerateAddins())
                    root.Register(context => f).SingleInstance();
            }
            root.RegisterType<LegacyAddin>().AsSelf();
        });

        /// <summary>As WinApp.RunForever registers each pass.</summary>
        private static void RegisterPass(ContainerBuilder builder)
        {
            builder.RegisterScoped();
            builder.RegisterType<WinApp.CrmAddinLegacyFactory>().As<ICrmAddinLegacyFactory>().SingleInstance();
            builder.RegisterType<WindowsTrayView>().AsSelf().Named<IView>("ViewRole.Main").ExternallyOwned();
            WinApp.RegisterProviders(builder);
            builder.RegisterType<WinApp>().AsImplementedInterfaces().AsSelf().SingleInstance();
            builder.RegisterType<WindowsXViewService>().As<IViewService>().SingleInstance();
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Quits the pass (its windows closed, as IntegratorXTests quits the program's), and waits for its scope to be disposed.</summary>
        public void Dispose()
        {
            if (!Ended)
                _ui.BeginInvoke(new Action(Application.Exit));
            var ended = _ended.Wait(60000);
            UcEnvironment.NoCloudConfig = false;
            UcEnvironment.RestartNumber = 0;
            if (!ended)
                throw new TimeoutException("the program's pass did not end");
            if (_error != null)
                ExceptionDispatchInfo.Capture(_error).Throw();
        }
    }
}
