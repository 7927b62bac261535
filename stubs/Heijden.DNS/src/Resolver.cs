// Replaces Heijden.Dns.Portable's Resolver (package not served) with the members our callers use, over DnsClient.
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using DnsClient;
using Heijden.DNS;

namespace Heijden.Dns.Portable
{
    /// <summary>
    /// Sends DNS queries to the given server, or to the machine's own name servers. Failures are not thrown: they
    /// come back in Response.Error, so callers fall back to the host they were configured with.
    /// </summary>
    public class Resolver
    {
        public const int DefaultPort = 53;

        private readonly string _server;
        private readonly int _port;

        public Resolver()
        {
        }

        public Resolver(string dnsServer) : this(dnsServer, DefaultPort)
        {
        }

        public Resolver(string dnsServer, int port)
        {
            _server = dnsServer;
            _port = port;
        }

        public Task<Response> Query(string name, QType qtype)
        {
            return Query(name, qtype, QClass.IN);
        }

        public async Task<Response> Query(string name, QType qtype, QClass qclass)
        {
            var result = new Response();
            try
            {
                var servers = _server == null
                    // The machine's servers only: no public fallback server is ever asked.
                    ? NameServer.ResolveNameServers(true, false).ToArray()
                    : new[] { new NameServer(await ServerAddress(), _port) };
                if (servers.Length == 0)
                {
                    result.Error = "No DNS server";
                    return result;
                }

                var client = new LookupClient(new LookupClientOptions(servers)
                {
                    Timeout = TimeSpan.FromSeconds(1),
                    Retries = 1,
                    UseCache = true,
                    ThrowDnsErrors = false
                });
                var answer = await client.QueryAsync(name, (QueryType)(int)qtype, (QueryClass)(int)qclass).ConfigureAwait(false);
                if (answer.HasError)
                {
                    result.Error = answer.ErrorMessage;
                    return result;
                }

                result.RecordsSRV = answer.Answers.SrvRecords()
                    .Select(s => new RecordSRV { PRIORITY = s.Priority, WEIGHT = s.Weight, PORT = s.Port, TARGET = s.Target.Value })
                    .ToArray();
                result.RecordsA = answer.Answers.ARecords().Select(a => new RecordA { Address = a.Address }).ToArray();
            }
            catch (Exception e)
            {
                result.Error = e.Message;
            }

            return result;
        }

        private async Task<IPAddress> ServerAddress()
        {
            if (IPAddress.TryParse(_server, out var ip))
            {
                return ip;
            }

            return (await System.Net.Dns.GetHostAddressesAsync(_server).ConfigureAwait(false)).First();
        }
    }
}
