/*
 * Signs a user in to SugarSync by trading an email and password for a refresh token, then trading
 * that refresh token for an access token and user ID, and adds the access token to outgoing
 * requests. Init registers a callback with the storage event bus, and that callback runs
 * GetSugarSyncRefreshToken and then Refresh. Success or an error is reported depending on whether
 * all three values came back. RefreshAuthorization reuses the stored refresh token and falls back
 * to Init when that does not work. Both request helpers read the cancellation token that Init
 * stores.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.EventBus;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Helper;
using System;
using System.Reactive.Linq;
using System.Security;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.SugarSync
{
	/// <summary>
	/// Provides authentication mechanism for SugarSync.
	/// </summary>
	public class SugarSyncStorageAuthenticator : AbstractCloudStorageAuthenticator
	{
		#region API Keys
		/// <summary>
		/// The three values are entries 0, 1 and 2 of the key list looked up for this type, and
		/// they go into both XML request bodies.
		/// </summary>
		private static readonly string AccessKeyId = Helpers.ApiKeys.GetKey(typeof(SugarSyncStorageAuthenticator))[0];
		private static readonly string PrivateKey = Helpers.ApiKeys.GetKey(typeof(SugarSyncStorageAuthenticator))[1];
		private static readonly string ApplicationKey = Helpers.ApiKeys.GetKey(typeof(SugarSyncStorageAuthenticator))[2];
		#endregion

		#region Fields
		/// <summary>
		/// Set by Init and read by both private request helpers. Until Init runs it holds the
		/// default token, which never signals cancellation.
		/// </summary>
		private CancellationToken _cancellationToken;
		private IStorageOperator _operator;
		#endregion

		#region Constructor
		/// <summary>
		/// Initiates a new sugarSync storage authenticator.
		/// </summary>
		public SugarSyncStorageAuthenticator()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the user ID.
		/// </summary>
		[JsonProperty("userId")]
		public string UserId { get; set; }

		/// <summary>
		/// Gets or sets the refresh token.
		/// </summary>
		[Sensitive]
		[JsonProperty("refreshToken")]
		public string RefreshToken { get; set; }

		/// <summary>
		/// Gets or sets the authorization token.
		/// </summary>
		[Sensitive]
		[JsonProperty("accessToken")]
		public string AccessToken { get; set; }


		/// <summary>
		/// Gets the CloudStorageOperator to access SugarSync.
		/// </summary>
		[JsonIgnore]
		public override IStorageOperator Operator
		{
			get
			{
				// The operator is built once, with the UserId at that moment, so a later change to
				// UserId does not reach an operator that already exists.
				return _operator ?? (_operator = new SugarSyncStorageOperator(this, UserId));
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Initializes the SugarSync storage authenticator.
		/// </summary>
		/// <param name="cancellationToken"></param>
		public override void Init(CancellationToken cancellationToken)
		{
			_cancellationToken = cancellationToken;

			// Init sends no request itself. Sign-in happens inside the callback it hands to the
			// event bus, which receives the user name and password.
			StorageEventBus.Instance.OnUserPasswordInputCredentials(
				new EventBus.Events.UserPasswordInputCredentialsArgs(
					AuthenticatorType.SugarSync,
					(u, p) =>
					{
						try
						{
							GetSugarSyncRefreshToken(u, p);
							Refresh(RefreshToken);
							// Either request can leave a value null when a Location header is
							// missing, so all three are checked rather than relying on an
							// exception.
							if (AccessToken == null || UserId == null || RefreshToken == null)
								OnAuthenticationError(new CloudStorageAuthException("Could not authenticate with SugarSync."));
							else
								OnAuthenticationSuccess();
						}
						catch (Exception e)
						{
							OnAuthenticationError(e);
						}
					}));
		}
		

		/// <summary>
		/// Adds the cloud storage specific authentication to a request.
		/// </summary>
		/// <param name="request">http request.</param>
		protected internal override void AddAuthorization(HttpRequest request)
		{
			// Requires AccessToken to be set. Exactly one trailing plus is ensured: "abc" becomes
			// "abc+", and "abc+" stays as it is.
			request.AddHeader("Authorization", AccessToken + (AccessToken.EndsWith("+") ? string.Empty : "+"));
		}

		/// <summary>
		/// Refreshes an existing authentication.
		/// </summary>
		/// <param name="cancellationToken">cancellation token.</param>
		protected internal override void RefreshAuthorization(CancellationToken cancellationToken)
		{
			// If the refresh fails or returns no access token, a full credential sign-in is
			// started through Init, which also replaces the stored cancellation token.
			try
			{
				Refresh(RefreshToken);
				if (AccessToken == null)
					Init(cancellationToken);
				else
					OnAuthenticationRefreshed();
			}
			catch (Exception)
			{
				Init(cancellationToken);
			}
		}
		#endregion

		#region Private
		private void GetSugarSyncRefreshToken(string userName, string password)
		{
			// The user name and password are XML-escaped, while the key values are inserted as
			// they are.
			var body =
				$"<appAuthorization><email>{SecurityElement.Escape(userName)}</email><password>{SecurityElement.Escape(password)}</password><application>{ApplicationKey}</application><accessKeyId>{AccessKeyId}</accessKeyId><privateAccessKey>{PrivateKey}</privateAccessKey></appAuthorization>";

			var request = new HttpRequest(HttpMethod.POST, @"https://api.sugarsync.com/app-authorization");
			var content2 = new StringContent(body);
			content2.AddHeader("Content-Type", "application/xml; charset=UTF-8");
			request.Content = content2;

			_cancellationToken.ThrowIfCancellationRequested();

			HttpResponse response = HttpClientFactory.Create(null, false)
				.Execute(request, _cancellationToken);

			// Checking again after the response means a cancelled run never overwrites
			// RefreshToken.
			_cancellationToken.ThrowIfCancellationRequested();

			// The refresh token is the response's Location header. If that header is absent,
			// RefreshToken becomes null and Init reports an error.
			RefreshToken = response.Headers.ContainsKey("Location") ? response.Headers["Location"] : null;
		}

		/// <summary>
		/// Gets the Access Token via the Refresh Token.
		/// </summary>
		/// <param name="refreshToken"></param>
		private void Refresh(string refreshToken)
		{
			var body = $@"<tokenAuthRequest><accessKeyId>{AccessKeyId}</accessKeyId><privateAccessKey>{PrivateKey}</privateAccessKey><refreshToken>{refreshToken}</refreshToken></tokenAuthRequest>";

			var content2 = new StringContent(body);
			content2.AddHeader("Content-Type", "application/xml; charset=UTF-8");

			HttpRequest request = new HttpRequest(HttpMethod.POST, @"https://api.sugarsync.com/authorization");
			request.Content = content2;

			_cancellationToken.ThrowIfCancellationRequested();

			HttpResponse response = HttpClientFactory.Create(null, false).Execute(request, _cancellationToken);


			_cancellationToken.ThrowIfCancellationRequested();

			var auth = XmlSerialization.Deserialize<Authorization>(((StringContent)response.Content).ContentString);
			// Keeps the text after the last slash, so ".../user/123" gives "123". With no slash,
			// LastIndexOf returns -1 and the whole string is kept.
			UserId = auth.User.Substring(auth.User.LastIndexOf('/') + 1);
			AccessToken = response.Headers.ContainsKey("Location") ? response.Headers["Location"] : null;
		}

		#endregion
	}
}
