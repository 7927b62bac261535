// Stand-in for the Greyridge customer search the legacy Greyridge add-in (031, GreyridgeClient) calls:
// GET /?company_name=&contact_name=&telephone=&address=&type=&postcode= with HTTP Basic credentials ->
// <response><search_results><customers><customer>(url, type, company_name, contact_name,
// primary_email, secondary_email, address_1..3, town, region, postcode, telephone, mobile)</customer>…
// Terms are ANDed; "%" in a name, address or postcode term is a wildcard, other terms match whole
// values (case ignored); telephone matches when a record's telephone or mobile ends with its digits;
// type (Customer, Lead) must match. Wrong credentials give 401. The records are kept here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace StubServers.Crm
{
    public class GreyridgeServer : HttpStubServer
    {
        public override string Name => "Greyridge";

        public string Username { get; set; } = "agent";

        public string Password { get; set; } = "secret";

        /// <summary>The records: field name to value (type is Customer or Lead).</summary>
        public List<Dictionary<string, string>> Records { get; } = new List<Dictionary<string, string>>
        {
            new Dictionary<string, string> { ["id"] = "1", ["type"] = "Customer", ["company_name"] = "Smithson Joinery", ["contact_name"] = "Jane Smithson", ["primary_email"] = "jane@smithson.example", ["address_1"] = "1 Mill Lane", ["town"] = "Leeds", ["region"] = "West Yorkshire", ["postcode"] = "LS1 4AB", ["telephone"] = "01632 960000", ["mobile"] = "07700 900001" },
            new Dictionary<string, string> { ["id"] = "2", ["type"] = "Customer", ["company_name"] = "Smith & Sons", ["contact_name"] = "", ["address_1"] = "9 High Street", ["town"] = "York", ["postcode"] = "YO1 7HH", ["telephone"] = "01632 960111" },
            new Dictionary<string, string> { ["id"] = "3", ["type"] = "Lead", ["company_name"] = "Northern Tiles", ["contact_name"] = "Ravi Patel", ["town"] = "Leeds", ["postcode"] = "LS2 9JT", ["telephone"] = "0113 496 0000" },
        };

        protected override void Handle(HttpListenerContext ctx)
        {
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + Password));
            if (ctx.Request.Headers["Authorization"] != expected)
            {
                ctx.Response.StatusCode = 401;
                ctx.Response.Close();
                return;
            }
            var q = ctx.Request.QueryString;
            List<Dictionary<string, string>> found;
            lock (Records)
                found = Records.Where(r =>
                    Like(q["company_name"], r, "company_name") && Like(q["contact_name"], r, "contact_name")
                    && Like(q["postcode"], r, "postcode") && Like(q["address"], r, "address_1", "address_2", "address_3", "town")
                    && (string.IsNullOrEmpty(q["type"]) || string.Equals(q["type"], Get(r, "type"), StringComparison.OrdinalIgnoreCase))
                    && Phone(q["telephone"], r)).ToList();
            var fields = new[] { "type", "company_name", "contact_name", "primary_email", "secondary_email", "address_1", "address_2", "address_3", "town", "region", "postcode", "telephone", "mobile" };
            var doc = new XDocument(new XElement("response", new XElement("search_results", new XElement("customers",
                found.Select(r => new XElement("customer", new XElement("url", $"http://127.0.0.1:{Port}/customer/{Get(r, "id")}"),
                    fields.Select(f => new XElement(f, Get(r, f)))))))));
            var bytes = Encoding.UTF8.GetBytes(doc.ToString());
            ctx.Response.ContentType = "text/xml";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static string Get(Dictionary<string, string> r, string key) => r.TryGetValue(key, out var v) ? v : "";

        private static bool Like(string term, Dictionary<string, string> r, params string[] keys)
        {
            if (string.IsNullOrEmpty(term))
                return true;
            var pattern = "^" + string.Join(".*", term.Split('%').Select(Regex.Escape)) + "$";
            return keys.Any(k => Regex.IsMatch(Get(r, k), pattern, RegexOptions.IgnoreCase));
        }

        private static bool Phone(string term, Dictionary<string, string> r)
        {
            var digits = new string((term ?? "").Where(char.IsDigit).ToArray());
            if (digits.Length == 0)
                return true;
            return new[] { "telephone", "mobile" }.Select(k => new string(Get(r, k).Where(char.IsDigit).ToArray()))
                .Any(d => d.Length > 0 && (d.EndsWith(digits) || digits.EndsWith(d)));
        }
    }
}
