// Replaces the Heijden.DNS answer types of the Heijden.Dns.Portable package (not served): only the members our callers read.
using System.Net;

namespace Heijden.DNS
{
    /// <summary>Record types, numbered as on the wire.</summary>
    public enum QType : ushort
    {
        A = 1,
        SRV = 33
    }

    public enum QClass : ushort
    {
        IN = 1
    }

    public class Response
    {
        /// <summary>Empty when the query was answered; otherwise why it was not.</summary>
        public string Error { get; set; } = string.Empty;

        public RecordSRV[] RecordsSRV { get; set; } = new RecordSRV[0];

        public RecordA[] RecordsA { get; set; } = new RecordA[0];
    }

    public class RecordSRV
    {
        public ushort PRIORITY { get; set; }
        public ushort WEIGHT { get; set; }
        public ushort PORT { get; set; }
        public string TARGET { get; set; }
    }

    public class RecordA
    {
        public IPAddress Address { get; set; }
    }
}
