/*
 * Signs a personal OneDrive account in through OAuth and refreshes its tokens. Init raises a
 * web-view credentials event whose authorize URL carries the client id, Scope and the OAuth2
 * redirect URI. FetchAuthorization then inspects the URL the web view reports. A code goes to
 * RequestAccessToken, which redeems it and requests drives with IncorrectDriveId. An error becomes
 * either a cancellation or a failure. RefreshAuthorization uses a refresh grant with no resource
 * parameter and falls back to Init when it fails.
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

	public class OneDriveStorageAuthenticator : AbstractOneDriveAuthenticator
	{
		private static readonly string clientId = ApiKeys.GetKey(typeof(OneDriveStorageAuthenticator))[0];
		private static readonly string clientSecret = ApiKeys.GetKey(typeof(OneDriveStorageAuthenticator))[1];

		public override IStorageOperator Operator
		{
			get
			{
				// The operator is created lazily and given IncorrectDriveId rather than a tenant
				// URL.
				return this._operator ?? (this._operator = new OneDriveStorageOperator(this, IncorrectDriveId));
			}
		}

		protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
		{
			try
			{
				HttpRequest request = new HttpRequest(HttpMethod.POST, OneDriveUris.TokenEndpoint);
				request.AddHeader(HttpConstants.ContentType, HttpConstants.ContentApplicationWwwFormUrlencoded);

				Dictionary<string, string> refreshParameters = new Dictionary<string, string>
					{
						{ AuthParameters.ClientId, clientId },
						{ AuthParameters.ClientSecret, clientSecret },
						{ AuthParameters.RefreshToken, this.RefreshToken },
						{ AuthParameters.GrantType, AuthParameters.RefreshToken }
					};
				request.Content = new FormDataContent(refreshParameters);

				HttpClient httpClient = new HttpClient();
				StringContent stringResponse = (StringContent)(httpClient.Execute(request, CancellationToken.None).Content);
				Authentication authentication = JsonConvert.DeserializeObject<Authentication>(stringResponse.ContentString);

				this.AccessToken = authentication.AccessToken;
				// The refresh token is overwritten unconditionally. A response without one leaves
				// it null, which sends the next check into Init.
				this.RefreshToken = authentication.RefreshToken;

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
				OneDriveUris.AuthorizeEndpoint,
				clientId,
				Scope,
				OAuth2Parameters.OAuth2RedirectUri);

			StorageEventBus.Instance.OnWebViewCredentials(
				new WebViewCredentialsArgs(
					AuthenticatorType.OneDrive,
					loginPageWithParameters,
					OneDriveStorageAuthenticator.IsAccessTokenPage,
					o =>
					{
						return o;
					},
					FetchAuthorization,
					OnAuthenticationCancelled));
		}

		private static bool IsAccessTokenPage(string url)
		{
			var parameters = HttpUtils.UrlToParameterDictionary(url, true);
			return parameters.ContainsKey(OAuth2Parameters.AccessToken) || parameters.ContainsKey(OAuth2Parameters.Error);
		}

		private void FetchAuthorization(string url)
		{
			IDictionary<string, string> parameters = HttpUtils.UrlToParameterDictionary(url, true);
			if (parameters.ContainsKey(OAuth2Parameters.AccessToken))
			{
				this.RequestAccessToken(parameters[OAuth2Parameters.AccessToken]);
			}
			else if (parameters.ContainsKey(OAuth2Parameters.Error))
			{
				string desc;
				// Treated as a user cancellation only when the error equals AccessDenied and the
				// URL-decoded description contains UserCancellationErrorDesc. An AccessDenied
				// error with no description, or any other error, is reported as a failure.
				if ((parameters[OAuth2Parameters.Error] == OAuth2Parameters.AccessDenied)
					&& parameters.TryGetValue(OAuth2Parameters.ErrorDescription, out desc)
					&& HttpUtils.UrlDecode(desc).Contains(OAuth2Parameters.UserCancellationErrorDesc))
				{
					this.OnAuthenticationCancelled();
				}
				else
				{
					this.OnAuthenticationError(new CloudStorageAuthException(EventMessageState.AuthenticationFailed));
				}
			}
		}

		private void RequestAccessToken(string code)
		{
			try
			{
				HttpRequest request = new HttpRequest(HttpMethod.POST, OneDriveUris.TokenEndpoint);
				Dictionary<string, string> tokenParameters = new Dictionary<string, string>
					{
						{ AuthParameters.Code, code },
						{ AuthParameters.ClientId, clientId },
						{ AuthParameters.ClientSecret, clientSecret },
						{ AuthParameters.Redirect, OAuth2Parameters.OAuth2RedirectUri },
						{ AuthParameters.GrantType, AuthParameters.AuthorizationCode },
					};
				request.Content = new FormDataContent(tokenParameters);

				HttpClient httpClient = new HttpClient();
				StringContent stringResponse = (StringContent)(httpClient.Execute(request, CancellationToken.None).Content);
				Authentication authentication = JsonConvert.DeserializeObject<Authentication>(stringResponse.ContentString);

				this.AccessToken = authentication.AccessToken;
				this.RefreshToken = authentication.RefreshToken;

				// Drives are requested only when both tokens came back; otherwise the sign-in
				// fails.
				if (this.AccessToken != null && this.RefreshToken != null)
				{
					this.RequestDrives(IncorrectDriveId);
				}
				else
				{
					this.OnAuthenticationError(new CloudStorageAuthException(EventMessageState.AuthenticationFailed));
				}
			}
			catch (Exception e)
			{
				this.OnAuthenticationError(e);
			}
		}
	}
}
