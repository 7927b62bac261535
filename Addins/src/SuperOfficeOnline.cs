/*
 * Connects the contact lookup host to a CRM web API over OAuth2 and REST, for live searches,
 * single-record fetches, a record-by-record cache export and opening a record in the browser.
 * LoadCore must run first: it builds the OAuth client from the stored configuration, then the REST
 * client whose base URL comes from the identity token. Every API call goes through doRequest,
 * which checks the token, retries once after a 401 and wraps failures in AddinException. Record
 * ids take the form "0:<id>" for companies and "1:<id>" for persons, and FindCore,
 * GetContactDataCore, CacheRecordCore and ActionShowContact all produce or parse that prefix.
 */
namespace Addins
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Net.Http;
	using System.Windows.Forms;
	using ContactHelper;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using RestSharp;
	using RestSharp.Authenticators;
	using UCClient;
	using static Properties.Resources;

	public class SuperOfficeOnline : ContactsBase
	{
		/// <summary>
		/// Member names match the subpacket names under the "entities" config packet, but the code
		/// compares those names as literal strings, not through this enum.
		/// </summary>
		public enum Entity
		{
			Companies,
			Contacts
		}
		/// <summary>
		/// Cast from the stored "Environment" integer in LoadCore, so the numeric order matters: 0
		/// is Production, which is also the default.
		/// </summary>
		internal enum Environments
		{
			Production,
			Stage,
			Development
		}
		internal enum InterRestrictionOperator
		{
			None = 0,
			And,
			Or,
		}
		/// <summary>
		/// Shared across instances; used only to fetch the OAuth discovery document.
		/// </summary>
		private static readonly HttpClient http = new HttpClient();
		private static readonly string AppSecretToken = "YOUR_SUPEROFFICE_CLIENT_SECRET";
		private static readonly string AppId = "YOUR_SUPEROFFICE_CLIENT_ID";
		private dbPacket _configControls;
		/// <summary>
		/// Primary keys still to be exported for the entity at the head of cacheEntities;
		/// CacheRecordCore takes them from the front.
		/// </summary>
		private List<int> cacheIds;
		/// <summary>
		/// Working list of entity subpackets for the cache run; the first subpacket is the entity
		/// being exported and is removed once its ids are exhausted.
		/// </summary>
		private dbPacket cacheEntities;
		private OAuthClient oauth;
		private IRestClient client;

		protected override dbPacket ConfigurationControls
		{
			get
			{
				if (_configControls == null)
				{
					// Built once on first access and reused.
					_configControls = new dbPacket(XmlHelper.StringToElement("<ConfigurationControls><Page1><Id>ConfigSuperOffice</Id><Name>Configuration</Name></Page1></ConfigurationControls>"));
				}

				return _configControls;
			}
		}

		protected override string Name
		{
			get { return SuperOfficeOnline_Name; }
		}

		protected override Icon Icon => Properties.Resources.SuperOfficeOnline;

		protected override object GetPropertyCore(string name)
		{
			// Matching is case-insensitive, and a null name falls through to the default.
			switch (name?.ToUpperInvariant())
			{
				case "CONFIGSUPEROFFICE":
					// The config page is created lazily and the same instance is returned on later
					// calls.
					if (ConfigPage == null) ConfigPage = new ConfigSuperOfficeWeb();
					return this.ConfigPage;

				case "CAPABILITIES":
					return new dbPacket("Capabilities", "Cache=Yes,Live=Yes");

				default:
					return null;
			}
		}

		protected override dbResult ActionShowContact(string id)
		{
			// Expects "prefix:id"; for "1:42", parts is ["1","42"]. Without a colon the single
			// part fails the length check below.
			string[] parts = id.Split(':');
			if (2 > parts.Length) return new dbResult("FAILURE", "MISSINGPARAMETER", "Contact id not valid");

			// Turns the REST base URL into the web client's page URL, then a prefix of "1" builds
			// a person link and any other prefix builds a company link, e.g. "1:42" ends in
			// "person_id=42".
			string s = client.BaseUrl.ToString().Replace(@"/api/", @"/default.aspx");
			if ("1" == parts[0]) s += "?person.main.minimonth.personprojectarchive?person_id=";
			else s += "?contact.main.miniselectionmembers.personarchive?contact_id=";

			s += parts[1];

			// Hands the URL to the shell, which opens it with the default handler.
			System.Diagnostics.Process.Start(s.ToString());

			return ErrSuccess;
		}

		protected override void CacheStartCore()
		{
			// Takes the configured entity list for this run; CacheRecordCore consumes it from the
			// front.
			cacheEntities = this.Config.get_SubPacket("entities").Clone("");
			getCacheIdsForNextEntity();
		}

		/// <summary>
		/// Loads every primary key for the entity at the head of cacheEntities into a fresh
		/// cacheIds. Companies read the FindContact archive and Contacts read Person; any other
		/// name or an empty list leaves cacheIds empty, which CacheRecordCore treats as a finished
		/// entity.
		/// </summary>
		private void getCacheIdsForNextEntity()
		{
			cacheIds = new List<int>();
			string tableName = "";
			if ("Companies".Equals(cacheEntities.SubPackets.FirstOrDefault()?.Name)) tableName = "FindContact";
			else if ("Contacts".Equals(cacheEntities.SubPackets.FirstOrDefault()?.Name)) tableName = "Person";
			if (string.IsNullOrEmpty(tableName)) return;


			int pageIndex = 0;
			JArray rows;
			// Pages of 1000 rows are requested until a short page arrives: 2500 records take pages
			// 0, 1 and 2 (1000, 1000, 500). Exactly 1000 records costs one extra request that
			// returns 0 rows.
			do
			{
				rows = doRequest("v1/Agents/Find/FindFromRestrictionsColumns", Method.POST, new
				{
					Restrictions = new[] { new ArchiveRestrictionInfo("getAllRows", "equals", "1") },
					Name = tableName,
					Columns = new string[0],
					MaxRows = 1000,
					PageIndex = pageIndex,
				})["ArchiveRows"] as JArray ?? new JArray();
				cacheIds.AddRange(from JObject ar in rows select (int)ar["PrimaryKey"]);
				pageIndex++;
			} while (1000 <= rows.Count);
		}

		/// <summary>
		/// Keeps the REST client's bearer header in step with the OAuth client. The cast requires
		/// the authenticator set in createClient, and a new authenticator is built only when the
		/// access token has changed.
		/// </summary>
		private static void tokenChanged(IRestClient client, OAuthTokens tokens)
		{
			string clientAuthenticatorAccessToken = ((OAuth2AuthorizationRequestHeaderAuthenticator)client.Authenticator).AccessToken;
			if (tokens.AccessToken != clientAuthenticatorAccessToken)
			{
				client.Authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(tokens.AccessToken, tokens.AccessTokenType);
			}
		}

		/// <summary>
		/// Sends one JSON request and returns the parsed body. A 401 triggers one refresh and one
		/// retry; a second 401 is not retried, and its body is parsed like any other.
		/// </summary>
		private JObject doRequest(string resource, Method method, object content)
		{
			var request = new RestRequest(resource, method);
			request.AddJsonBody(content);
			try
			{
				// Runs before every request so a token renewed inside the OAuth client reaches the
				// REST client through tokenChanged.
				oauth.CheckAccessToken();
				tokenChanged(client, oauth.OAuthTokens);
				IRestResponse response = client.Execute(request);
                if (System.Net.HttpStatusCode.Unauthorized == response.StatusCode)
                {
                    Utility.DebugLog(nameof(SuperOfficeOnline), $"{resource} returned {response.StatusCode}: {response.Content}");
                    
                    oauth.RefreshAccessToken();
                    
                    tokenChanged(client, oauth.OAuthTokens);
                    response = client.Execute(request);
                    
                    Utility.DebugLog(nameof(SuperOfficeOnline), $"After refreshing token, {resource} returned {response.StatusCode}");
                }

				// Content that is empty or not a JSON object makes Parse throw, and that also ends
				// up as the AddinException below.
				return JObject.Parse(response.Content);
			}
			catch (Exception x)
			{
				// Every failure, whether token handling, transport or parsing, reaches callers as
				// this single exception type with the cause kept as the inner exception.
				throw new AddinException("Server did not return a valid response", x);
			}
		}

		protected override dbResult CacheRecordCore()
		{
			// CacheStart must run first; both fields are null until then.
			if (cacheIds == null || cacheEntities == null) return new dbResult("FAILURE", "WRONGSTATE", "CacheStart has not been called");

			// When the current entity has no ids left, its subpacket is dropped and the next
			// entity's ids are loaded. The loop also skips entities that yield no ids, and returns
			// EndOfCache once no subpackets remain.
			while (0 == cacheIds.Count)
			{
				cacheEntities.SubPackets.FirstOrDefault()?.RemoveFromParent();
				if (0 == cacheEntities.SubPackets.Count) return EndOfCache;

				getCacheIdsForNextEntity();
			}

			int id = cacheIds[0];
			cacheIds.RemoveAt(0);

			var data = new dbPacket();
			// The entity name picks the id prefix, so a company key 17 becomes "0:17" and a person
			// key 17 becomes "1:17", then the full record is fetched.
			if ("Companies".Equals(cacheEntities.SubPackets[0].Name)) data = GetContactDataCore("0:" + id);
			else if ("Contacts".Equals(cacheEntities.SubPackets[0].Name)) data = GetContactDataCore("1:" + id);
			return new dbResult("SUCCESS", data);
		}

		protected override void CacheStopCore()
		{
			// Requires a prior CacheStart, because cacheIds is null before then.
			cacheIds.Clear();
			cacheEntities = new dbPacket();
		}

		/// <summary>
		/// Serialized as one element of the Restrictions array in the find request body, so
		/// property names are sent as written.
		/// </summary>
		internal class ArchiveRestrictionInfo
		{
			public string Name { get; set; }
			public string Operator { get; set; }
			public string[] Values { get; set; }
			public string[] DisplayValues { get; set; }
			public bool IsActive { get; set; }
			public ArchiveRestrictionInfo[] SubRestrictions { get; set; }
			/// <summary>
			/// In the restriction builders, 1 opens a bracketed group at a restriction and -1
			/// closes it.
			/// </summary>
			public int InterParenthesis { get; set; }
			public InterRestrictionOperator InterOperator { get; set; }
			public int UniqueHash { get; set; }

			internal ArchiveRestrictionInfo(string name, string oper, params string[] value)
			{
				// Both constructors set the same defaults: active, joined with And, and a hash
				// taken from a fresh Guid.
				this.IsActive = true;
				this.InterOperator = InterRestrictionOperator.And;
				this.UniqueHash = Guid.NewGuid().GetHashCode();

				this.Name = name;
				this.Operator = oper;
				this.Values = value;
			}
			
			/// <summary>
			/// Accepts numeric values and sends them as their decimal strings, so 16384 becomes
			/// "16384".
			/// </summary>
			internal ArchiveRestrictionInfo(string name, string oper, params int[] value)
			{
				this.IsActive = true;
				this.InterOperator = InterRestrictionOperator.And;
				this.UniqueHash = Guid.NewGuid().GetHashCode();
				
				this.Name = name;
				this.Operator = oper;
				this.Values = value.Select(i => i.ToString()).ToArray();
			}
		}

		/// <summary>
		/// Builds company search restrictions, one block per filled-in search field; the blocks are
		/// joined with the default And, and fields left empty add nothing.
		/// </summary>
		private static IEnumerable<ArchiveRestrictionInfo> getContactRestrictions(SearchParameters search)
		{
			var restrictions = new List<ArchiveRestrictionInfo>();
			if (!string.IsNullOrEmpty(search.Telephone?.Number))
			{
				// The phone match and the phone type check are bracketed together; the significant
				// number is searched, though the test for presence uses Number.
				restrictions.Add(new ArchiveRestrictionInfo(
					"contact.(phone->owner_id).searchPhoneNumber",
					"contains",
					search.Telephone.SignificantNumber) { InterParenthesis = 1 }
				);
				restrictions.Add(new ArchiveRestrictionInfo(
					"contact.(phone->owner_id).ptype_idx",
					"less",
					16384) { InterParenthesis = -1 }
				);
			}

			// Every name is sent as a value of one contains restriction.
			if (search.Names.Any())
			{
				restrictions.Add(new ArchiveRestrictionInfo(
					"contact.name",
					"contains",
					search.Names.ToArray())
				);
			}

			if (search.Places.Any())
			{
				// A place must match at least one of the seven address fields: Or links zipcode
				// through address2, and the group opened at zipcode closes at address3.
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).atype_idx", "less", 16384));
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).zipcode", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or, InterParenthesis = 1 });
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).city", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).state", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).county", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).address1", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).address2", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("contact.(address->owner_id).address3", "contains", search.Places.ToArray()) { InterParenthesis = -1 });
			}

			if (!string.IsNullOrEmpty(search.Email))
			{
				restrictions.Add(new ArchiveRestrictionInfo("contact.emailAddress", "contains", search.Email));
			}

			if (search.Words.Any())
			{
				restrictions.Add(new ArchiveRestrictionInfo(
					"contact.(url->contact_id).url_address",
					"contains",
					search.Words.ToArray())
				);
			}

			return restrictions;
		}

		/// <summary>
		/// Mirrors getContactRestrictions on the person table, with fullname for names and
		/// "greater" instead of "less" for both type index checks.
		/// </summary>
		private static IEnumerable<ArchiveRestrictionInfo> getPersonRestrictions(SearchParameters search)
		{
			var restrictions = new List<ArchiveRestrictionInfo>();
			if (!string.IsNullOrEmpty(search.Telephone?.Number))
			{
				restrictions.Add(new ArchiveRestrictionInfo(
					"person.(phone->owner_id).searchPhoneNumber",
					"contains",
					search.Telephone.SignificantNumber) { InterParenthesis = 1 }
				);
				restrictions.Add(new ArchiveRestrictionInfo(
					"person.(phone->owner_id).ptype_idx",
					"greater",
					16384) { InterParenthesis = -1 }
				);
			}

			if (search.Names.Any())
			{
				restrictions.Add(new ArchiveRestrictionInfo(
					"person.fullname",
					"contains",
					search.Names.ToArray())
				);
			}

			if (search.Places.Any())
			{
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).atype_idx", "greater", 16384));
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).zipcode", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or, InterParenthesis = 1 });
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).city", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).state", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).county", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).address1", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).address2", "contains", search.Places.ToArray()) { InterOperator = InterRestrictionOperator.Or });
				restrictions.Add(new ArchiveRestrictionInfo("person.(address->owner_id).address3", "contains", search.Places.ToArray()) { InterParenthesis = -1 });
			}

			if (!string.IsNullOrEmpty(search.Email))
			{
				restrictions.Add(new ArchiveRestrictionInfo("person.emailAddress", "contains", search.Email));
			}

			if (search.Words.Any())
			{
				restrictions.Add(new ArchiveRestrictionInfo(
					"person.(url->person_id).url_address",
					"contains",
					search.Words.ToArray())
				);
			}

			return restrictions;
		}

		/// <summary>
		/// Each inner array is one address line; its non-empty Value parts are joined with a
		/// trailing space, so [{Value:"Main St"},{Value:"5"}] gives "Main St 5 ". Returns null when
		/// no line has any text.
		/// </summary>
		private static Address getAddress(JArray[] localizedAddress)
		{
			var address = new Address();
			if (localizedAddress != null)
			{
				foreach (JArray addr in localizedAddress)
				{
					string strAddress = "";
					foreach (JToken part in addr)
					{
						if (!string.IsNullOrEmpty(getValue(part, "Value", "")))
						{
							strAddress += getValue(part, "Value", "") + " ";
						}
					}
					if (!string.IsNullOrEmpty(strAddress))
					{
						address.AddStreet(strAddress);
					}
				}
			}
			return (0 < address.Street.Count) ? address : null;
		}

		/// <summary>
		/// Fetches each company id in turn and maps it to a Contact with prefix "0:". Failed
		/// lookups are logged and skipped, and the loop stops when the list reaches need; a need of
		/// 0 or less never matches, so every id is fetched.
		/// </summary>
		private IEnumerable<Contact> getContactsForUC(IEnumerable<int> ids, int need)
		{
			var list = new List<Contact>();
			if (ids != null) foreach (int i in ids)
			{
				JObject contact = doRequest($"v1/Contact/{i}", Method.GET, null);
				if (contact == null || getValue(contact, "Error", false))
				{
					AddLogRow("Failed to get contact " + i + ". " + (getValue<string>(contact, "Message", contact?.ToString() ?? "No result")));
					continue;
				}

				var result = new Contact();
				// Falls back to the requested id when the response has no ContactId.
				result.OriginalId = getValue(contact, "ContactId", i).ToString();
				result.Id = $"0:{result.OriginalId}";
				if (getValue<JArray>(contact, "Address.LocalizedAddress", new JArray()) != null)
				{
					Address a = getAddress(getValue<JArray[]>(contact, "Address.LocalizedAddress", new JArray[0]));
					if (a != null) result.Addresses.Add(a);
				}
				result.CompanyName = getValue(contact, "Name", "");
				// Email values are added even when empty, unlike the person mapping.
				foreach (JToken j in getValue<JArray>(contact, "Emails", new JArray()))
				{
					result.Emails.Add(getValue(j, "Value", ""));
				}
				foreach (JToken j in getValue<JArray>(contact, "Phones", new JArray()))
				{
					result.Telephones.Add(new TelephoneNumber(
						getValue(j, "Description", "Phone"),
						getValue(j, "Value", ""))
					);
				}
				// Only the first non-empty URL is kept.
				foreach (JToken j in getValue<JArray>(contact, "Urls", new JArray()))
				{
					if (!string.IsNullOrEmpty(getValue(j, "Value", "")))
					{
						result.Web = getValue(j, "Value", "");
						break;
					}
				}
				list.Add(result);

				if (list.Count == need) break;
			}
			return list;
		}

		/// <summary>
		/// Path is a JSON path such as "Contact.Address.LocalizedAddress". A null object or a
		/// missing token returns defaultValue; a present token is converted to T, and that throws
		/// if it does not fit.
		/// </summary>
		private static T getValue<T>(JToken obj, string path, T defaultValue)
		{
			var result = obj?.SelectToken(path);
			return result == null ? defaultValue : result.ToObject<T>();
		}

		/// <summary>
		/// Same flow as getContactsForUC for person ids, with prefix "1:" and both the person and
		/// the company name filled in.
		/// </summary>
		private IEnumerable<Contact> getPersonsForUC(IEnumerable<int> ids, int need)
		{
			var list = new List<Contact>();
			if (ids != null) foreach (int i in ids)
			{
				JObject person = doRequest($"v1/Person/{i}", Method.GET, null);
				if (person == null || getValue(person, "Error", false))
				{
					AddLogRow("Failed to get contact " + i + ". " + getValue<string>(person, "Message", person?.ToString() ?? "No result"));
					continue;
				}

				var result = new Contact();
				result.OriginalId = getValue(person, "PersonId", i).ToString();
				result.Id = $"1:{result.OriginalId}";
				result.ContactName = getValue(person, "FullName", "");
				result.CompanyName = getValue(person, "Contact.Name", "");

				// When UsePersonAddress is true the person's own address is used; otherwise the
				// company's address is used. Exactly one of the two blocks runs.
				bool usesAddress = getValue(person, "UsePersonAddress", false);
				if (usesAddress && getValue<JArray[]>(person, "Address.LocalizedAddress", new JArray[0]) != null)
				{
					Address address = getAddress(getValue<JArray[]>(person, "Address.LocalizedAddress", new JArray[0]));
					if (address != null)
						result.Addresses.Add(address);
				}
				if (!usesAddress && getValue<JArray[]>(person, "Contact.Address.LocalizedAddress", new JArray[0]) != null)
				{
					Address address = getAddress(getValue<JArray[]>(person, "Contact.Address.LocalizedAddress", new JArray[0]));
					if (address != null)
						result.Addresses.Add(address);
				}

				foreach (JToken j in getValue<JArray>(person, "Emails", new JArray()))
				{
					string value = getValue(j, "Value", "");
					if (!string.IsNullOrEmpty(value))
						result.Emails.Add(getValue(j, "Value", ""));
				}
				// Phones are collected from five typed arrays in this order, skipping empty
				// values; "Internet" is used when an entry has no Description.
				foreach (var type in new[] { "Internet", "Mobile", "Office", "Other", "Private" })
				{
					foreach (JToken j in getValue<JArray>(person, $"{type}Phones", new JArray()))
					{
						string value = getValue(j, "Value", "");
						if (!string.IsNullOrEmpty(value))
							result.Telephones.Add(new TelephoneNumber(getValue(j, "Description", "Internet"), value));
					}
				}
				// No break here, so the last non-empty URL wins.
				foreach (JToken j in getValue<JArray>(person, "Urls", new JArray()))
				{
					if (!string.IsNullOrEmpty(getValue(j, "Value", "")))
					{
						result.Web = getValue(j, "Value", "");
					}
				}
				list.Add(result);

				if (list.Count == need) break;
			}
			return list;
		}

		/// <summary>
		/// Runs the restrictions against the "Dynamic" archive with the same 1000-row paging as the
		/// cache loader. The HashSet drops ids repeated across rows or pages, and its order is not
		/// guaranteed.
		/// </summary>
		private IEnumerable<int> findMatchingIds(IEnumerable<ArchiveRestrictionInfo> restrictions)
		{
			int pageIndex = 0; JArray rows;
			var ids = new HashSet<int>();
			do
			{
				rows = doRequest("v1/Agents/Find/FindFromRestrictionsColumns", Method.POST, new
				{
					Restrictions = restrictions,
					Name = "Dynamic",
					Columns = new string[0],
					MaxRows = 1000,
					PageIndex = pageIndex,
				})["ArchiveRows"] as JArray ?? new JArray();
				foreach (JObject ar in rows) ids.Add((int)ar["PrimaryKey"]);
				pageIndex++;
			} while (1000 <= rows.Count);
			return ids;
		}

		/// <summary>
		/// Reads the discovery document for the environment and blocks on the result. Endpoints
		/// missing from it fall back to URLs built from the subdomain. The authorize URL keeps {0}
		/// and {1} for the client id and redirect URI.
		/// </summary>
		internal static OAuthClient createOAuthClient(Environments environment, IWin32Window owner)
		{
			var subdomain = GetEnvironmentSubdomain(environment);
			var json = http.GetStringAsync(string.Format(Properties.Settings.Default.SuperOfficeDiscoveryUrl, subdomain)).Result;
			var discoveryDoc = JObject.Parse(json);

			return new OAuthClient()
			{
				AddinIcon = Properties.Resources.SuperOfficeOnline,
				AddinName = SuperOfficeOnline_Name,
				AuthorizeUrl = new Uri(((string)discoveryDoc["authorization_endpoint"] ?? $"https://{subdomain}.superoffice.com/login/common/oauth/authorize") + "?response_type=code&response_mode=form_data&scope=openid&client_id={0}&redirect_uri={1}"),
				TokenUrl = new Uri((string)discoveryDoc["token_endpoint"] ?? $"https://{subdomain}.superoffice.com/login/common/oauth/tokens"),
				RedirectUri = new Uri("https://localhost.galnotec.net:21083/superoffice/"),
				IncludeRedirectUriInRefresh = true,
				ClientSecret = AppSecretToken,
				ClientId = AppId,
				QuitSession = true,
				Owner = owner,
			};
		}

		/// <summary>
		/// Companies are searched first and may use the full limit; persons are searched only if
		/// room is left, and receive only the remaining count, so with Limit 10 and 7 companies at
		/// most 3 persons are added.
		/// </summary>
		protected override dbResult FindCore(SearchParameters search)
		{
			var result = new SearchResults();
			if (Config.get_SubPacket("entities").HasSubPacket("Companies"))
			{
				IEnumerable<ArchiveRestrictionInfo> restrictions = getContactRestrictions(search);
				IEnumerable<int> ids = findMatchingIds(restrictions);
				foreach (Contact c in getContactsForUC(ids, search.Limit)) result.Add(c);
			}

			if (Config.get_SubPacket("entities").HasSubPacket("Contacts") && search.Limit > result.Count)
			{
				IEnumerable<ArchiveRestrictionInfo> restrictions = getPersonRestrictions(search);
				IEnumerable<int> ids = findMatchingIds(restrictions);
				foreach (Contact c in getPersonsForUC(ids, search.Limit - result.Count)) result.Add(c);
			}

			return result;
		}

		protected override dbPacket GetContactDataCore(string id)
		{
			// Splits at the first colon: "0:17" gives type "0" and id 17. A missing colon makes
			// Substring throw, a non-numeric id makes int.Parse throw, and an unknown prefix
			// returns null.
			string type = id.Substring(0, id.IndexOf(':'));
			int i = int.Parse(id.Substring(id.IndexOf(':') + 1));

			if ("0".Equals(type))
			{
				return getContactsForUC(new[] { i }, 1).FirstOrDefault()?.Packet;
			}
			else if ("1".Equals(type))
			{
				return getPersonsForUC(new[] { i }, 1).FirstOrDefault()?.Packet;
			}
			else return null;
		}

		/// <summary>
		/// Order matters: the config id must parse as a Guid, the OAuth client is created and
		/// loaded with it, and only then can createClient refresh tokens and find the API URL.
		/// </summary>
		protected override void LoadCore()
		{
			Guid configId;
			string v = Config.get_Value("ConfigId")?.ToString();
			if (!Guid.TryParse(v, out configId)) throw new AddinException("Addin has not been configured");
			// No owner window is passed, and a missing Environment value reads as 0 (Production).
			oauth = createOAuthClient((Environments) Convert.ToInt32(Config.get_Value("Environment", 0)), null);
			oauth.Load(configId);
			client = createClient(oauth);
		}

		internal static string GetEnvironmentSubdomain(Environments env)
		{
			// Stage maps to "qaonline", Production to "online", and every other value, including
			// Development, to "sod".
			return Environments.Stage == env ? "qaonline" : (Environments.Production == env ? "online" : "sod");
		}

		/// <summary>
		/// Refreshes the token on creation and reads the web API base URL from a claim in the
		/// id_token payload. The authenticator is seeded from the refreshed tokens, which
		/// tokenChanged compares against later.
		/// </summary>
		internal static RestClient createClient(OAuthClient oauth)
		{
			var tokens = oauth.RefreshAccessToken();
			var id_token = Utility.GetJwtPayload((string)tokens["id_token"]);
			return new RestClient((string)id_token["http://schemes.superoffice.net/identity/webapi_url"])
			{
				Authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(oauth.OAuthTokens.AccessToken, oauth.OAuthTokens.AccessTokenType)
			};
		}
	}
}
