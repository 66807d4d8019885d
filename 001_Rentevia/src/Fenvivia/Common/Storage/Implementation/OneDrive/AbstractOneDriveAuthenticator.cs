using System;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Implementation.OneDrive.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive
{
    /// <summary>
    /// Tokens and drive of a OneDrive account, kept in the serialized authenticator.
    /// </summary>
    public abstract class AbstractOneDriveAuthenticator : AbstractCloudStorageAuthenticator
    {
        /// <summary>
        /// Scopes of a personal account; offline access is what gives a refresh token.
        /// </summary>
        protected const string Scope = "wl.skydrive_update wl.offline_access";

        /// <summary>
        /// The service address of personal accounts, handed to the operator and the drive lookup.
        /// </summary>
        protected const string IncorrectDriveId = OneDriveConstants.ApiBaseUrl;

        /// <summary>
        /// Guards AccessToken while it is copied into a request header.
        /// </summary>
        private readonly object _lock = new object();

        protected IStorageOperator _operator;

        [JsonProperty("accessToken")]
        [Sensitive]
        public string AccessToken { get; set; }

        [JsonProperty("refreshToken")]
        [Sensitive]
        public string RefreshToken { get; set; }

        [JsonProperty("driveId")]
        public string DriveId { get; set; }

        protected internal override void AddAuthorization(HttpRequest request)
        {
            lock (_lock)
            {
                request.AddHeader("Authorization", "Bearer " + AccessToken);
            }
        }

        /// <summary>
        /// Takes the account's first drive and ends the sign-in with success; no drive is an
        /// error.
        /// </summary>
        protected void RequestDrives(string baseUrl)
        {
            var request = new HttpRequest(HttpMethod.GET, baseUrl + "/drives");
            AddAuthorization(request);

            var response = new HttpClient().Execute(request, CancellationToken.None);
            var drives = JsonConvert.DeserializeObject<DriveSet>(((StringContent) response.Content).ContentString);

            DriveId = drives?.Value?.FirstOrDefault()?.Id;
            if (DriveId == null)
            {
                throw new CloudStorageAuthException(EventMessageState.AuthenticationFailed);
            }

            OnAuthenticationSuccess();
        }
    }
}
