/*
 * Hubspot add-in that reads contacts and companies through the REST API and converts them to
 * ContactHelper.Contact packets. LoadCore decrypts the API key, builds the shared RestClient and
 * looks up the portal id. Caching runs CacheStartCore, then CacheRecordCore until it returns
 * EndOfCache, then CacheStopCore, and pages through one entity at a time. getContact creates ids
 * of the form "Contacts:vid" or "Companies:companyId". GetContactDataCore and ActionShowContact
 * split those ids back apart at the first colon.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Addins.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using UCClient;

namespace Addins
{
	public class Hubspot : ContactsBase
	{
		public enum Entity
		{
			Contacts,
			Companies
		}

		/// <summary>
		/// Created by LoadCore with hapikey as a default parameter and shared by every later
		/// request.
		/// </summary>
		private RestClient client;
		/// <summary>
		/// Taken from integrations/v1/me in LoadCore and placed in the browser URLs built by
		/// ActionShowContact.
		/// </summary>
		private string portalId;

		private dbPacket _configControls;
		/// <summary>
		/// The current page of records; null means no page is loaded and makes CacheRecordCore move
		/// on to the next entity.
		/// </summary>
		private JArray cacheRecords = null;
		private int cacheIndex;
		/// <summary>
		/// Queue of entity sub-packets still to cache; the first one is removed each time an entity
		/// starts.
		/// </summary>
		private dbPacket cacheEntities;
		/// <summary>
		/// Paging token for the next request; empty means the current entity has no more pages.
		/// </summary>
		private string cacheOffset;
		private string cacheEntity;

		internal static string GetErrorMessage(JObject result)
		{
			// A missing status converts to an empty string, so responses without one count as
			// having no error.
			if (Convert.ToString(result["status"]).Equals("error"))
			{
				return Convert.ToString(result["message"]);
			}
			return string.Empty;
		}

		protected override Image Icon16
		{
			get { return Resources.Hubspot16.ToBitmap(); }
		}

		protected override Image Icon32
		{
			get { return Resources.Hubspot32.ToBitmap(); }
		}

		protected override string Name
		{
			get { return Resources.Hubspot_Name; }
		}

		protected override dbPacket ConfigurationControls
		{
			get
			{
				// The packet is built once and reused; the Id ConfigHubspot matches the
				// GetPropertyCore case that creates the panel.
				if (_configControls == null)
				{
					_configControls = new dbPacket(XmlHelper.StringToElement(@"<ConfigurationControls><Page1><Id>ConfigHubspot</Id><Name>Configuration</Name></Page1></ConfigurationControls>"));
				}
				return _configControls;
			}
		}

		protected override dbResult CacheRecordCore()
		{
			// The loop runs until the current page has an unread record. A page with no records,
			// or with a missing array, causes another fetch or a move to the next entity.
			while ((cacheRecords == null) || (cacheIndex >= cacheRecords.Count))
			{
				// A new entity is started when no page is loaded or the previous entity ran out of
				// pages; an empty queue ends the cache.
				if ((cacheRecords == null) || string.IsNullOrEmpty(cacheOffset))
				{
					if (cacheEntities.SubPackets.Count == 0)
					{
						return EndOfCache;
					}
					cacheEntity = cacheEntities.SubPackets[0].Name;
					cacheOffset = string.Empty;
					cacheEntities.SubPackets[0].RemoveFromParent();
				}

				RestRequest request = new RestRequest();
				switch (cacheEntity.ToUpperInvariant())
				{
					case "CONTACTS":
						request.Resource = "contacts/v1/lists/all/contacts/all";
						request.AddQueryParameter("formSubmissionMode", "none");
						foreach (string property in new string[] { "mobilephone", "phone", "address", "country", "state", "zip", "city", "website", "twitterhandle", "jobtitle", "message", "company", "firstname", "lastname", "email" })
						{
							request.AddQueryParameter("property", property);
						}
						request.AddQueryParameter("count", "100");
						if (!string.IsNullOrEmpty(cacheOffset))
						{
							request.AddQueryParameter("vidOffset", cacheOffset);
						}
						break;
					case "COMPANIES":
						request.Resource = "companies/v2/companies";
						request.AddQueryParameter("limit", "250");
						if (!string.IsNullOrEmpty(cacheOffset))
						{
							request.AddQueryParameter("offset", cacheOffset);
						}
						break;
					default:
						// skip entities we can't cache
						AddLogRow("Cannot cache " + cacheEntity);
						// Because cacheOffset was cleared when this entity was taken, the next
						// pass moves straight to the following entity.
						continue;
				}

				// attempt to retrieve page of cached records
				JObject result = JObject.Parse(client.Execute(request).Content);
				string error = GetErrorMessage(result);
				if (!string.IsNullOrEmpty(error))
				{
					// Clearing the page drops the rest of this entity, and caching moves on to the
					// next one.
					cacheRecords = null;
					AddLogRow("Error caching page: " + error);
					continue;
				}

				// set up to read page of records
				switch (cacheEntity.ToUpperInvariant())
				{
					case "CONTACTS":
						cacheOffset = Convert.ToString(result["vid-offset"]);
						cacheRecords = result["contacts"] as JArray;
						break;
					case "COMPANIES":
						cacheOffset = Convert.ToString(result["offset"]);
						cacheRecords = result["companies"] as JArray;
						break;
				}
				// On the last page the offset is cleared. For example, 250 contacts at 100 per
				// page give pages of 100, 100 and 50; after the 50th record of the third page,
				// caching moves on to Companies.
				if (Convert.ToString(result["has-more"]).Equals("false", StringComparison.OrdinalIgnoreCase))
				{
					cacheOffset = string.Empty;
				}
				cacheIndex = 0;
			}

			// getContact throws for a record that has neither companyId nor vid, and nothing here
			// catches it.
			ContactHelper.Contact contact = getContact(cacheRecords[cacheIndex] as JObject);
			cacheIndex++;

			return new dbResult("SUCCESS", contact.Packet);
		}

		protected override void CacheStartCore()
		{
			// CacheRecordCore drains a Clone of the entities sub-packet; resetting cacheRecords
			// makes the first call take the first entity.
			cacheEntities = Config.SubPacket("entities", false).Clone("");
			cacheRecords = null;
		}

		protected override void CacheStopCore()
		{
			cacheEntities = null;
			cacheEntity = string.Empty;
			cacheRecords = null;
			cacheIndex = 0;
			cacheOffset = string.Empty;
		}

		protected override object GetPropertyCore(string name)
		{
			// The name is upper-cased before matching, so a null name returns null early.
			if (name == null)
			{
				return null;
			}

			switch (name.ToUpperInvariant())
			{
				case "CONFIGHUBSPOT":
					if (ConfigPage == null)
					{
						// The panel is created on first request and the same instance is returned
						// after that.
						ConfigPage = new ConfigHubspot();
					}
					return ConfigPage;
				case "CAPABILITIES":
					return new dbPacket("Capabilities", "Cache=Yes,Live=No,Events=No");
				default:
					return null;
			}
		}

		protected override void LoadCore()
		{
			try
			{
				// The literal key must match ConfigHubspot.EncryptionKey, or the saved key
				// decrypts to nothing.
				string apiKey = Utility.DecryptAes(Config.Value("EncryptedPassword", null).ToString(), "Hubspot");
				if (string.IsNullOrEmpty(apiKey))
				{
					// *** don't remove ***: for backward compatibility
					apiKey = Config.Value("Password", null).ToString();
				}

				client = new RestClient(Settings.Default.HubspotApiUrl);
				client.AddDefaultQueryParameter("hapikey", apiKey);

				RestRequest request = new RestRequest("integrations/v1/me");
				JObject result = JObject.Parse(client.Execute(request).Content);
				portalId = Convert.ToString(result["portalId"]);
				// A missing portal id is only logged; loading goes on, and later browser URLs
				// would contain an empty portal segment.
				if (string.IsNullOrEmpty(portalId))
				{
					AddLogRow("Could not get portal id. Popping may not work.");
				}
				else
				{
					AddLogRow("Portal id: " + portalId);
				}
			}
			catch (Exception ex)
			{
				AddLogRow("Error while getting portal id: " + ex.Message);
			}
		}

		protected override dbPacket GetContactDataCore(string id)
		{
			// An id such as "Contacts:123" splits at the first colon into type "Contacts" and id
			// "123". An id with no colon, or with an unknown type, returns null.
			int index = id.IndexOf(':');
			if (index != -1)
			{
				string contactType = id.Substring(0, index);
				string originalId = id.Substring(index + 1);

				RestRequest request = null;
				if ("CONTACTS".Equals(contactType, StringComparison.OrdinalIgnoreCase))
				{
					request = new RestRequest("contacts/v1/contact/vid/" + originalId + "/profile");
					request.AddQueryParameter("propertyMode", "value_only");
					request.AddQueryParameter("formSubmissionMode", "none");
					request.AddQueryParameter("showListMemberships", "false");
				}
				else if ("COMPANIES".Equals(contactType, StringComparison.OrdinalIgnoreCase))
				{
					request = new RestRequest("companies/v2/companies/" + originalId);
				}

				if (request != null)
				{
					JObject result = JObject.Parse(client.Execute(request).Content);
					string error = GetErrorMessage(result);
					if (!string.IsNullOrEmpty(error))
					{
						AddLogRow("Error getting contact data: " + error);
						return null;
					}
					return getContact(result).Packet;
				}
				return null;
			}
			return null;
		}

		protected override dbResult ActionShowContact(string id)
		{
			// phase records the last step reached, so the log written in the catch block shows
			// where the failure happened.
			string phase = "start";
			try
			{
				phase = "get index";
				int index = id.IndexOf(':');
				if (index != -1)
				{
					phase = "get contact type";
					string contactType = id.Substring(0, index);

					phase = "get id";
					string originalId = id.Substring(index + 1);

					if ("CONTACTS".Equals(contactType, StringComparison.OrdinalIgnoreCase))
					{
						// For example, "Contacts:123" opens the contacts page for the loaded
						// portal id with contact 123 in the default browser.
						Process.Start(string.Format("https://app.hubspot.com/contacts/{0}/contact/{1}/", portalId, originalId));
					}
					else if ("COMPANIES".Equals(contactType, StringComparison.OrdinalIgnoreCase))
					{
						Process.Start(string.Format("https://app.hubspot.com/sales/{0}/company/{1}/", portalId, originalId));
					}
					else
					{
						return new dbResult("FAILURE", "WRONGTYPE", "Do not know how to pop " + contactType);
					}
					phase = "success";
					return ErrSuccess;
				}
				// An id without a colon is reported as a format failure, not as a wrong type.
				return new dbResult("FAILURE", "UNDERLYING", "Contact id format is incorrect");
			}
			catch (Exception ex)
			{
				LogException("pop " + phase, ex);
				return new dbResult("FAILURE", "UNDERLYING", ex.Message);
			}
		}

		private ContactHelper.Contact getContact(JObject result)
		{
			ContactHelper.Contact contact = new ContactHelper.Contact();
			// companyId is checked before vid, so a record carrying both fields is treated as a
			// company.
			if (result["companyId"] != null)
			{
				contact.ContactType = ContactHelper.ContactTypes.Company;

				contact.OriginalId = Convert.ToString(result["companyId"]);
				// The "Companies:" and "Contacts:" prefixes are the type names that
				// GetContactDataCore and ActionShowContact compare against.
				contact.Id = string.Concat("Companies:", contact.OriginalId);

				JToken properties = result["properties"];

				contact.CompanyName = getValue(properties["name"]);
				contact.Web = getValue(properties["website"]);

				string value = getValue(properties["phone"]);
				if (!string.IsNullOrEmpty(value))
				{
					contact.Telephones.Add(new ContactHelper.TelephoneNumber(ContactHelper.TelephoneNames.Phone, value));
				}

				ContactHelper.Address address = new ContactHelper.Address();
				value = getValue(properties["address"]);
				if (!string.IsNullOrEmpty(value))
				{
					address.AddStreet(value);
				}
				value = getValue(properties["address2"]);
				if (!string.IsNullOrEmpty(value))
				{
					address.AddStreet(value);
				}
				address.Town = getValue(properties["city"]);
				address.County = getValue(properties["state"]);
				address.PostalCode = getValue(properties["zip"]);
				address.Country = getValue(properties["country"]);
				// The address is attached only if setting its parts gave its packet at least one
				// sub-packet.
				if (address.Packet.SubPackets.Count > 0)
				{
					contact.Addresses.Add(address);
				}

				contact.Packet.Value("Notes", null, getValue(properties["description"]));
				contact.Packet.Value("Twitter", null, getValue(properties["twitterhandle"]));
				contact.Packet.Value("Facebook", null, getValue(properties["facebook_company_page"]));
				contact.Packet.Value("LinkedIn", null, getValue(properties["linkedin_company_page"]));
				contact.Packet.Value("GooglePlus", null, getValue(properties["googleplus_page"]));
				contact.Packet.Value("Type", null, getValue(properties["type"]));
			}
			else if (result["vid"] != null)
			{
				contact.ContactType = ContactHelper.ContactTypes.Contact;

				contact.OriginalId = Convert.ToString(result["vid"]);
				contact.Id = string.Concat("Contacts:", contact.OriginalId);

				JToken properties = result["properties"];

				contact.CompanyName = getValue(properties["company"]);
				// Trim removes the joining space when a name part is missing; firstname "Ann" with
				// an empty lastname gives "Ann".
				contact.ContactName = string.Concat(getValue(properties["firstname"]), " ", getValue(properties["lastname"])).Trim();

				string value = getValue(properties["email"]);
				if (!string.IsNullOrEmpty(value))
				{
					contact.Emails.Add(value);
				}

				value = getValue(properties["mobilephone"]);
				if (!string.IsNullOrEmpty(value))
				{
					contact.Telephones.Add(new ContactHelper.TelephoneNumber(ContactHelper.TelephoneNames.Mobile, value));
				}

				value = getValue(properties["phone"]);
				if (!string.IsNullOrEmpty(value))
				{
					contact.Telephones.Add(new ContactHelper.TelephoneNumber(ContactHelper.TelephoneNames.Phone, value));
				}

				ContactHelper.Address address = new ContactHelper.Address();
				value = getValue(properties["address"]);
				if (!string.IsNullOrEmpty(value))
				{
					address.AddStreet(value);
				}
				address.Country = getValue(properties["country"]);
				address.County = getValue(properties["state"]);
				address.PostalCode = getValue(properties["zip"]);
				address.Town = getValue(properties["city"]);
				if (address.Packet.SubPackets.Count > 0)
				{
					contact.Addresses.Add(address);
				}

				contact.Web = getValue(properties["website"]);

				contact.Packet.Value("Twitter", null, getValue(properties["twitterhandle"]));
				contact.Packet.Value("Job", null, getValue(properties["jobtitle"]));
				contact.Packet.Value("Notes", null, getValue(properties["message"]));
			}
			else
			{
				throw new AddinException("Unrecognized contact type");
			}

			return contact;
		}

		/// <summary>
		/// Each Hubspot property is an object with a "value" field; a missing property or a missing
		/// value gives an empty string.
		/// </summary>
		private string getValue(JToken result)
		{
			if (result == null)
			{
				return string.Empty;
			}

			JToken value = result["value"];
			if (value == null)
			{
				return string.Empty;
			}
			return Convert.ToString(value);
		}
	}
}
