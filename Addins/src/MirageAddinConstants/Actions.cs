namespace Addins.MirageAddinConstants {

    /// <summary>
    /// Repository for miscellaneous constants.
    /// </summary>
    internal static class Actions
    {
        /// <summary>
        /// An outbound call is ringing
        /// </summary>
        internal const string Ringing = "ring";
        /// <summary>
        /// A call has been answered
        /// </summary>
        internal const string Answered = "answered";
        /// <summary>
        /// A call has been disconnected. The call identifier becomes invalid.
        /// </summary>
        internal const string Disconnected = "hungup";
        /// <summary>
        /// The current call should be put on hold
        /// </summary>
        internal const string Held = "onhold";
        /// <summary>
        /// A request to take the call off hold
        /// </summary>
        internal const string Unheld = "resume";
    }
}
