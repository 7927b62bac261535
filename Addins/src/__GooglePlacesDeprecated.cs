/*
 * Looks up a business in Google Maps search and turns the first hit into a contact packet. Find
 * picks a regional Google host and a default place name from the countries table, normalises the
 * phone number through ProcessNumbers, then hands off to findGoogleMaps. findGoogleMaps sends the
 * HTTP request, reads the nested JSON arrays by position and returns at most one entity. That
 * entity's Id is a Maps place URL, which ActionShowContact later opens, and GetPictureCore
 * downloads images given as absolute URLs. LoadCore must run before Find, because the countries
 * table stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

using Addins.Properties;

using UCClient;

namespace Addins {
    public class __GooglePlacesDeprecated : ContactsBase {
        /// <summary>
        /// Built on the first read of ConfigurationControls and returned unchanged on every later
        /// read.
        /// </summary>
        private dbPacket _configControls;

        /// <summary>
        /// Rows of {Google host, place name}. Column 0 is matched by suffix against the country
        /// code, and column 1 becomes the default "near" place. The field is null until LoadCore
        /// fills it.
        /// </summary>
        private string[,] countries;
        /// <summary>
        /// Each read converts the icon resource into a new bitmap.
        /// </summary>
        protected override Image Icon16 {
            get { return Resources.Places16.ToBitmap(); }
        }

        protected override Image Icon32 {
            get { return Resources.Places32.ToBitmap(); }
        }
        /// <summary>
        /// Searching goes through Find(dbPacket) instead; this overload throws
        /// NotImplementedException, as do GetContactDataCore and the cache hooks.
        /// </summary>
        protected override dbResult FindCore(string[] numbers, string[] names, string[] places, string[] words, int limit, string trunk, string international) {
            throw new NotImplementedException();
        }

        protected override dbPacket GetContactDataCore(string id) {
            throw new NotImplementedException();
        }

        protected override string Name {
            // The display name passes through the translation table, so it can differ by user
            // language.
            get { return Utility.Trans.Translate("Google Places Deprecated"); }
        }

        protected override dbPacket ConfigurationControls {
            get {
                // Parsed once from the literal XML. The single page Id, cfgPoweredByGoogle, is the
                // name GetPropertyCore answers with the disclaimer control.
                if (_configControls == null) {
                    _configControls = new dbPacket(XmlHelper.StringToElement(@"<ConfigurationControls><Page1><Id>cfgPoweredByGoogle</Id><Name>Disclaimer - Third Party Content</Name></Page1></ConfigurationControls>"));
                }
                return _configControls;
            }
        }

        /// <summary>
        /// The state string is treated as an image URL. Anything that is not an absolute URI yields
        /// null, and so does any download or decode error, because the catch swallows every
        /// exception.
        /// </summary>
        protected override Image GetPictureCore(string type, string state) {
            Uri u;
            if (Uri.TryCreate(state, UriKind.Absolute, out u)) {
                try {
                    WebRequest.Create(u).Proxy = WebRequest.DefaultWebProxy;
                    return Image.FromStream(WebRequest.Create(u).GetResponse().GetResponseStream());
                }
                catch {
                    return null;
                }
            }
            return null;
        }

        protected override void CacheStopCore() {
            throw new NotImplementedException();
        }

        protected override void CacheStartCore() {
            throw new NotImplementedException();
        }

        protected override dbResult ActionShowContact(string id, dbPacket values) {
            Uri u;
            // Only absolute http or https URIs get through, which matches the Ids built by
            // findGoogleMaps since they start with the base URL. Any other Id is refused before
            // Process.Start passes the URL to the system's default handler.
            if (!Uri.TryCreate(id, UriKind.Absolute, out u) ||
                (u.Scheme != Uri.UriSchemeHttp && u.Scheme != Uri.UriSchemeHttps)) {
                return new dbResult("FAILURE", "DATAERROR", "Invalid contact id");
            }
            Process.Start(u.AbsoluteUri);
            return ErrSuccess;
        }

        protected override dbResult CacheRecordCore() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Steps run in a fixed order: choose the regional host, normalise the phone number, read
        /// the free-text fields, then run the web search. Network or parsing exceptions from
        /// findGoogleMaps are not caught here and reach the caller.
        /// </summary>
        protected override dbResult Find(dbPacket values) {
            string baseURL = "";
            string near = "";

            if (values == null) { return new dbResult("FAILURE", "MISSINGPARAMETER", "Values not specified"); }

            for (int i = 0; i < countries.GetLength(0); i++) {
                string c1 = countries[i, 0];
                string country = "uk";
                if (values != null) {
                    // The code comes from the request packet first, then from the add-in
                    // configuration, and finally defaults to "uk".
                    country = values.Value("CountryCode", Config.Value("CountryCode", country)).ToString();
                }
                if (c1.EndsWith(country, StringComparison.CurrentCultureIgnoreCase)) {
                    baseURL = "http://" + c1;
                    near = countries[i, 1];
                    break;
                }
            }
            // No host matched, so the search uses the .com host and a US default place.
            if (string.IsNullOrEmpty(baseURL)) {
                baseURL = "http://www.google.com";
                near = "United States of America";
            }

            string tel = "";
            // the telephone number comes in (BEFORE we expand it)
            tel = values.Value("Telephone", tel).ToString();
            //   set temporary numbers to work off of
            string[] numbers = ProcessNumbers(new[] { tel },
                                              values.Value("StdAccess", "0").ToString(),
                                              values.Value("InternationalAccess", "00").ToString());
            // reassign number now but already modified
            tel = "";
            // ProcessNumbers drops entries that have no digits, so a missing or punctuation-only
            // Telephone leaves tel empty. Only the first normalised number is used.
            if (numbers != null && numbers.Length > 0) {
                tel = numbers[0];
            }


            string who = values.Value("Who", "").ToString(); // bus name
            string where = values.Value("Where", "").ToString();  // city
            string what = values.Value("What", "").ToString(); // bus type
            // MaxRows defaults to 1, and Convert.ToInt32 throws on a non-numeric value.
            int limit = Convert.ToInt32(values.Value("MaxRows", 1));

            return findGoogleMaps(baseURL, tel, who, what, where, limit, near);
        }

        /// <summary>
        /// Strips each number to digits and rewrites a leading international access code as "+".
        /// For example, "00 44 20-7946" with prefix "00" becomes "004420 7946" digits "00442079
        /// 46", i.e. "+4420794 6". Numbers left empty after stripping are dropped, and a null array
        /// gives an empty result.
        /// </summary>
        protected override string[] ProcessNumbers(string[] numbers, string trunkPrefix, string internationalPrefix) {
            List<string> ret = new List<string>();
            if (numbers != null) {
                foreach (string t in numbers) {
                    string number = Utility.DigitsOnly(t);
                    if (!string.IsNullOrEmpty(number)) {
                        // An empty prefix would match every number and simply put "+" in front.
                        if (number.StartsWith(internationalPrefix)) {
                            number = "+" + number.Substring(internationalPrefix.Length);
                        }
                        ret.Add(number);
                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Removes JSON quoting and bracket characters from a scalar taken out of the response. For
        /// example, "[\"1 High St\"]" becomes 1 High St.
        /// </summary>
        private static string StripChars(string Value) {
            return Value.Replace("\"", "").Replace("[", "").Replace("]", "");
        }

        /// <summary>
        /// Builds a Maps search URL, fetches and parses the response, and returns a SUCCESS packet
        /// holding at most one entity, or a DATAERROR failure. The request and the array indexing
        /// sit in no try block, so their exceptions propagate.
        /// </summary>
        private static dbResult findGoogleMaps(string url, string tel, string who, string what, string where, int limit, string near) {

            // A "+" joins the phone to the rest only when tel is non-empty. Tracing tel "+442079"
            // and who "Acme Ltd" gives "...q=+442079+Acme+Ltd%20" followed by the encoded what.
            string search = url + "/search?tbm=map&q=" + tel;
            if (!search.EndsWith("=")) {
                search += "+";
            }

            search += HttpUtility.UrlEncode(who);
            // UrlEncode writes spaces as "+", so this check only finds "%20" if the text it added
            // already ended with one; otherwise a separator goes in before the business type.
            if (!search.EndsWith("%20")) {
                search += "%20";
            }

            search += HttpUtility.UrlEncode(what);

            // A caller-supplied Where overrides the country's default place name.
            if (!String.IsNullOrEmpty(where)) {
                search += "&near=" + HttpUtility.UrlEncode(where);
            }
            else {
                search += "&near=" + HttpUtility.UrlEncode(near);
            }

            HttpWebRequest req;
            req = (HttpWebRequest)WebRequest.Create(search);
            req.Proxy = WebRequest.DefaultWebProxy;
            HttpWebResponse httpWebResponse;
            httpWebResponse = (HttpWebResponse)req.GetResponse();

            Encoding responseEncoding;
            // The charset from the Content-Type header wins; without one, the system ANSI code
            // page is used.
            if (!String.IsNullOrEmpty(httpWebResponse.CharacterSet)) {
                responseEncoding = Encoding.GetEncoding(httpWebResponse.CharacterSet);
            }
            else {
                responseEncoding = Encoding.Default; // default codepage
            }
            // With BOM detection on, a byte-order mark in the body overrides the encoding chosen
            // above.
            string responseText = new StreamReader(httpWebResponse.GetResponseStream(), responseEncoding, true).ReadToEnd();
            httpWebResponse.Close();

            // The body has a five-character prefix before the JSON, and the parsing below starts
            // after it. A body shorter than five characters throws.
            string json = responseText.Substring(5);

            // Positional path to the first place record: element 0 of the outer array, then its
            // element 1 with its first character removed, then element 14. Every index below is a
            // position inside that record.
            string result = LibJson.GetArray(LibJson.GetArray(LibJson.GetArray(json)[0])[1].Substring(1))[14];

            string candidate = LibJson.SelectValue(json, "overlays/markers", "");
            if (!string.IsNullOrEmpty(candidate) && candidate[0] == '[') {
                LibJson.GetArray(candidate);
            }

            int count = 0;
            dbPacket multipleResults = null;
            dbPacket singleResult = new dbPacket();
            string loc = "";
            // A record with fewer than two elements produces no entity and ends in the "No
            // results" failure.
            if (LibJson.GetArray(result).Length > 1) {
                if (LibJson.GetArray(result)[2] != "") {
                    foreach (string s1 in LibJson.GetArray(LibJson.GetArray(result)[2])) {
                        loc += StripChars(s1) + @", ";
                    }
                }
                // Each address part is followed by ", ", so the trailing comma is removed here.
                // For example, parts "1 High St" and "London" give "1 High St, London".
                loc = loc.Trim().TrimEnd(',');
                singleResult.SetValue(@"Address\Business\Street", null, loc.Trim());
                string companyName = "";
                if (LibJson.GetArray(result).Length > 11) {
                    companyName = StripChars(LibJson.GetArray(result)[11]);
                }

                // Record element 10 is a place token. With its quotes removed it becomes the last
                // segment of the Id URL, after the company name with spaces turned into "+".
                string expandedId = LibJson.GetArray(result)[10];
                singleResult.SetValue("CompanyName", null, companyName);
                // formulate the ID
                singleResult.SetValue("Id", null,
                                      url + "/maps/place/" + companyName.Replace(" ", "+") + "/data=!3m1!4b1!4m2!3m1!1s" +
                                                expandedId.Replace("\"", ""));

                // Record element 3 holds the phone numbers, and only the first one is stored.
                if (LibJson.GetArray(result)[3] != "") {
                    if (LibJson.GetArray(LibJson.GetArray(result)[3]).Length > 0)
                        singleResult.SetValue(@"Telephone\Work", null,
                                              StripChars(LibJson.GetArray(LibJson.GetArray(result)[3])[0]));
                }
                // Record element 9 holds the coordinates: its items 2 and 3 are stored as latitude
                // and longitude.
                var l2 = LibJson.GetArray(LibJson.GetArray(result)[9]);
                singleResult.SetValue("Latitude", null, StripChars(l2[2]));
                singleResult.SetValue("Longitude", null, StripChars(l2[3]));
                // Record element 7 holds web data, and its item 1 is stored as the website when
                // present.
                if (LibJson.GetArray(result)[7] != "") {
                    if (LibJson.GetArray(LibJson.GetArray(result)[7]).Length > 1) {
                        singleResult.SetValue(@"Web", null,
                                              StripChars(LibJson.GetArray(LibJson.GetArray(result)[7])[1]));
                    }
                }

                // The parsed record is kept only if Utility.TestUCResult accepts it against the
                // searched phone, name and place.
                if (Utility.TestUCResult(singleResult, tel, who, where)) {
                    if (multipleResults == null) {
                        multipleResults = new dbPacket("Entities");
                    }
                    multipleResults.SubPackets.Add(singleResult);
                    count++;
                }
            }

            dbPacket packet;
            // multipleResults exists only when the record passed the test above, so success always
            // carries exactly one entity wrapped as packet/Entities.
            if (multipleResults != null) {
                packet = new dbPacket("packet");
                packet.SubPackets.Add(multipleResults);
                return new dbResult("SUCCESS", packet);
            }

            return new dbResult("FAILURE", "DATAERROR", "No results");
        }

        /// <summary>
        /// Property names are matched case-insensitively. Unknown names and null both return null.
        /// </summary>
        protected override object GetPropertyCore(string name) {
            if (name != null) {
                switch (name.ToLower()) {
                    case "capabilities":
                        // Reports Cache=No, which fits the cache hooks throwing
                        // NotImplementedException.
                        return new dbPacket("Capabilities", "Cache=No");
                    case "cfgpoweredbygoogle":
                        // The disclaimer control is created on the first request and the same
                        // instance is returned afterwards.
                        if (ConfigPage == null) {
                            ConfigPage = new ConfigPoweredByGoogle();
                        }
                        return ConfigPage;
                }
            }
            return null;
        }

        protected override void InitializeCore() {
        }

        protected override void LoadCore() {
            // Fills the host table that Find scans. Until this runs, countries is null and Find
            // throws when it reads the table's length.
            countries = new[,] {
                                   {"www.google.ad", "Andorra"}, {"www.google.ae", "Al Imarata al Arabiyah al Muttahidah"},
                                   {"www.google.am", "Hayastan"}, {"www.google.as", "American Samoa"}, {"www.google.at", "Österreich"},
                                   {"www.google.az", "Azarbaycan"}, {"www.google.ba", "Bosna i Hercegovina"}, {"www.google.be", "Belgique"},
                                   {"www.google.bg", "Balgariya"}, {"www.google.bi", "Burundi"}, {"www.google.bs", "Bahamas"},
                                   {"www.google.by", "Беларусь"}, {"www.google.ca", "Canada"}, {"www.google.cd", "Republique Democratique du Congo"},
                                   {"www.google.cg", "Republique du Congo"}, {"www.google.ci", "Cote d'Ivoire"}, {"www.google.ch", "Schweiz"},
                                   {"www.google.cl", "Chile"},
                                   {"www.google.cn", "Zhong Guo"}, {"www.google.co.bw", "Botswana"},
                                   {"www.google.co.ck", "Cook Islands"}, {"www.google.co.cr", "Costa Rica"}, {"www.google.co.id", "Indonesia"},
                                   {"www.google.co.il", "Yisrael"}, {"www.google.co.in", "Bharat"},
                                   {"www.google.co.jp", "Nihon"}, {"www.google.co.ke", "Kenya"}, {"www.google.co.kr", "Hanguk"},
                                   {"www.google.co.ls", "Lesotho"}, {"www.google.co.ma", "Al Maghrib"}, {"www.google.co.nz", "New Zealand"},
                                   {"www.google.co.th", "Prathet Thai"}, {"www.google.co.ug", "Uganda"}, {"www.google.co.uk", "United Kingdom"},
                                   {"www.google.co.uz", "O'zbekiston Respublikasi"}, {"www.google.co.ve", "Venezuela"}, 
                                   {"www.google.co.vi", "United States Virgin Islands"},
                                   {"www.google.co.za", "South Africa"}, {"www.google.co.zm", "Zambia"}, {"www.google.co.zw", "Zimbabwe"},
                                   {"www.google.com.af", "Afghanestan"}, {"www.google.com.ag", "Antigua and Barbuda"},
                                   {"www.google.com.ai", "Anguilla"},
                                   {"www.google.com.ar", "Argentina"}, {"www.google.com.au", "Australia"}, {"www.google.com.bd", "Banladesh"},
                                   {"www.google.com.bh", "Al Bahrayn"}, {"www.google.com.bn", "Brunei"}, {"www.google.com.bo", "Bolivia"},
                                   {"www.google.com.br", "Brasil"}, {"www.google.com.bz", "Belize"}, {"www.google.com.co", "Colombia"},
                                   {"www.google.com.cu", "Cuba"}, {"www.google.com.do", "Replublica Dominicana"}, {"www.google.com.ec", "Ecuador"},
                                   {"www.google.com.eg", "Misr"}, {"www.google.com.et", "Ityop'iya"}, {"www.google.com.fj", "Fiji"},
                                   {"www.google.com.gh", "Ghana"}, {"www.google.com.gi", "Gibraltar"}, {"www.google.com.gt", "Guatemala"},
                                   {"www.google.com.gy", "Guyana"}, {"www.google.com.hk", "Xianggang"}, {"www.google.com.jm", "Jamaica"},
                                   {"www.google.com.ly", "Libiyah"}, {"www.google.com.mx", "Mexico"}, {"www.google.com.my", "Malaysia"},
                                   {"www.google.com.na", "Namibia"}, {"www.google.com.nf", "Norfolk Island"}, {"www.google.com.ng", "Nigeria"},
                                   {"www.google.com.ni", "Nicaragua"}, {"www.google.com.np", "Nepala"}, {"www.google.com.om", "Uman"},
                                   {"www.google.com.pa", "Panama"}, {"www.google.com.pe", "Peru"}, {"www.google.com.ph", "Pilipinas"},
                                   {"www.google.com.pk", "Pakistan"},
                                   {"www.google.com.pr", "Puerto Rico"}, {"www.google.com.py", "Paraguay"}, {"www.google.com.qa", "Qatar"},
                                   {"www.google.com.tr", "Türkiye"},
                                   {"www.google.com.sa", "Al Arabiyah as Sa'udiyah"}, {"www.google.com.sb", "Solomon Islands"},
                                   {"www.google.com.sg", "Singapore"},
                                   {"www.google.com.sv", "El Salvador"}, {"www.google.com.tj", "Tojikistan"},
                                   {"www.google.com.tw", "T'ai-wan"}, {"www.google.com.ua", "Ukrayina"}, {"www.google.com.uy", "Uruguay"},
                                   {"www.google.com.vc", "St Vincent and the Grenadines"}, {"www.google.com.vn", "Viêt Nam"},
                                   {"www.google.cz", "Ceska Republika"}, {"www.google.de", "Deutschland"}, {"www.google.dj", "Djibouti"},
                                   {"www.google.dk", "Danmark"}, {"www.google.dm", "Dominica"}, {"www.google.ee", "Eesti"},
                                   {"www.google.es", "España"}, {"www.google.fi", "Suomi"}, {"www.google.fm", "Micronesia"}, {"www.google.fr", "France"},
                                   {"www.google.ge", "Sak'art'velo"}, {"www.google.gg", "Guernesey"}, {"www.google.gl", "Grønland"},
                                   {"www.google.gm", "Gambia"}, {"www.google.gp", "Guadeloupe"}, {"www.google.gr", "Ellás"}, {"www.google.hn", "Honduras"},
                                   {"www.google.hr", "Hrvatska"}, {"www.google.ht", "Haiti"}, {"www.google.hu", "Magyarország"}, {"www.google.ie", "Éire"},
                                   {"www.google.im", "Isle of Man"}, {"www.google.is", "Ísland"}, {"www.google.it", "Italia"},
                                   {"www.google.co.ao", "Angola"},
                                   {"www.google.je", "Jersey"}, {"www.google.jo", "Al 'Urdun"}, {"www.google.kz", "Qazaqstan"},
                                   {"www.google.kh", "Kampuchea"},
                                   {"www.google.ki", "Kiribati"}, {"www.google.kz", "Qazaqstan"}, {"www.google.la", "Pathet Lao"},
                                   {"www.google.li", "Liechtenstein"}, {"www.google.lk", "Shri Lamka"}, {"www.google.lt", "Lietuva"},
                                   {"www.google.lu", "Luxembourg"}, {"www.google.lv", "Latvija"}, {"www.google.md", "Moldova"}, {"www.google.mn", "Mongol Uls"},
                                   {"www.google.ms", "Montserrat"}, {"www.google.mt", "Malta"}, {"www.google.mu", "Mauritius"}, {"www.google.my", "Malaysia"},
                                   {"www.google.mv", "Dhivehi Raajje"},
                                   {"www.google.mw", "Malawi"}, {"www.google.nl", "Nederland"}, {"www.google.no", "Norge"},
                                   {"www.google.nr", "Naoero"}, {"www.google.nu", "Niue"}, {"www.google.pl", "Polska"}, {"www.google.pn", "Pitcairn Islands"},
                                   {"www.google.pt", "Portugal"}, {"www.google.ro", "România"}, {"www.google.ru", "Rossiya"}, {"www.google.rw", "Rwanda"},
                                   {"www.google.sc", "Seychelles"}, {"www.google.se", "Sverige"}, {"www.google.sh", "St Helena"}, {"www.google.sk", "Slovensko"},
                                   {"www.google.sm", "San Marino"}, {"www.google.sn", "Sénégal"}, {"www.google.st", "Sao Tome e Principe"},
                                   {"www.google.td", "Tchad"}, {"www.google.tk", "Tokelau"}, {"www.google.tl", "Timor-Leste"},
                                   {"www.google.tm", "Turkmenistan"}, {"www.google.to", "Tonga"}, {"www.google.tt", "Trinidad and Tobago"},
                                   {"www.google.uz", "Uzbekiston"}, {"www.google.vg", "British Virgin Islands"},
                                   {"www.google.vu", "Vanuatu"}, {"www.google.ws", "Samoa"}
                               };
        }

        protected override void UnloadCore() {
        }
    }
}
