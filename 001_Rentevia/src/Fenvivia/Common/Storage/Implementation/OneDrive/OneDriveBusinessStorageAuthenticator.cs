/*
 * Signs a business OneDrive account in through OAuth and keeps its tokens fresh, learning the
 * account's service endpoint along the way. Init raises a web-view credentials event on the
 * storage event bus, and FetchAuthorization receives the redirect URL that event produces. On the
 * first sign-in the code is redeemed for the discovery resource. The discovery service is then
 * queried for the tenant URL and resource id, tokens are re-issued for that resource, and drives
 * are requested. When those two fields are already set, the code is redeemed straight against the
 * stored resource. RefreshAuthorization trades the refresh token for new tokens and starts the
 * interactive sign-in again if that fails.
 */
namespace Fenvivia.Common.Storage.Implementation.OneDrive
{
	#region Using Directives

	using Declaration;

	using Exceptions;

	using Http;

	using Json;

	using Newtonsoft.Json;

	using Fenvivia.Common.Helpers;
	using Fenvivia.Common.Storage.EventBus;
	using Fenvivia.Common.Storage.EventBus.Events;

	using System;
	using System.Collections.Generic;
	using System.Threading;

	#endregion

	public class OneDriveBusinessStorageAuthenticator : AbstractOneDriveAuthenticator
	{
		/// <summary>
		/// The client id and secret are the first two entries of the key array for this type;
		/// resource is both the authorize URL's second argument and the redirect value in every
		/// token request.
		/// </summary>
		private static readonly string clientId = ApiKeys.GetKey(typeof(OneDriveBusinessStorageAuthenticator))[0];
		private static readonly string clientSecret = ApiKeys.GetKey(typeof(OneDriveBusinessStorageAuthenticator))[1];
		private static readonly string resource = EndpointDiscoveryUris.GetSchemaListUri();

		/// <summary>
		/// These two fields are written and read by Json.NET under these key names. A restored
		/// authenticator therefore takes the shorter branch in FetchAuthorization.
		/// </summary>
		[JsonProperty("serviceEndpointUri")]
		private volatile string tenantUrl;
		[JsonProperty("serviceResourceId")]
		private volatile string serviceResourceId;


		public override IStorageOperator Operator
		{
			get
			{
				// The operator is created once, on first access, with the tenantUrl string held at
				// that moment. Later changes to tenantUrl do not reach an operator that already
				// exists.
				return this._operator ?? (this._operator = new OneDriveStorageOperator(this, this.tenantUrl));
			}
		}

		/// <summary>
		/// Sends a refresh-token grant scoped to serviceResourceId. The HTTP call uses
		/// CancellationToken.None, so the caller's token only reaches Init.
		/// </summary>
		protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
		{
			try
			{
				HttpRequest request = new HttpRequest(HttpMethod.POST, OneDriveBusinessUris.TokenEndpoint);
				request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);

				Dictionary<string, string> refreshParameters = new Dictionary<string, string>
					{
						{ AuthParameters.ClientId, clientId },
						{ AuthParameters.ClientSecret, clientSecret },
						{ AuthParameters.RefreshToken, this.RefreshToken },
						{ AuthParameters.GrantType, AuthParameters.RefreshToken },
						{ AuthParameters.Redirect, resource },
						{ AuthParameters.Resource, this.serviceResourceId },
					};
				request.Content = new FormDataContent(refreshParameters);

				HttpClient httpClient = new HttpClient();
				StringContent stringResponse = (StringContent)(httpClient.Execute(request, CancellationToken.None).Content);
				Authentication authentication = JsonConvert.DeserializeObject<Authentication>(stringResponse.ContentString);

				this.AccessToken = authentication.AccessToken;

				// The previous refresh token is kept when the response leaves it out.
				if (authentication.RefreshToken != null)
				{
					this.RefreshToken = authentication.RefreshToken;
				}

				// If either token is missing after the exchange, the interactive sign-in restarts
				// instead of reporting a refresh.
				if (this.AccessToken == null || this.RefreshToken == null)
				{
					this.Init(cancellationToken);
				}
				else
				{
					this.OnAuthenticationRefreshed();
				}
			}
			catch (Exception)
			{
				// It is possible that the refresh token has expired or has been revoked by the user
				this.Init(cancellationToken);
			}
		}

		public override void Init(CancellationToken cancellationToken)
		{
			string loginPageWithParameters = string.Format(
				OneDriveBusinessUris.AuthorizeEndpoint,
				clientId,
				resource);

			// The identity lambda passes its argument through unchanged. FetchAuthorization and
			// OnAuthenticationCancelled are the callbacks handed to the event.
			StorageEventBus.Instance.OnWebViewCredentials(
				new WebViewCredentialsArgs(
					AuthenticatorType.OneDriveBusiness,
					loginPageWithParameters,
					OneDriveBusinessStorageAuthenticator.IsAccessTokenPage,
					o =>
					{
						return o;
					},
					FetchAuthorization,
					OnAuthenticationCancelled));
		}

		/// <summary>
		/// Returns true once the URL carries either an access-token or an error parameter. A URL
		/// with only an error still counts, so failures reach FetchAuthorization too.
		/// </summary>
		private static bool IsAccessTokenPage(string url)
		{
			var parameters = HttpUtils.UrlToParameterDictionary(url, true);
			return parameters.ContainsKey(OAuth2Parameters.AccessToken) || parameters.ContainsKey(OAuth2Parameters.Error);
		}

		private void FetchAuthorization(string url)
		{
			// The value under the AccessToken key is what gets sent as the authorization code in
			// FetchServiceResource.
			IDictionary<string, string> parameters = HttpUtils.UrlToParameterDictionary(url, true);
			if (parameters.ContainsKey(OAuth2Parameters.AccessToken))
			{
				try
				{
					// The steps below must run in this order. FetchServiceResource supplies the
					// tokens used for discovery, and RetrieveDiscoveryService sets the
					// serviceResourceId that RetrieveTenantUrl scopes its refresh to.
					if (this.tenantUrl == null || this.serviceResourceId == null)
					{
						this.FetchServiceResource(parameters[OAuth2Parameters.AccessToken], EndpointDiscoveryUris.GetSchemaListUri());
						this.RetrieveDiscoveryService();
						this.RetrieveTenantUrl();
						// Drives are requested only when no drive id has been set yet.
						if (this.DriveId == null)
						{
							this.RequestDrives(this.tenantUrl);
						}
					}
					else
					{
						this.FetchServiceResource(parameters[OAuth2Parameters.AccessToken], this.serviceResourceId);
						this.OnAuthenticationSuccess();
					}
				}
				catch (Exception e)
				{
					// Any failure in either branch, from HTTP or from the auth checks, is reported
					// as an authentication error and is not retried.
					this.OnAuthenticationError(e);
				}
			}
			else if (parameters.ContainsKey(OAuth2Parameters.Error))
			{
				// A URL with neither parameter falls through, and nothing is raised.
				this.OnAuthenticationError(new CloudStorageAuthException(EventMessageState.AuthenticationFailed));
			}
		}

		private void RetrieveDiscoveryService()
		{
			var request = new HttpRequest(HttpMethod.GET, EndpointDiscoveryUris.GetCapabilitiesUri());
			this.AddAuthorization(request);

			HttpClient httpClient = new HttpClient();
			var response = httpClient.Execute(request, CancellationToken.None);
			var discoveryResponse = JsonConvert.DeserializeObject<BusinessServiceSet>(((StringContent)response.Content).ContentString);

			// Every entry is scanned, so when several match the capability and version, the last
			// one wins. The tenant URL is the endpoint with TenantUriSuffix removed.
			foreach (var service in discoveryResponse.Value)
			{
				if (service.Capability == "MyFiles" && service.ServiceApiVersion == "v2.0")
				{
					this.tenantUrl = service.ServiceEndpointUri.Replace(OneDriveBusinessUris.TenantUriSuffix, string.Empty);
					this.serviceResourceId = service.ServiceResourceId;
				}
			}

			// Throws when discovery left either field null, which FetchAuthorization turns into an
			// authentication error.
			if (this.tenantUrl == null || this.serviceResourceId == null)
			{
				throw new CloudStorageAuthException(EventMessageState.AuthenticationFailed);
			}
		}

		private void FetchServiceResource(string accessToken, string serviceResource)
		{
			HttpRequest request = new HttpRequest(HttpMethod.POST, OneDriveBusinessUris.TokenEndpoint);
			request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);

			Dictionary<string, string> tokenParameters = new Dictionary<string, string>
					{
						{ AuthParameters.Code, accessToken },
						{ AuthParameters.ClientId, clientId },
						{ AuthParameters.ClientSecret, clientSecret },
						{ AuthParameters.GrantType, AuthParameters.AuthorizationCode },
						{ AuthParameters.Redirect, resource },
						{ AuthParameters.Resource, serviceResource },
					};
			request.Content = new FormDataContent(tokenParameters);

			HttpClient httpClient = new HttpClient();
			StringContent stringResponse = (StringContent)(httpClient.Execute(request, CancellationToken.None).Content);
			Authentication authentication = JsonConvert.DeserializeObject<Authentication>(stringResponse.ContentString);

			this.AccessToken = authentication.AccessToken;
			// Both tokens are overwritten with whatever the response held. A missing one throws
			// NoAuthorizationCodeReceived rather than restarting Init.
			this.RefreshToken = authentication.RefreshToken;

			if (this.AccessToken == null || this.RefreshToken == null)
			{
				throw new CloudStorageAuthException(EventMessageState.NoAuthorizationCodeReceived);
			}
		}

		/// <summary>
		/// Exchanges the current refresh token for tokens scoped to serviceResourceId; tenantUrl
		/// itself was already set in RetrieveDiscoveryService. Unlike RefreshAuthorization, a
		/// missing token throws instead of falling back to Init.
		/// </summary>
		private void RetrieveTenantUrl()
		{
			HttpRequest request = new HttpRequest(HttpMethod.POST, OneDriveBusinessUris.TokenEndpoint);
			request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);

			Dictionary<string, string> refreshParameters = new Dictionary<string, string>
					{
						{ AuthParameters.ClientId, clientId },
						{ AuthParameters.ClientSecret, clientSecret },
						{ AuthParameters.RefreshToken, this.RefreshToken },
						{ AuthParameters.GrantType, AuthParameters.RefreshToken },
						{ AuthParameters.Redirect, resource },
						{ AuthParameters.Resource, this.serviceResourceId },
					};
			request.Content = new FormDataContent(refreshParameters);

			HttpClient httpClient = new HttpClient();
			StringContent stringResponse = (StringContent)(httpClient.Execute(request, CancellationToken.None).Content);
			Authentication authentication = JsonConvert.DeserializeObject<Authentication>(stringResponse.ContentString);

			this.AccessToken = authentication.AccessToken;
			this.RefreshToken = authentication.RefreshToken;

			if (this.AccessToken == null || this.RefreshToken == null)
			{
				throw new CloudStorageAuthException(EventMessageState.NoAuthorizationCodeReceived);
			}
		}
	}
}
