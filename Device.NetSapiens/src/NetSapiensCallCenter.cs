/*
 * Builds a call center from an XML or JSON queue record, passing the queue name to the base
 * constructor and using the description as the name.
 */
using IXRIRIX.Common;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;

namespace Device.NetSapiens
{
    public class NetSapiensCallCenter : CallCenter
    {
        public NetSapiensCallCenter(IAgentFeature parent, Client.DTO.Xml.xmlCallqueue cq) : base(parent, cq.queue_name)
        {
            Name = cq.description;
        }
        public NetSapiensCallCenter(IAgentFeature parent, Client.DTO.Json.CallQueueDto cq) : base(parent, cq.QueueName)
        {
            // Only the JSON form also sets the phone number to the queue name.
            PhoneNumber = cq.QueueName;
            Name = cq.Description;
        }
    }
}
