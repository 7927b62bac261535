using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXRIRIX.Common;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Fragments;
using IXRIRIX.Presentation.Services.EventBusMessages;
using IXRIRIX.Presentation.ViewModels;
using UC.Domain.EventArgs;
using UC.Domain.Managers;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.Presenters
{
    /// <summary>
    /// The call toolbar: the session's calls, kept current as they change, the other party of each
    /// with the CRM records the add-ins found for it; the call actions the toolbar asks for (answer,
    /// hang up, hold, transfers, conference, digits) go through the merged call hub manager, making
    /// a call through CommonPresenter; the actions of a found record go to its add-in, or open it.
    /// The toolbar is given the call-control capability, and for an agent the call-centre parts
    /// (agent state, queues, outgoing numbers, outcomes).
    /// </summary>
    public class CallToolbarPresenter : CommonPresenter
    {
        private static readonly ISet<AppCap> Caps = new HashSet<AppCap> { AppCap.AgileCallControlUi };
        private static readonly AppCap[] CallCentreCaps = { AppCap.ShowCallCentresFragment, AppCap.SetAgentState, AppCap.SetOutgoingSet, AppCap.SetOutcome };

        private readonly IMergedCallHubManager _calls;
        private readonly ICrmAddinManager _crm;
        private ICallListFragment _list;

        public CallToolbarPresenter(CommonServices services, IMergedCallHubManager calls, ICrmAddinManager crm) : base(services)
        {
            _calls = calls;
            _crm = crm;
        }

        protected override void BindView(IView view)
        {
            var fragments = new IFragment[] { view }.Concat(view.Fragments ?? Enumerable.Empty<IFragment>()).ToArray();
            _list = fragments.OfType<ICallListFragment>().FirstOrDefault();
            if (_list != null)
            {
                _list.Calls = new ObservableCollectionEx<MergedCallViewModel>();
                ShowCalls();
                Services.Session.MergedCallHub.MergedCallsChanged += OnMergedCallsChanged;
                _crm.CallInfoFetched += OnCallInfoFetched;
                view.Gone += (s, e) =>
                {
                    Services.Session.MergedCallHub.MergedCallsChanged -= OnMergedCallsChanged;
                    _crm.CallInfoFetched -= OnCallInfoFetched;
                };
            }

            foreach (var actions in fragments.OfType<ICallActionsFragment>())
                actions.CallAction += OnCallAction;
            foreach (var crm in Fragments.OfType<ICrmAddinActionFragment>())
                crm.PerformCrmAction += OnCrmAction;
            var caps = ServeCallCentre(fragments) == null ? Caps : new HashSet<AppCap>(Caps.Concat(CallCentreCaps));
            var capsFragments = fragments.OfType<IAppCapsFragment>().ToArray();
            OnUi(() => capsFragments.ForEach(f => f.ApplyCaps(caps)));
        }

        private void OnMergedCallsChanged(object sender, System.EventArgs e) => OnUi(ShowCalls);

        private void OnCallInfoFetched(object sender, FetchCrmInfoEventArgs e) => OnUi(ShowCalls);

        /// <summary>
        /// Brings the list in line with the hub: an ended call is removed, a new one added, one still
        /// there keeps its view model (the toolbar keeps it selected) with the call's new state.
        /// </summary>
        private void ShowCalls()
        {
            var merged = Services.Session.MergedCallHub.MergedCalls;
            foreach (var gone in _list.Calls.Where(vm => merged.All(m => m.Id != vm.MergedCall.Id)).ToArray())
                _list.Calls.Remove(gone);

            foreach (var call in merged)
            {
                var vm = _list.Calls.FirstOrDefault(c => c.MergedCall.Id == call.Id);
                if (vm == null)
                    _list.Calls.Add(vm = new MergedCallViewModel(call));
                else
                    vm.MergedCall = call;
                var contact = call.Direction == CallDirection.Outgoing ? vm.Called : vm.Caller;
                var info = _crm.GetCallInfo(call.Id);
                if (info != null && contact.CrmInfo == null)
                {
                    contact.CrmInfo = new CrmContactInfoViewModel(info);
                    foreach (var action in info.Records.SelectMany(r => r.Actions))
                        contact.Actions.Add(new CrmAddinActionViewModel(action, null));
                }
            }
        }

        /// <summary>
        /// An action of the found record: showing it goes through the event bus (to the contact
        /// window), the add-in's own actions to the add-in.
        /// </summary>
        private void OnCrmAction(object sender, CrmAddinActionViewModelEventArgs e) => RunAsync(new AsyncEventArgs(), () =>
        {
            var action = e.Action.Model;
            if (action.SpecialKind != AddinActionKind.Search)
                return _crm.DoAction(action);
            Services.EventBus.Post(new CrmActionEventBusMessage(action));
            return Task.CompletedTask;
        });

        private void OnCallAction(object sender, CallActionEventArgs e) => RunAsync(e, () => Do(e.Action, e.Call.MergedCall, e.Tel));

        private Task Do(CallAction action, MergedCallModel call, string tel) => action switch
        {
            CallAction.Answer => _calls.Answer(call),
            CallAction.Hangup => _calls.Hangup(call),
            CallAction.Hold => _calls.Hold(call),
            CallAction.Unhold => _calls.Unhold(call),
            CallAction.Deflect => _calls.Deflect(call, tel),
            CallAction.TransferBlind => _calls.TransferBlind(call, tel),
            CallAction.TransferConsult => _calls.TransferConsult(call, tel),
            CallAction.TransferComplete => _calls.TransferComplete(call),
            CallAction.TransferCancel => _calls.TransferCancel(call),
            CallAction.Conference or CallAction.ConfSetup => _calls.Conference(call),
            CallAction.SendDigits => _calls.SendDigits(call, tel),
            _ => throw new NotSupportedException("Call action " + action),
        };
    }
}
