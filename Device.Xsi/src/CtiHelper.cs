/*
 * Resolves a DNS SRV name to target host names or their A-record addresses, and splits an Xsi URL
 * into host, port, TLS flag and actions and events paths. Both methods read branding settings and
 * share no state.
 */
using Heijden.Dns.Portable;
using Heijden.DNS;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;

namespace Device.Xsi
{
    public static class CtiHelper
    {
        public static async Task<string[]> ResolveDns(string lookup, bool resolveIp = false)
        {
            var generalDnsIpString = Branding.Current.GetString("GeneralDnsServerString");
            Resolver r = (generalDnsIpString.IsNullOrEmpty()) ? new Resolver() : new Resolver(generalDnsIpString);
            var srv = await r.Query(lookup, QType.SRV, QClass.IN);
            if (srv.Error.IsNullOrEmpty() && srv.RecordsSRV.Any())
            {
                var res = new List<string>();

                // Targets are ordered by ascending priority, then weight, with the trailing dot of
                // the fully qualified name removed.
                foreach (var s in srv.RecordsSRV.OrderBy(it => it.PRIORITY).ThenBy(it => it.WEIGHT).Select(s => s.TARGET.StripSuffix(".", StringComparison.OrdinalIgnoreCase)))
                {
                    if (resolveIp)
                    {
                        // A target whose A lookup fails or returns nothing is skipped, so the
                        // array can be empty even when SRV records exist.
                        var srvIps = await r.Query(s, QType.A);
                        if (srvIps.Error.IsNullOrEmpty() && srvIps.RecordsA.Any())
                        {
                            res.AddRange(srvIps.RecordsA.Select(a => a.Address.ToString()));
                        }
                    }
                    else
                        res.Add(s.ToString());
                }

                return res.ToArray();
            }

            // Null signals a lookup error or no SRV records.
            return null;
        }

        public static void ParseUrl(string url, out string host, out int port, out bool isSecure, out string actions, out string events)
        {
            var uri = new Uri(url);

            actions = uri.AbsolutePath.StripPrefix("/", StringComparison.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(actions))
            {
                actions = "com.broadsoft.xsi-actions";
            }

            // Every occurrence is replaced, so the default path becomes com.broadsoft.xsi-events.
            events = actions.Replace("actions", "events");

            isSecure = Branding.Current.TryGetStringOrDefault("XsiCtiTlsBoolean", bool.FalseString).To<bool>();

            host = uri.Host;
            // The environment override wins, then the URL's own port when UrlWithPort matches,
            // else 8012 with TLS and 8011 without.
            port = UcEnvironment.Port ?? (CtiXsiProvider.UrlWithPort.IsMatch(url) ? uri.Port : (isSecure ? 8012 : 8011));
        }
    }
}
