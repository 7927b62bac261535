/*
 * Maps a supplementary extension entry to a contact created through the device, and then to a peer
 * whose address is the extension's account id joined to a SIP proxy.
 */
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Extensions;
using Device.VeldeDor.Client.SupplementaryDTO;

namespace Device.VeldeDor.Extensions
{
    /// <summary>
    /// Turns supplementary-service extension entries into contacts and peers for a VeldeDorDevice.
    /// </summary>
    public static class ExtensionListExtendedItemDtoExtensions
    {
        public static Contact CreateContact(this ExtensionListExtendedItemDto s, VeldeDorDevice device, string proxy, out string id)
        {
            // The out id is the peer address. AccountId "1001" with proxy "pbx" gives "1001@pbx".
            id = s.Extension.AccountId + "@" + proxy;
            // The display name joins Name and LastName with a space. string.Join treats a null
            // part as empty, so a missing last name leaves a trailing space.
            var c = device.CreateContact(new ContactInfo(s.Extension.Id, string.Join(" ", s.Extension.Name, s.Extension.LastName))
            {
                LastName = s.Extension.LastName,
                InternalInfo = new ContactInfo.InternalContactInfo
                {
                    Email = s.AccountEmail,
                    GroupId = s.Extension?.PrimaryGroupName
                }
            });

            return c;
        }
        public static Peer ToPeer(this ExtensionListExtendedItemDto s, VeldeDorDevice device, string proxy)
        {
            var c = s.CreateContact(device, proxy, out string id);
            // Reuses the address built by CreateContact as the peer id and passes the account
            // email as the last argument.
            return new Peer(device.PeerFeature(), id, c, null, s.AccountEmail);            
        }
    }
}
