using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common.Application;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Services;
using UC.Domain;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// What every presenter of the start path does with a view and the fragments of its compound
    /// fragments: the fragments' requests (open a view, quit, dial, mail, open a web site), event-bus
    /// messages for the fragments that take them (unless <see cref="TakesEventBusMessages"/> is off),
    /// and the configuration items fragments ask for. The view and its fragments are told they are
    /// attached once the navigation that made the view is over (the view service gives the view its
    /// state only after the view handed itself over).
    /// </summary>
    public abstract class CommonPresenter : IViewPresenter
    {
        private readonly List<IFragment> _fragments = new List<IFragment>();
        private IView _view;

        protected CommonPresenter(CommonServices services)
        {
            Services = services;
        }

        protected CommonServices Services { get; }

        /// <summary>The view and its fragments, each followed by the fragments of it when it is a compound one.</summary>
        protected IEnumerable<IFragment> Fragments => _fragments;

        /// <summary>The UI thread of the view.</summary>
        protected SynchronizationContext Ui { get; private set; }

        public IView View
        {
            get => _view;
            set
            {
                _view = value;
                if (value == null)
                    return;
                Ui = SynchronizationContext.Current;
                _fragments.Clear();
                _fragments.Add(value);
                _fragments.AddRange(WithParts(value.Fragments).Where(f => !ReferenceEquals(f, value)));
                foreach (var f in _fragments)
                    Bind(f);
                value.Gone += (s, e) => Unbind();
                BindView(value);
                OnUi(() => _fragments.ForEach(f => f.Attached()));
            }
        }

        /// <summary>False when another view's presenter serves the event-bus messages.</summary>
        protected virtual bool TakesEventBusMessages => true;

        /// <summary>The fragments, each followed by the fragments of it when it is a compound one.</summary>
        private static IEnumerable<IFragment> WithParts(IEnumerable<IFragment> fragments) =>
            (fragments ?? Enumerable.Empty<IFragment>()).SelectMany(f => new[] { f }.Concat(f is ICompoundFragment c ? WithParts(c.Fragments) : Enumerable.Empty<IFragment>()));

        /// <summary>Binds the view's own fragment interfaces (what this presenter is for).</summary>
        protected abstract void BindView(IView view);

        /// <summary>Runs on the view's UI thread, after the current work there.</summary>
        protected void OnUi(Action a)
        {
            if (Ui == null)
                a();
            else
                Ui.Post(_ => a(), null);
        }

        /// <summary>
        /// Runs the work the view asked for: Starting first (false cancels), then the work, then
        /// Completed on the UI thread with the failure or null.
        /// </summary>
        protected async void RunAsync(AsyncEventArgs e, Func<Task> work)
        {
            Exception failure = null;
            try
            {
                if (e.Starting != null && !await e.Starting())
                    return;
                await work();
            }
            catch (Exception ex)
            {
                failure = ex is AggregateException ae && ae.InnerExceptions.Count == 1 ? ae.InnerException : ex;
                Logger.Exception(failure);
            }

            OnUi(() => e.Completed?.Invoke(failure));
        }

        private void Bind(IFragment f)
        {
            if (f is ICommonActionsFragment actions)
                actions.Action += OnAction;
            if (f is IEventBusFragment bus && TakesEventBusMessages)
                Services.EventBus.EventPosted += OnEventPosted;
            if (f is IConfigurationFragment cfg)
                LoadConfiguration(cfg);
        }

        private void Unbind()
        {
            foreach (var f in _fragments)
            {
                if (f is ICommonActionsFragment actions)
                    actions.Action -= OnAction;
                f.Detached();
            }

            Services.EventBus.EventPosted -= OnEventPosted;
        }

        /// <summary>A message reaches the fragments on the view's UI thread, whatever thread posted it.</summary>
        private void OnEventPosted(object sender, EventPostedEventArgs e) => OnUi(() =>
        {
            foreach (var f in _fragments.OfType<IEventBusFragment>())
            {
                if (f.HandleEventBusMessage(e.Message))
                    break;
            }
        });

        private void LoadConfiguration(IConfigurationFragment f)
        {
            var blob = Services.Session.GetConfigurationBlob();
            foreach (var name in f.RequiredConfigurationItems ?? Enumerable.Empty<string>())
            {
                var value = blob.GetValue(name);
                if (value != null)
                    f.LoadConfigItem(name, value);
            }
        }

        protected virtual async void OnAction(object sender, FragmentActionEventArgs e)
        {
            Logger.Debug($"Fragment action {e}");
            try
            {
                switch (e.Type)
                {
                    case FragmentActionEventArgs.ActionType.Navigate:
                        var n = (NavigateFragmentActionEventArgs)e;
                        if (n.ViewType != null)
                            await Services.Views.NavigateTo(n.ViewType, this, n.State);
                        else
                            await Services.Views.NavigateTo(n.Role, this, n.State);
                        break;
                    case FragmentActionEventArgs.ActionType.Restore:
                        await Services.Views.Restore(this);
                        break;
                    case FragmentActionEventArgs.ActionType.Quit:
                        Services.App.End();
                        break;
                    case FragmentActionEventArgs.ActionType.MakeCall:
                        try
                        {
                            await Services.Session.MergedCallHub.MakeCall((PreparedNumber)e.Value, Services.Session.DeviceHub.PreferredDialingEndpointOrDefault);
                            e.Completed?.Invoke(null);
                        }
                        catch (Exception ex)
                        {
                            if (e.Completed == null)
                                throw;
                            e.Completed(ex);
                        }
                        break;
                    case FragmentActionEventArgs.ActionType.Email:
                        Common.Platform.Platform.Current.MailTo(e.Value, null, null);
                        break;
                    case FragmentActionEventArgs.ActionType.Website:
                        Common.Platform.Platform.Current.OpenUrlInBrowser(e.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                await Common.Platform.Platform.Current.ShowException(ex, "Error");
            }
        }
    }

    /// <summary>What the presenters of the start path share: the session, views, application and event bus.</summary>
    public class CommonServices
    {
        public CommonServices(UcSession session, IViewService views, IApplication app, IEventBusService eventBus)
        {
            Session = session;
            Views = views;
            App = app;
            EventBus = eventBus;
        }

        public UcSession Session { get; }

        public IViewService Views { get; }

        public IApplication App { get; }

        public IEventBusService EventBus { get; }
    }
}
