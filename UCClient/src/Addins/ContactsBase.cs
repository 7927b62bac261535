using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Addins;

namespace UCClient
{
    /// <summary>What a directory add-in can do besides lookups.</summary>
    public class ContactsCapabilities
    {
        public bool CanHandleEvents { get; set; }
    }

    /// <summary>
    /// The base of the contact directory add-ins: maps the host calls onto the *Core members.
    /// A lookup runs Find(values) → ProcessNumbers → FindCore(arrays) → FindCore(SearchParameters)
    /// → FindCore(strings); an add-in overrides the level it works at. Caching runs
    /// CacheStartCore, CacheRecordCore until EndOfCache, CacheStopCore.
    /// </summary>
    public abstract class ContactsBase : addinsBase
    {
        /// <summary>
        /// Set by each Find and read by the three-argument ProcessNumbers, so it holds the value of
        /// the latest Find. The email field works the same way.
        /// </summary>
        private string countryCallingCode = "";

        protected virtual string Name => GetType().Name;

        protected virtual Icon Icon => null;

        /// <summary>
        /// A new bitmap is made on every read.
        /// </summary>
        protected virtual Image Icon16 => Icon == null ? null : new Icon(Icon, 16, 16).ToBitmap();

        protected virtual Image Icon32 => Icon == null ? null : new Icon(Icon, 32, 32).ToBitmap();

        protected virtual dbPacket ConfigurationControls => null;

        /// <summary>
        /// A new object on every read. By default events are not handled.
        /// </summary>
        protected virtual ContactsCapabilities Capabilities => new ContactsCapabilities();

        /// <summary>The add-in's configuration.</summary>
        protected dbPacket Config => m_config;

        /// <summary>The configuration page made by GetPropertyCore.</summary>
        protected ConfigBase ConfigPage { get; set; }

        protected dbResult ErrSuccess => new dbResult("SUCCESS");

        /// <summary>The answer of CacheRecordCore once no records are left.</summary>
        protected dbResult EndOfCache => new dbResult("SUCCESS", new dbValues("Eof=1"));

        /// <summary>How long a caching add-in waits between refreshes of its source.</summary>
        protected TimeSpan UpdateInterval => TimeSpan.FromMinutes(double.TryParse(Config.get_Value("UpdateInterval", "").ToString(), out var minutes) && minutes > 0 ? minutes : 60);

        protected dbResult ErrException(string text, Exception e)
        {
            LogException(text, e);
            // The result carries the caller's text and the exception message. The full exception
            // goes to the log.
            return new dbResult("FAILURE", "UNDERLYING", text + ": " + e.Message);
        }

        protected void LogException(string text, Exception e) => AddLogRow("Exception in " + text + ": " + e, true);

        protected void LogException(Exception e, string text) => LogException(text, e);

        #region Core members

        protected virtual void InitializeCore()
        {
        }

        protected virtual void LoadCore()
        {
        }

        protected virtual void UnloadCore()
        {
        }

        protected virtual object GetPropertyCore(string name) => null;

        protected virtual void CacheStartCore()
        {
        }

        /// <summary>
        /// By default the cache has no records: the first request already answers end of cache.
        /// </summary>
        protected virtual dbResult CacheRecordCore() => EndOfCache;

        protected virtual void CacheStopCore()
        {
        }

        protected virtual dbPacket GetContactDataCore(string id) => null;

        protected virtual dbResult ActionShowContact(string id) => ActionShowContact(id, null);

        protected virtual dbResult ActionShowContact(string id, dbPacket values) => new dbResult("FAILURE", "WRONGTYPE", "Cannot show contacts");

        protected virtual Image GetPictureCore(string type, string state) => null;

        /// <summary>
        /// The lookup values: Telephone, StdAccess (trunk prefix), InternationalAccess,
        /// CountryCallingCode, Who, Where, What (space-separated words), Email, MaxRows (default 1).
        /// </summary>
        protected virtual dbResult Find(dbPacket values)
        {
            if (values == null)
                return new dbResult("FAILURE", "MISSINGPARAMETER", "Values not specified");
            string[] Words(string key) => values.get_Value(key, "").ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // An unparsable, zero or negative MaxRows gives 1.
            int.TryParse(values.get_Value("MaxRows", "1").ToString(), out var limit);
            if (limit <= 0)
                limit = 1;
            var trunk = values.get_Value("StdAccess", "").ToString();
            var intl = values.get_Value("InternationalAccess", "").ToString();
            countryCallingCode = values.get_Value("CountryCallingCode", "").ToString();
            email = values.get_Value("Email", "").ToString();
            var tel = values.get_Value("Telephone", "").ToString();
            // An empty Telephone gives no numbers, and the search then has no Telephone at all.
            var numbers = tel.Length == 0 ? new string[0] : ProcessNumbers(new[] { tel }, trunk, intl);
            return FindCore(numbers, Words("Who"), Words("Where"), Words("What"), limit, trunk, intl);
        }

        private string email = "";

        protected virtual string[] ProcessNumbers(string[] numbers, string trunkPrefix, string internationalPrefix)
            => ProcessNumbers(numbers, trunkPrefix, internationalPrefix, countryCallingCode);

        /// <summary>
        /// The forms a number may be stored in. Only digits (and a leading +) are kept; a number
        /// dialled with the international prefix becomes "+cc…". With prefixes given, a national
        /// number "0123456" (trunk "0", country "44", international "00") gives 0123456, 123456,
        /// +44123456, 0044123456, 44123456; with no prefixes given, just the cleaned number.
        /// </summary>
        protected string[] ProcessNumbers(string[] numbers, string trunkPrefix, string internationalPrefix, string countryCode)
        {
            var forms = new List<string>();
            foreach (var number in numbers ?? new string[0])
            {
                // A '+' is kept only as the first character. "+44 (0)20" becomes "+44020", while "
                // +44" loses its '+' and becomes "44".
                var tel = new string((number ?? "").Where((c, i) => char.IsDigit(c) || (c == '+' && i == 0)).ToArray());
                if (tel.Length == 0)
                    continue;
                // The number must be longer than the prefix, so "00" on its own stays as dialled.
                if (!string.IsNullOrEmpty(internationalPrefix) && tel.StartsWith(internationalPrefix) && tel.Length > internationalPrefix.Length)
                    tel = "+" + tel.Substring(internationalPrefix.Length);
                forms.Add(tel);
                string significant = null;
                if (tel.StartsWith("+"))
                {
                    // A number in our own country: "+44123456" with code "44" gives the
                    // significant number "123456".
                    if (!string.IsNullOrEmpty(countryCode) && tel.Substring(1).StartsWith(countryCode))
                        significant = tel.Substring(1 + countryCode.Length);
                    else if (!string.IsNullOrEmpty(internationalPrefix))
                    {
                        // A foreign number gets its dialled and bare forms: "+33123" with prefix
                        // "00" adds "0033123" and "33123".
                        forms.Add(internationalPrefix + tel.Substring(1));
                        forms.Add(tel.Substring(1));
                    }
                }
                else if (!string.IsNullOrEmpty(trunkPrefix) && tel.Length > 4 && tel.StartsWith(trunkPrefix))
                    significant = tel.Substring(trunkPrefix.Length);
                if (significant != null)
                {
                    forms.Add(significant);
                    if (!string.IsNullOrEmpty(trunkPrefix))
                        forms.Add(trunkPrefix + significant);
                    if (!string.IsNullOrEmpty(countryCode))
                    {
                        forms.Add("+" + countryCode + significant);
                        if (!string.IsNullOrEmpty(internationalPrefix))
                            forms.Add(internationalPrefix + countryCode + significant);
                        forms.Add(countryCode + significant);
                    }
                }
            }
            // Distinct keeps the first occurrence in order, so the first form is the cleaned first
            // number.
            return forms.Distinct().ToArray();
        }

        protected virtual dbResult FindCore(string[] numbers, string[] names, string[] places, string[] words, int limit, string trunk, string international)
        {
            var search = new SearchParameters
            {
                Names = names ?? new string[0],
                Places = places ?? new string[0],
                Words = words ?? new string[0],
                Email = email,
                Limit = limit,
            };
            if (numbers != null && numbers.Length > 0)
                search.Telephone = new SearchTelephone(numbers[0], numbers.Where(n => !n.StartsWith("+")).OrderBy(n => n.Length).FirstOrDefault() ?? numbers[0].TrimStart('+'));
            return FindCore(search);
        }

        protected virtual dbResult FindCore(SearchParameters search)
            => FindCore(search.Telephone?.Number ?? "", string.Join(" ", search.Names), string.Join(" ", search.Places), string.Join(" ", search.Words), search.Limit, "", "");

        protected virtual dbResult FindCore(string number, string name, string place, string word, int limit, string trunk, string international)
            => new dbResult("FAILURE", "NODATA", "No results");

        #endregion

        #region addinsBase members

        protected sealed override string name => Name;

        protected sealed override Image icon16 => Icon16;

        protected sealed override Image icon32 => Icon32;

        protected sealed override Image getPicture(string type, string state) => GetPictureCore(type, state);

        protected sealed override dbPacket m_configurationControls => ConfigurationControls;

        /// <summary>A page id gives the page; CAPABILITIES, unless the add-in answers it, the default list.</summary>
        protected sealed override object getProperty(string prop)
        {
            var value = GetPropertyCore(prop);
            // The add-in's own answer wins. The name matches in any case.
            if (value == null && "CAPABILITIES".Equals(prop, StringComparison.OrdinalIgnoreCase))
                value = new dbPacket("Capabilities", "Cache=No,Live=Yes,Events=" + (Capabilities.CanHandleEvents ? "Yes" : "No"));
            return value;
        }

        protected sealed override dbPacket getContactData(string id) => GetContactDataCore(id);

        protected sealed override dbResult actShowContact(string id) => ActionShowContact(id);

        protected sealed override dbResult find(dbPacket vars) => Find(vars);

        protected sealed override void initialize() => InitializeCore();

        protected sealed override void load() => LoadCore();

        protected sealed override void unload() => UnloadCore();

        protected sealed override void cacheStart()
        {
            CacheStartCore();
            // The signal is set only after CacheStartCore has returned.
            mreCaching.Set();
        }

        protected sealed override dbResult cacheRecord() => CacheRecordCore();

        protected sealed override void cacheStop() => CacheStopCore();

        #endregion
    }

    /// <summary>The telephone number of a search: as given and its national significant part.</summary>
    public class SearchTelephone
    {
        public SearchTelephone(string number, string significantNumber)
        {
            Number = number;
            SignificantNumber = significantNumber;
        }

        public string Number { get; }

        public string SignificantNumber { get; }
    }

    /// <summary>What a live lookup looks for.</summary>
    public class SearchParameters
    {
        public SearchTelephone Telephone { get; set; }

        public IEnumerable<string> Names { get; set; } = new string[0];

        public IEnumerable<string> Places { get; set; } = new string[0];

        public IEnumerable<string> Words { get; set; } = new string[0];

        public string Email { get; set; } = "";

        public int Limit { get; set; } = 1;
    }

    /// <summary>A lookup's answer: FAILURE/NODATA until a contact is added, then SUCCESS with Entities.</summary>
    public class SearchResults : dbResult
    {
        /// <summary>
        /// Starts as a failure, so a lookup that adds nothing reports NODATA.
        /// </summary>
        public SearchResults() : base("FAILURE", "NODATA", "No results")
        {
        }

        public int Count { get; private set; }

        public void Add(ContactHelper.Contact contact)
        {
            // Only the first contact switches the result to SUCCESS and removes the error code and
            // description.
            if (Count++ == 0)
            {
                set_Value("Result", null, "SUCCESS");
                get_SubPacket("ErrorCode", false).RemoveFromParent();
                get_SubPacket("Description", false).RemoveFromParent();
            }
            // Contacts are appended under Entities in the order added.
            get_SubPacket("Entities").Append(contact.Packet.Clone(""));
        }
    }
}
