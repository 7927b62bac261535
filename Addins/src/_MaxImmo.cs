/*
 * Connects the phone application's contact lookups to a remote service through a MaxImmoAPI
 * client. InitializeCore builds that client from OAuth token values in Config, so it must run
 * before FindCore or GetContactDataCore use it. FindCore and GetContactDataCore turn service
 * records into Contact packets through getContact, and FindCore keeps only the matches that
 * Utility.TestUCResult accepts. ActionShowContact opens the contact URL that getContact stored as
 * the Id. The cache fields hold shared state that CacheStartCore sets, CacheRecordCore advances
 * and CacheStopCore resets.
 */
using UCClient;
using CookComputing.XmlRpc;
using System;
using System.Linq;

namespace Addins
{
    public class _MaxImmo : ContactsBase
	{
		/// <summary>
		/// Filled from Config in InitializeCore and handed to the MaxImmoAPI constructor.
		/// </summary>
		private string _accesstoken = "";
		private string _accesstokensecret = "";

		#region dataobjects
		/// <summary>
		/// Built lazily on first read; its single page Id matches the "configmaximmo" case in
		/// GetPropertyCore.
		/// </summary>
		private dbPacket _configControls;
		private MaxImmoAPI maximmoapi;
		private OAuthClient auth;

		internal enum Entities { Owners, Candidates }
		/// <summary>
		/// Working list of entity subpackets taken from Config "entities"; CacheRecordCore consumes
		/// it from the front.
		/// </summary>
		private dbPacket cacheEntities;
		private string cacheEntity;
		/// <summary>
		/// Current batch of records, with cacheIndex as the next position to return and cachePage
		/// as the page counter for the current entity.
		/// </summary>
		private XmlRpcStruct[] cacheRecords;
		private int cacheIndex;
		private int cachePage;
		#endregion dataobjects

		#region Addin overrides - do not modify names

		/// <summary >
		/// 16bit image for web and presence
		/// </summary>
		protected override System.Drawing.Image Icon16 { get { return Properties.Resources.maximmo16.ToBitmap(); } }

		/// <summary >
		/// 32bit image for addin
		/// </summary>
		protected override System.Drawing.Image Icon32 { get { return Properties.Resources.maximmo32.ToBitmap(); } }

		/// <summary >
		/// The accounts package name for configuration. Defaults to Name. 
		/// </summary>
		protected override string Name
		{
			get { return Properties.Resources.MaxImmo_Name; }
		}
		
		/// <summary>
		/// The standard configuration pages
		/// </summary>
		protected override UCClient.dbPacket ConfigurationControls
		{
			get
			{
				if (_configControls == null)
				{
					_configControls = new dbPacket(UCClient.XmlHelper.StringToElement("<ConfigurationControls><Page1><Id>ConfigMaxImmo</Id><Name>Configuration</Name></Page1></ConfigurationControls>"));
				}
				return _configControls;
			}
		}
		
		/// <summary>
		/// Caches a record
		/// </summary>
		/// <returns></returns>
		protected override UCClient.dbResult CacheRecordCore()
		{
			// Runs while the batch is missing or used up: an empty batch moves to the next entity
			// and restarts at page 0, while a non-empty one moves to the next page; the index is
			// reset either way.
			while (cacheRecords == null || cacheIndex >= cacheRecords.Length)
			{
				if (cacheRecords.Length == 0)
				{
					if(cacheEntities.SubPackets.Count == 0)
						return EndOfCache;

					// Move on to the next entity
					cacheEntity = cacheEntities.SubPackets[0].Name;
					// Dropping the entity from the working list means the next pass picks the one
					// after it.
					cacheEntities.SubPackets[0].RemoveFromParent();
					
					cachePage = 0;
				}
				else
				{
					cachePage++;
				}
				
				cacheIndex = 0;
			}

			// Converts the record at the current position, then advances so the next call returns
			// the following record.
			dbPacket contact = getContact(cacheRecords[cacheIndex]);
			cacheIndex++;

			return new dbResult("SUCCESS", contact);
		}

		/// <summary>
		/// Starts caching
		/// </summary>
		protected override void CacheStartCore()
		{
			cacheEntities = Config.get_SubPacket("entities",false).Clone("");
			cacheEntity = string.Empty;
			cacheRecords = new XmlRpcStruct[] { };
			cacheIndex = 0;
			cachePage = 0;
		}

		/// <summary>
		/// Stops caching
		/// Call when finished caching.
		/// </summary>
		protected override void CacheStopCore()
		{
			cacheEntities = new dbPacket();
			cacheEntity = string.Empty;
			cacheRecords = new XmlRpcStruct[] {};
			cacheIndex = 0;
			cachePage = 0;
		}


		/// <summary>
		/// Gets a property by name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		protected override object GetPropertyCore(string name)
		{
			if (name == null)
				return null;

			// Matching is case-insensitive, so the page Id "ConfigMaxImmo" reaches the
			// "configmaximmo" case.
			switch (name.ToLower())
			{
				case "configmaximmo":
					// Created once and then reused on later calls.
					if (this.ConfigPage == null)
					{
						this.ConfigPage = new Addins.cfgMaxImmo();
					}
					return this.ConfigPage;

				case "capabilities":
					// Reports live lookup only, with no caching.
					return new dbPacket("Capabilities", "Cache=No,Live=Yes");

				default:
					return null;
			}
		}

		/// <summary>
		/// communication with the phone application
		/// </summary>
		/// <param name="numbers"></param>
		/// <param name="names"></param>
		/// <param name="places"></param>
		/// <param name="words"></param>
		/// <param name="limit"></param>
		/// <param name="trunk"></param>
		/// <param name="international"></param>
		/// <returns></returns>
		protected override dbResult FindCore(string[] numbers, string[] names, string[] places, string[] words, int limit, string trunk, string international)
		{
			dbPacket found = null;
			try
			{
				// string.Concat joins array items with no separator, so numbers {"12","34"} are
				// sent as "1234".
				dynamic result = maximmoapi.Search(
					string.Concat(numbers),
					string.Concat(names),
					string.Concat(words),
					string.Concat(places),
					string.Concat(words));

				foreach(var r in result["contacts"])
                {
					dbPacket contact = getContact(r);
					// Only contacts that pass TestUCResult are kept, and the count is checked
					// after each add: with limit 3 the loop stops after the third accepted
					// contact, and with a limit of 1 or less it stops after the first.
					if (Utility.TestUCResult(contact, numbers, names, places, words))
					{
						if (found == null)
						{
							found = new dbPacket("Entities");
						}
						found.SubPackets.Add(contact);
						if (found.SubPackets.Count >= limit)
							break;
					}
				}


			}
			catch (Exception ex)
			{
				// A failed search is logged rather than thrown; contacts gathered before the
				// failure are still returned.
				LogException("search. Trying next entity", ex);
			}

			// found stays null when nothing matched or the search failed before the first match.
			if (found == null)
				return new dbResult("FAILURE", "DATAERROR", "No results");

			// The Entities packet is wrapped inside an outer "packet".
			dbPacket items = new dbPacket("packet", "");
			items.SubPackets.Add(found);

			return new dbResult("SUCCESS", items);
		}


		/// <summary>
		/// Unloads the Addin
		/// </summary>
		protected override void UnloadCore()
		{

		}

		/// <summary>
		/// Initialize the script
		/// </summary>
		protected override void InitializeCore()
		{
			// Each value is converted with ToString before use.
			_accesstoken = Config.get_Value("oauth_token", null).ToString();
			_accesstokensecret = Config.get_Value("oauth_token_secret", null).ToString();
			// API log output is routed to AddLogRow.
			maximmoapi = new MaxImmoAPI(_accesstoken, _accesstokensecret) { logging = AddLogRow };
		}

		/// <summary>
		/// Load the Addin
		/// </summary>
		protected override void LoadCore()
		{
			try
			{
				Guid ConfigId = Guid.Empty;
				// MaxImmoAPI.Load is called only when OAuthConfigId parses as a Guid; otherwise it
				// is skipped without an error.
				if (Guid.TryParse(Config.get_Value("OAuthConfigId",null).ToString(), out ConfigId))
				{
					MaxImmoAPI.Load(ConfigId);
				}

				// Debug
				Utility.DebugLog(this.Name,"Proxy is at: " + Addins.MaxImmoAPI.Proxy.Url);

			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Read one contact if this is supported by the addin.
		/// </summary>
		/// <param name="id">the id of the contact to read</param>
		/// <returns></returns>
		protected override dbPacket GetContactDataCore(string id)
		{
			try
			{
				dynamic result = maximmoapi.Search(id);
				// The whole search result is mapped as one contact.
				return getContact(result);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Turns null and false into "" and anything else into its ToString, so 42 gives "42" and
		/// true gives "True".
		/// </summary>
		private string getValue(object value)
		{
			if (value == null) { return ""; }
			if (value is bool && (bool)value == false) { return ""; }
			else return value.ToString();
		}

		/// <summary>
		/// Only "id" passes through getValue; the other fields are stored as returned. contactUrl
		/// fills both Id and popurl, which is why ActionShowContact receives a URL as its id.
		/// </summary>
		private dbPacket getContact(dynamic result)
		{
			dbPacket contact = new dbPacket("Contact");
			contact.set_Value("OriginalId", null, getValue(result["id"]));
			contact.set_Value("Id", null, result["contactUrl"]);
			contact.set_Value("ContactName", null, result["name"]);
			contact.set_Value("Telephone\\phone", null, result["phone"]);
			contact.set_Value("Telephone\\mobile", null, result["mobile"]);
			contact.set_Value("Telephone\\other", null, result["other"]);
			contact.set_Value("Address\\Home\\Street", null, result["addressStreet"]);
			contact.set_Value("Address\\Home\\area", null, result["area"]);
			contact.set_Value("Address\\Home\\country", null, result["country"]);
			contact.set_Value("ContactType", null, result["type"]);
			contact.set_Value("Email", null, result["email"]);
			contact.set_Value("Website", null, result["webaddress"]);
			contact.set_Value("popurl", null, result["contactUrl"]);
			return contact;
		}

		/// <summary>
		/// Show a contact in the UI
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected override UCClient.dbResult ActionShowContact(string id)
		{
			try
			{

				Uri contactUri;
				// The trimmed id must be an absolute http or https URI; a relative path or a
				// mailto: value takes the failure branch.
				if (!String.IsNullOrWhiteSpace(id)
					&& Uri.TryCreate(id.Trim(), UriKind.Absolute, out contactUri)
					&& (contactUri.Scheme == Uri.UriSchemeHttp || contactUri.Scheme == Uri.UriSchemeHttps))
				{
					// Hands the URL to the operating system's default handler.
					System.Diagnostics.Process.Start(contactUri.AbsoluteUri);
					return new dbResult("SUCCESS");
				}
				else
				{
					AddLogRow(" id not valis"+id);
					return new dbResult("FAILURE", "NODESTINATION", "Pop URL is not returned in the contact record");
				}
			}
			catch (Exception ex)
			{
				// Exceptions are turned into a result through ErrException instead of being
				// thrown.
				return ErrException("show contact", ex);
			}
		}
		
		#endregion Addin overrides - do not modify names

	}
}
