/*
 * Builds the peer list from the connected user's NetSapiens contacts, read under the shared
 * connection's reader lock with errors passed to the caller. Contacts missing a Uid or a user name
 * are skipped. Every other contact becomes a Peer keyed by its Uid, whose contact carries the
 * display name, last name, email, group as department and site as location.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Device.NetSapiens.Client;
using Device.NetSapiens.Client.DTO.Json;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;

namespace Device.NetSapiens
{
    public partial class NetSapiensDevice
    {
        private class NetSapiensPeerFeature : PeerFeature<NetSapiensDevice>
        {
            public NetSapiensPeerFeature(NetSapiensDevice parent) : base(parent)
            {
            }

            public override Task<Peer[]> FetchPeers()
            {
                return Device.Connection
                    .ReaderLockForResult(async o =>
                    {
                        // A null contact array gives an empty peer list.
                        return (await o.RestClient.ReadContacts(o.User, true)).ToEnumerableWithNullCheck()
                            .Select(s =>
                            {
                                //check if uid is empty, not important if empty just skip Peer
                                //if user name id empty, we cannot do anything with this
                                if (s.Uid.IsNullOrEmpty() || s.User.IsNullOrEmpty())
                                {
                                    // Null marks a skipped contact, and the Where below removes
                                    // it.
                                    return null;
                                }
                                // A missing first or last name leaves no stray space, so "" and
                                // "Lee" give "Lee".
                                var displayName = (s.FirstName + " " + s.LastName).Trim();
                                return new Peer(this, s.Uid,
                                    Device.CreateContact(new ContactInfo(s.User, displayName)
                                    {
                                        LastName = s.LastName,
                                        InternalInfo = new ContactInfo.InternalContactInfo
                                        {
                                            Email = s.Email,
                                            Department = s.Group,
                                            Location = s.Site,
                                        }
                                    }), null, s.Email, false);
                            })
                            .Where(w => w != null)
                            .ToArray();
                    }, throwAny: true);
            }
        }
    }
}
