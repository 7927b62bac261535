/*
 * Carries the id of a terminated channel and the reason it ended, both fixed at construction for
 * event handlers.
 */
using System;

namespace Device.Xsi.Client.EventArgs
{
    public class ChannelTerminatedEventArgs : System.EventArgs
    {
        public string ChannelId { get; }

        public ChannelTerminatedReason Reason { get; }

        public ChannelTerminatedEventArgs(string channelId, ChannelTerminatedReason channelTerminatedReason)
        {
            ChannelId = channelId;
            Reason = channelTerminatedReason;
        }
    }
}
