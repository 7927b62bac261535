using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web;
using System.Xml.Linq;

namespace Addins
{
    /// <summary>
    /// The Greyridge customer search over HTTP: GET {url}?company_name=&amp;contact_name=&amp;telephone=
    /// &amp;address=&amp;type=&amp;postcode= with HTTP Basic credentials; the answer is the XML document
    /// /response/search_results/customers/customer.
    /// </summary>
    public class GreyridgeClient
    {
        private readonly string url;
        private readonly HttpClient http;

        public GreyridgeClient(string url, string username, string password)
        {
            this.url = url;
            http = new HttpClient();
            // The Basic header is set once and sent with every request. For example, user and pw
            // are sent as the Base64 of user:pw.
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password)));
        }

        public class SearchResults
        {
            public HttpStatusCode Code { get; set; }

            public XDocument Results { get; set; }
        }

        /// <summary>Searches one record type (Customer, Lead); empty terms are not sent.</summary>
        public SearchResults Search(string companyName, string contactName, string telephone, string address, string type, string postcode)
        {
            // An empty ParseQueryString collection URL-encodes its values in ToString. For
            // example, company name A&B is sent as company_name=A%26B.
            var query = HttpUtility.ParseQueryString("");
            void Add(string key, string value)
            {
                // Null and empty terms are skipped. If every term is empty, the request has no
                // query string.
                if (!string.IsNullOrEmpty(value))
                    query[key] = value;
            }
            Add("company_name", companyName);
            Add("contact_name", contactName);
            Add("telephone", telephone);
            Add("address", address);
            Add("type", type);
            Add("postcode", postcode);
            // Setting Query replaces any query string already present in url.
            var address0 = new UriBuilder(url) { Query = query.ToString() }.Uri;
            using (var response = http.GetAsync(address0).Result)
            {
                var result = new SearchResults { Code = response.StatusCode };
                // On a non-success status Results stays null, so callers check Code first. A body
                // that is not well-formed XML makes Parse throw.
                if (response.IsSuccessStatusCode)
                    result.Results = XDocument.Parse(response.Content.ReadAsStringAsync().Result);
                return result;
            }
        }
    }
}
