/*
 * Wraps the Infusionsoft XML-RPC data service behind static helpers that share one OAuth client
 * and one lazily built proxy. Load records a configuration id, discards the current proxy and sets
 * the endpoint URL, adding the stored access token as a query parameter when tokens exist.
 * Retrieve, Query and Count replace null arguments with empty values, pass the client key as the
 * first RPC argument, and on an "Unauthorized" server fault refresh the token, rewrite the proxy
 * URL and retry once.
 */
using Addins.Properties;
using System;
using System.Windows.Forms;
using CookComputing.XmlRpc;
using Microsoft.Win32;

namespace Addins
{
	public static class InfusionsoftApi
	{
		internal static readonly string[] ClientKey = new string[] { "YOUR_INFUSIONSOFT_CLIENT_ID_1", "YOUR_INFUSIONSOFT_CLIENT_ID_2", "YOUR_INFUSIONSOFT_CLIENT_ID_3" };
		internal static readonly string[] ClientSecret = new string[] { "YOUR_INFUSIONSOFT_CLIENT_SECRET_1", "YOUR_INFUSIONSOFT_CLIENT_SECRET_2", "YOUR_INFUSIONSOFT_CLIENT_SECRET_3" };

		/// <summary>
		/// Shared OAuth client, built on first need by either Load or the Proxy getter and then
		/// reused; saved settings are loaded into it only when configId is not empty.
		/// </summary>
		private static OAuthClient auth;
		private static Guid configId;
		/// <summary>
		/// Index into ClientKey used by every RPC call; Load resets it to 0.
		/// </summary>
		private static int clientNumber;

		internal static OAuthClient createInfusionsoftOAuthOptions(int clientNumber)
		{
			// The authorize URL keeps {0} and {1} placeholders for the client id and redirect URI.
			return new OAuthClient()
			{
				AddinIcon = Resources.Infusionsoft,
				AddinName = Resources.Infusionsoft_Name,
				ClientId = ClientKey[0],
				ClientSecret = ClientSecret[0],
				RedirectUri = new Uri("https://localhost"),
				AuthorizeUrl = new Uri("https://signin.infusionsoft.com/app/oauth/authorize?client_id={0}&response_type=code&scope=read&redirect_uri={1}"),
				TokenUrl = new Uri("https://api.infusionsoft.com/token")
			};
		}

		internal static void Load(Guid id, int client)
		{
			clientNumber = 0;
			configId = id;

			// Clearing the field makes the Proxy access below build a fresh proxy through the
			// getter, which loads auth and sets a URL before this method sets the same URL again.
			Proxy = null;
			if (auth == null)
			{
				auth = createInfusionsoftOAuthOptions(clientNumber);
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
		/// The attribute gives the default endpoint; callers here always override it through Url so
		/// the access token can be appended.
		/// </summary>
		[XmlRpcUrl("https://api.infusionsoft.com/crm/xmlrpc/v1")]
		public interface RpcInterface : IXmlRpcProxy
		{
			[XmlRpcMethod("DataService.query")]
			XmlRpcStruct[] Query(string privateKey, string table, int limit, int page, XmlRpcStruct queryData, string[] fields);
			[XmlRpcMethod("DataService.load")]
			XmlRpcStruct Retrieve(string privateKey, string table, int recordId, string[] fields);
			[XmlRpcMethod("DataService.count")]
			int Count(string privateKey, string table, XmlRpcStruct queryData);
		}

		/// <summary>
		/// Backing field for Proxy; null means the next read creates and configures a new proxy.
		/// </summary>
		private static RpcInterface _proxy = null;

		internal static RpcInterface Proxy
		{
			get
			{
				// Lazy creation: the proxy's URL depends on whatever tokens auth holds at this
				// moment, so a later token refresh has to update Url explicitly.
				if (_proxy == null)
				{

					_proxy = XmlRpcProxyGen.Create<RpcInterface>();


					if (auth == null)
					{
						auth = createInfusionsoftOAuthOptions(clientNumber);
					}
					if (!configId.Equals(Guid.Empty))
					{
						auth.Load(configId);
					}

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


		/// <summary>
		/// Returns an empty struct without a network call when table is null or empty; a null field
		/// list is sent as an empty array.
		/// </summary>
		internal static XmlRpcStruct Retrieve(string table, int recordID, string[] fields, bool canRefreshToken = true)
		{
			try
			{
				if (string.IsNullOrEmpty(table))
				{
					return new XmlRpcStruct();
				}

				if (fields == null)
				{
					fields = new string[] { };
				}

				return Proxy.Retrieve(ClientKey[clientNumber], table, recordID, fields);
			}
			catch (XmlRpcServerException ex)
			{
				// Only a fault whose message is exactly "Unauthorized", ignoring case, triggers a
				// refresh, and only while canRefreshToken is true. The retry passes false, so a
				// second Unauthorized on the retried call is rethrown instead of looping.
				if (ex.Message.Equals("Unauthorized", StringComparison.OrdinalIgnoreCase) && (canRefreshToken))
				{
					Addins.Utility.DebugLog("InfusionsoftApi", "Retrieve threw 'Unauthorized' exception. Refreshing access token and trying again...");
					auth.RefreshAccessToken();
					Proxy.Url = "https://api.infusionsoft.com/crm/xmlrpc/v1?access_token=" + auth.OAuthTokens.AccessToken;

					return Retrieve(table, recordID, fields, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Empty table yields an empty array; null query data and field lists are sent as empty
		/// values.
		/// </summary>
		internal static XmlRpcStruct[] Query(string table, int limit, int page, XmlRpcStruct queryData, string[] selectedFields, bool canRefreshToken = true)
		{
			try
			{
				if (string.IsNullOrEmpty(table))
				{
					return new XmlRpcStruct[0];
				}

				if (queryData == null)
				{
					queryData = new XmlRpcStruct();
				}


				if (selectedFields == null)
				{
					selectedFields = new string[] { };
				}

				return Proxy.Query(ClientKey[clientNumber], table, limit, page, queryData, selectedFields);
			}
			catch (XmlRpcServerException ex)
			{
				if (ex.Message.Equals("Unauthorized", StringComparison.OrdinalIgnoreCase) && (canRefreshToken))
				{
					Addins.Utility.DebugLog("InfusionsoftApi", "Query threw 'Unauthorized' exception. Refreshing access token and trying again...");
					auth.RefreshAccessToken();
					Proxy.Url = "https://api.infusionsoft.com/crm/xmlrpc/v1?access_token=" + auth.OAuthTokens.AccessToken;

					return Query(table, limit, page, queryData, selectedFields, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns -1 for an empty table so the caller can tell it apart from a real count of zero.
		/// </summary>
		internal static int Count(string table, XmlRpcStruct queryData, bool canRefreshToken = true)
		{
			try
			{
				if (string.IsNullOrEmpty(table))
				{
					return -1;
				}

				if (queryData == null)
				{
					queryData = new XmlRpcStruct();
				}

				return Proxy.Count(ClientKey[clientNumber], table, queryData);
			}
			catch (XmlRpcServerException ex)
			{
				if (ex.Message.Equals("Unauthorized", StringComparison.OrdinalIgnoreCase) && (canRefreshToken))
				{
					Addins.Utility.DebugLog("InfusionsoftApi", "Count threw 'Unauthorized' exception. Refreshing access token and trying again...");
					auth.RefreshAccessToken();
					// Rewrites the URL with the fresh token before retrying; without this the
					// retry would resend the expired token.
					Proxy.Url = "https://api.infusionsoft.com/crm/xmlrpc/v1?access_token=" + auth.OAuthTokens.AccessToken;

					return Count(table, queryData, false);
				}
				else
				{
					throw;
				}
			}
		}
	}
}
