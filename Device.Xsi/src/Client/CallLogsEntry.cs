namespace Device.Xsi.Client
{
    using Device.Xsi;
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using IXRIRIX.Common;
    using IXRIRIX.Common.Contacts;
    using IXRIRIX.Common.Device;

    [GeneratedCode("xsd", "4.6.1055.0"), DebuggerStepThrough, XmlType(Namespace="http://schema.broadsoft.com/xsi")]
    public class CallLogsEntry
    {
        private const string Unavailable = "Unavailable";
        private const string Private = "Private";

        public int countryCode { get; set; }

        [XmlIgnore]
        public bool countryCodeSpecified { get; set; }

        [XmlElement(DataType="token")]
        public string phoneNumber { get; set; }

        [XmlElement(DataType="token")]
        public string name { get; set; }

        public DateTime time { get; set; }

        [XmlElement(DataType="token")]
        public string callLogId { get; set; }

        public CallHistoryItem ToCallHistoryItem(CallLogsCollectionType ct, Contact ownContact, 
            Func<string, string, Contact> contactFactory)
        {
            var _dir = ct == CallLogsCollectionType.Missed ? CallDirection.Missed : ct == CallLogsCollectionType.Placed ? CallDirection.Outgoing : CallDirection.Incoming;
            var _ownDir = _dir == CallDirection.Outgoing;
            var _name = System.Web.HttpUtility.HtmlDecode(name.Trim().Equals(Unavailable, 
                StringComparison.OrdinalIgnoreCase) ? null : name);
            phoneNumber = phoneNumber.Equals(Private, StringComparison.OrdinalIgnoreCase) ? null : phoneNumber;
            var _contact = contactFactory(phoneNumber, _name);
            var _chi = new CallHistoryItem(callLogId)
            {
                Direction = _dir,
                StartTimeUtc = time.ToUniversalTime(),
                IsAnswered = !(ct == CallLogsCollectionType.Missed),
                CallerContact = _ownDir ? ownContact : _contact,
                CalledContact = _ownDir ? _contact : ownContact
            };
            return _chi;
        }
    }
}
