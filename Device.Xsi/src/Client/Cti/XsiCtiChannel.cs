/*
 * Ties one channel set id and its Channel to the owning XsiCtiClient, so subscription calls need
 * only a user, an event package and a token. Each method builds a request through CtiRequests from
 * the client's Events root and this ChannelSetId, then hands it to the client. Delete uses
 * ExecuteAsync and returns no result, while add and update use ExecuteForResultAsync and yield the
 * returned Subscription.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Device.Xsi.Client.Cti
{
    public class XsiCtiChannel
    {
        internal XsiCtiChannel(XsiCtiClient parent, string channelSetId, Channel channel)
        {
            XsiCtiClient = parent;
            Channel = channel;
            ChannelSetId = channelSetId;
        }

        public Channel Channel { get; }
        public XsiCtiClient XsiCtiClient { get; }
        public string ChannelSetId { get; }

        /// <summary>
        /// usePrimaryAppId picks the client's PrimaryApplicationId when true, which is the default,
        /// and SecondaryApplicationId otherwise; the chosen id is written into the subscription
        /// body.
        /// </summary>
        public Task DeleteSubscription(string userId, EventPackage eventPackage, string subscriptionId, CancellationToken ct, bool usePrimaryAppId = true)
            => XsiCtiClient.ExecuteAsync(CtiRequests.DeleteSubscriptionRequest(XsiCtiClient.Events, eventPackage, userId, subscriptionId, ChannelSetId, usePrimaryAppId ? XsiCtiClient.PrimaryApplicationId : XsiCtiClient.SecondaryApplicationId), ct);

        public Task<Subscription> UpdateSubscription(string userId, EventPackage eventPackage, string subscriptionId, CancellationToken ct, int expires = 660, bool usePrimaryAppId = true)
            => XsiCtiClient.ExecuteForResultAsync<Subscription>(CtiRequests.UpdateSubscriptionRequest(XsiCtiClient.Events, eventPackage, userId, subscriptionId, ChannelSetId, usePrimaryAppId ? XsiCtiClient.PrimaryApplicationId : XsiCtiClient.SecondaryApplicationId, expires), ct);

        public Task<Subscription> AddSubscription(string userId, EventPackage eventPackage, CancellationToken ct, int expires = 660, bool usePrimaryAppId = true)
            => XsiCtiClient.ExecuteForResultAsync<Subscription>(CtiRequests.AddUserSubscriptionRequest(XsiCtiClient.Events, userId, eventPackage, ChannelSetId, usePrimaryAppId ? XsiCtiClient.PrimaryApplicationId : XsiCtiClient.SecondaryApplicationId, expires), ct);
    }
}
