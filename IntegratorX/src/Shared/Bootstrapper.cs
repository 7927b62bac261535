using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using IXRIRIX.AddinHost;
using IXRIRIX.Cloud.Azure;
using IXRIRIX.Common;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Extensibility.Pipes;
using IXRIRIX.Common.Extensibility.WebServer;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Storage;
using IXRIRIX.Graphics.Skia;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Presenters;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Views;
using IXRIRIX.Presentation.Windows.Views;
using IXRIRIX.Presentation.X.Views;
using IXRIRIX.Presentation.X.Views.New;
using UC.Domain;
using UC.Domain.Managers;

namespace IntegratorX.Shared
{
    /// <summary>
    /// The program's containers: the root one (process-wide services, kept over soft restarts) and
    /// what each pass's "integrator" scope holds (<see cref="RegisterScoped"/>).
    /// </summary>
    public static class Bootstrapper
    {
        /// <summary>
        /// Builds the root container: the caller's registrations, the graphics engine, the add-in
        /// storage, and the extensibility servers (web server, named pipes), which run from the
        /// container's build until it is disposed.
        /// </summary>
        public static IContainer BuildRootContainer(Action<ContainerBuilder> configure)
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<SkiaGraphics>().As<IGraphicsEngine>().SingleInstance();
            builder.Register(c => new FileKeyValueStorageFactory(FileName.AppData)).As<IKeyValueStorageFactory>().SingleInstance();
            configure?.Invoke(builder);
            builder.RegisterType<ExtensibilityServers>().AsSelf().SingleInstance().AutoActivate();
            return builder.Build();
        }

        /// <summary>
        /// One pass: the session with the providers registered and the cloud's configuration and
        /// policies (not asked for with --nocloudconfig), its managers, the CRM add-ins, the
        /// add-in host with the add-ins found beside the program, the event bus and the views of the
        /// roles, each with its presenter. A view registered without one (the main view) gets the
        /// X tray's presenter.
        /// </summary>
        public static void RegisterScoped(this ContainerBuilder builder)
        {
            builder.RegisterType<Pass>().AsSelf().SingleInstance().AutoActivate();
            builder.RegisterType<ViewFactory>().As<IViewFactory>().SingleInstance();
            builder.RegisterType<EventBusService>().As<IEventBusService>().SingleInstance();
            builder.RegisterType<CommonServices>().AsSelf().SingleInstance();
            builder.RegisterType<ProductCodeDiscovery>().AsSelf().SingleInstance();

            builder.RegisterType<AzureCloudProvider>().AsImplementedInterfaces().SingleInstance();
            builder.Register(c => new UcSession(c.Resolve<IEnumerable<IProvider>>())).AsSelf().SingleInstance()
                .OnRelease(s => Task.Run(s.Logout).Wait(TimeSpan.FromSeconds(10)));
            builder.RegisterType<DeviceHubManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<MergedCallHubManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<PeerHubManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ProfileSettingsManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CallHistoryManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<NotificationManager>().As<INotificationManager>().SingleInstance();
            builder.RegisterType<CrmAddinManager>().AsSelf().As<ICrmAddinManager>().SingleInstance();
            builder.RegisterType<ConfigCrmAddins>().AsSelf().SingleInstance().AutoActivate();

            builder.RegisterType<DefaultAddinHost>().As<IAddinHost>().SingleInstance().AutoActivate();
            foreach (var type in AddinLoader.FindAddinTypes())
            {
                builder.RegisterType(type).AsSelf().As<AddinBase>().SingleInstance();
                Logger.Debug($"Add-in found: {type.FullName}");
            }
            builder.RegisterType<AddinLoader>().AsSelf().SingleInstance().AutoActivate();

            builder.RegisterType<XTrayPresenter>().As<IViewPresenter>();
            View<ProductCodeView, ProductCodePresenter>(builder, ViewRole.ProductCode);
            View<SplashView, SplashPresenter>(builder, ViewRole.Splash);
            View<LoginWindow, LoginPresenter>(builder, ViewRole.Login);
            View<LoginView, LoginPresenter>(builder, null);
            View<ConfigView, ConfigPresenter>(builder, ViewRole.Configuration);
            View<ContactView, ContactPresenter>(builder, ViewRole.CrmContact);
            View<PresenceView, PresencePresenter>(builder, ViewRole.Presence);
            View<CallHistoryView, CallHistoryPresenter>(builder, ViewRole.CallHistory);

            // The tray menu (015 TrayFormView with the windows it owns), opened by the X tray's icon,
            // and the call toolbar, opened for each new call.
            View<TrayFormView, TrayMenuPresenter>(builder, null);
            View<PreviewFormView, CallToolbarPresenter>(builder, null);
            View<AppBarHostFormView, TrayMenuPresenter>(builder, null);
            View<ToolbarFormView, CallToolbarPresenter>(builder, null);
            builder.RegisterType<CallToolbarOpener>().AsSelf().SingleInstance().AutoActivate();
        }

        /// <summary>A view (by type, and by role when given) made with a new presenter of its own.</summary>
        private static void View<TView, TPresenter>(ContainerBuilder builder, string role)
            where TView : IView
            where TPresenter : IViewPresenter
        {
            builder.RegisterType<TPresenter>().AsSelf();
            var view = builder.RegisterType<TView>().AsSelf()
                .WithParameter(new ResolvedParameter((p, c) => p.ParameterType == typeof(IViewPresenter), (p, c) => c.Resolve<TPresenter>()));
            if (role != null)
                view.Named<IView>(role);
        }

        /// <summary>Counts the soft restarts: every pass after the first adds one to UcEnvironment.RestartNumber.</summary>
        private class Pass
        {
            private static bool _started;

            public Pass()
            {
                if (_started)
                    UcEnvironment.RestartNumber++;
                _started = true;
            }
        }

        /// <summary>Runs the local web server and the named-pipes server for as long as the root container lives.</summary>
        private class ExtensibilityServers : IDisposable
        {
            private readonly CancellationTokenSource _stop = new CancellationTokenSource();

            public ExtensibilityServers(IEnumerable<IWebServerExtensibility> webServers, IEnumerable<INamedPipesExtensibility> pipes)
            {
                foreach (var w in webServers)
                    Run(() => w.Run(_stop.Token), w);
                foreach (var p in pipes)
                    Run(() => p.Run(_stop.Token), p);
            }

            private static async void Run(Func<Task> run, object server)
            {
                try
                {
                    await run().ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "extensibility server " + server.GetType().Name);
                }
            }

            public void Dispose() => _stop.Cancel();
        }
    }
}
