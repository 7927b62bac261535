/*
 * Hosts the application's run loop. RunForever builds one root Autofac container for the process,
 * holding the callback factory, web server, named-pipe server and every legacy CRM add-in the
 * legacy client reports. It then repeatedly opens an "integrator" lifetime scope, resolves a
 * WinApp from it and runs a WinForms message loop. Run returns the restart flag: SoftRestart sets
 * it and disposes the main form, while End clears it and exits the thread. Depending on that flag,
 * the loop either builds a fresh scope with new scoped singletons or leaves. CrmAddinLegacyFactory
 * resolves legacy add-ins from its scope with their type and id.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Autofac;
using Autofac.Builder;
using Autofac.Features.ContainerFeatures;
using Autofac.Features.GeneratedFactories;
using CrmAddin.Legacy;
using IntegratorX.Properties;
using IntegratorX.Shared;
using Device.NetSapiens;
using Device.Sip;
using Device.UcOne;
using Device.UcServer;
using Device.VeldeDor;
using Device.Webex;
using Device.Xsi;
using MyWebWindow;
using MyWebWindow.Native;
using MyWebWindow.WinformsCef;
using Newtonsoft.Json;
using IXRIRIX.Analytics.AppCenter;
using IXRIRIX.Common;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.Application;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Networking;
using IXRIRIX.Common.OAuth;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Preferences;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Application;
using IXRIRIX.Common.Windows.CrmAddins;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Common.Windows.Presentation;
using IXRIRIX.Extensibility.Pipes.NetFramework;
using IXRIRIX.Extensibility.WebServer.Default;
using UC.Localization;
using IXRIRIX.Presentation;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.Views;
using IXRIRIX.Presentation.X;
using IXRIRIX.Presentation.X.Misc;
using IXRIRIX.Presentation.X.ViewModels;
using IXRIRIX.Presentation.X.ViewModels.SipForwarding;
using IXRIRIX.Presentation.X.Views;
using IXRIRIX.Presentation.X.Windows;
using IXRIRIX.Presentation.X.Windows.Misc;
using IXRIRIX.Presentation.X.Windows.Views;
using IXRIRIX.Presentation.X.Windows.WebUI.Files;
using Action = System.Action;
using Parameter = Autofac.Core.Parameter;

namespace IntegratorX
{
    /// <summary>
    /// Registered as a single instance per integrator scope, so the view service, which depends on
    /// WinApp, shares this pass's Context and restart flag.
    /// </summary>
    public class WinApp : IApplication
    {
        private readonly IViewFactory _viewFactory;

        /// <summary>
        /// Read by Run after the message loop ends. Each pass resolves a new WinApp, so the flag
        /// starts false and is true only if SoftRestart ran during that pass.
        /// </summary>
        private bool _restartFlag;
        public static void RunForever()
        {
            // Root registrations live for the whole process and are shared by every restart pass.
            using (var container = Shared.Bootstrapper.BuildRootContainer(root =>
            {
                root.RegisterType<WindowsCallbackFactory>().As<ICallbackFactory>().SingleInstance();
                root.Register(context => DefaultWebServer.FromBranding()).AsImplementedInterfaces().SingleInstance();
                root.Register(context =>
                    {
                        return new NetFrameworkNamedPipesServer();
                    })
                    .AsImplementedInterfaces()
                    .SingleInstance();

                // Each reported add-in is registered as a ready instance. A failed registration is
                // logged with its 1-based position and skipped. An error while enumerating ends
                // the add-in registrations without stopping the rest of the container build.
                using (var legacy = new WindowsLegacyClient())
                {
                    try
                    {
                        var i = 0;
                        legacy.EnumerateAddins().ForEach(f =>
                        {
                            i++;
                            try
                            {
                                root.Register(context => f).SingleInstance();
                                IXRIRIX.Common.Logging.Logger.Debug($"[{i}] Registered legacy addin: {f.Type.TypeFullName}");
                            }
                            catch (Exception e)
                            {
                                IXRIRIX.Common.Logging.Logger.Debug($"[{i}] Failed to register legacy addin: {f.Type.TypeFullName} - {e}");
                            }
                        });
                    }
                    catch (Exception e)
                    {
                        // ignored
                    }

                }

                // Not a single instance, so each resolve made by CrmAddinLegacyFactory builds a
                // new add-in with its own type and id.
                root.RegisterType<LegacyAddin>().AsSelf();
            }))
            {
                bool restart;
                // One pass per loop; disposing the scope at the end of a pass also disposes its
                // singletons before the next scope is built.
                do
                {
                    using (var scope = container.BeginLifetimeScope("integrator", builder =>
                    {
                        builder.RegisterScoped();
                        builder.RegisterType<CrmAddinLegacyFactory>().As<ICrmAddinLegacyFactory>().SingleInstance();
                        // ExternallyOwned, so ending the scope does not dispose tray views.
                        builder.RegisterType<WindowsTrayView>().AsSelf().Named<IView>("ViewRole.Main").ExternallyOwned();

                        RegisterProviders(builder);

                        builder.RegisterType<WinApp>().AsImplementedInterfaces().AsSelf().SingleInstance();
                        builder.RegisterType<WindowsXViewService>().As<IViewService>().SingleInstance();
                    }))
                    {
                        // Run's return value alone decides whether another pass starts.
                        restart = scope.Resolve<WinApp>().Run();
                    }
                } while (restart);
            }
        }

        /// <summary>
        /// The phone systems' providers of a pass: the profile providers the login offers (one
        /// connection method each) and VeldeDor's credentials provider (its OAuth sign-in).
        /// </summary>
        public static void RegisterProviders(ContainerBuilder builder)
        {
            // When called from RunForever, these land in the integrator scope, so every restart
            // pass gets new provider singletons.
            builder.RegisterType<SipProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<UcOneProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CtiXsiProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<UcServerProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<WebexProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<NetSapiensProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<VeldeDorProvider>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<BoomProvider>().AsImplementedInterfaces().SingleInstance();
        }

        public WinApp(IViewFactory viewFactory)
        {
            _viewFactory = viewFactory;
        }

        /// <summary>
        /// The flag must be set before the form is disposed. Disposing the main form ends
        /// Application.Run, and Run then returns this flag to start a new pass.
        /// </summary>
        public void SoftRestart()
        {
            _restartFlag = true;
            Context?.MainForm?.Dispose();
        }

        /// <summary>
        /// ExitThread ends the message loop, and with the flag cleared RunForever leaves its loop.
        /// Both methods leave the loop alone while Context is still null.
        /// </summary>
        public void End()
        {
            _restartFlag = false;
            Context?.ExitThread();
        }

        public bool Run()
        {
            try
            {
                // Discovered branding is loaded only when UcEnvironment reports a first restart,
                // and before any view of this pass is created.
                if (UcEnvironment.IsFirstRestart)
                {
                    UcEnvironment.LoadDiscoveredBranding();
                }

                // Installs the WinForms context by hand before any view exists and stops controls
                // from installing their own, so the view creation below already has a UI
                // synchronization context.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

                var initialView = AppStarter.PickStartupViewRole();

                // The startup view must be a WebWindow whose native window is a Form; otherwise
                // the cast throws and the catch below reports a critical error.
                var view = (WebWindow)_viewFactory.CreateView(initialView);
                view.WaitForContentLoaded();

                // The first view becomes the main form; closing or disposing it ends
                // Application.Run.
                Context = new ApplicationContext((Form)view.NativeWebWindow);

                Application.Run(Context);
            }
            catch (Exception e)
            {
                // A failure in a pass is sent to analytics, logged and shown to the user, and the
                // pass still returns the restart flag.
                Analyst.Current.TrackCrash(e, null);
                IXRIRIX.Common.Logging.Logger.Exception(e);
                WindowsPlatform.Current.ShowError("Critical error", e.ToString());
            }

            return _restartFlag;
        }

        public ApplicationContext Context { get; private set; }

        public class CrmAddinLegacyFactory : ICrmAddinLegacyFactory
        {
            private readonly ILifetimeScope _scope;

            public CrmAddinLegacyFactory(ILifetimeScope scope)
            {
                _scope = scope;
            }

            /// <summary>
            /// Resolves from the scope given at construction, passing the type by its CLR type and
            /// the id by the constructor parameter name "id".
            /// </summary>
            public ICrmAddin CreateLegacyCrmAddin(CrmAddinType infoType, string addinId)
            {
                return _scope.Resolve<LegacyAddin>(new TypedParameter(typeof(CrmAddinType), infoType),
                    new NamedParameter("id", addinId));
            }
        }
    }
}
