namespace Device.Xsi.Client
{
    public partial class Call
    {
        /// <summary>
        /// The user's side of an incoming call is the terminator; originated and click-to-dial calls are outgoing.
        /// </summary>
        public bool IsIncoming => personality == Personality.Terminator;
    }
}
