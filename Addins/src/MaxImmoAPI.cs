/*
 * Wraps calls to a property-listing REST API and an XML-RPC data service. Instance methods build
 * GET URLs with escaped query values and fetch the body through ReadResponse. They write the URL
 * and raw text to the optional logging delegate and return the JSON parsed into dynamic objects;
 * most of them return null when an exception is caught. The OAuth client, the config id and the
 * cached XML-RPC proxy are static and shared by all callers. Load must run first so that the proxy
 * is built with tokens from the chosen configuration.
 */
using CookComputing.XmlRpc;
using System;
using System.Net;
using System.Net.Http;
using RestSharp;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Web.Script.Serialization;
using System.Dynamic;
using OAuth;
using Microsoft.Xrm.Sdk;

namespace Addins
{
	internal class MaxImmoAPI
	{
		internal static readonly string ClientKey = "YOUR_MAXIMMO_CLIENT_KEY";
		internal static readonly string ClientSecret = "YOUR_MAXIMMO_CLIENT_SECRET";

		/// <summary>
		/// Shared OAuth settings, created on first use by Load or the Proxy getter and reused
		/// afterwards; its OAuthTokens decide whether the proxy URL carries an access token.
		/// </summary>
		private static OAuthClient auth;
		/// <summary>
		/// Optional sink for log text; log does nothing while it is null.
		/// </summary>
		public MaxImmoAPI.logDelegate logging;


		public delegate void logDelegate(string logtext);

		public static System.Uri c_MaximmoApi_url = new Uri("https://api.max-immo.be/1.5");
		internal static string c_Request_token_urlstr = "https://api.max-immo.be/oauth/request_token?oauth_callback={0}";
		internal static string c_Access_token_url = "https://api.max-immo.be/oauth/access_token";
		internal static string c_Authoriseurl = "https://api.max-immo.be/oauth/login.php";
		/// <summary>
		/// Configuration to load OAuth state from; Guid.Empty means no stored state is loaded.
		/// </summary>
		private static Guid configId;

		public MaxImmoAPI(string token, string secret)
		{


		}





		/// <summary>
		/// Builds a new OAuth client from the static key, secret and endpoint constants; the
		/// request-token template still holds its {0} callback placeholder.
		/// </summary>
		internal static OAuthClient createMaximmoOAuthOptions()
		{
			return new OAuthClient()
			{
				AddinIcon = Addins.Properties.Resources.maximmo16,
				AddinName = Addins.Properties.Resources.MaxImmo_Name,
				ClientId = ClientKey,
				ClientSecret = ClientSecret,
				RedirectUri = new Uri("https://localhost"),
				AuthorizeUrl = new Uri(c_Request_token_urlstr),
				TokenUrl = new Uri(c_Access_token_url)
			};
		}

		/// <summary>
		/// Records the configuration id, then clears Proxy so that the next read rebuilds it with
		/// this id and any earlier token stops being used. The URL is then set once more from
		/// auth's tokens and the result is logged.
		/// </summary>
		internal static void Load(Guid id)
		{	
			configId = id;

			Proxy = null;
			if (auth == null)
			{
				auth = createMaximmoOAuthOptions();
			}
			if (!configId.Equals(Guid.Empty))
			{
				auth.Load(configId);
			}

			

			if (auth.OAuthTokens != null)
			{
				Proxy.Url = "https://api.infusionsoft.com/crm/xmlrpc/v1?access_token=" + auth.OAuthTokens.AccessToken;
			}
			else
			{
				Proxy.Url = "https://api.infusionsoft.com/crm/xmlrpc/v1";
			}

			Addins.Utility.DebugLog("InfusionsoftApi", "Loaded " + id + ": " + Proxy.Url);
		}














		/// <summary>
		/// XML-RPC contract; each method maps to the named remote DataService call and takes the
		/// private key as its first argument.
		/// </summary>
		public interface RpcInterface : IXmlRpcProxy
		{
			[XmlRpcMethod("DataService.query")]
			XmlRpcStruct[] Query(string privateKey, string table, int limit, int page, XmlRpcStruct queryData, string[] fields);
			[XmlRpcMethod("DataService.load")]
			XmlRpcStruct Retrieve(string privateKey, string table, int recordId, string[] fields);
			[XmlRpcMethod("DataService.count")]
			int Count(string privateKey, string table, XmlRpcStruct queryData);
		}

		private static MaxImmoAPI.RpcInterface _proxy = null;


		internal static MaxImmoAPI.RpcInterface Proxy
		{
			get
			{
				// Built lazily on first read or after Load cleared it; later reads reuse the same
				// instance until it is set again.
				if (_proxy == null)
				{

					_proxy = XmlRpcProxyGen.Create<MaxImmoAPI.RpcInterface>();


					if (auth == null)
					{
						auth = createMaximmoOAuthOptions();
					}
					if (!configId.Equals(Guid.Empty))
					{
						auth.Load(configId);
					}

					// With tokens, the access token goes in the query string; without them, the
					// plain endpoint is used.
					if (auth.OAuthTokens != null)
					{
						_proxy.Url = "https://api.infusionsoft.com/crm/xmlrpc/v1?access_token=" + auth.OAuthTokens.AccessToken;
					}
					else
					{
						_proxy.Url = "https://api.infusionsoft.com/crm/xmlrpc/v1";
					}

					Addins.Utility.DebugLog("InfusionsoftApi", "Created proxy with URL: " + _proxy.Url);
				}

				return _proxy;
			}
			set
			{
				_proxy = value;
			}
		}


		private static string EncodeQueryValue(string value)
		{
			// Null becomes an empty parameter; other values are percent-escaped, so "a b&c"
			// becomes "a%20b%26c".
			return value == null ? string.Empty : Uri.EscapeDataString(value);
		}

		/// <summary>
		/// On any exception the message text is returned in place of a body, so callers parse it as
		/// if it were a response.
		/// </summary>
		private static string ReadResponse(WebRequest req)
		{
			try
			{
				var strResponse = GetReponseText((HttpWebResponse)req.GetResponse());
				return strResponse;
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}




		public object SearchbyPhoneNumber(string number)
		{

			// A blank or whitespace-only number skips the request and yields null.
			if (number.Trim() != "")
			{
				try
				{
					string strResp = ReadResponse(WebRequest.Create(String.Format("https://api.max-immo.be/1.5/goconnect/searchByPhone?number={0}", EncodeQueryValue(number))));
					log(strResp);
					JavaScriptSerializer js = new JavaScriptSerializer();
					return js.Deserialize<dynamic>(strResp);
				}
				catch (Exception ex)
				{
					log(ex.Message);
					return null;
				}
			}
			else
			{
				return null;
			}
		}
		
		public object Search(string id)
		{
			try
			{
				string myreq = string.Format("https://api.max-immo.be/1.5/goconnect/search?contactId={0}", EncodeQueryValue(id));
				log(myreq);
				string strResp = ReadResponse(WebRequest.Create(myreq));
				log(strResp);
				JavaScriptSerializer js = new JavaScriptSerializer();
				return js.Deserialize<dynamic>(strResp);
			}
			catch (Exception ex)
			{
				log(ex.Message);
				return null;
			}
		}

		public object Search(string number, string name, string type, string where, string other)
		{
			try
			{
				string myreq = string.Format("https://api.max-immo.be/1.5/goconnect/search?number={0}&name={1}&where={2}&other={3}", EncodeQueryValue(number), EncodeQueryValue(name), EncodeQueryValue(where), EncodeQueryValue(other));
				log(myreq);
				string strResp = ReadResponse(WebRequest.Create(myreq));
				log(strResp);
				JavaScriptSerializer js = new JavaScriptSerializer();
				return js.Deserialize<dynamic>(strResp);
			}
			catch (Exception ex)
			{
				log(ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Appends a newline to each entry before passing it on.
		/// </summary>
		public void log(string text)
		{
			if (logging != null)
				logging(text + Environment.NewLine);
		}

		public object Getusers()
		{

			try
			{
				string myreq = "https://api.max-immo.be/1.5/users";
				log(myreq);
				string strResp = ReadResponse(WebRequest.Create(myreq));
				log(strResp);
				JavaScriptSerializer js = new JavaScriptSerializer();
				return js.Deserialize<dynamic>(strResp);
			}
			catch (Exception ex)
			{
				log(ex.Message);
				return null;
			}

		}

		/// <summary>
		/// Reads the whole body as UTF-8 and disposes the reader when done.
		/// </summary>
		public static string GetReponseText(HttpWebResponse response)
		{
			response.GetResponseStream();

			Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
			using (StreamReader loResponseStream = new StreamReader(response.GetResponseStream(), enc))
				return loResponseStream.ReadToEnd();
		}




		public object Getentities()
		{
			try
			{
				string myreq = "https://api.max-immo.be/1.5/getentities";
				log(myreq);
				string strResp = ReadResponse(WebRequest.Create(myreq));
				log(strResp);
				JavaScriptSerializer js = new JavaScriptSerializer();
				return js.Deserialize<dynamic>(strResp);
			}
			catch (Exception ex)
			{
				// Unlike the other fetchers, this one passes errors to the caller instead of
				// returning null.
				throw ex;
			}
		}



		/// <summary>
		/// Signs a request to the users endpoint and returns the number of entries in the
		/// response's users array. It returns -1 when anything fails, including a body without that
		/// array.
		/// </summary>
		public static int Test(OAuth.Authenticator.RequestAuthenticator authenticator)
		{
			try
			{
				WebRequest req = WebRequest.Create("https://api.max-immo.be/1.5/users");
				authenticator.SignRequest(req);

				string resp = ReadResponse(req);

				JavaScriptSerializer js = new JavaScriptSerializer();
				dynamic dynObj = js.Deserialize<dynamic>(resp);
				return dynObj["users"].Length;
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.Message);
				return -1;
			}
		}



	}
}
