/*
 * Connects the contacts add-in framework to a web service reached through GreyridgeClient,
 * offering live lookups only. LoadCore builds the client from the saved configuration. FindCore
 * then runs several searches for each configured entity type, merges the returned customer records
 * without duplicates by their url, stores them in found and turns each into a contact packet with
 * getContact. GetContactDataCore later rebuilds a contact from found by that url, and
 * ActionShowContact opens the url itself. The cache entry points throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http.Headers;
using System.Xml.XPath;
using UCClient;

namespace Addins
{
	public class Greyridge : ContactsBase
	{
		#region ### declarations ###
		/// <summary>
		/// Built on the first read of ConfigurationControls and reused afterwards.
		/// </summary>
		private dbPacket	_configControls;

		/// <summary>
		/// Created by LoadCore and used by every search in FindCore, so LoadCore has to run before
		/// any lookup.
		/// </summary>
		private GreyridgeClient client;
		/// <summary>The records given by lookups, by their url (their Id), for GetContactData.</summary>
		private readonly Dictionary<string, XElement> found = new Dictionary<string, XElement>();
		#endregion

		protected override Image Icon16 { get { return Properties.Resources.Greyridge16.ToBitmap(); } }
		protected override Image Icon32 { get { return Properties.Resources.Greyridge32.ToBitmap(); } }
		protected override string Name { get { return Properties.Resources.Greyridge_Name; } }
		protected override dbPacket ConfigurationControls
		{
			get
			{
				if (_configControls == null)
				{
					// Declares one configuration page whose Id, ConfigGreyridge, is the name
					// GetPropertyCore answers with the settings page.
					_configControls = new dbPacket(XmlHelper.StringToElement(
						"<ConfigurationControls><Page1><Id>ConfigGreyridge</Id><Name>Configuration</Name></Page1></ConfigurationControls>"));
				}
				return _configControls;
			}
		}

		public enum Entity { Customers, Leads };
		

		#region Managed code
		/// <summary>
		/// Returns the text of the first element matched by the XPath in name, or an empty string
		/// when nothing matches or the XPath throws; the exception is logged with the path, so a
		/// bad field never aborts a lookup.
		/// </summary>
		string X(XElement element, string name)
		{
			try
			{
				var node = element.XPathSelectElement(name);
				if (node == null) return "";
				return node.Value;
			}
			catch (Exception e)
			{
				LogException("get " + name, e);
				return "";
			}
		}

		/// <summary>
		/// Maps one customer record to a contact packet named after the record element; its Id is
		/// the record's url, the same key found uses.
		/// </summary>
		dbPacket getContact(XElement record)
		{
			dbPacket packet = new dbPacket(record.Name.ToString());
			packet["Id"] = X(record, "url");
			packet["Type"] = X(record, "type");
			packet["CompanyName"] = X(record, "company_name");
			packet["ContactName"] = X(record, "contact_name");
			// When the record repeats the contact name as company name, for example both "Ann
			// Lee", CompanyName is cleared so the name shows once; ContactType is then Contact
			// whenever a contact name exists, otherwise Company.
			if (packet["ContactName"].ToString() == packet["CompanyName"].ToString()) packet["CompanyName"] = "";
			if (!string.IsNullOrEmpty(packet["ContactName"].ToString())) packet["ContactType"] = "Contact";
			else packet["ContactType"] = "Company";
			packet["Email"] = X(record, "primary_email");
			// The secondary email goes in as a second Email sub-packet, added even when it is
			// empty.
			packet.Append(new dbPacket("Email", X(record, "secondary_email")));
			packet["Address\\Business\\Street"] = X(record, "address_1");
			packet["Address\\Business\\Street2"] = X(record, "address_2");
			packet["Address\\Business\\Street3"] = X(record, "address_3");
			packet["Address\\Business\\Town"] = X(record, "town");
			packet["Address\\Business\\County"] = X(record, "region");
			packet["Address\\Business\\PostalCode"] = X(record, "postcode");
			packet["Telephone\\Phone"] = X(record, "telephone");
			packet["Telephone\\Mobile"] = X(record, "mobile");

			return packet;
		}

		#endregion


		#region Abstract methods
		protected override dbResult CacheRecordCore()
		{
			throw new NotSupportedException();
		}

		protected override void CacheStartCore()
		{
			throw new NotSupportedException();
		}

		protected override void CacheStopCore()
		{
			throw new NotSupportedException();
		}

		protected override object GetPropertyCore(string name)
		{
			if (name == null) return null;
			// Names match case-insensitively; null or unknown names give null.
			switch (name.ToUpperInvariant())
			{
				case "CAPABILITIES":
					// Matches the Cache methods throwing NotSupportedException: only live lookups
					// are offered.
					return new dbPacket("Capabilities", "Cache=No,Live=Yes");
				case "CONFIGGREYRIDGE":
					// The settings page is created once and kept in ConfigPage.
					if (this.ConfigPage == null) ConfigPage = new ConfigGreyridge();
					return ConfigPage;
				default:
					return null;
			}
		}

		protected override string[] ProcessNumbers(string[] numbers, string trunkPrefix, string internationalPrefix)
		{
			// Passes empty prefix strings to the four-argument overload in place of the given
			// trunk and international prefixes.
			return ProcessNumbers(numbers, "", "", "");
		}


		protected override dbResult FindCore(string[] numbers, string[] names, string[] places, string[] words, int limit, string trunk, string international)
		{
			// Folds the split terms into single strings: numbers are joined with no separator, so
			// {"01632","960"} gives "01632960", while names and places are joined with spaces;
			// words and prefixes are dropped.
			return FindCore(
				string.Join("", numbers),
				string.Join(" ", names),
				string.Join(" ", places),
				"",
				limit, "", "");
		}

		protected override dbResult FindCore(string number, string name, string place, string word, int limit, string trunk, string international)
		{
			List<XElement> results = new List<XElement>();

			// Names and places shorter than three characters are not searched; longer ones get a
			// trailing %, so "Smi" becomes "Smi%".
			if (name.Length < 3) name = "";
			else name = name + "%";
			if (place.Length < 3) place = "";
			else place = place + "%";

			dbPacket contacts = new dbPacket( "Entities");

			// Each sub-packet of the entities setting is one entity type, passed without its last
			// character, so Customers becomes Customer. Up to four searches run per type: name in
			// the first slot with place as the last argument, name in the second slot, then both
			// again with place in the fourth slot. Only the first always runs; the others need
			// name, place or both.
			foreach (var entityType in Config.get_SubPacket("entities",false).SubPackets) {
				var r = client.Search(name, "", number, "", entityType.Name.Substring(0, entityType.Name.Length - 1), place);
				// A failed search is only logged, and the remaining searches still run.
				if (r.Code == HttpStatusCode.OK)
				{
					// Keeps only records whose url is not yet collected; this first search adds
					// all its new matches before checking limit, so results can pass limit, and
					// the loop at the end trims the output.
					results.AddRange(r.Results.XPathSelectElements("/response/search_results/customers/customer").Where(result => results.All(x => !x.XPathSelectElement("url").Value.Equals(result.XPathSelectElement("url").Value))));
					// Reaching limit ends the whole search, including later entity types.
					if (results.Count >= limit) break;
				}
				else AddLogRow($"Can't search {entityType.Name} by company name and postcode: {r.Code}");

				if (!string.IsNullOrEmpty(name))
				{
					r = client.Search("", name, number, "", entityType.Name.Substring(0, entityType.Name.Length - 1), place);
					if (r.Code == HttpStatusCode.OK)
					{
						foreach (var result in r.Results.XPathSelectElements("/response/search_results/customers/customer"))
						{
							// A record whose url is already collected is skipped, and collecting
							// stops as soon as limit is reached.
							if (results.FirstOrDefault(x => x.XPathSelectElement("url").Value.Equals(result.XPathSelectElement("url").Value)) == null)
							{
								results.Add(result);
								if (results.Count >= limit) break;
							}
						}
						if (results.Count >= limit) break;
					}
					else AddLogRow($"Can't search {entityType.Name} by contact name and postcode: {r.Code}");
				}
				if (!string.IsNullOrEmpty(place))
				{
					r = client.Search(name, "", number, place, entityType.Name.Substring(0, entityType.Name.Length - 1), "");
					if (r.Code == HttpStatusCode.OK)
					{
						foreach (var result in r.Results.XPathSelectElements("/response/search_results/customers/customer"))
						{
							if (results.FirstOrDefault(x => x.XPathSelectElement("url").Value.Equals(result.XPathSelectElement("url").Value)) == null)
							{
								results.Add(result);
								if (results.Count >= limit) break;
							}
						}
						if (results.Count >= limit) break;
					}
					else AddLogRow($"Can't search {entityType.Name} by company name and address: {r.Code}");

					if (!string.IsNullOrEmpty(name))
					{
						r = client.Search("", name, number, place, entityType.Name.Substring(0, entityType.Name.Length - 1), "");
						if (r.Code == HttpStatusCode.OK)
						{
							foreach (var result in r.Results.XPathSelectElements("/response/search_results/customers/customer"))
							{
								if (results.FirstOrDefault(x => x.XPathSelectElement("url").Value.Equals(result.XPathSelectElement("url").Value)) == null)
								{
									results.Add(result);
									if (results.Count >= limit) break;
								}
							}
							if (results.Count >= limit) break;
						}
						else AddLogRow($"Can't search {entityType.Name} by contact name and address: {r.Code}");
					}
				}
			}

			foreach (var result in results)
			{
				// Each record is stored in found under its url before conversion, so
				// GetContactDataCore can rebuild the contact after this call; entries stay across
				// lookups.
				contacts.SubPackets.Add(getContact(found[X(result, "url")] = result));
				if (contacts.SubPackets.Count >= limit) break;
			}
			// Contacts go inside an Entities packet wrapped in a packet element; with no records
			// the result is FAILURE with NODATA.
			if (contacts.SubPackets.Count > 0)
			{
				var packets = new dbPacket("packet");
				packets.SubPackets.Add(contacts);

				return new dbResult("SUCCESS", packets);
			}
			return new dbResult("FAILURE", "NODATA");
		}

		protected override void UnloadCore()
		{
		}

		protected override void InitializeCore()
		{
		}

		protected override void LoadCore()
		{
			// The stored password is decrypted with the key GreyRidge; when that yields nothing,
			// the plain Password setting is used instead.
			string password = Utility.DecryptAes(Config["EncryptedPassword"].ToString(), "GreyRidge");
			if (string.IsNullOrEmpty(password)) password = Config["Password"].ToString();
			client = new GreyridgeClient(Config["Url"].ToString(), Config["Username"].ToString(), password);
		}

		protected override dbPacket GetContactDataCore(string id)
		{
			// Only ids returned by an earlier FindCore are known; any other id gives null.
			return found.TryGetValue(id, out var record) ? getContact(record) : null;
		}

		protected override dbResult ActionShowContact(string id)
		{
			// Records how far the call got, for the log entry written on an exception.
			string location = "start";
			try
			{
				Uri uri;
				// The id is the record url; only absolute http or https addresses are opened, and
				// anything else fails without starting a process.
				if (!Uri.TryCreate(id, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
					return new dbResult("FAILURE", "UNDERLYING", "Invalid contact address");
				Process.Start(uri.AbsoluteUri);
				location = "success";
				return ErrSuccess;
			}
			catch (Exception ex)
			{
				LogException("pop " + location, ex);
				return new dbResult("FAILURE", "UNDERLYING", ex.Message);
			}
		}

		#endregion //\ managed abstract methods
	}
}
