/*
 * Turns the NetSapiens call-detail records into the application's call-history items. It reads up
 * to 50 records for the connected user through the shared connection's reader lock and drops
 * records with no id or with a "sip:X" destination. Each remaining record's type sets the
 * direction and the answered flag. Its caller and called numbers are reduced to plain addresses by
 * GetTel before contacts are made from them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Device.NetSapiens.Client.DTO.Json;
using IXRIRIX.Common;
using IXRIRIX.Common.Contacts;
using IXRIRIX.Common.Device;
using IXRIRIX.Common.Device.Features;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Utils;

namespace Device.NetSapiens
{
    public partial class NetSapiensDevice
    {
        private class NetSapiensCallHistoryFeature : CallHistoryFeature<NetSapiensDevice>
        {
            public NetSapiensCallHistoryFeature(NetSapiensDevice device) : base(device)
            {
            }

            public override Task<CallHistoryItem[]> FetchCallHistory()
            {
                return Device.Connection.ReaderLockForResult(async o =>
                {
                    // The query window runs from 45 days back to one day ahead; endTime holds the
                    // earlier bound and is passed first, before startTime.
                    var startTime = DateTime.Now.AddDays(1);
                    var endTime = DateTime.Now.AddDays(-45);
                    var count = 50;

                    // Any exception from the REST call or the mapping reaches the caller, because
                    // the lock is taken with throwAny: true.
                    var cdr2Dtos = await o.RestClient.GetCdr2(o.User, o.Domain, endTime, startTime, count);
                    return cdr2Dtos
                        .Where(w => !w.CdrId.IsNullOrEmpty() && !w.OrigToUri.StartsWith("sip:X", StringComparison.OrdinalIgnoreCase)) //remove "X" call-to-talk entries
                        .Select(s =>
                        {
                            // Type 0 is the only value mapped to Outgoing; every other type counts
                            // as Incoming, and only type 2 is marked unanswered.
                            var direction = s.Type == 0 ? CallDirection.Outgoing : CallDirection.Incoming;
                            var missed = s.Type == 2;

                            string callerAddress = GetTel(s.Number);
                            string calledAddress = GetTel(s.OrigToUri);

                            var caller = Device.CreateContact(new ContactInfo(callerAddress));
                            var called = Device.CreateContact(new ContactInfo(calledAddress));

                            return new CallHistoryItem(s.CdrId)
                            {
                                StartTimeUtc = DateTimeUtils.DateTimeFromUnixTimestampSeconds(s.TimeStart),
                                Duration = TimeSpan.FromSeconds(s.Duration),
                                Direction = direction,
                                CalledContact = called,
                                CallerContact = caller,
                                IsAnswered = !missed
                            };
                        }).ToArray();
                }, throwAny: true);
            }

            /// <summary>
            /// A null number gives an empty address, so the contact is still created. Otherwise a
            /// leading "sip:" is removed, ignoring case. If SplitEmailString succeeds, its first
            /// out value is returned; if not, the stripped string is returned whole.
            /// </summary>
            private string GetTel(string number)
            {
                if (number == null)
                {
                    return "";
                }

                var plain = number.StripPrefix("sip:", StringComparison.OrdinalIgnoreCase);
                return plain.SplitEmailString(out string pcase, out string domain) ? pcase : plain;
            }
        }
    }
}
