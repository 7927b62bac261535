namespace IXRIRIX.Common
{
    /// <summary>
    /// What the application may offer the user, as decided by the phone system, the licence and
    /// the branding; fragments enable their controls from the set.
    /// </summary>
    public enum AppCap
    {
        AgileCallControlUi,
        AlwaysOnCallToolbar,
        ActivityControl,
        Pickup,
        ShowCallCentresFragment,
        SetAgentState,
        SetOutgoingSet,
        SetOutcome,
    }

    /// <summary>
    /// Where the application shows itself: the notification-area icon, or none (windows only).
    /// </summary>
    public enum AppBarMode
    {
        None,
        NotificationTray,
    }

    public enum PresenceGroupBy
    {
        None,
        Group,
    }

    public enum PresenceSortBy
    {
        Name,
    }
}

namespace IXRIRIX.Common.Presentation.ViewModelWithLifecycle
{
    // Imported as a namespace by the configuration view; the lifecycle base class itself is
    // IXRIRIX.Presentation.ViewModels.ViewModelWithLifecycle.
    internal static class NamespaceMarker
    {
    }
}

namespace IXRIRIX.Common
{
    /// <summary>
    /// What the call toolbar's first button does with the number typed in.
    /// </summary>
    public enum DefaultAction
    {
        Unassigned,
        OpenDialPad,
        SendDigits,
        Transfer,
        ConfTransfer,
        Deflect,
        Pickup,
    }

    /// <summary>
    /// Call-centre requests of an agent.
    /// </summary>
    public enum CallCenterAction
    {
        /// <summary>Ask a supervisor for assistance.</summary>
        Supervisor,
    }

    /// <summary>
    /// Whether a call centre (ACD) is the agent's group's or the whole enterprise's.
    /// </summary>
    public enum CallCenterLevel
    {
        Group,
        Enterprise,
    }
}
