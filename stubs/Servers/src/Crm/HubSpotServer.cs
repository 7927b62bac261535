// Stand-in for the HubSpot API the legacy Hubspot add-in (031) calls, authenticated by the query
// parameter hapikey: GET integrations/v1/me -> {portalId}; GET contacts/v1/lists/all/contacts/all
// (count, vidOffset, property…) -> {contacts:[{vid, properties:{name:{value}}}], has-more, vid-offset};
// GET companies/v2/companies (limit, offset) -> {companies:[{companyId, properties}], has-more, offset};
// GET contacts/v1/contact/vid/{vid}/profile and companies/v2/companies/{id} -> one record.
// An unknown key or record gives {status:"error", message} with 401/404. Contacts, companies and
// keys are kept here; contacts carry only the properties asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace StubServers.Crm
{
    public class HubSpotServer : HttpStubServer
    {
        private readonly object _sync = new object();

        public override string Name => "HubSpot";

        /// <summary>API key to portal id.</summary>
        public Dictionary<string, long> ApiKeys { get; } = new Dictionary<string, long> { ["demo-key"] = 4711 };

        /// <summary>Contacts by vid: property name to value.</summary>
        public SortedDictionary<long, Dictionary<string, string>> Contacts { get; } = new SortedDictionary<long, Dictionary<string, string>>();

        /// <summary>Companies by id: property name to value.</summary>
        public SortedDictionary<long, Dictionary<string, string>> Companies { get; } = new SortedDictionary<long, Dictionary<string, string>>();

        public HubSpotServer()
        {
            Contacts[101] = new Dictionary<string, string> { ["firstname"] = "Ada", ["lastname"] = "Lovelace", ["company"] = "Analytical Engines", ["phone"] = "+44 20 7946 0101", ["email"] = "ada@example.com", ["city"] = "London" };
            Contacts[102] = new Dictionary<string, string> { ["firstname"] = "Alan", ["lastname"] = "Turing", ["mobilephone"] = "07700 900102", ["city"] = "Wilmslow" };
            Companies[5001] = new Dictionary<string, string> { ["name"] = "Analytical Engines", ["phone"] = "020 7946 0500", ["website"] = "example.com", ["city"] = "London", ["country"] = "United Kingdom" };
        }

        protected override void Handle(HttpListenerContext ctx)
        {
            int status;
            JObject answer;
            lock (_sync)
                (status, answer) = Answer(ctx.Request);
            var bytes = Encoding.UTF8.GetBytes(answer.ToString());
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static JObject Error(string message) => new JObject { ["status"] = "error", ["message"] = message };

        private (int, JObject) Answer(HttpListenerRequest request)
        {
            var q = request.QueryString;
            if (q["hapikey"] == null || !ApiKeys.TryGetValue(q["hapikey"], out var portal))
                return (401, Error("The API key provided is invalid."));
            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            // When no property parameter is given, this stub returns every property of each listed
            // contact. HubSpot's all-contacts list returns only a few default properties in that
            // case.
            var wanted = q.GetValues("property");
            switch (string.Join("/", path.Take(path[0] == "companies" ? 3 : 4)))
            {
                case "integrations/v1/me":
                    return (200, new JObject { ["portalId"] = portal });
                case "contacts/v1/lists/all":
                {
                    var count = int.TryParse(q["count"], out var c) ? Math.Min(c, 100) : 20;
                    var after = long.TryParse(q["vidOffset"], out var o) ? o : 0;
                    var page = Contacts.Where(p => p.Key > after).Take(count + 1).ToList();
                    var more = page.Count > count;
                    page = page.Take(count).ToList();
                    return (200, new JObject
                    {
                        ["contacts"] = new JArray(page.Select(p => Contact(p.Key, p.Value, wanted))),
                        ["has-more"] = more,
                        ["vid-offset"] = page.Count > 0 ? page.Last().Key : after,
                    });
                }
                case "contacts/v1/contact/vid":
                    return path.Length > 4 && long.TryParse(path[4], out var vid) && Contacts.TryGetValue(vid, out var contact)
                        ? (200, Contact(vid, contact, null))
                        : (404, Error("contact does not exist"));
                case "companies/v2/companies":
                {
                    if (path.Length > 3)
                        return long.TryParse(path[3], out var id) && Companies.TryGetValue(id, out var company)
                            ? (200, Company(id, company))
                            : (404, Error("company does not exist"));
                    var limit = int.TryParse(q["limit"], out var c) ? Math.Min(c, 250) : 100;
                    var after = long.TryParse(q["offset"], out var o) ? o : 0;
                    var page = Companies.Where(p => p.Key > after).Take(limit + 1).ToList();
                    var more = page.Count > limit;
                    page = page.Take(limit).ToList();
                    return (200, new JObject
                    {
                        ["companies"] = new JArray(page.Select(p => Company(p.Key, p.Value))),
                        ["has-more"] = more,
                        ["offset"] = page.Count > 0 ? page.Last().Key : after,
                    });
                }
            }
            return (404, Error("Not found: " + request.Url.AbsolutePath));
        }

        private static JObject Properties(Dictionary<string, string> values, string[] wanted)
            => new JObject(values.Where(v => wanted == null || wanted.Contains(v.Key)).Select(v => new JProperty(v.Key, new JObject { ["value"] = v.Value })));

        private static JObject Contact(long vid, Dictionary<string, string> values, string[] wanted)
            => new JObject { ["vid"] = vid, ["properties"] = Properties(values, wanted) };

        private static JObject Company(long id, Dictionary<string, string> values)
            => new JObject { ["companyId"] = id, ["properties"] = Properties(values, null) };
    }
}
