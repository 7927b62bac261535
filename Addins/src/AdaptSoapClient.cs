namespace Addins
	{
	using System;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Xml.Linq;

	/// <summary>
	/// The Adapt OnDemand CTI web service (SOAP 1.1 at the configured Url): Logon opens a session
	/// whose id goes with each later call; GetCtiRecords returns the records changed in a date range
	/// as an XML document of record elements (id attribute; LinkInfo, Name, Companyname, County,
	/// Postcode, Town, Emailad, Worktel, Hometel, Mobiletel, Jobtitle, Status).
	/// </summary>
	public class AdaptSoapClient : IDisposable
		{
		private const string Ns = "http://www.adapt.com/ondemand/cti";
		private readonly string url;
		private string session;

		public AdaptSoapClient(string url)
			{
			this.url = url;
			}

		public void Logon(string user, string password, string domain, string profile, string locale)
			{
			var answer = Call("Logon", new XElement(XName.Get("user", Ns), user), new XElement(XName.Get("password", Ns), password),
				new XElement(XName.Get("domain", Ns), domain), new XElement(XName.Get("profile", Ns), profile), new XElement(XName.Get("locale", Ns), locale));
			session = answer.Value;
			}

		public XDocument GetCtiRecords(DateTime from, DateTime to)
			{
			var answer = Call("GetCtiRecords", new XElement(XName.Get("session", Ns), session),
				new XElement(XName.Get("from", Ns), from.ToString("s")), new XElement(XName.Get("to", Ns), to.ToString("s")));
			var records = new XElement("records");
			foreach (var record in answer.Elements())
				records.Add(StripNamespace(record));
			return new XDocument(records);
			}

		private static XElement StripNamespace(XElement e)
			=> new XElement(e.Name.LocalName, e.Attributes(), e.HasElements ? (object)System.Linq.Enumerable.Select(e.Elements(), StripNamespace) : e.Value);

		private XElement Call(string operation, params XElement[] args)
			{
			XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
			var envelope = new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body", new XElement(XName.Get(operation, Ns), args))));
			var request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers["SOAPAction"] = "\"" + Ns + "/" + operation + "\"";
			var bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
			using (var s = request.GetRequestStream())
				s.Write(bytes, 0, bytes.Length);
			using (var response = request.GetResponse())
			using (var reader = new StreamReader(response.GetResponseStream()))
				{
				var body = XDocument.Parse(reader.ReadToEnd()).Root.Element(soap + "Body");
				var fault = body.Element(soap + "Fault");
				if (fault != null)
					throw new AddinException((string)fault.Element("faultstring") ?? "SOAP fault");
				return body.Element(XName.Get(operation + "Response", Ns)).Element(XName.Get(operation + "Result", Ns));
				}
			}

		public void Dispose()
			{
			session = null;
			}
		}
	}
