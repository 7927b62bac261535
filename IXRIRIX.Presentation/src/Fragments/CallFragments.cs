using System;
using System.Collections.Generic;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.EventArgs;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;

namespace IXRIRIX.Presentation.Fragments
{
    public interface ICallListFragment : IFragment
    {
        ObservableCollectionEx<MergedCallViewModel> Calls { get; set; }
    }

    public interface ICallCenterListFragment : IFragment
    {
        ObservableCollectionEx<CallCenterViewModel> CallCenters { get; set; }
    }

    /// <summary>
    /// Call control on the call shown.
    /// </summary>
    public interface ICallActionsFragment : IFragment
    {
        MergedCallViewModel Call { get; set; }

        event EventHandler<CallActionEventArgs> CallAction;
    }

    public interface ICallCenterActionsFragment : IFragment
    {
        event EventHandler<CallCenterActionViewModelAsyncEventArgs> CallCenterAction;
    }

    public interface IAgentStateFragment : IFragment
    {
        AgentStateViewModel[] AgentStates { get; set; }

        /// <summary>
        /// The id of the agent's current state.
        /// </summary>
        string SelectedAgentState { get; set; }

        event EventHandler<ChangeAgentStateViewModelAsyncEventArgs> ChangeAgentState;
    }

    public interface IOutgoingNumbersFragment : IFragment
    {
        ObservableCollectionEx<OutgoingNumberViewModel> OutgoingNumbers { get; set; }

        string SelectedOutgoingNumberId { get; set; }

        event EventHandler<OutgoingNumberViewModelAsyncEventArgs> ChangeNumber;
    }

    public interface IOutcomesFragment : IFragment
    {
        OutcomeViewModel[] Outcomes { get; set; }

        event EventHandler<SetOutcomeViewModelAsyncEventArgs> SetOutcome;
    }

    /// <summary>
    /// Help search: the text typed is searched on the web and the page shown.
    /// </summary>
    public interface IWebSearchFragment : IFragment
    {
        string SearchText { get; set; }

        event EventHandler SearchTextChanged;

        void OpenUrl(string url);
    }

    /// <summary>
    /// The first-time wizard: its pages are configuration fragments, saved together.
    /// </summary>
    public interface IConfigWizardFragment : ICommonActionsFragment
    {
        IFragment[] ConfigFragments { get; }

        event EventHandler<AsyncEventArgs> Save;
    }

    public interface ICrmAddinActionFragment : IFragment
    {
        event EventHandler<CrmAddinActionViewModelEventArgs> PerformCrmAction;

        /// <summary>
        /// Asks for the CRM lookup of the contact to be done again.
        /// </summary>
        event EventHandler RefreshCrmInfo;

        IAddinActionImageProfileProvider AddinActionImageProfileProvider { get; }
    }

    /// <summary>
    /// Shows a contact with its CRM data.
    /// </summary>
    public interface IContactFragment : IFragment
    {
        ContactViewModel Contact { get; set; }

        event EventHandler<ChangeContactEventArgs> ChangeContact;

        event EventHandler SaveRecordTypes;

        CrmRelatedDataRecordTypeViewModel[] RelatedRecordTypes { get; set; }

        bool WithRelatedData { get; }

        void TrackRelatedDataProgress(int state);

        /// <summary>
        /// The contact follows the connected call.
        /// </summary>
        bool TrackConnectedCall { get; set; }

        IHookStateThumbnailImageProfileProvider HookStateThumbnailImageProfileProvider { get; }
    }
}
