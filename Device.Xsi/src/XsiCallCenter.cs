using System.Linq;
using Device.Xsi.Client;
using IXRIRIX.Common.Device.Features;

namespace Device.Xsi
{
    /// <summary>
    /// A call centre the agent belongs to, with its disposition codes as outcomes and its DNIS numbers as the
    /// numbers outgoing calls can show.
    /// </summary>
    public class XsiCallCenter : IXRIRIX.Common.Device.CallCenter
    {
        public XsiCallCenter(IAgentFeature feature, string id, string name, CallCenterDetails callCenterDetails,
            UserDetailInfo[] supervisors, ACDCallDispostionCodes dispositionCodes, ACDDNIS dnis)
            : base(feature, id)
        {
            Name = name;
            // callCenterDetails must not be null, because it is read here without the null checks
            // the two code lists get.
            PhoneNumber = callCenterDetails.phoneNumber;
            CallCenterDetailsDto = callCenterDetails;
            Supervisors = supervisors;
            // Only active disposition codes become outcomes. A null document or null array gives
            // an empty array, never null.
            Outcomes = dispositionCodes?.dispositionCode.ToEnumerable()
                .Where(w => w.active)
                .Select(s => (IXRIRIX.Common.Device.Outcome)new XsiOutcome(this, s))
                .ToArray() ?? new IXRIRIX.Common.Device.Outcome[0];
            // DNIS entries whose name TryParse rejects are dropped rather than failing the
            // constructor.
            OutgoingNumbers = dnis?.dnis.ToEnumerable()
                .Select(s => XsiOutgoingNumber.TryParse(this, s.name, s, out var number) ? number : null)
                .Where(w => w != null)
                .Cast<IXRIRIX.Common.Device.OutgoingNumber>()
                .ToArray() ?? new IXRIRIX.Common.Device.OutgoingNumber[0];
        }

        public CallCenterDetails CallCenterDetailsDto { get; }

        public UserDetailInfo[] Supervisors { get; }
    }

    internal static class XsiArrayExtensions
    {
        /// <summary>
        /// Lets a null array from a deserialised document be enumerated as empty.
        /// </summary>
        public static T[] ToEnumerable<T>(this T[] array) => array ?? new T[0];
    }
}
