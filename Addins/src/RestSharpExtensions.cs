namespace Addins
{
	using System.Reflection;
	using RestSharp.Authenticators;

	/// <summary>
	/// The access token of a header authenticator: RestSharp 106.10+ (the oldest served) keeps it
	/// in the protected AuthenticatorBase.Token, where earlier versions showed it as AccessToken.
	/// </summary>
	internal static class RestSharpExtensions
	{
		private static readonly PropertyInfo Token = typeof(AuthenticatorBase).GetProperty("Token", BindingFlags.Instance | BindingFlags.NonPublic);

		extension(OAuth2AuthorizationRequestHeaderAuthenticator authenticator)
		{
			public string AccessToken => (string)Token.GetValue(authenticator);
		}
	}
}
