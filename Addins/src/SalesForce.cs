/*
 * Connects the add-in host to Salesforce through its SOAP web service. load logs in and describes
 * the Account, Contact and Lead objects enabled in the configuration. For each one it records
 * whether it can be queried or searched, its page URLs, and which of a fixed set of wanted fields
 * it can filter on. find turns a phone number into one SOSL phone search; without a number it
 * turns the who, where and what words into one SOQL query per object. getContactData fetches one
 * record by the "Type:Id" key the results carry, and cacheStart followed by repeated cacheRecord
 * calls walks every record of each object. getContactForCache shapes every record into the same
 * dbPacket form, and the query and search calls log in again and retry once when the session id is
 * reported invalid.
 */
using Addins.wsSalesForce;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using UCClient;

namespace Addins
{
    /// <summary>
    /// Holds one SforceService, created and logged in by load. login rewrites its Url and session
    /// header, and every request in this class goes through it.
    /// </summary>
    public class SalesForce: addinsBase
    {
        /// <summary>
        /// Per-object settings, one entry for each of Accounts, Contacts and Leads, filled from the
        /// describe result in load.
        /// </summary>
        class SFObject
        {
            /// <summary>
            /// Set from describe in load. getFields returns an empty fragment when Queryable or
            /// Searchable is false, which drops the object from queries or from phone searches.
            /// </summary>
            internal string Name; internal bool Queryable, Searchable, Retrievable;
            /// <summary>
            /// URLView is a template whose {ID} token buildURL replaces with the record id. load
            /// takes it from describe, from the community URL or from a PopUrl setting.
            /// </summary>
            internal string URLView, URLNew;
            /// <summary>
            /// Comma-space separated names of the wanted fields that describe marks filterable, in
            /// describe order. It is the select list of every query and also the position map
            /// getFieldIndex reads.
            /// </summary>
            internal string FilterableFields;
            /// <summary>
            /// Starts and ends with ", " so that load can test Contains(", " + name + ", "), which
            /// matches whole names only: testing City against the Contacts list fails even though
            /// MailingCity contains it.
            /// </summary>
            internal string WantedFields;
            internal SFObject(string name)
            {
                // Everything stays false or empty until load fills it, so an object missing from
                // the describe result yields empty query fragments.
                Name = name; Queryable = Searchable = Retrievable = false;
                URLView = URLNew = FilterableFields = "";
                // https://developer.salesforce.com/docs/atlas.en-us.api.meta/api/sforce_api_objects_account.htm
                // https://developer.salesforce.com/docs/atlas.en-us.api.meta/api/sforce_api_objects_contact.htm
                // https://developer.salesforce.com/docs/atlas.en-us.api.meta/api/sforce_api_objects_lead.htm
                switch (name)
                {
                    case "Accounts": WantedFields = ", Id, Name, Phone, BillingCity, "; break;
                    case "Contacts": WantedFields = ", Id, Salutation, Name, Account, Phone, MobilePhone, MailingCity, Email, "; break;
                    case "Leads": WantedFields = ", Id, Salutation, Name, Company, Phone, MobilePhone, City, Email, "; break;
                    // Any other name gets no wanted fields, so load keeps none of its fields.
                    default: WantedFields = ""; break;
                }
            }
        }
        /// <summary>
        /// Values are positions in sfobjects and must follow the order in which load adds Accounts,
        /// Contacts and Leads.
        /// </summary>
        internal enum Objects { Accounts, Contacts, Leads }

        private SforceService sfService;
        private List<SFObject> sfobjects;
        /// <summary>
        /// Created on first request by getProperty and created again once the host has disposed it.
        /// </summary>
        private cfgSalesForce pageSalesForce = null;
        /// <summary>
        /// Built lazily by m_configurationControls and then reused.
        /// </summary>
        private dbPacket _configControls = null;

        /// <summary>
        /// Name of the configured object whose records cacheRecord is reading, or null when the
        /// next one must be taken from cacheObjects.
        /// </summary>
        private string cacheObject;
        /// <summary>
        /// Queue of configured objects not yet cached; cacheRecord takes and removes its first
        /// subpacket.
        /// </summary>
        private dbPacket cacheObjects;
        /// <summary>
        /// Current batch of records for cacheObject; its queryLocator leads to the next batch on
        /// the server.
        /// </summary>
        private QueryResult cacheRecords;
        /// <summary>
        /// Index of the next record in cacheRecords.records to hand out.
        /// </summary>
        private int cacheRec;

        /// <summary>
        /// The small state icon for this CRM
        /// </summary>
        /// <param name="type">The type of state icon required (Normal)</param>
        /// <param name="state">The state of the icon required (On, Ringing, Off, Inactive, Mute)</param>
        /// <returns>The required icon or null</returns>
        protected override Image getPicture(string type, string state) {
            // No state icons are provided, so every type and state gets null.
            return null;
        }
        protected override Image icon16
        {
            get { return Properties.Resources.SalesForce16.ToBitmap(); }
        }
        protected override Image icon32
        {
            get { return Properties.Resources.SalesForce32.ToBitmap(); }
        }
        protected override string name
        {
            get { return "Salesforce CRM"; }
        }
        protected override dbPacket m_configurationControls
        {
            get
            {
                // Built once. Its single page Id, cfgSalesForce, is the name getProperty answers
                // with the configuration page, matched after lowercasing.
                if (_configControls == null)
                {
                    _configControls = new dbPacket(
                        XmlHelper.StringToElement("<ConfigurationControls>" +
                            "<Page1>" +
                            "<Id>cfgSalesForce</Id><Name>Configuration</Name>" +
                            "</Page1>" +
                            "</ConfigurationControls>"));
                }
                return _configControls;
            }
        }
        protected override DialogResult configure(ref dbPacket cfg)
        {
            frmCfgSalesForce frm = new frmCfgSalesForce();
            frm.Config = cfg;
            Utility.Trans.TranslateComponent(frm);
            DialogResult dr = frm.ShowDialog();
            // The edited configuration is taken only on OK; any other dialog result leaves cfg as
            // it was.
            if (dr == DialogResult.OK)
            {
                cfg = frm.Config;
            }
            return dr;
        }
        protected override object getProperty(string prop)
        {
            // Property names are matched in lower case; unknown names return null.
            switch (prop.ToLower())
            {
                case "cfgsalesforce":
                    if (pageSalesForce == null || pageSalesForce.IsDisposed) { pageSalesForce = new cfgSalesForce(); }
                    return pageSalesForce;
                case "capabilities":
                    return new dbPacket("Capabilities", "Cache=Yes");
            }
            return null;
        }

        /// <summary>
        /// Gets contact details from CRM database using a record ID (previously returned by Find).
        /// Only one entry will exist in the dbPacket returned.  
        /// </summary>
        /// <param name="id">The id of the object to get data for</param>
        /// <returns>A dbPacket containing the requested data</returns>
        protected override dbPacket getContactData(string id)
        {
            // id has the form "Type:recordId" that getContactForCache writes, so "Contact:abc"
            // gives type Contact and id abc. An id without ':' makes IndexOf return -1 and
            // Substring throw.
            string objectType = id.Substring(0, id.IndexOf(":"));
            string strFilter;
            // The type is lowercased only for this switch; retrieve gets it with its original
            // casing.
            switch (objectType.ToLower())
            {
                // The fields are those Find selects, in its order, as getFieldVal reads them by position.
                case "account": strFilter = sfobjects[(int)Objects.Accounts].FilterableFields; break;
                // Account.Name goes after the contact's own fields so that their positions stay
                // unchanged; getContactForCache finds the account element by name instead.
                case "contact": strFilter = sfobjects[(int)Objects.Contacts].FilterableFields + ", Contact.Account.Name"; break;
                case "lead": strFilter = sfobjects[(int)Objects.Leads].FilterableFields; break;
                // An unknown type gets an empty field list.
                default: strFilter = ""; break;
            }
            string strId = id.Substring(id.IndexOf(":") + 1);
            Utility.DebugLog(name, String.Format("Calling service.retrieve({0}, {1}, [{2}])", strFilter, objectType, strId));
            sObject[] res = sfService.retrieve(strFilter, objectType, new string[] { strId });
            Utility.DebugLog(name, String.Format("service.retrieve returned: Length=" + (res == null ? 0 : res.Length), new object[0]));
            // Nothing found, whether an empty array or a null entry, is logged and gives null
            // rather than a packet.
            if (res.Length == 0 || res[0] == null)
            {
                AddLogRow("GetContactData failed because search returned no results");
                return null;
            }
            return getContactForCache(res[0]);
        }

        /// <summary>
        /// Picks the object entry from the id's prefix, treating anything that is not Contact: or
        /// Account: as a Lead. It puts the part after the first ':' into URLView's {ID} token, so
        /// "Account:xyz" with a template ending /{ID} gives /xyz. Any exception, such as sfobjects
        /// not yet built, is logged and an empty string returned.
        /// </summary>
        private string buildURL(string id)
        {
            string structure = "";
            try
            {
                int o = 0;
                if (id.StartsWith("Contact:"))
                {
                    o = (int)Objects.Contacts;
                }
                else if (id.StartsWith("Account:"))
                {
                    o = (int)Objects.Accounts;
                }
                else
                {
                    o = (int)Objects.Leads;
                }
                structure = sfobjects[o].URLView.Replace("{ID}", id.Substring(id.IndexOf(':') + 1));
            }
            catch (Exception e) { AddLogRow("Exception building url for '" + id + "': " + e.Message, true); }
            return structure;
        }

        /// <summary>
        /// Open a browser at the contact's CRM page.
        /// </summary>
        protected override dbResult actShowContact(string id)
        {
            // The URL is handed to the shell exactly as buildURL made it, and success is reported
            // whatever it opens.
            Process.Start(buildURL(id));
            return errSuccess;
        }

        /// <summary>
        /// Points the service at a login endpoint and logs in with the configured user and
        /// password. On success it moves the service to the returned server URL with the session
        /// header set, so later calls run in that session. Returns the LoginResult so callers can
        /// check passwordExpired. Any error is logged with the step reached, kept in operation, and
        /// then rethrown.
        /// </summary>
        private LoginResult login()
        {
            string operation = "";
            try
            {
                string soap = @"https://login.salesforce.com/services/Soap/u/26.0";
                string user = m_config.get_Value("user", "").ToString();
                int p = user.IndexOf(':');
                if (p != -1)
                {
                    operation = "build url";
                    soap = @"https://" + user.Substring(0, p) + @"/services/Soap/u/26.0";
                    operation = "set username";
                    user = user.Substring(p + 1);
                }
                sfService.Url = soap;

                string org = m_config.get_Value("OrgId", "").ToString();
                // A "/00D..." tail is split off as the organization id, overriding OrgId, but only
                // when it comes after the '@' (or the name has no '@'). For example, U/00DX with
                // '@' in U gives user U and org 00DX.
                p = user.IndexOf("/00D");
                if (p != -1 && p > user.IndexOf('@'))
                {
                    org = user.Substring(p + 1);
                    user = user.Substring(0, p);
                }
                string portal = m_config.get_Value("PortalId", "").ToString();
                // A login scope header is set only when an organization or portal id is given.
                if (!String.IsNullOrEmpty(org) || !String.IsNullOrEmpty(portal))
                {
                    sfService.LoginScopeHeaderValue = new LoginScopeHeader();
                    sfService.LoginScopeHeaderValue.organizationId = org;
                    sfService.LoginScopeHeaderValue.portalId = portal;
                }
                string pass;
                operation = "unprotecting password";
                // Password sources in order: ProtectedPassword, base64 data unprotected with DPAPI
                // at machine scope; then EncryptedPassword through Helper.DecryptAES; then
                // Password as stored. A later source is used only when the earlier one gives an
                // empty string. An exception from Unprotect does not fall back; it ends login
                // through the catch.
                pass = m_config.get_Value("ProtectedPassword", "").ToString() == "" ? "" : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(m_config.get_Value("ProtectedPassword", "").ToString()), new byte[0], DataProtectionScope.LocalMachine ));
                if (pass == "")
                {
                    operation = "decrypting password";
                    pass = Helper.DecryptAES(m_config.get_Value("EncryptedPassword", "").ToString(), "Salesforce");
                    if (pass == "")
                    {
                        operation = "using plaintext password";
                        pass = m_config.get_Value("Password", "").ToString();
                    }
                }
                operation = "calling login";
                Utility.DebugLog(name, String.Concat("Calling service.login for ", user));
                LoginResult r = sfService.login(user, pass);
                // The session id is written to the log only as "(hidden)".
                Utility.DebugLog(name, String.Format("service.login returned: metadataServerUrl={0}, passwordExpired={1}, sandbox={2}, serverUrl={3}, sessionId={4}, userId={5}",
                    r.metadataServerUrl, r.passwordExpired, r.sandbox, r.serverUrl, String.IsNullOrEmpty(r.sessionId) ? "" : "(hidden)", r.userId));
                operation = "checking session id";
                // Without a session id the service keeps the login endpoint and no session header,
                // and the result is still returned.
                if (!String.IsNullOrEmpty(r.sessionId))
                {
                    operation = "getting server url";
                    // Later calls go to the returned serverUrl and carry the session id in the
                    // header.
                    sfService.Url = r.serverUrl;
                    operation = "setting header";
                    sfService.SessionHeaderValue = new SessionHeader();
                    sfService.SessionHeaderValue.sessionId = r.sessionId;
                }
                return r;
            }
            catch (Exception e) { AddLogRow("Login failed while " + operation + ": " + e.Message, true); throw; }
        }

        /// <summary>
        /// Gives the per-object part of a statement. With Contacts fields "Id, Name", SOSL gives
        /// "Contact(Id, Name, Account.Name), " and SOQL gives "SELECT Id, Name, Account.Name FROM
        /// Contact WHERE ". Module names are the plural configuration names in any case. An unknown
        /// name, or a false Searchable or Queryable flag, gives "".
        /// </summary>
        private string getFields(string module, bool SOSL)
        {
            switch (module.ToLower())
            {
                case "accounts":
                    if (SOSL)
                    {
                        if (sfobjects[(int)Objects.Accounts].Searchable) { return "Account(" + sfobjects[(int)Objects.Accounts].FilterableFields + "), "; }
                    }
                    else
                    {
                        if (sfobjects[(int)Objects.Accounts].Queryable) { return "SELECT " + sfobjects[(int)Objects.Accounts].FilterableFields + " FROM Account WHERE "; }
                    }
                    break;
                case "contacts":
                    if (SOSL)
                    {
                        if (sfobjects[(int)Objects.Contacts].Searchable) { return "Contact(" + sfobjects[(int)Objects.Contacts].FilterableFields + ", Account.Name), "; }
                    }
                    else
                    {
                        if (sfobjects[(int)Objects.Contacts].Queryable) { return "SELECT " + sfobjects[(int)Objects.Contacts].FilterableFields + ", Account.Name FROM Contact WHERE "; }
                    }
                    break;
                case "leads":
                    if (SOSL)
                    {
                        if (sfobjects[(int)Objects.Leads].Searchable) { return "Lead(" + sfobjects[(int)Objects.Leads].FilterableFields + "), "; }
                    }
                    else
                    {
                        if (sfobjects[(int)Objects.Leads].Queryable) { return "SELECT " + sfobjects[(int)Objects.Leads].FilterableFields + " FROM Lead WHERE "; }
                    }
                    break;
                default: break;
            }
            return "";
        }

        /// <summary>
        /// Builds one SOSL statement over phone fields that returns each configured, searchable
        /// object. For example, 123 with accounts and leads and limit 5 gives FIND {123} IN PHONE
        /// FIELDS RETURNING Account(...), Lead(...) LIMIT 5. tel goes inside the braces as given,
        /// so it can hold the OR terms that find builds.
        /// </summary>
        private string buildTelSearch(string tel, int iLimit)
        {
            string sObjects = "FIND {" + tel + "} IN PHONE FIELDS RETURNING ";
            foreach (dbPacket objectType in m_config.get_SubPacket("objects", false).SubPackets)
            {
                sObjects += getFields(objectType.Name, true);
            }
            // Removes the ", " left by the last fragment so that LIMIT follows the last object
            // directly.
            if (sObjects.EndsWith(", ")) { sObjects = sObjects.Remove(sObjects.Length - 2); }
            sObjects = sObjects + " LIMIT " + iLimit;
            return sObjects;
        }

        /// <summary>
        /// name is wrapped in % here, so it matches anywhere in the name. Contacts also match by
        /// account name and leads by company. findByQuery escapes quotes before calling.
        /// </summary>
        private string getWhoFilter(string obj, string name)
        {
            switch (obj.ToLower())
            {
                case "accounts": return "Name LIKE '%" + name + "%'";
                case "contacts": return "Name LIKE '%" + name + "%' OR Account.Name LIKE '%" + name + "%'";
                case "leads": return "Name LIKE '%" + name + "%' OR Company LIKE '%" + name + "%'";
                default: return "";
            }
        }
        /// <summary>
        /// Adds no wildcards itself: findByQuery passes addr already as %word%, and each address
        /// part of the object type is tested with it.
        /// </summary>
        private string getWhereFilter(string obj, string addr)
        {
            switch (obj.ToLower())
            {
                // SOQL like uses % instead of * (SOSL uses *)
                case "accounts": return "BillingStreet LIKE '" + addr + "' OR BillingCity LIKE '" + addr + "' OR BillingState LIKE '" + addr + "' OR BillingPostalCode LIKE '" + addr + "' OR BillingCountry LIKE '" + addr + "' OR ShippingCity LIKE '" + addr + "' OR ShippingStreet LIKE '" + addr + "' OR ShippingState LIKE '" + addr + "' OR ShippingPostalCode LIKE '" + addr + "' OR ShippingCountry LIKE '" + addr + "'";
                case "contacts": return "OtherStreet LIKE '" + addr + "' OR OtherCity LIKE '" + addr + "' OR OtherState LIKE '" + addr + "' OR OtherPostalCode LIKE '" + addr + "' OR OtherCountry LIKE '" + addr + "' OR MailingStreet LIKE '" + addr + "' OR MailingCity LIKE '" + addr + "' OR MailingState LIKE '" + addr + "' OR MailingPostalCode LIKE '" + addr + "' OR MailingCountry LIKE '" + addr + "'";
                case "leads": return "Street LIKE '" + addr + "' OR City LIKE '" + addr + "' OR State LIKE '" + addr + "' OR PostalCode LIKE '" + addr + "' OR Country LIKE '" + addr + "'";
                default: return "";
            }
        }
        /// <summary>
        /// Exact equality, no wildcards, so the word must match the whole field value.
        /// </summary>
        private string getWhatFilter(string obj, string text)
        {
            switch (obj.ToLower())
            {
                case "accounts": return "AccountNumber='" + text + "' OR Website='" + text + "'";
                case "contacts": return "Email='" + text + "' OR Department='" + text + "'";
                case "leads": return "Email='" + text + "' OR Website='" + text + "'";
                default: return "";
            }
        }
        /// <summary>
        /// Compares with LIKE, so any % wildcard must already be in tel. Contacts match on either
        /// phone field.
        /// </summary>
        private string getTelFilter(string obj, string tel)
        {
            switch (obj.ToLower())
            {
                case "accounts": return "Phone LIKE '" + tel + "'";
                case "contacts": return "Phone LIKE '" + tel + "' OR MobilePhone LIKE '" + tel + "'";
                case "leads": return "Phone LIKE '" + tel + "'";
                default: return "";
            }
        }

        /// <summary>
        /// Runs one SOQL query per configured object, in configuration order, requiring every
        /// search word. Each word becomes a parenthesised OR over that object's fields, and these
        /// groups are joined with AND. Results from all objects go into one Entities packet wrapped
        /// in "packet". No rows at all gives a FAILURE/DATAERROR result.
        /// </summary>
        private dbResult findByQuery(string[] whos, string[] wheres, string[] whats, string tel, int limit)
        {
            dbPacket p = null;
            string baseQuery = "";
            QueryResult qr;
            int count = 0;
            foreach (dbPacket cfgObj in m_config.get_SubPacket("objects", false).SubPackets)
            {
                baseQuery = getFields(cfgObj.Name, false);
                if (baseQuery == "") continue; // the object can't be queried
                foreach (string who in whos)
                {
                    // Backslash is doubled first so the backslashes added for quotes are not
                    // doubled again; a'b becomes a\'b in the query text.
                    string n = who.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
                    baseQuery += "(" + getWhoFilter(cfgObj.Name, n) + ") AND ";
                }
                foreach (string where in wheres)
                {
                    string w = where.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
                    // The where word is wrapped in % here, because getWhereFilter adds none.
                    baseQuery += "(" + getWhereFilter(cfgObj.Name, "%" + w + "%") + ") AND ";
                }
                foreach (string what in whats)
                {
                    string t = what.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
                    baseQuery += "(" + getWhatFilter(cfgObj.Name, t) + ") AND ";
                }
                // Cuts the trailing "AND " (4 characters) left by the last filter and keeps the
                // space before LIMIT. When no terms were given, it instead cuts "WHERE ". The limit
                // is shared across objects, so with MaxRows 10 and 7 accounts found, the next
                // object is queried with LIMIT 3.
                baseQuery = baseQuery.Substring(0, baseQuery.Length - (baseQuery.EndsWith("WHERE ") ? 6 : 4)) + "LIMIT " + (limit - count);
                // An INVALID_SESSION_ID fault logs in again and repeats the query once. An expired
                // password, or any other fault, is rethrown to the caller.
                try
                {
                    Utility.DebugLog(name, "Calling service.query " + baseQuery);
                    qr = sfService.query(baseQuery);
                    Utility.DebugLog(name, String.Format("service.query returned: done={0}, queryLocator={1}, records.Length={2}, size={3}",
                        new object[] { qr.done, qr.queryLocator, qr.records == null ? 0 : qr.records.Length, qr.size }));
                }
                catch (System.Web.Services.Protocols.SoapException e)
                {
                    if (e.Code.Name == "INVALID_SESSION_ID")
                    {
                        LoginResult r = login();
                        if (!r.passwordExpired)
                        {
                            Utility.DebugLog(name, "Calling service.query " + baseQuery);
                            qr = sfService.query(baseQuery);
                            Utility.DebugLog(name, String.Format("service.query returned: done={0}, queryLocator={1}, records.Length={2}, size={3}",
                                new object[] { qr.done, qr.queryLocator, qr.records == null ? 0 : qr.records.Length, qr.size }));
                        }
                        else { throw; }
                    }
                    else { throw; }
                }
                // The Entities packet is made only once some query returns records, so a null p at
                // the end means nothing matched.
                if (p == null && qr.records != null)
                {
                    p = new dbPacket("Entities", "");
                }
                // Follows queryLocator batches until the shared limit is reached or the last batch
                // has been read.
                while (qr.records != null)
                {
                    foreach (sObject o in qr.records)
                    {
                        p.SubPackets.Add(getContactForCache(o));
                        count++;
                    }
                    if (count >= limit || qr.queryLocator == null) { break; }
                    Utility.DebugLog(name, "Calling service.queryMore for " + qr.queryLocator);
                    qr = sfService.queryMore(qr.queryLocator);
                    Utility.DebugLog(name, String.Format("service.queryMore returned: done={0}, queryLocator={1}, records.Length={2}, size={3}",
                        new object[] { qr.done, qr.queryLocator, qr.records == null ? 0 : qr.records.Length, qr.size }));
                }
                // Once the limit is reached, the remaining objects are not queried.
                if (count >= limit) { break; }
            }
            if (p == null) { return new dbResult("FAILURE", "DATAERROR", "No results"); }
            dbPacket packet = new dbPacket("packet", "");
            packet.SubPackets.Add(p); 
            return new dbResult("SUCCESS", packet);
        }

        /// <summary>
        /// Gets a list of contacts from CRM database given (partial) details.
        /// Can return one or more entries.
        /// </summary>
        /// <param name="vars">array of name/value pairs containing 
        /// "MaxRows" = maximum number of matching rows (or report "DATA ERROR")
        ///	"who"		Partial details on person triggering search 
        ///	"where"		Partial details on premises of person starting search 
        ///	"what"		Partial details on origin of search 
        ///	"telephone"	Partial or complete telephone number in search 
        ///	"stdAccess"	The IPN used for outbound national calls 
        /// 	"InternationalAccess" = The IPN used for outbound international calls
        ///	"countryCallingCode"	the ITU Recommendation E.123 country calling code for the country from which the call was made 
        /// "CountryCode"	the ISO 3166 code for the country from which the call was made 
        /// </param>
        /// <returns>A dbPacket containing rows of data
        /// </returns>
        protected override dbResult find(dbPacket vars)
        {
            Utility.DebugLog(name, "find: " + vars.OuterXml);
            dbPacket packet = null;
            // MaxRows defaults to 1 and is capped at 200; a non-numeric value makes Int32.Parse
            // throw.
            int limit = Int32.Parse(vars.get_Value("MaxRows", 1).ToString());
            if (limit > 200) { limit = 200; }
            // Words are split on spaces with empty entries dropped, so "a  b" yields two words and
            // two AND groups.
            string[] whos = vars.get_Value("Who", "").ToString().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            string[] wheres = vars.get_Value("Where", "").ToString().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            string[] whats = vars.get_Value("What", "").ToString().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            string tel = "";
            string tmpTel = vars.get_Value("Telephone", "").ToString();
            string sIPN = vars.get_Value("StdAccess", "").ToString();
            string intlIPN = vars.get_Value("InternationalAccess", "").ToString();
            if (String.IsNullOrEmpty(intlIPN))
            {
                AddLogRow("International prefix missing from values. Assuming '00'.");
                intlIPN = "00";
            }
            // A number dialled with the international prefix is rewritten with '+': with prefix
            // 00, 0044207 becomes +44207.
            if (tmpTel.StartsWith(intlIPN))
            {
                tmpTel = "+" + tmpTel.Substring(intlIPN.Length);
            }
            // Keeps only digits and '+', so spaces, dashes and brackets are dropped.
            foreach (char c in tmpTel)
            {
                if (c >= '0' && c <= '9' || c == '+') { tel += c; }
            }
            // The national prefix is cut only from numbers longer than four characters. With sIPN
            // 0, 02079460000 becomes 2079460000; an empty sIPN cuts nothing.
            if (tel.Length > 4 && tel.StartsWith(sIPN)) { tel = tel.Substring(sIPN.Length); }
            // A phone number takes precedence: who, where and what are used only when no digits or
            // '+' remain.
            if (tel != "")
            {
                string countryCallingCode = vars.get_Value("CountryCallingCode", "").ToString();
                string countryCode = vars.get_Value("CountryCode", "").ToString();
                // For country code "mx" the search is the number prefixed with the text 0*, OR the
                // number alone.
                if (countryCode == "mx")
                {
                    string mobileIndicator = "0*";
                    tel = buildTelSearch(mobileIndicator + tel + " OR " + tel, limit);
                }
                else
                {
                    // A number in + form is tried with the international prefix and bare: +44207
                    // becomes 0044207 OR 44207.
                    if (tel.StartsWith("+"))
                    {
                        tel = buildTelSearch(intlIPN + tel.Substring(1) + " OR " + tel.Substring(1), limit);
                    }
                    else
                    {
                        // A national number is tried in four forms. With 2079460000, calling code
                        // 44, international 00 and national 0, this gives 442079460000 OR
                        // 00442079460000 OR 02079460000 OR 2079460000.
                        if (!String.IsNullOrEmpty(countryCallingCode))
                        {
                            tel = buildTelSearch(countryCallingCode + tel + " OR " + intlIPN + countryCallingCode + tel + " OR " + sIPN + tel + " OR " + tel, limit);
                        }
                        else
                        {
                            // Without a calling code the number is tried with and without the
                            // national prefix.
                            tel = buildTelSearch(sIPN + tel + " OR " + tel, limit);
                        }
                    }
                }
            }
            else
            {
                // no tel, use native query
                return findByQuery(whos, wheres, whats, tel, limit);
            }
            SearchResult res;
            try
            {
                Utility.DebugLog(name, "Calling service.search " + tel);
                res = sfService.search(tel);
                Utility.DebugLog(name, String.Format("service.search returned: searchRecords.Length={0}, sforceReserved={1}", 
                    res.searchRecords == null ? 0 : res.searchRecords.Length, res.sforceReserved));
            }
            catch (System.Web.Services.Protocols.SoapException e) 
            { 
                AddLogRow("Search exception: " + e.Code.Name, true);
                // Same recovery as findByQuery: the fault code is logged first, then for
                // INVALID_SESSION_ID the search is repeated once after a new login.
                if (e.Code.Name == "INVALID_SESSION_ID") 
                {
                    LoginResult r = login();
                    if (!r.passwordExpired)
                    {
                        Utility.DebugLog(name, "Calling service.search " + tel);
                        res = sfService.search(tel);
                        Utility.DebugLog(name, String.Format("service.search returned: searchRecords.Length={0}, sforceReserved={1}", 
                            res.searchRecords == null ? 0 : res.searchRecords.Length, res.sforceReserved));
                    }
                    else { throw e; }
                }
                else { throw e; }
            }
            // searchRecords is null when nothing matched. A record whose conversion throws is
            // logged and skipped while the rest are kept.
            if (res.searchRecords != null)
            {
                packet = new dbPacket("Entities", "");
                foreach (SearchRecord sr in res.searchRecords)
                {
                    try
                    {
                        packet.SubPackets.Add(getContactForCache(sr.record));
                    }
                    catch (Exception e) { AddLogRow("Exception processing search result: " + e.Message, true); }
                }
            }

            if (packet == null) { return new dbResult("FAILURE", "DATAERROR", "No results"); }
            dbPacket rp = new dbPacket("packet", "");
            rp.SubPackets.Add(packet);
            Utility.DebugLog(name, "find returns: " + rp.OuterXml);
            return new dbResult("SUCCESS", rp);
        }

        /// <summary>
        /// Gives a field's position in the object's FilterableFields list, which is the order
        /// queries select it in. With "Id, Name, Phone", Name gives 1. An unknown type or field
        /// gives -1.
        /// </summary>
        private int getFieldIndex(string type, string name)
        {
            int o = 0;
            switch (type)
            {
                case "Account": o = (int)Objects.Accounts; break;
                case "Contact": o = (int)Objects.Contacts; break;
                case "Lead": o = (int)Objects.Leads; break;
                default: return -1;
            }
            return Array.IndexOf(sfobjects[o].FilterableFields.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries), name);
        }

        protected override void unload()
        {
            // Logs out only when a session was established, so an unloaded add-in that never
            // logged in makes no call.
            if (sfService != null && sfService.SessionHeaderValue != null && !String.IsNullOrEmpty(sfService.SessionHeaderValue.sessionId))
            {
                Utility.DebugLog(name, "Calling service.logout (no result)");
                sfService.logout();
            }
        }
        /// <summary>
        /// Logs in, then asks describe about the configured objects and fills sfobjects with their
        /// flags, URLs and usable fields. A failure on one field or one object is logged and the
        /// rest continue; any other failure is logged with its step and rethrown.
        /// </summary>
        protected override void load()
        {
            // Enables TLS 1.0, 1.1 and 1.2 for every ServicePointManager connection in the
            // process, before the first request is made.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            sfService = new SforceService();
            string operation = "";
            try
            {
                // login
                operation = "logging in";
                LoginResult r = login();
                operation = "testing password";
                // With an expired password load stops here, without building sfobjects.
                if (r.passwordExpired) { AddLogRow("Load failed because password has expired"); return; }
                AddLogRow("Loaded session");

                operation = "adding objects";
                // The three entries are added in Objects order, so (int)Objects.X indexes each
                // one.
                sfobjects = new List<SFObject>(3);
                sfobjects.Add(new SFObject("Accounts"));
                sfobjects.Add(new SFObject("Contacts"));
                sfobjects.Add(new SFObject("Leads"));

                List<string> names = new List<string>();
                operation = "iterating enabled objects";
                foreach (dbPacket op in m_config.get_SubPacket("objects", false).SubPackets)
                {
                    // Configuration names are plural; dropping the last letter gives the describe
                    // name, e.g. Contacts to Contact.
                    names.Add(op.Name.Substring(0, op.Name.Length - 1));
                }
                operation = "describing objects";
                Utility.DebugLog(name, "Calling service.describeSObjects for " + String.Join(",", names));
                DescribeSObjectResult[] dsr = sfService.describeSObjects(names.ToArray());
                Utility.DebugLog(name, String.Format("service.describeSObjects returned: {0} objects", dsr == null ? 0 : dsr.Length));
                foreach (DescribeSObjectResult s in dsr)
                {
                    try
                    {
                        operation = "switching";
                        int o = 0;
                        switch (s.name)
                        {
                            case "Account": o = (int)Objects.Accounts; break;
                            case "Contact": o = (int)Objects.Contacts; break;
                            case "Lead": o = (int)Objects.Leads; break;
                        }
                        operation = "getting queryable";
                        sfobjects[o].Queryable = s.queryable;
                        operation = "getting retrievable";
                        sfobjects[o].Retrievable = s.retrieveable;
                        operation = "getting searchable";
                        sfobjects[o].Searchable = s.searchable;
                        operation = "getting urls";
                        // With a community URL, the path after the last ".com/" of describe's URL
                        // is put after it, adding a '/' if needed. A community URL C and a detail
                        // URL ending ".com/P" give C/P.
                        string commUrl = m_config.get_Value("CommunityUrl", "").ToString();
                        if (!String.IsNullOrEmpty(commUrl))
                        {
                            if (!commUrl.EndsWith("/")) { commUrl += "/"; }
                            sfobjects[o].URLView = commUrl + s.urlDetail.Substring(s.urlDetail.LastIndexOf(".com/") + 5);
                            sfobjects[o].URLNew = commUrl + s.urlNew.Substring(s.urlNew.LastIndexOf(".com/") + 5);
                        }
                        else
                        {
                            // Without a community URL, a PopUrl setting named after the object,
                            // e.g. PopUrlContacts, overrides the detail URL. The new-record URL
                            // always comes from describe.
                            sfobjects[o].URLView = m_config.get_Value("PopUrl" + sfobjects[o].Name, "").ToString();
                            if (String.IsNullOrEmpty(sfobjects[o].URLView))
                            {
                                sfobjects[o].URLView = s.urlDetail;
                            }
                            sfobjects[o].URLNew = s.urlNew;
                        }
                        string fields = "";
                        operation = "iterating fields";
                        // Keeps only fields that are both filterable and in WantedFields, in the
                        // order describe lists them.
                        foreach (Field f in s.fields)
                        {
                            try
                            {
                                operation = "checking filterable";
                                if (f.filterable)
                                {
                                    operation = "checking WantedFields";
                                    if (sfobjects[o].WantedFields.Contains(", " + f.name + ", "))
                                    {
                                        operation = "appending field";
                                        fields += f.name + ", ";
                                    }
                                }
                            }
                            catch (Exception e) { AddLogRow("Exception " + operation + " (processing field " + f.name + "): " + e.Message, true); }
                        }
                        operation = "cleaning up";
                        // Drops the final ", " so the list can be spliced directly into SELECT and
                        // SOSL clauses.
                        if (fields.EndsWith(", ")) { fields = fields.Substring(0, fields.Length - 2); }
                        operation = "setting FilterableFields";
                        sfobjects[o].FilterableFields = fields;
                        operation = "logging";
                        AddLogRow(String.Format("{4} = Q:{0}, R:{1}, S:{2}, U:'{3}', F:'{5}'",
                            s.queryable, s.retrieveable, s.searchable, s.urlDetail, s.name, fields), true);
                    }
                    catch (Exception e) { AddLogRow("Exception " + operation + " (processing object " + s.name + "): " + e.Message, true); }
                }
            }
            catch (Exception e) 
            {
                // The host sees load fail, with the step named in the log.
                AddLogRow("Load failed because an exception occurred while " + operation + ": " + e.Message, true);
                throw e;
            }
        }

        protected override void initialize()
        {
        }

        protected override void cacheStop()
        {
        }

        /// <summary>
        /// Resets the state cacheRecord reads: no current object, an empty batch and index 0.
        /// cacheObjects becomes a Clone of the configured objects list, and the walk takes from
        /// that queue. mreCaching is set only after this state is ready.
        /// </summary>
        protected override void cacheStart()
        {
            cacheObject = null;
            cacheRecords = new QueryResult();
            cacheRec = 0;
            cacheObjects = new dbPacket();

            cacheObjects = m_config.get_SubPacket("objects", false).Clone("");
            mreCaching.Set();
        }

        /// <summary>
        /// Queries every record of one object with no filter: the SOQL prefix from getFields minus
        /// its trailing " WHERE " (7 characters). For an object that cannot be queried, getFields
        /// gives "" and Remove throws on the negative index; cacheRecord catches this and skips the
        /// object. Session faults get the same single re-login and retry as findByQuery.
        /// </summary>
        private QueryResult getRecords(string @object)
        {
            string sel = getFields(@object, false);
            sel = sel.Remove(sel.Length - 7);
            try
            {
                Utility.DebugLog(name, "Calling service.query " + sel);
                QueryResult r = sfService.query(sel);
                Utility.DebugLog(name, String.Format("service.query returned: done={0}, queryLocator={1}, records.Length={2}, size={3}",
                    r.done, r.queryLocator, r.records == null ? 0 : r.records.Length, r.size));
                return r;
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                if (e.Code.Name == "INVALID_SESSION_ID")
                {
                    LoginResult r = login();
                    if (!r.passwordExpired)
                    {
                        Utility.DebugLog(name, "Calling service.query " + sel);
                        QueryResult q = sfService.query(sel);
                        Utility.DebugLog(name, String.Format("service.query returned: done={0}, queryLocator={1}, records.Length={2}, size={3}",
                            q.done, q.queryLocator, q.records == null ? 0 : q.records.Length, q.size));
                        return q;
                    }
                    else { throw e; }
                }
                else { throw e; }
            }
        }
        /// <summary>
        /// Reads a field by its position among the record's Any elements, as getFieldIndex gives
        /// it. An unknown field or a null element gives "". A position past the array's end throws,
        /// which getContactForCache catches.
        /// </summary>
        private string getFieldVal(sObject obj, string name)
        {
            int o = getFieldIndex(obj.type, name);
            if (o != -1)
            {
                XmlElement xe = obj.Any[o];
                if (xe != null)
                {
                    return xe.InnerText;
                }
            }
            return "";
        }

        /// <summary>
        /// Maps one record to the packet the host reads, named after its type. Common values are Id
        /// as "Type:Id" (the key getContactData and buildURL take apart), OriginalId and ShowURI,
        /// followed by per-type name, contact type, phone, town and email. A failing step is logged
        /// with its op label, and the packet built so far is still returned. Other types get only
        /// the common values.
        /// </summary>
        private dbPacket getContactForCache(sObject o)
        {
            string op = "";
            dbPacket p = new dbPacket(o.type, "");
            try
            {
                op = "type:id";
                p.set_Value("Id", null, o.type + ":" + o.Id);
                op = "id";
                p.set_Value("OriginalId", null, o.Id);
                op = "url";
                p.set_Value("ShowURI", null, buildURL(p.get_Value("Id", null).ToString()));
                switch (o.type)
                {
                    case "Account":
                        op = "A.name";
                        p.set_Value("CompanyName", null, getFieldVal(o, "Name"));
                        p.set_Value("ContactType", null, "Company");
                        dbPacket tpkt = new dbPacket("Telephone", "");
                        op = "A.phone";
                        tpkt.set_Value("Phone", null, getFieldVal(o, "Phone"));
                        p.SubPackets.Add(tpkt);
                        dbPacket apkt = new dbPacket("Address", "");
                        dbPacket bpkt = new dbPacket("Business", "");
                        op = "A.billingcity";
                        bpkt.set_Value("Town", null, getFieldVal(o, "BillingCity"));
                        apkt.SubPackets.Add(bpkt);
                        p.SubPackets.Add(apkt);
                        op = "A.type";
                        p.set_Value("Object", null, o.type);
                        break;
                    case "Contact":
                        op = "C.salutation name";
                        string fullname = (getFieldVal(o, "Salutation") + " " + getFieldVal(o, "Name")).Trim();
                        p.set_Value("ContactName", null, fullname);
                        op = "C.sf:Account";
                        // The account's name arrives nested inside the sf:Account element, so it
                        // is found by element name rather than by position.
                        XmlElement xeA = Array.Find(o.Any, delegate (XmlElement e) { return e.Name == "sf:Account"; });
                        if (xeA != null)
                        {
                            op = "C.sf:Name";
                            xeA = xeA["sf:Name"];
                            if (xeA != null)
                            {
                                op = "C.[CompanyName]";
                                p.set_Value("CompanyName", null, xeA.InnerText);
                            }
                        }
                        p.set_Value("ContactType", null, "Contact");
                        tpkt = new dbPacket("Telephone", "");
                        op = "C.phone";
                        tpkt.set_Value("Phone", null, getFieldVal(o, "Phone"));
                        op = "C.mobilephone";
                        tpkt.set_Value("Mobile", null, getFieldVal(o, "MobilePhone"));
                        p.SubPackets.Add(tpkt);
                        apkt = new dbPacket("Address", "");
                        bpkt = new dbPacket("Business", "");
                        op = "C.mailingcity";
                        bpkt.set_Value("Town", null, getFieldVal(o, "MailingCity"));
                        apkt.SubPackets.Add(bpkt);
                        p.SubPackets.Add(apkt);
                        op = "C.email";
                        p.set_Value("Email", null, getFieldVal(o, "Email"));
                        op = "C.type";
                        p.set_Value("Object", null, o.type);
                        break;
                    case "Lead":
                        op = "L.salutation name";
                        fullname = (getFieldVal(o, "Salutation") + " " + getFieldVal(o, "Name")).Trim();
                        p.set_Value("ContactName", null, fullname);
                        // Leads are marked as Company, like accounts, yet also carry a
                        // ContactName.
                        p.set_Value("ContactType", null, "Company");
                        op = "L.company";
                        p.set_Value("CompanyName", null, getFieldVal(o, "Company"));
                        tpkt = new dbPacket("Telephone", "");
                        op = "L.phone";
                        tpkt.set_Value("Phone", null, getFieldVal(o, "Phone"));
                        op = "L.mobile";
                        tpkt.set_Value("Mobile", null, getFieldVal(o, "MobilePhone"));
                        p.SubPackets.Add(tpkt);
                        apkt = new dbPacket("Address", "");
                        bpkt = new dbPacket("Business", "");
                        op = "L.city";
                        bpkt.set_Value("Town", null, getFieldVal(o, "City"));
                        apkt.SubPackets.Add(bpkt);
                        p.SubPackets.Add(apkt);
                        op = "L.email";
                        p.set_Value("Email", null, getFieldVal(o, "Email"));
                        op = "L.type";
                        p.set_Value("Object", null, o.type);
                        break;
                }
            }
            catch (Exception e) { AddLogRow("Exception getting contact (" + op + "): " + e.Message, true); }
            return p;
        }

        /// <summary>
        /// Current record for cache.
        /// </summary>
        /// <returns>A dbPacket containing data about one record
        /// </returns>
        protected override dbResult cacheRecord()
        {
            // Loops until it has a record or the queue is empty. With Accounts and Leads
            // configured, the first call takes Accounts, queries it and returns record 0. Later
            // calls return records 1, 2 and so on, fetch further batches through queryMore, and
            // then move on to Leads. Once the queue is empty the result is Eof=1.
            dbPacket p = null;
            while (p == null)
            {
                if (cacheObject == null)
                {
                    if (cacheObjects.SubPackets.Count == 0)
                    {
                        return new dbResult("SUCCESS", new dbValues("Eof=1"));
                    }
                    cacheObject = cacheObjects.SubPackets[0].Name;
                    cacheObjects.Remove(cacheObjects.SubPackets[0]);
                    cacheRecords = new QueryResult();
                    try
                    {
                        cacheRecords = getRecords(cacheObject);
                    }
                    catch (Exception e)
                    {
                        // A failed query is logged and the object skipped, so the loop goes on
                        // with the next one.
                        AddLogRow("Failed to get records. Exception: " + e.Message);
                        cacheObject = null;
                        continue;
                    }
                    cacheRec = 0;
                }
                // The batch is used up but the server has more, so the next batch replaces it and
                // the index restarts at 0.
                if ((cacheRecords.records == null || cacheRec >= cacheRecords.records.Length) && cacheRecords.queryLocator != null)
                {
                    Utility.DebugLog(name, "Calling service.queryMore for " + cacheRecords.queryLocator);
                    cacheRecords = sfService.queryMore(cacheRecords.queryLocator);
                    Utility.DebugLog(name, String.Format("service.queryMore returned: done={0}, queryLocator={1}, records.Length={2}, size={3}",
                        cacheRecords.done, cacheRecords.queryLocator, cacheRecords.records == null ? 0 : cacheRecords.records.Length, cacheRecords.size));
                    cacheRec = 0;
                }
                // No records left for this object: clearing cacheObject makes the next pass take
                // the next object from the queue.
                if (cacheRecords.records == null || cacheRec >= cacheRecords.records.Length)
                {
                    cacheObject = null;
                }
                else
                {
                    p = getContactForCache(cacheRecords.records[cacheRec]);
                    // Advances the cursor so the next call returns the following record.
                    cacheRec++;
                }
            }
            return new dbResult("SUCCESS", p);
        }

    }
}
