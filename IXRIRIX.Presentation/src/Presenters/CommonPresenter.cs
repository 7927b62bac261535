using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.Application;
using IXRIRIX.Common.Core;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Services;
using IXRIRIX.Presentation.ViewModels;
using UC.Domain;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// What every presenter of the start path does with a view and the fragments of its compound
    /// fragments: the fragments' requests (open a view, quit, dial, mail, open a web site), event-bus
    /// messages for the fragments that take them (unless <see cref="TakesEventBusMessages"/> is off),
    /// and the configuration items fragments ask for. The view and its fragments are told they are
    /// attached once the navigation that made the view has given it its state (the view service does
    /// that only after the view handed itself over, and while the page loads the UI thread's queued
    /// work already runs); a view made outside a navigation, after the current work.
    /// </summary>
    public abstract class CommonPresenter : IViewPresenter
    {
        [ThreadStatic] private static int _navigations;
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
                var fragments = _fragments.ToArray();
                if (_navigations > 0)
                {
                    EventHandler attach = null;
                    value.StateChanged += attach = (s, e) =>
                    {
                        value.StateChanged -= attach;
                        fragments.ForEach(f => f.Attached());
                    };
                }
                else
                    OnUi(() => fragments.ForEach(f => f.Attached()));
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

        /// <summary>
        /// The call-centre parts among the fragments, from the agent feature of the session's devices:
        /// the agent's state and the states offered, the call centres (queues) with their outcomes and
        /// outgoing numbers (after the agent's own), and what the agent asks for (a state, an outcome
        /// for a call, an outgoing number, a supervisor's assistance). Null when no device has an agent.
        /// </summary>
        protected IAgentFeature ServeCallCentre(IFragment[] fragments)
        {
            var agent = Services.Session.DeviceHub.Devices.Select(d => d.AgentFeature()).FirstOrDefault(a => a != null);
            if (agent == null)
                return null;
            var states = fragments.OfType<IAgentStateFragment>().ToArray();
            var numbers = fragments.OfType<IOutgoingNumbersFragment>().ToArray();
            void ShowState()
            {
                foreach (var f in states)
                    f.SelectedAgentState = agent.AgentState?.AgentState.ToString();
                foreach (var f in numbers.Where(f => f.OutgoingNumbers != null))
                    f.SelectedOutgoingNumberId = agent.OutgoingNumberId ?? "";
            }

            foreach (var f in states)
            {
                f.AgentStates = agent.SupportedAgentStates.Select(a => new AgentStateViewModel(a.State.ToString(), a)).ToArray();
                f.ChangeAgentState += (s, e) => RunAsync(e, () => agent.ChangeState(new AgentStatePair(e.AgentState.AgentState.State)));
            }
            foreach (var f in numbers)
                f.ChangeNumber += (s, e) => RunAsync(e, () => e.Number.IsDefault ? agent.SetDefaultOutgoingNumber() : agent.SetOutgoingNumber(e.Number.Number));
            foreach (var f in fragments.OfType<IOutcomesFragment>())
                f.SetOutcome += (s, e) => RunAsync(e, () => Services.Session.DeviceHub.TelephonyFeature().SetOutcome(e.Outcome.OutcomeModel.Code, e.Call?.MergedCall.MainCall));
            foreach (var f in fragments.OfType<ICallCenterActionsFragment>())
                f.CallCenterAction += (s, e) => RunAsync(e, agent.RequestAssistance);
            EventHandler changed = (s, e) => OnUi(ShowState);
            agent.AgentStateChanged += changed;
            _view.Gone += (s, e) => agent.AgentStateChanged -= changed;
            ShowState();
            RunAsync(new AsyncEventArgs(), async () =>
            {
                var centres = await agent.FetchCallCenters().ConfigureAwait(false);
                OnUi(() =>
                {
                    foreach (var f in fragments.OfType<ICallCenterListFragment>())
                        f.CallCenters = new ObservableCollectionEx<CallCenterViewModel>(centres.Select(c => new CallCenterViewModel(c, CallCenterLevel.Group)));
                    foreach (var f in fragments.OfType<IOutcomesFragment>())
                        f.Outcomes = centres.SelectMany(c => c.Outcomes).Select(o => new OutcomeViewModel(o, false)).ToArray();
                    foreach (var f in numbers)
                        f.OutgoingNumbers = new ObservableCollectionEx<OutgoingNumberViewModel>(centres.SelectMany(c => c.OutgoingNumbers)
                            .Select(n => new OutgoingNumberViewModel(n, false)).Prepend(new OutgoingNumberViewModel(new OutgoingNumber(null, "", "Own number", null), true)));
                    ShowState();
                });
            });
            return agent;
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
                        Task navigation;
                        _navigations++;
                        try
                        {
                            navigation = n.ViewType != null ? Services.Views.NavigateTo(n.ViewType, this, n.State) : Services.Views.NavigateTo(n.Role, this, n.State);
                        }
                        finally
                        {
                            _navigations--;
                        }
                        await navigation;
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
                        Common.Platform.Platform.Current.OpenUrlInBrowser(e.Value.Contains("://") ? e.Value : "http://" + e.Value);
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
