using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.ViewModels
{
    /// <summary>
    /// An agent state offered in the toolbar's menu: states with the same description form one
    /// submenu, told apart by <see cref="SubDescription"/> (e.g. the break reason).
    /// </summary>
    public class AgentStateViewModel
    {
        public AgentStateViewModel(string id, AgentStateInfo agentState, string subDescription = null, RawImage icon = null)
        {
            Id = id;
            AgentState = agentState;
            SubDescription = subDescription ?? agentState.Name;
            Icon = icon;
        }

        public string Id { get; }

        public AgentStateInfo AgentState { get; }

        public string TranslatedDescription => (TranslatedString)AgentState.Name;

        public string SubDescription { get; }

        public RawImage Icon { get; }
    }

    /// <summary>
    /// A number the agent's outgoing calls can show.
    /// </summary>
    public class OutgoingNumberViewModel
    {
        public OutgoingNumberViewModel(OutgoingNumber number, bool isDefault)
        {
            Number = number;
            IsDefault = isDefault;
        }

        public OutgoingNumber Number { get; }

        public string Id => Number.Id;

        public string TranslatedDisplayName => (TranslatedString)Number.Name;

        public bool IsDefault { get; }
    }

    /// <summary>
    /// A disposition code that can be set on a call-centre call.
    /// </summary>
    public class OutcomeViewModel
    {
        public OutcomeViewModel(Outcome outcomeModel, bool isDefault)
        {
            OutcomeModel = outcomeModel;
            IsDefault = isDefault;
        }

        public Outcome OutcomeModel { get; }

        public string Description => OutcomeModel.Description;

        public bool IsDefault { get; }
    }

    /// <summary>
    /// A call centre (queue) of the agent.
    /// </summary>
    public class CallCenterViewModel : ViewModel
    {
        private bool _hasJoined;
        private bool _hasSupervisors;

        public CallCenterViewModel(CallCenter callCenter, CallCenterLevel level)
        {
            CallCenter = callCenter;
            Level = level;
        }

        public CallCenter CallCenter { get; }

        public string Id => CallCenter.Id;

        public CallCenterLevel Level { get; }

        public bool HasJoined { get => _hasJoined; set => SetField(ref _hasJoined, value); }

        public bool HasSupervisors { get => _hasSupervisors; set => SetField(ref _hasSupervisors, value); }
    }
}
