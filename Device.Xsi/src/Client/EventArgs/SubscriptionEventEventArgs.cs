/*
 * Wraps one SubscriptionEvent so it can be raised through a standard EventHandler.
 */
namespace Device.Xsi.Client.EventArgs
{
    public class SubscriptionEventEventArgs : System.EventArgs
    {
        public SubscriptionEventEventArgs(SubscriptionEvent e)
        {
            Event = e;
        }

        public SubscriptionEvent Event { get; }
    }
}
