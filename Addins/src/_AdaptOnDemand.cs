/*
 * Connects a SOAP client on load, logs on with the configured credentials, and fills a contact
 * cache in the background. CacheStartCore creates three shared collections, starts
 * downloadRecordsAsync, which fetches XML documents for successive date windows into cacheResults,
 * and starts a reader task that turns each unseen record into a Contact in cacheContacts, tracking
 * ids in cachedIds. CacheRecordCore hands those contacts out one at a time, blocking until one
 * arrives. LoadCore must run before caching, because downloads use the client it creates.
 */
namespace Addins 
	{
	using System;
	using System.Collections.Concurrent;
	using System.Drawing;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Xml.Linq;
	using ContactHelper;
	using UCClient;
	using XmlHelper = UCClient.XmlHelper;
	using Uri = System.Uri;

	public class _AdaptOnDemand : ContactsBase
		{
		/// <summary>
		/// Built once and reused; its single page Id matches the CONFIGADAPTONDEMAND case in
		/// GetPropertyCore, which supplies the matching control.
		/// </summary>
		protected override dbPacket ConfigurationControls
			{
			get
				{
				if (_configControls == null)
					{
					_configControls = new dbPacket(XmlHelper.StringToElement("<ConfigurationControls><Page1><Id>ConfigAdaptOnDemand</Id><Name>Configuration</Name></Page1></ConfigurationControls>"));
					}
				return _configControls;
				}
			}

		protected override Image Icon32
			{
			get
				{
				return Properties.Resources.Adapt32.ToBitmap();
				}
			}

		protected override Image Icon16
			{
			get
				{
				return Properties.Resources.Adapt16.ToBitmap();
				}
			}

		protected override string Name
			{
			get
				{
				return Properties.Resources.AdaptOnDemand_Name;
				}
			}

		protected override object GetPropertyCore(string name)
			{
			if (name == null)
				{
				return null;
				}
			// Names are matched case-insensitively by upper-casing; null and unknown names both
			// give null.
			switch (name.ToUpperInvariant())
				{
				case "CONFIGADAPTONDEMAND":
					{
					if (this.ConfigPage == null)
						{
						this.ConfigPage = new ConfigAdaptOnDemand();
						}
					return this.ConfigPage;
					}
				case "CAPABILITIES":
					{
					return new dbPacket("Capabilities", "Cache=Yes,Live=No,Beta=Yes");
					}
				default:
					{
					return null;
					}
				}
			}

		protected override void LoadCore()
			{
			// The client must exist before logon, which calls it.
			client = new AdaptSoapClient(Config["Url"].ToString());
			logon();
			}

		protected override void UnloadCore()
			{
			if (client != null)
				{
				client.Dispose();
				client = null;
				}
			}

		protected override dbResult ActionShowContact(string id)
			{
			Uri link;
			// Only absolute http or https links reach Process.Start; file paths and other schemes
			// raise ArgumentException instead.
			if (!Uri.TryCreate(id, UriKind.Absolute, out link) ||
				(link.Scheme != Uri.UriSchemeHttp && link.Scheme != Uri.UriSchemeHttps))
				{
				throw new ArgumentException("Contact link is not a web address: " + id, "id");
				}
			System.Diagnostics.Process.Start(link.AbsoluteUri);
			return ErrSuccess;
			}

		protected override void CacheStartCore()
			{
			// Each cache run gets fresh collections; the downloader captures this cacheResults
			// instance, so it keeps feeding only this run's queue.
			cacheResults = new BlockingCollection<XDocument>();
			cachedIds = new System.Collections.Generic.HashSet<string>();
			cacheContacts = new BlockingCollection<Contact>();
			downloadRecordsAsync();
			Utility.DebugLog(Name, "Starting contact reader task...");
			Task.Run(() =>
			{
			// A null queue counts as completed, so the loop stops instead of throwing.
			while (!(cacheResults?.IsCompleted ?? true))
			{
			string action = "take document";
			try
			{
			XDocument doc = cacheResults.Take();
			action = "enumerate document root elements";
			foreach (XElement record in doc.Root.Elements())
			{
			action = "check id";
			// Records without an id attribute are skipped, and ids already seen are dropped, since
			// successive download windows can return the same record.
			if (record.Attribute("id") != null && !cachedIds.Contains(record.Attribute("id").Value))
			{
			action = "add id";
			cachedIds.Add(record.Attribute("id").Value);
			action = "add record";
			cacheContacts.Add(createContact(record));
			}
			}
			}
			catch (ObjectDisposedException ode)
			{
			// A disposed queue is logged and the loop checks its condition again.
			Utility.DebugLog(Name, String.Format("Object disposed when trying to {0}: {1}", action, ode));
			}
			catch (InvalidOperationException ioe)
			{
			Utility.DebugLog(Name, String.Format("Trying to {0} is an invalid operation: {1}", action, ioe));
			LogException(action, ioe);
			}
			catch (Exception exn)
			{
			// Any other failure ends the reader loop.
			LogException(action, exn);
			break;
			}
			}
			// Completing the contact queue lets a blocked CacheRecordCore Take return EndOfCache.
			cacheContacts?.CompleteAdding();
			});
			}

		/// <summary>
		/// Missing elements cast to null; one Address is always added, while email and each phone
		/// are added only when non-empty, with phone element names built as type plus "tel", e.g.
		/// "Mobiletel".
		/// </summary>
		private Contact createContact(XElement record)
			{
			Utility.DebugLog(Name, "Getting contact from XML: " + record.ToString());
			var cont = new Contact();
			cont.OriginalId = (string)record.Attribute("id");
			cont.Id = (string)record.Element("LinkInfo");
			cont.ContactName = (string)record.Element("Name");
			cont.CompanyName = (string)record.Element("Companyname");
			var add = new Address();
			add.County = (string)record.Element("County");
			add.PostalCode = (string)record.Element("Postcode");
			add.Town = (string)record.Element("Town");
			cont.Addresses.Add(add);
			string email = (string)record.Element("Emailad");
			if (!String.IsNullOrEmpty(email))
			{
			cont.Emails.Add(email);
			}
			foreach (string type in new[] { "Work", "Home", "Mobile" })
			{
			string tel = (string)record.Element(type + "tel");
			if (!String.IsNullOrEmpty(tel))
			{
			cont.Telephones.Add(new TelephoneNumber(type, tel));
			}
			}
			cont.Packet["Job"] = (string)record.Element("Jobtitle");
			cont.Packet["Status"] = (string)record.Element("Status");
			return cont;
			}

		protected override dbResult CacheRecordCore()
			{
			// Returns at once when no more contacts can arrive; Take throws
			// InvalidOperationException if completion happens while waiting.
			if (cacheContacts.IsCompleted)
			{
			Utility.DebugLog(Name, "Cannot cache record as the cache is already complete");
			return EndOfCache;
			}
			try
			{
			Utility.DebugLog(Name, "Waiting to take a contact...");
			return new dbResult("SUCCESS", cacheContacts.Take().Packet);
			}
			catch (InvalidOperationException)
			{
			Utility.DebugLog(Name, "Invalid operation while waiting to take a contact, cache is probably complete");
			return EndOfCache;
			}
			}

		private void logon()
			{
			Utility.DebugLog(Name, "Logging on...");
			// The decrypted password is used first; the plain Password setting is the fallback
			// when decryption yields nothing.
			string pass = Utility.DecryptAes(Config["EncryptedPassword"].ToString(), "<ENCRYPTION_KEY>");
			if (String.IsNullOrEmpty(pass))
			{
			pass = Config["Password"].ToString();
			}
			client.Logon(Config["Username"].ToString(),
			pass,
			Config["Domain"].ToString(),
			Config["Profile"].ToString(),
			Config["Locale"].ToString());
			}

		private void changeRange(ref DateTime firstDay, ref DateTime lastDay)
			{
			// range is negative while firstDay is before lastDay. Example: Jan 1 to Jan 11 gives
			// -10, so firstDay becomes Jan 6. If firstDay is on or after lastDay, say Mar 10 and
			// Mar 10, that day is logged, lastDay becomes Mar 9 and firstDay resets to
			// StartOfTime.
			var range = (firstDay - lastDay).TotalDays;
			if (range >= 0)
			{
			AddLogRow("Too many records on " + firstDay.ToString("yyyy-MM-dd"));
			lastDay = firstDay.AddDays(-1).Date;
			firstDay = StartOfTime.Date;
			return;
			}
			Utility.DebugLog(Name, "Range halved");
			if (range < -1)
			{
			firstDay = lastDay.AddDays(range / 2).Date;
			}
			else
			{
			firstDay = lastDay;
			}
			}

		async private void downloadRecordsAsync()
			{
			DateTime first = StartOfTime;
			DateTime last = DateTime.Now;
			// The loop feeds the queue of the cache run that started it; once that run is stopped
			// and its queue disposed, refreshing ends.
			var results = cacheResults;
			// The first window runs from StartOfTime to now; later windows cover only the time
			// since the previous fetch, after waiting UpdateInterval.
			while (first < last)
			{
			Utility.DebugLog(Name, "Getting data from Adapt for " + first + "..." + last);
			try
			{
			// Adding to a disposed queue throws ObjectDisposedException, which ends this method.
			await Task.Run(() => results.Add(client.GetCtiRecords(first, last))).ConfigureAwait(false);
			}
			catch (ObjectDisposedException)
			{
			return;
			}
			// The next window starts where the previous one ended; records seen again are
			// skipped by id in the reader task.
			first = last;
			last = DateTime.Now;
			await Utility.DoFor(UpdateInterval).ConfigureAwait(false);
			}
			}

		protected override void CacheStopCore()
			{
			Utility.DebugLog(Name, "Stopping cache...");
			// Disposing the queues ends the downloader at its next Add; cleared ids let the next
			// run start empty.
			cacheResults.Dispose();
			cacheContacts.Dispose();
			cachedIds.Clear();
			}

		/// <summary>
		/// Earliest date requested by the first download window.
		/// </summary>
		private static readonly DateTime StartOfTime = new DateTime(2000, 1, 1);
		private AdaptSoapClient client;
		private dbPacket _configControls;
		private BlockingCollection<XDocument> cacheResults;
		private BlockingCollection<Contact> cacheContacts;
		private System.Collections.Generic.HashSet<string> cachedIds;
		}
	}
