using System;
using System.Web;
using Device.Xsi.Client;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;

namespace Device.Xsi
{
    public static class XsiPeerExtensions
    {
        /// <summary>
        /// A directory entry as a peer: a colleague reached at their extension (their number when they have none).
        /// The branding's IM address field (an ImAddressField name, e-mail by default) picks which entry field is the
        /// peer's address for messaging.
        /// </summary>
        public static Peer ToPeer(this UserAdditionalEnterpriseGroupDetails user, DeviceBase device, bool isStatic, string imAddressField)
        {
            var firstName = HttpUtility.HtmlDecode(user.firstName);
            var lastName = HttpUtility.HtmlDecode(user.lastName);
            var contact = device.CreateContact(new ContactInfo(string.IsNullOrEmpty(user.extension) ? user.number : user.extension, null, user.userId)
            {
                FirstName = firstName,
                LastName = lastName,
                InternalInfo = new ContactInfo.InternalContactInfo
                {
                    Email = user.emailAddress,
                    Department = user.department,
                    Ddi = user.number,
                    GroupId = user.groupId,
                    Type = InternalContactType.User
                }
            });

            Enum.TryParse(imAddressField, true, out ImAddressField imField);
            string imAddress;
            switch (imField)
            {
                case ImAddressField.YahooId:
                    imAddress = user.yahooId;
                    break;
                case ImAddressField.ImpId:
                    imAddress = user.impId;
                    break;
                case ImAddressField.UserId:
                    imAddress = user.userId;
                    break;
                default:
                    imAddress = user.emailAddress;
                    break;
            }

            return new Peer(device.PeerFeature(), user.userId, contact, null, imAddress, isStatic);
        }
    }
}
